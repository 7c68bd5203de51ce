/*
 * Exposes a COM-visible EA add-in that hands EA's lifecycle callbacks (connect, file and diagram
 * events, disconnect) to an AddinBase core and its menu callbacks to a CommandHandlerLogic. The
 * core is built first because the command handler subscribes to repository and diagram change
 * events through this class, and this class's event accessors forward straight to the core. EA
 * first asks for the top-level menu with an empty menu name and then for the items under that
 * header. Enablement and clicks are then looked up by the item's caption. The same object is also
 * the host of the step-through dockable window, and it resolves its data files next to the
 * assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using EA;
using File = System.IO.File;
using SelleTra.Functions.Functionallity;
using Toolbox.Core;
using Toolbox.Core.Functions.AddinSettings.View;
using Toolbox.Core.Helpers;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Model;

namespace SelleTra
{
    [Guid("12383403-38FE-4775-9E3D-46B98E7B8084")]
    [ComVisible(true)]
    public partial class Addin : MarshalByRefObject, IToolboxInfo, IStepThroughDockableHost
    {
        /// <summary>
        /// Lowest repository LibraryVersion at which the Show Step Through item is offered.
        /// EA_GetMenuItems compares it with the running version, so older versions get neither that
        /// entry nor the separator after it.
        /// </summary>
        protected const int MinEaVersionForDockable = 1113;

        public Toolbox.Core.Interfaces.IToolboxAddin AddIn => this;

        public IStepThroughDockableHost DockableHost => this;
        
        public Logger Logger { get; set; } = new Logger();

        public StabilityTypes Stability { get; set; }

        public AssemblyInfo Info { get; set; }

        /// <summary>
        /// Resolved against the directory of this assembly, so the XML has to sit beside the add-in
        /// DLL; ReferenceDataPath below follows the same rule.
        /// </summary>
        public string MdgTechnologyPath => Path.Combine(Info.AssemblyDirectory, "TORDEVIA-Toolbox.xml");

        public string ReferenceDataPath => Path.Combine(Info.AssemblyDirectory, "Reference-Data.xml");

        public string AddinShortName { get; } = "TORDEVIA";

        public Addin()
        {
            // Order matters: the command handler's constructor subscribes to ActiveDiagramChanged
            // and ActiveRepositoryChanged through this object, and those accessors forward to
            // _core, so _core must exist before the handler is created.
            _core = new AddinBase(this);
            Info = new AssemblyInfo(GetType().Assembly);

            _commandHandler = new Logic.CommandHandlerLogic(this);
        }

        #region Commands

        private readonly Logic.CommandHandlerLogic _commandHandler;

        public bool IsItemEnabled(string command)
            => _commandHandler.IsCommandEnabled(command);

        public bool IsItemVisible(string command)
            => _commandHandler.IsCommandVisible(command);

        /// <summary>
        /// Runs the handler registered for that caption and passes parameter through; a caption
        /// without a registered handler is ignored.
        /// </summary>
        public void ExecuteCommand(string command, string parameter)
            => _commandHandler.ExecuteCommand(command, parameter);
        #endregion


        #region IStepThroughDockableHost

        /// <summary>
        /// Read from the resources once, at construction. CommandHandlerLogic opens the window by
        /// the same resource string, so both refer to the same window title.
        /// </summary>
        public string DockableTitle { get; } = Properties.Resources.DockableTitle;

        /// <summary>
        /// The file name comes from the "StepThrough_Config" style add-in setting and falls back to
        /// TORDEVIAStepThrough.xml, always resolved next to the assembly.
        /// </summary>
        public string DockableConfigPath => Path.Combine(Info.AssemblyDirectory, GetAddInSetting("StepThroughConfig", "TORDEVIAStepThrough.xml"));
        public IStepThroughDockable Dockable { get; set; }

        #endregion

        #region IToolboxInfo

        /// <summary>
        /// Kept in the core rather than here, so the core and the command handler's App.Repository
        /// lookups share one application object.
        /// </summary>
        public EA.App App
        {
            get => _core.App;
            set => _core.App = value;
        }

        public IToolboxCore Core => _core;
        public event EventHandler ActiveRepositoryChanged
        {
            add => _core.ActiveRepositoryChanged += value;
            remove => _core.ActiveRepositoryChanged -= value;
        }
        public event EventHandler ActiveDiagramChanged
        {
            add => _core.ActiveDiagramChanged += value;
            remove => _core.ActiveDiagramChanged -= value;
        }


        public string GetAddInSetting(string setting, string defaultValue)
            => _core.GetAddInSetting(setting, defaultValue);
        #endregion


        #region EA API
        /// <summary>
        /// Registers this object with the core as the step-through dockable host before the core
        /// handles the post-initialization event itself.
        /// </summary>
        public void EA_OnPostInitialized(Repository repository)
        {
            _core.RegisterStepThroughDockable(this);
            _core.EA_OnPostInitialized(repository);
        }

        /// <summary>
        /// Any menu name other than the empty one or the header yields an empty string, so the
        /// add-in adds nothing to other menus. Example: with LibraryVersion 1113 or higher and Show
        /// Step Through visible, the result is MenuHideForeignRelationships, MenuShowStepThrough, a
        /// separator, MenuAddinSettings and MenuAbout. Otherwise the step-through item and the
        /// separator are left out.
        /// </summary>
        public object EA_GetMenuItems(Repository repository, string location, string menuName)
        {
            repository.GetTreeSelectedItem(out var currentContext);

            if (menuName == "")
            {
                return Properties.Resources.MenuHeader;
            }

            if (menuName != Properties.Resources.MenuHeader)
            {
                return "";
            }

            var arDyn = new System.Collections.Generic.List<string>();
            var eaVersion = repository.LibraryVersion;

            arDyn.AddRange(new[] {
                Properties.Resources.MenuHideForeignRelationships
            });

            if (eaVersion >= MinEaVersionForDockable)
            {
                if (ConditionalAddItemToMenu(ref arDyn, new System.Collections.Generic.List<string>
                {
                    Properties.Resources.MenuShowStepThrough
                }))
                {
                    // A lone dash is EA's menu separator; it is added only when the conditional
                    // block above contributed at least one item.
                    arDyn.AddRange(new[] { "-" });
                }
                
            }

            arDyn.AddRange(new[]
            {
                Properties.Resources.MenuAddinSettings,
                Properties.Resources.MenuAbout
            });

            Logger.Debug($">>> {Info.GetCurrentMethod()}: {arDyn}");

            return arDyn.ToArray();
        }

        /// <summary>
        /// Appends, in order, only those items whose Visible predicate returns true (unregistered
        /// captions count as visible). It reports whether any were appended, which decides whether
        /// a separator follows.
        /// </summary>
        private bool ConditionalAddItemToMenu(ref System.Collections.Generic.List<string> arDyn, System.Collections.Generic.List<string> itemsToAdd)
        {
            int i = 0;
            foreach (var menuItem in itemsToAdd.Where(menuItem => _commandHandler.IsCommandVisible(menuItem)))
            {
                arDyn.Add(menuItem);
                i++;
            }
            return i > 0;
        }

        /// <summary>
        /// Only isEnabled is set, from the command's Enabled predicate; isChecked is left as EA
        /// passed it in.
        /// </summary>
        public void EA_GetMenuState(Repository repository, string location, string menuName, string itemName, ref bool isEnabled, ref bool isChecked)
        {
            Logger.Debug(">>> " + Info.GetCurrentMethod() + " Menu: " + itemName);
            isEnabled = _commandHandler.IsCommandEnabled(itemName);
        }

        /// <summary>
        /// Forwards with the default empty parameter, so every handler receives an empty string on
        /// a menu click.
        /// </summary>
        public void EA_MenuClick(Repository repository, string location, string menuName, string itemName)
        {
            Logger.Info(">>> " + Info.GetCurrentMethod() + " Menu: " + itemName);
            _commandHandler.ExecuteCommand(itemName);
        }

        public string EA_Connect(Repository repository)
            => _core.EA_Connect(repository);

        public object EA_OnInitializeTechnologies(Repository repository)
            => _core.EA_OnInitializeTechnologies(repository);

        public void EA_FileOpen(Repository repository)
            => _core.EA_FileOpen(repository);

        public void EA_FileNew(Repository repository)
            => _core.EA_FileNew(repository);

        public void EA_FileClose(Repository repository)
            => _core.EA_FileClose(repository);

        public void EA_OnPostOpenDiagram(Repository repository, int diagramId)
            => _core.EA_OnPostOpenDiagram(repository, diagramId);

        public void EA_OnPostCloseDiagram(Repository repository, int diagramId)
            => _core.EA_OnPostCloseDiagram(repository, diagramId);

        public bool EA_OnPostNewDiagram(Repository repository, EventProperties info)
            => _core.EA_OnPostNewDiagram(repository, info);

        public void EA_OnTabChanged(Repository repository, string tabName, int diagramId)
            => _core.EA_OnTabChanged(repository, tabName, diagramId);

        public void EA_Disconnect() => _core.EA_Disconnect();
        #endregion

        /// <summary>
        /// Returning null gives this remoting object no lease, so it stays alive for as long as its
        /// application domain instead of expiring when the default lease times out.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
