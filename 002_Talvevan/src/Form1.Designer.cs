namespace Talvevan
{
	partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageSetup = new System.Windows.Forms.TabPage();
            this.dataGridViewSetup = new System.Windows.Forms.DataGridView();
            this.columnSetupItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnSetupValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonSaveSettings = new System.Windows.Forms.Button();
            this.tabPageDevices = new System.Windows.Forms.TabPage();
            this.treeViewDevices = new System.Windows.Forms.TreeView();
            this.panelParameters = new System.Windows.Forms.Panel();
            this.labelDisplayLevel = new System.Windows.Forms.Label();
            this.numericUpDownDisplayLevel = new System.Windows.Forms.NumericUpDown();
            this.labelGroupBy = new System.Windows.Forms.Label();
            this.comboBoxGroupBy = new System.Windows.Forms.ComboBox();
            this.buttonSaveTab = new System.Windows.Forms.Button();
            this.labelCommandValue = new System.Windows.Forms.Label();
            this.textBoxCommandValue = new System.Windows.Forms.TextBox();
            this.textBoxDeviceLog = new System.Windows.Forms.TextBox();
            this.tabControlParameters = new System.Windows.Forms.TabControl();
            this.tabPageFiles = new System.Windows.Forms.TabPage();
            this.treeViewFiles = new System.Windows.Forms.TreeView();
            this.contextMenuDevices = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemUploadToTab = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWriteTabToDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveToFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveNonVolatile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemReboot = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFullDefaults = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSetModelNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReadModelNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReadRmzMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSetRmzMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSafeMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemGetAvailableDrives = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMountDrive = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReadDriveStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemValidateDataTypes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemValidateAccess = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabPageLiveWatch = new System.Windows.Forms.TabPage();
            this.panelLiveWatchControls = new System.Windows.Forms.Panel();
            this.buttonLiveWatchStart = new System.Windows.Forms.Button();
            this.buttonLiveWatchStop = new System.Windows.Forms.Button();
            this.labelLiveWatchInterval = new System.Windows.Forms.Label();
            this.numericUpDownLiveWatchInterval = new System.Windows.Forms.NumericUpDown();
            this.buttonLiveWatchSave = new System.Windows.Forms.Button();
            this.buttonLiveWatchLoad = new System.Windows.Forms.Button();
            this.buttonLiveWatchClear = new System.Windows.Forms.Button();
            this.checkBoxLiveWatchLog = new System.Windows.Forms.CheckBox();
            this.labelLiveWatchXOrigin = new System.Windows.Forms.Label();
            this.buttonLiveWatchXDown = new System.Windows.Forms.Button();
            this.numericUpDownLiveWatchXOrigin = new System.Windows.Forms.NumericUpDown();
            this.buttonLiveWatchXUp = new System.Windows.Forms.Button();
            this.buttonLiveWatchXReset = new System.Windows.Forms.Button();
            this.labelLiveWatchMinY = new System.Windows.Forms.Label();
            this.buttonLiveWatchMinYDown = new System.Windows.Forms.Button();
            this.buttonLiveWatchMinYUp = new System.Windows.Forms.Button();
            this.labelLiveWatchMaxY = new System.Windows.Forms.Label();
            this.buttonLiveWatchMaxYDown = new System.Windows.Forms.Button();
            this.buttonLiveWatchMaxYUp = new System.Windows.Forms.Button();
            this.panelLiveWatchGrid = new System.Windows.Forms.Panel();
            this.chartLiveWatch = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabControl1.SuspendLayout();
            this.tabPageSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSetup)).BeginInit();
            this.tabPageDevices.SuspendLayout();
            this.panelParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDisplayLevel)).BeginInit();
            this.tabControlParameters.SuspendLayout();
            this.tabPageFiles.SuspendLayout();
            this.contextMenuDevices.SuspendLayout();
            this.tabPageLiveWatch.SuspendLayout();
            this.panelLiveWatchControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLiveWatchInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLiveWatchXOrigin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLiveWatch)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageSetup);
            this.tabControl1.Controls.Add(this.tabPageDevices);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1000, 660);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageSetup
            // 
            this.tabPageSetup.Controls.Add(this.dataGridViewSetup);
            this.tabPageSetup.Controls.Add(this.buttonSaveSettings);
            this.tabPageSetup.Location = new System.Drawing.Point(4, 22);
            this.tabPageSetup.Name = "tabPageSetup";
            this.tabPageSetup.Size = new System.Drawing.Size(992, 634);
            this.tabPageSetup.TabIndex = 0;
            this.tabPageSetup.Text = "Setup";
            // 
            // dataGridViewSetup
            // 
            this.dataGridViewSetup.AllowUserToAddRows = false;
            this.dataGridViewSetup.AllowUserToDeleteRows = false;
            this.dataGridViewSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewSetup.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnSetupItem,
            this.columnSetupValue});
            this.dataGridViewSetup.Location = new System.Drawing.Point(8, 8);
            this.dataGridViewSetup.Name = "dataGridViewSetup";
            this.dataGridViewSetup.RowHeadersVisible = false;
            this.dataGridViewSetup.Size = new System.Drawing.Size(976, 580);
            this.dataGridViewSetup.TabIndex = 0;
            // 
            // columnSetupItem
            // 
            this.columnSetupItem.HeaderText = "Setting";
            this.columnSetupItem.Name = "columnSetupItem";
            this.columnSetupItem.ReadOnly = true;
            this.columnSetupItem.Width = 250;
            // 
            // columnSetupValue
            // 
            this.columnSetupValue.HeaderText = "Value";
            this.columnSetupValue.Name = "columnSetupValue";
            this.columnSetupValue.Width = 400;
            // 
            // buttonSaveSettings
            // 
            this.buttonSaveSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSaveSettings.Location = new System.Drawing.Point(8, 598);
            this.buttonSaveSettings.Name = "buttonSaveSettings";
            this.buttonSaveSettings.Size = new System.Drawing.Size(120, 28);
            this.buttonSaveSettings.TabIndex = 1;
            this.buttonSaveSettings.Text = "Save Settings";
            this.buttonSaveSettings.Click += new System.EventHandler(this.buttonSaveSettings_Click);
            // 
            // tabPageDevices
            // 
            this.tabPageDevices.Controls.Add(this.tabControlParameters);
            this.tabPageDevices.Controls.Add(this.panelParameters);
            this.tabPageDevices.Controls.Add(this.textBoxDeviceLog);
            this.tabPageDevices.Controls.Add(this.treeViewDevices);
            this.tabPageDevices.Location = new System.Drawing.Point(4, 22);
            this.tabPageDevices.Name = "tabPageDevices";
            this.tabPageDevices.Size = new System.Drawing.Size(992, 634);
            this.tabPageDevices.TabIndex = 1;
            this.tabPageDevices.Text = "Devices";
            // 
            // treeViewDevices
            // 
            this.treeViewDevices.AllowDrop = true;
            this.treeViewDevices.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeViewDevices.Location = new System.Drawing.Point(0, 0);
            this.treeViewDevices.Name = "treeViewDevices";
            this.treeViewDevices.Size = new System.Drawing.Size(240, 634);
            this.treeViewDevices.TabIndex = 0;
            this.treeViewDevices.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewDevices_NodeMouseClick);
            this.treeViewDevices.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewDevices_DragEnter);
            this.treeViewDevices.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewDevices_DragDrop);
            // 
            // panelParameters
            // 
            this.panelParameters.Controls.Add(this.labelDisplayLevel);
            this.panelParameters.Controls.Add(this.numericUpDownDisplayLevel);
            this.panelParameters.Controls.Add(this.labelGroupBy);
            this.panelParameters.Controls.Add(this.comboBoxGroupBy);
            this.panelParameters.Controls.Add(this.buttonSaveTab);
            this.panelParameters.Controls.Add(this.labelCommandValue);
            this.panelParameters.Controls.Add(this.textBoxCommandValue);
            this.panelParameters.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelParameters.Location = new System.Drawing.Point(240, 0);
            this.panelParameters.Name = "panelParameters";
            this.panelParameters.Size = new System.Drawing.Size(752, 32);
            this.panelParameters.TabIndex = 1;
            // 
            // labelDisplayLevel
            // 
            this.labelDisplayLevel.AutoSize = true;
            this.labelDisplayLevel.Location = new System.Drawing.Point(6, 9);
            this.labelDisplayLevel.Name = "labelDisplayLevel";
            this.labelDisplayLevel.Size = new System.Drawing.Size(70, 13);
            this.labelDisplayLevel.TabIndex = 0;
            this.labelDisplayLevel.Text = "Display Level";
            // 
            // numericUpDownDisplayLevel
            // 
            this.numericUpDownDisplayLevel.Location = new System.Drawing.Point(82, 6);
            this.numericUpDownDisplayLevel.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numericUpDownDisplayLevel.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownDisplayLevel.Name = "numericUpDownDisplayLevel";
            this.numericUpDownDisplayLevel.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownDisplayLevel.TabIndex = 1;
            this.numericUpDownDisplayLevel.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownDisplayLevel.ValueChanged += new System.EventHandler(this.numericUpDownDisplayLevel_ValueChanged);
            // 
            // labelGroupBy
            // 
            this.labelGroupBy.AutoSize = true;
            this.labelGroupBy.Location = new System.Drawing.Point(136, 9);
            this.labelGroupBy.Name = "labelGroupBy";
            this.labelGroupBy.Size = new System.Drawing.Size(51, 13);
            this.labelGroupBy.TabIndex = 2;
            this.labelGroupBy.Text = "Group By";
            // 
            // comboBoxGroupBy
            // 
            this.comboBoxGroupBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGroupBy.Items.AddRange(new object[] {
            "Class: All Members",
            "Parameter: All Instances"});
            this.comboBoxGroupBy.Location = new System.Drawing.Point(192, 5);
            this.comboBoxGroupBy.Name = "comboBoxGroupBy";
            this.comboBoxGroupBy.Size = new System.Drawing.Size(160, 21);
            this.comboBoxGroupBy.TabIndex = 3;
            this.comboBoxGroupBy.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroupBy_SelectedIndexChanged);
            // 
            // buttonSaveTab
            // 
            this.buttonSaveTab.Location = new System.Drawing.Point(364, 3);
            this.buttonSaveTab.Name = "buttonSaveTab";
            this.buttonSaveTab.Size = new System.Drawing.Size(120, 25);
            this.buttonSaveTab.TabIndex = 4;
            this.buttonSaveTab.Text = "Save Tab To File...";
            this.buttonSaveTab.Click += new System.EventHandler(this.buttonSaveTab_Click);
            // 
            // labelCommandValue
            // 
            this.labelCommandValue.AutoSize = true;
            this.labelCommandValue.Location = new System.Drawing.Point(500, 9);
            this.labelCommandValue.Name = "labelCommandValue";
            this.labelCommandValue.Size = new System.Drawing.Size(84, 13);
            this.labelCommandValue.TabIndex = 5;
            this.labelCommandValue.Text = "Command Value";
            // 
            // textBoxCommandValue
            // 
            this.textBoxCommandValue.Location = new System.Drawing.Point(590, 6);
            this.textBoxCommandValue.Name = "textBoxCommandValue";
            this.textBoxCommandValue.Size = new System.Drawing.Size(150, 20);
            this.textBoxCommandValue.TabIndex = 6;
            // 
            // textBoxDeviceLog
            // 
            this.textBoxDeviceLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBoxDeviceLog.Location = new System.Drawing.Point(240, 534);
            this.textBoxDeviceLog.Multiline = true;
            this.textBoxDeviceLog.Name = "textBoxDeviceLog";
            this.textBoxDeviceLog.ReadOnly = true;
            this.textBoxDeviceLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDeviceLog.Size = new System.Drawing.Size(752, 100);
            this.textBoxDeviceLog.TabIndex = 3;
            // 
            // tabControlParameters
            // 
            this.tabControlParameters.Controls.Add(this.tabPageFiles);
            this.tabControlParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlParameters.Location = new System.Drawing.Point(240, 32);
            this.tabControlParameters.Name = "tabControlParameters";
            this.tabControlParameters.SelectedIndex = 0;
            this.tabControlParameters.Size = new System.Drawing.Size(752, 502);
            this.tabControlParameters.TabIndex = 2;
            this.tabControlParameters.SelectedIndexChanged += new System.EventHandler(this.tabControlParameters_SelectedIndexChanged);
            // 
            // tabPageFiles
            // 
            this.tabPageFiles.Controls.Add(this.treeViewFiles);
            this.tabPageFiles.Location = new System.Drawing.Point(4, 22);
            this.tabPageFiles.Name = "tabPageFiles";
            this.tabPageFiles.Size = new System.Drawing.Size(744, 476);
            this.tabPageFiles.TabIndex = 0;
            this.tabPageFiles.Text = "Files";
            // 
            // treeViewFiles
            // 
            this.treeViewFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewFiles.Location = new System.Drawing.Point(0, 0);
            this.treeViewFiles.Name = "treeViewFiles";
            this.treeViewFiles.ShowNodeToolTips = true;
            this.treeViewFiles.Size = new System.Drawing.Size(744, 476);
            this.treeViewFiles.TabIndex = 0;
            this.treeViewFiles.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewFiles_ItemDrag);
            this.treeViewFiles.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewFiles_NodeMouseDoubleClick);
            // 
            // contextMenuDevices
            // 
            this.contextMenuDevices.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUploadToTab,
            this.toolStripMenuItemWriteTabToDevice,
            this.toolStripMenuItemSaveToFile,
            this.toolStripMenuItemSaveNonVolatile,
            this.toolStripSeparator1,
            this.toolStripMenuItemReboot,
            this.toolStripMenuItemFullDefaults,
            this.toolStripMenuItemSetModelNumber,
            this.toolStripMenuItemReadModelNumber,
            this.toolStripMenuItemReadRmzMode,
            this.toolStripMenuItemSetRmzMode,
            this.toolStripMenuItemSafeMode,
            this.toolStripSeparator2,
            this.toolStripMenuItemGetAvailableDrives,
            this.toolStripMenuItemMountDrive,
            this.toolStripMenuItemReadDriveStatus,
            this.toolStripSeparator3,
            this.toolStripMenuItemValidateDataTypes,
            this.toolStripMenuItemValidateAccess});
            this.contextMenuDevices.Name = "contextMenuDevices";
            this.contextMenuDevices.Size = new System.Drawing.Size(220, 378);
            // 
            // toolStripMenuItemUploadToTab
            // 
            this.toolStripMenuItemUploadToTab.Name = "toolStripMenuItemUploadToTab";
            this.toolStripMenuItemUploadToTab.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemUploadToTab.Text = "Upload To Tab";
            this.toolStripMenuItemUploadToTab.Click += new System.EventHandler(this.toolStripMenuItemUploadToTab_Click);
            // 
            // toolStripMenuItemWriteTabToDevice
            // 
            this.toolStripMenuItemWriteTabToDevice.Name = "toolStripMenuItemWriteTabToDevice";
            this.toolStripMenuItemWriteTabToDevice.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemWriteTabToDevice.Text = "Write Selected Tab To Device";
            this.toolStripMenuItemWriteTabToDevice.Click += new System.EventHandler(this.toolStripMenuItemWriteTabToDevice_Click);
            // 
            // toolStripMenuItemSaveToFile
            // 
            this.toolStripMenuItemSaveToFile.Name = "toolStripMenuItemSaveToFile";
            this.toolStripMenuItemSaveToFile.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemSaveToFile.Text = "Save To File...";
            this.toolStripMenuItemSaveToFile.Click += new System.EventHandler(this.toolStripMenuItemSaveToFile_Click);
            // 
            // toolStripMenuItemSaveNonVolatile
            // 
            this.toolStripMenuItemSaveNonVolatile.Name = "toolStripMenuItemSaveNonVolatile";
            this.toolStripMenuItemSaveNonVolatile.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemSaveNonVolatile.Text = "Save To Non-Volatile";
            this.toolStripMenuItemSaveNonVolatile.Click += new System.EventHandler(this.toolStripMenuItemSaveNonVolatile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(216, 6);
            // 
            // toolStripMenuItemReboot
            // 
            this.toolStripMenuItemReboot.Name = "toolStripMenuItemReboot";
            this.toolStripMenuItemReboot.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemReboot.Text = "Reboot";
            this.toolStripMenuItemReboot.Click += new System.EventHandler(this.toolStripMenuItemReboot_Click);
            // 
            // toolStripMenuItemFullDefaults
            // 
            this.toolStripMenuItemFullDefaults.Name = "toolStripMenuItemFullDefaults";
            this.toolStripMenuItemFullDefaults.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemFullDefaults.Text = "Full Defaults";
            this.toolStripMenuItemFullDefaults.Click += new System.EventHandler(this.toolStripMenuItemFullDefaults_Click);
            // 
            // toolStripMenuItemSetModelNumber
            // 
            this.toolStripMenuItemSetModelNumber.Name = "toolStripMenuItemSetModelNumber";
            this.toolStripMenuItemSetModelNumber.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemSetModelNumber.Text = "Set Model Number";
            this.toolStripMenuItemSetModelNumber.Click += new System.EventHandler(this.toolStripMenuItemSetModelNumber_Click);
            // 
            // toolStripMenuItemReadModelNumber
            // 
            this.toolStripMenuItemReadModelNumber.Name = "toolStripMenuItemReadModelNumber";
            this.toolStripMenuItemReadModelNumber.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemReadModelNumber.Text = "Read Model Number";
            this.toolStripMenuItemReadModelNumber.Click += new System.EventHandler(this.toolStripMenuItemReadModelNumber_Click);
            // 
            // toolStripMenuItemReadRmzMode
            // 
            this.toolStripMenuItemReadRmzMode.Name = "toolStripMenuItemReadRmzMode";
            this.toolStripMenuItemReadRmzMode.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemReadRmzMode.Text = "Read RMZ Mode";
            this.toolStripMenuItemReadRmzMode.Click += new System.EventHandler(this.toolStripMenuItemReadRmzMode_Click);
            // 
            // toolStripMenuItemSetRmzMode
            // 
            this.toolStripMenuItemSetRmzMode.Name = "toolStripMenuItemSetRmzMode";
            this.toolStripMenuItemSetRmzMode.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemSetRmzMode.Text = "Set RMZ Mode";
            this.toolStripMenuItemSetRmzMode.Click += new System.EventHandler(this.toolStripMenuItemSetRmzMode_Click);
            // 
            // toolStripMenuItemSafeMode
            // 
            this.toolStripMenuItemSafeMode.Name = "toolStripMenuItemSafeMode";
            this.toolStripMenuItemSafeMode.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemSafeMode.Text = "All Loops To Safe Mode";
            this.toolStripMenuItemSafeMode.Click += new System.EventHandler(this.toolStripMenuItemSafeMode_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(216, 6);
            // 
            // toolStripMenuItemGetAvailableDrives
            // 
            this.toolStripMenuItemGetAvailableDrives.Name = "toolStripMenuItemGetAvailableDrives";
            this.toolStripMenuItemGetAvailableDrives.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemGetAvailableDrives.Text = "Get Available Drives";
            this.toolStripMenuItemGetAvailableDrives.Click += new System.EventHandler(this.toolStripMenuItemGetAvailableDrives_Click);
            // 
            // toolStripMenuItemMountDrive
            // 
            this.toolStripMenuItemMountDrive.Name = "toolStripMenuItemMountDrive";
            this.toolStripMenuItemMountDrive.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemMountDrive.Text = "Mount Drive";
            this.toolStripMenuItemMountDrive.Click += new System.EventHandler(this.toolStripMenuItemMountDrive_Click);
            // 
            // toolStripMenuItemReadDriveStatus
            // 
            this.toolStripMenuItemReadDriveStatus.Name = "toolStripMenuItemReadDriveStatus";
            this.toolStripMenuItemReadDriveStatus.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemReadDriveStatus.Text = "Read Drive Status";
            this.toolStripMenuItemReadDriveStatus.Click += new System.EventHandler(this.toolStripMenuItemReadDriveStatus_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(216, 6);
            // 
            // toolStripMenuItemValidateDataTypes
            // 
            this.toolStripMenuItemValidateDataTypes.Name = "toolStripMenuItemValidateDataTypes";
            this.toolStripMenuItemValidateDataTypes.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemValidateDataTypes.Text = "Validate Data Types";
            this.toolStripMenuItemValidateDataTypes.Click += new System.EventHandler(this.toolStripMenuItemValidateDataTypes_Click);
            // 
            // toolStripMenuItemValidateAccess
            // 
            this.toolStripMenuItemValidateAccess.Name = "toolStripMenuItemValidateAccess";
            this.toolStripMenuItemValidateAccess.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemValidateAccess.Text = "Validate Access";
            this.toolStripMenuItemValidateAccess.Click += new System.EventHandler(this.toolStripMenuItemValidateAccess_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tabPageLiveWatch
            // 
            this.tabControl1.Controls.Add(this.tabPageLiveWatch);
            this.tabPageLiveWatch.Controls.Add(this.chartLiveWatch);
            this.tabPageLiveWatch.Controls.Add(this.panelLiveWatchGrid);
            this.tabPageLiveWatch.Controls.Add(this.panelLiveWatchControls);
            this.tabPageLiveWatch.Location = new System.Drawing.Point(4, 22);
            this.tabPageLiveWatch.Name = "tabPageLiveWatch";
            this.tabPageLiveWatch.Size = new System.Drawing.Size(992, 634);
            this.tabPageLiveWatch.TabIndex = 2;
            this.tabPageLiveWatch.Text = "Live Watch";
            // 
            // panelLiveWatchControls
            // 
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchStart);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchStop);
            this.panelLiveWatchControls.Controls.Add(this.labelLiveWatchInterval);
            this.panelLiveWatchControls.Controls.Add(this.numericUpDownLiveWatchInterval);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchSave);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchLoad);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchClear);
            this.panelLiveWatchControls.Controls.Add(this.checkBoxLiveWatchLog);
            this.panelLiveWatchControls.Controls.Add(this.labelLiveWatchXOrigin);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchXDown);
            this.panelLiveWatchControls.Controls.Add(this.numericUpDownLiveWatchXOrigin);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchXUp);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchXReset);
            this.panelLiveWatchControls.Controls.Add(this.labelLiveWatchMinY);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchMinYDown);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchMinYUp);
            this.panelLiveWatchControls.Controls.Add(this.labelLiveWatchMaxY);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchMaxYDown);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchMaxYUp);
            this.panelLiveWatchControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLiveWatchControls.Location = new System.Drawing.Point(0, 0);
            this.panelLiveWatchControls.Name = "panelLiveWatchControls";
            this.panelLiveWatchControls.Size = new System.Drawing.Size(992, 64);
            this.panelLiveWatchControls.TabIndex = 0;
            // 
            // buttonLiveWatchStart
            // 
            this.buttonLiveWatchStart.Location = new System.Drawing.Point(6, 4);
            this.buttonLiveWatchStart.Name = "buttonLiveWatchStart";
            this.buttonLiveWatchStart.Size = new System.Drawing.Size(75, 25);
            this.buttonLiveWatchStart.TabIndex = 0;
            this.buttonLiveWatchStart.Text = "Start";
            this.buttonLiveWatchStart.Click += new System.EventHandler(this.buttonLiveWatchStart_Click);
            // 
            // buttonLiveWatchStop
            // 
            this.buttonLiveWatchStop.Location = new System.Drawing.Point(87, 4);
            this.buttonLiveWatchStop.Name = "buttonLiveWatchStop";
            this.buttonLiveWatchStop.Size = new System.Drawing.Size(75, 25);
            this.buttonLiveWatchStop.TabIndex = 1;
            this.buttonLiveWatchStop.Text = "Stop";
            this.buttonLiveWatchStop.Click += new System.EventHandler(this.buttonLiveWatchStop_Click);
            // 
            // labelLiveWatchInterval
            // 
            this.labelLiveWatchInterval.AutoSize = true;
            this.labelLiveWatchInterval.Location = new System.Drawing.Point(176, 10);
            this.labelLiveWatchInterval.Name = "labelLiveWatchInterval";
            this.labelLiveWatchInterval.Size = new System.Drawing.Size(66, 13);
            this.labelLiveWatchInterval.TabIndex = 2;
            this.labelLiveWatchInterval.Text = "Interval (ms)";
            // 
            // numericUpDownLiveWatchInterval
            // 
            this.numericUpDownLiveWatchInterval.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownLiveWatchInterval.Location = new System.Drawing.Point(248, 7);
            this.numericUpDownLiveWatchInterval.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numericUpDownLiveWatchInterval.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownLiveWatchInterval.Name = "numericUpDownLiveWatchInterval";
            this.numericUpDownLiveWatchInterval.Size = new System.Drawing.Size(70, 20);
            this.numericUpDownLiveWatchInterval.TabIndex = 3;
            this.numericUpDownLiveWatchInterval.Value = new decimal(new int[] { 500, 0, 0, 0 });
            this.numericUpDownLiveWatchInterval.ValueChanged += new System.EventHandler(this.numericUpDownLiveWatchInterval_ValueChanged);
            // 
            // buttonLiveWatchSave
            // 
            this.buttonLiveWatchSave.Location = new System.Drawing.Point(336, 4);
            this.buttonLiveWatchSave.Name = "buttonLiveWatchSave";
            this.buttonLiveWatchSave.Size = new System.Drawing.Size(85, 25);
            this.buttonLiveWatchSave.TabIndex = 4;
            this.buttonLiveWatchSave.Text = "Save List";
            this.buttonLiveWatchSave.Click += new System.EventHandler(this.buttonLiveWatchSave_Click);
            // 
            // buttonLiveWatchLoad
            // 
            this.buttonLiveWatchLoad.Location = new System.Drawing.Point(427, 4);
            this.buttonLiveWatchLoad.Name = "buttonLiveWatchLoad";
            this.buttonLiveWatchLoad.Size = new System.Drawing.Size(85, 25);
            this.buttonLiveWatchLoad.TabIndex = 5;
            this.buttonLiveWatchLoad.Text = "Load List";
            this.buttonLiveWatchLoad.Click += new System.EventHandler(this.buttonLiveWatchLoad_Click);
            // 
            // buttonLiveWatchClear
            // 
            this.buttonLiveWatchClear.Location = new System.Drawing.Point(518, 4);
            this.buttonLiveWatchClear.Name = "buttonLiveWatchClear";
            this.buttonLiveWatchClear.Size = new System.Drawing.Size(85, 25);
            this.buttonLiveWatchClear.TabIndex = 6;
            this.buttonLiveWatchClear.Text = "Clear List";
            this.buttonLiveWatchClear.Click += new System.EventHandler(this.buttonLiveWatchClear_Click);
            // 
            // checkBoxLiveWatchLog
            // 
            this.checkBoxLiveWatchLog.AutoSize = true;
            this.checkBoxLiveWatchLog.Location = new System.Drawing.Point(620, 9);
            this.checkBoxLiveWatchLog.Name = "checkBoxLiveWatchLog";
            this.checkBoxLiveWatchLog.Size = new System.Drawing.Size(82, 17);
            this.checkBoxLiveWatchLog.TabIndex = 7;
            this.checkBoxLiveWatchLog.Text = "Log To File";
            this.checkBoxLiveWatchLog.CheckedChanged += new System.EventHandler(this.checkBoxLiveWatchLog_CheckedChanged);
            // 
            // labelLiveWatchXOrigin
            // 
            this.labelLiveWatchXOrigin.AutoSize = true;
            this.labelLiveWatchXOrigin.Location = new System.Drawing.Point(6, 41);
            this.labelLiveWatchXOrigin.Name = "labelLiveWatchXOrigin";
            this.labelLiveWatchXOrigin.Size = new System.Drawing.Size(47, 13);
            this.labelLiveWatchXOrigin.TabIndex = 8;
            this.labelLiveWatchXOrigin.Text = "X Origin";
            // 
            // buttonLiveWatchXDown
            // 
            this.buttonLiveWatchXDown.Location = new System.Drawing.Point(60, 35);
            this.buttonLiveWatchXDown.Name = "buttonLiveWatchXDown";
            this.buttonLiveWatchXDown.Size = new System.Drawing.Size(25, 25);
            this.buttonLiveWatchXDown.TabIndex = 9;
            this.buttonLiveWatchXDown.Text = "<";
            this.buttonLiveWatchXDown.Click += new System.EventHandler(this.buttonLiveWatchXDown_Click);
            // 
            // numericUpDownLiveWatchXOrigin
            // 
            this.numericUpDownLiveWatchXOrigin.Location = new System.Drawing.Point(88, 38);
            this.numericUpDownLiveWatchXOrigin.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numericUpDownLiveWatchXOrigin.Name = "numericUpDownLiveWatchXOrigin";
            this.numericUpDownLiveWatchXOrigin.Size = new System.Drawing.Size(70, 20);
            this.numericUpDownLiveWatchXOrigin.TabIndex = 10;
            this.numericUpDownLiveWatchXOrigin.ValueChanged += new System.EventHandler(this.numericUpDownLiveWatchXOrigin_ValueChanged);
            // 
            // buttonLiveWatchXUp
            // 
            this.buttonLiveWatchXUp.Location = new System.Drawing.Point(161, 35);
            this.buttonLiveWatchXUp.Name = "buttonLiveWatchXUp";
            this.buttonLiveWatchXUp.Size = new System.Drawing.Size(25, 25);
            this.buttonLiveWatchXUp.TabIndex = 11;
            this.buttonLiveWatchXUp.Text = ">";
            this.buttonLiveWatchXUp.Click += new System.EventHandler(this.buttonLiveWatchXUp_Click);
            // 
            // buttonLiveWatchXReset
            // 
            this.buttonLiveWatchXReset.Location = new System.Drawing.Point(192, 35);
            this.buttonLiveWatchXReset.Name = "buttonLiveWatchXReset";
            this.buttonLiveWatchXReset.Size = new System.Drawing.Size(70, 25);
            this.buttonLiveWatchXReset.TabIndex = 12;
            this.buttonLiveWatchXReset.Text = "Reset X";
            this.buttonLiveWatchXReset.Click += new System.EventHandler(this.buttonLiveWatchXReset_Click);
            // 
            // labelLiveWatchMinY
            // 
            this.labelLiveWatchMinY.AutoSize = true;
            this.labelLiveWatchMinY.Location = new System.Drawing.Point(284, 41);
            this.labelLiveWatchMinY.Name = "labelLiveWatchMinY";
            this.labelLiveWatchMinY.Size = new System.Drawing.Size(35, 13);
            this.labelLiveWatchMinY.TabIndex = 13;
            this.labelLiveWatchMinY.Text = "Min Y";
            // 
            // buttonLiveWatchMinYDown
            // 
            this.buttonLiveWatchMinYDown.Location = new System.Drawing.Point(322, 35);
            this.buttonLiveWatchMinYDown.Name = "buttonLiveWatchMinYDown";
            this.buttonLiveWatchMinYDown.Size = new System.Drawing.Size(25, 25);
            this.buttonLiveWatchMinYDown.TabIndex = 14;
            this.buttonLiveWatchMinYDown.Text = "-";
            this.buttonLiveWatchMinYDown.Click += new System.EventHandler(this.buttonLiveWatchMinYDown_Click);
            // 
            // buttonLiveWatchMinYUp
            // 
            this.buttonLiveWatchMinYUp.Location = new System.Drawing.Point(350, 35);
            this.buttonLiveWatchMinYUp.Name = "buttonLiveWatchMinYUp";
            this.buttonLiveWatchMinYUp.Size = new System.Drawing.Size(25, 25);
            this.buttonLiveWatchMinYUp.TabIndex = 15;
            this.buttonLiveWatchMinYUp.Text = "+";
            this.buttonLiveWatchMinYUp.Click += new System.EventHandler(this.buttonLiveWatchMinYUp_Click);
            // 
            // labelLiveWatchMaxY
            // 
            this.labelLiveWatchMaxY.AutoSize = true;
            this.labelLiveWatchMaxY.Location = new System.Drawing.Point(392, 41);
            this.labelLiveWatchMaxY.Name = "labelLiveWatchMaxY";
            this.labelLiveWatchMaxY.Size = new System.Drawing.Size(38, 13);
            this.labelLiveWatchMaxY.TabIndex = 16;
            this.labelLiveWatchMaxY.Text = "Max Y";
            // 
            // buttonLiveWatchMaxYDown
            // 
            this.buttonLiveWatchMaxYDown.Location = new System.Drawing.Point(433, 35);
            this.buttonLiveWatchMaxYDown.Name = "buttonLiveWatchMaxYDown";
            this.buttonLiveWatchMaxYDown.Size = new System.Drawing.Size(25, 25);
            this.buttonLiveWatchMaxYDown.TabIndex = 17;
            this.buttonLiveWatchMaxYDown.Text = "-";
            this.buttonLiveWatchMaxYDown.Click += new System.EventHandler(this.buttonLiveWatchMaxYDown_Click);
            // 
            // buttonLiveWatchMaxYUp
            // 
            this.buttonLiveWatchMaxYUp.Location = new System.Drawing.Point(461, 35);
            this.buttonLiveWatchMaxYUp.Name = "buttonLiveWatchMaxYUp";
            this.buttonLiveWatchMaxYUp.Size = new System.Drawing.Size(25, 25);
            this.buttonLiveWatchMaxYUp.TabIndex = 18;
            this.buttonLiveWatchMaxYUp.Text = "+";
            this.buttonLiveWatchMaxYUp.Click += new System.EventHandler(this.buttonLiveWatchMaxYUp_Click);
            // 
            // panelLiveWatchGrid
            // 
            this.panelLiveWatchGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLiveWatchGrid.Location = new System.Drawing.Point(0, 64);
            this.panelLiveWatchGrid.Name = "panelLiveWatchGrid";
            this.panelLiveWatchGrid.Size = new System.Drawing.Size(340, 570);
            this.panelLiveWatchGrid.TabIndex = 1;
            // 
            // chartLiveWatch
            // 
            this.chartLiveWatch.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("ChartArea1"));
            this.chartLiveWatch.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("Legend1"));
            this.chartLiveWatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartLiveWatch.Location = new System.Drawing.Point(340, 64);
            this.chartLiveWatch.Name = "chartLiveWatch";
            this.chartLiveWatch.Size = new System.Drawing.Size(652, 570);
            this.chartLiveWatch.TabIndex = 2;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 660);
            this.Controls.Add(this.tabControl1);
            this.Name = "Form1";
            this.Text = "Dashboard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            // 
            // tabPageRmzMapping: one page per RMZ mapping class, each holding the panel its class
            // fills (Form1.SetupRmzMapping)
            // 
            this.tabPageRmzMapping = new System.Windows.Forms.TabPage();
            this.tabControlRmzMapping = new System.Windows.Forms.TabControl();
            this.tabPageLoopSummary = new System.Windows.Forms.TabPage();
            this.panelLoopSummary = new System.Windows.Forms.Panel();
            this.tabPageLoop = new System.Windows.Forms.TabPage();
            this.panelLoop = new System.Windows.Forms.Panel();
            this.tabPageLimit = new System.Windows.Forms.TabPage();
            this.panelLimit = new System.Windows.Forms.Panel();
            this.tabPageCt = new System.Windows.Forms.TabPage();
            this.panelCt = new System.Windows.Forms.Panel();
            this.tabPageHeatDO = new System.Windows.Forms.TabPage();
            this.panelHeatDO = new System.Windows.Forms.Panel();
            this.tabPageHeatAO = new System.Windows.Forms.TabPage();
            this.panelHeatAO = new System.Windows.Forms.Panel();
            this.tabPageAuxSensor = new System.Windows.Forms.TabPage();
            this.panelAuxSensor = new System.Windows.Forms.Panel();
            this.tabPageDin = new System.Windows.Forms.TabPage();
            this.panelDin = new System.Windows.Forms.Panel();
            this.tabPageDout = new System.Windows.Forms.TabPage();
            this.panelDout = new System.Windows.Forms.Panel();
            this.tabPageAlarm1 = new System.Windows.Forms.TabPage();
            this.panelAlarm1 = new System.Windows.Forms.Panel();
            this.tabPageAlarm2 = new System.Windows.Forms.TabPage();
            this.panelAlarm2 = new System.Windows.Forms.Panel();
            this.tabPageAuxAnalog = new System.Windows.Forms.TabPage();
            this.panelAuxAnalog = new System.Windows.Forms.Panel();
            this.tabControl1.Controls.Add(this.tabPageRmzMapping);
            this.tabPageRmzMapping.Controls.Add(this.tabControlRmzMapping);
            this.tabPageRmzMapping.Location = new System.Drawing.Point(4, 22);
            this.tabPageRmzMapping.Name = "tabPageRmzMapping";
            this.tabPageRmzMapping.Size = new System.Drawing.Size(992, 634);
            this.tabPageRmzMapping.Text = "RMZ Mapping";
            this.tabControlRmzMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlRmzMapping.Location = new System.Drawing.Point(0, 0);
            this.tabControlRmzMapping.Name = "tabControlRmzMapping";
            this.tabControlRmzMapping.SelectedIndex = 0;
            this.tabControlRmzMapping.Size = new System.Drawing.Size(992, 634);
            this.tabControlRmzMapping.Controls.Add(this.tabPageLoopSummary);
            this.tabPageLoopSummary.Controls.Add(this.panelLoopSummary);
            this.tabPageLoopSummary.Location = new System.Drawing.Point(4, 22);
            this.tabPageLoopSummary.Name = "tabPageLoopSummary";
            this.tabPageLoopSummary.Size = new System.Drawing.Size(984, 608);
            this.tabPageLoopSummary.TabIndex = 0;
            this.tabPageLoopSummary.Text = "Loop Summary";
            this.panelLoopSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLoopSummary.Name = "panelLoopSummary";
            this.tabControlRmzMapping.Controls.Add(this.tabPageLoop);
            this.tabPageLoop.Controls.Add(this.panelLoop);
            this.tabPageLoop.Location = new System.Drawing.Point(4, 22);
            this.tabPageLoop.Name = "tabPageLoop";
            this.tabPageLoop.Size = new System.Drawing.Size(984, 608);
            this.tabPageLoop.TabIndex = 1;
            this.tabPageLoop.Text = "Loop";
            this.panelLoop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLoop.Name = "panelLoop";
            this.tabControlRmzMapping.Controls.Add(this.tabPageLimit);
            this.tabPageLimit.Controls.Add(this.panelLimit);
            this.tabPageLimit.Location = new System.Drawing.Point(4, 22);
            this.tabPageLimit.Name = "tabPageLimit";
            this.tabPageLimit.Size = new System.Drawing.Size(984, 608);
            this.tabPageLimit.TabIndex = 2;
            this.tabPageLimit.Text = "Limit";
            this.panelLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLimit.Name = "panelLimit";
            this.tabControlRmzMapping.Controls.Add(this.tabPageCt);
            this.tabPageCt.Controls.Add(this.panelCt);
            this.tabPageCt.Location = new System.Drawing.Point(4, 22);
            this.tabPageCt.Name = "tabPageCt";
            this.tabPageCt.Size = new System.Drawing.Size(984, 608);
            this.tabPageCt.TabIndex = 3;
            this.tabPageCt.Text = "CT";
            this.panelCt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCt.Name = "panelCt";
            this.tabControlRmzMapping.Controls.Add(this.tabPageHeatDO);
            this.tabPageHeatDO.Controls.Add(this.panelHeatDO);
            this.tabPageHeatDO.Location = new System.Drawing.Point(4, 22);
            this.tabPageHeatDO.Name = "tabPageHeatDO";
            this.tabPageHeatDO.Size = new System.Drawing.Size(984, 608);
            this.tabPageHeatDO.TabIndex = 4;
            this.tabPageHeatDO.Text = "Heat Digital Out";
            this.panelHeatDO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHeatDO.Name = "panelHeatDO";
            this.tabControlRmzMapping.Controls.Add(this.tabPageHeatAO);
            this.tabPageHeatAO.Controls.Add(this.panelHeatAO);
            this.tabPageHeatAO.Location = new System.Drawing.Point(4, 22);
            this.tabPageHeatAO.Name = "tabPageHeatAO";
            this.tabPageHeatAO.Size = new System.Drawing.Size(984, 608);
            this.tabPageHeatAO.TabIndex = 5;
            this.tabPageHeatAO.Text = "Heat Analog Out";
            this.panelHeatAO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHeatAO.Name = "panelHeatAO";
            this.tabControlRmzMapping.Controls.Add(this.tabPageAuxSensor);
            this.tabPageAuxSensor.Controls.Add(this.panelAuxSensor);
            this.tabPageAuxSensor.Location = new System.Drawing.Point(4, 22);
            this.tabPageAuxSensor.Name = "tabPageAuxSensor";
            this.tabPageAuxSensor.Size = new System.Drawing.Size(984, 608);
            this.tabPageAuxSensor.TabIndex = 6;
            this.tabPageAuxSensor.Text = "Aux Sensor";
            this.panelAuxSensor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAuxSensor.Name = "panelAuxSensor";
            this.tabControlRmzMapping.Controls.Add(this.tabPageDin);
            this.tabPageDin.Controls.Add(this.panelDin);
            this.tabPageDin.Location = new System.Drawing.Point(4, 22);
            this.tabPageDin.Name = "tabPageDin";
            this.tabPageDin.Size = new System.Drawing.Size(984, 608);
            this.tabPageDin.TabIndex = 7;
            this.tabPageDin.Text = "Digital In";
            this.panelDin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDin.Name = "panelDin";
            this.tabControlRmzMapping.Controls.Add(this.tabPageDout);
            this.tabPageDout.Controls.Add(this.panelDout);
            this.tabPageDout.Location = new System.Drawing.Point(4, 22);
            this.tabPageDout.Name = "tabPageDout";
            this.tabPageDout.Size = new System.Drawing.Size(984, 608);
            this.tabPageDout.TabIndex = 8;
            this.tabPageDout.Text = "Digital Out";
            this.panelDout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDout.Name = "panelDout";
            this.tabControlRmzMapping.Controls.Add(this.tabPageAlarm1);
            this.tabPageAlarm1.Controls.Add(this.panelAlarm1);
            this.tabPageAlarm1.Location = new System.Drawing.Point(4, 22);
            this.tabPageAlarm1.Name = "tabPageAlarm1";
            this.tabPageAlarm1.Size = new System.Drawing.Size(984, 608);
            this.tabPageAlarm1.TabIndex = 9;
            this.tabPageAlarm1.Text = "Alarm 1";
            this.panelAlarm1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAlarm1.Name = "panelAlarm1";
            this.tabControlRmzMapping.Controls.Add(this.tabPageAlarm2);
            this.tabPageAlarm2.Controls.Add(this.panelAlarm2);
            this.tabPageAlarm2.Location = new System.Drawing.Point(4, 22);
            this.tabPageAlarm2.Name = "tabPageAlarm2";
            this.tabPageAlarm2.Size = new System.Drawing.Size(984, 608);
            this.tabPageAlarm2.TabIndex = 10;
            this.tabPageAlarm2.Text = "Alarm 2";
            this.panelAlarm2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAlarm2.Name = "panelAlarm2";
            this.tabControlRmzMapping.Controls.Add(this.tabPageAuxAnalog);
            this.tabPageAuxAnalog.Controls.Add(this.panelAuxAnalog);
            this.tabPageAuxAnalog.Location = new System.Drawing.Point(4, 22);
            this.tabPageAuxAnalog.Name = "tabPageAuxAnalog";
            this.tabPageAuxAnalog.Size = new System.Drawing.Size(984, 608);
            this.tabPageAuxAnalog.TabIndex = 11;
            this.tabPageAuxAnalog.Text = "Aux Analog";
            this.panelAuxAnalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAuxAnalog.Name = "panelAuxAnalog";
            this.tabControl1.ResumeLayout(false);
            this.tabPageSetup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSetup)).EndInit();
            this.tabPageDevices.ResumeLayout(false);
            this.tabPageDevices.PerformLayout();
            this.panelParameters.ResumeLayout(false);
            this.panelParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDisplayLevel)).EndInit();
            this.tabControlParameters.ResumeLayout(false);
            this.tabPageFiles.ResumeLayout(false);
            this.contextMenuDevices.ResumeLayout(false);
            this.tabPageLiveWatch.ResumeLayout(false);
            this.panelLiveWatchControls.ResumeLayout(false);
            this.panelLiveWatchControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLiveWatchInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLiveWatchXOrigin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLiveWatch)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageSetup;
        private System.Windows.Forms.DataGridView dataGridViewSetup;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnSetupItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnSetupValue;
        private System.Windows.Forms.Button buttonSaveSettings;
        private System.Windows.Forms.TabPage tabPageDevices;
        private System.Windows.Forms.TreeView treeViewDevices;
        private System.Windows.Forms.Panel panelParameters;
        private System.Windows.Forms.Label labelDisplayLevel;
        private System.Windows.Forms.NumericUpDown numericUpDownDisplayLevel;
        private System.Windows.Forms.Label labelGroupBy;
        private System.Windows.Forms.ComboBox comboBoxGroupBy;
        private System.Windows.Forms.Button buttonSaveTab;
        private System.Windows.Forms.Label labelCommandValue;
        private System.Windows.Forms.TextBox textBoxCommandValue;
        private System.Windows.Forms.TextBox textBoxDeviceLog;
        private System.Windows.Forms.TabControl tabControlParameters;
        private System.Windows.Forms.TabPage tabPageFiles;
        private System.Windows.Forms.TreeView treeViewFiles;
        private System.Windows.Forms.ContextMenuStrip contextMenuDevices;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUploadToTab;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWriteTabToDevice;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveToFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveNonVolatile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReboot;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFullDefaults;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSetModelNumber;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReadModelNumber;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReadRmzMode;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSetRmzMode;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSafeMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemGetAvailableDrives;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMountDrive;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReadDriveStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemValidateDataTypes;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemValidateAccess;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tabPageLiveWatch;
        private System.Windows.Forms.Panel panelLiveWatchControls;
        private System.Windows.Forms.Button buttonLiveWatchStart;
        private System.Windows.Forms.Button buttonLiveWatchStop;
        private System.Windows.Forms.Label labelLiveWatchInterval;
        private System.Windows.Forms.NumericUpDown numericUpDownLiveWatchInterval;
        private System.Windows.Forms.Button buttonLiveWatchSave;
        private System.Windows.Forms.Button buttonLiveWatchLoad;
        private System.Windows.Forms.Button buttonLiveWatchClear;
        private System.Windows.Forms.CheckBox checkBoxLiveWatchLog;
        private System.Windows.Forms.Label labelLiveWatchXOrigin;
        private System.Windows.Forms.Button buttonLiveWatchXDown;
        private System.Windows.Forms.NumericUpDown numericUpDownLiveWatchXOrigin;
        private System.Windows.Forms.Button buttonLiveWatchXUp;
        private System.Windows.Forms.Button buttonLiveWatchXReset;
        private System.Windows.Forms.Label labelLiveWatchMinY;
        private System.Windows.Forms.Button buttonLiveWatchMinYDown;
        private System.Windows.Forms.Button buttonLiveWatchMinYUp;
        private System.Windows.Forms.Label labelLiveWatchMaxY;
        private System.Windows.Forms.Button buttonLiveWatchMaxYDown;
        private System.Windows.Forms.Button buttonLiveWatchMaxYUp;
        private System.Windows.Forms.Panel panelLiveWatchGrid;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLiveWatch;
        private System.Windows.Forms.TabPage tabPageRmzMapping;
        private System.Windows.Forms.TabControl tabControlRmzMapping;
        private System.Windows.Forms.TabPage tabPageLoopSummary;
        private System.Windows.Forms.Panel panelLoopSummary;
        private System.Windows.Forms.TabPage tabPageLoop;
        private System.Windows.Forms.Panel panelLoop;
        private System.Windows.Forms.TabPage tabPageLimit;
        private System.Windows.Forms.Panel panelLimit;
        private System.Windows.Forms.TabPage tabPageCt;
        private System.Windows.Forms.Panel panelCt;
        private System.Windows.Forms.TabPage tabPageHeatDO;
        private System.Windows.Forms.Panel panelHeatDO;
        private System.Windows.Forms.TabPage tabPageHeatAO;
        private System.Windows.Forms.Panel panelHeatAO;
        private System.Windows.Forms.TabPage tabPageAuxSensor;
        private System.Windows.Forms.Panel panelAuxSensor;
        private System.Windows.Forms.TabPage tabPageDin;
        private System.Windows.Forms.Panel panelDin;
        private System.Windows.Forms.TabPage tabPageDout;
        private System.Windows.Forms.Panel panelDout;
        private System.Windows.Forms.TabPage tabPageAlarm1;
        private System.Windows.Forms.Panel panelAlarm1;
        private System.Windows.Forms.TabPage tabPageAlarm2;
        private System.Windows.Forms.Panel panelAlarm2;
        private System.Windows.Forms.TabPage tabPageAuxAnalog;
        private System.Windows.Forms.Panel panelAuxAnalog;
    }
}
