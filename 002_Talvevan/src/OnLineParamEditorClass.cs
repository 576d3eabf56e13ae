/*
 * Reads and writes device parameters online through a tree-and-grid editor. The constructor loads
 * one parameter set for each product-type CSV found in the working directory. BuildTreeView turns
 * a device's matching set into a model, class and member tree, and selecting a member node queues
 * ReadSingle transactions for 48 instances through TransManagerRef. Responses come back through
 * ReadSingleResponse into a locked queue, and a 100 ms Forms timer drains that queue in
 * HandleResponses, which fills one grid row per class, member and instance. WritePending sends
 * values typed into the new-value column as WriteSingle transactions and queues a read of each
 * written parameter. Devices, Tree, GridView and TransManagerRef are not set here and must be
 * assigned before the tree or grid methods run.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using Watbus;

namespace Talvevan
{
    class OnLineParamEditorClass
    {
        /// <summary>
        /// Supplied by the caller. LoadThisTreeView compares its Count against LastDevCount and
        /// BuildTreeByDeviceType uses its first entry, so it must be non-null, and for the latter
        /// non-empty.
        /// </summary>
        public List<DeviceClass> Devices;
        public List<ParameterSetClass> ParameterSets;
        /// <summary>
        /// Reassigned by each successful CSV load in the constructor. Afterwards it refers to the
        /// last set added in the fixed file order, or stays null when no file exists.
        /// </summary>
        public ParameterSetClass ParameterSet;
        public ObjectSet ClassObjects;
        public TreeView Tree;
        public DataGridView GridView;

        /// <summary>
        /// Column layout of GridView: instance, parameter name, value read back, value to write,
        /// and enum text. HandleResponses, WritePending and DuplicateWrites use literal indices at
        /// these positions, so the grid's columns must be in this order.
        /// </summary>
        private const int COLUMN_INSTANCE = 0;
        private const int COLUMN_NAME = 1;
        private const int COLUMN_VALUE = 2;
        private const int COLUMN_NEW_VALUE = 3;
        private const int COLUMN_ENUM_VALUE = 4;

        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Device count at the last tree build. It starts at 0, so an empty device list never
        /// triggers a build.
        /// </summary>
        private int LastDevCount;
        /// <summary>
        /// Filled by ReadSingleResponse and drained by HandleResponses; both take a lock on the
        /// queue itself.
        /// </summary>
        private Queue<Transaction> TransResponseQueue;
        private System.Windows.Forms.Timer QueueTimer;

        /// <summary>
        /// Set when a member selection starts a 48-instance read, and cleared on every timer tick
        /// by HandleResponses. As a result, at most one selection per tick starts a burst of reads.
        /// </summary>
        private bool WaitingForData;

        public OnLineParamEditorClass()
        {
        
            ParameterSets = new List<ParameterSetClass>();
            ClassObjects = new ObjectSet();

            TransResponseQueue = new Queue<Transaction>();

            // A Forms timer raises Tick on the thread running the message loop, so HandleResponses
            // updates GridView there rather than inside the transaction callback.
            QueueTimer = new System.Windows.Forms.Timer();
            QueueTimer.Interval = 100;
            QueueTimer.Tick += new System.EventHandler(QueueTimer_Tick);
            QueueTimer.Enabled = true;

            WaitingForData = false;

            // Each product type loads only if its CSV is present in the current working directory,
            // and a malformed file throws out of the constructor. Classes is looked up in
            // ClassObjects by the product-type string and may be replaced later in BuildTreeView.
            if (File.Exists("Parameters_RMZ.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMZ.csv");
                ParameterSet.ProductType = "RMZ";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMF.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMF.csv");
                ParameterSet.ProductType = "RMF";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMG.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMG.csv");
                ParameterSet.ProductType = "RMG";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMC.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMC.csv");
                ParameterSet.ProductType = "RMC";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMH.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMH.csv");
                ParameterSet.ProductType = "RMH";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMU.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMU.csv");
                ParameterSet.ProductType = "RMU";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RME.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RME.csv");
                ParameterSet.ProductType = "RME";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RML.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RML.csv");
                ParameterSet.ProductType = "RML";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

            if (File.Exists("Parameters_RMB.csv"))
            {
                ParameterSet = new ParameterSetClass();
                LoadMembers(ParameterSet.Parameters, "Parameters_RMB.csv");
                ParameterSet.ProductType = "RMB";
                ParameterSet.Classes = ClassObjects.FindByName(ParameterSet.ProductType);
                ParameterSets.Add(ParameterSet);
            }

        }

        private void QueueTimer_Tick(object sender, EventArgs e)
        {
            HandleResponses();
        }

        public void GUI_Tick()
        {
        }

        public void LoadMembers(List<ParameterClass> Parameters, string FileName)
        {
            string FileString;
            List<String> FileStrings;

            // FileShare.ReadWrite lets the CSV be read while another program holds it open for
            // writing.
            FileStream FileStr = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader FileStream = new StreamReader(FileStr);

            // The first line is the header, and each field name's position in it becomes the
            // column index used for every data row. If a name is missing from the header its index
            // is -1, and indexing a row with it throws ArgumentOutOfRangeException.
            FileString = FileStream.ReadLine();
            FileStrings = FileString.Split(',').ToList();

            int Name = FileStrings.IndexOf("Name");
            int CoeIndex = FileStrings.IndexOf("CoeIndex");
            int CoeSubIndex = FileStrings.IndexOf("CoeSubIndex");
            int CoeDistance = FileStrings.IndexOf("CoeDistance");
            int Class = FileStrings.IndexOf("Class");
            int Member = FileStrings.IndexOf("Member");
            int MaxInstance = FileStrings.IndexOf("MaxInstance");
            int Instance = FileStrings.IndexOf("Instance");
            int DataType = FileStrings.IndexOf("DataType");
            int Access = FileStrings.IndexOf("Access");
            int SaveParameter = FileStrings.IndexOf("SaveParameter");

            // Replaces the list contents rather than appending, so reloading a file does not
            // duplicate entries.
            Parameters.Clear();

            while (!FileStream.EndOfStream)
            {

                FileString = FileStream.ReadLine();
                FileStrings = FileString.Split(',').ToList();

                // Skips rows whose Class field is empty or a single space. Blank or separator
                // lines are allowed, but only if they still have enough commas to reach the Class
                // column.
                if ((FileStrings[Class] != "") && (FileStrings[Class] != " "))
                {
                    // MaxInstance is read as decimal, while Class, Member, CoeDistance, CoeIndex
                    // and CoeSubIndex below are read as hex, so "1A" in the Class column becomes
                    // 26. A value outside the byte or ushort range throws OverflowException.
                    byte MIC = Convert.ToByte(FileStrings[MaxInstance], 10);

                    ParameterClass P = new ParameterClass();
                    P.Name = FileStrings[Name];
                    P.Class = Convert.ToByte(FileStrings[Class], 16);
                    P.Member = Convert.ToByte(FileStrings[Member], 16);
                    P.CoeDistance = Convert.ToUInt16(FileStrings[CoeDistance], 16);
                    P.CoeIndex =  Convert.ToUInt16(FileStrings[CoeIndex], 16);
                    P.CoeSubIndex = Convert.ToByte(FileStrings[CoeSubIndex], 16);
                    // Every loaded parameter starts at instance 1; other instances are made later
                    // by copying it and changing Instance.
                    P.Instance = 1;
                    P.MaxInstance = MIC;
                    P.Access = FileStrings[Access];
                    P.DataType = FileStrings[DataType];
                    // Convert.ToBoolean accepts only "True" or "False" in any case; anything else
                    // throws FormatException.
                    P.SaveParameter = Convert.ToBoolean(FileStrings[SaveParameter]);
                    Parameters.Add(P);
                }

            }
            FileStream.Close();
            // Sort uses ParameterClass.CompareTo, ordering by Class, then Instance, then Member.
            // All Instance values are 1 here, so this groups parameters by Class, which
            // BuildTreeView relies on to make one class node per run.
            Parameters.Sort();
        }

        public void LoadThisTreeView()
        {
            // Rebuilds only when the device count differs from the last build; changes that keep
            // the same count leave the tree as it is.
            if (Devices.Count == LastDevCount) return;
            Tree.Nodes.Clear();
            LastDevCount = Devices.Count;
            foreach (DeviceClass d in Devices)
            {
                BuildTreeView(d);
            }
        }

        /// <summary>
        /// Sends every row whose new-value cell holds text. The text is parsed into WriteValue
        /// according to the parameter's DataType, a WriteSingle is queued, the cell is cleared, and
        /// a ReadSingle is queued. Row.Tag supplies the device and Cells[0].Tag supplies the
        /// instance-specific parameter copy, both set by HandleResponses.
        /// </summary>
        public void WritePending()
        {
            DeviceClass D;
            ParameterClass P;
            foreach (DataGridViewRow Row in GridView.Rows)
            {
                if (Row.Cells[3].Value != null)
                {
                    if (Row.Cells[3].Value.ToString() != "")
                    {
                        D = (DeviceClass)Row.Tag;
                        P = (ParameterClass)Row.Cells[0].Tag;
                        // Parsing uses the current culture and throws FormatException on
                        // non-numeric text, which stops the loop at that row. UDINT and the other
                        // integer types go through double, so any fraction is truncated: "12.7"
                        // becomes 12.
                        if (P.DataType == "REAL")
                            P.WriteValue.Float = float.Parse(Row.Cells[3].Value.ToString());
                        else if (P.DataType == "UDINT")
                            P.WriteValue.UInt32 = (UInt32)double.Parse(Row.Cells[3].Value.ToString());
                        else
                            P.WriteValue.UInt16 = (UInt16)double.Parse(Row.Cells[3].Value.ToString());
                        WriteParam(D, P);
                        Row.Cells[3].Value = "";
                        // Queued after the write; its response updates this row's value column
                        // through HandleResponses.
                        ReadParam(D, P);
                    }
                }
            } 
        }

        /// <summary>
        /// Fills blank new-value cells downward with the nearest non-blank value above them. For
        /// example, rows "", "5", null, "7", "" become "", "5", "5", "7", "7", and rows before the
        /// first entry get an empty string. A following WritePending then writes every filled row.
        /// </summary>
        public void DuplicateWrites()
        {  
            string Repeat = "";
            foreach (DataGridViewRow Row in GridView.Rows)
            {
                if (Row.Cells[3].Value != null)
                {
                    if (Row.Cells[3].Value.ToString() != "")
                    {
                        Repeat = Row.Cells[3].Value.ToString();
                    }
                    else
                    {
                        Row.Cells[3].Value = Repeat;
                    }
                }
                else
                {
                    Row.Cells[3].Value = Repeat;
                }
            }

        }


        /// <summary>
        /// Builds the tree for Devices[0] once for each parameter set whose ProductType is a prefix
        /// of DeviceType. BuildTreeView itself picks the set from the device's own model number,
        /// not from DeviceType.
        /// </summary>
        public void BuildTreeByDeviceType(string DeviceType)
        {
            Tree.Nodes.Clear();
            DeviceClass Device = Devices[0];
                foreach (ParameterSetClass ps in ParameterSets)
                {
                    if (!DeviceType.StartsWith(ps.ProductType)) continue;
                    BuildTreeView(Device);
                }
         }


        /// <summary>
        /// Compares the first three characters of the model number with each ProductType and
        /// returns the first match or null; a model number beginning "RMZ" returns the RMZ set. A
        /// DeviceType shorter than three characters makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ParameterSetClass GetSetByName(string DeviceType)
        {
            foreach (ParameterSetClass ps in ParameterSets)
            {
                if (ps.ProductType == DeviceType.Substring(0, 3)) return ps;
            }
            return null;
        }


        /// <summary>
        /// Runs when a member node is selected. Nodes carrying a ParameterClass sit two levels
        /// below the model-number node, whose Tag is the DeviceClass, which is why the device is
        /// taken from Parent.Parent.
        /// </summary>
        private void SelectionMovedHandler(object sender, TreeViewEventArgs e)
        {
            if ((e.Action == TreeViewAction.Expand) || (e.Action == TreeViewAction.Collapse)) { return; }
            if (e.Node.Text == "") return;
            if (e.Node.Tag == null) return;
            if(e.Node.Tag.GetType() != typeof(ParameterClass)) return;
            // Ignores the selection while a previous read burst has not yet been followed by a
            // timer tick.
            if (WaitingForData == true) return;

            ParameterClass theParam = (ParameterClass)e.Node.Tag;
            TreeNode Node = e.Node.Parent.Parent;
            DeviceClass Device = (DeviceClass)Node.Tag;

            WaitingForData = true;

            // Clears the grid before queueing reads; HandleResponses re-creates the rows as
            // responses arrive.
            GridView.Rows.Clear();
            ReadParamAllInstances(Device, theParam);

        }




        /// <summary>
        /// Queues a ReadSingle for instances 1 to 48, a fixed bound rather than MaxInstance. Each
        /// instance gets its own shallow copy with a distinct Instance, so HandleResponses can tell
        /// the responses apart and give each one its own row.
        /// </summary>
        private void ReadParamAllInstances(DeviceClass Dev, ParameterClass Param)
        {

            for (byte Instance = 1; Instance <= 48; Instance++)
            {
                ParameterClass ParamtoRead = new ParameterClass();
                ParamtoRead = Param.ShallowCopy();
                ParamtoRead.Instance = Instance;
                ReadParam(Dev, ParamtoRead);
            }

        }

        /// <summary>
        /// Builds a ReadSingle transaction carrying every address the device has: its first
        /// connection when it has any, and its EtherCAT fixed address when EtherCATDevice is set. A
        /// null device queues nothing.
        /// </summary>
        private void ReadParam(DeviceClass Dev, ParameterClass Param)
        {
            Transaction NewTrans = new Transaction();
            if (Dev == null) return; 
            NewTrans.WatbusDevice = Dev.WatbusDevice;
            if (Dev.WatbusConnections.Count > 0)
                NewTrans.Connection = Dev.WatbusConnections[0];
            NewTrans.EcatDevice = Dev.EtherCATDevice;
            if (NewTrans.EcatDevice != null)
                NewTrans.EcatAddress = Dev.EtherCATDevice.FixedAddress;
            NewTrans.Address = Dev.DeviceInfo.Zone;
            NewTrans.Param = Param;
            NewTrans.Device = Dev;
            NewTrans.Command = "ReadSingle";
            NewTrans.Instance = Param.Instance;
            NewTrans.Class = Param.Class;
            NewTrans.Member = Param.Member;
            // Each instance occupies a block of 16 CoE indices. CoeIndex 0x2000 at instance 3
            // becomes 0x2000 + 2 * 16 = 0x2020, while instance 1 uses CoeIndex unchanged.
            NewTrans.CoeIndex = (ushort)(Param.CoeIndex + (Param.Instance - 1) * 16);
            NewTrans.CoeSubIndex = Param.CoeSubIndex;
            NewTrans.ReadCallback = new Callback(this.ReadSingleResponse);
            TransManagerRef.QueueRequest(NewTrans);
        }


        /// <summary>
        /// Only enqueues under the lock; the grid is updated later on the timer tick.
        /// </summary>
        private void ReadSingleResponse(Transaction Trans)
        {
            lock (TransResponseQueue)
            {
                TransResponseQueue.Enqueue(Trans);
            }
        }


        /// <summary>
        /// Drains the response queue into GridView. For each transaction it finds the row whose
        /// parameter matches on Class, Member and Instance, or adds a new row, and then writes the
        /// instance, the name and the formatted value.
        /// </summary>
        private void HandleResponses()
        {
            Transaction Trans;
            int Found = -1;
            int i;
            // The count is taken once, so responses enqueued during this pass wait for the next
            // tick. WaitingForData is cleared on every tick, whether or not responses are waiting.
            int Actual = TransResponseQueue.Count;
            WaitingForData = false;
            if (Actual == 0) return;

            lock (TransResponseQueue)
            {

                for (i = 0; i < Actual; i++)
                {
                    Trans = TransResponseQueue.Dequeue();

                    Found = -1;
                    // Each row's Cells[0].Tag is cast to ParameterClass, so the grid must contain
                    // only rows set up by this method.
                    for (int x = 0; x < GridView.Rows.Count; x++)
                    {
                        
                            ParameterClass Param = (ParameterClass)GridView.Rows[x].Cells[0].Tag;

                            if ((Param.Class == Trans.Param.Class) &&
                            (Param.Member == Trans.Param.Member) &&
                            (Param.Instance == Trans.Param.Instance))
                        {
                            Found = x;
                            break;
                        }
                    }


                    if (Found < 0)
                    {
                        Found = GridView.Rows.Add();
                    }

                    GridView.Rows[Found].Tag = Trans.Device;
                    GridView.Rows[Found].Cells[0].Tag = Trans.Param;
                    GridView.Rows[Found].Cells[0].Value = Trans.Instance;
                    GridView.Rows[Found].Cells[1].Value = Trans.Param.Name;
                    GridView.Rows[Found].Cells[3].ToolTipText = "Enter new values in this column";

                    // A response with no points leaves the value column as it was, although the
                    // row still gets its instance and name.
                    if (Trans.PointsList.Count > 0)
                    {
                        // Data types not listed here also leave the value column unchanged.
                        switch (Trans.Param.DataType)
                        {


                            case ("REAL"):
                                // Floats are shown with three decimals, so 12.3456 becomes
                                // "12.346".
                                GridView.Rows[Found].Cells[2].Value = Trans.PointsList[0].FloatValue.ToString("F3");
                                break;

                            case ("USINT"):
                                GridView.Rows[Found].Cells[2].Value = Trans.PointsList[0].ByteValue;
                                break;

                            case ("UINT"):
                                GridView.Rows[Found].Cells[2].Value = Trans.PointsList[0].UInt16Value;
                                break;

                            case ("UDINT"):
                                GridView.Rows[Found].Cells[2].Value = Trans.PointsList[0].UInt32Value;
                                break;

                            case ("BOOL"):
                                GridView.Rows[Found].Cells[2].Value = Trans.PointsList[0].ByteValue;
                                break;

                            case ("STRING"):                            
                                GridView.Rows[Found].Cells[2].Value = Trans.PointsList[0].StringValue;
                                break;

                            // Shows the raw number in the value column and its text from the
                            // device's enum table in column 4. Both cells get a tooltip listing
                            // every entry as a "Text Value" line.
                            case ("ENUM"):
                                GridView.Rows[Found].Cells[2].Value = Trans.PointsList[0].UInt16Value;
                                GridView.Rows[Found].Cells[4].Value = Trans.Device.Enums.Lookup(Trans.Class, Trans.Member, Trans.PointsList[0].UInt16Value);
                                GridView.Rows[Found].Cells[4].ToolTipText = "";
                                List<EnumEntry> L = Trans.Device.Enums.GetList(Trans.Class, Trans.Member);
                                foreach (EnumEntry EE in L)
                                {
                                    GridView.Rows[Found].Cells[4].ToolTipText += EE.Text + " " + EE.Value + "\r\n";
                                }
                                GridView.Rows[Found].Cells[2].ToolTipText = GridView.Rows[Found].Cells[4].ToolTipText;
                                break;

                        }


                    }
                }
            }

        }

        /// <summary>
        /// Builds a WriteSingle transaction with the same addressing and instance-based CoE index
        /// as ReadParam. Here the connection is taken only when WatbusDevice is set, and
        /// PriorityWrite is set to 1.
        /// </summary>
        private void WriteParam(DeviceClass Dev, ParameterClass Param)
        {
            Transaction NewTrans = new Transaction();
            if (Dev == null) return;
            NewTrans.Address = Dev.DeviceInfo.Zone;
            NewTrans.EcatDevice = Dev.EtherCATDevice;
            if (NewTrans.EcatDevice != null)
                NewTrans.EcatAddress = Dev.EtherCATDevice.FixedAddress;
            NewTrans.WatbusDevice = Dev.WatbusDevice;
            if (NewTrans.WatbusDevice != null)
                NewTrans.Connection = Dev.WatbusConnections[0];
            NewTrans.Param = Param;
            NewTrans.Command = "WriteSingle";

            // Maps the CSV data type to the transaction's type and value field: REAL sends a float
            // and UDINT a 32-bit value. USINT and BOOL send the low byte of WriteValue.UInt16, so
            // 300 becomes 44. ENUM, UINT and any unlisted type send the 16-bit value.
            switch (Param.DataType)
            {
                case ("REAL"):
                    NewTrans.DataType = "Float";
                    NewTrans.FloatValue = Param.WriteValue.Float;
                    break;

                case ("ENUM"):
                    NewTrans.DataType = "WideEnum";
                    NewTrans.UWordValue = Param.WriteValue.UInt16;
                    break;

                case ("USINT"):
                    NewTrans.DataType = "UByte";
                    NewTrans.ByteValue = (byte)Param.WriteValue.UInt16;
                    break;

                case ("UINT"):
                    NewTrans.DataType = "UWord";
                    NewTrans.UWordValue = Param.WriteValue.UInt16;
                    break;

                case ("UDINT"):
                    NewTrans.DataType = "ULong";
                    NewTrans.ULongValue = Param.WriteValue.UInt32;
                    break;

                case ("BOOL"):
                    NewTrans.DataType = "UByte";
                    NewTrans.ByteValue = (byte)Param.WriteValue.UInt16;
                    break;

                default:
                    NewTrans.DataType = "UWord";
                    NewTrans.UWordValue = Param.WriteValue.UInt16;
                    break;
            } 

            NewTrans.Instance = Param.Instance;
            NewTrans.Class = Param.Class;
            NewTrans.Member = Param.Member;
            NewTrans.CoeIndex = (ushort)(Param.CoeIndex + (Param.Instance - 1) * 16);
            NewTrans.CoeSubIndex = Param.CoeSubIndex;
            NewTrans.ReadCallback = new Callback(this.WriteSingleResponse);
            NewTrans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(NewTrans);

        }


        /// <summary>
        /// Write completions are not handled here; the refreshed value arrives through the read
        /// that WritePending queues after each write.
        /// </summary>
        private void WriteSingleResponse(Transaction Trans)
       {

        }

        /// <summary>
        /// Adds one model-number node for the device with the device as its Tag, a class node for
        /// each run of equal Class values, and under it a member node with the parameter as its
        /// Tag. Devices with no model number, no matching parameter set, or an RMB model number get
        /// no nodes.
        /// </summary>
        private void BuildTreeView(DeviceClass Device)
        {       
            Tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SelectionMovedHandler);
            
            if (Device.DeviceInfo.ModelNumber == null) return;


            TreeNode ModelNumberNode;
            TreeNode ClassNode;
            TreeNode MemberNode;
            byte LastClassNumber;


            ParameterSetClass TheSet;
            TheSet = GetSetByName(Device.DeviceInfo.ModelNumber);
            if (TheSet == null) return;

            if (Device.DeviceInfo.ModelNumber.Substring(0, 3) == "RMB") return;

            LastClassNumber = 0;
            ClassNode = null;

            

            // When the lookup made at CSV load found no classes, falls back to the last
            // ObjectsContainer whose DeviceType equals the product type.
            if(TheSet.Classes.Items.Count == 0)
            {
                foreach (ObjectsContainer oc in ClassObjects.Objects)
                {
                    if (oc.DeviceType == TheSet.ProductType)
                        TheSet.Classes = oc;
                }
            }


            ModelNumberNode = new TreeNode();
            ModelNumberNode.Text = Device.DeviceInfo.ModelNumber;
            ModelNumberNode.Tag = Device;
            Tree.Nodes.Add(ModelNumberNode);

            foreach(ParameterClass  Param in TheSet.Parameters)
            {
                // ClassNode == null forces a node for the first parameter even when its Class is
                // 0, which is the starting LastClassNumber. A new node starts whenever Class
                // changes, so the set must be sorted by Class or one class is split across several
                // nodes.
                if (ClassNode == null || Param.Class != LastClassNumber)
                {
                    ClassNode = new TreeNode();
                    // The label comes from the first parameter of the class. When that CoE index
                    // is nonzero or the device is EtherCAT, it shows the index in hex. Otherwise,
                    // for a Watbus device, it shows the class number in decimal and hex, so class
                    // 26 reads "26 (0x1A)". If none of these applies, the node has no text.
                    if (Param.CoeIndex > 0)
                        ClassNode.Text = "0x" + Param.CoeIndex.ToString("X4") + "   " + TheSet.Classes.FindClassNameByClassNumber(Param.Class);
                    else if (Device.EtherCATDevice != null)
                        ClassNode.Text = "0x" + Param.CoeIndex.ToString("X4") + "   " + TheSet.Classes.FindClassNameByClassNumber(Param.Class);
                    else if (Device.WatbusDevice != null)
                        ClassNode.Text = Param.Class.ToString() + " (0x" + Param.Class.ToString("X2") + ")   " + TheSet.Classes.FindClassNameByClassNumber(Param.Class);
                    ModelNumberNode.Nodes.Add(ClassNode);
                    LastClassNumber = Param.Class;

                }
                MemberNode = new TreeNode();
                MemberNode.Tag = Param;
                // When both device kinds are set, the Watbus label overwrites the EtherCAT one.
                // With neither, the text stays empty, and SelectionMovedHandler ignores nodes with
                // empty text.
                if(Device.EtherCATDevice != null) MemberNode.Text = Param.Name + "     0x" + Param.CoeSubIndex.ToString("X2");
                if (Device.WatbusDevice != null) MemberNode.Text = Param.Name + "     " + Param.Member.ToString();
                ClassNode.Nodes.Add(MemberNode);
            }
        }

    }
}
