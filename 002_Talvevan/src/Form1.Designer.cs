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
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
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
    }
}
