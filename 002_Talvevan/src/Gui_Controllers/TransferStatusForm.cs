using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Talvevan.Gui_Controllers
{
    /// <summary>
    /// Shows the class instances of a whole-device read or write and how many of them have been
    /// transferred. UpdateProgress and Done are called from the transaction thread, so they only
    /// record what happened; timer1 applies it to the controls on the UI thread.
    /// </summary>
    public partial class TransferStatusForm : Form
    {
        private WatbusDictionaryClass WatbusDictionary;

        private string _Mode = "";
        private string Caption = "";

        // UI thread only. The key is ClassId * 256 + Instance.
        private Dictionary<int, ListViewItem> ItemsByKey = new Dictionary<int, ListViewItem>();
        private HashSet<int> ShownCompleted = new HashSet<int>();

        // Shared with the transaction thread, guarded by SyncLock.
        private readonly object SyncLock = new object();
        private HashSet<int> PendingCompleted = new HashSet<int>();
        private bool DoneRequested;
        private int CloseTicks;

        private bool Finished;

        public TransferStatusForm(WatbusDictionaryClass Dictionary)
        {
            InitializeComponent();
            WatbusDictionary = Dictionary;
            ShowStatus();
        }

        /// <summary>
        /// "Read" or "Write"; only shown in the status line.
        /// </summary>
        public string Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                ShowStatus();
            }
        }

        public void SetCaption(string NewCaption)
        {
            Caption = NewCaption;
            labelCaption.Text = Caption;
            Text = "Transfer Status - " + Caption;
        }

        /// <summary>
        /// Lists every class instance of the device, which is what ReadEverything reads.
        /// </summary>
        public void SetupPerDevice(DeviceClass Device)
        {
            SetCaption(Device.DeviceInfo.ModelNumber);
            ClearList();

            if (Device.ClassesInfo == null) return;

            foreach (ClassInfoClass C in Device.ClassesInfo)
            {
                foreach (ClassDataClass CD in C.ClassData)
                {
                    AddSingleClassInstance(CD.ClassId, CD.Instance);
                }
            }
        }

        public void ClearList()
        {
            lock (SyncLock)
            {
                PendingCompleted.Clear();
            }
            ItemsByKey.Clear();
            ShownCompleted.Clear();
            listViewItems.Items.Clear();
            ShowStatus();
        }

        public void AddSingleClassInstance(byte ClassId, byte Instance)
        {
            int Key = ClassId * 256 + Instance;

            // An instance listed twice would never reach the full count, so it is listed once.
            if (ItemsByKey.ContainsKey(Key)) return;

            string ClassName = "";
            if (WatbusDictionary != null) ClassName = WatbusDictionary.GetClassName(ClassId);

            ListViewItem Item = new ListViewItem(ClassId.ToString());
            Item.SubItems.Add(ClassName);
            Item.SubItems.Add(Instance.ToString());
            Item.SubItems.Add("");
            listViewItems.Items.Add(Item);
            ItemsByKey.Add(Key, Item);
            ShowStatus();
        }

        /// <summary>
        /// Marks one class instance as transferred. Callers report every point or attribute, so
        /// the same instance usually arrives many times; it counts once. Instances not in the
        /// list are ignored. Safe to call from any thread.
        /// </summary>
        public void UpdateProgress(byte ClassId, byte Instance)
        {
            lock (SyncLock)
            {
                PendingCompleted.Add(ClassId * 256 + Instance);
            }
        }

        /// <summary>
        /// Ends the transfer: the bar is filled, Close is enabled and the form closes itself
        /// CloseDelayTicks ticks of timer1 later (100 ms each, so 30 is 3 s). Safe to call from
        /// any thread.
        /// </summary>
        public void Done(int CloseDelayTicks)
        {
            lock (SyncLock)
            {
                DoneRequested = true;
                CloseTicks = CloseDelayTicks;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            List<int> Completed;
            bool DoneNow;

            lock (SyncLock)
            {
                Completed = new List<int>(PendingCompleted);
                PendingCompleted.Clear();
                DoneNow = DoneRequested;
            }

            foreach (int Key in Completed)
            {
                ListViewItem Item;
                if (!ItemsByKey.TryGetValue(Key, out Item)) continue;
                if (!ShownCompleted.Add(Key)) continue;

                Item.SubItems[3].Text = "Done";
                Item.EnsureVisible();
            }

            if (Completed.Count > 0) ShowStatus();

            if (!DoneNow) return;

            if (!Finished)
            {
                Finished = true;
                buttonClose.Enabled = true;
                ShowStatus();
                return;
            }

            int TicksLeft;
            lock (SyncLock)
            {
                TicksLeft = --CloseTicks;
            }
            if (TicksLeft <= 0)
            {
                timer1.Enabled = false;
                Close();
            }
        }

        private void ShowStatus()
        {
            int Total = ItemsByKey.Count;
            int Count = ShownCompleted.Count;

            progressBar1.Maximum = Math.Max(Total, 1);
            progressBar1.Value = Finished ? progressBar1.Maximum : Math.Min(Count, progressBar1.Maximum);

            if (Finished)
                labelStatus.Text = _Mode + " complete: " + Count.ToString() + " of " + Total.ToString() + " class instances";
            else
                labelStatus.Text = _Mode + ": " + Count.ToString() + " of " + Total.ToString() + " class instances";
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
