using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Configuration;
using System.Reflection;
using System.Security.Permissions;
using EA;
using Toolbox.Core.BaseGUI;
using Toolbox.Core.Events;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Logic;
using Toolbox.Core.Model;
using File = System.IO.File;

namespace Toolbox.Core
{
    /// <summary>
    /// Base for EA add-ins: EA calls the EA_* members, and derived add-ins override them. Settings
    /// live in the appSettings of the add-in assembly's own config file, not the host exe's.
    /// </summary>
    public class AddinBase : MarshalByRefObject, IToolboxAddin, IToolboxCore
    {
        /// <summary>
        /// Null until LoadAddInConfigFile succeeds; GetAddInSetting tolerates that, but
        /// SetAddInSetting and SaveAddInConfigFile dereference it unguarded.
        /// </summary>
        protected System.Configuration.AppSettingsSection AddinSettings;

        /// <summary>
        /// Compared against Repository.LibraryVersion; below this build the step-through dockable
        /// is never registered.
        /// </summary>
        protected const int MinEaVersionForDockable = 1113;

        private IToolboxInfo Toolbox { get; }

        private IStepThroughDockableHost _dockableHost;

        private Version _coreVersion;
        /// <summary>
        /// Only stores the toolbox info and version; settings and log level are read later in
        /// EA_Connect, not here.
        /// </summary>
        public AddinBase(IToolboxInfo toolbox)
        {
            this.Toolbox = toolbox;
            // The core assembly version is appended to the class IDs of the HTML viewer tab and
            // the dockable, so the registered COM class must carry the same version.
            _coreVersion = this.GetType().Assembly.GetName().Version;
        }

        /// <summary>
        /// We need to override the lease of this MarshalByRefObject for the DoBootCrawlerChecks() callback from native MDG addins
        /// </summary>
        /// <returns></returns>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
        public override Object InitializeLifetimeService()
        {
            // Returning null gives an infinite lease, so the remoting proxy does not expire
            // between the host's sporadic callbacks.
            return null;
        }

        private void InitializeLogFile()
        {
            this.Toolbox.Logger.LogFileName = this.Toolbox.Info.AssemblyName;
            // Info applies until the configured LogLevel is parsed; an empty or unknown value
            // leaves it at Info and only logs the error.
            this.Toolbox.Logger.ApplicationLogLevel = Helpers.LogLevels.Info;
            this.Toolbox.Logger.Info(">>> " + this.Toolbox.Info.GetCurrentMethod() + " ", true);

            this.Toolbox.Logger.Info($">>>>>>> Toolbox.Core Version: {this._coreVersion} / Instance Hash: {this.GetHashCode()}", true);

            LoadAddInConfigFile();
            string logLevel = GetAddInSetting("LogLevel", "");

            try
            {
                // Enum.Parse accepts comma lists and numbers; e.g. "Info,Debug" yields a combined
                // value that IsDefined rejects, so the Contains(",") check lets flag combinations
                // through.
                Helpers.LogLevels level = (Helpers.LogLevels)Enum.Parse(typeof(Helpers.LogLevels), logLevel);
                // Non-short-circuit "|" is harmless here, as both operands are side-effect free.
                if (Enum.IsDefined(typeof(Helpers.LogLevels), level) | level.ToString().Contains(","))
                {
                    this.Toolbox.Logger.ApplicationLogLevel = level;
                    this.Toolbox.Logger.Info($">>> Setting Log Level to: {level} ", true);
                }
            }
            catch (Exception ex)
            {
                this.Toolbox.Logger.Error("!! Exception at setting ApplicationLogLevel to '" + logLevel + "': " + ex.Message + " !!", true);
            }
            this.Toolbox.Logger.Debug(">>> Assembly Versions: " + this.Toolbox.Info.AssemblyVersions, true);
        }

        private void SetStabilityValue()
        {
            LoadAddInConfigFile();
            // An empty or unknown value makes Enum.Parse throw, which is logged and leaves
            // Stability unchanged.
            string stability = GetAddInSetting("Stability", "");
            try
            {
                this.Toolbox.Stability = (StabilityTypes)Enum.Parse(typeof(StabilityTypes), stability);
                this.Toolbox.Logger.Info(">>> Setting Stability to: " + stability + " ", true);
            }
            catch (Exception ex)
            {
                this.Toolbox.Logger.Error("!! Exception at setting ApplicationStability to '" + stability + "': " + ex.Message + " !!", true);
            }
        }

