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
            this.contextMenuDevices = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPageSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSetup)).BeginInit();
            this.tabPageDevices.SuspendLayout();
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
            this.tabPageDevices.Controls.Add(this.treeViewDevices);
            this.tabPageDevices.Location = new System.Drawing.Point(4, 22);
            this.tabPageDevices.Name = "tabPageDevices";
            this.tabPageDevices.Size = new System.Drawing.Size(992, 634);
            this.tabPageDevices.TabIndex = 1;
            this.tabPageDevices.Text = "Devices";
            // 
            // treeViewDevices
            // 
            this.treeViewDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewDevices.Location = new System.Drawing.Point(0, 0);
            this.treeViewDevices.Name = "treeViewDevices";
            this.treeViewDevices.Size = new System.Drawing.Size(992, 634);
            this.treeViewDevices.TabIndex = 0;
            // 
            // contextMenuDevices
            // 
            this.contextMenuDevices.Name = "contextMenuDevices";
            this.contextMenuDevices.Size = new System.Drawing.Size(61, 4);
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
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
        private System.Windows.Forms.ContextMenuStrip contextMenuDevices;
        private System.Windows.Forms.Timer timer1;
    }
}
