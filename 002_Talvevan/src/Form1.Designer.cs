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
            this.tabControl1.SuspendLayout();
            this.tabPageSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSetup)).BeginInit();
            this.tabPageDevices.SuspendLayout();
            this.panelParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDisplayLevel)).BeginInit();
            this.tabControlParameters.SuspendLayout();
            this.tabPageFiles.SuspendLayout();
            this.contextMenuDevices.SuspendLayout();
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
            // tabPageTftp: the devices whose files TFTP reads, and the directory of the selected one
            // 
            this.tabPageTftp = new System.Windows.Forms.TabPage();
            this.treeViewTftpDevices = new System.Windows.Forms.TreeView();
            this.panelTftp = new System.Windows.Forms.Panel();
            this.tabControl1.Controls.Add(this.tabPageTftp);
            this.tabPageTftp.Controls.Add(this.panelTftp);
            this.tabPageTftp.Controls.Add(this.treeViewTftpDevices);
            this.tabPageTftp.Location = new System.Drawing.Point(4, 22);
            this.tabPageTftp.Name = "tabPageTftp";
            this.tabPageTftp.Size = new System.Drawing.Size(992, 634);
            this.tabPageTftp.Text = "TFTP";
            this.treeViewTftpDevices.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeViewTftpDevices.HideSelection = false;
            this.treeViewTftpDevices.Name = "treeViewTftpDevices";
            this.treeViewTftpDevices.Size = new System.Drawing.Size(240, 634);
            this.treeViewTftpDevices.TabIndex = 0;
            this.treeViewTftpDevices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTftpDevices_AfterSelect);
            this.panelTftp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTftp.Name = "panelTftp";
            this.panelTftp.Size = new System.Drawing.Size(752, 634);
            this.panelTftp.TabIndex = 1;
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
        private System.Windows.Forms.TabPage tabPageTftp;
        private System.Windows.Forms.TreeView treeViewTftpDevices;
        private System.Windows.Forms.Panel panelTftp;
    }
}
