/*
 * Loads the add-in settings through the toolbox core into three drop-down lists and four
 * model-technology rows, and writes them back when OK is pressed. The constructor builds the
 * controls first, then maps the setting keys "modelTech1" to "modelTech4" to their row controls,
 * then fills every control from stored settings; each step needs the one before it.
 * Model-technology entries are stored as single ';'-separated strings of key=value pairs, which
 * initModelTechnologyFields parses and btn_ok_Click rebuilds in the same format. The file buttons
 * hand a directory or file path to Process.Start and report a missing path or any exception in a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Toolbox.Core.Logic;
using Toolbox.Core.Helpers;
using System.IO;
using Toolbox.Core.Interfaces;

namespace Toolbox.Core.Functions.AddinSettings.View
{
    public partial class AddinSettingsForm : Form
    {
        private EA.Repository _repository;
        private Core.Interfaces.IToolboxCore _toolboxCore;
        private Core.Interfaces.IToolboxInfo _toolboxInfo;
        /// <summary>
        /// Keyed by the setting name under which each row is stored. Both loading and saving walk
        /// this dictionary, so a row added here is read and written with no further changes.
        /// </summary>
        private Dictionary<string, UIModelTechGroup> _modelTechnologies = new Dictionary<string, UIModelTechGroup>();

        public AddinSettingsForm(EA.Repository repository, Core.Interfaces.IToolboxCore toolboxCore, Core.Interfaces.IToolboxInfo toolboxInfo)
        {
            _repository = repository;
            _toolboxCore = toolboxCore;
            _toolboxInfo = toolboxInfo;

            // Must run before initializeStateVariables, because the row groups capture references
            // to the controls this creates; called earlier, they would hold nulls.
            InitializeComponent();
            initializeStateVariables();
            initializeElements();
        }

        private void btn_openAssemblyDirectory_Click(object sender, EventArgs e)
        {
            var directoryPath = _toolboxInfo.Info.AssemblyDirectory;
            try
            {
                if (Directory.Exists(directoryPath))
                {
                    Process.Start(directoryPath);
                }
                else
                {
                    MessageBox.Show("Path not valid or insufficient permissions to view.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_openLogfile_Click(object sender, EventArgs e)
        {
            // Builds LocalApplicationData + "\Temp\" + assembly name + ".log", so an assembly
            // named "Toolbox" gives "...\Temp\Toolbox.log".
            var logfilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\Temp\\" + _toolboxInfo.Info.AssemblyName + ".log";
            try
            {
                if (File.Exists(logfilePath))
                {
                    Process.Start(logfilePath);
                }
                else
                {
                    MessageBox.Show("File not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_openAddSettingsFile_Click(object sender, EventArgs e)
        {
            openAddSettingsFile();
        }

        /// <summary>
        /// Each modify button opens the same .config file rather than a row-specific editor, so
        /// technology entries are changed by editing that file directly.
        /// </summary>
        private void btn_modifyTech1_Click(object sender, EventArgs e)
        {
            openAddSettingsFile();
        }

        private void btn_modifyTech2_Click(object sender, EventArgs e)
        {
            openAddSettingsFile();
        }

        private void btn_modifyTech3_Click(object sender, EventArgs e)
        {
            openAddSettingsFile();
        }

        private void btn_modifyTech4_Click(object sender, EventArgs e)
        {
            openAddSettingsFile();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // save comboboxes
            if (cb_appStability.SelectedItem != null)   _toolboxCore.SetAddInSetting("Stability", cb_appStability.SelectedItem.ToString());
            // A selection is saved only when one exists. If the stored value matched no list item
            // at load time, SelectedItem stays null and the stored value is left untouched.
            if (cb_logLevels.SelectedItem != null)      _toolboxCore.SetAddInSetting("LogLevel", cb_logLevels.SelectedItem.ToString());
            if (cb_addinFeatures3.SelectedItem != null) _toolboxCore.SetAddInSetting("mdgFeatureEnableState", cb_addinFeatures3.SelectedItem.ToString());

            // save modelTech infos
            foreach (var keyValue in _modelTechnologies)
            {
                // All four rows are always rewritten, even unchanged ones, including fallback
                // values such as "< not found >". An unconfigured row is saved as "name=Model Tech
                // 1;enabled=False;mdgPath=;description=< not found
                // >;pathRelativeToAssemblyDirectory=False". bool.ToString yields "True" or
                // "False", which the lower-casing on load reads back correctly.
                _toolboxCore.SetAddInSetting(keyValue.Key, $"name={keyValue.Value.CheckBox.Text};" +
                                                                 $"enabled={keyValue.Value.CheckBox.Checked};" +
                                                                 $"mdgPath={keyValue.Value.MdgPath};" +
                                                                 $"description={keyValue.Value.Label.Text};" +
                                                                 $"pathRelativeToAssemblyDirectory={keyValue.Value.MdgPathRelativeToAssemblyDirectory}");
            }
            Close();
        }

        //
        // initializations
        //

        private void initializeStateVariables()
        {
            // The empty path and the default relative flag are placeholders that
            // initModelTechnologyFields overwrites from the stored settings.
            _modelTechnologies.Add("modelTech1", new UIModelTechGroup(cb_modelTech1, btn_modifyTech1, lb_modelTech1, ""));
            _modelTechnologies.Add("modelTech2", new UIModelTechGroup(cb_modelTech2, btn_modifyTech2, lb_modelTech2, ""));
            _modelTechnologies.Add("modelTech3", new UIModelTechGroup(cb_modelTech3, btn_modifyTech3, lb_modelTech3, ""));
            _modelTechnologies.Add("modelTech4", new UIModelTechGroup(cb_modelTech4, btn_modifyTech4, lb_modelTech4, ""));
        }

        private void initializeElements()
        {
            initComboboxes();
            initMainTechnologyFields();
            initModelTechnologyFields();
        }

        private void initModelTechnologyFields()
        {
            int counter = 0;
            foreach(var keyValue in _modelTechnologies)
            {
                // Counts in the dictionary's enumeration order and is used only for the fallback
                // name, so the first row without a stored name is shown as "Model Tech 1".
                counter = counter + 1;
                // The empty default means a missing setting leaves every field on its fallback.
                string[] modelTechInfoStrings = _toolboxCore.GetAddInSetting(keyValue.Key, "", ";");
                Dictionary<string, string> modelTechInfos = new Dictionary<string, string>();

                foreach(string gs in modelTechInfoStrings)
                {
                    string[] parts = gs.Split('=');
                    // Pieces without exactly one '=' are skipped. An empty piece is dropped, and
                    // so is "mdgPath=a=b", which then loses its path, so values must not contain
                    // '=' or ';'.
                    if (parts.Length == 2)
                    {
                        // Add throws on a repeated key, for example "name=A;name=B". Nothing here
                        // catches that, so the form's constructor fails.
                        modelTechInfos.Add(parts[0], parts[1]);
                    }
                }

                keyValue.Value.CheckBox.Text =                          modelTechInfos.ContainsKey("name") ?                                modelTechInfos["name"] : string.Format("Model Tech {0}", counter);  // if name can not be found, use counter instead                           
                // Only "true" in any letter case checks the box; any other value, or a missing
                // one, leaves it unchecked.
                keyValue.Value.CheckBox.Checked =                       modelTechInfos.ContainsKey("enabled") ?                             modelTechInfos["enabled"].ToLower() == "true" : false;              // if enabled, represents true if string == "true" otherwise false, change accordingly
                keyValue.Value.MdgPath =                                modelTechInfos.ContainsKey("mdgPath") ?                             modelTechInfos["mdgPath"] : "";                                     // if no mdgPath can be found, save empty string
                // A row with no path or an empty path stays greyed out, so the user cannot enable
                // a technology that has no file.
                keyValue.Value.CheckBox.Enabled =                       modelTechInfos.ContainsKey("mdgPath") && modelTechInfos["mdgPath"] != ""; // if path is empty, disabled. Can not use empty string.
                keyValue.Value.Label.Text =                             modelTechInfos.ContainsKey("description") ?                         modelTechInfos["description"] : "< not found >";                    // fallback
                keyValue.Value.MdgPathRelativeToAssemblyDirectory =     modelTechInfos.ContainsKey("pathRelativeToAssemblyDirectory") ?     modelTechInfos["pathRelativeToAssemblyDirectory"].ToLower() == "true" : false;  // if not set, the path to the mdg is not treated as relative to the addin assembly directory
            }
        }

        private void initMainTechnologyFields()
        {
            // If the name cannot be read and comes back null or empty, the checkbox keeps the
            // designer text "Main Addin Tech".
            string modelTechName = CoreModelLogic.GetMdgTechnologyNameFromXml(_toolboxInfo.MdgTechnologyPath, _toolboxInfo.Logger);
            if(!string.IsNullOrEmpty(modelTechName))
            {
                cb_addinTechMain.Text = modelTechName;
            }
        }

        /// <summary>
        /// Each list is filled with the names of its enum. FindString picks the first item that
        /// begins with the stored text, ignoring case, so a stored value that is a prefix of an
        /// enum name selects that name.
        /// </summary>
        private void initComboboxes()
        {
            // initalize Application StabilityMode
            foreach (string name in Enum.GetNames(typeof(ApplicationStability)))
            {
                cb_appStability.Items.Add(name);
            }
            var appStabilitySetting = _toolboxCore.GetAddInSetting("Stability", "< not found >");
            int index = cb_appStability.FindString(appStabilitySetting);
            if (index >= 0)
            {
                cb_appStability.SelectedIndex = index;
            }
            else
            {
                // The list is a DropDownList, so text that matches no item leaves the list with no
                // selection. This is why btn_ok_Click skips a null SelectedItem.
                cb_appStability.Text = appStabilitySetting;
            }

            // initalize Loglevels
            foreach (string name in Enum.GetNames(typeof(LogLevels)))
            {
                cb_logLevels.Items.Add(name);
            }
            var logLevelsSetting = _toolboxCore.GetAddInSetting("LogLevel", "< not found >");
            index = cb_logLevels.FindString(logLevelsSetting);
            if (index >= 0)
            {
                cb_logLevels.SelectedIndex = index;
            }
            else
            {
                cb_logLevels.Text = logLevelsSetting;
            }

            // initalize featureflag for enabeling or disabeling the functionalty to use additional mdgs / technologies
            foreach(string name in Enum.GetNames(typeof(ModelTechFeatureEnableState)))
            {
                cb_addinFeatures3.Items.Add(name);
            }
            // Falls back to "Disabled" when nothing is stored, unlike the other two lists, which
            // fall back to "< not found >".
            var mdgFeatureEnableStateSetting = _toolboxCore.GetAddInSetting("mdgFeatureEnableState", "Disabled");
            index = cb_addinFeatures3.FindString(mdgFeatureEnableStateSetting);
            if (index >= 0)
            {
                cb_addinFeatures3.SelectedIndex = index;
            }
            else
            {
                cb_addinFeatures3.Text = mdgFeatureEnableStateSetting;
            }
        }

        private void openAddSettingsFile()
        {
            // Combine the assembly path with the file name to check the .config file
            string filePath = _toolboxInfo.Info.AssemblyPath + ".config";

            // The settings file is the assembly path plus ".config", for example
            // "C:\addin\Toolbox.dll" becomes "C:\addin\Toolbox.dll.config".
            try
            {
                if (File.Exists(filePath))
                {
                    Process.Start(filePath); // Open the file with the default program
                }
                else
                {
                    MessageBox.Show("File not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Bundles one row's controls with two values that the form does not display, the MDG path
        /// and whether it is relative to the assembly directory. These values are only loaded and
        /// saved back.
        /// </summary>
        private class UIModelTechGroup
        {
            public CheckBox CheckBox;
            public Button Button;
            public Label Label;
            public string MdgPath;
            public bool MdgPathRelativeToAssemblyDirectory;
            /// <summary>
            /// The relative-path default of true applies only until initModelTechnologyFields sets
            /// the flag, which becomes false whenever the stored key is absent.
            /// </summary>
            public UIModelTechGroup(CheckBox checkBox, Button button, Label label, string mdgPath, bool mdgPathIsRelativeToAssemblyDirectory = true)
            {
                CheckBox = checkBox;
                Button = button;
                Label = label;
                MdgPath = mdgPath;
                MdgPathRelativeToAssemblyDirectory = mdgPathIsRelativeToAssemblyDirectory;
            }
        }
    }
}
