namespace Talvevan.Gui_Controllers
{
    partial class NullPvForm
    {
        private System.Windows.Forms.TextBox textBoxReferenceValue;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonDoNull;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button buttonClearOffsets;
        private System.Windows.Forms.TextBox textBoxSpan;
        private System.Windows.Forms.Label label2;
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
            this.textBoxReferenceValue = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonDoNull = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.buttonClearOffsets = new System.Windows.Forms.Button();
            this.textBoxSpan = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxReferenceValue
            // 
            this.textBoxReferenceValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxReferenceValue.Location = new System.Drawing.Point(117, 12);
            this.textBoxReferenceValue.Multiline = true;
            this.textBoxReferenceValue.Name = "textBoxReferenceValue";
            this.textBoxReferenceValue.Size = new System.Drawing.Size(83, 22);
            this.textBoxReferenceValue.TabIndex = 0;
            this.textBoxReferenceValue.Text = "25.0";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 66);
            this.panel1.Margin = new System.Windows.Forms.Padding(1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(437, 511);
            this.panel1.TabIndex = 1;
            // 
            // buttonDoNull
            // 
            this.buttonDoNull.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDoNull.Location = new System.Drawing.Point(206, 8);
            this.buttonDoNull.Name = "buttonDoNull";
            this.buttonDoNull.Size = new System.Drawing.Size(99, 29);
            this.buttonDoNull.TabIndex = 2;
            this.buttonDoNull.Text = "Null To This";
            this.buttonDoNull.UseVisualStyleBackColor = true;
            this.buttonDoNull.Click += new System.EventHandler(this.buttonDoNull_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Reference Value";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // buttonClearOffsets
            // 
            this.buttonClearOffsets.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClearOffsets.Location = new System.Drawing.Point(311, 8);
            this.buttonClearOffsets.Name = "buttonClearOffsets";
            this.buttonClearOffsets.Size = new System.Drawing.Size(109, 29);
            this.buttonClearOffsets.TabIndex = 3;
            this.buttonClearOffsets.Text = "Clear Offsets";
            this.buttonClearOffsets.UseVisualStyleBackColor = true;
            this.buttonClearOffsets.Click += new System.EventHandler(this.buttonClearOffsets_Click);
            // 
            // textBoxSpan
            // 
            this.textBoxSpan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSpan.Location = new System.Drawing.Point(117, 40);
            this.textBoxSpan.Multiline = true;
            this.textBoxSpan.Name = "textBoxSpan";
            this.textBoxSpan.Size = new System.Drawing.Size(83, 22);
            this.textBoxSpan.TabIndex = 4;
            this.textBoxSpan.Text = "0.0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(75, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "Span";
            // 
            // NullPvForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(437, 577);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxSpan);
            this.Controls.Add(this.buttonClearOffsets);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonDoNull);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBoxReferenceValue);
            this.Name = "NullPvForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Null Sensor Inputs";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
