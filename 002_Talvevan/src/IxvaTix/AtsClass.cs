/*
 * Shows per-zone heater and line readings from one device in a DataGridView, copies zone current
 * and wattage into a list of zone objects, steps a trend chart's axis limits, and queues one write
 * when a cell reading Click is clicked. The owner assigns Device, Grid and Chart, calls Setup once
 * to wire the click handler and shape the columns, then calls DoPoll to request data and
 * RefreshGrid to copy values found on Device into fixed rows. Grid methods index cells through the
 * shared Column* fields, and the global Zones and ShowPeakInfo settings decide which columns and
 * rows are filled. A static helper turns a 32-bit status word into hex text and a tooltip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Text;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// State lives in public fields set by the owner, and only Setup checks Grid for null. Grid
    /// must therefore be set before RefreshGrid runs, and Chart before any Chart* method runs.
    /// </summary>
    public class AtsClass
    {
        /// <summary>
        /// The constructor creates eight entries, and nothing here adds or removes any. RefreshGrid
        /// writes only indices 0 and 1, plus index 2 when Zones is 3.
        /// </summary>
        public List<AtsZoneClass> AtsZone;

        /// <summary>
        /// Grid must already have at least nine columns, because cells and columns are indexed up
        /// to ColumnZone6, which is 8.
        /// </summary>
        public DataGridView Grid;
        public Chart Chart;

        /// <summary>
        /// Every value shown comes from this device, and the reset write is sent to it. DoPoll,
        /// RefreshGrid and WriteResetCommand return early when it is null.
        /// </summary>
        public DeviceClass Device;

        /// <summary>
        /// RefreshGrid stores this value in each row's Tag; nothing in this class reads the Tag
        /// back.
        /// </summary>
        private const byte READ_ONLY = 255; // Slave should make all scaled items read-only

        /// <summary>
        /// These are column indices into Grid.Columns and each row's Cells. They are the column's
        /// Index, not its on-screen DisplayIndex, which Setup changes for ColumnZone3 in three-zone
        /// mode. Inner and Outer hold zones 1 and 2, and the zone-1 value is the divisor in the
        /// ratio rows.
        /// </summary>
        public int ColumnName = 0;
        public int ColumnInner = 1;
        public int ColumnOuter = 2;
        public int ColumnUnits = 3;
        public int ColumnShow = 4;
        public int ColumnZone3 = 5;
        public int ColumnZone4 = 6;
        public int ColumnZone5 = 7;
        public int ColumnZone6 = 8;

        /// <summary>
        /// Builds all eight zone entries up front, so RefreshGrid can index AtsZone[0] to
        /// AtsZone[2] without a bounds check.
        /// </summary>
        public AtsClass()
        {
            AtsZone = new List<AtsZoneClass>();

            for (byte index = 0; index < 8; index++)
            {
                AtsZone.Add(new AtsZoneClass());
            }
        }

        /// <summary>
        /// Returns silently when Device is not assigned. Nothing is returned here; RefreshGrid
        /// later reads values through FindParamViaCMI on the same Device.
        /// </summary>
        public void DoPoll(byte Instance)
        {
            if (Device == null) return;

            Device.ReadClassOptimally(133, 0, Instance); // Terminal Voltage, other ATS data follows because of CMI's.  Slave's are read via PE
        }

        /// <summary>
        /// Rewrites a fixed sequence of rows from top to bottom, advancing row once per block, so a
        /// row's position is set only by its order in this method. Adding a block means raising
        /// rowCount to match. Each value comes from Device.FindParamViaCMI(class, member,
        /// instance), where the instance is the zone number 1 to 6. Cells are never cleared first,
        /// so any cell skipped by a Valid test or a zone setting keeps its earlier text.
        /// </summary>
        public void RefreshGrid()
        {
            int row = 0;
            Color aColor = Color.Black;

            if (Device == null) return;

            DataGridViewRow workRow;

            // The 19 counts the rows written unconditionally: five rows from Line Voltage to
            // Heater Current, six from Wattage to HeatSink Temp, four Monitor Temp rows and four
            // ratio rows.
            int rowCount = 19; // Number of Rows we currently have

            // The three peak rows sit after Heater Current, so turning ShowPeakInfo on shifts
            // every later row down by three.
            if (Talvevan.Services.FeatureSet.ShowPeakInfo) rowCount += 3;   // More rows to show peaks

            while (Grid.Rows.Count < rowCount) Grid.Rows.Add();

            // The loop above only adds rows and never removes them, so if the grid already holds
            // more than rowCount rows, the extra ones keep their old contents. With ShowPeakInfo
            // on, the unit reads Vrms to tell it apart from the Vpk peak rows.
            workRow = Grid.Rows[row++];            // Line Voltage 
            workRow.Cells[ColumnName].Value = "Line Voltage";
            if (Talvevan.Services.FeatureSet.ShowPeakInfo) workRow.Cells[ColumnUnits].Value = "Vrms";
            else workRow.Cells[ColumnUnits].Value = "V";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            // If Zones is neither 3 nor 6, only the Inner and Outer cells are filled. With 3,
            // ColumnZone3 is added; with 6, the columns for zones 3 to 6 are added. F1 gives one
            // decimal, so 229.96 becomes 230.0.
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 16, 1).Value.Float.ToString("F1");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 16, 2).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 16, 3).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 6)
            {
                workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 16, 3).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone4].Value = Device.FindParamViaCMI(133, 16, 4).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone5].Value = Device.FindParamViaCMI(133, 16, 5).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone6].Value = Device.FindParamViaCMI(133, 16, 6).Value.Float.ToString("F1");
            }
    
            workRow = Grid.Rows[row++];             // Line Frequency
            workRow.Cells[ColumnName].Value = "Line Frequency";
            workRow.Cells[ColumnUnits].Value = "Hz";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;

            // Unlike Line Voltage, this row is filled only when the zone-1 entry reports Valid.
            // That single test also gates zones 2 to 6, and when it fails the cells keep their
            // previous text.
            if (Device.FindParamViaCMI(133, 15, 1).Valid)
            {
                workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 15, 1).Value.Float.ToString("F1");
                workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 15, 2).Value.Float.ToString("F1");
                if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 15, 3).Value.Float.ToString("F1");
                if (Talvevan.Services.FeatureSet.Zones == 6)
                {
                    workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 15, 3).Value.Float.ToString("F1");
                    workRow.Cells[ColumnZone4].Value = Device.FindParamViaCMI(133, 15, 4).Value.Float.ToString("F1");
                    workRow.Cells[ColumnZone5].Value = Device.FindParamViaCMI(133, 15, 5).Value.Float.ToString("F1");
                    workRow.Cells[ColumnZone6].Value = Device.FindParamViaCMI(133, 15, 6).Value.Float.ToString("F1");
                }
            }

            workRow = Grid.Rows[row++];             // Terminal Voltage
            workRow.Cells[ColumnName].Value = "Terminal Voltage";
            if (Talvevan.Services.FeatureSet.ShowPeakInfo) workRow.Cells[ColumnUnits].Value = "Vrms";
            else workRow.Cells[ColumnUnits].Value = "V";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            // Terminal and heater voltage use F3 and heater current uses F4, so small readings
            // keep their precision; 0.01234 A shows as 0.0123.
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 50, 1).Value.Float.ToString("F3");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 50, 2).Value.Float.ToString("F3");
            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 50, 3).Value.Float.ToString("F3");
            if (Talvevan.Services.FeatureSet.Zones == 6)
            {
                workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 50, 3).Value.Float.ToString("F3");
                workRow.Cells[ColumnZone4].Value = Device.FindParamViaCMI(133, 50, 4).Value.Float.ToString("F3");
                workRow.Cells[ColumnZone5].Value = Device.FindParamViaCMI(133, 50, 5).Value.Float.ToString("F3");
                workRow.Cells[ColumnZone6].Value = Device.FindParamViaCMI(133, 50, 6).Value.Float.ToString("F3");
            }

            // Every row gets the same black ForeColor from aColor, so changing the value here
            // would recolour every row from Heater Voltage down.
            aColor = Color.Black;

            workRow = Grid.Rows[row++];             // Heater Voltage
            workRow.Cells[ColumnName].Value = "Heater Voltage";
            if (Talvevan.Services.FeatureSet.ShowPeakInfo) workRow.Cells[ColumnUnits].Value = "Vrms";
            else workRow.Cells[ColumnUnits].Value = "V";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 51, 1).Value.Float.ToString("F3");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 51, 2).Value.Float.ToString("F3");
            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 51, 3).Value.Float.ToString("F3");
            if (Talvevan.Services.FeatureSet.Zones == 6)
            {
                workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 51, 3).Value.Float.ToString("F3");
                workRow.Cells[ColumnZone4].Value = Device.FindParamViaCMI(133, 51, 4).Value.Float.ToString("F3");
                workRow.Cells[ColumnZone5].Value = Device.FindParamViaCMI(133, 51, 5).Value.Float.ToString("F3");
                workRow.Cells[ColumnZone6].Value = Device.FindParamViaCMI(133, 51, 6).Value.Float.ToString("F3");
            }

            workRow = Grid.Rows[row++];             // Heater Current
            workRow.Cells[ColumnName].Value = "Heater Current";
            if (Talvevan.Services.FeatureSet.ShowPeakInfo) workRow.Cells[ColumnUnits].Value = "Arms";
            else workRow.Cells[ColumnUnits].Value = "A";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            // Members 49 and 53 are read again for the Current and Wattage ratio rows and for
            // AtsZone. Changing a member number here means changing it in those places too.
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 49, 1).Value.Float.ToString("F4");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 49, 2).Value.Float.ToString("F4");
            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 49, 3).Value.Float.ToString("F4");
            if (Talvevan.Services.FeatureSet.Zones == 6)
            {
                workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 49, 3).Value.Float.ToString("F4");
                workRow.Cells[ColumnZone4].Value = Device.FindParamViaCMI(133, 49, 4).Value.Float.ToString("F4");
                workRow.Cells[ColumnZone5].Value = Device.FindParamViaCMI(133, 49, 5).Value.Float.ToString("F4");
                workRow.Cells[ColumnZone6].Value = Device.FindParamViaCMI(133, 49, 6).Value.Float.ToString("F4");
            }

            // Peak rows fill Inner and Outer only after a Valid test on zone 1, and fill
            // ColumnZone3 only when Zones is 3. In six-zone mode the zone 3 to 6 cells of these
            // rows are not written.
            if (Talvevan.Services.FeatureSet.ShowPeakInfo)
            {
                workRow = Grid.Rows[row++];             // Peak Terminal Voltage
                workRow.Cells[ColumnName].Value = "Peak Terminal Voltage";
                workRow.Cells[ColumnUnits].Value = "Vpk";
                workRow.DefaultCellStyle.ForeColor = aColor;
                workRow.Tag = READ_ONLY;

                if (Device.FindParamViaCMI(133,27,1).Valid)  // Zone 3 is zero on 1 and 2 zone, which is good
                {
                    workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 27, 1).Value.Float.ToString("F1");
                    workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 27, 2).Value.Float.ToString("F1");
                }
                // ColumnZone3 is written even when the zone-1 entry is not Valid, because this
                // line sits outside that test.
                if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 27, 3).Value.Float.ToString("F1");

                workRow = Grid.Rows[row++];             // Peak Heater Voltage
                workRow.Cells[ColumnName].Value = "Peak Heater Voltage";
                workRow.Cells[ColumnUnits].Value = "Vpk";
                workRow.DefaultCellStyle.ForeColor = aColor;
                workRow.Tag = READ_ONLY;

                if (Device.FindParamViaCMI(133, 28, 1).Valid)
                {
                    workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 28, 1).Value.Float.ToString("F3");
                    workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 28, 2).Value.Float.ToString("F3");
                }
                if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 28, 3).Value.Float.ToString("F3");


                workRow = Grid.Rows[row++];             // Peak Heater Current
                workRow.Cells[ColumnName].Value = "Peak Heater Current";
                workRow.Cells[ColumnUnits].Value = "Apk";
                workRow.DefaultCellStyle.ForeColor = aColor;
                workRow.Tag = READ_ONLY;

                if (Device.FindParamViaCMI(133, 26, 1).Valid)
                {
                    workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 26, 1).Value.Float.ToString("F4");
                    workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 26, 2).Value.Float.ToString("F4");
                }
                if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 26, 3).Value.Float.ToString("F4");
            }
    
            workRow = Grid.Rows[row++];             // Wattage
            workRow.Cells[ColumnName].Value = "Wattage";
            workRow.Cells[ColumnUnits].Value = "W";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            // Wattage is shown with one decimal; the same member feeds the Wattage Ratio row and
            // AtsZone's wattage further down.
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 53, 1).Value.Float.ToString("F1");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 53, 2).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 53, 3).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 6)
            {
                workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 53, 3).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone4].Value = Device.FindParamViaCMI(133, 53, 4).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone5].Value = Device.FindParamViaCMI(133, 53, 5).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone6].Value = Device.FindParamViaCMI(133, 53, 6).Value.Float.ToString("F1");
            }

            workRow = Grid.Rows[row++];             // Heater Resistance
            workRow.Cells[ColumnName].Value = "Heater Resistance";
            workRow.Cells[ColumnUnits].Value = "Ω";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            // Resistance uses F4, so a reading of 12.34567 shows as 12.3457.
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 52, 1).Value.Float.ToString("F4");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 52, 2).Value.Float.ToString("F4");
            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 52, 3).Value.Float.ToString("F4");
            if (Talvevan.Services.FeatureSet.Zones == 6)
            {
                workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 52, 3).Value.Float.ToString("F4");
                workRow.Cells[ColumnZone4].Value = Device.FindParamViaCMI(133, 52, 4).Value.Float.ToString("F4");
                workRow.Cells[ColumnZone5].Value = Device.FindParamViaCMI(133, 52, 5).Value.Float.ToString("F4");
                workRow.Cells[ColumnZone6].Value = Device.FindParamViaCMI(133, 52, 6).Value.Float.ToString("F4");
            }

            workRow = Grid.Rows[row++];             // Heater Temp.
            workRow.Cells[ColumnName].Value = "Heater Temp.";
            workRow.Cells[ColumnUnits].Value = "⁰C";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 54, 1).Value.Float.ToString("F1");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 54, 2).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 54, 3).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 6)
            {
                workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 54, 3).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone4].Value = Device.FindParamViaCMI(133, 54, 4).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone5].Value = Device.FindParamViaCMI(133, 54, 5).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone6].Value = Device.FindParamViaCMI(133, 54, 6).Value.Float.ToString("F1");
            }

            workRow = Grid.Rows[row++];             // TC Sensor Temp.
            workRow.Cells[ColumnName].Value = "TC Sensor Temp.";
            workRow.Cells[ColumnUnits].Value = "⁰C";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            // This row reads class 129 rather than 133. Only the Outer cell is guarded by a Valid
            // test; Inner and the zone 3 to 6 cells are written unconditionally.
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(129, 39, 1).Value.Float.ToString("F1");
            if (Device.FindParamViaCMI(129, 39, 2).Valid) workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(129, 39, 2).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(129, 39, 3).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 6)
            {
                workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(129, 39, 3).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone4].Value = Device.FindParamViaCMI(129, 39, 4).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone5].Value = Device.FindParamViaCMI(129, 39, 5).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone6].Value = Device.FindParamViaCMI(129, 39, 6).Value.Float.ToString("F1");
            }

            workRow = Grid.Rows[row++];             // Harness Resistance
            workRow.Cells[ColumnName].Value = "Harness Resistance";
            workRow.Cells[ColumnUnits].Value = "Ω";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;

            // Harness Resistance and the four Monitor Temp rows fill zone 3 only when Zones is 3.
            // They have no six-zone branch, so zones 4 to 6 are not written for these rows.
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 25, 1).Value.Float.ToString("F4");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 25, 2).Value.Float.ToString("F4");

            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 25, 3).Value.Float.ToString("F4");

            workRow = Grid.Rows[row++];             // HeatSink Temperature
            workRow.Cells[ColumnName].Value = "HeatSink Temp";
            workRow.Cells[ColumnUnits].Value = "⁰C";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;

            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 24, 1).Value.Float.ToString("F1");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 24, 2).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 24, 3).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 6)
            {
                workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 24, 3).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone4].Value = Device.FindParamViaCMI(133, 24, 4).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone5].Value = Device.FindParamViaCMI(133, 24, 5).Value.Float.ToString("F1");
                workRow.Cells[ColumnZone6].Value = Device.FindParamViaCMI(133, 24, 6).Value.Float.ToString("F1");
            }

            workRow = Grid.Rows[row++];             // Monitor Temperature - Register 86 - Location 1
            workRow.Cells[ColumnName].Value = "Monitor Temp. 1";
            workRow.Cells[ColumnUnits].Value = "⁰C";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;

            // Monitor Temp. 1 to 4 read members 90 to 93 in that order, one per row.
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 90, 1).Value.Float.ToString("F1");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 90, 2).Value.Float.ToString("F1");

            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 90, 3).Value.Float.ToString("F1");

            // Monitor Temperature - Register 87 - Location 2
            workRow = Grid.Rows[row++];
            workRow.Cells[ColumnName].Value = "Monitor Temp. 2";
            workRow.Cells[ColumnUnits].Value = "⁰C";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 91, 1).Value.Float.ToString("F1");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 91, 2).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 91, 3).Value.Float.ToString("F1");

            // Monitor Temperature - Register 88 - Location 3
            workRow = Grid.Rows[row++];
            workRow.Cells[ColumnName].Value = "Monitor Temp. 3";
            workRow.Cells[ColumnUnits].Value = "⁰C";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 92, 1).Value.Float.ToString("F1");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 92, 2).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 92, 3).Value.Float.ToString("F1");

            // Monitor Temperature - Register 89 - Location 4
            workRow = Grid.Rows[row++];
            workRow.Cells[ColumnName].Value = "Monitor Temp. 4";
            workRow.Cells[ColumnUnits].Value = "⁰C";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            workRow.Cells[ColumnInner].Value = Device.FindParamViaCMI(133, 93, 1).Value.Float.ToString("F1");
            workRow.Cells[ColumnOuter].Value = Device.FindParamViaCMI(133, 93, 2).Value.Float.ToString("F1");
            if (Talvevan.Services.FeatureSet.Zones == 3) workRow.Cells[ColumnZone3].Value = Device.FindParamViaCMI(133, 93, 3).Value.Float.ToString("F1");


            // The divider is set on the last Monitor Temp row, so it draws between the
            // measurements and the four ratio rows that follow.
            workRow.DividerHeight = 1; // use thicker dividing line at the bottom

            // Each ratio row divides a zone's value by zone 1's value. The Inner cell shows the
            // fixed text 1.0 when zone 1 is positive and 0.0 otherwise, and a zero or negative
            // zone-1 value forces the ratio to 0 instead of dividing. For example, zone 1 at 200
            // and zone 2 at 150 gives 0.750.
            workRow = Grid.Rows[row++];             // Power Ratio
            workRow.Cells[ColumnName].Value = "Power Ratio";
            workRow.Cells[ColumnName].ToolTipText = "Power Ratio (Zn / Z1)";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            float float_value;
            float ratio_value;
            // Power Ratio reads class 129 member 28, which no measurement row above displays, so
            // the grid does not show its inputs.
            float_value = Device.FindParamViaCMI(129, 28, 1).Value.Float;
            if (float_value > 0.0f) ratio_value = Device.FindParamViaCMI(129, 28, 2).Value.Float / float_value; else ratio_value = 0.0f;
            if (float_value > 0.0f) workRow.Cells[ColumnInner].Value = "1.0"; else workRow.Cells[ColumnInner].Value = "0.0";
            workRow.Cells[ColumnOuter].Value = ratio_value.ToString("F3");
            // Ratio rows have no six-zone branch; only three-zone mode adds a ColumnZone3 ratio.
            if (Talvevan.Services.FeatureSet.Zones == 3)
            {
                if (float_value > 0.0f) ratio_value = Device.FindParamViaCMI(129, 28, 3).Value.Float / float_value; else ratio_value = 0.0f;
                workRow.Cells[ColumnZone3].Value = ratio_value.ToString("F3");
            }

            workRow = Grid.Rows[row++];             // Wattage Ratio
            workRow.Cells[ColumnName].Value = "Wattage Ratio";
            workRow.Cells[ColumnName].ToolTipText = "Wattage Ratio (Zn / Z1)";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            // This row uses the same member as the Wattage row, so it can be checked against the
            // wattages shown; 120.0 W over 100.0 W gives 1.200.
            float_value = Device.FindParamViaCMI(133, 53, 1).Value.Float;
            if (float_value > 0.0f) ratio_value = Device.FindParamViaCMI(133, 53, 2).Value.Float / float_value; else ratio_value = 0.0f;
            if (float_value > 0.0f) workRow.Cells[ColumnInner].Value = "1.0"; else workRow.Cells[ColumnInner].Value = "0.0";
            workRow.Cells[ColumnOuter].Value = ratio_value.ToString("F3");
            if (Talvevan.Services.FeatureSet.Zones == 3)
            {
                if (float_value > 0.0f) ratio_value = Device.FindParamViaCMI(133, 53, 3).Value.Float / float_value; else ratio_value = 0.0f;
                workRow.Cells[ColumnZone3].Value = ratio_value.ToString("F3");
            }

            workRow = Grid.Rows[row++];             // Current Ratio
            workRow.Cells[ColumnName].Value = "Current Ratio";
            workRow.Cells[ColumnName].ToolTipText = "Current Ratio (Zn / Z1)";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            // The divisor is the zone-1 Heater Current reading, so the result matches that row's
            // Outer value divided by its Inner value.
            float_value = Device.FindParamViaCMI(133, 49, 1).Value.Float;
            if (float_value > 0.0f) ratio_value = Device.FindParamViaCMI(133, 49, 2).Value.Float / float_value; else ratio_value = 0.0f;
            if (float_value > 0.0f) workRow.Cells[ColumnInner].Value = "1.0"; else workRow.Cells[ColumnInner].Value = "0.0";
            workRow.Cells[ColumnOuter].Value = ratio_value.ToString("F3");
            if (Talvevan.Services.FeatureSet.Zones == 3)
            {
                if (float_value > 0.0f) ratio_value = Device.FindParamViaCMI(133, 49, 3).Value.Float / float_value; else ratio_value = 0.0f;
                workRow.Cells[ColumnZone3].Value = ratio_value.ToString("F3");
            }

            workRow = Grid.Rows[row++];             // Resistance Ratio
            workRow.Cells[ColumnName].Value = "Resistance Ratio";
            workRow.Cells[ColumnName].ToolTipText = "Resistance Ratio (Zn / Z1)";
            workRow.DefaultCellStyle.ForeColor = aColor;
            workRow.Tag = READ_ONLY;
            // The divisor is the zone-1 Heater Resistance reading; if that reading is zero, every
            // ratio in the row shows 0.000.
            float_value = Device.FindParamViaCMI(133, 52, 1).Value.Float;
            if (float_value > 0.0f) ratio_value = Device.FindParamViaCMI(133, 52, 2).Value.Float / float_value; else ratio_value = 0.0f;
            if (float_value > 0.0f) workRow.Cells[ColumnInner].Value = "1.0"; else workRow.Cells[ColumnInner].Value = "0.0";
            workRow.Cells[ColumnOuter].Value = ratio_value.ToString("F3");
            if (Talvevan.Services.FeatureSet.Zones == 3)
            {
                if (float_value > 0.0f) ratio_value = Device.FindParamViaCMI(133, 52, 3).Value.Float / float_value; else ratio_value = 0.0f;
                workRow.Cells[ColumnZone3].Value = ratio_value.ToString("F3");
            }

            // show the interested parameters on trend chart
            DataGridViewCellStyle boldStyle = new DataGridViewCellStyle();
            boldStyle.Font = new Font("Arial", 12);
            boldStyle.Font = new Font(boldStyle.Font, FontStyle.Bold);

            // Copies zone 1 and zone 2 heater current and wattage into AtsZone[0] and AtsZone[1],
            // using the same members as the Heater Current and Wattage rows. AtsZone[2] is set
            // only when Zones is 3, and entries 3 to 7 are not written here.
            AtsZone[0].FilteredHeaterCurrent = Device.FindParamViaCMI(133, 49, 1).Value.Float;
            AtsZone[1].FilteredHeaterCurrent = Device.FindParamViaCMI(133, 49, 2).Value.Float;
            AtsZone[0].FilteredWattage = Device.FindParamViaCMI(133, 53, 1).Value.Float;
            AtsZone[1].FilteredWattage = Device.FindParamViaCMI(133, 53, 2).Value.Float;
            if (Talvevan.Services.FeatureSet.Zones == 3)
            {
                AtsZone[2].FilteredHeaterCurrent = Device.FindParamViaCMI(133, 49, 3).Value.Float;
                AtsZone[2].FilteredWattage = Device.FindParamViaCMI(133, 53, 3).Value.Float;
            }
        }

        /// <summary>
        /// Call once, after Grid has its columns. Each call adds another Click handler, so a second
        /// call would queue the reset write twice per click. Returns without changes if Grid is not
        /// yet assigned.
        /// </summary>
        public void Setup()
        {
            if (Grid == null) return;

            Grid.Click += new System.EventHandler(Grid_Click);

            // Every layout except six-zone hides the four extra zone columns; three-zone mode then
            // makes ColumnZone3 visible again below.
            if (Talvevan.Services.FeatureSet.Zones != 6)
            {
                Grid.Columns[ColumnZone3].Visible = false;
                Grid.Columns[ColumnZone4].Visible = false;
                Grid.Columns[ColumnZone5].Visible = false;
                Grid.Columns[ColumnZone6].Visible = false;
            }

            if (Talvevan.Services.FeatureSet.Zones == 3)
            {
                // The Name column takes Fill so it absorbs spare width, and users cannot resize
                // rows or columns in this mode.
                Grid.Columns[ColumnName].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;  // Full fill the First (name) column
                Grid.AllowUserToResizeColumns = false;
                Grid.AllowUserToResizeRows = false;
                TableLayoutPanel theParent = Grid.Parent as TableLayoutPanel;
                theParent = theParent.Parent as TableLayoutPanel;


                DataGridViewColumn priorColumn = Grid.Columns[ColumnZone3];
                // DisplayIndex 3, the value of ColumnUnits, moves the zone-3 column to sit right
                // after Outer and pushes Units one place right. Its Index stays 5, and that is
                // what RefreshGrid uses for its cells.
                priorColumn.DisplayIndex = ColumnUnits;

                Grid.Columns[ColumnZone3].Visible = true;

                Grid.Columns[ColumnInner].HeaderText = "Zone 1";
                Grid.Columns[ColumnOuter].HeaderText = "Zone 2";
                Grid.Columns[ColumnZone3].HeaderText = "Zone 3";
                // Minimum widths keep the three zone columns and the name column readable once the
                // rest size to their content.
                Grid.Columns[ColumnName].MinimumWidth = 100;
                Grid.Columns[ColumnInner].MinimumWidth = 55;
                Grid.Columns[ColumnOuter].MinimumWidth = 55;
                Grid.Columns[ColumnZone3].MinimumWidth = 55;


                // Every column except Name sizes to its content. Sorting is turned off on every
                // column, so a header click cannot reorder rows that RefreshGrid addresses by
                // position. Only ColumnShow stays editable. These settings apply only in
                // three-zone mode.
                foreach (DataGridViewColumn aColumn in Grid.Columns)
                {
                    if (aColumn.Index != ColumnName) aColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    aColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    if (aColumn.Index == ColumnShow) aColumn.ReadOnly = false; else aColumn.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Acts only on the first entry of SelectedCells, and only when its text is exactly Click
        /// (case-sensitive). The cell's ColumnIndex is passed on as the channel, so a cell in
        /// ColumnOuter sends channel 2.
        /// </summary>
        private void Grid_Click(object sender, System.EventArgs e)
        {

            if (Grid.SelectedCells.Count > 0 && Grid.SelectedCells[0].Value != null)
            {
                string sCellStr = Grid.SelectedCells[0].Value.ToString();

                if (sCellStr == "Click")
                {
                    WriteResetCommand(Grid.SelectedCells[0].ColumnIndex);
                }
            }
        }
        /// <summary>
        /// Builds one WriteSingle transaction for class 133, member 64 at the given instance,
        /// carrying a WideEnum value, and passes it to the device's transaction manager through
        /// QueueRequest. ReadCallback points to WriteAtsResponse.
        /// </summary>
        private void WriteResetCommand(int Channel)
        {
            Transaction aTrans = new Transaction(); // Simple broadcast request to write a tweak values

            if (Device == null) return;

            aTrans.Command = "WriteSingle";
            // The channel narrows to a byte; column indices 0 to 8 fit without loss.
            aTrans.Instance = (byte)Channel;
            aTrans.Class = 133;
            aTrans.ReadCallback = WriteAtsResponse;
            aTrans.Member = 64;
            aTrans.CoeIndex = (byte)133;
            aTrans.Device = Device;
            aTrans.Address = Device.DeviceInfo.WatbusAddress;
            aTrans.DataType = "WideEnum";
            aTrans.UWordValue = 0x006a;
            aTrans.EcatDevice = Device.EtherCATDevice;
            // EcatAddress is filled only when the device has an EtherCAT device object; otherwise
            // it keeps its default.
            if (aTrans.EcatDevice != null ) aTrans.EcatAddress = Device.EtherCATDevice.FixedAddress;
            aTrans.WatbusDevice = Device.WatbusDevice;  
            aTrans.Connection = Device.MyWatbusConnection;
            Device.TransManagerRef.QueueRequest(aTrans);
        }

        /// <summary>
        /// This is set as the reset transaction's ReadCallback. Its body is empty, so a reply
        /// changes nothing here, and the grid shows new values only on the next RefreshGrid.
        /// </summary>
        public void WriteAtsResponse(Transaction Trans)
        {
        }

        /// <summary>
        /// Picks a step from the current Y span, coarser for wider spans, adds it to the maximum
        /// and rounds to one decimal. For example, minimum 0 and maximum 100 give a span of 100,
        /// which is not above 100, so the step is 5 and the new maximum is 105. Spans of 10 or less
        /// step by 1, and the largest step is 100, for spans over 1000. Returns the maximum now in
        /// effect.
        /// </summary>
        public double ChartIncMax() // Increase the Max of the y-axis
        {
            double sw; // Scalewidth
            double range;

            range = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;

            if (range > 1000.0)
            {
                sw = 100.0;
            }
            else if (range > 500.0)
            {
                sw = 50.0;
            }
            else if (range > 100.0)
            {
                sw = 20.0;
            }
            else if (range > 20.0)
            {
                sw = 5.0;
            }
            else if (range > 10.0)
            {
                sw = 2.0;
            }
            else
            {
                sw = 1.0;
            }

            double aMaximum = Chart.ChartAreas[0].AxisY.Maximum + sw;

            aMaximum = Math.Round(aMaximum, 1);
            // The new value is kept only when it is above the minimum, so this method never leaves
            // Maximum at or below Minimum.
            if (aMaximum > Chart.ChartAreas[0].AxisY.Minimum) Chart.ChartAreas[0].AxisY.Maximum = aMaximum;
                       
            return Chart.ChartAreas[0].AxisY.Maximum;
        }
        /// <summary>
        /// Uses the same step table plus a step of 1000 for spans over 3000, and a step of 0 once
        /// the span is 1 or less, so the maximum stops shrinking there. For example, minimum 0 and
        /// maximum 50 give a step of 5 and a new maximum of 45.
        /// </summary>
        public double ChartDecMax() // Decrease the Max of the y-axis
        {
            double sw; // Scalewidth
            double range;

            range = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;

            if (range > 3000.0)
            {
                sw = 1000.0;
            }
            else if (range > 1000.0)
            {
                sw = 100.0;
            }
            else if (range > 500.0)
            {
                sw = 50.0;
            }
            else if (range > 100.0)
            {
                sw = 20.0;
            }
            else if (range > 20.0)
            {
                sw = 5.0;
            }
            else if (range > 10.0)
            {
                sw = 2.0;
            }
            else if (range > 1.0)
            {
                sw = 1.0;
            }
            else
            {
                sw = 0.0;
            }

            double aMaximum = Chart.ChartAreas[0].AxisY.Maximum - sw;

            aMaximum = Math.Round(aMaximum, 1);

            // Each step is smaller than its span, so this guard mostly catches rounding. With
            // minimum 1.0 and maximum 1.04 the step is 0, rounding gives 1.0, which is not above
            // the minimum, so the axis stays at 1.04.
            if (aMaximum > Chart.ChartAreas[0].AxisY.Minimum) Chart.ChartAreas[0].AxisY.Maximum = aMaximum;
                       
            return Chart.ChartAreas[0].AxisY.Maximum;
        }

        /// <summary>
        /// Raises the Y minimum using the ChartDecMax step table, rounds to one decimal, and
        /// applies the result only while it stays below the maximum. For example, minimum 0 and
        /// maximum 600 give a span of 600, a step of 50 and a new minimum of 50. Any exception
        /// inside the try is swallowed, and the return reads the axis minimum as it stands after
        /// the attempt.
        /// </summary>
        public double ChartIncMin() // Increase the Min of the y-axis
        {
            try
            {
                double sw; // Scalewidth
                double range;

                range = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;


                if (range > 3000.0)
                {
                    sw = 1000.0;
                }
                else if (range > 1000.0)
                {
                    sw = 100.0;
                }
                else if (range > 500.0)
                {
                    sw = 50.0;
                }
                else if (range > 100.0)
                {
                    sw = 20.0;
                }
                else if (range > 20.0)
                {
                    sw = 5.0;
                }
                else if (range > 10.0)
                {
                    sw = 2.0;
                }
                else if (range > 1.0)
                {
                    sw = 1.0;
                }
                else
                {
                    sw = 0.0;
                }

                double aMinimum = Chart.ChartAreas[0].AxisY.Minimum + sw;
                aMinimum = Math.Round(aMinimum, 1);
                if (aMinimum < Chart.ChartAreas[0].AxisY.Maximum) Chart.ChartAreas[0].AxisY.Minimum = aMinimum;
            }

            catch { }

            return Chart.ChartAreas[0].AxisY.Minimum;
        }
        /// <summary>
        /// Lowers the Y minimum. The smallest step here is 1, used for any span of 10 or less, so
        /// the minimum keeps moving even on very narrow spans and can go negative. For example,
        /// minimum 0 and maximum 5 give a new minimum of -1. Exceptions inside the try are
        /// swallowed, as in ChartIncMin.
        /// </summary>
        public double ChartDecMin() // Decrease the Min of the y-axis
        {
            try
            {
                double sw; // Scalewidth
                double range;

                range = Chart.ChartAreas[0].AxisY.Maximum - Chart.ChartAreas[0].AxisY.Minimum;

                if (range > 3000.0)
                {
                    sw = 1000.0;
                }
                else if (range > 1000.0)
                {
                    sw = 100.0;
                }
                else if (range > 500.0)
                {
                    sw = 50.0;
                }
                else if (range > 100.0)
                {
                    sw = 20.0;
                }
                else if (range > 20.0)
                {
                    sw = 5.0;
                }
                else if (range > 10.0)
                {
                    sw = 2.0;
                }
                else
                {
                    sw = 1.0;
                }

                double aMinimum = Chart.ChartAreas[0].AxisY.Minimum - sw;

                aMinimum = Math.Round(aMinimum, 1);
                if (aMinimum < Chart.ChartAreas[0].AxisY.Maximum) Chart.ChartAreas[0].AxisY.Minimum = aMinimum;
            }

            catch {}

            return Chart.ChartAreas[0].AxisY.Minimum;
        }


        /// <summary>
        /// Works on the X axis: raises its Minimum by a step chosen from the X span and rounds it
        /// to a whole number, leaving Maximum unchanged. For example, minimum 0 and maximum 600
        /// give a step of 50 and a new minimum of 50. Spans of 1 or less give a step of 0.
        /// </summary>
        public double ChartIncTime() // Increase the amount of time in the display
        {
            double sw; // Scalewidth
            double range;

            range = Chart.ChartAreas[0].AxisX.Maximum - Chart.ChartAreas[0].AxisX.Minimum;

            if (range > 3000.0)
            {
                sw = 1000.0;
            }
            else if (range > 1000.0)
            {
                sw = 100.0;
            }
            else if (range > 500.0)
            {
                sw = 50.0;
            }
            else if (range > 100.0)
            {
                sw = 20.0;
            }
            else if (range > 20.0)
            {
                sw = 5.0;
            }
            else if (range > 10.0)
            {
                sw = 2.0;
            }
            else if (range > 1.0)
            {
                sw = 1.0;
            }
            else
            {
                sw = 0.0;
            }

            Chart.ChartAreas[0].AxisX.Minimum += sw;
            // Rounding to zero decimals keeps the X minimum whole; 12.6 plus a step of 2 becomes
            // 15.
            Chart.ChartAreas[0].AxisX.Minimum = Math.Round(Chart.ChartAreas[0].AxisX.Minimum, 0);
            
            return Chart.ChartAreas[0].AxisX.Minimum;
        }

        /// <summary>
        /// Lowers the X minimum by the same step table and rounds to a whole number. Nothing here
        /// stops it going below zero; ChartZeroTime resets it to 0.
        /// </summary>
        public double ChartDecTime() // Decrease the amount of time in the display
        {
            double sw; // Scalewidth
            double range;

            range = Chart.ChartAreas[0].AxisX.Maximum - Chart.ChartAreas[0].AxisX.Minimum;

            if (range > 3000.0)
            {
                sw = 1000.0;
            }
            else if (range > 1000.0)
            {
                sw = 100.0;
            }
            else if (range > 500.0)
            {
                sw = 50.0;
            }
            else if (range > 100.0)
            {
                sw = 20.0;
            }
            else if (range > 20.0)
            {
                sw = 5.0;
            }
            else if (range > 10.0)
            {
                sw = 2.0;
            }
            else if (range > 1.0)
            {
                sw = 1.0;
            }
            else
            {
                sw = 0.0;
            }

            Chart.ChartAreas[0].AxisX.Minimum -= sw;

            Chart.ChartAreas[0].AxisX.Minimum = Math.Round(Chart.ChartAreas[0].AxisX.Minimum, 0);

            return Chart.ChartAreas[0].AxisX.Minimum;
        }
        /// <summary>
        /// Sets only the X minimum; the X maximum and both Y limits are left as they are.
        /// </summary>
        public double ChartZeroTime() // Return the min back to zero
        {
            Chart.ChartAreas[0].AxisX.Minimum = 0.0;
            return Chart.ChartAreas[0].AxisX.Minimum;
        }

        /// <summary>
        /// Values 0 to 7 match the three-bit field in bits 16 to 18 of the status word read by
        /// UpdateSlaveStatusBits, and codes 0 to 3 all mean no line voltage. The last member equals
        /// 8, one past the field's range, so the masked value never selects it.
        /// </summary>
        private enum eFuseStatus : byte
        {
            eFUSE_STATUS_NO_POWER_000,
            eFUSE_STATUS_NO_POWER_001,
            eFUSE_STATUS_NO_POWER_010,
            eFUSE_STATUS_NO_POWER_011,
            eFUSE_STATUS_BOTH_OPEN,
            eFUSE_STATUS_F1_OPEN,
            eFUSE_STATUS_F2_OPEN,
            eFUSE_STATUS_OK,
            eFUSE_STATUS_NUMBER_OF
        }
        /// <summary>
        /// Writes the word as eight hex digits and builds a tooltip with one line per named bit, in
        /// this order: bits 0 to 15, the fuse field, then bits 29 to 31. Bits 19 to 28 add nothing.
        /// Static, so it needs no instance. For example, 0x80070001 lists HWOC Fault, Both fuses
        /// are OK and ATS Ready.
        /// </summary>
        public static void UpdateSlaveStatusBits(DataGridViewCell Cell, long Value)
        {
            // X8 pads to at least eight digits, so 1 becomes 0x00000001; bits above 31 of the long
            // would add more digits.
            Cell.Value = string.Format("0x{0:X8}", Value);

            // Only the low 32 bits decide whether a tooltip is built, and a zero low word clears
            // any earlier tooltip.
            if ((Value & 0xFFFF_FFFF) == 0)
            {
                Cell.ToolTipText = string.Empty;
            }
            else
            {
                StringBuilder tooltip = new StringBuilder();

                if ((Value & 0x0000_0001) > 0) tooltip.Append("0x0000 0001=HWOC Fault" + Environment.NewLine);
                if ((Value & 0x0000_0002) > 0) tooltip.Append("0x0000 0002=Bridge OverTemp" + Environment.NewLine);
                if ((Value & 0x0000_0004) > 0) tooltip.Append("0x0000 0004=MCU OverTemp" + Environment.NewLine);
                if ((Value & 0x0000_0008) > 0) tooltip.Append("0x0000 0008=MCU OverTemp Warning" + Environment.NewLine);
                if ((Value & 0x0000_0010) > 0) tooltip.Append("0x0000 0010=5V Supply < 4.8" + Environment.NewLine);
                if ((Value & 0x0000_0020) > 0) tooltip.Append("0x0000 0020=5V Supply < 4.6" + Environment.NewLine);
                if ((Value & 0x0000_0040) > 0) tooltip.Append("0x0000 0040=5V Supply < 4.4" + Environment.NewLine);
                if ((Value & 0x0000_0080) > 0) tooltip.Append("0x0000 0080=5V Supply < 4.2" + Environment.NewLine);
                if ((Value & 0x0000_0100) > 0) tooltip.Append("0x0000 0100=OverCurrent > 0.05 %" + Environment.NewLine);
                if ((Value & 0x0000_0200) > 0) tooltip.Append("0x0000 0200=OverCurrent > 0.1 %" + Environment.NewLine);
                if ((Value & 0x0000_0400) > 0) tooltip.Append("0x0000 0400=OverCurrent > 0.2 %" + Environment.NewLine);
                if ((Value & 0x0000_0800) > 0) tooltip.Append("0x0000 0800=OverCurrent > 0.5 %" + Environment.NewLine);
                if ((Value & 0x0000_1000) > 0) tooltip.Append("0x0000 1000=OverCurrent > 1 %" + Environment.NewLine);
                if ((Value & 0x0000_2000) > 0) tooltip.Append("0x0000 2000=OverCurrent > 2 %" + Environment.NewLine);
                if ((Value & 0x0000_4000) > 0) tooltip.Append("0x0000 4000=OverCurrent > 5 %" + Environment.NewLine);
                if ((Value & 0x0000_8000) > 0) tooltip.Append("0x0000 8000=OverCurrent > 10 %" + Environment.NewLine);

                // Any non-zero word gets exactly one fuse line, because the three-bit field can
                // only be 0 to 7 and each of those values has a case. A word with only bit 0 set
                // therefore also reports No line voltage. The code prints as four hex digits
                // followed by 0000 to match its bit position, so code 5 reads 0x0005 0000.
                eFuseStatus FuseStatus = (eFuseStatus)((byte)((Value >> 16) & 0x7));
                switch (FuseStatus)
                {
                    case eFuseStatus.eFUSE_STATUS_NO_POWER_000:
                    case eFuseStatus.eFUSE_STATUS_NO_POWER_001:
                    case eFuseStatus.eFUSE_STATUS_NO_POWER_010:
                    case eFuseStatus.eFUSE_STATUS_NO_POWER_011:
                        tooltip.Append($"0x{(byte)FuseStatus:X4} 0000=No line voltage{Environment.NewLine}");
                        break;
                    case eFuseStatus.eFUSE_STATUS_BOTH_OPEN:
                        tooltip.Append($"0x{(byte)FuseStatus:X4} 0000=Both fuses are open{Environment.NewLine}");
                        break;
                    case eFuseStatus.eFUSE_STATUS_F1_OPEN:
                        tooltip.Append($"0x{(byte)FuseStatus:X4} 0000=Fuse F1 is open{Environment.NewLine}");
                        break;
                    case eFuseStatus.eFUSE_STATUS_F2_OPEN:
                        tooltip.Append($"0x{(byte)FuseStatus:X4} 0000=Fuse F2 is open{Environment.NewLine}");
                        break;
                    case eFuseStatus.eFUSE_STATUS_OK:
                        tooltip.Append($"0x{(byte)FuseStatus:X4} 0000=Both fuses are OK{Environment.NewLine}");
                        break;
                }

                // These top three bits are tested separately from the fuse field and can each add
                // a line.
                if ((Value & 0x2000_0000) > 0) tooltip.Append("0x2000 0000=Self-Calibration Running" + Environment.NewLine);
                if ((Value & 0x4000_0000) > 0) tooltip.Append("0x4000 0000=Self-Calibration Done" + Environment.NewLine);
                if ((Value & 0x8000_0000) > 0) tooltip.Append("0x8000 0000=ATS Ready" + Environment.NewLine);

                // Drops the newline after the last line so the tooltip does not end in a blank
                // line; the length check stops the length going negative.
                if (tooltip.Length >= Environment.NewLine.Length) tooltip.Length -= Environment.NewLine.Length;
                Cell.ToolTipText = tooltip.ToString();
            }
        }
    }
}
