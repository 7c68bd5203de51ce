using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Toolbox.Core.Events;
using Toolbox.Core.Functions.AddinSettings.View;
using Toolbox.Core.Helpers;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Logic;
using Toolbox.Core.Model;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>
    /// The add-in's jobs below SelleTra.Addin (whose constructor reaches WPF): connect, open model,
    /// technologies and settings, through AddinBase on the shipped data files.
    /// </summary>
    public class AddinJobTests
    {
        [Fact]
        public void ConnectReadsLogLevelAndStabilityFromTheAddinConfig()
        {
            var toolbox = new TestToolbox();
            using (var model = new TestModel())
            {
                // The settings exist only inside this block, so the asserts after it pass only if
                // EA_Connect read the log level and stability while connecting.
                toolbox.WithSettings(new Dictionary<string, string> { ["LogLevel"] = "Debug", ["Stability"] = "Beta" }, () =>
                {
                    Assert.Equal("Addin", toolbox.Core.EA_Connect(model.Repository));
                });
                // Connecting keeps the very repository it was given on the core's App.
                Assert.Same(model.Repository, toolbox.Core.App.Repository);
                Assert.Equal(LogLevels.Debug, toolbox.Logger.ApplicationLogLevel);
                Assert.Equal(StabilityTypes.Beta, toolbox.Stability);
            }
        }

        [Fact]
        public void OpenModelInsertsReferenceDataOnceImportsEnabledModelTechnologiesAndTellsTheCommands()
        {
            var toolbox = new TestToolbox();
            var opened = new List<bool>();
            // Records IsOpen from each ActiveRepositoryChanged event, so the list at the end shows
            // the order of opens and closes.
            toolbox.Core.ActiveRepositoryChanged += (sender, args) => opened.Add(((ActiveRepositoryChangedEventArgs)args).IsOpen);
            using (var model = new TestModel())
            {
                // The setting names no technology: the loaded copy is found by the file's own name,
                // deleted (which ends its activation) and imported again.
                model.Repository.ImportTechnology(File.ReadAllText(toolbox.MdgTechnologyPath));
                model.Repository.ActivateTechnology("TORDEVIA Toolbox");
                toolbox.WithSettings(new Dictionary<string, string>
                {
                    ["mdgFeatureEnableState"] = "Enabled",
                    ["modelTech2"] = "enabled=True;mdgPath=TORDEVIA-Toolbox.xml;pathRelativeToAssemblyDirectory=True"
                }, () =>
                {
                    toolbox.Core.EA_Connect(model.Repository);
                    toolbox.Core.EA_FileOpen(model.Repository);
                    // Opening twice tests that reference data goes in only once: the five rows
                    // asserted below would be ten if the second open inserted them again.
                    toolbox.Core.EA_FileOpen(model.Repository);
                });
                // SQLQuery wraps each record in a Row element under EADATA/Dataset_0/Data, so
                // Descendants("Row") yields one element per record.
                var rows = XDocument.Parse(model.Repository.SQLQuery("SELECT TRX, Description FROM t_trxtypes ORDER BY TRX_ID")).Descendants("Row").ToList();
                Assert.Equal(5, rows.Count);
                Assert.All(rows, row => Assert.StartsWith("TORDEVIA", row.Element("TRX").Value));
                Assert.True(model.Repository.IsTechnologyLoaded("TORDEVIA Toolbox"));
                Assert.False(model.Repository.IsTechnologyEnabled("TORDEVIA Toolbox"));
                // Only modelTech2 is configured, and no technology named Model Tech 1 may be
                // loaded as a side effect.
                Assert.False(model.Repository.IsTechnologyLoaded("Model Tech 1"));
                toolbox.Core.EA_FileClose(model.Repository);
                // Each of the two opens raises true and the close raises false.
                Assert.Equal(new[] { true, true, false }, opened);
            }
        }

        [Fact]
        public void InitializeTechnologiesGivesTheShippedTechnologyNamedTordeviaToolbox()
        {
            var toolbox = new TestToolbox();
            using (var model = new TestModel())
            {
                // The technology handed to EA at initialisation must be the shipped file's text
                // unchanged.
                var technology = (string)toolbox.Core.EA_OnInitializeTechnologies(model.Repository);
                Assert.Equal(File.ReadAllText(toolbox.MdgTechnologyPath), technology);
                Assert.Equal("TORDEVIA Toolbox", CoreModelLogic.GetMdgTechnologyNameFromXml(toolbox.MdgTechnologyPath));
                Assert.True(model.Repository.ImportTechnology(technology));
                Assert.True(CoreModelLogic.EnableMdgTechnology(model.Repository, "TORDEVIA Toolbox"));
                Assert.True(model.Repository.IsTechnologyEnabled("TORDEVIA Toolbox"));
                // Deleting after enabling must remove the technology entirely, not just disable
                // it.
                Assert.True(CoreModelLogic.DeleteMdgTechnology(model.Repository, "TORDEVIA Toolbox"));
                Assert.False(model.Repository.IsTechnologyLoaded("TORDEVIA Toolbox"));
            }
        }

        [Fact]
        public void StepThroughWhoseWindowFailsToLoadIsNotRegisteredAndLaterUpdatesDoNothing()
        {
            var toolbox = new TestToolbox();
            using (var model = new TestModel())
            {
                toolbox.Core.EA_Connect(model.Repository);
                var host = new TestDockableHost();
                // When the window cannot be created, registration reports false and leaves the
                // host's Dockable null.
                Assert.False(toolbox.Core.RegisterStepThroughDockable(host));
                Assert.Null(host.Dockable);
                // Both updates run with no registered dockable and pass as long as neither throws.
                toolbox.Core.UpdateStepThroughDockable(host.DockableConfigPath);
                toolbox.Core.UpdateStepThroughDockable(host.DockableConfigPath, new List<string> { "Main,Start" });
            }
        }

        /// <summary>
        /// A host whose items are all enabled and visible and whose commands do nothing, so only
        /// the registration path is exercised.
        /// </summary>
        private sealed class TestDockableHost : IStepThroughDockableHost
        {
            public string DockableTitle => "TORDEVIA-Toolbox";
            /// <summary>
            /// A new TestToolbox is made only to resolve the path of the shipped step-through file.
            /// </summary>
            public string DockableConfigPath => new TestToolbox().Shipped("TORDEVIAStepThrough.xml");
            public IStepThroughDockable Dockable { get; set; }
            public bool IsItemEnabled(string itemName) => true;
            public bool IsItemVisible(string itemName) => true;
            public void ExecuteCommand(string command, string parameter) { }
        }

        [Fact]
        public void SettingsAreWrittenToTheConfigFileAndReadBackByTheNextConnect()
        {
            var toolbox = new TestToolbox();
            using (var model = new TestModel())
            {
                toolbox.WithSettings(new Dictionary<string, string>(), () =>
                {
                    toolbox.Core.EA_Connect(model.Repository);
                    // The array is stored as one value joined by ";", which GetAddInSetting splits
                    // again with the same separator.
                    toolbox.Core.SetAddInSetting("StepThroughConfig", new[] { "a", "b" }, ";");

                    // A second toolbox starts with nothing in memory, so reading "a" and "b" back
                    // proves the first one wrote them to the config file.
                    var next = new TestToolbox();
                    next.Core.EA_Connect(model.Repository);
                    Assert.Equal(new[] { "a", "b" }, next.Core.GetAddInSetting("StepThroughConfig", "", ";"));
                });
            }
        }

        [Fact]
        public void SettingsDialogShowsTheStoredValuesAndItsOkButtonSavesThem()
        {
            var toolbox = new TestToolbox();
            using (var model = new TestModel())
            {
                toolbox.WithSettings(new Dictionary<string, string> { ["LogLevel"] = "Warn", ["modelTech1"] = "name=Extra;enabled=true;mdgPath=x.xml;description=More" }, () =>
                {
                    toolbox.Core.EA_Connect(model.Repository);
                    using (var form = new AddinSettingsForm(model.Repository, toolbox.Core, toolbox))
                    {
                        form.Show();
                        // Searches the whole control tree by name; Single throws if the name is
                        // missing or used twice, which fails the test.
                        T Find<T>(string name) where T : Control => (T)form.Controls.Find(name, true).Single();
                        Assert.Equal("Warn", Find<ComboBox>("cb_logLevels").SelectedItem);
                        // No Stability setting is given, so the dialog must show its default,
                        // Stable.
                        Assert.Equal("Stable", Find<ComboBox>("cb_appStability").SelectedItem);
                        Assert.Equal("TORDEVIA Toolbox", Find<CheckBox>("cb_addinTechMain").Text);
                        Assert.Equal("Extra", Find<CheckBox>("cb_modelTech1").Text);
                        Assert.True(Find<CheckBox>("cb_modelTech1").Checked);

                        Find<ComboBox>("cb_logLevels").SelectedItem = "Error";
                        Find<CheckBox>("cb_modelTech1").Checked = false;
                        // Clicking OK is what saves; the second connect below reads only what this
                        // click wrote.
                        Find<Button>("btn_ok").PerformClick();
                    }

                    var next = new TestToolbox();
                    next.Core.EA_Connect(model.Repository);
                    Assert.Equal("Error", next.Core.GetAddInSetting("LogLevel"));
                    // The checkbox change is written as enabled=False, and
                    // pathRelativeToAssemblyDirectory=False is appended although the stored value
                    // lacked it, with the other parts kept in their order.
                    Assert.Equal("name=Extra;enabled=False;mdgPath=x.xml;description=More;pathRelativeToAssemblyDirectory=False", next.Core.GetAddInSetting("modelTech1"));
                });
            }
        }
    }
}
