/*
 * Polls one optical probe channel once a second through the transaction manager, keeps the latest
 * temperature, LED current and decay time, and plots the temperature. Start needs MyDevice set and
 * enables the poll. The Capture methods copy the live values aside, and CaptureAndLog writes them
 * to a grid row and stops polling.
 */
using System;
using System.Windows.Forms;
using EsrDotNet;

using Talvevan.Device;
using Talvevan.Watbus;

namespace Talvevan.Services

{
	class ProbeInfoClass
	{
		public float Temperature;
		public float LedCurrent;
		public float DecayTime;
	}

	class ProbeProductionClass
	{
		public DataGridView MyGrid;
		public  System.Windows.Forms.DataVisualization.Charting.Chart MyChart;
		public  DeviceClass MyDevice;
        public  TransactionManagerClass TransManagerRef;
        public byte ProbeChannel;
		
		System.Windows.Forms.Timer		PollingTimer;
		/// <summary>
		/// Grows by one per tick, so the chart's X axis counts ticks rather than clock time.
		/// </summary>
		float CurrentX;

		public ProbeInfoClass ProbeInfo;
		public ProbeInfoClass CapturedProbeInfo;

		public ProbeProductionClass()
		{
			PollingTimer = new System.Windows.Forms.Timer();
			PollingTimer.Enabled = false;
			PollingTimer.Interval = 1000;
			PollingTimer.Tick += new EventHandler(PollingTimer_Tick);

			ProbeChannel = 1;
			CurrentX = 0;
			ProbeInfo = new ProbeInfoClass();
			CapturedProbeInfo = new ProbeInfoClass();
		}



		/// <summary>
		/// Each tick queues a read of class 210 at address 32 for the chosen instance and plots the
		/// Temperature stored by an earlier reply, since replies arrive through ReadOpticResponse.
		/// Any exception ends that tick silently.
		/// </summary>
		private void PollingTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				Transaction trans = new Transaction();
				trans.Command = "ReadClass";
				trans.Address = 32;
				trans.Instance = ProbeChannel;
				trans.Class = 210;
				trans.ReadCallback = new Callback(ReadOpticResponse);

				trans.EcatDevice = MyDevice.EtherCATDevice;
                // The EtherCAT address is copied only when the device has an EtherCAT connection.
                if (trans.EcatDevice!=null)
				    trans.EcatAddress  = MyDevice.EtherCATDevice.FixedAddress;
				trans.WatbusDevice = MyDevice.WatbusDevice;;
				trans.Connection   = MyDevice.MyWatbusConnection;

				TransManagerRef.QueueRequest(trans);
				
				
				MyChart.ChartAreas[0].AxisY.Maximum =100;
				MyChart.ChartAreas[0].AxisY.Minimum =60;
				// The same cap as the zone chart applies, so the series settles at 7201 points.
				if (MyChart.Series[0].Points.Count > 7200)
					MyChart.Series[0].Points.RemoveAt(0);

				MyChart.Series[0].Points.AddXY(CurrentX,ProbeInfo.Temperature);

				CurrentX++;
							
			}
			catch 
			{
			}
		}


		public void ReadOpticResponse(Transaction Trans)
		{
			// A reply with no points changes nothing; of the points, only members 1, 3 and 6 are
			// kept.
			if (Trans.PointsList.Count < 1)
				return;


			foreach (CmiPoint point in Trans.PointsList)
			{
				switch (point.Member)
				{
					case 6: ProbeInfo.DecayTime   = point.FloatValue; break;
					case 3: ProbeInfo.LedCurrent  = point.FloatValue; break;
					case 1: ProbeInfo.Temperature = point.FloatValue; break;

				}
				
			}
		}

		
		public void Start()
		{
			if (MyDevice == null)
				return;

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
		/// Logs the captured values rather than the live ones; a value never captured shows 0, e.g.
		/// "0.00". "F3" turns 0.1234 into "0.123". Polling stops afterwards until Start is called
		/// again.
		/// </summary>
		public void CaptureAndLog(string Revision,string DateCode,string SerialNumber)
		{

			int Ind = MyGrid.Rows.Add();
			DataGridViewRow Row = MyGrid.Rows[Ind];

			Row.Cells[0].Value = Revision;
			Row.Cells[1].Value = DateCode;
			Row.Cells[2].Value = DateTime.Now.ToString();
			Row.Cells[3].Value = SerialNumber;
			Row.Cells[4].Value = CapturedProbeInfo.Temperature.ToString("F2");
			Row.Cells[5].Value = CapturedProbeInfo.LedCurrent.ToString("F3");

			PollingTimer.Enabled = false;
		}
	}
}
