/*
 * Shows live heater readings for two channels in a DataGridView, queues a reset write to the
 * device when a "Click" cell is clicked, and moves the chart's axis limits up or down in steps
 * sized to the current span. Device, Grid and Chart are public fields that the caller must assign
 * before use; Setup must run after Grid is set so that clicks are handled. DoPoll asks Device to
 * read the CMI class for one instance, and RefreshGrid then copies whatever values Device holds
 * for instances 1 and 2 into the Inner and Outer columns. The per-zone metric counters shown in
 * the optional SPI rows come from AtsZone rather than from Device.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Talvevan.Controls;
using Talvevan.Services;
using System.Windows.Forms.DataVisualization.Charting;
using Talvevan.Standard.ModelPID;
using Talvevan.Controls.Charts;
using Talvevan.Standard.Calibration.IxvaTix;

namespace Talvevan.IxvaTix
{
    public class AtsClass
    {
        /// <summary>
        /// Eight zone objects are created by the constructor, but RefreshGrid only reads entries 0
        /// and 1, for the Inner and Outer columns.
        /// </summary>
        public List<AtsZoneClass> AtsZone;
        public DataGridView Grid;
        // Data Grid parts
        public int ColumnName = 0;
        /// <summary>
        /// Column indexes 1 and 2 match the instance numbers passed to FindParamViaCMI, and
        /// Grid_Click sends the column index as the instance to reset.
        /// </summary>
        public int ColumnInner = 1;
        public int ColumnOuter = 2;
        public int ColumnUnits = 3;
        public Chart Chart;
        public DeviceClass Device;
        /// <summary>
        /// Every row written by RefreshGrid gets this value in its Tag.
        /// </summary>
        private const byte READ_ONLY = 255;

        public AtsClass()
        {
            AtsZone = new List<AtsZoneClass>();
            // The loop counter is a byte, which is enough for the fixed count of eight.
            for (byte i = 0; i < 8; i++) AtsZone.Add(new AtsZoneClass());
        }
        // Calls to control
        public void DoPoll(byte Instance)
        {
            // Polling is skipped until a Device has been assigned.
            if (Device == null) return;
            // Only requests a read for the given instance; RefreshGrid displays the values later,
            // from whatever Device holds at that time.
            Device.ReadClassOptimally(FASClassEnum.CMI, 0, Instance);
        }

        public void RefreshGrid()
        {
            // Row position in the grid is fixed by the order of the blocks below, because each
            // block takes the next row through row++.
            int row = 0;
            // color variable to be used for text color in Data Field
            Color txtColor = System.Drawing.Color.Black;
            // Without a Device, the grid is left untouched, including its row count.
            if (Device == null) return;
            // There are 18 measurement rows, plus 7 metric rows when SpiMetrics is set, giving 25.
            // Rows are only added here and never removed, so existing rows are reused and
            // overwritten on each refresh.
            if (FeatureSet.SpiMetrics)
                while (Grid.Rows.Count < 25)
                    Grid.Rows.Add();
            else
                while (Grid.Rows.Count < 18)
                    Grid.Rows.Add();
            
            // txtColor is black for every row, so the ForeColor assignments below do not vary.
            txtColor = System.Drawing.Color.Black;
            DataGridViewRow dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Heater Voltage";
            dgRow.Cells[ColumnUnits].Value = "V RMS";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            // Instance 1 goes to the Inner column and instance 2 to the Outer column. The format
            // string sets the number of decimals for each quantity; for example, 12.34567 with
            // "F3" becomes "12.346".
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedHeaterVoltage, 1).Value.Float.ToString("F3");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedHeaterVoltage, 2).Value.Float.ToString("F3");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Terminal Voltage";
            dgRow.Cells[ColumnUnits].Value = "V RMS";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedTerminalVoltage, 1).Value.Float.ToString("F1");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedTerminalVoltage, 2).Value.Float.ToString("F1");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Heater Current";
            dgRow.Cells[ColumnUnits].Value = "A";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedCurrent, 1).Value.Float.ToString("F4");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedCurrent, 2).Value.Float.ToString("F4");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Peak Heater Voltage";
            dgRow.Cells[ColumnUnits].Value = "V PK";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            // The peak rows are filled only when the instance 1 value reports Valid. Otherwise
            // neither column is written, so the cells keep whatever a previous refresh put there.
            if (Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedPeakHeaterVoltage, 1).Valid)
            {
                dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedPeakHeaterVoltage, 1).Value.Float.ToString("F3");
                dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedPeakHeaterVoltage, 2).Value.Float.ToString("F3");
            }
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Peak Terminal Voltage";
            dgRow.Cells[ColumnUnits].Value = "V PK";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            // Validity is checked on instance 1 alone, but it decides whether both columns are
            // updated.
            if (Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedPeakTerminalVoltage, 1).Valid)
            {
                dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedPeakTerminalVoltage, 1).Value.Float.ToString("F1");
                dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedPeakTerminalVoltage, 2).Value.Float.ToString("F1");
            }
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Peak Heater Current";
            dgRow.Cells[ColumnUnits].Value = "A";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            if (Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedPeakCurrent, 1).Valid)
            {
                dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedPeakCurrent, 1).Value.Float.ToString("F4");
                dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedPeakCurrent, 2).Value.Float.ToString("F4");
            }
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Heater Resistance";
            dgRow.Cells[ColumnUnits].Value = "Ω";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedHeaterResistance, 1).Value.Float.ToString("F4");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedHeaterResistance, 2).Value.Float.ToString("F4");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Line Voltage";
            dgRow.Cells[ColumnUnits].Value = "V RMS";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.LineVoltage, 1).Value.Float.ToString("F1");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.LineVoltage, 2).Value.Float.ToString("F1");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Wattage";
            dgRow.Cells[ColumnUnits].Value = "W";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedPower, 1).Value.Float.ToString("F1");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.CalculatedPower, 2).Value.Float.ToString("F1");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Line Frequency";
            dgRow.Cells[ColumnUnits].Value = "Hz";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            // Line frequency follows the same rule as the peak rows: both columns are written only
            // when instance 1 is Valid.
            if (Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.LineFrequency, 1).Valid)
            {
                dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.LineFrequency, 1).Value.Float.ToString("F1");
                dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.LineFrequency, 2).Value.Float.ToString("F1");
            }
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Heater Temp.";
            dgRow.Cells[ColumnUnits].Value = "⁰C";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.HeaterTemperature, 1).Value.Float.ToString("F1");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.HeaterTemperature, 2).Value.Float.ToString("F1");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "TC Sensor Temp.";
            dgRow.Cells[ColumnUnits].Value = "⁰C";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            // This row reads from the Thermocouple class instead of CMI. The Inner value is always
            // written, while the Outer value is written only when instance 2 is Valid.
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.Thermocouple, CmiParameterEnum.AmbientTemperature, 1).Value.Float.ToString("F1");
            if (Device.FindParamViaCMI(FASClassEnum.Thermocouple, CmiParameterEnum.AmbientTemperature, 2).Valid)
                dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.Thermocouple, CmiParameterEnum.AmbientTemperature, 2).Value.Float.ToString("F1");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Harness Resistance";
            dgRow.Cells[ColumnUnits].Value = "Ω";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.MeasuredHarnessResistance, 1).Value.Float.ToString("F4");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.MeasuredHarnessResistance, 2).Value.Float.ToString("F4");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "HeatSink Temp";
            dgRow.Cells[ColumnUnits].Value = "⁰C";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.HeatsinkTemperature, 1).Value.Float.ToString("F1");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.HeatsinkTemperature, 2).Value.Float.ToString("F1");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Monitor Temp. 1";
            dgRow.Cells[ColumnUnits].Value = "⁰C";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            // "Monitor Temp. 1" to "4" take their values from the Module3Temp to Module6Temp
            // parameters, in that order.
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.Module3Temp, 1).Value.Float.ToString("F1");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.Module3Temp, 2).Value.Float.ToString("F1");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Monitor Temp. 2";
            dgRow.Cells[ColumnUnits].Value = "⁰C";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.Module4Temp, 1).Value.Float.ToString("F1");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.Module4Temp, 2).Value.Float.ToString("F1");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Monitor Temp. 3";
            dgRow.Cells[ColumnUnits].Value = "⁰C";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.Module5Temp, 1).Value.Float.ToString("F1");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.Module5Temp, 2).Value.Float.ToString("F1");
            dgRow = Grid.Rows[row++];
            dgRow.Cells[ColumnName].Value = "Monitor Temp. 4";
            dgRow.Cells[ColumnUnits].Value = "⁰C";
            dgRow.DefaultCellStyle.ForeColor = txtColor;
            dgRow.Tag = READ_ONLY;
            dgRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.Module6Temp, 1).Value.Float.ToString("F1");
            dgRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(FASClassEnum.CMI, CmiParameterEnum.Module6Temp, 2).Value.Float.ToString("F1");

            // The style built here is not assigned to any row or cell.
            DataGridViewCellStyle Xyle = new DataGridViewCellStyle();
            Xyle.Font = new System.Drawing.Font("Arial", 12f);
            Xyle.Font = new Font(Xyle.Font, FontStyle.Bold);
            // These seven rows exist only because the row count above was raised to 25 under the
            // same flag. Adding a row here without raising that count would index past the end of
            // Grid.Rows.
            if (FeatureSet.SpiMetrics)
            {
                dgRow = Grid.Rows[row++];
                dgRow.Cells[ColumnName].Value = "RxDataTransferComplete";
                dgRow.Cells[ColumnUnits].Value = "";
                dgRow.DefaultCellStyle.ForeColor = txtColor;
                dgRow.Tag = READ_ONLY;
                // Counters come from zone 0 for Inner and zone 1 for Outer, converted with
                // ToString and no formatting.
                dgRow.Cells[ColumnInner].Value = this.AtsZone[0].Metrics41.ToString();
                dgRow.Cells[ColumnOuter].Value = this.AtsZone[1].Metrics41.ToString();
                dgRow = Grid.Rows[row++];
                dgRow.Cells[ColumnName].Value = "Config Writes (6 per)";
                dgRow.Cells[ColumnUnits].Value = "";
                dgRow.DefaultCellStyle.ForeColor = txtColor;
                dgRow.Tag = READ_ONLY;
                dgRow.Cells[ColumnInner].Value = this.AtsZone[0].Metrics42.ToString();
                dgRow.Cells[ColumnOuter].Value = this.AtsZone[1].Metrics42.ToString();
                dgRow = Grid.Rows[row++];
                dgRow.Cells[ColumnName].Value = "ErrorNotification";
                dgRow.Cells[ColumnUnits].Value = "";
                dgRow.DefaultCellStyle.ForeColor = txtColor;
                dgRow.Tag = READ_ONLY;
                dgRow.Cells[ColumnInner].Value = this.AtsZone[0].Metrics43.ToString();
                dgRow.Cells[ColumnOuter].Value = this.AtsZone[1].Metrics43.ToString();
                dgRow = Grid.Rows[row++];
                dgRow.Cells[ColumnName].Value = "Reset Acked";
                dgRow.Cells[ColumnUnits].Value = "";
                dgRow.DefaultCellStyle.ForeColor = txtColor;
                dgRow.Tag = READ_ONLY;
                dgRow.Cells[ColumnInner].Value = this.AtsZone[0].Metrics44.ToString();
                dgRow.Cells[ColumnOuter].Value = this.AtsZone[1].Metrics44.ToString();
                dgRow = Grid.Rows[row++];
                dgRow.Cells[ColumnName].Value = "SpiOverrunError";
                dgRow.Cells[ColumnUnits].Value = "";
                dgRow.DefaultCellStyle.ForeColor = txtColor;
                dgRow.Tag = READ_ONLY;
                dgRow.Cells[ColumnInner].Value = this.AtsZone[0].Metrics45.ToString();
                dgRow.Cells[ColumnOuter].Value = this.AtsZone[1].Metrics45.ToString();
                dgRow = Grid.Rows[row++];
                dgRow.Cells[ColumnName].Value = "Reset Requested";
                dgRow.Cells[ColumnUnits].Value = "";
                dgRow.DefaultCellStyle.ForeColor = txtColor;
                dgRow.Tag = READ_ONLY;
                dgRow.Cells[ColumnInner].Value = this.AtsZone[0].Metrics46.ToString();
                dgRow.Cells[ColumnOuter].Value = this.AtsZone[1].Metrics46.ToString();
                dgRow = Grid.Rows[row++];
                dgRow.Cells[ColumnName].Value = "ToSemSyncTransfer";
                dgRow.Cells[ColumnUnits].Value = "";
                dgRow.DefaultCellStyle.ForeColor = txtColor;
                dgRow.Tag = READ_ONLY;
                dgRow.Cells[ColumnInner].Value = this.AtsZone[0].Metrics47.ToString();
                dgRow.Cells[ColumnOuter].Value = this.AtsZone[1].Metrics47.ToString();
            }
        }
        // Widget Centric
        public void Setup()
        {
            // Without a Grid there is nothing to attach to, so clicks will never queue a reset.
            if (Grid == null) return;
            // Each call adds another subscription, so calling Setup more than once makes a single
            // click queue the reset more than once.
            Grid.Click += new EventHandler(Grid_Click);
        }

        private void Grid_Click(object sender, EventArgs e)
        {
            // Only the first selected cell is examined, and an empty cell is ignored before its
            // value is converted to text.
            if (Grid.SelectedCells.Count > 0 && Grid.SelectedCells[0].Value != null)
            {
                string CellValue = Grid.SelectedCells[0].Value.ToString();
                // Only a cell whose text is exactly "Click", case included, triggers a reset.
                if (CellValue == "Click")
                {
                    // The column index becomes the channel, so a click in ColumnInner resets
                    // instance 1 and a click in ColumnOuter resets instance 2.
                    WriteResetCommand(Grid.SelectedCells[0].ColumnIndex);
                }
            }
        }

        private void WriteResetCommand(int Channel)
        {
            Transaction Trans = new Transaction();
            // With no Device, the new transaction is dropped without being queued.
            if (Device == null) return;
            Trans.Command = "WriteSingle";
            // Channel is cast to a byte, so only the low eight bits of the column index reach the
            // device.
            Trans.Instance = (byte)Channel;
            Trans.Class = 0x85;
            // The reply is routed to WriteAtsResponse once the transaction manager handles it.
            Trans.ReadCallback = WriteAtsResponse;
            Trans.Member = 0x40;
            Trans.CoeIndex = (ushort)FASClassEnum.CMI;
            Trans.Device = Device;
            // Address fields for both the Watbus and EtherCAT paths are filled from the same
            // Device, so one transaction carries the addressing for either link.
            Trans.Address = Device.DeviceInfo.WatbusAddress;                // Watbus Data
            Trans.DataType = "WideEnum";
            Trans.UWordValue = 106;                                         // Reset
            Trans.EcatDevice = Device.EtherCATDevice;                       // EtherCAT Data
            // FixedAddress is read only when an EtherCAT device exists, because it is read through
            // that object.
            if (Trans.EcatDevice != null) Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;                   // Both use Connection
            // The request is queued rather than sent here, so this method returns before the write
            // completes.
            Device.TransManagerRef.QueueRequest(Trans);

        }

        public void WriteAtsResponse(Transaction Trans)
        {
        }

        // Chart Control

        public double ChartIncMax()
        {
            double Step;
            // The step grows with the visible span: above 1000 it is 100, above 500 it is 50,
            // above 100 it is 20, above 20 it is 5, above 10 it is 2, and otherwise 1. There is no
            // 1000 step here, unlike the other axis methods.
            double Difference = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;
            if (Difference > 1000.0f) Step = 100.0f;
            else if (Difference > 500.0f) Step = 50.0f;
            else if (Difference > 100.0f) Step = 20.0f;
            else if (Difference > 20.0f) Step = 5.0f;
            else if (Difference > 10.0f) Step = 2.0f;
            else Step = 1.0f;

            // For example, with a minimum of 0 and a maximum of 250, the span 250 gives a step of
            // 20, so the new maximum is 270. The result is rounded to one decimal.
            double temp = Chart.ChartAreas[0].AxisY.Maximum + Step;
            temp = Math.Round(temp, 1);
            // The maximum is only written if it stays above the minimum, and the method returns
            // the maximum actually in effect.
            if (temp > Chart.ChartAreas[0].AxisY.Minimum) Chart.ChartAreas[0].AxisY.Maximum = temp;
            return Chart.ChartAreas[0].AxisY.Maximum;
        }

        public double ChartDecMax()
        {
            double Step;
            double Difference = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;
            // A span of 1 or less gives a step of 0, so the maximum stops shrinking once the range
            // is that narrow.
            if (Difference > 3000.0f) Step = 1000.0f;
            else if (Difference > 1000.0f) Step = 100.0f;
            else if (Difference > 500.0f) Step = 50.0f;
            else if (Difference > 100.0f) Step = 20.0f;
            else if (Difference > 20.0f) Step = 5.0f;
            else if (Difference > 10.0f) Step = 2.0f;
            else if (Difference > 1.0f) Step = 1.0f;
            else Step = 0;

            // For example, with a minimum of 0 and a maximum of 15, the span 15 gives a step of 2,
            // so the new maximum is 13.
            double temp = Chart.ChartAreas[0].AxisY.Maximum - Step;
            temp = Math.Round(temp, 1);
            // If the reduced maximum would reach or fall below the minimum, the axis is left
            // unchanged and the old maximum is returned.
            if (temp > Chart.ChartAreas[0].AxisY.Minimum) Chart.ChartAreas[0].AxisY.Maximum = temp;
            return Chart.ChartAreas[0].AxisY.Maximum;
        }

        public double ChartIncMin()
        {
            // Any exception raised while computing or setting the minimum is discarded, and the
            // minimum currently on the axis is returned.
            try
            {
                double Step;
                double Difference = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;
                // The step table matches ChartDecMax, including a step of 0 when the span is 1 or
                // less, so the minimum cannot close the last unit of range.
                if (Difference > 3000.0f) Step = 1000.0f;
                else if (Difference > 1000.0f) Step = 100.0f;
                else if (Difference > 500.0f) Step = 50.0f;
                else if (Difference > 100.0f) Step = 20.0f;
                else if (Difference > 20.0f) Step = 5.0f;
                else if (Difference > 10.0f) Step = 2.0f;
                else if (Difference > 1.0f) Step = 1.0f;
                else Step = 0;

                // For example, with a minimum of 10 and a maximum of 130, the span 120 gives a
                // step of 20, so the new minimum is 30.
                double temp = Chart.ChartAreas[0].AxisY.Minimum + Step;
                temp = Math.Round(temp, 1);
                // The minimum is raised only while it stays below the maximum.
                if (temp < Chart.ChartAreas[0].AxisY.Maximum) Chart.ChartAreas[0].AxisY.Minimum = temp;
            }
            catch
            {
            }
            return Chart.ChartAreas[0].AxisY.Minimum;
        }

        public double ChartDecMin()
        {
            try
            {
                double Step;
                double Difference = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;
                // The smallest step here is 1, never 0, so lowering the minimum always has an
                // effect, even on a very narrow range.
                if (Difference > 3000.0f) Step = 1000.0f;
                else if (Difference > 1000.0f) Step = 100.0f;
                else if (Difference > 500.0f) Step = 50.0f;
                else if (Difference > 100.0f) Step = 20.0f;
                else if (Difference > 20.0f) Step = 5.0f;
                else if (Difference > 10.0f) Step = 2.0f;
                else Step = 1.0f;

                // For example, with a minimum of 5 and a maximum of 50, the span 45 gives a step
                // of 5, so the new minimum is 0. It can keep going below zero on later calls.
                double temp = Chart.ChartAreas[0].AxisY.Minimum - Step;
                temp = Math.Round(temp, 1);
                if (temp < Chart.ChartAreas[0].AxisY.Maximum) Chart.ChartAreas[0].AxisY.Minimum = temp;
            }
            catch
            {
            }
            return Chart.ChartAreas[0].AxisY.Minimum;
        }

        public double ChartIncTime()
        {
            // The step is chosen from the X span with the same table as ChartDecMax.
            double Difference = Chart.ChartAreas[0].AxisX.Maximum - Chart.ChartAreas[0].AxisX.Minimum;
            double Step;
            if (Difference > 3000.0f) Step = 1000.0f;
            else if (Difference > 1000.0f) Step = 100.0f;
            else if (Difference > 500.0f) Step = 50.0f;
            else if (Difference > 100.0f) Step = 20.0f;
            else if (Difference > 20.0f) Step = 5.0f;
            else if (Difference > 10.0f) Step = 2.0f;
            else if (Difference > 1.0f) Step = 1.0f;
            else Step = 0;

            // Moving the X minimum shifts the start of the visible time window. For example, with
            // a minimum of 0 and a maximum of 600, the span 600 gives a step of 50, so the new
            // minimum is 50.
            Chart.ChartAreas[0].AxisX.Minimum += Step;
            // The X minimum is rounded to a whole unit, while the Y-axis methods round to one
            // decimal.
            Chart.ChartAreas[0].AxisX.Minimum = Math.Round(Chart.ChartAreas[0].AxisX.Minimum, 0);

            return Chart.ChartAreas[0].AxisX.Minimum;
        }

        public double ChartDecTime()
        {
            double Difference = Chart.ChartAreas[0].AxisX.Maximum - Chart.ChartAreas[0].AxisX.Minimum;
            double Step;
            if (Difference > 3000.0f) Step = 1000.0f;
            else if (Difference > 1000.0f) Step = 100.0f;
            else if (Difference > 500.0f) Step = 50.0f;
            else if (Difference > 100.0f) Step = 20.0f;
            else if (Difference > 20.0f) Step = 5.0f;
            else if (Difference > 10.0f) Step = 2.0f;
            else if (Difference > 1.0f) Step = 1.0f;
            else Step = 0;

            // The window start moves back by the same step size used when moving it forward.
            Chart.ChartAreas[0].AxisX.Minimum -= Step;
            Chart.ChartAreas[0].AxisX.Minimum = Math.Round(Chart.ChartAreas[0].AxisX.Minimum, 0);

            return Chart.ChartAreas[0].AxisX.Minimum;
        }

        public double ChartZeroTime()
        {
            // Puts the start of the time window back at 0, whatever the current span is.
            Chart.ChartAreas[0].AxisX.Minimum = 0;
            return Chart.ChartAreas[0].AxisX.Minimum;
        }

    }
}
