namespace Toolbox.Core.Functions.AddinSettings.View
{
    partial class AddinSettingsForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.gb_addinFeatures = new System.Windows.Forms.GroupBox();
            this.tl_addinFeatures = new System.Windows.Forms.TableLayoutPanel();
            this.lb_appStability = new System.Windows.Forms.Label();
            this.cb_appStability = new System.Windows.Forms.ComboBox();
            this.btn_resetConfiguration = new System.Windows.Forms.Button();
            this.gb_activatedAdditionalMdgs = new System.Windows.Forms.GroupBox();
            this.tl_activatedAdditionalMdgs = new System.Windows.Forms.TableLayoutPanel();
            this.lb_modelTech4 = new System.Windows.Forms.Label();
            this.lb_addinTechMain = new System.Windows.Forms.Label();
            this.cb_modelTech4 = new System.Windows.Forms.CheckBox();
            this.cb_addinTechMain = new System.Windows.Forms.CheckBox();
            this.cb_modelTech1 = new System.Windows.Forms.CheckBox();
            this.lb_modelTech1 = new System.Windows.Forms.Label();
            this.lb_modelTech2 = new System.Windows.Forms.Label();
            this.cb_modelTech2 = new System.Windows.Forms.CheckBox();
            this.lb_modelTech3 = new System.Windows.Forms.Label();
            this.cb_modelTech3 = new System.Windows.Forms.CheckBox();
            this.gb_addinFiles = new System.Windows.Forms.GroupBox();
            this.tl_addinFiles = new System.Windows.Forms.TableLayoutPanel();
            this.lb_openAppSettings = new System.Windows.Forms.Label();
            this.lb_openLogfile = new System.Windows.Forms.Label();
            this.lb_openAssemblyDirectory = new System.Windows.Forms.Label();
            this.btn_openAssemblyDirectory = new System.Windows.Forms.Button();
            this.btn_openLogfile = new System.Windows.Forms.Button();
            this.btn_openAddSettingsFile = new System.Windows.Forms.Button();
            this.cb_addinFeatures4 = new System.Windows.Forms.ComboBox();
            this.cb_addinFeatures3 = new System.Windows.Forms.ComboBox();
            this.lb_addinFeatures3 = new System.Windows.Forms.Label();
            this.cb_logLevels = new System.Windows.Forms.ComboBox();
            this.lb_logLevels = new System.Windows.Forms.Label();
            this.lb_addinFeatures4 = new System.Windows.Forms.Label();
            this.btn_modifyTech1 = new System.Windows.Forms.Button();
            this.btn_modifyTechMain = new System.Windows.Forms.Button();
            this.btn_modifyTech4 = new System.Windows.Forms.Button();
            this.btn_modifyTech3 = new System.Windows.Forms.Button();
            this.btn_modifyTech2 = new System.Windows.Forms.Button();
            this.gb_addinFeatures.SuspendLayout();
            this.tl_addinFeatures.SuspendLayout();
            this.gb_activatedAdditionalMdgs.SuspendLayout();
            this.tl_activatedAdditionalMdgs.SuspendLayout();
            this.gb_addinFiles.SuspendLayout();
            this.tl_addinFiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(722, 569);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 101;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(832, 569);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 100;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // gb_addinFeatures
            // 
            this.gb_addinFeatures.Controls.Add(this.tl_addinFeatures);
            this.gb_addinFeatures.Location = new System.Drawing.Point(12, 12);
            this.gb_addinFeatures.Name = "gb_addinFeatures";
            this.gb_addinFeatures.Size = new System.Drawing.Size(892, 179);
            this.gb_addinFeatures.TabIndex = 10;
            this.gb_addinFeatures.TabStop = false;
            this.gb_addinFeatures.Text = "Addin Features";
            // 
            // tl_addinFeatures
            // 
            this.tl_addinFeatures.ColumnCount = 2;
            this.tl_addinFeatures.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tl_addinFeatures.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67F));
            this.tl_addinFeatures.Controls.Add(this.cb_addinFeatures4, 0, 3);
            this.tl_addinFeatures.Controls.Add(this.cb_addinFeatures3, 0, 2);
            this.tl_addinFeatures.Controls.Add(this.lb_addinFeatures3, 1, 2);
            this.tl_addinFeatures.Controls.Add(this.cb_appStability, 0, 0);
            this.tl_addinFeatures.Controls.Add(this.lb_appStability, 1, 0);
            this.tl_addinFeatures.Controls.Add(this.cb_logLevels, 0, 1);
            this.tl_addinFeatures.Controls.Add(this.lb_logLevels, 1, 1);
            this.tl_addinFeatures.Controls.Add(this.lb_addinFeatures4, 1, 3);
            this.tl_addinFeatures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tl_addinFeatures.Location = new System.Drawing.Point(3, 16);
            this.tl_addinFeatures.Name = "tl_addinFeatures";
            this.tl_addinFeatures.RowCount = 4;
            this.tl_addinFeatures.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tl_addinFeatures.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tl_addinFeatures.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tl_addinFeatures.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tl_addinFeatures.Size = new System.Drawing.Size(886, 160);
            this.tl_addinFeatures.TabIndex = 0;
            // 
            // lb_appStability
            // 
            this.lb_appStability.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_appStability.Location = new System.Drawing.Point(297, 5);
            this.lb_appStability.Margin = new System.Windows.Forms.Padding(5);
            this.lb_appStability.Name = "lb_appStability";
            this.lb_appStability.Size = new System.Drawing.Size(584, 30);
            this.lb_appStability.TabIndex = 1;
            this.lb_appStability.Text = "Set the desired stability of the application.  Changing this value might introduc" +
    "e untested experimental features to the toolbox. [EA restart needed]";
            // 
            // cb_appStability
            // 
            this.cb_appStability.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cb_appStability.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_appStability.FormattingEnabled = true;
            this.cb_appStability.Location = new System.Drawing.Point(7, 9);
            this.cb_appStability.Name = "cb_appStability";
            this.cb_appStability.Size = new System.Drawing.Size(277, 21);
            this.cb_appStability.TabIndex = 11;
            // 
            // btn_resetConfiguration
            // 
            this.btn_resetConfiguration.Enabled = false;
            this.btn_resetConfiguration.Location = new System.Drawing.Point(18, 569);
            this.btn_resetConfiguration.Name = "btn_resetConfiguration";
            this.btn_resetConfiguration.Size = new System.Drawing.Size(126, 23);
            this.btn_resetConfiguration.TabIndex = 3;
            this.btn_resetConfiguration.Text = "Reset Configuration";
            this.btn_resetConfiguration.UseVisualStyleBackColor = true;
            this.btn_resetConfiguration.Visible = false;
            // 
            // gb_activatedAdditionalMdgs
            // 
            this.gb_activatedAdditionalMdgs.Controls.Add(this.tl_activatedAdditionalMdgs);
            this.gb_activatedAdditionalMdgs.Location = new System.Drawing.Point(15, 197);
            this.gb_activatedAdditionalMdgs.Name = "gb_activatedAdditionalMdgs";
            this.gb_activatedAdditionalMdgs.Size = new System.Drawing.Size(892, 221);
            this.gb_activatedAdditionalMdgs.TabIndex = 20;
            this.gb_activatedAdditionalMdgs.TabStop = false;
            this.gb_activatedAdditionalMdgs.Text = "Activated MDG Technologies";
            // 
            // tl_activatedAdditionalMdgs
            // 
            this.tl_activatedAdditionalMdgs.ColumnCount = 3;
            this.tl_activatedAdditionalMdgs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 218F));
            this.tl_activatedAdditionalMdgs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 71F));
            this.tl_activatedAdditionalMdgs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 597F));
            this.tl_activatedAdditionalMdgs.Controls.Add(this.btn_modifyTech4, 1, 4);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.btn_modifyTech3, 1, 3);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.btn_modifyTech2, 1, 2);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.btn_modifyTech1, 1, 1);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.btn_modifyTechMain, 1, 0);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.lb_modelTech4, 2, 4);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.lb_addinTechMain, 2, 0);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.cb_modelTech4, 0, 4);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.cb_addinTechMain, 0, 0);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.cb_modelTech1, 0, 1);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.lb_modelTech1, 2, 1);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.lb_modelTech2, 2, 2);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.cb_modelTech2, 0, 2);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.lb_modelTech3, 2, 3);
            this.tl_activatedAdditionalMdgs.Controls.Add(this.cb_modelTech3, 0, 3);
            this.tl_activatedAdditionalMdgs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tl_activatedAdditionalMdgs.Location = new System.Drawing.Point(3, 16);
            this.tl_activatedAdditionalMdgs.Name = "tl_activatedAdditionalMdgs";
            this.tl_activatedAdditionalMdgs.RowCount = 5;
            this.tl_activatedAdditionalMdgs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tl_activatedAdditionalMdgs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tl_activatedAdditionalMdgs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tl_activatedAdditionalMdgs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tl_activatedAdditionalMdgs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tl_activatedAdditionalMdgs.Size = new System.Drawing.Size(886, 202);
            this.tl_activatedAdditionalMdgs.TabIndex = 1;
            // 
            // lb_modelTech4
            // 
            this.lb_modelTech4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_modelTech4.Location = new System.Drawing.Point(294, 165);
            this.lb_modelTech4.Margin = new System.Windows.Forms.Padding(5);
            this.lb_modelTech4.Name = "lb_modelTech4";
            this.lb_modelTech4.Size = new System.Drawing.Size(587, 32);
            this.lb_modelTech4.TabIndex = 9;
            this.lb_modelTech4.Text = ". . .";
            // 
            // lb_addinTechMain
            // 
            this.lb_addinTechMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_addinTechMain.Location = new System.Drawing.Point(294, 5);
            this.lb_addinTechMain.Margin = new System.Windows.Forms.Padding(5);
            this.lb_addinTechMain.Name = "lb_addinTechMain";
            this.lb_addinTechMain.Size = new System.Drawing.Size(587, 30);
            this.lb_addinTechMain.TabIndex = 1;
            this.lb_addinTechMain.Text = "Contains the main MDG technology of this toolbox. Cannot be deactivated.";
            // 
            // cb_modelTech4
            // 
            this.cb_modelTech4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_modelTech4.AutoSize = true;
            this.cb_modelTech4.Checked = true;
            this.cb_modelTech4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_modelTech4.Enabled = false;
            this.cb_modelTech4.Location = new System.Drawing.Point(15, 172);
            this.cb_modelTech4.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.cb_modelTech4.Name = "cb_modelTech4";
            this.cb_modelTech4.Size = new System.Drawing.Size(92, 17);
            this.cb_modelTech4.TabIndex = 28;
            this.cb_modelTech4.TabStop = false;
            this.cb_modelTech4.Text = "Model Tech 4";
            this.cb_modelTech4.UseVisualStyleBackColor = true;
            // 
            // cb_addinTechMain
            // 
            this.cb_addinTechMain.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_addinTechMain.AutoSize = true;
            this.cb_addinTechMain.Checked = true;
            this.cb_addinTechMain.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_addinTechMain.Enabled = false;
            this.cb_addinTechMain.Location = new System.Drawing.Point(15, 11);
            this.cb_addinTechMain.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.cb_addinTechMain.Name = "cb_addinTechMain";
            this.cb_addinTechMain.Size = new System.Drawing.Size(107, 17);
            this.cb_addinTechMain.TabIndex = 2;
            this.cb_addinTechMain.TabStop = false;
            this.cb_addinTechMain.Text = "Main Addin Tech";
            this.cb_addinTechMain.UseVisualStyleBackColor = true;
            // 
            // cb_modelTech1
            // 
            this.cb_modelTech1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_modelTech1.AutoSize = true;
            this.cb_modelTech1.Checked = true;
            this.cb_modelTech1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_modelTech1.Enabled = false;
            this.cb_modelTech1.Location = new System.Drawing.Point(15, 51);
            this.cb_modelTech1.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.cb_modelTech1.Name = "cb_modelTech1";
            this.cb_modelTech1.Size = new System.Drawing.Size(92, 17);
            this.cb_modelTech1.TabIndex = 22;
            this.cb_modelTech1.TabStop = false;
            this.cb_modelTech1.Text = "Model Tech 1";
            this.cb_modelTech1.UseVisualStyleBackColor = true;
            // 
            // lb_modelTech1
            // 
            this.lb_modelTech1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_modelTech1.Location = new System.Drawing.Point(294, 45);
            this.lb_modelTech1.Margin = new System.Windows.Forms.Padding(5);
            this.lb_modelTech1.Name = "lb_modelTech1";
            this.lb_modelTech1.Size = new System.Drawing.Size(587, 30);
            this.lb_modelTech1.TabIndex = 3;
            this.lb_modelTech1.Text = ". . .";
            // 
            // lb_modelTech2
            // 
            this.lb_modelTech2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_modelTech2.Location = new System.Drawing.Point(294, 85);
            this.lb_modelTech2.Margin = new System.Windows.Forms.Padding(5);
            this.lb_modelTech2.Name = "lb_modelTech2";
            this.lb_modelTech2.Size = new System.Drawing.Size(587, 30);
            this.lb_modelTech2.TabIndex = 5;
            this.lb_modelTech2.Text = ". . .";
            // 
            // cb_modelTech2
            // 
            this.cb_modelTech2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_modelTech2.AutoSize = true;
            this.cb_modelTech2.Checked = true;
            this.cb_modelTech2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_modelTech2.Enabled = false;
            this.cb_modelTech2.Location = new System.Drawing.Point(15, 91);
            this.cb_modelTech2.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.cb_modelTech2.Name = "cb_modelTech2";
            this.cb_modelTech2.Size = new System.Drawing.Size(92, 17);
            this.cb_modelTech2.TabIndex = 24;
            this.cb_modelTech2.TabStop = false;
            this.cb_modelTech2.Text = "Model Tech 2";
            this.cb_modelTech2.UseVisualStyleBackColor = true;
            // 
            // lb_modelTech3
            // 
            this.lb_modelTech3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_modelTech3.Location = new System.Drawing.Point(294, 125);
            this.lb_modelTech3.Margin = new System.Windows.Forms.Padding(5);
            this.lb_modelTech3.Name = "lb_modelTech3";
            this.lb_modelTech3.Size = new System.Drawing.Size(587, 30);
            this.lb_modelTech3.TabIndex = 7;
            this.lb_modelTech3.Text = ". . .";
            // 
            // cb_modelTech3
            // 
            this.cb_modelTech3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_modelTech3.AutoSize = true;
            this.cb_modelTech3.Checked = true;
            this.cb_modelTech3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_modelTech3.Enabled = false;
            this.cb_modelTech3.Location = new System.Drawing.Point(15, 131);
            this.cb_modelTech3.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.cb_modelTech3.Name = "cb_modelTech3";
            this.cb_modelTech3.Size = new System.Drawing.Size(92, 17);
            this.cb_modelTech3.TabIndex = 26;
            this.cb_modelTech3.TabStop = false;
            this.cb_modelTech3.Text = "Model Tech 3";
            this.cb_modelTech3.UseVisualStyleBackColor = true;
            // 
            // gb_addinFiles
            // 
            this.gb_addinFiles.Controls.Add(this.tl_addinFiles);
            this.gb_addinFiles.Location = new System.Drawing.Point(15, 424);
            this.gb_addinFiles.Name = "gb_addinFiles";
            this.gb_addinFiles.Size = new System.Drawing.Size(892, 138);
            this.gb_addinFiles.TabIndex = 30;
            this.gb_addinFiles.TabStop = false;
            this.gb_addinFiles.Text = "Addin Related Files";
            // 
            // tl_addinFiles
            // 
            this.tl_addinFiles.ColumnCount = 2;
            this.tl_addinFiles.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.61851F));
            this.tl_addinFiles.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67.38149F));
            this.tl_addinFiles.Controls.Add(this.lb_openAppSettings, 1, 2);
            this.tl_addinFiles.Controls.Add(this.lb_openLogfile, 1, 1);
            this.tl_addinFiles.Controls.Add(this.lb_openAssemblyDirectory, 1, 0);
            this.tl_addinFiles.Controls.Add(this.btn_openAssemblyDirectory, 0, 0);
            this.tl_addinFiles.Controls.Add(this.btn_openLogfile, 0, 1);
            this.tl_addinFiles.Controls.Add(this.btn_openAddSettingsFile, 0, 2);
            this.tl_addinFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tl_addinFiles.Location = new System.Drawing.Point(3, 16);
            this.tl_addinFiles.Name = "tl_addinFiles";
            this.tl_addinFiles.RowCount = 3;
            this.tl_addinFiles.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tl_addinFiles.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tl_addinFiles.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tl_addinFiles.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tl_addinFiles.Size = new System.Drawing.Size(886, 119);
            this.tl_addinFiles.TabIndex = 3;
            // 
            // lb_openAppSettings
            // 
            this.lb_openAppSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_openAppSettings.Location = new System.Drawing.Point(294, 85);
            this.lb_openAppSettings.Margin = new System.Windows.Forms.Padding(5);
            this.lb_openAppSettings.Name = "lb_openAppSettings";
            this.lb_openAppSettings.Size = new System.Drawing.Size(587, 30);
            this.lb_openAppSettings.TabIndex = 6;
            this.lb_openAppSettings.Text = "Views the AppSettings file. This file contains persistent settings the toolbox u" +
    "ses. Tampering with it the wrong way may render toolbox unable to start, be caut" +
    "ious!";
            // 
            // lb_openLogfile
            // 
            this.lb_openLogfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_openLogfile.Location = new System.Drawing.Point(294, 45);
            this.lb_openLogfile.Margin = new System.Windows.Forms.Padding(5);
            this.lb_openLogfile.Name = "lb_openLogfile";
            this.lb_openLogfile.Size = new System.Drawing.Size(587, 30);
            this.lb_openLogfile.TabIndex = 5;
            this.lb_openLogfile.Text = "Views the addins logfile in a text editor";
            // 
            // lb_openAssemblyDirectory
            // 
            this.lb_openAssemblyDirectory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_openAssemblyDirectory.Location = new System.Drawing.Point(294, 5);
            this.lb_openAssemblyDirectory.Margin = new System.Windows.Forms.Padding(5);
            this.lb_openAssemblyDirectory.Name = "lb_openAssemblyDirectory";
            this.lb_openAssemblyDirectory.Size = new System.Drawing.Size(587, 30);
            this.lb_openAssemblyDirectory.TabIndex = 4;
            this.lb_openAssemblyDirectory.Text = "Opens up a file browser showing files located in the directory where the assembl" +
    "y of the toolbox is located";
            // 
            // btn_openAssemblyDirectory
            // 
            this.btn_openAssemblyDirectory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_openAssemblyDirectory.Location = new System.Drawing.Point(8, 8);
            this.btn_openAssemblyDirectory.Margin = new System.Windows.Forms.Padding(8);
            this.btn_openAssemblyDirectory.Name = "btn_openAssemblyDirectory";
            this.btn_openAssemblyDirectory.Size = new System.Drawing.Size(273, 24);
            this.btn_openAssemblyDirectory.TabIndex = 31;
            this.btn_openAssemblyDirectory.Text = "Open Addin Assembly Directory";
            this.btn_openAssemblyDirectory.UseVisualStyleBackColor = true;
            this.btn_openAssemblyDirectory.Click += new System.EventHandler(this.btn_openAssemblyDirectory_Click);
            // 
            // btn_openLogfile
            // 
            this.btn_openLogfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_openLogfile.Location = new System.Drawing.Point(8, 48);
            this.btn_openLogfile.Margin = new System.Windows.Forms.Padding(8);
            this.btn_openLogfile.Name = "btn_openLogfile";
            this.btn_openLogfile.Size = new System.Drawing.Size(273, 24);
            this.btn_openLogfile.TabIndex = 32;
            this.btn_openLogfile.Text = "Open Addin Log File";
            this.btn_openLogfile.UseVisualStyleBackColor = true;
            this.btn_openLogfile.Click += new System.EventHandler(this.btn_openLogfile_Click);
            // 
            // btn_openAddSettingsFile
            // 
            this.btn_openAddSettingsFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_openAddSettingsFile.Location = new System.Drawing.Point(8, 88);
            this.btn_openAddSettingsFile.Margin = new System.Windows.Forms.Padding(8);
            this.btn_openAddSettingsFile.Name = "btn_openAddSettingsFile";
            this.btn_openAddSettingsFile.Size = new System.Drawing.Size(273, 24);
            this.btn_openAddSettingsFile.TabIndex = 33;
            this.btn_openAddSettingsFile.Text = "Open Addin AppSettings File";
            this.btn_openAddSettingsFile.UseVisualStyleBackColor = true;
            this.btn_openAddSettingsFile.Click += new System.EventHandler(this.btn_openAddSettingsFile_Click);
            // 
            // cb_addinFeatures4
            // 
            this.cb_addinFeatures4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cb_addinFeatures4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_addinFeatures4.Enabled = false;
            this.cb_addinFeatures4.FormattingEnabled = true;
            this.cb_addinFeatures4.Location = new System.Drawing.Point(6, 129);
            this.cb_addinFeatures4.Name = "cb_addinFeatures4";
            this.cb_addinFeatures4.Size = new System.Drawing.Size(279, 21);
            this.cb_addinFeatures4.TabIndex = 14;
            // 
            // cb_addinFeatures3
            // 
            this.cb_addinFeatures3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cb_addinFeatures3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_addinFeatures3.FormattingEnabled = true;
            this.cb_addinFeatures3.Location = new System.Drawing.Point(7, 89);
            this.cb_addinFeatures3.Name = "cb_addinFeatures3";
            this.cb_addinFeatures3.Size = new System.Drawing.Size(277, 21);
            this.cb_addinFeatures3.TabIndex = 13;
            // 
            // lb_addinFeatures3
            // 
            this.lb_addinFeatures3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_addinFeatures3.Location = new System.Drawing.Point(297, 85);
            this.lb_addinFeatures3.Margin = new System.Windows.Forms.Padding(5);
            this.lb_addinFeatures3.Name = "lb_addinFeatures3";
            this.lb_addinFeatures3.Size = new System.Drawing.Size(584, 30);
            this.lb_addinFeatures3.TabIndex = 5;
            this.lb_addinFeatures3.Text = "Enable or disable the feature to include defined model mdg technologies set via \"" +
    "Activated MDG Technologies\" in this dialog. [Reopen model repository after chang" +
    "ing this setting]";
            // 
            // cb_logLevels
            // 
            this.cb_logLevels.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cb_logLevels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_logLevels.FormattingEnabled = true;
            this.cb_logLevels.Location = new System.Drawing.Point(8, 49);
            this.cb_logLevels.Name = "cb_logLevels";
            this.cb_logLevels.Size = new System.Drawing.Size(276, 21);
            this.cb_logLevels.TabIndex = 12;
            // 
            // lb_logLevels
            // 
            this.lb_logLevels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_logLevels.Location = new System.Drawing.Point(297, 45);
            this.lb_logLevels.Margin = new System.Windows.Forms.Padding(5);
            this.lb_logLevels.Name = "lb_logLevels";
            this.lb_logLevels.Size = new System.Drawing.Size(584, 30);
            this.lb_logLevels.TabIndex = 3;
            this.lb_logLevels.Text = "Choose from different loglevels for the application to run. More or less is writ" +
    "ten into the logfile. [EA restart needed]";
            // 
            // lb_addinFeatures4
            // 
            this.lb_addinFeatures4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_addinFeatures4.Location = new System.Drawing.Point(297, 125);
            this.lb_addinFeatures4.Margin = new System.Windows.Forms.Padding(5);
            this.lb_addinFeatures4.Name = "lb_addinFeatures4";
            this.lb_addinFeatures4.Size = new System.Drawing.Size(584, 30);
            this.lb_addinFeatures4.TabIndex = 7;
            this.lb_addinFeatures4.Text = ". . .";
            // 
            // btn_modifyTech1
            // 
            this.btn_modifyTech1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_modifyTech1.Location = new System.Drawing.Point(221, 43);
            this.btn_modifyTech1.Name = "btn_modifyTech1";
            this.btn_modifyTech1.Size = new System.Drawing.Size(65, 34);
            this.btn_modifyTech1.TabIndex = 23;
            this.btn_modifyTech1.Text = "modify...";
            this.btn_modifyTech1.UseVisualStyleBackColor = true;
            this.btn_modifyTech1.Click += new System.EventHandler(this.btn_modifyTech1_Click);
            // 
            // btn_modifyTechMain
            // 
            this.btn_modifyTechMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_modifyTechMain.Enabled = false;
            this.btn_modifyTechMain.Location = new System.Drawing.Point(221, 3);
            this.btn_modifyTechMain.Name = "btn_modifyTechMain";
            this.btn_modifyTechMain.Size = new System.Drawing.Size(65, 34);
            this.btn_modifyTechMain.TabIndex = 4;
            this.btn_modifyTechMain.TabStop = false;
            this.btn_modifyTechMain.Text = "modify...";
            this.btn_modifyTechMain.UseVisualStyleBackColor = true;
            // 
            // btn_modifyTech4
            // 
            this.btn_modifyTech4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_modifyTech4.Location = new System.Drawing.Point(221, 163);
            this.btn_modifyTech4.Name = "btn_modifyTech4";
            this.btn_modifyTech4.Size = new System.Drawing.Size(65, 36);
            this.btn_modifyTech4.TabIndex = 29;
            this.btn_modifyTech4.Text = "modify...";
            this.btn_modifyTech4.UseVisualStyleBackColor = true;
            this.btn_modifyTech4.Click += new System.EventHandler(this.btn_modifyTech4_Click);
            // 
            // btn_modifyTech3
            // 
            this.btn_modifyTech3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_modifyTech3.Location = new System.Drawing.Point(221, 123);
            this.btn_modifyTech3.Name = "btn_modifyTech3";
            this.btn_modifyTech3.Size = new System.Drawing.Size(65, 34);
            this.btn_modifyTech3.TabIndex = 27;
            this.btn_modifyTech3.Text = "modify...";
            this.btn_modifyTech3.UseVisualStyleBackColor = true;
            this.btn_modifyTech3.Click += new System.EventHandler(this.btn_modifyTech3_Click);
            // 
            // btn_modifyTech2
            // 
            this.btn_modifyTech2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_modifyTech2.Location = new System.Drawing.Point(221, 83);
            this.btn_modifyTech2.Name = "btn_modifyTech2";
            this.btn_modifyTech2.Size = new System.Drawing.Size(65, 34);
            this.btn_modifyTech2.TabIndex = 25;
            this.btn_modifyTech2.Text = "modify...";
            this.btn_modifyTech2.UseVisualStyleBackColor = true;
            this.btn_modifyTech2.Click += new System.EventHandler(this.btn_modifyTech2_Click);
            // 
            // AddinSettingsForm
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(916, 604);
            this.Controls.Add(this.gb_addinFiles);
            this.Controls.Add(this.gb_activatedAdditionalMdgs);
            this.Controls.Add(this.btn_resetConfiguration);
            this.Controls.Add(this.gb_addinFeatures);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddinSettingsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Addin Settings";
            this.TopMost = true;
            this.gb_addinFeatures.ResumeLayout(false);
            this.tl_addinFeatures.ResumeLayout(false);
            this.gb_activatedAdditionalMdgs.ResumeLayout(false);
            this.tl_activatedAdditionalMdgs.ResumeLayout(false);
            this.tl_activatedAdditionalMdgs.PerformLayout();
            this.gb_addinFiles.ResumeLayout(false);
            this.tl_addinFiles.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.GroupBox gb_addinFeatures;
        private System.Windows.Forms.TableLayoutPanel tl_addinFeatures;
        private System.Windows.Forms.ComboBox cb_appStability;
        private System.Windows.Forms.Button btn_resetConfiguration;
        private System.Windows.Forms.GroupBox gb_activatedAdditionalMdgs;
        private System.Windows.Forms.Label lb_appStability;
        private System.Windows.Forms.TableLayoutPanel tl_activatedAdditionalMdgs;
        private System.Windows.Forms.Label lb_addinTechMain;
        private System.Windows.Forms.CheckBox cb_addinTechMain;
        private System.Windows.Forms.CheckBox cb_modelTech1;
        private System.Windows.Forms.Label lb_modelTech1;
        private System.Windows.Forms.GroupBox gb_addinFiles;
        private System.Windows.Forms.TableLayoutPanel tl_addinFiles;
        private System.Windows.Forms.Label lb_openAppSettings;
        private System.Windows.Forms.Label lb_openLogfile;
        private System.Windows.Forms.Button btn_openAddSettingsFile;
        private System.Windows.Forms.Button btn_openLogfile;
        private System.Windows.Forms.ComboBox cb_logLevels;
        private System.Windows.Forms.Label lb_logLevels;
        private System.Windows.Forms.Button btn_openAssemblyDirectory;
        private System.Windows.Forms.CheckBox cb_modelTech2;
        private System.Windows.Forms.Label lb_modelTech2;
        private System.Windows.Forms.Label lb_modelTech4;
        private System.Windows.Forms.CheckBox cb_modelTech4;
        private System.Windows.Forms.Label lb_modelTech3;
        private System.Windows.Forms.CheckBox cb_modelTech3;
        private System.Windows.Forms.ComboBox cb_addinFeatures4;
        private System.Windows.Forms.Label lb_addinFeatures4;
        private System.Windows.Forms.ComboBox cb_addinFeatures3;
        private System.Windows.Forms.Label lb_addinFeatures3;
        private System.Windows.Forms.Button btn_modifyTechMain;
        private System.Windows.Forms.Button btn_modifyTech4;
        private System.Windows.Forms.Button btn_modifyTech3;
        private System.Windows.Forms.Button btn_modifyTech2;
        private System.Windows.Forms.Button btn_modifyTech1;
        private System.Windows.Forms.Label lb_openAssemblyDirectory;
    }
}
