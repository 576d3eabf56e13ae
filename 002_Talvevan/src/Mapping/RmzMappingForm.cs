using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonTools;

namespace Talvevan.Mapping
{
    /// <summary>
    /// Base of the RMZ mapping edit forms: the mapping fields (bus, zone, instance) with their save
    /// button, a settings area holding the one settings panel a form moves into it, and the browser
    /// of points the slot can be mapped to. The mapping classes fill the fields and hand in the
    /// save delegates; each form attaches its own button handlers, which call the ones below.
    /// While the form is open, a timer polls the live data and refreshes the browser.
    /// </summary>
    public partial class RmzMappingForm : Form
    {
        public delegate void ChangesCompleteDelegate(RmzMappingForm EditForm);

        public List<DeviceClass> Devices;
        public DeviceClass RmzDevice;
        public NodesSelection NodeList;

        /// <summary>
        /// The slot the form edits: setting it shows that slot's caption; past the last slot,
        /// where it becomes null, no slot is left to edit and the form closes.
        /// </summary>
        public Node SelectedNode
        {
            get { return selectedNode; }
            set
            {
                selectedNode = value;
                if (value == null)
                    Close();
                else
                    labelSlot.Text = value[0].ToString();
            }
        }
        private Node selectedNode;

        public ChangesCompleteDelegate SaveMapping;
        public ChangesCompleteDelegate SaveSettings;
        public ChangesCompleteDelegate SaveSettingsToAll;
        public ChangesCompleteDelegate SaveEverything;

        protected Node DevNode;
        protected Node ClassNode;
        protected List<DeviceClass> ListedDevices = new List<DeviceClass>();
        protected List<ClassInfoClass> ListedClasses = new List<ClassInfoClass>();

        public RmzMappingForm()
        {
            InitializeComponent();
        }

        protected virtual void PollLiveData()
        {
        }

        protected virtual void RefreshGrid()
        {
        }

        protected string ErrorToString(byte Error)
        {
            switch (Error)
            {
                case 0: return "0 None";
                case 1: return "1 Open";
                default: return Error.ToString() + " ???";
            }
        }

        /// <summary>
        /// Shows the model number of the device at the zone in textBoxZone, or nothing when no
        /// listed device has that zone.
        /// </summary>
        protected void RefreshSelectedDeviceName()
        {
            labelSelectedDevice.Text = "";
            byte Zone;
            if (Devices == null || !byte.TryParse(textBoxZone.Text, out Zone)) return;
            DeviceClass Device = Devices.Find(D => D.DeviceInfo.Zone == Zone);
            if (Device != null) labelSelectedDevice.Text = Device.DeviceInfo.ModelNumber;
        }

        /// <summary>
        /// Focuses the browser's point whose device zone and instance are the ones in the mapping
        /// fields, so the point the slot is mapped to shows.
        /// </summary>
        protected void HighlightSelected()
        {
            RefreshSelectedDeviceName();
            foreach (Node Dev in BrowserGrid.Nodes)
            {
                foreach (Node Class in Dev.Nodes)
                {
                    foreach (Node Point in Class.Nodes)
                    {
                        MemberDataClass Member = Point.Tag as MemberDataClass;
                        if (Member != null && Member.Device.DeviceInfo.Zone.ToString() == textBoxZone.Text
                            && Member.Instance.ToString() == textBoxInstance.Text)
                        {
                            BrowserGrid.FocusedNode = Point;
                            return;
                        }
                    }
                }
            }
        }

        protected void buttonSaveMapping_Click(object sender, EventArgs e)
        {
            if (SaveMapping != null) SaveMapping(this);
        }

        protected void buttonSaveSettings_Click(object sender, EventArgs e)
        {
            if (SaveSettings != null) SaveSettings(this);
        }

        protected void buttonSaveAllSettings_Click(object sender, EventArgs e)
        {
            if (SaveSettingsToAll != null) SaveSettingsToAll(this);
        }

        protected void buttonSaveEverything_Click(object sender, EventArgs e)
        {
            if (SaveEverything != null) SaveEverything(this);
        }

        private void timerLiveData_Tick(object sender, EventArgs e)
        {
            PollLiveData();
            RefreshGrid();
        }

        private void RmzMappingForm_Shown(object sender, EventArgs e)
        {
            timerLiveData.Enabled = true;
        }

        private void RmzMappingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            timerLiveData.Enabled = false;
        }
    }
}