        private void LoadAddInConfigFile()
        {
            try
            {
                // OpenExeConfiguration with an assembly path opens "<path>.config" beside the
                // add-in DLL.
                System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(this.Toolbox.Info.AssemblyPath);
                this.Toolbox.Logger.Info(">>> AddIn Assembly located in: '" + this.Toolbox.Info.AssemblyPath + "'", true);
                this.Toolbox.Logger.Info(">>> Loaded Config file located in: '" + config.FilePath + "'", true);
                // Replaces the cached section on every call, so values reflect the file as last
                // read.
                AddinSettings = config.AppSettings;
            }
            catch (ConfigurationErrorsException ex)
            {
                this.Toolbox.Logger.Error(">> Exception at reading AddIn config file: " + ex.Message + " <<", true);
            }
        }

        private void SaveAddInConfigFile()
        {
            try
            {
                // Reopens the file instead of saving AddinSettings directly, then copies each
                // cached key over; keys only in the file are kept, never removed.
                System.Configuration.Configuration exeConfig = ConfigurationManager.OpenExeConfiguration(this.Toolbox.Info.AssemblyPath);
                this.Toolbox.Logger.Info(">>> Saved config file located in: '" + exeConfig.FilePath + "'", true);
                foreach (var key in AddinSettings.Settings.AllKeys)
                {
                    if (exeConfig.AppSettings.Settings[key] == null)
                    {
                        exeConfig.AppSettings.Settings.Add(key, AddinSettings.Settings[key].Value);
                    }
                    else
                    {
                        exeConfig.AppSettings.Settings[key].Value = AddinSettings.Settings[key].Value;
                    }
                }
                // Modified mode writes only changed entries; RefreshSection makes later
                // ConfigurationManager reads see the new values.
                exeConfig.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(exeConfig.AppSettings.SectionInformation.Name);
            }
            catch (ConfigurationErrorsException ex)
            {
                this.Toolbox.Logger.Error(">>> Exception at saving AddIn config file: " + ex.Message, true);
            }
        }

        public void SetAddInSetting(string setting, string value)
        {
            // Adds the key if missing, otherwise overwrites it; every call writes the file
            // immediately.
            if (AddinSettings.Settings[setting] == null)
            {
                AddinSettings.Settings.Add(setting, value);
            }
            else
            {
                AddinSettings.Settings[setting].Value = value;
            }
            SaveAddInConfigFile();
        }

        public void SetAddInSetting(string setting, string[] values, string separator)
        {
            // Stored as one string; e.g. ["a","b"] with ";" becomes "a;b".
            string value = string.Join(separator, values);
            SetAddInSetting(setting, value);
        }

        public string GetAddInSetting(string setting, string defaultValue = "")
        {
            try
            {
                // The default is returned when settings were not loaded or the key is missing.
                return AddinSettings != null && AddinSettings.Settings[setting] != null ? AddinSettings.Settings[setting].Value : defaultValue;
            }
            catch (Exception ex)
            {
                this.Toolbox.Logger.Debug(">> Exception at GetAddInSetting: " + ex.Message + " <<", true);
            }

            // After an exception the result is the empty string, not defaultValue.
            return "";
        }

        public string[] GetAddInSetting(string setting, string defaultValue, string separator)
        {
            string values = GetAddInSetting(setting, defaultValue);
            // StringSplitOptions.None keeps empty entries; an empty value yields one empty
            // element, never an empty array.
            return values.Split(new string[] { separator }, StringSplitOptions.None);
        }
    
        public void changeItemState(string command)
        {
            // Requires a prior successful RegisterStepThroughDockable; _dockableHost is null
            // otherwise.
            _dockableHost.Dockable.changeState(command);
        }

        public bool BatchAppend
        {
            get
            {
                return App.Repository.BatchAppend;
            }
            set
            {
                App.Repository.BatchAppend = value;
            }
        }

        /// <summary>
        /// active project 
        /// </summary>
        /// <returns></returns>
        public bool IsProjectOpen()
        {
            try
            {
                // Reading Models throws when no project is open; the value itself is unused.
                var model = App.Repository.Models;
                return true;
            }
            catch
            {
                // no project is open
                return false;
            }
        }

