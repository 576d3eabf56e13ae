namespace Talvevan.Gui_Controllers
{
    partial class EditParameterForm
    {
        public System.Windows.Forms.TextBox textBoxParameterName;
        public System.Windows.Forms.TextBox textBoxValue;
        public System.Windows.Forms.TextBox textBoxDataType;
        public System.Windows.Forms.TextBox textBoxClassId;
        public System.Windows.Forms.TextBox textBoxMemberId;
        public System.Windows.Forms.TextBox textBoxInstance;
        public System.Windows.Forms.ComboBox comboBoxEnum;
        public System.Windows.Forms.Label labelEnum;
        private System.Windows.Forms.Label labelParameterName;
        private System.Windows.Forms.Label labelValue;
        private System.Windows.Forms.Label labelDataType;
        private System.Windows.Forms.Label labelClassId;
        private System.Windows.Forms.Label labelMemberId;
        private System.Windows.Forms.Label labelInstance;
        private System.Windows.Forms.GroupBox groupBoxTarget;
        private System.Windows.Forms.RadioButton radioButtonWriteToDevice;
        private System.Windows.Forms.RadioButton radioButtonWriteToTab;
        private System.Windows.Forms.GroupBox groupBoxInstances;
        private System.Windows.Forms.RadioButton radioButtonThisInstance;
        private System.Windows.Forms.RadioButton radioButtonAllInstances;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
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
            this.textBoxParameterName = new System.Windows.Forms.TextBox();
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.textBoxDataType = new System.Windows.Forms.TextBox();
            this.textBoxClassId = new System.Windows.Forms.TextBox();
            this.textBoxMemberId = new System.Windows.Forms.TextBox();
            this.textBoxInstance = new System.Windows.Forms.TextBox();
            this.comboBoxEnum = new System.Windows.Forms.ComboBox();
            this.labelEnum = new System.Windows.Forms.Label();
            this.labelParameterName = new System.Windows.Forms.Label();
            this.labelValue = new System.Windows.Forms.Label();
            this.labelDataType = new System.Windows.Forms.Label();
            this.labelClassId = new System.Windows.Forms.Label();
            this.labelMemberId = new System.Windows.Forms.Label();
            this.labelInstance = new System.Windows.Forms.Label();
            this.groupBoxTarget = new System.Windows.Forms.GroupBox();
            this.radioButtonWriteToDevice = new System.Windows.Forms.RadioButton();
            this.radioButtonWriteToTab = new System.Windows.Forms.RadioButton();
            this.groupBoxInstances = new System.Windows.Forms.GroupBox();
            this.radioButtonThisInstance = new System.Windows.Forms.RadioButton();
            this.radioButtonAllInstances = new System.Windows.Forms.RadioButton();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxTarget.SuspendLayout();
            this.groupBoxInstances.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelParameterName
            // 
            this.labelParameterName.AutoSize = true;
            this.labelParameterName.Location = new System.Drawing.Point(12, 15);
            this.labelParameterName.Name = "labelParameterName";
            this.labelParameterName.Size = new System.Drawing.Size(55, 13);
            this.labelParameterName.TabIndex = 10;
            this.labelParameterName.Text = "Parameter";
            // 
            // textBoxParameterName
            // 
            this.textBoxParameterName.Location = new System.Drawing.Point(100, 12);
            this.textBoxParameterName.Name = "textBoxParameterName";
            this.textBoxParameterName.ReadOnly = true;
            this.textBoxParameterName.Size = new System.Drawing.Size(270, 20);
            this.textBoxParameterName.TabIndex = 11;
            this.textBoxParameterName.TabStop = false;
            // 
            // labelDataType
            // 
            this.labelDataType.AutoSize = true;
            this.labelDataType.Location = new System.Drawing.Point(12, 41);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(57, 13);
            this.labelDataType.TabIndex = 12;
            this.labelDataType.Text = "Data Type";
            // 
            // textBoxDataType
            // 
            this.textBoxDataType.Location = new System.Drawing.Point(100, 38);
            this.textBoxDataType.Name = "textBoxDataType";
            this.textBoxDataType.ReadOnly = true;
            this.textBoxDataType.Size = new System.Drawing.Size(90, 20);
            this.textBoxDataType.TabIndex = 13;
            this.textBoxDataType.TabStop = false;
            // 
            // labelClassId
            // 
            this.labelClassId.AutoSize = true;
            this.labelClassId.Location = new System.Drawing.Point(12, 67);
            this.labelClassId.Name = "labelClassId";
            this.labelClassId.Size = new System.Drawing.Size(32, 13);
            this.labelClassId.TabIndex = 14;
            this.labelClassId.Text = "Class";
            // 
            // textBoxClassId
            // 
            this.textBoxClassId.Location = new System.Drawing.Point(100, 64);
            this.textBoxClassId.Name = "textBoxClassId";
            this.textBoxClassId.ReadOnly = true;
            this.textBoxClassId.Size = new System.Drawing.Size(50, 20);
            this.textBoxClassId.TabIndex = 15;
            this.textBoxClassId.TabStop = false;
            // 
            // labelMemberId
            // 
            this.labelMemberId.AutoSize = true;
            this.labelMemberId.Location = new System.Drawing.Point(160, 67);
            this.labelMemberId.Name = "labelMemberId";
            this.labelMemberId.Size = new System.Drawing.Size(45, 13);
            this.labelMemberId.TabIndex = 16;
            this.labelMemberId.Text = "Member";
            // 
            // textBoxMemberId
            // 
            this.textBoxMemberId.Location = new System.Drawing.Point(211, 64);
            this.textBoxMemberId.Name = "textBoxMemberId";
            this.textBoxMemberId.ReadOnly = true;
            this.textBoxMemberId.Size = new System.Drawing.Size(50, 20);
            this.textBoxMemberId.TabIndex = 17;
            this.textBoxMemberId.TabStop = false;
            // 
            // labelInstance
            // 
            this.labelInstance.AutoSize = true;
            this.labelInstance.Location = new System.Drawing.Point(271, 67);
            this.labelInstance.Name = "labelInstance";
            this.labelInstance.Size = new System.Drawing.Size(48, 13);
            this.labelInstance.TabIndex = 18;
            this.labelInstance.Text = "Instance";
            // 
            // textBoxInstance
            // 
            this.textBoxInstance.Location = new System.Drawing.Point(325, 64);
            this.textBoxInstance.Name = "textBoxInstance";
            this.textBoxInstance.ReadOnly = true;
            this.textBoxInstance.Size = new System.Drawing.Size(45, 20);
            this.textBoxInstance.TabIndex = 19;
            this.textBoxInstance.TabStop = false;
            // 
            // labelValue
            // 
            this.labelValue.AutoSize = true;
            this.labelValue.Location = new System.Drawing.Point(12, 97);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(34, 13);
            this.labelValue.TabIndex = 20;
            this.labelValue.Text = "Value";
            // 
            // textBoxValue
            // 
            this.textBoxValue.Location = new System.Drawing.Point(100, 94);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new System.Drawing.Size(270, 20);
            this.textBoxValue.TabIndex = 0;
            this.textBoxValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxValue_KeyDown);
            // 
            // labelEnum
            // 
            this.labelEnum.AutoSize = true;
            this.labelEnum.Location = new System.Drawing.Point(12, 123);
            this.labelEnum.Name = "labelEnum";
            this.labelEnum.Size = new System.Drawing.Size(34, 13);
            this.labelEnum.TabIndex = 21;
            this.labelEnum.Text = "Enum";
            // 
            // comboBoxEnum
            // 
            this.comboBoxEnum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEnum.FormattingEnabled = true;
            this.comboBoxEnum.Location = new System.Drawing.Point(100, 120);
            this.comboBoxEnum.Name = "comboBoxEnum";
            this.comboBoxEnum.Size = new System.Drawing.Size(270, 21);
            this.comboBoxEnum.TabIndex = 1;
            // 
            // groupBoxTarget
            // 
            this.groupBoxTarget.Controls.Add(this.radioButtonWriteToDevice);
            this.groupBoxTarget.Controls.Add(this.radioButtonWriteToTab);
            this.groupBoxTarget.Location = new System.Drawing.Point(12, 150);
            this.groupBoxTarget.Name = "groupBoxTarget";
            this.groupBoxTarget.Size = new System.Drawing.Size(358, 68);
            this.groupBoxTarget.TabIndex = 2;
            this.groupBoxTarget.TabStop = false;
            this.groupBoxTarget.Text = "Write To";
            // 
            // radioButtonWriteToDevice
            // 
            this.radioButtonWriteToDevice.AutoSize = true;
            this.radioButtonWriteToDevice.Checked = true;
            this.radioButtonWriteToDevice.Location = new System.Drawing.Point(10, 19);
            this.radioButtonWriteToDevice.Name = "radioButtonWriteToDevice";
            this.radioButtonWriteToDevice.Size = new System.Drawing.Size(93, 17);
            this.radioButtonWriteToDevice.TabIndex = 0;
            this.radioButtonWriteToDevice.TabStop = true;
            this.radioButtonWriteToDevice.Text = "Device (now)";
            this.radioButtonWriteToDevice.UseVisualStyleBackColor = true;
            // 
            // radioButtonWriteToTab
            // 
            this.radioButtonWriteToTab.AutoSize = true;
            this.radioButtonWriteToTab.Location = new System.Drawing.Point(10, 42);
            this.radioButtonWriteToTab.Name = "radioButtonWriteToTab";
            this.radioButtonWriteToTab.Size = new System.Drawing.Size(227, 17);
            this.radioButtonWriteToTab.TabIndex = 1;
            this.radioButtonWriteToTab.Text = "Tab only (pending until written to a device)";
            this.radioButtonWriteToTab.UseVisualStyleBackColor = true;
            // 
            // groupBoxInstances
            // 
            this.groupBoxInstances.Controls.Add(this.radioButtonThisInstance);
            this.groupBoxInstances.Controls.Add(this.radioButtonAllInstances);
            this.groupBoxInstances.Location = new System.Drawing.Point(12, 224);
            this.groupBoxInstances.Name = "groupBoxInstances";
            this.groupBoxInstances.Size = new System.Drawing.Size(358, 68);
            this.groupBoxInstances.TabIndex = 3;
            this.groupBoxInstances.TabStop = false;
            this.groupBoxInstances.Text = "Instances";
            // 
            // radioButtonThisInstance
            // 
            this.radioButtonThisInstance.AutoSize = true;
            this.radioButtonThisInstance.Checked = true;
            this.radioButtonThisInstance.Location = new System.Drawing.Point(10, 19);
            this.radioButtonThisInstance.Name = "radioButtonThisInstance";
            this.radioButtonThisInstance.Size = new System.Drawing.Size(111, 17);
            this.radioButtonThisInstance.TabIndex = 0;
            this.radioButtonThisInstance.TabStop = true;
            this.radioButtonThisInstance.Text = "This instance only";
            this.radioButtonThisInstance.UseVisualStyleBackColor = true;
            // 
            // radioButtonAllInstances
            // 
            this.radioButtonAllInstances.AutoSize = true;
            this.radioButtonAllInstances.Location = new System.Drawing.Point(10, 42);
            this.radioButtonAllInstances.Name = "radioButtonAllInstances";
            this.radioButtonAllInstances.Size = new System.Drawing.Size(148, 17);
            this.radioButtonAllInstances.TabIndex = 1;
            this.radioButtonAllInstances.Text = "All instances of this class";
            this.radioButtonAllInstances.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(214, 302);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 4;
            this.buttonOk.Text = "Send";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(295, 302);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // EditParameterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(384, 339);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBoxInstances);
            this.Controls.Add(this.groupBoxTarget);
            this.Controls.Add(this.comboBoxEnum);
            this.Controls.Add(this.labelEnum);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.textBoxInstance);
            this.Controls.Add(this.labelInstance);
            this.Controls.Add(this.textBoxMemberId);
            this.Controls.Add(this.labelMemberId);
            this.Controls.Add(this.textBoxClassId);
            this.Controls.Add(this.labelClassId);
            this.Controls.Add(this.textBoxDataType);
            this.Controls.Add(this.labelDataType);
            this.Controls.Add(this.textBoxParameterName);
            this.Controls.Add(this.labelParameterName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditParameterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Parameter";
            this.groupBoxTarget.ResumeLayout(false);
            this.groupBoxTarget.PerformLayout();
            this.groupBoxInstances.ResumeLayout(false);
            this.groupBoxInstances.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
