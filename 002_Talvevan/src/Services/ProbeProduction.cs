/*
 * Polls one optic probe channel once a second and plots its temperature for a production log. Each
 * tick queues a read of class 210 at address 32 through the transaction manager. The response
 * later arrives in ReadOpticResponse and fills ProbeInfo. The capture methods copy live values
 * into CapturedProbeInfo, and CaptureAndLog writes them to a grid row.
 */
using System;
using CommonTools;
using System.Windows.Forms;

namespace Talvevan.Services
{
    /// <summary>
    /// One set of probe readings: ProbeInfo holds the latest values and CapturedProbeInfo holds the
    /// snapshot that gets logged.
    /// </summary>
    class ProbeInfoClass
    {
        public float Temperature;
        public float LedCurrent;
        public float DecayTime;
    }

    class ProbeProductionClass
    {
        public DataGridView MyGrid;
        public System.Windows.Forms.DataVisualization.Charting.Chart MyChart;
        public DeviceClass MyDevice;
        public TransactionManagerClass TransManagerRef;

        /// <summary>
        /// Instance number sent in each read request; the constructor sets it to 1.
        /// </summary>
        public byte ProbeChannel;

        private Timer PollingTimer;
        /// <summary>
        /// X coordinate of the next chart point; each tick adds one and this class never resets it.
        /// </summary>
        private float CurrentX;

        public ProbeInfoClass ProbeInfo;
        public ProbeInfoClass CapturedProbeInfo;

        public ProbeProductionClass()
        {
            PollingTimer = new Timer();
            PollingTimer.Enabled = false;
            PollingTimer.Interval = 1000;
            PollingTimer.Tick += new EventHandler(PollingTimer_Tick);

            ProbeChannel = 1;
            CurrentX = 0;
            ProbeInfo = new ProbeInfoClass();
            CapturedProbeInfo = new ProbeInfoClass();
        }

        private void PollingTimer_Tick(Object sender, EventArgs e)
        {
            // Any exception in a tick is swallowed, so that tick adds no point and the timer keeps
            // firing.
            try
            {
                Transaction CurTrans = new Transaction();
                CurTrans.Command = "ReadClass";
                CurTrans.Address = 32; // This will point to the proper output.  VB interface works this way, but on PC might be different
                CurTrans.Instance = ProbeChannel;
                CurTrans.Class = 210; // Optic class
                CurTrans.ReadCallback = new Callback(ReadOpticResponse);
                CurTrans.EcatDevice = MyDevice.EtherCATDevice;
                if (CurTrans.EcatDevice != null) CurTrans.EcatAddress = MyDevice.EtherCATDevice.FixedAddress;
                CurTrans.WatbusDevice = MyDevice.WatbusDevice;
                CurTrans.Connection = MyDevice.MyWatbusConnection;
                // The request is only queued here; its response is handled later on the
                // transaction manager's thread.
                TransManagerRef.QueueRequest(CurTrans);

                // The Y range is fixed at 60 to 100 on every tick rather than scaled to the data.
                MyChart.ChartAreas[0].AxisY.Maximum = 100;
                MyChart.ChartAreas[0].AxisY.Minimum = 60;
                // Trims one oldest point per tick once the count passes 7200. At 7201 points it
                // removes one and then adds one, so the series stays at 7201, about two hours at
                // one point per second.
                if (MyChart.Series[0].Points.Count > 7200) MyChart.Series[0].Points.RemoveAt(0);
                // Plots the temperature stored by an earlier response, not by the request just
                // queued, so the chart lags one or more polls behind.
                MyChart.Series[0].Points.AddXY(CurrentX, ProbeInfo.Temperature);
                CurrentX++;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Invoked as the read callback on the transaction manager's thread, so these fields are
        /// written on that thread while the timer tick reads them on the UI thread.
        /// </summary>
        public void ReadOpticResponse(Transaction Trans)
        {
            // An empty response leaves ProbeInfo unchanged. Members 6, 3 and 1 are stored, and
            // member 2 and all other members are ignored.
            if (Trans.PointsList.Count < 1) return;
            foreach (CmiPoint Point in Trans.PointsList)
            {
                switch(Point.Member)
                {
                    case 6:
                        ProbeInfo.DecayTime = Point.FloatValue;
                        break;
                    case 3:
                        ProbeInfo.LedCurrent = Point.FloatValue;
                        break;
                    case 1:
                        ProbeInfo.Temperature = Point.FloatValue;
                        break;
                    case 2:
                        break;
                }
            }
        }

        public void Start()
        {
            if (MyDevice == null) return;
            PollingTimer.Enabled = true;
        }

        public void Stop()
        {
            PollingTimer.Enabled = false;
        }

        public void CaptureTemp()
        {
            CapturedProbeInfo.Temperature = ProbeInfo.Temperature;
        }

        public void CaptureCurrent()
        {
            CapturedProbeInfo.LedCurrent = ProbeInfo.LedCurrent;
        }

        /// <summary>
        /// Appends one row with revision, date code, current local time, serial number, captured
        /// temperature (two decimals) and LED current (three decimals). It then stops polling, so
        /// Start must be called again to resume.
        /// </summary>
        public void CaptureAndLog(string Revision, string DateCode, string SerialNumber)
        {
            DataGridViewRow CurRow;
            int NewRow = MyGrid.Rows.Add();
            CurRow = MyGrid.Rows[NewRow];
            CurRow.Cells[0].Value = Revision;
            CurRow.Cells[1].Value = DateCode;
            CurRow.Cells[2].Value = DateTime.Now.ToString();
            CurRow.Cells[3].Value = SerialNumber;
            CurRow.Cells[4].Value = CapturedProbeInfo.Temperature.ToString("F2");
            CurRow.Cells[5].Value = CapturedProbeInfo.LedCurrent.ToString("F3");
            PollingTimer.Enabled = false;
        }
    }
}
