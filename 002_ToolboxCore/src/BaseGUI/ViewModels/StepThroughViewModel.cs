/*
 * Builds and drives a dockable step-through panel. LoadConfig asks StepthroughDockableFactory to
 * build a step-through from ConfigPath and fills Container with it; item commands are routed back
 * to OnStepThroughItemCommand, and enabled and visible checks go to Host. A command can select an
 * explanation chapter, which marks matching interaction items active and expands matching
 * descriptions. It can also open an HTML document through the add-in core, or be handed on to
 * Host. Setting Toolbox subscribes to repository and diagram switches so item states are
 * refreshed. LoadConfig reads Toolbox, Host and ConfigPath, so these need to be set first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Windows;

using Toolbox.Core.Interfaces;
using Toolbox.Core.Logic;
using Toolbox.Core.Model;
using Toolbox.Core.Helpers;

namespace Toolbox.Core.BaseGUI.ViewModels {
	public class StepThroughViewModel : MarshalByRefObject, IStepThroughDockable, INotifyPropertyChanged {
		#region Props
		/// <summary>
		/// LoadConfig runs its build through this wrapper's Invoke.
		/// </summary>
		private readonly DispatcherWrapper _dispatcher = new DispatcherWrapper();
		
		private StepThroughContainer _container = new StepThroughContainer();
		public StepThroughContainer Container {
			get { return _container; }
			set { SetProperty(ref _container, value); }
		}
		
		private IToolboxInfo _toolbox;
		
		public IToolboxInfo Toolbox {
			get { return _toolbox; }
			// AddIn is dereferenced right away, so a null value throws here. Each assignment adds
			// both handlers again, and both end in RefreshDockableGui.
			set {
				_toolbox = value;
				_toolbox.AddIn.ActiveRepositoryChanged += (sender, args) => { RefreshDockableGui(); };
				_toolbox.AddIn.ActiveDiagramChanged += (sender, args) => { RefreshDockableGui(); };
			}
		}
		
		public IStepThroughDockableHost Host { get; set; }
		
		public string ConfigPath { get; set; }
		#endregion

		#region Menu Item Commands
		private string _showExplanationChapter;
		
		public string ShowExplanationChapter {
			get { return _showExplanationChapter; }
			// Items whose CommandParam equals the value become active and all others inactive,
			// with a null CommandParam counting as no match. Descriptions with a Tag expand only
			// on a match, and untagged ones keep their state. PropertyChanged fires last, and only
			// if the value changed.
			set {
				// turn off activation of the current chapter
				foreach (var regionItem in Container.RegionItems) {
					foreach (var interactionItem in regionItem.InteractionItems) {
						interactionItem.IsActive = interactionItem.CommandParam?.Equals(value) ?? false;
					}
				}
				// toggle expansion display of descriptions
				foreach (var descriptionItem in Container.DescriptionItems) {
					if (descriptionItem.Tag != null) descriptionItem.IsExpanded = descriptionItem.Tag.Equals(value);
				}
				// finally set the selection
				SetProperty(ref _showExplanationChapter, value);
			}
		}

		/// <summary>
		/// Has the same effect as the ShowExplanationChapter setter but is driven from outside. The
		/// update sits inside the interaction-item loop, so if Container has no interaction items
		/// nothing changes, not even the stored chapter. The notification is raised under the
		/// ShowExplanationChapter name.
		/// </summary>
		public void changeState(string command)
		{
			foreach (var regionItem in Container.RegionItems)
			{
				foreach (var interactionItem in regionItem.InteractionItems)
				{
					interactionItem.IsActive = interactionItem.CommandParam?.Equals(command) ?? false;
					// toggle expansion display of descriptions
					foreach (var descriptionItem in Container.DescriptionItems)
					{
						if (descriptionItem.Tag != null) descriptionItem.IsExpanded = descriptionItem.Tag.Equals(command);
					}

					
					SetProperty(ref _showExplanationChapter, command, nameof(ShowExplanationChapter));


				}
			}			
		}		
		
		/// <summary>
		/// Anything that is not a ProxyCommand is ignored.
		/// </summary>
		private void OnStepThroughItemCommand(object obj) {
			var cmd = obj as ProxyCommand;
			if (cmd == null) return;

			// Show local documentation
			if (cmd.CommandString == StepthroughDockableFactory.ShowExplanationChapterCommand) {
				ShowExplanationChapter = cmd.CommandParam;
			}
			// Show URL
			else if (cmd.CommandString == StepthroughDockableFactory.ShowMoreCommand){
				Toolbox.AddIn.Core.ViewHtmlDocument(cmd.CommandParam);
			}
			else Host.ExecuteCommand(cmd.CommandString, cmd.CommandParam);
		}
		#endregion

		#region Establish GUI by loading config
		/// <summary>
		/// Passes null as the model list. A failure in the factory or in BuildFromInstance is
		/// logged, not rethrown.
		/// </summary>
		public void LoadConfig() {
			_dispatcher.Invoke(() => {
				try {
					var stepThrough = StepthroughDockableFactory.BuildStepThroughFromConfig(
						Toolbox, ConfigPath, OnStepThroughItemCommand, Host.IsItemEnabled, Host.IsItemVisible, null);
					Container.BuildFromInstance(stepThrough);
					Toolbox.Logger.Info($">>> Loaded Dockable Config from Path: {ConfigPath} / Menus: {Container.MenuItems.Count} Regions: {Container.RegionItems.Count} / " +
						$"Descriptions: {Container.DescriptionItems.Count}", true);
				}
				catch (Exception e) {
					Toolbox.Logger.Error("!! Exception at "+ Toolbox.Info.GetCurrentMethod() +": "+ e.Message +" !!", true);
				}
			});
		}
		
		/// <summary>
		/// Same as LoadConfig() but passes the given model list on to the factory.
		/// </summary>
		public void LoadConfig(List<string> models) {
			_dispatcher.Invoke(() => {
				try {
					var stepThrough = StepthroughDockableFactory.BuildStepThroughFromConfig(
						Toolbox, ConfigPath, OnStepThroughItemCommand, Host.IsItemEnabled, Host.IsItemVisible, models);
					Container.BuildFromInstance(stepThrough);
					Toolbox.Logger.Info($">>> Loaded Dockable Config from Path: {ConfigPath} / Menus: {Container.MenuItems.Count} Regions: {Container.RegionItems.Count} / " +
						$"Descriptions: {Container.DescriptionItems.Count}", true);
				}
				catch (Exception e) {
					Toolbox.Logger.Error("!! Exception at "+ Toolbox.Info.GetCurrentMethod() +": "+ e.Message +" !!", true);
				}
			});
		}
		#endregion
		
		#region Change GUI state through host
		public void RefreshDockableGui() {
			Container.RefreshItemStates();
		}
		#endregion
		
		#region some INotifyPropertyChanged paraphernalia
		/// <summary>
		/// Returning null gives this remoted object an unlimited lease.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
		public override object InitializeLifetimeService() {
			return null;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChangedEvent(string propertyName) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Returns false and raises nothing when the default comparer finds the values equal.
		/// CallerMemberName supplies the calling property's name.
		/// </summary>
		protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null) {
			if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
			storage = value;
			RaisePropertyChangedEvent(propertyName);
			return true;
		}
		#endregion
	}
}