        /// <summary>
        /// active diagram
        /// </summary>
        /// <returns></returns>
        public bool IsDiagramOpen()
        {
            Diagram diag = null;
            try
            {
                // GetCurrentDiagram can throw without an open repository; that counts as no
                // diagram.
                diag = App.Repository.GetCurrentDiagram();
            }
            catch
            {
                diag = null;
            }
            return (diag != null) ;
        }

        private void HandleRepositoryData(Repository repository)
        {
            // The LIKE operator is set per database before reference data is updated, as the
            // update may issue queries that use it.
            DBLogic.SetSqlLikeOperatorAccordingToDb(repository);
            DBLogic.UpdateReferenceData(repository, this.Toolbox.AddinShortName, this.Toolbox.ReferenceDataPath, this.Toolbox.Logger);

            // informing the view/tools about suitable artifacts
            RaiseActiveRepositoryChanged(new ActiveRepositoryChangedEventArgs(repository, hasVisibleModel: true));

            this.Toolbox.Logger.Info(">>> " + this.Toolbox.Info.GetCurrentMethod() + " ", true);
        }

        #region IToolboxAddin

        /// <summary> 
        /// just visualization to show batch crawler dialog window
        /// </summary>
        public void TransformItems(TransformBaseParams baseParams, CrawlStrategy crawlStrategy, string LevelIdRegEx = "")
        {
            TransformBaseForm transformBase;
            // The wait cursor covers only building the view model; it is restored before the modal
            // dialog opens.
            using (new Helpers.WaitCursorHelper())
            {
                transformBase = new TransformBaseForm();
                transformBase.TransformBaseViewModel.BuildViewModel(this.Toolbox, baseParams, crawlStrategy, LevelIdRegEx);
            }
            transformBase.ShowDialog();
        }

        private const string HtmlViewerTitle = "Toolbox HTML Viewer";
        private const string HtmlViewerClassId = "Toolbox.Core.BaseGUI.HtmlViewerControl";
        private HtmlViewerControl _htmlViewer;

        public void ViewHtmlDocument(string url)
        {
            try
            {
                // Check if HTML Viewer is registered as tab within the current repository
                int ret = App.Repository.IsTabOpen(HtmlViewerTitle);

                // Re-adds the tab when it was never created or the user closed it (IsTabOpen
                // returns 0).
                if ((_htmlViewer == null) || (ret == 0))
                {
                    string viewerClassId = HtmlViewerClassId;
                    viewerClassId += $".{_coreVersion.ToString()}";
                    // A control that is not an HtmlViewerControl makes this cast throw, which the
                    // catch below logs.
                    _htmlViewer = (HtmlViewerControl)App.Repository.AddTab(HtmlViewerTitle, viewerClassId);
                    if (_htmlViewer == null)
                    {
                        this.Toolbox.Logger.Error($"!! HtmlViewer Control {viewerClassId} could not be instantiated !!", true);
                        return;
                    }
                    this.Toolbox.Logger.Debug(">>> " + this.Toolbox.Info.GetCurrentMethod() + $": HtmlViewer Control {viewerClassId} registered", true);
                }
                // Url is set before activation, and navigation happens only after the tab is
                // active.
                _htmlViewer.Url = url;
                App.Repository.ActivateTab(HtmlViewerTitle);
                _htmlViewer.NavigateToUrl();
            }
            catch (Exception ex)
            {
                this.Toolbox.Logger.Error("!! Exception at " + this.Toolbox.Info.GetCurrentMethod() + ": " + ex.Message + " !!", true);
            }
        }
        /// <summary>
        /// Holds only the last list passed to the model-aware UpdateStepThroughDockable overload.
        /// </summary>
        public List<string> usedModels;

        private const string DockableClassId = "Toolbox.Core.BaseGUI.StepThroughDockable";

