namespace Talvevan
{
    partial class NewCurveForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.textBoxR0 = new System.Windows.Forms.TextBox();
            this.textBoxPPM = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonWriteTableToDevice = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.dataGridViewPreview = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn97 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn103 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn98 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column31 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column32 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button2 = new System.Windows.Forms.Button();
            this.textBoxT0 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonPpmEdits = new System.Windows.Forms.Button();
            this.buttonRoEdits = new System.Windows.Forms.Button();
            this.buttonREdits = new System.Windows.Forms.Button();
            this.buttonR_Ro_Edits = new System.Windows.Forms.Button();
            this.buttonT_Edits = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxR0
            // 
            this.textBoxR0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxR0.Location = new System.Drawing.Point(30, 40);
            this.textBoxR0.Name = "textBoxR0";
            this.textBoxR0.Size = new System.Drawing.Size(42, 22);
            this.textBoxR0.TabIndex = 0;
            this.textBoxR0.Text = "3.15";
            // 
            // textBoxPPM
            // 
            this.textBoxPPM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPPM.Location = new System.Drawing.Point(70, 76);
            this.textBoxPPM.Name = "textBoxPPM";
            this.textBoxPPM.Size = new System.Drawing.Size(82, 22);
            this.textBoxPPM.TabIndex = 1;
            this.textBoxPPM.Text = "3800";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(27, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Cold Resistance";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(27, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "PPM";
            // 
            // buttonWriteTableToDevice
            // 
            this.buttonWriteTableToDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonWriteTableToDevice.Location = new System.Drawing.Point(17, 247);
            this.buttonWriteTableToDevice.Name = "buttonWriteTableToDevice";
            this.buttonWriteTableToDevice.Size = new System.Drawing.Size(152, 43);
            this.buttonWriteTableToDevice.TabIndex = 6;
            this.buttonWriteTableToDevice.Text = "Write To Device";
            this.buttonWriteTableToDevice.UseVisualStyleBackColor = true;
            this.buttonWriteTableToDevice.Click += new System.EventHandler(this.buttonWriteTableToDevice_Click);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(17, 104);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(152, 43);
            this.button1.TabIndex = 7;
            this.button1.Text = "Build from PPM";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // dataGridViewPreview
            // 
            this.dataGridViewPreview.AllowUserToAddRows = false;
            this.dataGridViewPreview.AllowUserToDeleteRows = false;
            this.dataGridViewPreview.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPreview.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewPreview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPreview.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn97,
            this.dataGridViewTextBoxColumn103,
            this.Column1,
            this.dataGridViewTextBoxColumn98,
            this.Column31,
            this.Column32});
            this.dataGridViewPreview.Location = new System.Drawing.Point(192, 10);
            this.dataGridViewPreview.Margin = new System.Windows.Forms.Padding(1);
            this.dataGridViewPreview.MultiSelect = false;
            this.dataGridViewPreview.Name = "dataGridViewPreview";
            this.dataGridViewPreview.RowHeadersVisible = false;
            this.dataGridViewPreview.Size = new System.Drawing.Size(435, 280);
            this.dataGridViewPreview.TabIndex = 9;
            // 
            // dataGridViewTextBoxColumn97
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn97.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn97.HeaderText = "Item";
            this.dataGridViewTextBoxColumn97.Name = "dataGridViewTextBoxColumn97";
            this.dataGridViewTextBoxColumn97.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn97.Width = 40;
            // 
            // dataGridViewTextBoxColumn103
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn103.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn103.HeaderText = "Temperature ⁰C";
            this.dataGridViewTextBoxColumn103.MinimumWidth = 70;
            this.dataGridViewTextBoxColumn103.Name = "dataGridViewTextBoxColumn103";
            this.dataGridViewTextBoxColumn103.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn103.Width = 110;
            // 
            // Column1
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column1.HeaderText = "R / Ro";
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.Width = 70;
            // 
            // dataGridViewTextBoxColumn98
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn98.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn98.HeaderText = "Resistance Ω";
            this.dataGridViewTextBoxColumn98.MinimumWidth = 70;
            this.dataGridViewTextBoxColumn98.Name = "dataGridViewTextBoxColumn98";
            this.dataGridViewTextBoxColumn98.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column31
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column31.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column31.HeaderText = "Ro Ω";
            this.Column31.MinimumWidth = 50;
            this.Column31.Name = "Column31";
            this.Column31.ReadOnly = true;
            this.Column31.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column31.Width = 50;
            // 
            // Column32
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column32.DefaultCellStyle = dataGridViewCellStyle7;
            this.Column32.HeaderText = "PPM";
            this.Column32.MinimumWidth = 50;
            this.Column32.Name = "Column32";
            this.Column32.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column32.Width = 60;
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.Location = new System.Drawing.Point(17, 198);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(152, 43);
            this.button2.TabIndex = 10;
            this.button2.Text = "Load From Device";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // textBoxT0
            // 
            this.textBoxT0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxT0.Location = new System.Drawing.Point(94, 40);
            this.textBoxT0.Name = "textBoxT0";
            this.textBoxT0.Size = new System.Drawing.Size(58, 22);
            this.textBoxT0.TabIndex = 11;
            this.textBoxT0.Text = "22.0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(152, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 16);
            this.label4.TabIndex = 12;
            this.label4.Text = "C";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(71, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 16);
            this.label3.TabIndex = 13;
            this.label3.Text = "@";
            // 
            // buttonPpmEdits
            // 
            this.buttonPpmEdits.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPpmEdits.Location = new System.Drawing.Point(644, 40);
            this.buttonPpmEdits.Name = "buttonPpmEdits";
            this.buttonPpmEdits.Size = new System.Drawing.Size(164, 43);
            this.buttonPpmEdits.TabIndex = 14;
            this.buttonPpmEdits.Text = "Apply PPM Edits";
            this.buttonPpmEdits.UseVisualStyleBackColor = true;
            this.buttonPpmEdits.Click += new System.EventHandler(this.buttonPpmEdits_Click);
            // 
            // buttonRoEdits
            // 
            this.buttonRoEdits.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRoEdits.Location = new System.Drawing.Point(644, 89);
            this.buttonRoEdits.Name = "buttonRoEdits";
            this.buttonRoEdits.Size = new System.Drawing.Size(164, 43);
            this.buttonRoEdits.TabIndex = 15;
            this.buttonRoEdits.Text = "Apply Ro Edit";
            this.buttonRoEdits.UseVisualStyleBackColor = true;
            this.buttonRoEdits.Click += new System.EventHandler(this.buttonRoEdits_Click);
            // 
            // buttonREdits
            // 
            this.buttonREdits.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonREdits.Location = new System.Drawing.Point(644, 138);
            this.buttonREdits.Name = "buttonREdits";
            this.buttonREdits.Size = new System.Drawing.Size(164, 43);
            this.buttonREdits.TabIndex = 16;
            this.buttonREdits.Text = "Apply R Edits";
            this.buttonREdits.UseVisualStyleBackColor = true;
            this.buttonREdits.Click += new System.EventHandler(this.buttonREdits_Click);
            // 
            // buttonR_Ro_Edits
            // 
            this.buttonR_Ro_Edits.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonR_Ro_Edits.Location = new System.Drawing.Point(644, 187);
            this.buttonR_Ro_Edits.Name = "buttonR_Ro_Edits";
            this.buttonR_Ro_Edits.Size = new System.Drawing.Size(164, 43);
            this.buttonR_Ro_Edits.TabIndex = 17;
            this.buttonR_Ro_Edits.Text = "Apply R/Ro Edits";
            this.buttonR_Ro_Edits.UseVisualStyleBackColor = true;
            this.buttonR_Ro_Edits.Click += new System.EventHandler(this.buttonR_Ro_Edits_Click);
            // 
            // buttonT_Edits
            // 
            this.buttonT_Edits.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonT_Edits.Location = new System.Drawing.Point(644, 236);
            this.buttonT_Edits.Name = "buttonT_Edits";
            this.buttonT_Edits.Size = new System.Drawing.Size(164, 43);
            this.buttonT_Edits.TabIndex = 18;
            this.buttonT_Edits.Text = "Apply T Edits";
            this.buttonT_Edits.UseVisualStyleBackColor = true;
            this.buttonT_Edits.Click += new System.EventHandler(this.buttonT_Edits_Click);
            // 
            // NewCurveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(822, 312);
            this.Controls.Add(this.buttonT_Edits);
            this.Controls.Add(this.buttonR_Ro_Edits);
            this.Controls.Add(this.buttonREdits);
            this.Controls.Add(this.buttonRoEdits);
            this.Controls.Add(this.buttonPpmEdits);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxT0);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.dataGridViewPreview);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonWriteTableToDevice);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxPPM);
            this.Controls.Add(this.textBoxR0);
            this.Name = "NewCurveForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TCR Table Builder / Editor";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxR0;
        private System.Windows.Forms.TextBox textBoxPPM;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonWriteTableToDevice;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DataGridView dataGridViewPreview;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox textBoxT0;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn97;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn103;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn98;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column31;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column32;
        private System.Windows.Forms.Button buttonPpmEdits;
        private System.Windows.Forms.Button buttonRoEdits;
        private System.Windows.Forms.Button buttonREdits;
        private System.Windows.Forms.Button buttonR_Ro_Edits;
        private System.Windows.Forms.Button buttonT_Edits;

    }
}
