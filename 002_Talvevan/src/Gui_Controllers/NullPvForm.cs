/*
 * Nulls every instance of a device's sensor input class to one reference value. The constructor
 * that takes a device picks the class and member ids to use. It then fills a three-column grid
 * with each instance's name, process value and offset, and shows the span between the highest and
 * lowest value. A two-second timer, enabled in the designer, asks the device for fresh values. The
 * read callback only raises the Refresh flag, and a later tick redraws the grid from the class
 * data. The two buttons write a new offset to every instance: either the reference minus the
 * current value, or zero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using CommonTools;

namespace Talvevan.Gui_Controllers
{
    public partial class NullPvForm : Form
    {
        /// <summary>
        /// Column 0 holds the member name, column 1 the process value text and column 2 the offset
        /// text. The grid methods and the selection handlers index cells by these positions.
        /// </summary>
        public TreeListView TreeGrid;
        public DeviceClass Dev;
        public ClassInfoClass SensorClass;
        /// <summary>
        /// These three ids stay zero, and SensorClass stays null, when the device has none of the
        /// recognised classes.
        /// </summary>
        public Byte SensorInputClassId;
        public Byte PvMemberId;
        public Byte UserOffsetMemberId;
        /// <summary>
        /// Set by the read callback and cleared by the timer tick once it redraws, so the grid is
        /// updated on a tick rather than inside the callback.
        /// </summary>
        public Boolean Refresh;

        public NullPvForm()
        {
            InitializeComponent();
            // create treeview.
            TreeGrid = new TreeListView();
            TreeGrid.Parent = panel1;
            TreeGrid.MouseDown += TreeGrid_MouseDown;
            TreeGrid.AfterSelect += TreeGrid_AfterSelect;
            TreeGrid.Location = new Point(1, 1);
            TreeGrid.Name = "treeListViewDevice";
            TreeGrid.Size = new System.Drawing.Size(819, 203);
            TreeGrid.Dock = DockStyle.Fill;
            TreeGrid.TabIndex = 2;
            TreeGrid.Images = new ImageList();
            TreeListColumn Column = new TreeListColumn("Parameter");
            Column.Width = 170;
            Column.Caption = "Parameter";
            Column.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            Column.CellFormat.TextAlignment = ContentAlignment.MiddleLeft;
            TreeListColumn Column2 = new TreeListColumn("Value");
            Column2.Width = 80;
            Column2.Caption = "Value";
            Column2.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            Column2.CellFormat.TextAlignment = ContentAlignment.MiddleLeft;
            TreeListColumn Column3 = new TreeListColumn("Offset");
            Column3.Width = 80;
            Column3.Caption = "Offset";
            Column3.HeaderFormat.TextAlignment = ContentAlignment.MiddleCenter;
            Column3.CellFormat.TextAlignment = ContentAlignment.MiddleLeft;
            TreeGrid.Columns.Add(Column);
            TreeGrid.Columns.Add(Column2);
            TreeGrid.Columns.Add(Column3);
        }
        /// <summary>
        /// Picking a row copies its displayed value into the reference box, so the user can null
        /// all inputs to the reading of one of them.
        /// </summary>
        private void TreeGrid_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (TreeGrid.FocusedNode==null) return;
            String Value = TreeGrid.FocusedNode[1].ToString();
            textBoxReferenceValue.Text = Value;
        }
        private void TreeGrid_MouseDown(object sender, MouseEventArgs e)
        {
            if (TreeGrid.FocusedNode == null) return;
            String Value = TreeGrid.FocusedNode[1].ToString();
            textBoxReferenceValue.Text = Value;
        }

        /// <summary>
        /// When no class matches, SensorClass is null and the grid stays empty. The timer's poll
        /// and both buttons then return at once, as they also do after the parameterless
        /// constructor.
        /// </summary>
        public NullPvForm(DeviceClass Owner) : this()
        {

            Dev = Owner;
            DetermineInputClassMembers();
            if (SensorClass != null) BuildGrid();
        }


        /// <summary>
        /// Redraws only when a read has completed since the last redraw.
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
        /// Tries classes 55, 57 and 56 in that order, each read with member 4 as the value and
        /// member 16 as the offset. Only when none of them exists is class 4 used, with members 22
        /// and 12. The first match wins, so a device that has both 55 and 56 uses 55.
        /// </summary>
        public void DetermineInputClassMembers()
        {
            SensorClass = Dev.ClassesInfo.Find( C => C.ClassId == 55);
            if (SensorClass != null)
            {
                SensorInputClassId = 55;
                PvMemberId = 4;
                UserOffsetMemberId = 16;
            }
            else
            {
                SensorClass = Dev.ClassesInfo.Find( C => C.ClassId == 57);
                if (SensorClass != null)
                {
                    SensorInputClassId = 57;
                    PvMemberId = 4;
                    UserOffsetMemberId = 16;
                }
                else
                {
                    SensorClass = Dev.ClassesInfo.Find( C => C.ClassId == 56);
                    if (SensorClass != null)
                    {
                        SensorInputClassId = 56;
                        PvMemberId = 4;
                        UserOffsetMemberId = 16;
                    }
                    else
                    {
                        SensorClass = Dev.ClassesInfo.Find(C => C.ClassId == 4);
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
        /// Adds one node per class instance in ClassData order, and RefreshGrid relies on that
        /// order and count to update nodes in place. For example, values 24.5, 25.25 and 25.0 give
        /// a span of 25.25 - 24.5, shown as 0.750. The ±20000 starting bounds assume values lie
        /// inside that range. With no instances the box shows -40000.000.
        /// </summary>
        public void BuildGrid()
        {
            Single Span = 0.0f;
            Single MaxPv = -20000.0f;
            Single MinPv = 20000.0f;
            TreeGrid.Nodes.Clear();
            
            foreach (ClassDataClass CData in SensorClass.ClassData)
            {
                MemberDataClass MemberPv = CData.FindMember(PvMemberId);
                MemberDataClass MemberOffset = CData.FindMember(UserOffsetMemberId);
                Node NewNode = TreeGrid.Nodes.Add(MemberPv.NameWithInstance);
                NewNode[0] = MemberPv.NameWithInstance;
                NewNode[1] = MemberPv.Value.String;
                NewNode[2] = MemberOffset.Value.String;
                if (MemberPv.Value.Float > MaxPv) MaxPv = MemberPv.Value.Float;
                if (MemberPv.Value.Float < MinPv) MinPv = MemberPv.Value.Float;
            }
            Span = MaxPv - MinPv;
            textBoxSpan.Text = Span.ToString("F3");
        }

        /// <summary>
        /// Walks the nodes alongside ClassData, so BuildGrid must already have created one node for
        /// each instance.
        /// </summary>
        public void RefreshGrid()
        {
            Node NextNode = TreeGrid.Nodes.FirstNode;
            Single Span = 0.0f;
            Single MaxPv = -20000.0f;
            Single MinPv = 20000.0f;
            foreach (ClassDataClass CData in SensorClass.ClassData)
            {
                MemberDataClass MemberPv = CData.FindMember(PvMemberId);
                MemberDataClass MemberOffset = CData.FindMember(UserOffsetMemberId);
                NextNode[0] = MemberPv.NameWithInstance;
                NextNode[1] = MemberPv.Value.String;
                NextNode[2] = MemberOffset.Value.String;
                NextNode = NextNode.NextSibling;
                if (MemberPv.Value.Float > MaxPv) MaxPv = MemberPv.Value.Float;
                if (MemberPv.Value.Float < MinPv) MinPv = MemberPv.Value.Float;
            
            }
            Span = MaxPv - MinPv;
            textBoxSpan.Text = Span.ToString("F3");
            TreeGrid.Refresh();
        }

        private void buttonDoNull_Click(object sender, EventArgs e)
        {
            Single RefVal;
            if (SensorClass == null) return;
            // When parsing fails, TryParse leaves RefVal at 0, so every offset becomes the negated
            // current value and the box is reset to 0.0 to match.
            if (!Single.TryParse(textBoxReferenceValue.Text, out RefVal)) textBoxReferenceValue.Text = "0.0";
            foreach (ClassDataClass CData in SensorClass.ClassData)
            {
                MemberDataClass MemberPv = CData.FindMember(PvMemberId);
                MemberDataClass MemberOffset = CData.FindMember(UserOffsetMemberId);
                // Uses the value held from the most recent poll. With reference 25.0 and a reading
                // of 24.6, the offset written is 0.4.
                MemberOffset.Value.Float = RefVal - MemberPv.Value.Float;
                Dev.WriteSingle(MemberOffset, new Callback(WriteComplete));
            }
        }
        /// <summary>
        /// The callback does nothing, so write results are not checked here.
        /// </summary>
        private void WriteComplete(Transaction Trans)
        {
        }

        /// <summary>
        /// Writes zero to each instance's offset, undoing any earlier null.
        /// </summary>
        private void buttonClearOffsets_Click(object sender, EventArgs e)
        {
            if (SensorClass == null) return;
            foreach (ClassDataClass CData in SensorClass.ClassData)
            {
                MemberDataClass MemberOffset = CData.FindMember(UserOffsetMemberId);
                MemberOffset.Value.Float = 0.0f;
                Dev.WriteSingle(MemberOffset, new Callback(WriteComplete));
            }
        }
        /// <summary>
        /// Sends two reads built from one list. The first asks for the value member of each
        /// instance. Because Parms is not cleared, the second asks for those values again together
        /// with each offset member. Both reads complete into PollPvComplete.
        /// </summary>
        private void PollPv()
        {
            List<AttributeId> Attrs = new List<AttributeId>();
            Attrs.Add(AttributeId.Value);
            List<Cmi> Parms = new List<Cmi>();
            if (SensorClass == null) return;
            foreach (ClassDataClass CData in SensorClass.ClassData)
            {
                Cmi Parm = new Cmi();
                Parm.ClassId = CData.ClassId;
                Parm.MemberId = PvMemberId;
                Parm.InstanceId = CData.Instance;
                Parms.Add(Parm);
            }
            Dev.ReadRandom(Parms, Attrs, new Callback(PollPvComplete));
            foreach (ClassDataClass CData in SensorClass.ClassData)
            {
                Cmi Parm = new Cmi();
                Parm.ClassId = CData.ClassId;
                Parm.MemberId = UserOffsetMemberId;
                Parm.InstanceId = CData.Instance;
                Parms.Add(Parm);
            }
            Dev.ReadRandom(Parms, Attrs, new Callback(PollPvComplete));
        }
        /// <summary>
        /// Only raises the flag. The grid is redrawn by a later tick of the Windows Forms timer,
        /// which runs on the form's thread.
        /// </summary>
        private void PollPvComplete(Transaction Tran)
        {
            Refresh = true;
        }
    }
}