        /// <summary>
        /// registers and initializes the Form at first and show it
        /// </summary>
        /// <param name="dockableHost"></param>
        /// <returns>true: if control loading was successful</returns>
        public bool RegisterStepThroughDockable(IStepThroughDockableHost dockableHost)
        {
            bool success = false;

            try
            {
                // Registration runs once per host; later calls only show the window and reload its
                // config.
                if (dockableHost.Dockable == null)
                {
                    int eaLibraryVersion = App.Repository.LibraryVersion; 
                    this.Toolbox.Logger.Info( $">>> {this.Toolbox.Info.GetCurrentMethod()}: Checking EA-Version for Dockable Window compatibility: {eaLibraryVersion} (should be >={MinEaVersionForDockable})", true);
                    if (eaLibraryVersion < MinEaVersionForDockable)
                    {
                        // -> dockable won't work as expected - we leave this early
                        return false;
                    }

                    // Stored before the checks below, so a failed load still leaves a host whose
                    // Dockable is null.
                    _dockableHost = dockableHost;
                    // The Application to register must refer to the Class ID as specified in the AddinFramework class
                    string dockableClassId = DockableClassId;
                    dockableClassId += $".{_coreVersion.ToString()}";

                    this.Toolbox.Logger.Info(">>> RegisterStepthroughDockable: loading control " + dockableClassId, true);
                    //  If successful, the AddWindow method will instantiate and return the interface to
                    //  the WinForms UserControl that is embedded inside the EA docked window. Otherwise it returns null.
                    object loadedControl = App.Repository.AddWindow(dockableHost.DockableTitle, dockableClassId);
                    StepThroughDockable dockable = loadedControl as StepThroughDockable;
                    // Rejects both a null result and a control of another type, such as one from a
                    // different core version.
                    if (loadedControl == null || dockable?.DockableInterface == null)
                    {
                        this.Toolbox.Logger.Error("!! Dockable Control " + dockableClassId + " could not be instantiated !!", true);
                        return false;
                    }

                    this.Toolbox.Logger.Info($">>> RegisterStepthroughDockable: loadedControl {loadedControl.GetType().Assembly.GetName().Version} vs. type: {typeof(StepThroughDockable).Assembly.GetName().Version}", true);

                    // Host, Toolbox and ConfigPath must all be set before LoadConfig runs below.
                    dockableHost.Dockable = dockable.DockableInterface; // yields the hosted UserControl within the dockable host
                    dockableHost.Dockable.Host = dockableHost;
                    dockableHost.Dockable.Toolbox = this.Toolbox;

                    dockableHost.Dockable.ConfigPath = dockableHost.DockableConfigPath;

                    this.Toolbox.Logger.Info(">>> RegisterStepthroughDockable: " + this.Toolbox.AddinShortName + "Toolbox - Step Through " + dockableClassId + " registered", true);
                }

                // activate the dockable and show it only when shown the first time (otherwise the dockable gets activated with certain events like repository activation and would be open multiple times)

                success = App.Repository.ShowAddinWindow(dockableHost.DockableTitle);

                // Reloads the config on every call, including repeat calls for an already
                // registered dockable.
                dockableHost.Dockable.LoadConfig();

            }
            catch (Exception ex)
            {
                this.Toolbox.Logger.Error("!! Exception at RegisterStepThroughDockable: " + ex.Message + " !!", true);
            }

            return success;
        }

        public void UpdateStepThroughDockable(string dockableConfigPath)
        {
            // Without a loaded dockable (not registered yet, or its window failed to load) both
            // overloads do nothing.
            if (_dockableHost?.Dockable == null)
            {
                // Toolbox Stepthrough is not open - do nothing
                return;
            }

            _dockableHost.Dockable.ConfigPath = dockableConfigPath;
            _dockableHost.Dockable.LoadConfig();
        }
        
        public void UpdateStepThroughDockable(string dockableConfigPath, List<string> models)
        {
            if (_dockableHost?.Dockable == null)
            {
                // Toolbox Stepthrough is not open - do nothing
                return;
            }

            usedModels = models; 
            
            _dockableHost.Dockable.ConfigPath = dockableConfigPath;
            _dockableHost.Dockable.LoadConfig(models);
        }

        public void ActivateDockableWindow()
        {
            try
            {
                if (_dockableHost != null)
                {
                    App.Repository.ShowAddinWindow(_dockableHost.DockableTitle);
                }
            }
            catch (Exception ex)
            {
                // The log text names RaiseActiveDiagramChanged, although the exception is thrown
                // here.
                this.Toolbox.Logger.Error("!! Exception at RaiseActiveDiagramChanged: " + ex.Message + " !!", true);
            }
        }

        public App App { get; set; }

        public IToolboxCore Core => this;

