using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Talvevan
{
    /// <summary>
    /// One calibration point: a temperature and its matching decay time.
    /// </summary>
    class CalEntry
    {
        public float Temperature;
        public float DecayTime;
    }
    class CalTable
    {   
        public List<CalEntry> Entries;
        public CalTable()
        {
            Entries = new List<CalEntry>();
        }
    }
    /// <summary>
    /// Drives the calibration view. Every 50 ms tick charts the selected channel, requests class
    /// 210 for one of four channels in turn, and refreshes the offset grid; calibration tables use
    /// class 211.
    /// </summary>
    class ProbeCalibrator
    {
        private const int NAME_COLUMN = 0;
        private const int TEMPERATURE_COLUMN = 1;
        private const int TIME_COLUMN = 2;

        public TransactionManagerClass TransManagerRef;

        public DeviceClass MyDevice;

        public DataGridView MyOffsetGrid;
        public System.Windows.Forms.DataVisualization.Charting.Chart DecayTimeChart;
        public System.Windows.Forms.DataVisualization.Charting.Chart ProbeReadingChart;
        public ComboBox comboOpticChannel;
        public TextBox AveTextBox;
        public TextBox CurrentValueTextBox;

        

        public bool Enabled;

        /// <summary>
        /// Counts successful cal-table replies since the last grid refresh. The tick rebuilds the
        /// grids once this reaches 3.
        /// </summary>
        private int RefreshGrid;
        private float CurrentPoint;
        /// <summary>
        /// Grows by one sample per tick until RestartAverage clears it, so DecayAverage is the mean
        /// since the last restart, not a moving window.
        /// </summary>
        public List<float> AveArray;
        public float DecayAverage;
        public float[] LatestDecayTime;
        /// <summary>
        /// These three hold the last value read for each of four channels, at index instance minus
        /// one.
        /// </summary>
        public float[] CurrentTemperature;
        public float[] FactoryOffset;
        public float[] UserOffset;

        private Timer RefreshTimer;

        public List<DataGridView> MyCalTableGrids;
        public List<CalTable> MyCalTables;

        // includes a channel counter that starts at 1 and iterates to number of probe channels
        private byte ProbeCounter;

        public ProbeCalibrator() //constructor
        {
            Enabled = true;
            AveArray = new List<float>();
            CurrentPoint = 0;

            ProbeCounter = 1;
            
           // A Windows Forms timer, so ticks run on the UI thread and may update grids and charts
           // directly.
           RefreshTimer = new Timer();
            RefreshTimer.Interval = 50;
            RefreshTimer.Enabled = false;
            RefreshTimer.Tick += new EventHandler(RefreshTimer_Tick);
            
            CurrentTemperature = new float[4];
            LatestDecayTime = new float[4];
            FactoryOffset = new float[4];
            UserOffset = new float[4];

            MyCalTables = new List<CalTable>();
            MyCalTableGrids = new List<DataGridView>();
        }

        //This is the refresh timer tick every 50 ms
        private void RefreshTimer_Tick(Object sender, EventArgs e)
        {
            
            Transaction CurTrans = new Transaction();
            // Parsing happens outside the try, so non-numeric combo text throws out of the tick.
            // Channel numbers outside 1 to 4 fail inside the try and skip only the charting.
            byte ChannelIndex = Byte.Parse(comboOpticChannel.Text.ToString());
                       
            if (MyDevice == null) return;
            
            
            try  //use the try in case of non updated data before it gets it
            {
                // A sample is added on every tick even when no new reply has arrived, so the
                // average is weighted by tick count, not by device readings.
                AveArray.Add(LatestDecayTime[ChannelIndex - 1]);
                DecayAverage = AveArray.Average();
                // The first three samples only feed the average; plotting starts with the fourth.
                if (AveArray.Count > 3)
                {
                    DecayTimeChart.Series[0].Points.AddXY(CurrentPoint, LatestDecayTime[ChannelIndex - 1]); // add to point to actual decay chart
                    DecayTimeChart.Series[1].Points.AddXY(CurrentPoint, DecayAverage); // add to point to average chart
                    ProbeReadingChart.Series[0].Points.AddXY(CurrentPoint, CurrentTemperature[ChannelIndex - 1]); // add point to temperature chart
                    
                    CurrentPoint++;

                    float AveValue = AveArray.Average();
                    float MaxValue = AveArray.Max();
                    float MinValue = AveArray.Min();

                    // auto scale on y-axis
                    if ((DecayTimeChart.ChartAreas[0].AxisY.Maximum - MaxValue) < 2.0f)       //test if the gain between AveValue and AverayMax of the Y-Axis is < 2.0 then round to the next Y-Axis representing a jump of 1.0
                        DecayTimeChart.ChartAreas[0].AxisY.Maximum = (int)(MaxValue + 2.00f); //in this case add 2.0 then round downward - a visual gain in picture
                    // Max and Min cover every sample since the last restart, not just the plotted
                    // ones. With Max at 40.3 and an axis top of 50, the 9.7 gap resets the top to
                    // (int)43.3 = 43.
                    if ((DecayTimeChart.ChartAreas[0].AxisY.Maximum - MaxValue) > 5.00f)      //test for a loss in gain is the gain between AveValue and MaxValue is > 5.0 then round to the next Y-Axis representing a jump of 1.0
                        DecayTimeChart.ChartAreas[0].AxisY.Maximum = (int)(MaxValue + 3.00f); //in this case add 3.0 then round downward - a visual lost in picture

                    // The (int) cast truncates toward zero. A Min of 12.6 gives a bottom of
                    // (int)10.6 = 10, but a Min of -0.5 gives (int)-2.5 = -2.
                    if ((MinValue - DecayTimeChart.ChartAreas[0].AxisY.Minimum) < 2.00f)      //test if the gain between AveValue and MinValue of the Y-Axis is < 2.0 then round to the next Y-Axis representing a jump of 1.0
                        DecayTimeChart.ChartAreas[0].AxisY.Minimum = (int)(MinValue - 2.00f); //in this case subtract 2.0 then round downward - a visual gain in picture
                    if ((MinValue - DecayTimeChart.ChartAreas[0].AxisY.Minimum) > 5.00f)      //test for a loss in gain is the gain between AveValue and MinValue is > 5.0 then round to the next Y-Axis representing a jump of 1.0
                        DecayTimeChart.ChartAreas[0].AxisY.Minimum = (int)(MinValue - 3.00f); //in this case subtract 3.0 then round downward - a visual lost in picture
                    
                    //now for the temperature chart axis
                    if ((CurrentTemperature[ChannelIndex - 1] > ProbeReadingChart.ChartAreas[0].AxisY.Maximum - 1.0f)) //if the reading we are reading on this channel is within <1.0 of the max y axis value then round down to nearest 1.0
                        ProbeReadingChart.ChartAreas[0].AxisY.Maximum = ((int)CurrentTemperature[ChannelIndex - 1] + 1);
                    // The temperature axis only widens, in whole degrees, until RestartAverage
                    // resets it. A reading of 25.4 against a minimum of 25 sets the minimum to 24.
                    if ((CurrentTemperature[ChannelIndex - 1] < ProbeReadingChart.ChartAreas[0].AxisY.Minimum + 1.0f))
                        ProbeReadingChart.ChartAreas[0].AxisY.Minimum = ((int)CurrentTemperature[ChannelIndex - 1] - 1);
                    
                    if (AveTextBox != null) AveTextBox.Text = DecayAverage.ToString();
                    if (CurrentValueTextBox != null) CurrentValueTextBox.Text = LatestDecayTime[ChannelIndex - 1].ToString();
                }
            }
            catch
            {
            }
            // One channel is requested per tick, cycling through 1 to 4, so each channel refreshes
            // every fourth tick, about every 200 ms. The charted channel does not depend on this
            // counter.
            byte CurInst = ProbeCounter;
            CurTrans.Command = "ReadClass";
            CurTrans.Address = 16; // This will point to the proper output.  VB interface works this way, but on PC might be different
            CurTrans.Instance = CurInst;
            CurTrans.Class = 210; // Optic class
            CurTrans.ReadCallback = new Callback(ReadOpticResponse);
            CurTrans.EcatDevice = MyDevice.EtherCATDevice;
            if (CurTrans.EcatDevice != null) CurTrans.EcatAddress = MyDevice.EtherCATDevice.FixedAddress;
            // QueueRequest uses Watbus whenever WatbusDevice is set, so the EtherCAT fields matter
            // only when it is null.
            CurTrans.WatbusDevice = MyDevice.WatbusDevice;
            CurTrans.Connection = MyDevice.MyWatbusConnection;
            TransManagerRef.QueueRequest(CurTrans);
            
            ProbeCounter++;
            if (ProbeCounter > 4)  // Set to how many Output instances you want to scan
                ProbeCounter = 1; // this is to reset the probe counter after 4 iterations


            // Refresh the static parameters.
            RefreshStaticParameters();

            // Refresh cal tables if needed.
            if (RefreshGrid >= 3)
            {
                // 3 matches the three instances that ReadCalTables requests.
                RefreshGrid = 0;
                RefreshCalTableGrids();
            }
        }
        

        /// <summary>
        /// Runs on the transaction manager thread, so it only stores values and leaves chart and
        /// grid updates to the timer.
        /// </summary>
        private void ReadOpticResponse(Transaction Trans)
        {
            if (Trans.PointsList.Count < 1) return;
            foreach (CmiPoint Point in Trans.PointsList)
            {
                // Member 1 is the temperature, 5 the user offset, 6 the decay time and 7 the
                // factory offset; other members are ignored.
                switch(Point.Member)
                {
                    case 6:
                        LatestDecayTime[Trans.Instance - 1] = Point.FloatValue;
                        break;
                    case 1:
                        // An Instance outside 1 to 4 throws here.
                        CurrentTemperature[Trans.Instance - 1] = Point.FloatValue;
                        break;
                    case 7:
                        FactoryOffset[Trans.Instance - 1] = Point.FloatValue;
                        break;
                    case 5:
                        UserOffset[Trans.Instance - 1] = Point.FloatValue;
                        break;
                }
            
            }
        }

        /// <summary>
        /// Rebuilds all eight rows on each call, so the grid always shows the last values read, and
        /// anything typed into it is replaced on the next tick.
        /// </summary>
        public void RefreshStaticParameters()
        {
            
            if (MyOffsetGrid == null) return;

            // Clear out the rows.

                // Add the rows
                MyOffsetGrid.Rows.Clear();
                MyOffsetGrid.Rows.Add(4);
                MyOffsetGrid.Rows[0].Cells[0].Value = "Factory Offset 1";
                MyOffsetGrid.Rows[0].Cells[1].Value = FactoryOffset[0].ToString();

                MyOffsetGrid.Rows[1].Cells[0].Value = "Factory Offset 2";
                MyOffsetGrid.Rows[1].Cells[1].Value = FactoryOffset[1].ToString();

                MyOffsetGrid.Rows[2].Cells[0].Value = "Factory Offset 3";
                MyOffsetGrid.Rows[2].Cells[1].Value = FactoryOffset[2].ToString();

                MyOffsetGrid.Rows[3].Cells[0].Value = "Factory Offset 4";
                MyOffsetGrid.Rows[3].Cells[1].Value = FactoryOffset[3].ToString();

                // Rows 0 to 3 hold the factory offsets and rows 4 to 7 the user offsets, in both
                // cases for channels 1 to 4.
                MyOffsetGrid.Rows.Add(4);
                MyOffsetGrid.Rows[4].Cells[0].Value = "User Offset 1";
                MyOffsetGrid.Rows[4].Cells[1].Value = UserOffset[0].ToString();

                MyOffsetGrid.Rows[5].Cells[0].Value = "User Offset 2";
                MyOffsetGrid.Rows[5].Cells[1].Value = UserOffset[1].ToString();

                MyOffsetGrid.Rows[6].Cells[0].Value = "User Offset 3";
                MyOffsetGrid.Rows[6].Cells[1].Value = UserOffset[2].ToString();

                MyOffsetGrid.Rows[7].Cells[0].Value = "User Offset 4";
                MyOffsetGrid.Rows[7].Cells[1].Value = UserOffset[3].ToString();
            

        }

        public void RestartAverage()
        {
            byte ChannelIndex = Byte.Parse(comboOpticChannel.Text.ToString());

            AveArray.Clear();
            DecayAverage = 0;
            CurrentPoint = 0;
            DecayTimeChart.Series[0].Points.Clear();
            DecayTimeChart.Series[1].Points.Clear();
            ProbeReadingChart.Series[0].Points.Clear();
            ProbeReadingChart.Series[1].Points.Clear();
            ProbeReadingChart.Series[2].Points.Clear();
            ProbeReadingChart.Series[3].Points.Clear();
            // Truncation makes the window uneven: a reading of 25.4 gives a top of (int)26.9 = 26
            // and a bottom of (int)23.9 = 23.
            ProbeReadingChart.ChartAreas[0].AxisY.Maximum = (int)(CurrentTemperature[ChannelIndex - 1] + 1.5); // fix the scale 
            ProbeReadingChart.ChartAreas[0].AxisY.Minimum = (int)(CurrentTemperature[ChannelIndex - 1] - 1.5);
        }

        /// <summary>
        /// Tables are requested once per Start. The grids fill later, when the replies arrive and
        /// the tick sees RefreshGrid reach 3.
        /// </summary>
        public void Start()
        {
            if (MyDevice == null) return;

            // Read the cal tables
            ReadCalTables();


            RefreshTimer.Enabled = true;
        }

        public void Stop()
        {
            RefreshTimer.Enabled = false;
        }

        public void WriteTab(string TabName)
        {
            switch (TabName)
            {
                case "Offsets":
                    break;
            }
        }




        // Read the cal tables
        public void ReadCalTables()
        {
            // Clear out the cal tables.
            MyCalTables.Clear();
            // The list is emptied here but refilled on the manager thread as replies arrive, so a
            // table's position follows reply order, not instance number.
            Transaction CurTrans;

            for (byte Count = 1; Count < 4; Count++)
            {
                CurTrans = new Transaction();
                CurTrans.Command = "ReadClass";
                CurTrans.Address = 16; // This will point to the proper output.  VB interface works this way, but on PC might be different
                CurTrans.Instance = Count;
                CurTrans.Class = 211; // Optic class
                CurTrans.ReadCallback = new Callback(CalTableReadResponse);
                CurTrans.EcatDevice = MyDevice.EtherCATDevice;
                if (CurTrans.EcatDevice != null) CurTrans.EcatAddress = MyDevice.EtherCATDevice.FixedAddress;
                CurTrans.WatbusDevice = MyDevice.WatbusDevice;
                CurTrans.Connection = MyDevice.MyWatbusConnection;
                TransManagerRef.QueueRequest(CurTrans);
            }

        }

        /// <summary>
        /// A reply lists all temperatures first, then all decay times, so entry k pairs point k
        /// with point k + n/2. With 10 points, point 2 pairs with point 7; with an odd count, the
        /// last point is unused.
        /// </summary>
        private void CalTableReadResponse(Transaction Trans)
        {
            // A failed read adds no table and does not advance RefreshGrid.
            if (Trans.State != "Success") return;

            CalEntry CurEntry;
            CalTable CurTable = new CalTable();
            for (int Count = 0; Count < Trans.PointsList.Count/2; Count++)
            {
                CurEntry = new CalEntry();
                CurEntry.Temperature = Trans.PointsList[Count].FloatValue;
                CurEntry.DecayTime = Trans.PointsList[Count + (Trans.PointsList.Count / 2)].FloatValue;
                CurTable.Entries.Add(CurEntry);
            }

            MyCalTables.Add(CurTable);
            RefreshGrid++;
        }

        /// <summary>
        /// Table k fills grid k. Tables beyond the number of grids are kept in MyCalTables but not
        /// shown.
        /// </summary>
        private void RefreshCalTableGrids()
        {
            DataGridViewRow CurRow;
            int Count = 0;
            int RowIndex;

            foreach (CalTable Table in MyCalTables)
            {
                if (Count < MyCalTableGrids.Count)
                {
                    // First clear the calibration table grids.
                    MyCalTableGrids[Count].Rows.Clear();

                    // Fill the grids with data.
                    foreach (CalEntry Entry in Table.Entries)
                    {
                        RowIndex = MyCalTableGrids[Count].Rows.Add();
                        CurRow = MyCalTableGrids[Count].Rows[RowIndex];
                        CurRow.Cells[NAME_COLUMN].Value = (RowIndex + 1).ToString();
                        CurRow.Cells[TEMPERATURE_COLUMN].Value = Entry.Temperature.ToString("F2");
                        CurRow.Cells[TIME_COLUMN].Value = Entry.DecayTime.ToString("F2");
                    }
                }
                Count++;
            }
        }

        /// <summary>
        /// Grid order sets the instance: the first grid writes instance 1, the next instance 2.
        /// Members follow the read layout, so with 5 rows, row 0 writes its temperature to member 1
        /// and its decay time to member 6.
        /// </summary>
        public void WriteTablesToDevice()
        {
            byte Instance = 1;
            float TempValue;
            float TimeValue;
           
            foreach (DataGridView Grid in MyCalTableGrids)
            {
                int DataRowCount = (Grid.NewRowIndex >= 0) ? Grid.Rows.Count - 1 : Grid.Rows.Count;
                foreach (DataGridViewRow Row in Grid.Rows)
                {
                    if (Row.IsNewRow) continue;
                    byte MemberToWrite = (byte)(Row.Index + 1); // members are 1 based.

                    // A cell that does not parse is skipped, and that member keeps its value on
                    // the device. A cell whose Value is null is skipped the same way.
                    if (Single.TryParse(Convert.ToString(Row.Cells[TEMPERATURE_COLUMN].Value), out TempValue))
                    {
                        WriteCalTableEntry(Instance, MemberToWrite, TempValue);
                    }

                    if (Single.TryParse(Convert.ToString(Row.Cells[TIME_COLUMN].Value), out TimeValue))
                    {
                        WriteCalTableEntry(Instance, (byte)(MemberToWrite + DataRowCount), TimeValue);
                    }
                }
                Instance++;
            }

        }


        /// <summary>
        /// Each value is its own request, marked priority so it goes ahead of the polling reads the
        /// timer keeps queuing.
        /// </summary>
        private void WriteCalTableEntry(byte Instance, byte Member, float ValueToWrite)
        {
            Transaction CurTrans = new Transaction();
            CurTrans.Command = "WriteSingle";
            CurTrans.Address = 16; // This will point to the proper output.  VB interface works this way, but on PC might be different
            CurTrans.Class = 211; // Optic class
            CurTrans.Member = Member;
            CurTrans.Instance = Instance;
            CurTrans.DataType = "Float";
            CurTrans.FloatValue = ValueToWrite;
            CurTrans.ReadCallback = new Callback(CalTableWriteResponse);
            CurTrans.EcatDevice = MyDevice.EtherCATDevice;
            if (CurTrans.EcatDevice != null) CurTrans.EcatAddress = MyDevice.EtherCATDevice.FixedAddress;
            CurTrans.WatbusDevice = MyDevice.WatbusDevice;
            CurTrans.Connection = MyDevice.MyWatbusConnection;
            CurTrans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(CurTrans);
        }

        private void CalTableWriteResponse(Transaction Trans)
        {
        }
        
        /// <summary>
        /// WriteTablesToDevice does not call this; saving is a separate step.
        /// </summary>
        public void SaveTables()
        {
            MyDevice.SendSaveNonVolatile();
        }
    }
}
