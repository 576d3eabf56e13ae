/*
 * Shows one row per instance of a device's sensor input class, with its process value and user
 * offset, and lets the user write offsets that bring every value to one reference value. The
 * constructor that takes a device picks the sensor class and member ids and builds the grid. A
 * two-second timer then sends reads through the device, and each completed read sets the Refresh
 * flag so that the next tick rewrites the grid cells. Clicking a row copies its value into the
 * reference box. The two buttons compute or zero each instance's offset locally and send it with
 * WriteSingle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonTools;
using Talvevan.EZZone.Watbus;

namespace Talvevan.Gui_Controllers
{
    public class NullPvForm : Form
    {
        /// <summary>
        /// Built in code rather than by the designer; its cell indices 0, 1 and 2 are the
        /// Parameter, Value and Offset columns.
        /// </summary>
        public TreeListView TreeGrid;
        public DeviceClass Dev;
        public ClassInfoClass SensorClass;
        /// <summary>
        /// These three ids are set only by DetermineInputClassMembers and are used by every read,
        /// write and grid method.
        /// </summary>
        public byte SensorInputClassId;
        public byte PvMemberId;
        public byte UserOffsetMemberId;
        /// <summary>
        /// Set by PollPvComplete when a read finishes and cleared by timer1_Tick after RefreshGrid
        /// has run.
        /// </summary>
        public bool Refresh;

        private TextBox textBoxReferenceValue;
        private Panel panel1;
        private Button buttonDoNull;
        private Label label1;
        private System.Windows.Forms.Timer timer1;
        private Button buttonClearOffsets;
        private TextBox textBoxSpan;
        private Label label2;

        private IContainer components = null;

        /// <summary>
        /// Columns are added in the order Parameter, Value, Offset, and the handlers and grid
        /// methods depend on that order.
        /// </summary>
        public NullPvForm()
        {
            InitializeComponent();

            TreeGrid = new TreeListView();
            TreeGrid.Parent = panel1;
            TreeGrid.MouseDown += new MouseEventHandler(TreeGrid_MouseDown);
            TreeGrid.AfterSelect += new TreeViewEventHandler(TreeGrid_AfterSelect);
            TreeGrid.Location = new Point(1, 1);
            TreeGrid.Name = "treeListViewDevice";
            TreeGrid.Size = new Size(819, 203);
            TreeGrid.Dock = DockStyle.Fill;
            TreeGrid.TabIndex = 2;
            TreeGrid.Images = new ImageList();

            TreeListColumn parameterColumn = new TreeListColumn("Parameter");
            parameterColumn.Width = 170;
            parameterColumn.Caption = "Parameter";
            parameterColumn.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            parameterColumn.CellFormat.TextAlignment = ContentAlignment.MiddleLeft;

            TreeListColumn valueColumn = new TreeListColumn("Value");
            valueColumn.Width = 80;
            valueColumn.Caption = "Value";
            valueColumn.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            valueColumn.CellFormat.TextAlignment = ContentAlignment.MiddleLeft;

            TreeListColumn offsetColumn = new TreeListColumn("Offset");
            offsetColumn.Width = 80;
            offsetColumn.Caption = "Offset";
            offsetColumn.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            offsetColumn.CellFormat.TextAlignment = ContentAlignment.MiddleLeft;

            TreeGrid.Columns.Add(parameterColumn);
            TreeGrid.Columns.Add(valueColumn);
            TreeGrid.Columns.Add(offsetColumn);
        }

        /// <summary>
        /// Copies the focused row's Value cell into the reference box, so the user can null all
        /// inputs to one sensor's current reading.
        /// </summary>
        private void TreeGrid_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (TreeGrid.FocusedNode == null)
                return;

            string value = TreeGrid.FocusedNode[1].ToString();
            textBoxReferenceValue.Text = value;
        }

        /// <summary>
        /// Does the same as AfterSelect, using whichever node has focus when the button is pressed.
        /// </summary>
        private void TreeGrid_MouseDown(object sender, MouseEventArgs e)
        {
            if (TreeGrid.FocusedNode == null)
                return;

            string value = TreeGrid.FocusedNode[1].ToString();
            textBoxReferenceValue.Text = value;
        }

        /// <summary>
        /// The grid is built only if a sensor class was found; otherwise it stays empty and the
        /// button and polling methods return early.
        /// </summary>
        public NullPvForm(DeviceClass Owner)
            : this()
        {
            Dev = Owner;
            DetermineInputClassMembers();
            if (SensorClass != null)
                BuildGrid();
        }

        /// <summary>
        /// Every 2000 ms tick sends a new poll, but the grid is redrawn only if a read has
        /// completed since the last redraw.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            PollPv();

            if (Refresh)
            {
                RefreshGrid();

                Refresh = false;
            }
        }

        /// <summary>
        /// Takes the first of classes 55, 57, 56 and 4 that exists in ClassesInfo. The first three
        /// use PV member 4 and offset member 16, and class 4 uses members 22 and 12. If none
        /// exists, SensorClass stays null and all three ids are 0.
        /// </summary>
        public void DetermineInputClassMembers()
        {
            SensorClass = Dev.ClassesInfo.Find(delegate(ClassInfoClass C)
                                                       {
                                                           return (C.ClassId == 55);
                                                       });
            if (SensorClass != null)
            {
                SensorInputClassId = 55;
                PvMemberId = 4;
                UserOffsetMemberId = 16;
            }
            else
            {
                SensorClass = Dev.ClassesInfo.Find(delegate(ClassInfoClass C)
                {
                    return (C.ClassId == 57);
                });
                if (SensorClass != null)
                {
                    SensorInputClassId = 57;
                    PvMemberId = 4;
                    UserOffsetMemberId = 16;
                }
                else
                {
                    SensorClass = Dev.ClassesInfo.Find(delegate(ClassInfoClass C)
                    {
                        return (C.ClassId == 56);
                    });
                    if (SensorClass != null)
                    {
                        SensorInputClassId = 56;
                        PvMemberId = 4;
                        UserOffsetMemberId = 16;
                    }
                    else
                    {
                        SensorClass = Dev.ClassesInfo.Find(delegate(ClassInfoClass C)
                        {
                            return (C.ClassId == 4);
                        });
                        if (SensorClass != null)
                        {
                            SensorInputClassId = 56;
                            PvMemberId = 22;
                            UserOffsetMemberId = 12;
                        }
                        else
                        {
                            SensorInputClassId = 0;
                            PvMemberId = 0;
                            UserOffsetMemberId = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the grid and adds one node per ClassData entry in ClassData order, which
        /// RefreshGrid relies on when it walks the nodes.
        /// </summary>
        public void BuildGrid()
        {
            float span = 0;
            float highValue = -20000;
            float lowValue = 20000;

            TreeGrid.Nodes.Clear();

            foreach (ClassDataClass d in SensorClass.ClassData)
            {
                MemberDataClass MPv = d.FindMember(PvMemberId);
                MemberDataClass MUserOffset = d.FindMember(UserOffsetMemberId);

                Node n = TreeGrid.Nodes.Add(MPv.NameWithInstance);
                
                n[0] = MPv.NameWithInstance;
                n[1] = MPv.Value.String;
                n[2] = MUserOffset.Value.String;

                // The seeds of -20000 and 20000 assume readings inside that range. With no
                // instances the span shows -40000.000.
                if (MPv.Value.Float > highValue)
                    highValue = MPv.Value.Float;

                if (MPv.Value.Float < lowValue)
                    lowValue = MPv.Value.Float;
            }

            // For example, PVs of 24.8, 25.1 and 25.3 give a high of 25.3, a low of 24.8 and the
            // span text "0.500".
            span = highValue - lowValue;

            textBoxSpan.Text = span.ToString("F3");
        }

        /// <summary>
        /// Rewrites the existing nodes instead of clearing and re-adding them. This assumes the
        /// node count and order still match ClassData as BuildGrid laid them out.
        /// </summary>
        public void RefreshGrid()
        {
            Node LoopNode = TreeGrid.Nodes.FirstNode;
            float span = 0f;
            float highValue = -20000f;
            float lowValue = 20000f;

            foreach (ClassDataClass d in SensorClass.ClassData)
            {
                MemberDataClass MPv = d.FindMember(PvMemberId);
                MemberDataClass MUserOffset = d.FindMember(UserOffsetMemberId);

                LoopNode[0] = MPv.NameWithInstance;
                LoopNode[1] = MPv.Value.String;
                LoopNode[2] = MUserOffset.Value.String;

                // Moves to the sibling that matches the next ClassData entry.
                LoopNode = LoopNode.NextSibling;

                if (MPv.Value.Float > highValue)
                    highValue = MPv.Value.Float;

                if (MPv.Value.Float < lowValue)
                    lowValue = MPv.Value.Float;

            }

            span = highValue - lowValue;

            textBoxSpan.Text = span.ToString("F3");

            TreeGrid.Refresh();

        }

        /// <summary>
        /// Sets each instance's offset so that PV plus offset equals the reference value.
        /// </summary>
        private void buttonDoNull_Click(object sender, EventArgs e)
        {
            if (SensorClass == null)
                return;
            //Find the reference value
            float ReferenceValue;

            // A failed TryParse leaves ReferenceValue at 0, so the offsets are computed against 0
            // while the box shows "0.0".
            if (!float.TryParse(textBoxReferenceValue.Text, out ReferenceValue))
                //parse failed
                textBoxReferenceValue.Text = "0.0";

            foreach (ClassDataClass d in SensorClass.ClassData)
            {
                MemberDataClass MPv = d.FindMember(PvMemberId);
                MemberDataClass MUserOffset = d.FindMember(UserOffsetMemberId);

                // For example, a reference of 25.0 and a PV of 24.6 give an offset of 0.4.
                MUserOffset.Value.Float = ReferenceValue - MPv.Value.Float;

                //Write the Offset member
                Dev.WriteSingle(MUserOffset, WriteComplete);
            }
        }

        /// <summary>
        /// Does nothing when a write completes; the offset values were already set locally before
        /// each write was sent.
        /// </summary>
        private void WriteComplete(Transaction Trans)
        {

        }

        /// <summary>
        /// Sets every instance's offset to 0 locally and writes each one to the device.
        /// </summary>
        private void buttonClearOffsets_Click(object sender, EventArgs e)
        {
            if (SensorClass == null)
                return;
            foreach (ClassDataClass d in SensorClass.ClassData)
            {
                MemberDataClass MUserOffset = d.FindMember(UserOffsetMemberId);
                MUserOffset.Value.Float = 0f;

                //Write the Offset member
                Dev.WriteSingle(MUserOffset, WriteComplete);
            }
        }

        /// <summary>
        /// Builds a list of class, member and instance triples, one per sensor instance, and
        /// requests only the Data attribute for them.
        /// </summary>
        private void PollPv()
        {
            List<AttributeId> RequestedAttributes = new List<AttributeId>();
            RequestedAttributes.Add(AttributeId.Data);

            List<Cmi> Cmis = new List<Cmi>();

            if (SensorClass == null)
                return;

            //Pv
            foreach (ClassDataClass d in SensorClass.ClassData)
            {
                ClassDataClass SensorClassData = d;
                Cmi C = default(Cmi);

                C.ClassId = SensorClassData.ClassId;
                C.MemberId = PvMemberId;
                C.InstanceId = SensorClassData.Instance;

                Cmis.Add(C);
            }

            // This first request covers the PV member of every instance.
            Dev.ReadRandom(Cmis, RequestedAttributes, PollPvComplete);

            //user offset
            foreach (ClassDataClass d in SensorClass.ClassData)
            {
                ClassDataClass SensorClassData = d;
                Cmi C = default(Cmi);

                C.ClassId     = SensorClassData.ClassId;
                C.MemberId    = UserOffsetMemberId;
                C.InstanceId  = SensorClassData.Instance;

                Cmis.Add(C);
            }

            // Cmis still holds the PV entries, so this second request covers both the PV and the
            // offset members of every instance.
            Dev.ReadRandom(Cmis, RequestedAttributes, PollPvComplete);
        }

        /// <summary>
        /// Only raises the flag. The grid work is left to timer1_Tick, which runs on the UI thread
        /// because it is a Windows Forms timer.
        /// </summary>
        private void PollPvComplete(Transaction Tran)
        {
            Refresh = true;
        }

        /// <summary>
        /// Disposes the designer container, which owns timer1, before the base form is disposed.
        /// </summary>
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
        /// Layout from the designer. The timer is enabled with a 2000 ms interval here, so polling
        /// starts as soon as the form runs its message loop.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();

            textBoxReferenceValue = new TextBox();
            panel1 = new Panel();
            buttonDoNull = new Button();
            label1 = new Label();
            timer1 = new System.Windows.Forms.Timer(components);
            buttonClearOffsets = new Button();
            textBoxSpan = new TextBox();
            label2 = new Label();
            SuspendLayout();

            textBoxReferenceValue.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxReferenceValue.Location = new Point(117, 12);
            textBoxReferenceValue.Multiline = true;
            textBoxReferenceValue.Name = "textBoxReferenceValue";
            textBoxReferenceValue.Size = new Size(83, 22);
            textBoxReferenceValue.TabIndex = 0;
            textBoxReferenceValue.Text = "25.0";

            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 66);
            panel1.Margin = new Padding(1);
            panel1.Name = "panel1";
            panel1.Size = new Size(437, 511);
            panel1.TabIndex = 1;

            buttonDoNull.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonDoNull.Location = new Point(206, 8);
            buttonDoNull.Name = "buttonDoNull";
            buttonDoNull.Size = new Size(99, 29);
            buttonDoNull.TabIndex = 2;
            buttonDoNull.Text = "Null To This";
            buttonDoNull.UseVisualStyleBackColor = true;
            buttonDoNull.Click += new EventHandler(buttonDoNull_Click);

            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.Location = new Point(6, 14);
            label1.Name = "label1";
            label1.Size = new Size(109, 16);
            label1.TabIndex = 3;
            label1.Text = "Reference Value";

            timer1.Enabled = true;
            timer1.Interval = 2000;
            timer1.Tick += new EventHandler(timer1_Tick);

            buttonClearOffsets.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonClearOffsets.Location = new Point(311, 8);
            buttonClearOffsets.Name = "buttonClearOffsets";
            buttonClearOffsets.Size = new Size(109, 29);
            buttonClearOffsets.TabIndex = 3;
            buttonClearOffsets.Text = "Clear Offsets";
            buttonClearOffsets.UseVisualStyleBackColor = true;
            buttonClearOffsets.Click += new EventHandler(buttonClearOffsets_Click);

            textBoxSpan.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxSpan.Location = new Point(117, 40);
            textBoxSpan.Multiline = true;
            textBoxSpan.Name = "textBoxSpan";
            textBoxSpan.Size = new Size(83, 22);
            textBoxSpan.TabIndex = 4;
            textBoxSpan.Text = "0.0";

            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.Location = new Point(75, 43);
            label2.Name = "label2";
            label2.Size = new Size(40, 16);
            label2.TabIndex = 5;
            label2.Text = "Span";

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(437, 577);
            Controls.Add(label2);
            Controls.Add(textBoxSpan);
            Controls.Add(buttonClearOffsets);
            Controls.Add(label1);
            Controls.Add(buttonDoNull);
            Controls.Add(panel1);
            Controls.Add(textBoxReferenceValue);
            Name = "NullPvForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Null Sensor Inputs";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
