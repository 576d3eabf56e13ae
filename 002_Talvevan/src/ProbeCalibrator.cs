/*
 * Drives a probe calibration screen. A 50 ms UI timer asks one of four optic probes per tick for
 * live readings, plots the selected probe's decay time, running average and temperature, and
 * redraws the offset and calibration-table grids. Requests go out as Transactions through
 * TransManagerRef. Their callbacks fill the per-probe arrays and MyCalTables from the manager's
 * thread, while the timer reads them on the UI thread. MyDevice, TransManagerRef, the charts, the
 * combo box and the grids must be set before Start, which reads the four tables once and then
 * enables polling.
 */
using Talvevan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan
{
    /// <summary>
    /// One calibration point, pairing a temperature with its decay time, built from a class 211
    /// read.
    /// </summary>
    class CalEntry
    {
        public float Temperature;
        public float DecayTime; 
    }
    /// <summary>
    /// Calibration points of one probe, in the order the device returned them.
    /// </summary>
    class CalTable
    {
        public List<CalEntry> Entries;   //A cal table contains a list of cal entries.  
        public CalTable()
        {
            Entries = new List<CalEntry>();
        }

    
    }


    internal class ProbeCalibrator
    {
        public TransactionManagerClass TransManagerRef;
        public DeviceClass MyDevice;
        public DataGridView MyOffsetGrid;
        public Chart DecayTimeChart;
        public Chart ProbeReadingChart;
        public ComboBox comboOpticChannel;
        public TextBox AveTextBox;
        public TextBox CurrentValueTextBox;

        public Boolean Enabled;
        /// <summary>
        /// Every decay-time sample of the selected probe since the last RestartAverage; it grows by
        /// one per tick and is only emptied by RestartAverage.
        /// </summary>
        public List<float> AveArray;
        public float DecayAverage;
        private float CurrentPoint;
        /// <summary>
        /// LatestDecayTime, CurrentTemperature, FactoryOffset and UserOffset each hold four values
        /// indexed by probe number minus one, written by ReadOpticResponse as replies arrive.
        /// </summary>
        public float[] LatestDecayTime;
        public float[] CurrentTemperature;
        public float[] FactoryOffset;
        public float[] UserOffset;
        /// <summary>
        /// Grid i shows MyCalTables[i] and is written back as probe i + 1.
        /// </summary>
        public List<DataGridView> MyCalTableGrids;
        public List <CalTable> MyCalTables;
        private Timer RefreshTimer;
        /// <summary>
        /// Probe number, 1 to 4, whose live values the next tick requests.
        /// </summary>
        private byte ProbeCounter;
        /// <summary>
        /// Counts cal table responses. The grids are redrawn once four have arrived since the last
        /// redraw.
        /// </summary>
        private int RefreshGrid;

        private const Int32 NAME_COLUMN = 0;
        private const Int32 TEMPERATURE_COLUMN = 1;
        private const Int32 TIME_COLUMN = 2; 




        public ProbeCalibrator()
        {
            Enabled = true;
            
            AveArray = new List<float>();
            
            CurrentPoint = 0;
            ProbeCounter = 1;
            RefreshTimer = new Timer();
            // A Forms timer, so Tick runs on the UI thread; with one probe per tick, each probe is
            // polled every 200 ms.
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

      

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            Transaction Trans = new Transaction();
            // The combo text is the selected probe number, 1 to 4, used as Probe - 1 into the
            // per-probe arrays.
            Byte Probe = Byte.Parse(comboOpticChannel.Text.ToString());
 

            if (MyDevice == null) return;
            try
            {
                // Plotting starts with the fourth sample, and the empty catch discards any
                // exception so the request below is still queued.
                AveArray.Add(LatestDecayTime[Probe - 1]);
                DecayAverage = AveArray.Average();
                if (AveArray.Count > 3)
                {
                    DecayTimeChart.Series[0].Points.AddXY(CurrentPoint, LatestDecayTime[Probe - 1]);  
                    DecayTimeChart.Series[1].Points.AddXY(CurrentPoint, DecayAverage );
                    ProbeReadingChart.Series[0].Points.AddXY(CurrentPoint, CurrentTemperature[Probe - 1]);
                    CurrentPoint++;

                    float AverageOfList = AveArray.Average();
                    float MaxOfList = AveArray.Max();
                    float MinOfList = AveArray.Min();
                    // Keeps the decay axis top between 2 and 5 above the largest sample: with a
                    // max of 10.4 and an axis max of 20, the gap of 9.6 is over 5, so the axis max
                    // becomes (int)13.4 = 13.
                    if (DecayTimeChart.ChartAreas[0].AxisY.Maximum - MaxOfList < 2)
                        DecayTimeChart.ChartAreas[0].AxisY.Maximum = (int)(MaxOfList + 2); //Always keep a 2 seconds wider graph. 
                    if (DecayTimeChart.ChartAreas[0].AxisY.Maximum - MaxOfList > 5)
                        DecayTimeChart.ChartAreas[0].AxisY.Maximum = (int)(MaxOfList + 3);
                    // The same band is applied below the smallest sample to set the axis bottom.
                    if (MinOfList - DecayTimeChart.ChartAreas[0].AxisY.Minimum < 2)
                        DecayTimeChart.ChartAreas[0].AxisY.Minimum = (int)(MinOfList - 2);
                    if (MinOfList - DecayTimeChart.ChartAreas[0].AxisY.Minimum > 5)
                        DecayTimeChart.ChartAreas[0].AxisY.Minimum = (int)(MinOfList - 3);
                    // The temperature axis only widens here, keeping at least 1 unit of margin
                    // around the reading; RestartAverage narrows it again.
                    if (CurrentTemperature[Probe - 1] > ProbeReadingChart.ChartAreas[0].AxisY.Maximum - 1)
                        ProbeReadingChart.ChartAreas[0].AxisY.Maximum = (int)CurrentTemperature[Probe - 1] + 1;
                    if (CurrentTemperature[Probe - 1] < ProbeReadingChart.ChartAreas[0].AxisY.Minimum + 1)
                        ProbeReadingChart.ChartAreas[0].AxisY.Minimum = (int)CurrentTemperature[Probe - 1] - 1;
                    if (AveTextBox != null) AveTextBox.Text = DecayAverage.ToString();
                    if (CurrentValueTextBox != null) CurrentValueTextBox.Text = LatestDecayTime[Probe - 1].ToString();
                }
            }
            catch { }


            // Requests the next probe in rotation rather than the selected one, so all four arrays
            // stay current for the offset grid.
            Byte ThisProbe;
             ThisProbe = ProbeCounter;

            Trans.Command = "ReadClass";
            Trans.Address = 16;
            Trans.Instance = ThisProbe;
            Trans.Class = 210;
            // The reply is handled by ReadOpticResponse on the transaction manager's thread.
            Trans.ReadCallback = new Callback(ReadOpticResponse);
            Trans.EcatDevice = MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = MyDevice.WatbusDevice;
            Trans.Connection = MyDevice.MyWatbusConnection;
            TransManagerRef.QueueRequest(Trans);

            ProbeCounter++;
            if (ProbeCounter > 4) ProbeCounter = 1; 

            // The offset grid is rebuilt every tick from whatever has arrived, so it shows zeros
            // until the first replies.
            RefreshStaticParameters();
            // Only successful table reads raise RefreshGrid, so if one of the four fails, that
            // round's tables are not drawn.
            if (RefreshGrid >= 4)
            {
                RefreshGrid = 0; 
                RefreshCalTableGrids();
            }
        }
        /// <summary>
        /// Stores each returned member under the probe number in Trans.Instance, which must be 1 to
        /// 4; members other than 6, 1, 7 and 5 are ignored, and an empty reply changes nothing.
        /// </summary>
        private void ReadOpticResponse(Transaction Trans)
        {

            if (Trans.PointsList.Count < 1) return; 
            foreach (CmiPoint point in Trans.PointsList)
            {
                switch (point.Member)
                {
                    case 6: //Decay Time
                        LatestDecayTime[Trans.Instance -1] = point.FloatValue; 
                        break;
                    case 1: //Temperature
                        CurrentTemperature[Trans.Instance -1] = point.FloatValue;
                        break;
                    case 7: //Factory Offset
                        FactoryOffset[Trans.Instance -1] = point.FloatValue;
                        break;
                    case 5: //UserOffset
                        UserOffset[Trans.Instance -1] = point.FloatValue;
                        break;
                }

            }
        }

        /// <summary>
        /// Rebuilds the grid as eight rows: factory offsets of probes 1 to 4 in rows 0 to 3 and
        /// user offsets in rows 4 to 7; the grid needs at least two columns.
        /// </summary>
        public void RefreshStaticParameters()
        {
            if (MyOffsetGrid == null) return; 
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
        /// <summary>
        /// Starts a new averaging run: clears the samples and all chart series, resets X to 0 and
        /// sets the temperature axis about 1.5 around the latest reading, so 21.7 gives 20 to 23
        /// after the int casts; ProbeReadingChart needs four series.
        /// </summary>
        public void RestartAverage()
        {

            Byte Probe = Byte.Parse(comboOpticChannel.Text.ToString());
            AveArray.Clear();
            DecayAverage = 0;
            CurrentPoint = 0; 
            DecayTimeChart.Series[0].Points.Clear();
            DecayTimeChart.Series[1].Points.Clear();
            ProbeReadingChart.Series[0].Points.Clear();  
            ProbeReadingChart.Series[1].Points.Clear();
            ProbeReadingChart.Series[2].Points.Clear();
            ProbeReadingChart.Series[3].Points.Clear(); 
            ProbeReadingChart.ChartAreas[0].AxisY.Maximum = (int)(CurrentTemperature[Probe - 1] + 1.5);
            ProbeReadingChart.ChartAreas[0].AxisY.Minimum = (int)(CurrentTemperature[Probe - 1] - 1.5);
        }
        /// <summary>
        /// Does nothing without a device; otherwise queues the four table reads before polling
        /// starts.
        /// </summary>
        public void Start()
        {
            if(MyDevice == null) return;
            ReadCalTables();
            RefreshTimer.Enabled = true;

        }
        /// <summary>
        /// Stops further polling only; requests already queued are still sent and their callbacks
        /// still run.
        /// </summary>
        public void Stop()
        {
            RefreshTimer.Enabled = false;
        }
        public void WriteTab(String TabName)
        {

            switch(TabName)
            {
                case "Offsets":
                    break; 
            }

        }
        /// <summary>
        /// The tables are rebuilt by CalTableReadResponse as the four replies arrive.
        /// </summary>
        public void ReadCalTables()
        {
            //Clear out the list of tables... 
            MyCalTables.Clear();
            //Transaction to get each probes cal table... 
            Transaction Trans;

            for (byte Probe = 1; Probe <= 4; Probe++)
            {
                Trans = new Transaction();
                Trans.Command = "ReadClass";
                Trans.Address = 16; 
                Trans.Instance = Probe;
                Trans.Class = 211;   //Calibration Table It is read one probe at a time. 
                Trans.ReadCallback = new Callback(CalTableReadResponse);
                Trans.EcatDevice = MyDevice.EtherCATDevice;
                if (Trans.EcatDevice != null) Trans.EcatAddress = MyDevice.EtherCATDevice.FixedAddress;
                Trans.WatbusDevice = MyDevice.WatbusDevice;
                Trans.Connection = MyDevice.MyWatbusConnection; 
                TransManagerRef.QueueRequest(Trans);
            }

        }
        /// <summary>
        /// Turns one successful reply into a CalTable, where the first half of PointsList holds
        /// temperatures and the second half the matching decay times. With 10 points, entry 0 pairs
        /// point 0 with point 5, up to entry 4 with point 9; with an odd count the last point is
        /// left out.
        /// </summary>
        private void CalTableReadResponse(Transaction Trans)
        {
            if (Trans.State != "Success") return;

            CalEntry TempCalEntry;
            CalTable TempTable = new CalTable();


            for (int i = 0; i < Trans.PointsList.Count/2; i++)
            {
               TempCalEntry = new CalEntry(); 
               TempCalEntry.Temperature =  Trans.PointsList[i].FloatValue;
               TempCalEntry.DecayTime = Trans.PointsList[i + (Trans.PointsList.Count/2)].FloatValue;
               TempTable.Entries.Add(TempCalEntry);

            }
            // Tables are appended in reply order, and that order decides which grid shows each
            // one.
            MyCalTables.Add(TempTable);
            RefreshGrid++;
        }
        /// <summary>
        /// Fills grid idx from MyCalTables[idx], one row per entry, numbered from 1 with values
        /// shown to two decimals; tables beyond the number of grids are skipped.
        /// </summary>
        private void RefreshCalTableGrids()
        {
            
            DataGridViewRow MyRow;
            int idx = 0; 

            foreach (CalTable Table in MyCalTables)
            {
                if (idx < MyCalTableGrids.Count)
                {
                    MyCalTableGrids[idx].Rows.Clear();  //Small possiblity here of a thread collision.
                    foreach (CalEntry ThisEntry in Table.Entries)
                    {
                        int ThisRowIndex = MyCalTableGrids[idx].Rows.Add();
                        MyRow = MyCalTableGrids[idx].Rows[ThisRowIndex];
                        MyRow.Cells[NAME_COLUMN].Value = (ThisRowIndex + 1).ToString();
                        MyRow.Cells[TEMPERATURE_COLUMN].Value = ThisEntry.Temperature.ToString("F2");
                        MyRow.Cells[TIME_COLUMN].Value = ThisEntry.DecayTime.ToString("F2");
                    }
                }
                idx++;
            }
        }

        /// <summary>
        /// Writes every row back as probe (grid position + 1): the temperature goes to member row +
        /// 1 and the decay time to member row + 1 + row count, matching the read layout. With 5
        /// rows, temperatures go to members 1 to 5 and decay times to 6 to 10. Cells that do not
        /// parse as float are not written.
        /// </summary>
        public void WriteTablesToDevice()
        {
            Byte ThisProbe = 1;
            Byte ThisPoint;
            float NewTemperatureValue;
            float NewDecayValue;

            foreach(DataGridView Grid in MyCalTableGrids)
            {
                foreach(DataGridViewRow Row in Grid.Rows)
                {
                    ThisPoint = (Byte)(Row.Index + 1);
                    if (float.TryParse(Row.Cells[TEMPERATURE_COLUMN].Value.ToString(), out NewTemperatureValue))
                    {
                        WriteCalTableEntry(ThisProbe, ThisPoint, NewTemperatureValue);
                    }
                    if (float.TryParse(Row.Cells[TIME_COLUMN].Value.ToString(), out NewDecayValue))
                    {
                        WriteCalTableEntry(ThisProbe, (Byte)(ThisPoint + Grid.Rows.Count), NewDecayValue);
                    }

                }
                ThisProbe++; 
            }
        }

        /// <summary>
        /// Queues a single-float write to class 211; PriorityWrite = 1 routes it through the
        /// manager's priority queue, ahead of pending polls.
        /// </summary>
        private void WriteCalTableEntry(Byte Instance, Byte Member, float ValueToWrite)
        {
            Transaction Trans = new Transaction();
            Trans.Command = "WriteSingle";
            Trans.Address = 16; 
            Trans.Class = 211;  
            Trans.Member = Member;
            Trans.Instance = Instance; 
            Trans.DataType = "Float";
            Trans.FloatValue = ValueToWrite;
            Trans.ReadCallback = new Callback(CalTableWriteResponse);
            Trans.EcatDevice = MyDevice.EtherCATDevice;
            if (Trans.EcatDevice != null) Trans.EcatAddress = MyDevice.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = MyDevice.WatbusDevice;
            Trans.Connection = MyDevice.MyWatbusConnection;
            Trans.PriorityWrite = 1;
            TransManagerRef.QueueRequest(Trans);

        }

        private void CalTableWriteResponse(Transaction Trans)
        {


        }
        /// <summary>
        /// Only calls the device's SendSaveNonVolatile; the table writes themselves are queued by
        /// WriteTablesToDevice.
        /// </summary>
        public void SaveTables()
        {
            MyDevice.SendSaveNonVolatile();
        }

    }





}
