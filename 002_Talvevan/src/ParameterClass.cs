/*
 * Holds one device parameter's addressing, type and values, and manages tabs whose grids list a
 * parameter set. ParameterClass orders parameters by Class, Instance and Member for List.Sort and
 * can be shallow-copied to address other instances. ParameterTabsClass finds a tab by its text,
 * fills its grid with one row per parameter, links each row back through Tag and MyGridRows, and
 * later refreshes those rows from the same objects. MyTabs and Devices must be assigned before
 * Initialize or any lookup runs.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Watbus;
using System.Windows.Forms.DataVisualization.Charting;



namespace Talvevan
{
    public class ParameterClass : IComparable
    {

        public string Name;
        public string DataType;
        public string Units;
        public string Access;
        public byte Class;
        public byte Member;

        public byte Instance;
        public byte MaxInstance;
        public ushort CoeIndex;
        public ushort CoeDistance;
        public byte CoeSubIndex;
        public ushort ModbusRegister;
        public ushort ArrayOffset;
        public bool SaveParameter;
        public bool DataLog;
        public bool SupportedByModelNumber;
        public bool PartOfConfigSave;
        public byte Zone;
        public float Precision;
        public byte Address;
        public ushort EtherCatAddress;
        public ObjectClass Object;
        public ComplexValue Value;
        public ComplexValue WriteValue;
        public bool WritePending;
        public string Written;
        public string Verified;

        public ComplexValue ReferenceValue;

        public List<Series> MyChartSeries;
        public List<DataGridViewRow> MyGridRows;

        public ParameterClass()
        {
            MyChartSeries = new List<Series>();
            MyGridRows = new List<DataGridViewRow>();
            // These defaults stand until a loader sets the fields; LoadMembers overwrites DataType
            // and Access from the CSV.
            Precision = 0.1f;
            DataType = "Float";
            Access = "R";
            DataLog = true;
            Address = 1;
            Value = new ComplexValue();
            WriteValue = new ComplexValue();
            WritePending = false;
            Written = "";
            Verified = "";
            ReferenceValue = new ComplexValue();
        }

        /// <summary>
        /// Sorts ascending by Class, then Instance, then Member, so (Class 2, Instance 1, Member 5)
        /// comes before (Class 2, Instance 3, Member 1). A null or non-ParameterClass argument
        /// leaves a null and throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            ParameterClass a = obj as ParameterClass;
            if (a.Class < this.Class) return 1;            
            if (a.Class > this.Class) return -1;
            if (a.Instance > this.Instance) return -1;
            if (a.Instance < this.Instance) return 1;
            if (a.Member > this.Member) return -1;
            if (a.Member < this.Member) return 1;
            
            return 0;
        }

        /// <summary>
        /// MemberwiseClone copies reference fields by reference. The copy therefore shares Value,
        /// WriteValue, ReferenceValue, Object, MyChartSeries and MyGridRows with the original, and
        /// only value fields such as Instance are independent.
        /// </summary>
        public ParameterClass ShallowCopy()
        {
            return (ParameterClass)this.MemberwiseClone();
        }
    }

    public class ParameterTabsClass
    {
        public TabControl MyTabs;

        public List<DeviceClass> Devices;

        public ParameterTabsClass()
        {
        }

        /// <summary>
        /// Clears every tab and starts over with a single placeholder device and tab, both named
        /// "New", and appends that device to Devices.
        /// </summary>
        public void Initialize()
        {
            MyTabs.TabPages.Clear();
            DeviceClass New = new DeviceClass();
            New.DeviceInfo.Name = "New";
            Devices.Add(New);
            ParameterTabControlClass NewTab = new ParameterTabControlClass();
            NewTab.MyDevice = New;
            NewTab.AllowDrop = true;
            NewTab.Text = "New";
            NewTab.ModelNumberDecoder.ModelNumber = "New";
            MyTabs.TabPages.Add(NewTab);

        }

        /// <summary>
        /// The tab's text also serves as its decoder's model number, and FindTabByName later finds
        /// the tab by this same text.
        /// </summary>
        public ParameterTabControlClass AddTab(string Name)
        {
            ParameterTabControlClass NewTab = new ParameterTabControlClass();
            
            NewTab.AllowDrop = true;
            NewTab.Text = Name;
            NewTab.ModelNumberDecoder.ModelNumber = Name;
            NewTab.RefreshFilterSettings();
            NewTab.FilterRequested = false;
            MyTabs.TabPages.Add(NewTab);
            return NewTab;
        }

        /// <summary>
        /// A tab is ready once its grid's Tag holds a DeviceClass; an unknown name returns false.
        /// </summary>
        public bool ReadyToBuild(string TabName)
        {
            DataGridView Grid = FindGridByTabName(TabName);
            if (Grid == null) return false;
            if (Grid.Tag is DeviceClass) return true;
            return false;
        }

        /// <summary>
        /// Lays out columns 0 to 11 as name, value, enum text, instance, access, class, member, CoE
        /// index, CoE sub-index, save flag, written and verified. Each row's Tag and the
        /// parameter's MyGridRows link row and parameter in both directions, and MyGridRows gains a
        /// row on every build. Tab.MyParameterSet must be set.
        /// </summary>
        public void BuildPage(string TabName)
        {
            DataGridView Grid = FindGridByTabName(TabName);
            ParameterTabControlClass Tab = FindTabByName(TabName);

            if (Grid == null) return;
            Grid.Rows.Clear();
            Tab.labelFileName.Text = Tab.MyParameterSet.LoadedFileName;
            foreach (ParameterClass p in Tab.MyParameterSet.Parameters)
            {
                int row = Grid.Rows.Add();
                Grid.Rows[row].Tag = p;
                p.MyGridRows.Add(Grid.Rows[row]);
                Grid.Rows[row].Cells[0].Value = p.Name;
                Grid.Rows[row].Cells[1].Value = p.Value.String;
                Grid.Rows[row].Cells[2].Value = p.Value.EnumString;
                Grid.Rows[row].Cells[3].Value = p.Instance;
                Grid.Rows[row].Cells[4].Value = p.Access;
                Grid.Rows[row].Cells[5].Value = p.Class;
                Grid.Rows[row].Cells[6].Value = p.Member;
                Grid.Rows[row].Cells[7].Value = "0x" + p.CoeIndex.ToString("X4");
                Grid.Rows[row].Cells[8].Value = "0x" + p.CoeSubIndex.ToString("X2");
                Grid.Rows[row].Cells[9].Value = p.SaveParameter.ToString();
                Grid.Rows[row].Cells[10].Value = p.Written;
                Grid.Rows[row].Cells[11].Value = p.Verified;
            }
        }

        /// <summary>
        /// Rewrites the same columns as BuildPage from each row's parameter, skipping rows whose
        /// Tag is not a ParameterClass; no rows are added or removed.
        /// </summary>
        public void RefreshTab(string TabName)
        {
            DataGridView Grid = FindGridByTabName(TabName);
            if (Grid == null) return;
            
            foreach (DataGridViewRow r in Grid.Rows)
            {
                if (r.Tag is ParameterClass)
                {
                    ParameterClass p = (ParameterClass)r.Tag;
                    r.Cells[0].Value = p.Name;
                    r.Cells[1].Value = p.Value.String;
                    r.Cells[2].Value = p.Value.EnumString;
                    r.Cells[3].Value = p.Instance;
                    r.Cells[4].Value = p.Access;
                    r.Cells[5].Value = p.Class;
                    r.Cells[6].Value = p.Member;
                    r.Cells[7].Value = "0x" + p.CoeIndex.ToString("X4");
                    r.Cells[8].Value = "0x" + p.CoeSubIndex.ToString("X2");
                    r.Cells[9].Value = p.SaveParameter.ToString();
                    r.Cells[10].Value = p.Written;
                    r.Cells[11].Value = p.Verified;
                }
            }
        }


        /// <summary>
        /// Returns the first tab whose text equals the name, or null. The foreach casts every page,
        /// so MyTabs must hold only ParameterTabControlClass pages.
        /// </summary>
        public ParameterTabControlClass FindTabByName(string TabName)
        {
            foreach (ParameterTabControlClass  t in MyTabs.TabPages)
            {
                if (t.Text == TabName)
                {
                    return t;
                }
            }
            return null;
        }

        public DataGridView FindGridByTabName(string TabName)
        {
            ParameterTabControlClass t = FindTabByName(TabName);
            if (t == null) return null;
            DataGridView g = (DataGridView)t.Grid;
            return g;
        }
    }
}
