/*
 * Prepares the loop-tuning view by colouring the input chart's first two series and seeding each
 * with three fixed points, then writing row labels into the PID grid and the input-values grid.
 * SetupGridsAndCharts is the entry point; it needs InputChart, PidGrid and InputValuesGrid
 * assigned, and InputChart must hold at least two series.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan.Services
{
    class cLoopTuning
    {
        /// <summary>
        /// Row positions in PidGrid; SetupPidGrid adds exactly four rows, so these indices exist.
        /// </summary>
        private const int dROW_PROPBAND = 0;
        private const int dROW_INTEGRAL = 1;
        private const int dROW_DERIVATIVE = 2;
        private const int dROW_TUNE_STATUS = 3;

        /// <summary>
        /// Row positions in InputValuesGrid, matching the six rows SetupInputValusGrid adds in this
        /// order.
        /// </summary>
        private const int dROW_SP = 0;
        private const int dROW_PV = 1;
        private const int dROW_PV_STATUS = 2;
        private const int dROW_LOOP_STATUS = 3;
        private const int dROW_LOOP_MODE = 4;
        private const int dDEVICE_STATE = 5;


        public DataGridView InputValuesGrid;
        public DataGridView InputMappingGrid;
        public DataGridView OutputValuesGrid;
        public DataGridView OutputMappingGrid;
        public DataGridView PidGrid;
        public Chart InputChart;
        public Chart OuptutChart;

        private Series InputSeries;
        private Series SpSeries;

        public void SetupGridsAndCharts()
        {
            SetupCharts();
            SetupPidGrid();
            SetupInputValusGrid();
        }

        private void SetupCharts()
        {
            // Series 0 is drawn dark red and series 1 blue. The points added below are fixed
            // sample values, not readings.
            InputSeries = InputChart.Series[0];
            SpSeries = InputChart.Series[1];
            SpSeries.Color = System.Drawing.Color.Blue;
            InputSeries.Color = System.Drawing.Color.DarkRed;
            InputSeries.Points.AddXY(1, 4.0);
            InputSeries.Points.AddXY(2, 5.2);
            InputSeries.Points.AddXY(3, 6.9);
            SpSeries.Points.AddXY(1, 10);
            SpSeries.Points.AddXY(2, 10.2);
            SpSeries.Points.AddXY(3, 10.9);
        }

        private void SetupPidGrid()
        {
            // Rows must exist before their labels are set, and each label goes in column 0, so the
            // grid needs at least one column.
            PidGrid.Rows.Add();
            PidGrid.Rows.Add();
            PidGrid.Rows.Add();
            PidGrid.Rows.Add();
            PidGrid.Rows[dROW_PROPBAND].Cells[0].Value = "Propband";
            PidGrid.Rows[dROW_INTEGRAL].Cells[0].Value = "Integral";
            PidGrid.Rows[dROW_DERIVATIVE].Cells[0].Value = "Derivative";
            PidGrid.Rows[dROW_TUNE_STATUS].Cells[0].Value = "Tune Status";

        }

        private void SetupInputValusGrid()
        {
            InputValuesGrid.Rows.Add();
            InputValuesGrid.Rows.Add();
            InputValuesGrid.Rows.Add();
            InputValuesGrid.Rows.Add();
            InputValuesGrid.Rows.Add();
            InputValuesGrid.Rows.Add();
            InputValuesGrid.Rows[dROW_SP].Cells[0].Value = "Set Point";
            InputValuesGrid.Rows[dROW_PV].Cells[0].Value = "Process Temperature";
            InputValuesGrid.Rows[dROW_PV_STATUS].Cells[0].Value = "Sensor Status";
            InputValuesGrid.Rows[dROW_LOOP_STATUS].Cells[0].Value = "Loop State";
            InputValuesGrid.Rows[dROW_LOOP_MODE].Cells[0].Value = "Loop Mode";
            InputValuesGrid.Rows[dDEVICE_STATE].Cells[0].Value = "Device State";
        }
    }
}
