/*
 * Shows a gateway map CSV in a grid, next to a tree of devices for choosing entries. LoadCsvFile
 * loads and parses the file through GatewayFileClass, and RefreshGrid fills the grid columns by
 * looking up their header names. The tree is rebuilt from the shared Devices list only when its
 * count changes; that check runs on Setup and once from a timer 2 s after construction. Devices
 * and ChooserTree must be assigned before that timer fires or Setup runs, since LoadTreeView reads
 * both.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Talvevan.Services {
    /// <summary>
    /// Class to Build the Gateway Map for Watbus Ethernet Gateway 
    /// </summary>
    class GatewayBuilderClass {
        public TreeView ChooserTree;
        public DataGridView CsvGrid;

        /// <summary>
        /// LoadTreeView locks this list while walking it.
        /// </summary>
        public List<DeviceClass> Devices;        
        /// <summary>
        /// Device count at the last rebuild; it starts at 0, so an empty list never triggers a
        /// rebuild.
        /// </summary>
        private int LastDevCount;

        private System.Windows.Forms.Timer StartupTimer;

        private GatewayFileClass GatewayFile;



        public GatewayBuilderClass() {
            GatewayFile = new GatewayFileClass();

            StartupTimer = new System.Windows.Forms.Timer();
            // One-shot: the tick rebuilds the tree and then disables the timer.
            StartupTimer.Interval = 2000;
            StartupTimer.Tick += new EventHandler(StartupTimer_Tick);
            StartupTimer.Enabled = true;
        }

        void StartupTimer_Tick(object sender, EventArgs e) {
            LoadTreeView();
            StartupTimer.Enabled = false;
        }

        //---------------------------------------------------------------
        public void Setup() {
            LoadParameters();
            LoadTreeView();

            ChooserTree.DoubleClick += new EventHandler(ChooserTree_DoubleClick);                              
        }
        //---------------------------------------------------------------
        void ChooserTree_DoubleClick(object sender, EventArgs e) {

        }

        //---------------------------------------------------------------
        public void LoadCsvFile() {
            OpenFileDialog OpenDialog = new OpenFileDialog();
            OpenDialog.Multiselect = false;
            OpenDialog.DefaultExt = "CSV|*.csv";

            DialogResult Result = OpenDialog.ShowDialog();

            if (Result == DialogResult.OK) {
                // Load must run before Parse, since Parse works on the lines that Load read.
                GatewayFile.Load(OpenDialog.FileName);
                GatewayFile.Parse();
                RefreshGrid();               
            }        
        }
        //---------------------------------------------------------------


        //---------------------------------------------------------------
        public void RefreshGrid() {
            byte ClassNum = 0;
            byte Member = 0;

            // Every call rebuilds all rows from ParsedContents.
            CsvGrid.Rows.Clear();

            foreach (ParsedLineClass LineTokens in GatewayFile.ParsedContents) {
                int RowIndex = CsvGrid.Rows.Add();
                DataGridViewRow GridRow = CsvGrid.Rows[RowIndex];

                // Each grid column is found by its header name, so the CSV column order does not
                // matter, and a name missing from the header leaves that grid column empty; a line
                // with fewer fields than the header position throws.
                if (GatewayFile.IndexOfToken("Register") >= 0) GridRow.Cells[0].Value = LineTokens.TokenValue[GatewayFile.IndexOfToken("Register")];
                if (GatewayFile.IndexOfToken("Bus") >= 0) GridRow.Cells[1].Value = LineTokens.TokenValue[GatewayFile.IndexOfToken("Bus")];
                if (GatewayFile.IndexOfToken("Segment") >= 0) GridRow.Cells[2].Value = LineTokens.TokenValue[GatewayFile.IndexOfToken("Segment")];
                if (GatewayFile.IndexOfToken("Zone") >= 0) GridRow.Cells[3].Value = LineTokens.TokenValue[GatewayFile.IndexOfToken("Zone")];
                if (GatewayFile.IndexOfToken("Class") >= 0) {
                    GridRow.Cells[4].Value = LineTokens.TokenValue[GatewayFile.IndexOfToken("Class")];
                    // Class and Member must parse as decimal bytes from 0 to 255; any other text
                    // throws.
                    ClassNum = Byte.Parse(GridRow.Cells[4].Value.ToString());
                }
                if (GatewayFile.IndexOfToken("Instance") >= 0) GridRow.Cells[5].Value = LineTokens.TokenValue[GatewayFile.IndexOfToken("Instance")];
                if (GatewayFile.IndexOfToken("Member") >= 0) {
                    GridRow.Cells[6].Value = LineTokens.TokenValue[GatewayFile.IndexOfToken("Member")];
                    Member = Byte.Parse(GridRow.Cells[6].Value.ToString());
                }
            }
        }        
        //---------------------------------------------------------------

        #region _---------------------------------------------------------------
        public void LoadTreeView() {

            // Only the count is compared, so swapping one device for another leaves the tree
            // unchanged.
            if (Devices.Count == LastDevCount) return;  // only refresh when needed

            ChooserTree.Nodes.Clear();

            // The count and the walk happen under the lock; the tree is cleared before the lock is
            // taken.
            lock (Devices) {
                LastDevCount = Devices.Count;

                // Build up the tree of Devices and ZoneDb entities, and all attached Parameters
                foreach (DeviceClass Device in Devices) {
                    BuildTreeView(Device);
                }
            }
        }

        //---------------------------------------------------------------
        // Populates tree view with the selectable watbus devices
        private void BuildTreeView(DeviceClass Device) {
            // Each call subscribes the handler again, even for a device rejected just below, so
            // the handler runs once per call made so far.
            ChooserTree.AfterSelect += new TreeViewEventHandler(SelectionMovedHandler);

            // Devices without a model number add nothing to the tree.
            if (Device.DeviceInfo.ModelNumber == null) return;   // Need at least the Model name, not much work to do here

            TreeNode  newNode;
            byte ClassNumber; 
        }
        //---------------------------------------------------------------

        //---------------------------------------------------------------
        // Event Handler for when Selection Moves
        private void SelectionMovedHandler(Object Sender, TreeViewEventArgs e) {
            // Expand and collapse actions are ignored; other selections go on to the checks below.
            if (e.Action == TreeViewAction.Expand || e.Action == TreeViewAction.Collapse) return;  // no need to refresh for this

            if (e.Node.Text == "") return;   // expanded of top level device
            if (e.Node.Tag == null) return;   // if not device, class, or member the Tag is empty

            // Assumes the selected node sits at least two levels below a root whose Tag is a
            // DeviceClass; a shallower node throws on Parent.Parent.
            TreeNode RootNode = e.Node.Parent.Parent;
            DeviceClass Device = (DeviceClass)RootNode.Tag;
        }
        //---------------------------------------------------------------

        //---------------------------------------------------------------
        public void LoadParameters() {
        }
        //---------------------------------------------------------------
        #endregion
    }
}
