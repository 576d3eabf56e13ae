/*
 * Builds a chooser tree of devices, with their class instances and members below them, and shows a
 * parsed gateway CSV in a grid. Devices and ChooserTree must be assigned before the startup
 * timer's single tick, two seconds after construction, or before Setup. The tree is rebuilt only
 * when the device count differs from the last build. LoadCsvFile loads and parses a file through
 * GatewayFileClass, and RefreshGrid then copies its columns by token name into seven fixed grid
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Talvevan.Services
{
    class GatewayBuilderClass
    {
        public TreeView ChooserTree;
        public DataGridView CsvGrid;
        public List<DeviceClass> Devices;

        /// <summary>
        /// A Windows Forms timer, so its tick runs on the UI thread, where touching the tree is
        /// allowed.
        /// </summary>
        private Timer StartupTimer;

        private GatewayFileClass GatewayFile;
        /// <summary>
        /// Starts at 0, so an empty device list never builds a tree, and a changed set of devices
        /// with the same count is not rebuilt.
        /// </summary>
        private int LastDevCount;

        public GatewayBuilderClass()
        {
            GatewayFile = new GatewayFileClass();
            StartupTimer = new Timer();
            StartupTimer.Interval = 2000;
            StartupTimer.Tick += new EventHandler(StartupTimer_Tick);
            StartupTimer.Enabled = true;

        }

        void StartupTimer_Tick(object sender, EventArgs e)
        {
            LoadTreeView();
            // Disabling after the first tick makes the timer fire only once.
            StartupTimer.Enabled = false;

        }

        public void Setup()
        {
            LoadParameters();
            LoadTreeView();
            // Each call to Setup attaches the double-click handler again.
            ChooserTree.DoubleClick += new EventHandler(ChooserTree_DoubleClick);

        }

        void ChooserTree_DoubleClick(object sender, EventArgs e)
        {

        }

        public void LoadCsvFile()
        {
            OpenFileDialog NewFile = new OpenFileDialog() ;
            NewFile.Multiselect = false;
            NewFile.DefaultExt = "CSV|*.csv";
            DialogResult HitOk = NewFile.ShowDialog();
            if (HitOk == DialogResult.OK)
            {
                GatewayFile.Load(NewFile.FileName);
                GatewayFile.Parse();
                RefreshGrid();

            }

        }

        public void RefreshGrid()
        {
            byte Class = 0;
            byte Member;

            // Clearing first makes repeated loads replace the rows instead of appending to them.
            CsvGrid.Rows.Clear();
            foreach (ParsedLineClass line in GatewayFile.ParsedContents)
            {
                // Columns follow the order Register, Bus, Segment, Zone, Class, Instance, Member;
                // a token absent from the file leaves its column empty.
                int Index = CsvGrid.Rows.Add();
                DataGridViewRow Row = CsvGrid.Rows[Index];

                if (GatewayFile.IndexOfToken("Register") >= 0)
                {
                    Row.Cells[0].Value = line.TokenValue[GatewayFile.IndexOfToken("Register")];
                }
                if (GatewayFile.IndexOfToken("Bus") >= 0)
                {
                    Row.Cells[1].Value = line.TokenValue[GatewayFile.IndexOfToken("Bus")];
                }
                if (GatewayFile.IndexOfToken("Segment") >= 0)
                {
                    Row.Cells[2].Value = line.TokenValue[GatewayFile.IndexOfToken("Segment")];
                }
                if (GatewayFile.IndexOfToken("Zone") >= 0)
                {
                    Row.Cells[3].Value = line.TokenValue[GatewayFile.IndexOfToken("Zone")];
                }
                if (GatewayFile.IndexOfToken("Class") >= 0)
                {
                    Row.Cells[4].Value = line.TokenValue[GatewayFile.IndexOfToken("Class")];
                    // A Class or Member value that isn't a number from 0 to 255 throws here, with
                    // no catch.
                    Class = Byte.Parse(Row.Cells[4].Value.ToString());
                }
                if (GatewayFile.IndexOfToken("Instance") >= 0)
                {
                    Row.Cells[5].Value = line.TokenValue[GatewayFile.IndexOfToken("Instance")];
                }
                if (GatewayFile.IndexOfToken("Member") >= 0)
                {
                    Row.Cells[6].Value = line.TokenValue[GatewayFile.IndexOfToken("Member")];
                    Member = Byte.Parse(Row.Cells[6].Value.ToString());
                }
            }

        }


        public void LoadTreeView()
        {
            // The count is compared before the lock is taken, and the tree is cleared outside it.
            if (Devices.Count == LastDevCount) return;

            ChooserTree.Nodes.Clear();

            lock (Devices)
            {
                LastDevCount = Devices.Count;
                foreach (DeviceClass dev in Devices)
                {
                    BuildTreeView(dev);
                }
            }
        }


        void BuildTreeView(DeviceClass Device)
        {
            // Attached on every call, once per device per rebuild, so the handler is subscribed
            // that many times.
            ChooserTree.AfterSelect += new TreeViewEventHandler(SelectionMovedHandler);
            // A device without a model number gets no node.
            if (Device.DeviceInfo.ModelNumber == null) return;

            // The device node carries the device; under it one node per class instance, and
            // under that one node per member, carrying the member.
            TreeNode DeviceNode = ChooserTree.Nodes.Add(Device.DeviceInfo.ModelNumber);
            DeviceNode.Tag = Device;
            foreach (ClassInfoClass ClassInfo in Device.ClassesInfo)
            {
                foreach (ClassDataClass ClassData in ClassInfo.ClassData)
                {
                    TreeNode ClassNode = DeviceNode.Nodes.Add(ClassData.Name);
                    foreach (MemberDataClass Member in ClassData.MemberData)
                    {
                        ClassNode.Nodes.Add(Member.Name).Tag = Member;
                    }
                }
            }
        }


        void SelectionMovedHandler(Object sender, TreeViewEventArgs e)
        {
            // Class nodes carry no Tag, so only member nodes reach the lookup below.
            if (e.Action == TreeViewAction.Expand || e.Action == TreeViewAction.Collapse) return;
            if (e.Node.Text == "") return;
            if (e.Node.Tag == null) return;
            // The device node carries its device too, and has no rack above it; the tree selects
            // it as soon as it gets the focus.
            if (e.Node.Parent == null || e.Node.Parent.Parent == null) return;

            // For a member node the grandparent is the device node, whose Tag holds its
            // DeviceClass.
            TreeNode Rack = e.Node.Parent.Parent;
            DeviceClass RackTop = (DeviceClass)Rack.Tag;
        }
        public void LoadParameters()
        {
        }
    }
}
