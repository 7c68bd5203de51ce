/*
 * Keeps a table from menu caption to a handler with optional Enabled and Visible predicates, and
 * answers EA's enablement, visibility and click queries from it. Captions that are not in the
 * table count as enabled and visible, and running them does nothing. The class also listens to the
 * add-in's repository and diagram change events to keep open-state flags. When a diagram opens
 * whose MetaType is one of the five layer stereotypes, it passes that layer's step-through chapter
 * to the dockable window and brings the window up. Both tables are filled in the constructor,
 * after the event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelleTra.Functions.HideRelationships;
using SelleTra.Model;
using SelleTra.Properties;
using EA;
using File = System.IO.File;
using Toolbox.Core.BaseGUI;
using Toolbox.Core.Events;
using Toolbox.Core.Functions.AddinSettings.View;
using Toolbox.Core.Helpers;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Model;

namespace SelleTra.Logic
{
    /// <summary>
    /// This class handles the Menu Item
    /// </summary>
    public class CommandHandlerLogic
    {
        #region Fields


        private readonly IDispatcher _dispatcher;

        /// <summary>
        /// Static, so it is read from the resources once; it is the starting value of
        /// MatrixCreationMessage.
        /// </summary>
        private static readonly string StandardDiagCreateMsg = Resources.StepThrough_GenDiagStandard;

        #endregion

        #region Properties

        private IToolboxInfo Toolbox { get; set; }

        public string MatrixCreationMessage { get; set; } = StandardDiagCreateMsg;
        #endregion

        #region Constructor
        public CommandHandlerLogic(IToolboxInfo toolbox)
        {
            _dispatcher = new DispatcherWrapper();
            Toolbox = toolbox;
            Toolbox.AddIn.ActiveDiagramChanged += OnActiveDiagramChanged;
            Toolbox.AddIn.ActiveRepositoryChanged += OnActiveRepositoryChanged;

            RegisterCommandHandlers();
            RegisterDiagramExplanations();
        }
        #endregion
        
        #region Toolbox API

        public bool IsCommandEnabled(string command)
        {
            // A null Enabled predicate means enabled. For example, the About entry is registered
            // with null and is therefore enabled even when no repository is open.
            if (_commandHandlers.TryGetValue(command, out var tup))
            {
                return tup.Enabled?.Invoke() ?? true;
            }
            return true;
        }

        public bool IsCommandVisible(string command)
        {
            if (_commandHandlers.TryGetValue(command, out var tup))
            {
                return tup.Visible?.Invoke() ?? true;
            }
            return true;
        }

        /// <summary>
        /// parameter defaults to empty, which is what EA_MenuClick passes. A registered item with a
        /// null Handler is skipped without notice.
        /// </summary>
        public void ExecuteCommand(string command, string parameter = "")
        {
            if (_commandHandlers.TryGetValue(command, out var tup))
            {
                tup.Handler?.Invoke(parameter);
            }
        }
        #endregion

        #region Toolbox Functions
        
        /// <summary>
        /// Looked up through the application on every access, so it refers to whatever repository
        /// EA has open at that moment.
        /// </summary>
        private Repository Repository => Toolbox.AddIn.App.Repository;
        private bool BatchAppend
        {
            get => Repository.BatchAppend;
            set => Repository.BatchAppend = value;
        }
        private AssemblyInfo Info => Toolbox.Info;
        private Logger Logger => Toolbox.Logger;

        #region Visibility
        private bool IsRepositoryOpen { get; set; } = true;
        /// <summary>
        /// Reading Models throws when no repository is open; that exception is caught and reported
        /// as false. Otherwise the answer is the flag last set by OnActiveRepositoryChanged, which
        /// starts as true.
        /// </summary>
        public bool IsProjectOpen()
        {
            try
            {
                // ReSharper disable once UnusedVariable // Exception thrown, if repo not open
                var t = Toolbox.AddIn.App.Repository.Models;
                return IsRepositoryOpen;
            }
            catch
            {
                return false;
            }
        }

        private bool IsCurrentDiagramOpen { get; set; } = false;
        /// <summary>
        /// True only if EA reports a current diagram and the last diagram change event said a
        /// diagram is open. The flag starts false, so before any such event this returns false.
        /// </summary>
        public bool IsDiagramOpen()
        {
            Diagram diagram;
            try
            {
                diagram = Toolbox.AddIn.App.Repository.GetCurrentDiagram();
           }
            catch
            {
                diagram = null;
            }

            return diagram != null && IsCurrentDiagramOpen;
        }

        private bool IsVisible { get; set; } = true;

        /// <summary>
        /// A command shows when the level it requires is greater than or equal to the add-in's
        /// configured Stability in the enum's order, and IsVisible is still set. IsAlpha, IsBeta
        /// and IsStable pass their respective levels.
        /// </summary>
        private bool CheckMinStability(StabilityTypes minStability = StabilityTypes.Stable)
        {
            return minStability >= Toolbox.Stability && IsVisible;
        }
        private bool IsAlpha() { return CheckMinStability(StabilityTypes.Alpha); }
        private bool IsBeta() { return CheckMinStability(StabilityTypes.Beta); }
        private bool IsStable() { return CheckMinStability(); }


        #endregion

        #region Event Handlers
        private void OnActiveDiagramChanged(object sender, EventArgs eventArgs)
        {
            // Events with any other argument type are ignored and leave the flag unchanged.
            if (!(eventArgs is ActiveDiagramChangedEventArgs args))
            {
                return;
            }

            IsCurrentDiagramOpen = args.IsOpen;
            // Closing a diagram only clears the flag; the dockable window is left as it is.
            if (!IsCurrentDiagramOpen) return;

            // Look up the explanation, when a diagram gets opened
            _diagCreateMsg.TryGetValue(args.Diagram.MetaType, out var explain);

            // Set the explanation chapter and open the dockable window
            if (Toolbox.DockableHost.Dockable != null)
            {
                // When the MetaType is not one of the five layer stereotypes, TryGetValue leaves
                // explain null. In that case the chapter is cleared but the window is still
                // activated.
                Toolbox.DockableHost.Dockable.ShowExplanationChapter = explain;
                Toolbox.AddIn.Core.ActivateDockableWindow(); // force the window to open
            }
        }

        private void OnActiveRepositoryChanged(object sender, EventArgs eventArgs)
        {
            if (eventArgs is ActiveRepositoryChangedEventArgs args)
            {
                IsRepositoryOpen = args.IsOpen;
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Bundles what a menu caption maps to. Any of the three delegates may be null, which the
        /// Toolbox API methods treat as no action, enabled and visible respectively.
        /// </summary>
        private class CommandItem
        {
            internal readonly Action<string> Handler;
            internal readonly Func<bool> Enabled;
            internal readonly Func<bool> Visible;

            internal CommandItem(Action<string> handler, Func<bool> enabled = null, Func<bool> visible = null)
            {
                Handler = handler;
                Enabled = enabled;
                Visible = visible;
            }
        }

        /// <summary>
        /// Keyed by diagram stereotype, profile prefix included, and matched against the opened
        /// diagram's MetaType.
        /// </summary>
        private readonly Dictionary<string, string> _diagCreateMsg = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _diagMatrixType;
        private readonly Dictionary<string, string> _diagExplainChapters;
        private readonly Dictionary<string, CommandItem> _commandHandlers = new Dictionary<string, CommandItem>();

        /// <summary>
        /// Keys are the menu captions from the resources, the same strings EA_GetMenuItems puts
        /// into the menu, so they must stay identical. Dictionary.Add throws on a duplicate key, so
        /// two resources with the same text would make construction fail. Hide Foreign
        /// Relationships also requires an open project. Add-in Settings is always enabled but
        /// becomes visible only through the Alpha-level check.
        /// </summary>
        private void RegisterCommandHandlers()
       {
           _commandHandlers.Add(Properties.Resources.MenuHideForeignRelationships,
               new CommandItem(OnHideForeignRelationships, IsProjectOpen, IsStable));
           _commandHandlers.Add(Properties.Resources.MenuShowStepThrough,
               new CommandItem(OnShowStepThrough, null, IsStable));
           _commandHandlers.Add(Properties.Resources.MenuAbout,
               new CommandItem(OnAbout, null, null));
           _commandHandlers.Add(Properties.Resources.MenuAddinSettings,
               new CommandItem(OnAddinSettings, () => true, IsAlpha));
       }

        /// <summary>
        /// The Step-Through chapter shown when a layer diagram of that MetaType is opened.
        /// </summary>
        private void RegisterDiagramExplanations()
        {
            _diagCreateMsg.Add(TORDEVIADiagramStereotypes.DiagBusinessLayer, Resources.StepThrough_GenDiagBusinessLayer);
            _diagCreateMsg.Add(TORDEVIADiagramStereotypes.DiagFunctionLayer, Resources.StepThrough_GenDiagFunctionLayer);
            _diagCreateMsg.Add(TORDEVIADiagramStereotypes.DiagInformationLayer, Resources.StepThrough_GenDiagInformationLayer);
            _diagCreateMsg.Add(TORDEVIADiagramStereotypes.DiagCommunicationLayer, Resources.StepThrough_GenDiagCommunicationLayer);
            _diagCreateMsg.Add(TORDEVIADiagramStereotypes.DiagComponentLayer, Resources.StepThrough_GenDiagComponentLayer);
        }

        /// <summary>
        /// BatchAppend is switched on for the whole operation and reset in finally, even when
        /// hiding fails. Any exception is logged instead of reaching EA.
        /// </summary>
        private void OnHideForeignRelationships(string parameter)
        {
            try
            {
                BatchAppend = true;
                var hr = new HideRelationships(Toolbox);
                hr.hideForeignRelationships();
            }
            catch (Exception e)
            {
                Logger.Error($@"!! Exception at {Info.GetCurrentMethod()}: {e.Message} !!");
            }
            finally
            {
                BatchAppend = false;
                Logger.Info($">>> {Info.GetCurrentMethod()} ");
            }
        }

        private void OnShowStepThrough(string parameter)
        {
            // Opens the window by the same resource title that the add-in exposes as
            // DockableTitle.
            Repository.ShowAddinWindow(Properties.Resources.DockableTitle);
            Logger.Info($">>> {Toolbox.Info.GetCurrentMethod()} ");
        }

        private void OnAbout(string parameter)
        {
            // Shown modally; the version line is taken from the assembly's version.
            var aboutForm = new AboutForm(title: "TORDEVIA Toolbox",
                headerText: Resources.AboutTORDEVIAText,
                versionText: $@"Version: {Info.AssemblyVersion}",
                mail1: @"maintainer@toolbox.example",
                name1: "Toolbox Maintainer",
                image: Resources.TORDEVIAIcon,
                url: @"https://toolbox.example/tordevia"
            );
            aboutForm.ShowDialog();
        }

        /// <summary>
        /// Shows the Addin Settings form.
        /// </summary>
        private void OnAddinSettings(string parameter)
        {
            // Receives the repository, the core and the add-in itself, and blocks until the form
            // is closed.
            var addinSettingsForm = new AddinSettingsForm(Repository, Toolbox.AddIn.Core, Toolbox);
            addinSettingsForm.ShowDialog();
        }
        #endregion

        #endregion
    }
}