        public event EventHandler ActiveRepositoryChanged;
        public virtual void RaiseActiveRepositoryChanged(ActiveRepositoryChangedEventArgs e)
        {
            // Listeners run before the log line; an exception from a handler propagates to the
            // caller.
            ActiveRepositoryChanged?.Invoke(this, e);
            this.Toolbox.Logger.Info(">>> " + this.Toolbox.Info.GetCurrentMethod() + " ", true);
        }

        public event EventHandler ActiveDiagramChanged;
        public virtual void RaiseActiveDiagramChanged(ActiveDiagramChangedEventArgs e)
        {
            ActiveDiagramChanged?.Invoke(this, e);
            this.Toolbox.Logger.Info(">>> " + this.Toolbox.Info.GetCurrentMethod() + " ", true);
        }

        #endregion

        #region IToolboxCore

        /// <summary>
        /// Called once Enterprise Architect has finished loading
        /// </summary>
        /// <param name="repository">The EA repository</param>
        /// <returns></returns>
        public virtual string EA_Connect(Repository repository)
        {
            // App must be set first, because later members reach the repository through
            // App.Repository.
            App = repository.App;

            // Both methods reload the config file; the log level is set before Stability so that
            // its messages are filtered.
            InitializeLogFile();
            SetStabilityValue();
            // EA expects a non-empty string to keep the add-in connected.
            return "Addin";
        }

        public virtual object EA_OnInitializeTechnologies(Repository repository)
        {
            string mdgTechnologyXmlString = string.Empty;
            try
            {
                // A missing or unreadable file yields an empty string, so no technology is loaded.
                mdgTechnologyXmlString = File.ReadAllText(this.Toolbox.MdgTechnologyPath);
            }
            catch (Exception ex)
            {
                this.Toolbox.Logger.Error("!! Exception at EA_OnInitializeTechnologies: " + ex.Message + " !!", true);
            }
            this.Toolbox.Logger.Info(">>> " + this.Toolbox.Info.GetCurrentMethod() + " ", true);

            return mdgTechnologyXmlString;
        }

        /// <summary>
        /// we know after this event whether there is an active repository or not
        /// </summary>
        /// <param name="repository">The repository of the connected EA Client</param>
        public virtual void EA_FileOpen(Repository repository)
        {
            // Comparison is case-insensitive; the missing setting defaults to disabled.
            if (this.Core.GetAddInSetting("mdgFeatureEnableState", "Disabled").ToLower().Equals("enabled"))
            {
                try
                {
                    // try to load some model specific MDG-Technologies
                    // This implementation should cover all known Toolbox addins with addin.xml configuration
                    CoreModelLogic.ImportAndEnableDefinedModelMdgTechnologiesFromAppsettings(repository, this.Toolbox, this.Core);
                }
                catch (Exception ex)
                {
                    // The log text names EA_OnInitializeTechnologies although this is EA_FileOpen.
                    this.Toolbox.Logger.Error("!! Exception at EA_OnInitializeTechnologies (on importing additional Technologies): "
                        + ex.Message + " !!", true);
                }
            }

            // also valid for new files, is handled separated because of an EA Bug with local Firebird SQL database handling
            // EA does not immediately executes an EA_FileOpen on a new salvage file, so we would miss the opportunity to update reference data
            HandleRepositoryData(repository);
            this.Toolbox.Logger.Info(">>> " + this.Toolbox.Info.GetCurrentMethod() + " ", true);
        }

        /// <summary>
        /// This is very important to install reference data - some old EA versions seem to have a bug with there SQLite implementation
        /// </summary>
        /// <param name="repository"></param>
        public virtual void EA_FileNew(Repository repository)
        {
            HandleRepositoryData(repository);
            this.Toolbox.Logger.Info(">>> " + this.Toolbox.Info.GetCurrentMethod() + " ", true);
        }

        /// <summary>
        /// Called just after EA has closed an EAP or EAPX project file. 
        /// </summary>
        /// <param name="repository">The repository of the connected EA Client</param>
        public virtual void EA_FileClose(Repository repository)
        {
            // Listeners receive hasVisibleModel false so they can drop repository-bound state.
            RaiseActiveRepositoryChanged(new ActiveRepositoryChangedEventArgs(repository, hasVisibleModel: false));
            this.Toolbox.Logger.Info(">>> " + this.Toolbox.Info.GetCurrentMethod() + " ", true);
        }

