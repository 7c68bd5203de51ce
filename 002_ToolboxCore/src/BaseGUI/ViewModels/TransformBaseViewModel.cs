/*
 * Backs a dialog that maps source model elements to destination elements and records connection
 * changes between them. BuildViewModel stores the parameters, builds the type labels, links the
 * two TransformLists to each other and queues Task on the dispatcher. Task fills the lists from
 * the repository. The add and remove commands edit DestinationList and the item links, and OnOk
 * writes the result to the repository. It first creates elements for pending destination items,
 * then applies the transactions recorded in both lists, then closes the dialog. A change to either
 * list's Transactions triggers UpdateItems on that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

using EA;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Helpers;
using Toolbox.Core.Logic;
using Toolbox.Core.Model;
using Toolbox.Core.Wizards;

namespace Toolbox.Core.BaseGUI.ViewModels {
	public class TransformBaseViewModel : MarshalByRefObject, INotifyPropertyChanged {
		#region Init
		public TransformBaseViewModel() {
			_dispatcher = new DispatcherWrapper();
			AddNewCommand = new DelegateCommand(OnAddNewEntry);
			RemoveCommand = new DelegateCommand(OnRemoveEntry);
			OkCommand     = new DelegateCommand(OnOk);
			CancelCommand = new DelegateCommand(OnCancel);
			// These handlers attach to the list instances created by the property initializers.
			// Assigning new lists later through the setters leaves the handlers on the old
			// instances.
			SourceList.Transactions.PropertyChanged += (sender, args) => SourceList.UpdateItems();
			DestinationList.Transactions.PropertyChanged += (sender, args) => DestinationList.UpdateItems();
		}
		#endregion

		#region Events
		public event EventHandler CloseDialogEvent;
		
		/// <summary>
		/// Logs after raising, so Toolbox must already be set by BuildViewModel.
		/// </summary>
		public virtual void RaiseCloseDialog(EventArgs e) {
			CloseDialogEvent?.Invoke(this, e);
			Toolbox.Logger.Info(">>> "+ Toolbox.Info.GetCurrentMethod() +" ", true);
		}
		#endregion

		#region Build ViewModel
		/// <summary>
		/// Uninitialized parameters only produce a warning, and the build continues.
		/// </summary>
		public void BuildViewModel(IToolboxInfo toolbox, TransformBaseParams baseParams, CrawlStrategy crawlStrategy, string levelIdRegEx) {
			Toolbox = toolbox;
			CurrCrawlStrategy = crawlStrategy;

			BaseParams = baseParams;
			if (!string.IsNullOrEmpty(levelIdRegEx)) {
				// A non-empty levelIdRegEx turns on RAMI extraction in Task and is stored in the
				// static CoreElementLogic.RAMIAssemblyPath.
				isRAMI = true;
				CoreElementLogic.RAMIAssemblyPath = levelIdRegEx;
			}
			if (!BaseParams.Initialized) {
				Toolbox.Logger.Warn("! TransformBaseParams not initialized in "+ Toolbox.Info.GetCurrentMethod() +" ", true);
			}

			// Overrides the true default, so OnAddNewEntry takes the plain "New Item" path unless
			// this is set back afterwards.
			UseAddWizard        = false;
			// With SrcStereotype "X" and SrcType "Class" this gives "«X» Class". An empty
			// stereotype gives the type alone, and a null type then gives "".
			TransformFromLabel  = !string.IsNullOrEmpty(BaseParams.SrcStereotype) ? ("«" + BaseParams.SrcStereotype + "» " + BaseParams.SrcType) : BaseParams.SrcType ?? "";
			TransformToLabel    = !string.IsNullOrEmpty(BaseParams.DestStereotype) ? ("«" + BaseParams.DestStereotype + "» " + BaseParams.DestType) : BaseParams.DestType ?? "";
			Toolbox.Logger.Info(">>> TransformBase Labels set to: "+ TransformFromLabel +" and "+ TransformToLabel +" <<<", true);
			// Each list refers to the other.
			SourceList.ConnectedList = DestinationList;
			DestinationList.ConnectedList = SourceList;

			InitializeLists();
		}
		
		/// <summary>
		/// BuildViewModel cannot await this async void method. Errors inside Task are caught by
		/// Task itself.
		/// </summary>
		private async void InitializeLists() {
			await _dispatcher.BeginInvoke(Task);
		}
		#endregion

		#region Public API
		
		/// <summary>
		/// True if any source item links to a destination item with a null Element, which is a new
		/// entry not yet created. Also true if any item in either list reports HasTransactions.
		/// </summary>
		public bool HasOpenTransactions() {
			var hasOpenTransactions = false;

			foreach (var sourceItem in SourceList) {
				var openDestTransactions = sourceItem.ConnectedItems.Where(destItem => destItem.Element == null).Select(destItem => destItem.Name).ToList();
				if (openDestTransactions.Count != 0) hasOpenTransactions = true;
			}
			if (hasOpenTransactions) return true;
			if (SourceList.Any(item => item.HasTransactions)) hasOpenTransactions = true;
			if (hasOpenTransactions) return true;
			if (DestinationList.Any(item => item.HasTransactions)) hasOpenTransactions = true;
			return hasOpenTransactions;
		}
		#endregion

		#region Button Commands
		/// <summary>
		/// Returns with no change if the wizard is not confirmed. Otherwise a "New Item" with no
		/// Element is linked both ways to SourceList.CurrentItem. The null Element marks it as
		/// pending creation for OnOk and HasOpenTransactions.
		/// </summary>
		private void OnAddNewEntry(object obj) {
			_dispatcher.Invoke(() => {   // using the dispatcher because we're messing with the GUI from another thread
				var newItems = new List<TransformListItem>();
				if (UseAddWizard) {
					var wizard = new TransformWizardForm(Toolbox.AddIn.App.Repository, BaseParams.TransformWizard, SourceList.CurrentItem);
					if (wizard.ShowDialog() != DialogResult.OK) return;
				}
				else {
					newItems.Add(new TransformListItem() { Name = "New Item" });
				}
				foreach (var newItem in newItems) {
					// connect CurrentItem to the new DestinationList item
					newItem.ConnectedItems.Add(SourceList.CurrentItem);
					SourceList.CurrentItem.ConnectedItems.Add(newItem);
					// add Item to the list
					DestinationList.Add(newItem);
					DestinationList.UpdateItems();
				}
			});
		}
		
		public ICommand AddNewCommand { get; private set; }

		/// <summary>
		/// Only the other side's links are removed; the item's own ConnectedItems list stays as it
		/// is. Removal applies to DestinationList only.
		/// </summary>
		private void OnRemoveEntry(object obj) {
			var item = obj as TransformListItem;
			if (item == null) return;
			_dispatcher.Invoke(() => {   // using the dispatcher because we're messing with the GUI from another thread
				// disconnect "other side" of connections
				foreach (var connectedItem in item.ConnectedItems) {
					connectedItem.ConnectedItems.Remove(item);
				}
				DestinationList.Remove(item);
				DestinationList.UpdateItems();
			});
		}
		
		public ICommand RemoveCommand { get; private set; }
		
		/// <summary>
		/// The order matters: elements are created first so that they exist when the transactions
		/// for both lists are applied.
		/// </summary>
		private void OnOk(object obj) {
			// process all the things, then close dialog, sparx style.
			_dispatcher.Invoke(() => {   // using the dispatcher because we're messing with the GUI from another thread

				// 1. add new connections
				foreach (var item in SourceList) {
					// The names of pending destination items become the names of the created
					// elements.
					var openDestTransactions = item.ConnectedItems.Where(destItem => destItem.Element == null).Select(destItem => destItem.Name).ToList();
					if (openDestTransactions.Count != 0) {
						// create the element
						var package = CoreElementLogic.FindOrCreatePackage(Toolbox.AddIn.App.Repository, BaseParams.Level, BaseParams.DestViewpoint, BaseParams.DestModel, CurrCrawlStrategy);
						IDualDiagram diag = AddToDiagram ? CoreElementLogic.FindOrCreateDiagram(package, BaseParams.DestDiagramType, BaseParams.DestDiagramStyleEx) : null;
						CoreElementLogic.CreateAndConnectElements(Toolbox.AddIn.App.Repository, package, item.Element, openDestTransactions, BaseParams.DestType, BaseParams.DestStereotype, BaseParams.ConnectorType, BaseParams.ConnectorStereotype, BaseParams.ConnectorDirection, diag);
					}
				}
				// now a new element also has it's connections
				// so go through all remaining transactions in source list
				foreach (var sourceItemTransaction in SourceList.Transactions.Items) {
					var sourceItem = sourceItemTransaction.Key;
					foreach (var destItemTransaction in sourceItemTransaction.Value) {
						var destItem = destItemTransaction.Key;
						var transactionType = destItemTransaction.Value;
						// Passes true for AddConnection; every other transaction type passes
						// false.
						CoreElementLogic.UpdateElementConnection(
							Toolbox.AddIn.App.Repository, sourceItem.Element, destItem.Element,
							BaseParams.ConnectorType, BaseParams.ConnectorStereotype, BaseParams.ConnectorDirection,
							transactionType == TransactionTypes.AddConnection);
					}
				}
				// 2. delete and add connections recorded in the destination list
				foreach (var destItemTransaction in DestinationList.Transactions.Items) {
					var destItem = destItemTransaction.Key;
					foreach (var sourceItemTransaction in destItemTransaction.Value) {
						var sourceItem = sourceItemTransaction.Key;
						var transactionType = sourceItemTransaction.Value;
						CoreElementLogic.UpdateElementConnection(
							Toolbox.AddIn.App.Repository, sourceItem.Element, destItem.Element, 
							BaseParams.ConnectorType, BaseParams.ConnectorStereotype, BaseParams.ConnectorDirection, 
							transactionType == TransactionTypes.AddConnection);
					}
				}
			});
			
			// Set only after all repository updates. Cancel leaves the default Cancel and touches
			// nothing.
			DialogResult = DialogResult.OK;
			RaiseCloseDialog(null);
		}
		
		public ICommand OkCommand { get; private set; }
		
		private void OnCancel(object obj) {
			DialogResult = DialogResult.Cancel;
			RaiseCloseDialog(null);
		}
		
		public ICommand CancelCommand { get; private set; }
		#endregion

		#region Props
		private readonly IDispatcher _dispatcher;
		
		private bool _isEditing      = false;
		private bool _addToDiagram   = false;
		private bool _showVerbose    = false;
		/// <summary>
		/// Defaults to true, but BuildViewModel sets it to false.
		/// </summary>
		private bool _useAddWizard   = true;
		
		private string _transformFromLabel = "Source";
		private string _transformToLabel   = "Destination";

		public string TransformFromLabel {
			get { return _transformFromLabel; }
			set { SetProperty(ref _transformFromLabel, value); }
		}
		public string TransformToLabel {
			get { return _transformToLabel; }
			set { SetProperty(ref _transformToLabel, value); }
		}
		
		private IToolboxInfo Toolbox { get; set; }
		
		public TransformBaseParams BaseParams { get; private set; }
		
		/// <summary>
		/// Used by the builder to determin what kind of source/destination views are being built (ListItem vs. ListItems)
		/// </summary>
		public bool IsEditing {
			get { return _isEditing; }
			set {
				// The lists are updated only when the value actually changed.
				if (SetProperty(ref _isEditing, value)) {
					SourceList.IsEditing      = value;
					DestinationList.IsEditing = value;
				}
			}
		}
		
		/// <summary>
		/// whether to add created elements to diagram or not
		/// </summary>
		public bool AddToDiagram {
			get { return _addToDiagram; }
			set { SetProperty(ref _addToDiagram, value); } 
		}
		
		/// <summary>
		/// whether to show verbose view with context-type or not
		/// </summary>
		public bool ShowVerbose {
			get { return _showVerbose; }
			set { SetProperty(ref _showVerbose, value); }
		}
		
		/// <summary>
		/// whether to add transforms through Wizard (add Src as destination, destType and Type filled out) or not
		/// </summary>
		public bool UseAddWizard {
			get { return _useAddWizard; }
			set { SetProperty(ref _useAddWizard, value); }
		}
		
		/// <summary>
		/// lists with current elements of the elements build, either in "readonly" or "transactional" mode
		/// </summary>
		public TransformList SourceList      { get; set; } = new TransformList();
		public TransformList DestinationList { get; set; } = new TransformList();
		
		public DialogResult DialogResult { get; set; } = DialogResult.Cancel;
		
		private CrawlStrategy CurrCrawlStrategy { get; set; }
		
		private bool isRAMI = false;
		#endregion

		#region Task
		/// <summary>
		/// Clears and refills both lists. Destination items are matched by ElementID, so an element
		/// connected to several sources gets a single item. For example, if sources A and B both
		/// connect to D, there is one D item with ConnectedItems [A, B]. Errors are logged and can
		/// leave the lists partly filled.
		/// </summary>
		private void Task() {
			try {
				using (new WaitCursorHelper()) {
					Toolbox.Logger.Info(">>> Starting Background Task <<<", true);
					var repository = Toolbox.AddIn.App.Repository;
					// clear old lists
					SourceList.Clear();
					DestinationList.Clear();
					// fill lists with source and destination elements, building connections on the lists
					foreach (var srcElement in CoreElementLogic.ExtractElementsUsingStrategy(repository, BaseParams.Level, BaseParams.SrcViewpoint, BaseParams.SrcType, BaseParams.SrcStereotype, CurrCrawlStrategy, isRAMI, false)) {
						var srcItem = new TransformListItem() { Element = srcElement };
						foreach (var destElement in CoreElementLogic.FetchConnectedElementsByType(repository, srcElement, BaseParams.DestType, BaseParams.DestStereotype)) {
							// Every item added by Task has an Element, and the lists were just
							// cleared, so d.Element is set here.
							var destItem = DestinationList.FirstOrDefault(d => d.Element.ElementID == destElement.ElementID);
							if (destItem == null) DestinationList.Add(destItem = new TransformListItem() { Element = destElement });
							destItem.ConnectedItems.Add(srcItem);
							srcItem.ConnectedItems.Add(destItem);
						}
						SourceList.Add(srcItem);
					}
					// Adds destination elements not already listed; these start with no links.
					foreach (var destElement in CoreElementLogic.ExtractElementsUsingStrategy(repository, BaseParams.Level, BaseParams.DestViewpoint, BaseParams.DestType, BaseParams.DestStereotype, CurrCrawlStrategy, isRAMI, true).Where(destElement => DestinationList.All(d => d.Element.ElementID != destElement.ElementID))) {
						DestinationList.Add(new TransformListItem() { Element = destElement });
					}
					
					// Runs once after filling, rather than once for each added item.
					SourceList.UpdateItems();
					DestinationList.UpdateItems();
					Toolbox.Logger.Info(">>> Ending Background Task <<<", true);
				}
			}
			catch (Exception ex) {
				Toolbox.Logger.Error("!!! Exception during Background Task: "+ ex.Message +" !!!", true);
			}
		}
		#endregion

		#region some INotifyPropertyChanged paraphernalia
		[SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
		public override object InitializeLifetimeService() {
			return null;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChangedEvent(string propertyName) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null) {
			if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
			storage = value;
			RaisePropertyChangedEvent(propertyName);
			return true;
		}
		#endregion
	}
}
