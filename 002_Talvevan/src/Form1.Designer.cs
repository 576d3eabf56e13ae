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
            this.tabPageCompare = new System.Windows.Forms.TabPage();
            this.labelCompareNew = new System.Windows.Forms.Label();
            this.treeViewCompareNew = new System.Windows.Forms.TreeView();
            this.labelCompareReference = new System.Windows.Forms.Label();
            this.treeViewCompareReference = new System.Windows.Forms.TreeView();
            this.buttonCompareAll = new System.Windows.Forms.Button();
            this.buttonCompareWritable = new System.Windows.Forms.Button();
            this.buttonCompareSwap = new System.Windows.Forms.Button();
            this.buttonCompareRefresh = new System.Windows.Forms.Button();
            this.buttonCompareDocumentation = new System.Windows.Forms.Button();
            this.buttonCompareSaveDelta = new System.Windows.Forms.Button();
            this.buttonCompareSaveShort = new System.Windows.Forms.Button();
            this.dataGridViewCompare = new System.Windows.Forms.DataGridView();
            this.columnCompareLoop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareParameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareCoe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareSubIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareClassName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareMember = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareNewValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareReferenceValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageAssembly = new System.Windows.Forms.TabPage();
            this.treeViewAssemblyDevices = new System.Windows.Forms.TreeView();
            this.buttonAssemblyChooser = new System.Windows.Forms.Button();
            this.buttonAssemblyReadAll = new System.Windows.Forms.Button();
            this.labelAssemblyRead = new System.Windows.Forms.Label();
            this.dataGridViewAssemblyRead = new System.Windows.Forms.DataGridView();
            this.columnAssemblyReadItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadMember = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadWriteValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonAssemblyReadAccept = new System.Windows.Forms.Button();
            this.buttonAssemblyReadSetup = new System.Windows.Forms.Button();
            this.buttonAssemblyReadValues = new System.Windows.Forms.Button();
            this.labelAssemblyWrite = new System.Windows.Forms.Label();
            this.dataGridViewAssemblyWrite = new System.Windows.Forms.DataGridView();
            this.columnAssemblyWriteItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteMember = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteWriteValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonAssemblyWriteAccept = new System.Windows.Forms.Button();
            this.buttonAssemblyWriteSetup = new System.Windows.Forms.Button();
            this.buttonAssemblyWriteValues = new System.Windows.Forms.Button();
            this.tabPageGateway = new System.Windows.Forms.TabPage();
            this.buttonGatewaySetup = new System.Windows.Forms.Button();
            this.buttonGatewayLoadCsv = new System.Windows.Forms.Button();
            this.treeViewGatewayChooser = new System.Windows.Forms.TreeView();
            this.dataGridViewGatewayCsv = new System.Windows.Forms.DataGridView();
            this.columnGatewayRegister = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGatewayBus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGatewaySegment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGatewayZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGatewayClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGatewayInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGatewayMember = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageTemplates = new System.Windows.Forms.TabPage();
            this.buttonTemplatesRefresh = new System.Windows.Forms.Button();
            this.treeViewTemplates = new System.Windows.Forms.TreeView();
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
            this.tabPageCompare.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCompare)).BeginInit();
            this.tabPageAssembly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAssemblyRead)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAssemblyWrite)).BeginInit();
            this.tabPageGateway.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGatewayCsv)).BeginInit();
            this.tabPageTemplates.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageSetup);
            this.tabControl1.Controls.Add(this.tabPageDevices);
            this.tabControl1.Controls.Add(this.tabPageCompare);
            this.tabControl1.Controls.Add(this.tabPageAssembly);
            this.tabControl1.Controls.Add(this.tabPageGateway);
            this.tabControl1.Controls.Add(this.tabPageTemplates);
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
            // Probe calibration, probe production and loop tuning tabs (issue 17).
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series6 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series7 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea4 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series8 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series9 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.tabPageProbeCal = new System.Windows.Forms.TabPage();
            this.tabPageProbeProduction = new System.Windows.Forms.TabPage();
            this.tabPageLoopTuning = new System.Windows.Forms.TabPage();
            this.labelOpticChannel = new System.Windows.Forms.Label();
            this.comboBoxOpticChannel = new System.Windows.Forms.ComboBox();
            this.buttonProbeCalStart = new System.Windows.Forms.Button();
            this.buttonProbeCalStop = new System.Windows.Forms.Button();
            this.buttonRestartAverage = new System.Windows.Forms.Button();
            this.buttonWriteCalTables = new System.Windows.Forms.Button();
            this.buttonSaveCalTables = new System.Windows.Forms.Button();
            this.labelDecayAverage = new System.Windows.Forms.Label();
            this.textBoxDecayAverage = new System.Windows.Forms.TextBox();
            this.labelDecayTime = new System.Windows.Forms.Label();
            this.textBoxDecayTime = new System.Windows.Forms.TextBox();
            this.chartDecayTime = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartProbeReading = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dataGridViewProbeOffsets = new System.Windows.Forms.DataGridView();
            this.columnOffsetName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnOffsetValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelCalTable1 = new System.Windows.Forms.Label();
            this.dataGridViewCalTable1 = new System.Windows.Forms.DataGridView();
            this.columnCalPoint1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalTemperature1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalDecayTime1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelCalTable2 = new System.Windows.Forms.Label();
            this.dataGridViewCalTable2 = new System.Windows.Forms.DataGridView();
            this.columnCalPoint2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalTemperature2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalDecayTime2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelCalTable3 = new System.Windows.Forms.Label();
            this.dataGridViewCalTable3 = new System.Windows.Forms.DataGridView();
            this.columnCalPoint3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalTemperature3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalDecayTime3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelCalTable4 = new System.Windows.Forms.Label();
            this.dataGridViewCalTable4 = new System.Windows.Forms.DataGridView();
            this.columnCalPoint4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalTemperature4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalDecayTime4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelProductionChannel = new System.Windows.Forms.Label();
            this.comboBoxProductionChannel = new System.Windows.Forms.ComboBox();
            this.buttonProductionStart = new System.Windows.Forms.Button();
            this.buttonProductionStop = new System.Windows.Forms.Button();
            this.buttonCaptureTemp = new System.Windows.Forms.Button();
            this.buttonCaptureCurrent = new System.Windows.Forms.Button();
            this.labelRevision = new System.Windows.Forms.Label();
            this.textBoxRevision = new System.Windows.Forms.TextBox();
            this.labelDateCode = new System.Windows.Forms.Label();
            this.textBoxDateCode = new System.Windows.Forms.TextBox();
            this.labelProbeSerial = new System.Windows.Forms.Label();
            this.textBoxProbeSerial = new System.Windows.Forms.TextBox();
            this.buttonCaptureAndLog = new System.Windows.Forms.Button();
            this.chartProduction = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dataGridViewProductionLog = new System.Windows.Forms.DataGridView();
            this.columnLogRevision = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLogDateCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLogTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLogSerial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLogTemperature = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLogCurrent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPid = new System.Windows.Forms.DataGridView();
            this.columnPidName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPidValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewInputValues = new System.Windows.Forms.DataGridView();
            this.columnInputName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnInputValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chartInput = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPageProbeCal.SuspendLayout();
            this.tabPageProbeProduction.SuspendLayout();
            this.tabPageLoopTuning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartDecayTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartProbeReading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProbeOffsets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartProduction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProductionLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartInput)).BeginInit();
            // 
            // tabControl1: the probe calibration, probe production and loop tuning tabs
            // 
            this.tabControl1.Controls.Add(this.tabPageProbeCal);
            this.tabControl1.Controls.Add(this.tabPageProbeProduction);
            this.tabControl1.Controls.Add(this.tabPageLoopTuning);
            // 
            // labelOpticChannel
            // 
            this.labelOpticChannel.AutoSize = true;
            this.labelOpticChannel.Location = new System.Drawing.Point(8, 12);
            this.labelOpticChannel.Name = "labelOpticChannel";
            this.labelOpticChannel.TabIndex = 0;
            this.labelOpticChannel.Text = "Channel";
            // 
            // comboBoxOpticChannel
            // 
            this.comboBoxOpticChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOpticChannel.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.comboBoxOpticChannel.Location = new System.Drawing.Point(60, 8);
            this.comboBoxOpticChannel.Name = "comboBoxOpticChannel";
            this.comboBoxOpticChannel.Size = new System.Drawing.Size(50, 21);
            this.comboBoxOpticChannel.TabIndex = 1;
            // 
            // buttonProbeCalStart
            // 
            this.buttonProbeCalStart.Location = new System.Drawing.Point(120, 6);
            this.buttonProbeCalStart.Name = "buttonProbeCalStart";
            this.buttonProbeCalStart.Size = new System.Drawing.Size(80, 25);
            this.buttonProbeCalStart.TabIndex = 2;
            this.buttonProbeCalStart.Text = "Start";
            this.buttonProbeCalStart.Click += new System.EventHandler(this.buttonProbeCalStart_Click);
            // 
            // buttonProbeCalStop
            // 
            this.buttonProbeCalStop.Location = new System.Drawing.Point(206, 6);
            this.buttonProbeCalStop.Name = "buttonProbeCalStop";
            this.buttonProbeCalStop.Size = new System.Drawing.Size(80, 25);
            this.buttonProbeCalStop.TabIndex = 3;
            this.buttonProbeCalStop.Text = "Stop";
            this.buttonProbeCalStop.Click += new System.EventHandler(this.buttonProbeCalStop_Click);
            // 
            // buttonRestartAverage
            // 
            this.buttonRestartAverage.Location = new System.Drawing.Point(292, 6);
            this.buttonRestartAverage.Name = "buttonRestartAverage";
            this.buttonRestartAverage.Size = new System.Drawing.Size(110, 25);
            this.buttonRestartAverage.TabIndex = 4;
            this.buttonRestartAverage.Text = "Restart Average";
            this.buttonRestartAverage.Click += new System.EventHandler(this.buttonRestartAverage_Click);
            // 
            // buttonWriteCalTables
            // 
            this.buttonWriteCalTables.Location = new System.Drawing.Point(408, 6);
            this.buttonWriteCalTables.Name = "buttonWriteCalTables";
            this.buttonWriteCalTables.Size = new System.Drawing.Size(140, 25);
            this.buttonWriteCalTables.TabIndex = 5;
            this.buttonWriteCalTables.Text = "Write Tables To Device";
            this.buttonWriteCalTables.Click += new System.EventHandler(this.buttonWriteCalTables_Click);
            // 
            // buttonSaveCalTables
            // 
            this.buttonSaveCalTables.Location = new System.Drawing.Point(554, 6);
            this.buttonSaveCalTables.Name = "buttonSaveCalTables";
            this.buttonSaveCalTables.Size = new System.Drawing.Size(90, 25);
            this.buttonSaveCalTables.TabIndex = 6;
            this.buttonSaveCalTables.Text = "Save Tables";
            this.buttonSaveCalTables.Click += new System.EventHandler(this.buttonSaveCalTables_Click);
            // 
            // labelDecayAverage
            // 
            this.labelDecayAverage.AutoSize = true;
            this.labelDecayAverage.Location = new System.Drawing.Point(660, 12);
            this.labelDecayAverage.Name = "labelDecayAverage";
            this.labelDecayAverage.TabIndex = 7;
            this.labelDecayAverage.Text = "Average";
            // 
            // textBoxDecayAverage
            // 
            this.textBoxDecayAverage.ReadOnly = true;
            this.textBoxDecayAverage.Location = new System.Drawing.Point(712, 8);
            this.textBoxDecayAverage.Name = "textBoxDecayAverage";
            this.textBoxDecayAverage.Size = new System.Drawing.Size(100, 20);
            this.textBoxDecayAverage.TabIndex = 8;
            // 
            // labelDecayTime
            // 
            this.labelDecayTime.AutoSize = true;
            this.labelDecayTime.Location = new System.Drawing.Point(824, 12);
            this.labelDecayTime.Name = "labelDecayTime";
            this.labelDecayTime.TabIndex = 9;
            this.labelDecayTime.Text = "Decay Time";
            // 
            // textBoxDecayTime
            // 
            this.textBoxDecayTime.ReadOnly = true;
            this.textBoxDecayTime.Location = new System.Drawing.Point(890, 8);
            this.textBoxDecayTime.Name = "textBoxDecayTime";
            this.textBoxDecayTime.Size = new System.Drawing.Size(94, 20);
            this.textBoxDecayTime.TabIndex = 10;
            // 
            // chartDecayTime
            // 
            chartArea1.Name = "ChartArea1";
            this.chartDecayTime.ChartAreas.Add(chartArea1);
            this.chartDecayTime.Location = new System.Drawing.Point(8, 40);
            this.chartDecayTime.Name = "chartDecayTime";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series1.Name = "Decay Time";
            this.chartDecayTime.Series.Add(series1);
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series2.Name = "Average";
            this.chartDecayTime.Series.Add(series2);
            this.chartDecayTime.Size = new System.Drawing.Size(484, 280);
            this.chartDecayTime.TabIndex = 11;
            // 
            // chartProbeReading
            // 
            chartArea2.Name = "ChartArea1";
            this.chartProbeReading.ChartAreas.Add(chartArea2);
            this.chartProbeReading.Location = new System.Drawing.Point(500, 40);
            this.chartProbeReading.Name = "chartProbeReading";
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series3.Name = "Temperature";
            this.chartProbeReading.Series.Add(series3);
            series4.ChartArea = "ChartArea1";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series4.Name = "Series2";
            this.chartProbeReading.Series.Add(series4);
            series5.ChartArea = "ChartArea1";
            series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series5.Name = "Series3";
            this.chartProbeReading.Series.Add(series5);
            series6.ChartArea = "ChartArea1";
            series6.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series6.Name = "Series4";
            this.chartProbeReading.Series.Add(series6);
            this.chartProbeReading.Size = new System.Drawing.Size(484, 280);
            this.chartProbeReading.TabIndex = 12;
            // 
            // dataGridViewProbeOffsets
            // 
            this.dataGridViewProbeOffsets.AllowUserToAddRows = false;
            this.dataGridViewProbeOffsets.AllowUserToDeleteRows = false;
            this.dataGridViewProbeOffsets.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnOffsetName,
            this.columnOffsetValue});
            this.dataGridViewProbeOffsets.Location = new System.Drawing.Point(8, 328);
            this.dataGridViewProbeOffsets.Name = "dataGridViewProbeOffsets";
            this.dataGridViewProbeOffsets.ReadOnly = true;
            this.dataGridViewProbeOffsets.RowHeadersVisible = false;
            this.dataGridViewProbeOffsets.Size = new System.Drawing.Size(200, 298);
            this.dataGridViewProbeOffsets.TabIndex = 13;
            // 
            // columnOffsetName
            // 
            this.columnOffsetName.HeaderText = "Offset";
            this.columnOffsetName.Name = "columnOffsetName";
            this.columnOffsetName.Width = 125;
            // 
            // columnOffsetValue
            // 
            this.columnOffsetValue.HeaderText = "Value";
            this.columnOffsetValue.Name = "columnOffsetValue";
            this.columnOffsetValue.Width = 70;
            // 
            // labelCalTable1
            // 
            this.labelCalTable1.AutoSize = true;
            this.labelCalTable1.Location = new System.Drawing.Point(216, 328);
            this.labelCalTable1.Name = "labelCalTable1";
            this.labelCalTable1.TabIndex = 14;
            this.labelCalTable1.Text = "Probe 1 Table";
            // 
            // dataGridViewCalTable1
            // 
            this.dataGridViewCalTable1.AllowUserToAddRows = false;
            this.dataGridViewCalTable1.AllowUserToDeleteRows = false;
            this.dataGridViewCalTable1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCalPoint1,
            this.columnCalTemperature1,
            this.columnCalDecayTime1});
            this.dataGridViewCalTable1.Location = new System.Drawing.Point(216, 344);
            this.dataGridViewCalTable1.Name = "dataGridViewCalTable1";
            this.dataGridViewCalTable1.RowHeadersVisible = false;
            this.dataGridViewCalTable1.Size = new System.Drawing.Size(186, 282);
            this.dataGridViewCalTable1.TabIndex = 15;
            // 
            // columnCalPoint1
            // 
            this.columnCalPoint1.HeaderText = "Point";
            this.columnCalPoint1.Name = "columnCalPoint1";
            this.columnCalPoint1.ReadOnly = true;
            this.columnCalPoint1.Width = 40;
            // 
            // columnCalTemperature1
            // 
            this.columnCalTemperature1.HeaderText = "Temperature";
            this.columnCalTemperature1.Name = "columnCalTemperature1";
            this.columnCalTemperature1.Width = 70;
            // 
            // columnCalDecayTime1
            // 
            this.columnCalDecayTime1.HeaderText = "Decay Time";
            this.columnCalDecayTime1.Name = "columnCalDecayTime1";
            this.columnCalDecayTime1.Width = 70;
            // 
            // labelCalTable2
            // 
            this.labelCalTable2.AutoSize = true;
            this.labelCalTable2.Location = new System.Drawing.Point(408, 328);
            this.labelCalTable2.Name = "labelCalTable2";
            this.labelCalTable2.TabIndex = 16;
            this.labelCalTable2.Text = "Probe 2 Table";
            // 
            // dataGridViewCalTable2
            // 
            this.dataGridViewCalTable2.AllowUserToAddRows = false;
            this.dataGridViewCalTable2.AllowUserToDeleteRows = false;
            this.dataGridViewCalTable2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCalPoint2,
            this.columnCalTemperature2,
            this.columnCalDecayTime2});
            this.dataGridViewCalTable2.Location = new System.Drawing.Point(408, 344);
            this.dataGridViewCalTable2.Name = "dataGridViewCalTable2";
            this.dataGridViewCalTable2.RowHeadersVisible = false;
            this.dataGridViewCalTable2.Size = new System.Drawing.Size(186, 282);
            this.dataGridViewCalTable2.TabIndex = 17;
            // 
            // columnCalPoint2
            // 
            this.columnCalPoint2.HeaderText = "Point";
            this.columnCalPoint2.Name = "columnCalPoint2";
            this.columnCalPoint2.ReadOnly = true;
            this.columnCalPoint2.Width = 40;
            // 
            // columnCalTemperature2
            // 
            this.columnCalTemperature2.HeaderText = "Temperature";
            this.columnCalTemperature2.Name = "columnCalTemperature2";
            this.columnCalTemperature2.Width = 70;
            // 
            // columnCalDecayTime2
            // 
            this.columnCalDecayTime2.HeaderText = "Decay Time";
            this.columnCalDecayTime2.Name = "columnCalDecayTime2";
            this.columnCalDecayTime2.Width = 70;
            // 
            // labelCalTable3
            // 
            this.labelCalTable3.AutoSize = true;
            this.labelCalTable3.Location = new System.Drawing.Point(600, 328);
            this.labelCalTable3.Name = "labelCalTable3";
            this.labelCalTable3.TabIndex = 18;
            this.labelCalTable3.Text = "Probe 3 Table";
            // 
            // dataGridViewCalTable3
            // 
            this.dataGridViewCalTable3.AllowUserToAddRows = false;
            this.dataGridViewCalTable3.AllowUserToDeleteRows = false;
            this.dataGridViewCalTable3.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCalPoint3,
            this.columnCalTemperature3,
            this.columnCalDecayTime3});
            this.dataGridViewCalTable3.Location = new System.Drawing.Point(600, 344);
            this.dataGridViewCalTable3.Name = "dataGridViewCalTable3";
            this.dataGridViewCalTable3.RowHeadersVisible = false;
            this.dataGridViewCalTable3.Size = new System.Drawing.Size(186, 282);
            this.dataGridViewCalTable3.TabIndex = 19;
            // 
            // columnCalPoint3
            // 
            this.columnCalPoint3.HeaderText = "Point";
            this.columnCalPoint3.Name = "columnCalPoint3";
            this.columnCalPoint3.ReadOnly = true;
            this.columnCalPoint3.Width = 40;
            // 
            // columnCalTemperature3
            // 
            this.columnCalTemperature3.HeaderText = "Temperature";
            this.columnCalTemperature3.Name = "columnCalTemperature3";
            this.columnCalTemperature3.Width = 70;
            // 
            // columnCalDecayTime3
            // 
            this.columnCalDecayTime3.HeaderText = "Decay Time";
            this.columnCalDecayTime3.Name = "columnCalDecayTime3";
            this.columnCalDecayTime3.Width = 70;
            // 
            // labelCalTable4
            // 
            this.labelCalTable4.AutoSize = true;
            this.labelCalTable4.Location = new System.Drawing.Point(792, 328);
            this.labelCalTable4.Name = "labelCalTable4";
            this.labelCalTable4.TabIndex = 20;
            this.labelCalTable4.Text = "Probe 4 Table";
            // 
            // dataGridViewCalTable4
            // 
            this.dataGridViewCalTable4.AllowUserToAddRows = false;
            this.dataGridViewCalTable4.AllowUserToDeleteRows = false;
            this.dataGridViewCalTable4.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCalPoint4,
            this.columnCalTemperature4,
            this.columnCalDecayTime4});
            this.dataGridViewCalTable4.Location = new System.Drawing.Point(792, 344);
            this.dataGridViewCalTable4.Name = "dataGridViewCalTable4";
            this.dataGridViewCalTable4.RowHeadersVisible = false;
            this.dataGridViewCalTable4.Size = new System.Drawing.Size(186, 282);
            this.dataGridViewCalTable4.TabIndex = 21;
            // 
            // columnCalPoint4
            // 
            this.columnCalPoint4.HeaderText = "Point";
            this.columnCalPoint4.Name = "columnCalPoint4";
            this.columnCalPoint4.ReadOnly = true;
            this.columnCalPoint4.Width = 40;
            // 
            // columnCalTemperature4
            // 
            this.columnCalTemperature4.HeaderText = "Temperature";
            this.columnCalTemperature4.Name = "columnCalTemperature4";
            this.columnCalTemperature4.Width = 70;
            // 
            // columnCalDecayTime4
            // 
            this.columnCalDecayTime4.HeaderText = "Decay Time";
            this.columnCalDecayTime4.Name = "columnCalDecayTime4";
            this.columnCalDecayTime4.Width = 70;
            // 
            // labelProductionChannel
            // 
            this.labelProductionChannel.AutoSize = true;
            this.labelProductionChannel.Location = new System.Drawing.Point(8, 12);
            this.labelProductionChannel.Name = "labelProductionChannel";
            this.labelProductionChannel.TabIndex = 0;
            this.labelProductionChannel.Text = "Channel";
            // 
            // comboBoxProductionChannel
            // 
            this.comboBoxProductionChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProductionChannel.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.comboBoxProductionChannel.Location = new System.Drawing.Point(60, 8);
            this.comboBoxProductionChannel.Name = "comboBoxProductionChannel";
            this.comboBoxProductionChannel.Size = new System.Drawing.Size(50, 21);
            this.comboBoxProductionChannel.TabIndex = 1;
            // 
            // buttonProductionStart
            // 
            this.buttonProductionStart.Location = new System.Drawing.Point(120, 6);
            this.buttonProductionStart.Name = "buttonProductionStart";
            this.buttonProductionStart.Size = new System.Drawing.Size(80, 25);
            this.buttonProductionStart.TabIndex = 2;
            this.buttonProductionStart.Text = "Start";
            this.buttonProductionStart.Click += new System.EventHandler(this.buttonProductionStart_Click);
            // 
            // buttonProductionStop
            // 
            this.buttonProductionStop.Location = new System.Drawing.Point(206, 6);
            this.buttonProductionStop.Name = "buttonProductionStop";
            this.buttonProductionStop.Size = new System.Drawing.Size(80, 25);
            this.buttonProductionStop.TabIndex = 3;
            this.buttonProductionStop.Text = "Stop";
            this.buttonProductionStop.Click += new System.EventHandler(this.buttonProductionStop_Click);
            // 
            // buttonCaptureTemp
            // 
            this.buttonCaptureTemp.Location = new System.Drawing.Point(292, 6);
            this.buttonCaptureTemp.Name = "buttonCaptureTemp";
            this.buttonCaptureTemp.Size = new System.Drawing.Size(130, 25);
            this.buttonCaptureTemp.TabIndex = 4;
            this.buttonCaptureTemp.Text = "Capture Temperature";
            this.buttonCaptureTemp.Click += new System.EventHandler(this.buttonCaptureTemp_Click);
            // 
            // buttonCaptureCurrent
            // 
            this.buttonCaptureCurrent.Location = new System.Drawing.Point(428, 6);
            this.buttonCaptureCurrent.Name = "buttonCaptureCurrent";
            this.buttonCaptureCurrent.Size = new System.Drawing.Size(110, 25);
            this.buttonCaptureCurrent.TabIndex = 5;
            this.buttonCaptureCurrent.Text = "Capture Current";
            this.buttonCaptureCurrent.Click += new System.EventHandler(this.buttonCaptureCurrent_Click);
            // 
            // labelRevision
            // 
            this.labelRevision.AutoSize = true;
            this.labelRevision.Location = new System.Drawing.Point(8, 45);
            this.labelRevision.Name = "labelRevision";
            this.labelRevision.TabIndex = 6;
            this.labelRevision.Text = "Revision";
            // 
            // textBoxRevision
            // 
            this.textBoxRevision.Location = new System.Drawing.Point(70, 42);
            this.textBoxRevision.Name = "textBoxRevision";
            this.textBoxRevision.Size = new System.Drawing.Size(80, 20);
            this.textBoxRevision.TabIndex = 7;
            // 
            // labelDateCode
            // 
            this.labelDateCode.AutoSize = true;
            this.labelDateCode.Location = new System.Drawing.Point(164, 45);
            this.labelDateCode.Name = "labelDateCode";
            this.labelDateCode.TabIndex = 8;
            this.labelDateCode.Text = "Date Code";
            // 
            // textBoxDateCode
            // 
            this.textBoxDateCode.Location = new System.Drawing.Point(230, 42);
            this.textBoxDateCode.Name = "textBoxDateCode";
            this.textBoxDateCode.Size = new System.Drawing.Size(80, 20);
            this.textBoxDateCode.TabIndex = 9;
            // 
            // labelProbeSerial
            // 
            this.labelProbeSerial.AutoSize = true;
            this.labelProbeSerial.Location = new System.Drawing.Point(324, 45);
            this.labelProbeSerial.Name = "labelProbeSerial";
            this.labelProbeSerial.TabIndex = 10;
            this.labelProbeSerial.Text = "Serial Number";
            // 
            // textBoxProbeSerial
            // 
            this.textBoxProbeSerial.Location = new System.Drawing.Point(410, 42);
            this.textBoxProbeSerial.Name = "textBoxProbeSerial";
            this.textBoxProbeSerial.Size = new System.Drawing.Size(120, 20);
            this.textBoxProbeSerial.TabIndex = 11;
            // 
            // buttonCaptureAndLog
            // 
            this.buttonCaptureAndLog.Location = new System.Drawing.Point(544, 40);
            this.buttonCaptureAndLog.Name = "buttonCaptureAndLog";
            this.buttonCaptureAndLog.Size = new System.Drawing.Size(120, 25);
            this.buttonCaptureAndLog.TabIndex = 12;
            this.buttonCaptureAndLog.Text = "Capture And Log";
            this.buttonCaptureAndLog.Click += new System.EventHandler(this.buttonCaptureAndLog_Click);
            // 
            // chartProduction
            // 
            chartArea3.Name = "ChartArea1";
            this.chartProduction.ChartAreas.Add(chartArea3);
            this.chartProduction.Location = new System.Drawing.Point(8, 74);
            this.chartProduction.Name = "chartProduction";
            series7.ChartArea = "ChartArea1";
            series7.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series7.Name = "Temperature";
            this.chartProduction.Series.Add(series7);
            this.chartProduction.Size = new System.Drawing.Size(976, 260);
            this.chartProduction.TabIndex = 13;
            // 
            // dataGridViewProductionLog
            // 
            this.dataGridViewProductionLog.AllowUserToAddRows = false;
            this.dataGridViewProductionLog.AllowUserToDeleteRows = false;
            this.dataGridViewProductionLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewProductionLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnLogRevision,
            this.columnLogDateCode,
            this.columnLogTime,
            this.columnLogSerial,
            this.columnLogTemperature,
            this.columnLogCurrent});
            this.dataGridViewProductionLog.Location = new System.Drawing.Point(8, 342);
            this.dataGridViewProductionLog.Name = "dataGridViewProductionLog";
            this.dataGridViewProductionLog.ReadOnly = true;
            this.dataGridViewProductionLog.RowHeadersVisible = false;
            this.dataGridViewProductionLog.Size = new System.Drawing.Size(976, 284);
            this.dataGridViewProductionLog.TabIndex = 14;
            // 
            // columnLogRevision
            // 
            this.columnLogRevision.HeaderText = "Revision";
            this.columnLogRevision.Name = "columnLogRevision";
            this.columnLogRevision.Width = 100;
            // 
            // columnLogDateCode
            // 
            this.columnLogDateCode.HeaderText = "Date Code";
            this.columnLogDateCode.Name = "columnLogDateCode";
            this.columnLogDateCode.Width = 100;
            // 
            // columnLogTime
            // 
            this.columnLogTime.HeaderText = "Time";
            this.columnLogTime.Name = "columnLogTime";
            this.columnLogTime.Width = 160;
            // 
            // columnLogSerial
            // 
            this.columnLogSerial.HeaderText = "Serial Number";
            this.columnLogSerial.Name = "columnLogSerial";
            this.columnLogSerial.Width = 140;
            // 
            // columnLogTemperature
            // 
            this.columnLogTemperature.HeaderText = "Temperature";
            this.columnLogTemperature.Name = "columnLogTemperature";
            this.columnLogTemperature.Width = 100;
            // 
            // columnLogCurrent
            // 
            this.columnLogCurrent.HeaderText = "LED Current";
            this.columnLogCurrent.Name = "columnLogCurrent";
            this.columnLogCurrent.Width = 100;
            // 
            // dataGridViewPid
            // 
            this.dataGridViewPid.AllowUserToAddRows = false;
            this.dataGridViewPid.AllowUserToDeleteRows = false;
            this.dataGridViewPid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnPidName,
            this.columnPidValue});
            this.dataGridViewPid.Location = new System.Drawing.Point(8, 8);
            this.dataGridViewPid.Name = "dataGridViewPid";
            this.dataGridViewPid.RowHeadersVisible = false;
            this.dataGridViewPid.Size = new System.Drawing.Size(320, 120);
            this.dataGridViewPid.TabIndex = 0;
            // 
            // columnPidName
            // 
            this.columnPidName.HeaderText = "PID";
            this.columnPidName.Name = "columnPidName";
            this.columnPidName.ReadOnly = true;
            this.columnPidName.Width = 150;
            // 
            // columnPidValue
            // 
            this.columnPidValue.HeaderText = "Value";
            this.columnPidValue.Name = "columnPidValue";
            this.columnPidValue.Width = 150;
            // 
            // dataGridViewInputValues
            // 
            this.dataGridViewInputValues.AllowUserToAddRows = false;
            this.dataGridViewInputValues.AllowUserToDeleteRows = false;
            this.dataGridViewInputValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnInputName,
            this.columnInputValue});
            this.dataGridViewInputValues.Location = new System.Drawing.Point(8, 136);
            this.dataGridViewInputValues.Name = "dataGridViewInputValues";
            this.dataGridViewInputValues.RowHeadersVisible = false;
            this.dataGridViewInputValues.Size = new System.Drawing.Size(320, 170);
            this.dataGridViewInputValues.TabIndex = 1;
            // 
            // columnInputName
            // 
            this.columnInputName.HeaderText = "Input";
            this.columnInputName.Name = "columnInputName";
            this.columnInputName.ReadOnly = true;
            this.columnInputName.Width = 150;
            // 
            // columnInputValue
            // 
            this.columnInputValue.HeaderText = "Value";
            this.columnInputValue.Name = "columnInputValue";
            this.columnInputValue.Width = 150;
            // 
            // chartInput
            // 
            chartArea4.Name = "ChartArea1";
            this.chartInput.ChartAreas.Add(chartArea4);
            this.chartInput.Location = new System.Drawing.Point(336, 8);
            this.chartInput.Name = "chartInput";
            series8.ChartArea = "ChartArea1";
            series8.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series8.Name = "Input";
            this.chartInput.Series.Add(series8);
            series9.ChartArea = "ChartArea1";
            series9.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series9.Name = "Set Point";
            this.chartInput.Series.Add(series9);
            this.chartInput.Size = new System.Drawing.Size(648, 618);
            this.chartInput.TabIndex = 2;
            // 
            // tabPageProbeCal
            // 
            this.tabPageProbeCal.Controls.Add(this.labelOpticChannel);
            this.tabPageProbeCal.Controls.Add(this.comboBoxOpticChannel);
            this.tabPageProbeCal.Controls.Add(this.buttonProbeCalStart);
            this.tabPageProbeCal.Controls.Add(this.buttonProbeCalStop);
            this.tabPageProbeCal.Controls.Add(this.buttonRestartAverage);
            this.tabPageProbeCal.Controls.Add(this.buttonWriteCalTables);
            this.tabPageProbeCal.Controls.Add(this.buttonSaveCalTables);
            this.tabPageProbeCal.Controls.Add(this.labelDecayAverage);
            this.tabPageProbeCal.Controls.Add(this.textBoxDecayAverage);
            this.tabPageProbeCal.Controls.Add(this.labelDecayTime);
            this.tabPageProbeCal.Controls.Add(this.textBoxDecayTime);
            this.tabPageProbeCal.Controls.Add(this.chartDecayTime);
            this.tabPageProbeCal.Controls.Add(this.chartProbeReading);
            this.tabPageProbeCal.Controls.Add(this.dataGridViewProbeOffsets);
            this.tabPageProbeCal.Controls.Add(this.labelCalTable1);
            this.tabPageProbeCal.Controls.Add(this.dataGridViewCalTable1);
            this.tabPageProbeCal.Controls.Add(this.labelCalTable2);
            this.tabPageProbeCal.Controls.Add(this.dataGridViewCalTable2);
            this.tabPageProbeCal.Controls.Add(this.labelCalTable3);
            this.tabPageProbeCal.Controls.Add(this.dataGridViewCalTable3);
            this.tabPageProbeCal.Controls.Add(this.labelCalTable4);
            this.tabPageProbeCal.Controls.Add(this.dataGridViewCalTable4);
            this.tabPageProbeCal.Location = new System.Drawing.Point(4, 22);
            this.tabPageProbeCal.Name = "tabPageProbeCal";
            this.tabPageProbeCal.Size = new System.Drawing.Size(992, 634);
            this.tabPageProbeCal.TabIndex = 2;
            this.tabPageProbeCal.Text = "Probe Calibration";
            // 
            // tabPageProbeProduction
            // 
            this.tabPageProbeProduction.Controls.Add(this.labelProductionChannel);
            this.tabPageProbeProduction.Controls.Add(this.comboBoxProductionChannel);
            this.tabPageProbeProduction.Controls.Add(this.buttonProductionStart);
            this.tabPageProbeProduction.Controls.Add(this.buttonProductionStop);
            this.tabPageProbeProduction.Controls.Add(this.buttonCaptureTemp);
            this.tabPageProbeProduction.Controls.Add(this.buttonCaptureCurrent);
            this.tabPageProbeProduction.Controls.Add(this.labelRevision);
            this.tabPageProbeProduction.Controls.Add(this.textBoxRevision);
            this.tabPageProbeProduction.Controls.Add(this.labelDateCode);
            this.tabPageProbeProduction.Controls.Add(this.textBoxDateCode);
            this.tabPageProbeProduction.Controls.Add(this.labelProbeSerial);
            this.tabPageProbeProduction.Controls.Add(this.textBoxProbeSerial);
            this.tabPageProbeProduction.Controls.Add(this.buttonCaptureAndLog);
            this.tabPageProbeProduction.Controls.Add(this.chartProduction);
            this.tabPageProbeProduction.Controls.Add(this.dataGridViewProductionLog);
            this.tabPageProbeProduction.Location = new System.Drawing.Point(4, 22);
            this.tabPageProbeProduction.Name = "tabPageProbeProduction";
            this.tabPageProbeProduction.Size = new System.Drawing.Size(992, 634);
            this.tabPageProbeProduction.TabIndex = 3;
            this.tabPageProbeProduction.Text = "Probe Production";
            // 
            // tabPageLoopTuning
            // 
            this.tabPageLoopTuning.Controls.Add(this.dataGridViewPid);
            this.tabPageLoopTuning.Controls.Add(this.dataGridViewInputValues);
            this.tabPageLoopTuning.Controls.Add(this.chartInput);
            this.tabPageLoopTuning.Location = new System.Drawing.Point(4, 22);
            this.tabPageLoopTuning.Name = "tabPageLoopTuning";
            this.tabPageLoopTuning.Size = new System.Drawing.Size(992, 634);
            this.tabPageLoopTuning.TabIndex = 4;
            this.tabPageLoopTuning.Text = "Loop Tuning";
            ((System.ComponentModel.ISupportInitialize)(this.chartDecayTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartProbeReading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProbeOffsets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartProduction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProductionLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartInput)).EndInit();
            this.tabPageProbeCal.ResumeLayout(false);
            this.tabPageProbeCal.PerformLayout();
            this.tabPageProbeProduction.ResumeLayout(false);
            this.tabPageProbeProduction.PerformLayout();
            this.tabPageLoopTuning.ResumeLayout(false);
            this.tabPageLoopTuning.PerformLayout();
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
            // tabPageCompare
            // 
            this.tabPageCompare.Controls.Add(this.labelCompareNew);
            this.tabPageCompare.Controls.Add(this.treeViewCompareNew);
            this.tabPageCompare.Controls.Add(this.labelCompareReference);
            this.tabPageCompare.Controls.Add(this.treeViewCompareReference);
            this.tabPageCompare.Controls.Add(this.buttonCompareAll);
            this.tabPageCompare.Controls.Add(this.buttonCompareWritable);
            this.tabPageCompare.Controls.Add(this.buttonCompareSwap);
            this.tabPageCompare.Controls.Add(this.buttonCompareRefresh);
            this.tabPageCompare.Controls.Add(this.buttonCompareDocumentation);
            this.tabPageCompare.Controls.Add(this.buttonCompareSaveDelta);
            this.tabPageCompare.Controls.Add(this.buttonCompareSaveShort);
            this.tabPageCompare.Controls.Add(this.dataGridViewCompare);
            this.tabPageCompare.Location = new System.Drawing.Point(4, 22);
            this.tabPageCompare.Name = "tabPageCompare";
            this.tabPageCompare.Size = new System.Drawing.Size(992, 634);
            this.tabPageCompare.TabIndex = 2;
            this.tabPageCompare.Text = "Compare";
            // 
            // labelCompareNew
            // 
            this.labelCompareNew.AutoSize = true;
            this.labelCompareNew.Location = new System.Drawing.Point(8, 8);
            this.labelCompareNew.Name = "labelCompareNew";
            this.labelCompareNew.TabIndex = 0;
            this.labelCompareNew.Text = "New File";
            // 
            // treeViewCompareNew
            // 
            this.treeViewCompareNew.HideSelection = false;
            this.treeViewCompareNew.Location = new System.Drawing.Point(8, 26);
            this.treeViewCompareNew.Name = "treeViewCompareNew";
            this.treeViewCompareNew.ShowNodeToolTips = true;
            this.treeViewCompareNew.Size = new System.Drawing.Size(300, 230);
            this.treeViewCompareNew.TabIndex = 1;
            // 
            // labelCompareReference
            // 
            this.labelCompareReference.AutoSize = true;
            this.labelCompareReference.Location = new System.Drawing.Point(316, 8);
            this.labelCompareReference.Name = "labelCompareReference";
            this.labelCompareReference.TabIndex = 2;
            this.labelCompareReference.Text = "Reference File";
            // 
            // treeViewCompareReference
            // 
            this.treeViewCompareReference.HideSelection = false;
            this.treeViewCompareReference.Location = new System.Drawing.Point(316, 26);
            this.treeViewCompareReference.Name = "treeViewCompareReference";
            this.treeViewCompareReference.ShowNodeToolTips = true;
            this.treeViewCompareReference.Size = new System.Drawing.Size(300, 230);
            this.treeViewCompareReference.TabIndex = 3;
            // 
            // buttonCompareAll
            // 
            this.buttonCompareAll.Location = new System.Drawing.Point(630, 26);
            this.buttonCompareAll.Name = "buttonCompareAll";
            this.buttonCompareAll.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareAll.TabIndex = 4;
            this.buttonCompareAll.Text = "Compare All";
            this.buttonCompareAll.Click += new System.EventHandler(this.buttonCompareAll_Click);
            // 
            // buttonCompareWritable
            // 
            this.buttonCompareWritable.Location = new System.Drawing.Point(630, 56);
            this.buttonCompareWritable.Name = "buttonCompareWritable";
            this.buttonCompareWritable.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareWritable.TabIndex = 5;
            this.buttonCompareWritable.Text = "Compare Writable";
            this.buttonCompareWritable.Click += new System.EventHandler(this.buttonCompareWritable_Click);
            // 
            // buttonCompareSwap
            // 
            this.buttonCompareSwap.Location = new System.Drawing.Point(630, 86);
            this.buttonCompareSwap.Name = "buttonCompareSwap";
            this.buttonCompareSwap.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareSwap.TabIndex = 6;
            this.buttonCompareSwap.Text = "Swap Values";
            this.buttonCompareSwap.Click += new System.EventHandler(this.buttonCompareSwap_Click);
            // 
            // buttonCompareRefresh
            // 
            this.buttonCompareRefresh.Location = new System.Drawing.Point(630, 116);
            this.buttonCompareRefresh.Name = "buttonCompareRefresh";
            this.buttonCompareRefresh.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareRefresh.TabIndex = 7;
            this.buttonCompareRefresh.Text = "Refresh Files";
            this.buttonCompareRefresh.Click += new System.EventHandler(this.buttonCompareRefresh_Click);
            // 
            // buttonCompareDocumentation
            // 
            this.buttonCompareDocumentation.Location = new System.Drawing.Point(800, 26);
            this.buttonCompareDocumentation.Name = "buttonCompareDocumentation";
            this.buttonCompareDocumentation.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareDocumentation.TabIndex = 8;
            this.buttonCompareDocumentation.Text = "Create Documentation...";
            this.buttonCompareDocumentation.Click += new System.EventHandler(this.buttonCompareDocumentation_Click);
            // 
            // buttonCompareSaveDelta
            // 
            this.buttonCompareSaveDelta.Location = new System.Drawing.Point(800, 56);
            this.buttonCompareSaveDelta.Name = "buttonCompareSaveDelta";
            this.buttonCompareSaveDelta.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareSaveDelta.TabIndex = 9;
            this.buttonCompareSaveDelta.Text = "Save Delta As CSV...";
            this.buttonCompareSaveDelta.Click += new System.EventHandler(this.buttonCompareSaveDelta_Click);
            // 
            // buttonCompareSaveShort
            // 
            this.buttonCompareSaveShort.Location = new System.Drawing.Point(800, 86);
            this.buttonCompareSaveShort.Name = "buttonCompareSaveShort";
            this.buttonCompareSaveShort.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareSaveShort.TabIndex = 10;
            this.buttonCompareSaveShort.Text = "Save CSV With Header...";
            this.buttonCompareSaveShort.Click += new System.EventHandler(this.buttonCompareSaveShort_Click);
            // 
            // dataGridViewCompare
            // 
            this.dataGridViewCompare.AllowUserToAddRows = false;
            this.dataGridViewCompare.AllowUserToDeleteRows = false;
            this.dataGridViewCompare.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewCompare.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCompareLoop,
            this.columnCompareParameter,
            this.columnCompareCoe,
            this.columnCompareSubIndex,
            this.columnCompareClass,
            this.columnCompareClassName,
            this.columnCompareMember,
            this.columnCompareInstance,
            this.columnCompareNewValue,
            this.columnCompareReferenceValue});
            this.dataGridViewCompare.Location = new System.Drawing.Point(8, 264);
            this.dataGridViewCompare.Name = "dataGridViewCompare";
            this.dataGridViewCompare.ReadOnly = true;
            this.dataGridViewCompare.RowHeadersVisible = false;
            this.dataGridViewCompare.Size = new System.Drawing.Size(976, 362);
            this.dataGridViewCompare.TabIndex = 11;
            // 
            // columnCompareLoop
            // 
            this.columnCompareLoop.HeaderText = "Loop";
            this.columnCompareLoop.Name = "columnCompareLoop";
            this.columnCompareLoop.Width = 50;
            // 
            // columnCompareParameter
            // 
            this.columnCompareParameter.HeaderText = "Parameter";
            this.columnCompareParameter.Name = "columnCompareParameter";
            this.columnCompareParameter.Width = 150;
            // 
            // columnCompareCoe
            // 
            this.columnCompareCoe.HeaderText = "CoE Index";
            this.columnCompareCoe.Name = "columnCompareCoe";
            this.columnCompareCoe.Width = 70;
            // 
            // columnCompareSubIndex
            // 
            this.columnCompareSubIndex.HeaderText = "SubIndex";
            this.columnCompareSubIndex.Name = "columnCompareSubIndex";
            this.columnCompareSubIndex.Width = 65;
            // 
            // columnCompareClass
            // 
            this.columnCompareClass.HeaderText = "Class";
            this.columnCompareClass.Name = "columnCompareClass";
            this.columnCompareClass.Width = 50;
            // 
            // columnCompareClassName
            // 
            this.columnCompareClassName.HeaderText = "ClassName";
            this.columnCompareClassName.Name = "columnCompareClassName";
            this.columnCompareClassName.Width = 100;
            // 
            // columnCompareMember
            // 
            this.columnCompareMember.HeaderText = "Member";
            this.columnCompareMember.Name = "columnCompareMember";
            this.columnCompareMember.Width = 60;
            // 
            // columnCompareInstance
            // 
            this.columnCompareInstance.HeaderText = "Instance";
            this.columnCompareInstance.Name = "columnCompareInstance";
            this.columnCompareInstance.Width = 60;
            // 
            // columnCompareNewValue
            // 
            this.columnCompareNewValue.HeaderText = "New Value";
            this.columnCompareNewValue.Name = "columnCompareNewValue";
            this.columnCompareNewValue.Width = 150;
            // 
            // columnCompareReferenceValue
            // 
            this.columnCompareReferenceValue.HeaderText = "Reference Value";
            this.columnCompareReferenceValue.Name = "columnCompareReferenceValue";
            this.columnCompareReferenceValue.Width = 150;
            // 
            // tabPageAssembly
            // 
            this.tabPageAssembly.Controls.Add(this.treeViewAssemblyDevices);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyChooser);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyReadAll);
            this.tabPageAssembly.Controls.Add(this.labelAssemblyRead);
            this.tabPageAssembly.Controls.Add(this.dataGridViewAssemblyRead);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyReadAccept);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyReadSetup);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyReadValues);
            this.tabPageAssembly.Controls.Add(this.labelAssemblyWrite);
            this.tabPageAssembly.Controls.Add(this.dataGridViewAssemblyWrite);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyWriteAccept);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyWriteSetup);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyWriteValues);
            this.tabPageAssembly.Location = new System.Drawing.Point(4, 22);
            this.tabPageAssembly.Name = "tabPageAssembly";
            this.tabPageAssembly.Size = new System.Drawing.Size(992, 634);
            this.tabPageAssembly.TabIndex = 3;
            this.tabPageAssembly.Text = "Assembly Builder";
            // 
            // treeViewAssemblyDevices
            // 
            this.treeViewAssemblyDevices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeViewAssemblyDevices.HideSelection = false;
            this.treeViewAssemblyDevices.Location = new System.Drawing.Point(8, 8);
            this.treeViewAssemblyDevices.Name = "treeViewAssemblyDevices";
            this.treeViewAssemblyDevices.ShowNodeToolTips = true;
            this.treeViewAssemblyDevices.Size = new System.Drawing.Size(212, 618);
            this.treeViewAssemblyDevices.TabIndex = 0;
            // 
            // buttonAssemblyChooser
            // 
            this.buttonAssemblyChooser.Location = new System.Drawing.Point(228, 8);
            this.buttonAssemblyChooser.Name = "buttonAssemblyChooser";
            this.buttonAssemblyChooser.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyChooser.TabIndex = 1;
            this.buttonAssemblyChooser.Text = "Build Device Chooser";
            this.buttonAssemblyChooser.Click += new System.EventHandler(this.buttonAssemblyChooser_Click);
            // 
            // buttonAssemblyReadAll
            // 
            this.buttonAssemblyReadAll.Location = new System.Drawing.Point(398, 8);
            this.buttonAssemblyReadAll.Name = "buttonAssemblyReadAll";
            this.buttonAssemblyReadAll.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyReadAll.TabIndex = 2;
            this.buttonAssemblyReadAll.Text = "Read All From Device";
            this.buttonAssemblyReadAll.Click += new System.EventHandler(this.buttonAssemblyReadAll_Click);
            // 
            // labelAssemblyRead
            // 
            this.labelAssemblyRead.AutoSize = true;
            this.labelAssemblyRead.Location = new System.Drawing.Point(228, 40);
            this.labelAssemblyRead.Name = "labelAssemblyRead";
            this.labelAssemblyRead.TabIndex = 3;
            this.labelAssemblyRead.Text = "Read Assembly";
            // 
            // dataGridViewAssemblyRead
            // 
            this.dataGridViewAssemblyRead.AllowUserToAddRows = false;
            this.dataGridViewAssemblyRead.AllowUserToDeleteRows = false;
            this.dataGridViewAssemblyRead.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewAssemblyRead.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnAssemblyReadItem,
            this.columnAssemblyReadName,
            this.columnAssemblyReadClass,
            this.columnAssemblyReadMember,
            this.columnAssemblyReadInstance,
            this.columnAssemblyReadDataType,
            this.columnAssemblyReadValue,
            this.columnAssemblyReadWriteValue,
            this.columnAssemblyReadEnum});
            this.dataGridViewAssemblyRead.Location = new System.Drawing.Point(228, 58);
            this.dataGridViewAssemblyRead.Name = "dataGridViewAssemblyRead";
            this.dataGridViewAssemblyRead.RowHeadersVisible = false;
            this.dataGridViewAssemblyRead.Size = new System.Drawing.Size(756, 230);
            this.dataGridViewAssemblyRead.TabIndex = 4;
            // 
            // columnAssemblyReadItem
            // 
            this.columnAssemblyReadItem.HeaderText = "Item";
            this.columnAssemblyReadItem.Name = "columnAssemblyReadItem";
            this.columnAssemblyReadItem.Width = 40;
            // 
            // columnAssemblyReadName
            // 
            this.columnAssemblyReadName.HeaderText = "Name";
            this.columnAssemblyReadName.Name = "columnAssemblyReadName";
            this.columnAssemblyReadName.Width = 200;
            // 
            // columnAssemblyReadClass
            // 
            this.columnAssemblyReadClass.HeaderText = "Class";
            this.columnAssemblyReadClass.Name = "columnAssemblyReadClass";
            this.columnAssemblyReadClass.Width = 50;
            // 
            // columnAssemblyReadMember
            // 
            this.columnAssemblyReadMember.HeaderText = "Member";
            this.columnAssemblyReadMember.Name = "columnAssemblyReadMember";
            this.columnAssemblyReadMember.Width = 60;
            // 
            // columnAssemblyReadInstance
            // 
            this.columnAssemblyReadInstance.HeaderText = "Instance";
            this.columnAssemblyReadInstance.Name = "columnAssemblyReadInstance";
            this.columnAssemblyReadInstance.Width = 60;
            // 
            // columnAssemblyReadDataType
            // 
            this.columnAssemblyReadDataType.HeaderText = "Data Type";
            this.columnAssemblyReadDataType.Name = "columnAssemblyReadDataType";
            this.columnAssemblyReadDataType.Width = 70;
            // 
            // columnAssemblyReadValue
            // 
            this.columnAssemblyReadValue.HeaderText = "Value";
            this.columnAssemblyReadValue.Name = "columnAssemblyReadValue";
            this.columnAssemblyReadValue.Width = 90;
            // 
            // columnAssemblyReadWriteValue
            // 
            this.columnAssemblyReadWriteValue.HeaderText = "Write Value";
            this.columnAssemblyReadWriteValue.Name = "columnAssemblyReadWriteValue";
            this.columnAssemblyReadWriteValue.Width = 90;
            // 
            // columnAssemblyReadEnum
            // 
            this.columnAssemblyReadEnum.HeaderText = "Enum";
            this.columnAssemblyReadEnum.Name = "columnAssemblyReadEnum";
            this.columnAssemblyReadEnum.Width = 70;
            // 
            // buttonAssemblyReadAccept
            // 
            this.buttonAssemblyReadAccept.Location = new System.Drawing.Point(228, 292);
            this.buttonAssemblyReadAccept.Name = "buttonAssemblyReadAccept";
            this.buttonAssemblyReadAccept.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyReadAccept.TabIndex = 5;
            this.buttonAssemblyReadAccept.Text = "Accept Changes";
            this.buttonAssemblyReadAccept.Click += new System.EventHandler(this.buttonAssemblyReadAccept_Click);
            // 
            // buttonAssemblyReadSetup
            // 
            this.buttonAssemblyReadSetup.Location = new System.Drawing.Point(398, 292);
            this.buttonAssemblyReadSetup.Name = "buttonAssemblyReadSetup";
            this.buttonAssemblyReadSetup.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyReadSetup.TabIndex = 6;
            this.buttonAssemblyReadSetup.Text = "Write Setup To Device";
            this.buttonAssemblyReadSetup.Click += new System.EventHandler(this.buttonAssemblyReadSetup_Click);
            // 
            // buttonAssemblyReadValues
            // 
            this.buttonAssemblyReadValues.Location = new System.Drawing.Point(568, 292);
            this.buttonAssemblyReadValues.Name = "buttonAssemblyReadValues";
            this.buttonAssemblyReadValues.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyReadValues.TabIndex = 7;
            this.buttonAssemblyReadValues.Text = "Write Values To Device";
            this.buttonAssemblyReadValues.Click += new System.EventHandler(this.buttonAssemblyReadValues_Click);
            // 
            // labelAssemblyWrite
            // 
            this.labelAssemblyWrite.AutoSize = true;
            this.labelAssemblyWrite.Location = new System.Drawing.Point(228, 330);
            this.labelAssemblyWrite.Name = "labelAssemblyWrite";
            this.labelAssemblyWrite.TabIndex = 8;
            this.labelAssemblyWrite.Text = "Write Assembly";
            // 
            // dataGridViewAssemblyWrite
            // 
            this.dataGridViewAssemblyWrite.AllowUserToAddRows = false;
            this.dataGridViewAssemblyWrite.AllowUserToDeleteRows = false;
            this.dataGridViewAssemblyWrite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewAssemblyWrite.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnAssemblyWriteItem,
            this.columnAssemblyWriteName,
            this.columnAssemblyWriteClass,
            this.columnAssemblyWriteMember,
            this.columnAssemblyWriteInstance,
            this.columnAssemblyWriteDataType,
            this.columnAssemblyWriteValue,
            this.columnAssemblyWriteWriteValue,
            this.columnAssemblyWriteEnum});
            this.dataGridViewAssemblyWrite.Location = new System.Drawing.Point(228, 348);
            this.dataGridViewAssemblyWrite.Name = "dataGridViewAssemblyWrite";
            this.dataGridViewAssemblyWrite.RowHeadersVisible = false;
            this.dataGridViewAssemblyWrite.Size = new System.Drawing.Size(756, 230);
            this.dataGridViewAssemblyWrite.TabIndex = 9;
            // 
            // columnAssemblyWriteItem
            // 
            this.columnAssemblyWriteItem.HeaderText = "Item";
            this.columnAssemblyWriteItem.Name = "columnAssemblyWriteItem";
            this.columnAssemblyWriteItem.Width = 40;
            // 
            // columnAssemblyWriteName
            // 
            this.columnAssemblyWriteName.HeaderText = "Name";
            this.columnAssemblyWriteName.Name = "columnAssemblyWriteName";
            this.columnAssemblyWriteName.Width = 200;
            // 
            // columnAssemblyWriteClass
            // 
            this.columnAssemblyWriteClass.HeaderText = "Class";
            this.columnAssemblyWriteClass.Name = "columnAssemblyWriteClass";
            this.columnAssemblyWriteClass.Width = 50;
            // 
            // columnAssemblyWriteMember
            // 
            this.columnAssemblyWriteMember.HeaderText = "Member";
            this.columnAssemblyWriteMember.Name = "columnAssemblyWriteMember";
            this.columnAssemblyWriteMember.Width = 60;
            // 
            // columnAssemblyWriteInstance
            // 
            this.columnAssemblyWriteInstance.HeaderText = "Instance";
            this.columnAssemblyWriteInstance.Name = "columnAssemblyWriteInstance";
            this.columnAssemblyWriteInstance.Width = 60;
            // 
            // columnAssemblyWriteDataType
            // 
            this.columnAssemblyWriteDataType.HeaderText = "Data Type";
            this.columnAssemblyWriteDataType.Name = "columnAssemblyWriteDataType";
            this.columnAssemblyWriteDataType.Width = 70;
            // 
            // columnAssemblyWriteValue
            // 
            this.columnAssemblyWriteValue.HeaderText = "Value";
            this.columnAssemblyWriteValue.Name = "columnAssemblyWriteValue";
            this.columnAssemblyWriteValue.Width = 90;
            // 
            // columnAssemblyWriteWriteValue
            // 
            this.columnAssemblyWriteWriteValue.HeaderText = "Write Value";
            this.columnAssemblyWriteWriteValue.Name = "columnAssemblyWriteWriteValue";
            this.columnAssemblyWriteWriteValue.Width = 90;
            // 
            // columnAssemblyWriteEnum
            // 
            this.columnAssemblyWriteEnum.HeaderText = "Enum";
            this.columnAssemblyWriteEnum.Name = "columnAssemblyWriteEnum";
            this.columnAssemblyWriteEnum.Width = 70;
            // 
            // buttonAssemblyWriteAccept
            // 
            this.buttonAssemblyWriteAccept.Location = new System.Drawing.Point(228, 582);
            this.buttonAssemblyWriteAccept.Name = "buttonAssemblyWriteAccept";
            this.buttonAssemblyWriteAccept.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyWriteAccept.TabIndex = 10;
            this.buttonAssemblyWriteAccept.Text = "Accept Changes";
            this.buttonAssemblyWriteAccept.Click += new System.EventHandler(this.buttonAssemblyWriteAccept_Click);
            // 
            // buttonAssemblyWriteSetup
            // 
            this.buttonAssemblyWriteSetup.Location = new System.Drawing.Point(398, 582);
            this.buttonAssemblyWriteSetup.Name = "buttonAssemblyWriteSetup";
            this.buttonAssemblyWriteSetup.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyWriteSetup.TabIndex = 11;
            this.buttonAssemblyWriteSetup.Text = "Write Setup To Device";
            this.buttonAssemblyWriteSetup.Click += new System.EventHandler(this.buttonAssemblyWriteSetup_Click);
            // 
            // buttonAssemblyWriteValues
            // 
            this.buttonAssemblyWriteValues.Location = new System.Drawing.Point(568, 582);
            this.buttonAssemblyWriteValues.Name = "buttonAssemblyWriteValues";
            this.buttonAssemblyWriteValues.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyWriteValues.TabIndex = 12;
            this.buttonAssemblyWriteValues.Text = "Write Values To Device";
            this.buttonAssemblyWriteValues.Click += new System.EventHandler(this.buttonAssemblyWriteValues_Click);
            // 
            // tabPageGateway
            // 
            this.tabPageGateway.Controls.Add(this.buttonGatewaySetup);
            this.tabPageGateway.Controls.Add(this.buttonGatewayLoadCsv);
            this.tabPageGateway.Controls.Add(this.treeViewGatewayChooser);
            this.tabPageGateway.Controls.Add(this.dataGridViewGatewayCsv);
            this.tabPageGateway.Location = new System.Drawing.Point(4, 22);
            this.tabPageGateway.Name = "tabPageGateway";
            this.tabPageGateway.Size = new System.Drawing.Size(992, 634);
            this.tabPageGateway.TabIndex = 4;
            this.tabPageGateway.Text = "Gateway Map";
            // 
            // buttonGatewaySetup
            // 
            this.buttonGatewaySetup.Location = new System.Drawing.Point(8, 8);
            this.buttonGatewaySetup.Name = "buttonGatewaySetup";
            this.buttonGatewaySetup.Size = new System.Drawing.Size(120, 25);
            this.buttonGatewaySetup.TabIndex = 0;
            this.buttonGatewaySetup.Text = "Setup";
            this.buttonGatewaySetup.Click += new System.EventHandler(this.buttonGatewaySetup_Click);
            // 
            // buttonGatewayLoadCsv
            // 
            this.buttonGatewayLoadCsv.Location = new System.Drawing.Point(136, 8);
            this.buttonGatewayLoadCsv.Name = "buttonGatewayLoadCsv";
            this.buttonGatewayLoadCsv.Size = new System.Drawing.Size(120, 25);
            this.buttonGatewayLoadCsv.TabIndex = 1;
            this.buttonGatewayLoadCsv.Text = "Load CSV File...";
            this.buttonGatewayLoadCsv.Click += new System.EventHandler(this.buttonGatewayLoadCsv_Click);
            // 
            // treeViewGatewayChooser
            // 
            this.treeViewGatewayChooser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeViewGatewayChooser.HideSelection = false;
            this.treeViewGatewayChooser.Location = new System.Drawing.Point(8, 40);
            this.treeViewGatewayChooser.Name = "treeViewGatewayChooser";
            this.treeViewGatewayChooser.ShowNodeToolTips = true;
            this.treeViewGatewayChooser.Size = new System.Drawing.Size(300, 586);
            this.treeViewGatewayChooser.TabIndex = 2;
            // 
            // dataGridViewGatewayCsv
            // 
            this.dataGridViewGatewayCsv.AllowUserToDeleteRows = false;
            this.dataGridViewGatewayCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewGatewayCsv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnGatewayRegister,
            this.columnGatewayBus,
            this.columnGatewaySegment,
            this.columnGatewayZone,
            this.columnGatewayClass,
            this.columnGatewayInstance,
            this.columnGatewayMember});
            this.dataGridViewGatewayCsv.Location = new System.Drawing.Point(316, 40);
            this.dataGridViewGatewayCsv.Name = "dataGridViewGatewayCsv";
            this.dataGridViewGatewayCsv.RowHeadersVisible = false;
            this.dataGridViewGatewayCsv.Size = new System.Drawing.Size(668, 586);
            this.dataGridViewGatewayCsv.TabIndex = 3;
            // 
            // columnGatewayRegister
            // 
            this.columnGatewayRegister.HeaderText = "Register";
            this.columnGatewayRegister.Name = "columnGatewayRegister";
            this.columnGatewayRegister.Width = 80;
            // 
            // columnGatewayBus
            // 
            this.columnGatewayBus.HeaderText = "Bus";
            this.columnGatewayBus.Name = "columnGatewayBus";
            this.columnGatewayBus.Width = 60;
            // 
            // columnGatewaySegment
            // 
            this.columnGatewaySegment.HeaderText = "Segment";
            this.columnGatewaySegment.Name = "columnGatewaySegment";
            this.columnGatewaySegment.Width = 60;
            // 
            // columnGatewayZone
            // 
            this.columnGatewayZone.HeaderText = "Zone";
            this.columnGatewayZone.Name = "columnGatewayZone";
            this.columnGatewayZone.Width = 60;
            // 
            // columnGatewayClass
            // 
            this.columnGatewayClass.HeaderText = "Class";
            this.columnGatewayClass.Name = "columnGatewayClass";
            this.columnGatewayClass.Width = 60;
            // 
            // columnGatewayInstance
            // 
            this.columnGatewayInstance.HeaderText = "Instance";
            this.columnGatewayInstance.Name = "columnGatewayInstance";
            this.columnGatewayInstance.Width = 60;
            // 
            // columnGatewayMember
            // 
            this.columnGatewayMember.HeaderText = "Member";
            this.columnGatewayMember.Name = "columnGatewayMember";
            this.columnGatewayMember.Width = 60;
            // 
            // tabPageTemplates
            // 
            this.tabPageTemplates.Controls.Add(this.buttonTemplatesRefresh);
            this.tabPageTemplates.Controls.Add(this.treeViewTemplates);
            this.tabPageTemplates.Location = new System.Drawing.Point(4, 22);
            this.tabPageTemplates.Name = "tabPageTemplates";
            this.tabPageTemplates.Size = new System.Drawing.Size(992, 634);
            this.tabPageTemplates.TabIndex = 5;
            this.tabPageTemplates.Text = "Templates";
            // 
            // buttonTemplatesRefresh
            // 
            this.buttonTemplatesRefresh.Location = new System.Drawing.Point(8, 8);
            this.buttonTemplatesRefresh.Name = "buttonTemplatesRefresh";
            this.buttonTemplatesRefresh.Size = new System.Drawing.Size(120, 25);
            this.buttonTemplatesRefresh.TabIndex = 0;
            this.buttonTemplatesRefresh.Text = "Refresh";
            this.buttonTemplatesRefresh.Click += new System.EventHandler(this.buttonTemplatesRefresh_Click);
            // 
            // treeViewTemplates
            // 
            this.treeViewTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewTemplates.HideSelection = false;
            this.treeViewTemplates.Location = new System.Drawing.Point(8, 40);
            this.treeViewTemplates.Name = "treeViewTemplates";
            this.treeViewTemplates.ShowNodeToolTips = true;
            this.treeViewTemplates.Size = new System.Drawing.Size(976, 586);
            this.treeViewTemplates.TabIndex = 1;
            // tabPageFlash
            // 
            this.tabPageFlash = new System.Windows.Forms.TabPage();
            this.treeViewFlash = new System.Windows.Forms.TreeView();
            this.buttonFlashSetup = new System.Windows.Forms.Button();
            this.buttonFlashSelectFile = new System.Windows.Forms.Button();
            this.buttonFlashload = new System.Windows.Forms.Button();
            this.labelFlashDevice = new System.Windows.Forms.Label();
            this.labelFlashFile = new System.Windows.Forms.Label();
            this.textBoxFlashFile = new System.Windows.Forms.TextBox();
            this.listBoxFlashStatus = new System.Windows.Forms.ListBox();
            this.progressBarFlash = new System.Windows.Forms.ProgressBar();
            this.tabControl1.Controls.Add(this.tabPageFlash);
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            this.tabPageFlash.Controls.Add(this.treeViewFlash);
            this.tabPageFlash.Controls.Add(this.buttonFlashSetup);
            this.tabPageFlash.Controls.Add(this.buttonFlashSelectFile);
            this.tabPageFlash.Controls.Add(this.buttonFlashload);
            this.tabPageFlash.Controls.Add(this.labelFlashDevice);
            this.tabPageFlash.Controls.Add(this.labelFlashFile);
            this.tabPageFlash.Controls.Add(this.textBoxFlashFile);
            this.tabPageFlash.Controls.Add(this.listBoxFlashStatus);
            this.tabPageFlash.Controls.Add(this.progressBarFlash);
            this.tabPageFlash.Location = new System.Drawing.Point(4, 22);
            this.tabPageFlash.Name = "tabPageFlash";
            this.tabPageFlash.Size = new System.Drawing.Size(992, 634);
            this.tabPageFlash.TabIndex = 2;
            this.tabPageFlash.Text = "Flash";
            this.treeViewFlash.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeViewFlash.Location = new System.Drawing.Point(8, 8);
            this.treeViewFlash.Name = "treeViewFlash";
            this.treeViewFlash.Size = new System.Drawing.Size(300, 618);
            this.treeViewFlash.TabIndex = 0;
            this.buttonFlashSetup.Location = new System.Drawing.Point(316, 8);
            this.buttonFlashSetup.Name = "buttonFlashSetup";
            this.buttonFlashSetup.Size = new System.Drawing.Size(100, 28);
            this.buttonFlashSetup.TabIndex = 1;
            this.buttonFlashSetup.Text = "Setup";
            this.buttonFlashSetup.Click += new System.EventHandler(this.buttonFlashSetup_Click);
            this.buttonFlashSelectFile.Location = new System.Drawing.Point(424, 8);
            this.buttonFlashSelectFile.Name = "buttonFlashSelectFile";
            this.buttonFlashSelectFile.Size = new System.Drawing.Size(100, 28);
            this.buttonFlashSelectFile.TabIndex = 2;
            this.buttonFlashSelectFile.Text = "Select File...";
            this.buttonFlashSelectFile.Click += new System.EventHandler(this.buttonFlashSelectFile_Click);
            this.buttonFlashload.Location = new System.Drawing.Point(532, 8);
            this.buttonFlashload.Name = "buttonFlashload";
            this.buttonFlashload.Size = new System.Drawing.Size(100, 28);
            this.buttonFlashload.TabIndex = 3;
            this.buttonFlashload.Text = "Flash";
            this.buttonFlashload.Click += new System.EventHandler(this.buttonFlashload_Click);
            this.labelFlashDevice.Location = new System.Drawing.Point(316, 44);
            this.labelFlashDevice.Name = "labelFlashDevice";
            this.labelFlashDevice.Size = new System.Drawing.Size(320, 64);
            this.labelFlashDevice.TabIndex = 4;
            this.labelFlashFile.Location = new System.Drawing.Point(644, 44);
            this.labelFlashFile.Name = "labelFlashFile";
            this.labelFlashFile.Size = new System.Drawing.Size(340, 64);
            this.labelFlashFile.TabIndex = 5;
            this.textBoxFlashFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFlashFile.Location = new System.Drawing.Point(316, 112);
            this.textBoxFlashFile.Name = "textBoxFlashFile";
            this.textBoxFlashFile.Size = new System.Drawing.Size(668, 20);
            this.textBoxFlashFile.TabIndex = 6;
            this.listBoxFlashStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxFlashStatus.Location = new System.Drawing.Point(316, 140);
            this.listBoxFlashStatus.Name = "listBoxFlashStatus";
            this.listBoxFlashStatus.Size = new System.Drawing.Size(668, 446);
            this.listBoxFlashStatus.TabIndex = 7;
            this.progressBarFlash.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarFlash.Location = new System.Drawing.Point(316, 598);
            this.progressBarFlash.Name = "progressBarFlash";
            this.progressBarFlash.Size = new System.Drawing.Size(668, 28);
            this.progressBarFlash.TabIndex = 8;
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
            this.tabPageCompare.ResumeLayout(false);
            this.tabPageCompare.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCompare)).EndInit();
            this.tabPageAssembly.ResumeLayout(false);
            this.tabPageAssembly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAssemblyRead)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAssemblyWrite)).EndInit();
            this.tabPageGateway.ResumeLayout(false);
            this.tabPageGateway.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGatewayCsv)).EndInit();
            this.tabPageTemplates.ResumeLayout(false);
            this.tabPageTemplates.PerformLayout();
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
        private System.Windows.Forms.TabPage tabPageCompare;
        private System.Windows.Forms.Label labelCompareNew;
        private System.Windows.Forms.TreeView treeViewCompareNew;
        private System.Windows.Forms.Label labelCompareReference;
        private System.Windows.Forms.TreeView treeViewCompareReference;
        private System.Windows.Forms.Button buttonCompareAll;
        private System.Windows.Forms.Button buttonCompareWritable;
        private System.Windows.Forms.Button buttonCompareSwap;
        private System.Windows.Forms.Button buttonCompareRefresh;
        private System.Windows.Forms.Button buttonCompareDocumentation;
        private System.Windows.Forms.Button buttonCompareSaveDelta;
        private System.Windows.Forms.Button buttonCompareSaveShort;
        private System.Windows.Forms.DataGridView dataGridViewCompare;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareLoop;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareParameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareCoe;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareSubIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareClassName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareMember;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareNewValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareReferenceValue;
        private System.Windows.Forms.TabPage tabPageAssembly;
        private System.Windows.Forms.TreeView treeViewAssemblyDevices;
        private System.Windows.Forms.Button buttonAssemblyChooser;
        private System.Windows.Forms.Button buttonAssemblyReadAll;
        private System.Windows.Forms.Label labelAssemblyRead;
        private System.Windows.Forms.DataGridView dataGridViewAssemblyRead;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadMember;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadDataType;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadWriteValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadEnum;
        private System.Windows.Forms.Button buttonAssemblyReadAccept;
        private System.Windows.Forms.Button buttonAssemblyReadSetup;
        private System.Windows.Forms.Button buttonAssemblyReadValues;
        private System.Windows.Forms.Label labelAssemblyWrite;
        private System.Windows.Forms.DataGridView dataGridViewAssemblyWrite;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteMember;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteDataType;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteWriteValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteEnum;
        private System.Windows.Forms.Button buttonAssemblyWriteAccept;
        private System.Windows.Forms.Button buttonAssemblyWriteSetup;
        private System.Windows.Forms.Button buttonAssemblyWriteValues;
        private System.Windows.Forms.TabPage tabPageGateway;
        private System.Windows.Forms.Button buttonGatewaySetup;
        private System.Windows.Forms.Button buttonGatewayLoadCsv;
        private System.Windows.Forms.TreeView treeViewGatewayChooser;
        private System.Windows.Forms.DataGridView dataGridViewGatewayCsv;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewayRegister;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewayBus;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewaySegment;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewayZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewayClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewayInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewayMember;
        private System.Windows.Forms.TabPage tabPageTemplates;
        private System.Windows.Forms.Button buttonTemplatesRefresh;
        private System.Windows.Forms.TreeView treeViewTemplates;
        private System.Windows.Forms.TabPage tabPageProbeCal;
        private System.Windows.Forms.TabPage tabPageProbeProduction;
        private System.Windows.Forms.TabPage tabPageLoopTuning;
        private System.Windows.Forms.Label labelOpticChannel;
        private System.Windows.Forms.ComboBox comboBoxOpticChannel;
        private System.Windows.Forms.Button buttonProbeCalStart;
        private System.Windows.Forms.Button buttonProbeCalStop;
        private System.Windows.Forms.Button buttonRestartAverage;
        private System.Windows.Forms.Button buttonWriteCalTables;
        private System.Windows.Forms.Button buttonSaveCalTables;
        private System.Windows.Forms.Label labelDecayAverage;
        private System.Windows.Forms.TextBox textBoxDecayAverage;
        private System.Windows.Forms.Label labelDecayTime;
        private System.Windows.Forms.TextBox textBoxDecayTime;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartDecayTime;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartProbeReading;
        private System.Windows.Forms.DataGridView dataGridViewProbeOffsets;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnOffsetName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnOffsetValue;
        private System.Windows.Forms.Label labelCalTable1;
        private System.Windows.Forms.DataGridView dataGridViewCalTable1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalPoint1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalTemperature1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalDecayTime1;
        private System.Windows.Forms.Label labelCalTable2;
        private System.Windows.Forms.DataGridView dataGridViewCalTable2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalPoint2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalTemperature2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalDecayTime2;
        private System.Windows.Forms.Label labelCalTable3;
        private System.Windows.Forms.DataGridView dataGridViewCalTable3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalPoint3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalTemperature3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalDecayTime3;
        private System.Windows.Forms.Label labelCalTable4;
        private System.Windows.Forms.DataGridView dataGridViewCalTable4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalPoint4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalTemperature4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalDecayTime4;
        private System.Windows.Forms.Label labelProductionChannel;
        private System.Windows.Forms.ComboBox comboBoxProductionChannel;
        private System.Windows.Forms.Button buttonProductionStart;
        private System.Windows.Forms.Button buttonProductionStop;
        private System.Windows.Forms.Button buttonCaptureTemp;
        private System.Windows.Forms.Button buttonCaptureCurrent;
        private System.Windows.Forms.Label labelRevision;
        private System.Windows.Forms.TextBox textBoxRevision;
        private System.Windows.Forms.Label labelDateCode;
        private System.Windows.Forms.TextBox textBoxDateCode;
        private System.Windows.Forms.Label labelProbeSerial;
        private System.Windows.Forms.TextBox textBoxProbeSerial;
        private System.Windows.Forms.Button buttonCaptureAndLog;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartProduction;
        private System.Windows.Forms.DataGridView dataGridViewProductionLog;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLogRevision;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLogDateCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLogTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLogSerial;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLogTemperature;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLogCurrent;
        private System.Windows.Forms.DataGridView dataGridViewPid;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPidName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPidValue;
        private System.Windows.Forms.DataGridView dataGridViewInputValues;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnInputName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnInputValue;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartInput;
        private System.Windows.Forms.TabPage tabPageFlash;
        private System.Windows.Forms.TreeView treeViewFlash;
        private System.Windows.Forms.Button buttonFlashSetup;
        private System.Windows.Forms.Button buttonFlashSelectFile;
        private System.Windows.Forms.Button buttonFlashload;
        private System.Windows.Forms.Label labelFlashDevice;
        private System.Windows.Forms.Label labelFlashFile;
        private System.Windows.Forms.TextBox textBoxFlashFile;
        private System.Windows.Forms.ListBox listBoxFlashStatus;
        private System.Windows.Forms.ProgressBar progressBarFlash;
    }
}