        public virtual void EA_OnPostInitialized(Repository repository)
        {
        }

        public virtual void EA_OnPostOpenDiagram(Repository repository, int diagramId)
        {
            try
            {
                Diagram diag = repository.GetDiagramByID(diagramId);
                // A failing lookup is only logged at Debug, and no event is raised.
                RaiseActiveDiagramChanged(new ActiveDiagramChangedEventArgs(repository, diag, hasVisibleModel: true));
            }
            catch (Exception ex)
            {
                this.Toolbox.Logger.Debug($"!! Exception at EA_OnPostOpenDiagram(diagID: {diagramId}): {ex.Message} !!", true);
            }

            this.Toolbox.Logger.Info(">>> " + this.Toolbox.Info.GetCurrentMethod() + " ", true);
        }

        public virtual void EA_OnPostCloseDiagram(Repository repository, int diagramId)
        {
            try
            {
                Diagram diag = repository.GetDiagramByID(diagramId);
                RaiseActiveDiagramChanged(new ActiveDiagramChangedEventArgs(repository, diag, hasVisibleModel: false));
            }
            catch (Exception ex)
            {
                // This message names EA_OnPostOpenDiagram although it comes from the close
                // handler.
                this.Toolbox.Logger.Debug($"!! Exception at EA_OnPostOpenDiagram(diagID: {diagramId}): {ex.Message} !!", true);
            }

            this.Toolbox.Logger.Info(">>> " + this.Toolbox.Info.GetCurrentMethod() + " ", true);
        }

        public virtual void EA_OnTabChanged(Repository repository, string tabName, int diagramId)
        {
            try
            {
                // Tab changes without an open project are ignored, because the diagram lookup
                // would fail.
                if (!IsProjectOpen())
                    return;

                // to acknowledge a dependency to current diagram in any case to reload on new repository
                Diagram diag = repository.GetDiagramByID(diagramId);
                RaiseActiveDiagramChanged(new ActiveDiagramChangedEventArgs(repository, diag, hasVisibleModel: true));
            }
            catch (Exception ex)
            {
                this.Toolbox.Logger.Debug($"!! Exception at EA_OnTabChanged(tab: {tabName}, diagID: {diagramId}): {ex.Message} !!", true);
            }

            this.Toolbox.Logger.Info(">>> " + this.Toolbox.Info.GetCurrentMethod() + " ", true);
        }

        #region Menus

        /// <summary>
        /// An empty string means the base adds no menu entries.
        /// </summary>
        public virtual object EA_GetMenuItems(Repository repository, string location, string menuName)
        {
            // we have dynamic tool strip menu configurations inside the individual sub addins
            return "";
        }

        public virtual void EA_GetMenuState(Repository repository, string location, string menuName, string itemName, ref bool isEnabled, ref bool isChecked)
        {
        }

        public virtual void EA_MenuClick(Repository repository, string location, string menuName, string itemName)
        {
            this.Toolbox.Logger.Debug(">>> " + this.Toolbox.Info.GetCurrentMethod() + " Menu: " + itemName, true);
        }

        #endregion

        /// <summary>
        /// enables derived addins to check whether a new diagram is allowed here
        /// </summary>
        /// <param name="repository">The repository of the connected EA Client</param>
        /// <param name="info">Diagram properties</param>
        /// <returns>true, when acknowledged</returns>
        public virtual bool EA_OnPostNewDiagram(Repository repository, EventProperties info)
        {
            // Returning false leaves the new diagram unchanged; derived add-ins override to react.
            return false;
        }

        /// <summary>
        /// Called whenever an Add-in is disconnected from Enterprise Architect.
        /// At this point the Add-in should release any resources, remove any custom
        /// Add-in menus etc.
        /// </summary>
        /// <remarks>When EA is closed, the AddIn is directly disconnected, after Connect()</remarks>
        public virtual void EA_Disconnect()
        {
            // cleanup
            GC.Collect();
            // The collection runs before EA releases the add-in, so COM wrappers from finalizers
            // are freed while still connected.
            GC.WaitForPendingFinalizers();

            this.Toolbox.Logger.Info(">>> " + this.Toolbox.Info.GetCurrentMethod() + " ", true);
        }

        #endregion
    }
}
