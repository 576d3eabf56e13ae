/*
 * Shows and edits the settings of eight consecutive print instances, held in class 200 of a Watbus
 * device, in a WinForms DataGridView. BuildGrid lays out 26 labelled rows, with each print's value
 * in an odd column and its unit text in the even column to its right. RefreshGrid is throttled by
 * RefreshGridCounter; it reads each print's type and hands the column to a per-type routine that
 * fills, grays and locks cells. Cells the user edits turn red, and a red cell shields its whole
 * column from refresh. SaveToDevice reads every column back, queues values per type through
 * WritePrintValue, sends each column's batch with FlushWriteBuffer and arms the counter for a
 * later re-read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Talvevan.EZZone.Watbus;
using System.Windows.Forms;
using System.Drawing;
using Talvevan.Services;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Grid and Dev must be assigned before BuildGrid. RefreshGrid and the per-type routines index
    /// rows up to 25, so they depend on BuildGrid having added its rows first.
    /// </summary>
    public class PrintsClass
    {
        /// <summary>
        /// Row indexes of the grid, matching the order in which BuildGrid appends its 26 rows.
        /// Several of these constants are also passed purely for their numeric value, as column
        /// numbers or as class 200 member ids, so changing one also moves those uses.
        /// </summary>
        private const int ROW_PRINT_TYPE        = 0;
        /// <summary>
        /// Column 0 holds the row labels. Its per-row ForeColor is the reference colour that value
        /// cells are reset to once they are saved or shown as active.
        /// </summary>
        private const int COL_PARAM             = 0;

        private const int ROW_RAMP_RATE         = 1;
        /// <summary>
        /// Shares index 1 with ROW_RAMP_RATE, so both name the same grid row.
        /// </summary>
        private const int ROW_STARTUP_RATE      = 1;

        private const int ROW_P                 = 2;
        private const int ROW_I                 = 3;
        private const int ROW_D                 = 4;

        /// <summary>
        /// Exit 1 occupies rows 5 to 8 and exit 2 rows 9 to 12. DisplayExitCondition fills them
        /// from members 26 to 29 and 30 to 33.
        /// </summary>
        private const int ROW_EXIT_1_CONDITION  = 5;
        private const int ROW_EXIT_1_ABS_VALUE  = 6;
        private const int ROW_EXIT_1_REL_VALUE  = 7;
        private const int ROW_EXIT_1_NEXT_PRINT = 8;

        private const int ROW_EXIT_2_CONDITION  = 9;
        private const int ROW_EXIT_2_ABS_VALUE  = 10;
        private const int ROW_EXIT_2_REL_VALUE  = 11;
        private const int ROW_EXIT_2_NEXT_PRINT = 12;

        private const int ROW_MAX_RATE          = 13;
        private const int ROW_MAX_DELTA         = 14;

        /// <summary>
        /// Rows 15 to 18 hold the entry-action group. Row 15 holds the combo cells, and
        /// DisplayStartAction fills rows 15 to 18 from members 18, 19, 21 and 20.
        /// </summary>
        private const int ROW_TI_ACTION         = 15;
        private const int ROW_TI_SCALE          = 16;
        private const int ROW_TI_CONST          = 17;
        private const int ROW_TI_OFFSET         = 18;

        private const int ROW_START_PERCENT     = 19;
        private const int ROW_END_PERCENT       = 20;

        private const int ROW_SP_DROP           = 21;

        private const int ROW_MIN_TIME          = 22;
        private const int ROW_MAX_CURRENT       = 23;
        private const int ROW_REDUCTION_BAND    = 24;

        /// <summary>
        /// This is the last row, so BuildGrid leaves 25 in MaxRowIndex. The value 25 is also the
        /// member id read for the Ramp Rate row.
        /// </summary>
        private const int ROW_TRACE_GAIN        = 25;

        #region Fields
        /// <summary>
        /// Must be set before BuildGrid, which attaches the visibility, parsing and value-changed
        /// handlers to this grid.
        /// </summary>
        public DataGridView Grid;
        /// <summary>
        /// Source of cached members, looked up with FindParamViaCMI(class, member, instance), and
        /// target of WriteRandom and WriteSingle.
        /// </summary>
        public DeviceClass Dev;
        private byte Instance;
        /// <summary>
        /// Index of the last grid row, set to 25 by BuildGrid. RefreshPrintGridOff uses it as the
        /// exclusive upper bound of its clearing loop.
        /// </summary>
        private int MaxRowIndex;
        /// <summary>
        /// Pending writes that WritePrintValue appends to. FlushWriteBuffer sends the whole list in
        /// one WriteRandom call and starts a new one.
        /// </summary>
        private List<WatbusAttributes> WriteList = new List<WatbusAttributes>();
        /// <summary>
        /// Countdown that gates RefreshGrid. With 2 or 3 it skips 1 or 2 calls and repaints on the
        /// next, then sits at 0 so later calls return at once until something sets it again.
        /// </summary>
        public int RefreshGridCounter = 0;

        /// <summary>
        /// Set true on becoming visible, after SaveToDevice and in WriteComplete. This class only
        /// ever sets it.
        /// </summary>
        public bool PollAllPrintsFlag;
        /// <summary>
        /// Shifts every print instance. With 0 the columns 1 to 15 map to instances 1 to 8; with 8
        /// they map to 9 to 16.
        /// </summary>
        public byte PrintOffset;
        /// <summary>
        /// Latched true by RefreshGrid when class 129, member 112, instance 1 exists; nothing here
        /// sets it back to false. WriteOptiParams writes nothing while it is false.
        /// </summary>
        public bool HasOptiRamp = false;
        #endregion

        /// <summary>
        /// Only stores the argument. Grid, Dev and PrintOffset are assigned separately through the
        /// public fields.
        /// </summary>
        public PrintsClass(byte Inst)
        {
            Instance = Inst;
        }

        /// <summary>
        /// Returns without effect if Grid or Dev is null. Each Rows.Add appends, so after
        /// Rows.Clear the n-th added row gets index n, matching the ROW_ constants.
        /// </summary>
        public void BuildGrid()
        {
            DataGridViewRow tempRow;
            Color paramColor = Color.Black;
            DataGridViewComboBoxCell ColumnCombo;
            byte comboIndex;

            if (Grid == null || Dev == null)
                return;

            // The handlers are added, not replaced, on every call. Both CellParsing and
            // CellValueChanged route into the red-marking handler.
            Grid.VisibleChanged += new System.EventHandler(this.Grid_VisibleChanged);
            Grid.CellParsing += new DataGridViewCellParsingEventHandler(Grid_CurrentCellChanged);
            Grid.CellValueChanged += new DataGridViewCellEventHandler(Grid_CurrentCellChanged);
            // Clearing first makes the first added row index 0, which the ROW_ constants assume.
            Grid.Rows.Clear();

            // Row Print Type -----------------------------------------------
            int rowIndex = Grid.Rows.Add();
            // Row 0 holds each print's type, and RefreshGrid and SaveToDevice key everything else
            // off it.
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[COL_PARAM].Value = "Type";

            // ROW_TI_ACTION supplies 15 as the last print column, so columnIndex takes 3, 5, 7 and
            // so on up to 15, giving seven combo cells. The later combo loops use the same bounds.
            for (int columnIndex = 3; columnIndex <= ROW_TI_ACTION; columnIndex += 2)
            {
                // Every column gets its own new cell object, because a cell instance can occupy
                // only one grid position.
                ColumnCombo = new DataGridViewComboBoxCell();

                // From Off up to and including Recovery
                for (comboIndex = 0; comboIndex < ROW_EXIT_2_REL_VALUE; comboIndex++)
                    ColumnCombo.Items.Add(PrintTypeAsString(comboIndex));

                // The constants are used only for their values 12 and 13, adding OptiRamp and
                // VarOptiRamp. Code 11 is left out because the loop above stops at 10.
                ColumnCombo.Items.Add(PrintTypeAsString(ROW_EXIT_2_NEXT_PRINT)); // OptiRamp
                ColumnCombo.Items.Add(PrintTypeAsString(ROW_MAX_RATE)); // VarOptiRamp
                // Removes "Rate" (code 2). The list ends as Off, SoftStart, PID, Manual, Remote%,
                // PowerUp, Ramp, VarRamp, Shutdown, Recovery, OptiRamp and VarOptiRamp, which are
                // 12 items.
                ColumnCombo.Items.Remove(PrintTypeAsString(2));

                ColumnCombo.FlatStyle = FlatStyle.Flat;
                // Replaces the default text cell in row 0 at this column with the combo.
                Grid.Rows[0].Cells[columnIndex] = ColumnCombo;
            }

            // Row Ramp
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            // Row 1 is filled with member 25 by most of the type routines. Only its unit text
            // changes between %/min, V/min and ⁰C/min.
            tempRow.Cells[COL_PARAM].Value = "Ramp Rate";

            // Print Entry Condition
            paramColor = Color.Blue;
            // Rows 2 to 4 are added in the order P, I, D, matching ROW_P, ROW_I and ROW_D. The
            // blue label colour is what DisplayPid copies when it un-grays them.
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Propband";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Integral";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Derivative";

            // Exit Row1
            paramColor = Color.Purple;
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Exit Condition 1";

            // ROW_EXIT_2_REL_VALUE is used for its value 11, which bounds the list at condition
            // codes 0 to 11.
            for (int columnIndex = 3; columnIndex <= ROW_TI_ACTION; columnIndex += 2)
            {
                // Items are added in code order, so an item's position equals the condition code
                // that WriteExitCondition maps it back to.
                ColumnCombo = new DataGridViewComboBoxCell();


                // From None up to and including All Below
                for (comboIndex = 0; comboIndex <= ROW_EXIT_2_REL_VALUE; comboIndex++)
                    ColumnCombo.Items.Add(ExitConditionAsString(comboIndex));

                ColumnCombo.FlatStyle = FlatStyle.Flat;
                // Row 5 is ROW_EXIT_1_CONDITION. Its combos are grayed by RefreshPrintGridOff and
                // recoloured by the ramp-like routines.
                Grid.Rows[ROW_EXIT_1_CONDITION].Cells[columnIndex] = ColumnCombo;
            }

            // Rows 6 to 8 follow in the order absolute value, relative value, next print, matching
            // ROW_EXIT_1_ABS_VALUE to ROW_EXIT_1_NEXT_PRINT.
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Absolute Value 1";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Relative Value 1";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Next Print 1";

            // Exit Row2
            paramColor = Color.Green;
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Exit Condition 2";

            // Same list as exit 1: condition codes 0 to 11.
            for (int columnIndex = 3; columnIndex <= ROW_TI_ACTION; columnIndex += 2)
            {
                // This combo carries the same 12 items in the same order, so exit 2 uses the same
                // code mapping as exit 1.
                ColumnCombo = new DataGridViewComboBoxCell();

                for (comboIndex = 0; comboIndex <= ROW_EXIT_2_REL_VALUE; comboIndex++)
                    ColumnCombo.Items.Add(ExitConditionAsString(comboIndex));

                ColumnCombo.FlatStyle = FlatStyle.Flat;
                // Row 9 is ROW_EXIT_2_CONDITION, so rows 10 to 12 below line up with the exit 2
                // constants.
                Grid.Rows[ROW_EXIT_2_CONDITION].Cells[columnIndex] = ColumnCombo;
            }

            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Absolute Value 2";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Relative Value 2";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Next Print 2";

            // Max Rate/Delta
            paramColor = Color.Blue;
            // Rows 13 and 14 are only filled by RefreshPrintGridSoftStart, from members 35 and 34.
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Max Rate";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Max Delta";

            // Initial SP Action
            paramColor = Color.DarkRed;
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            // The group's label colour, DarkRed, is also copied onto the exit-condition combos by
            // the ramp, PID and shutdown routines.
            tempRow.Cells[0].Value = "I Entry Action";

            // Four items, None, Set, Shift and Scale, in code order 0 to 3, matching
            // StartActionAsString and WriteStartEntryType.
            for (int columnIndex = 3; columnIndex <= ROW_TI_ACTION; columnIndex += 2)
            {
                ColumnCombo = new DataGridViewComboBoxCell();

                for (comboIndex = 0; comboIndex <= 3; comboIndex++)
                    ColumnCombo.Items.Add(StartActionAsString(comboIndex));

                ColumnCombo.FlatStyle = FlatStyle.Flat;
                // Row 15 is ROW_TI_ACTION.
                Grid.Rows[ROW_TI_ACTION].Cells[columnIndex] = ColumnCombo;
            }

            // Rows 16 to 18 follow in the order Scale, Constant, Offset, matching ROW_TI_SCALE,
            // ROW_TI_CONST and ROW_TI_OFFSET.
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Scale";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Constant";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Offset";

            // SoftStart
            paramColor = Color.DarkGreen;
            // Rows 19 and 20 are only shown with values in SoftStart prints, and are blanked and
            // locked for PowerUp and Recovery prints.
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Start %";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "End %";

            // SoftStart/Recovery
            paramColor = Color.Black;
            // SP Drop (row 21) is only filled in Recovery prints. Min Time (row 22) is filled in
            // SoftStart prints.
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "SP Drop";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Min Time";

            // OptiRamp
            paramColor = Color.Blue;
            // Rows 23 to 25 carry values only for OptiRamp and VarOptiRamp prints; the other
            // ramp-like routines blank them.
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Max Current";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Reduction Band";
            rowIndex = Grid.Rows.Add();
            tempRow = Grid.Rows[rowIndex];
            tempRow.DefaultCellStyle.ForeColor = paramColor;
            tempRow.Cells[0].Value = "Trace Gain";
            // MaxRowIndex is set to 25 here, the index of the last row.
            MaxRowIndex = rowIndex;

            //--------------------------------------------------------

            RefreshGridCounter = 2;     // after loading the screen for the first time we need to have two passes before we stop.

        }

        /// <summary>
        /// Ignores the event arguments and acts on the first selected cell. Turning a cell red
        /// marks an edit not yet sent; RefreshGrid then leaves the whole column alone until a save
        /// restores the label colours.
        /// </summary>
        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (Grid.SelectedCells.Count > 0)
            {
                // Column 0 holds the labels, which are never marked.
                if (Grid.SelectedCells[0].ColumnIndex > COL_PARAM)
                {
                    // The constants here are used only for their values 10, 12, 14 and 16, so the
                    // test covers every even column from 2 to 16. Those columns hold unit text.
                    if ((Grid.SelectedCells[0].ColumnIndex == 2) || (Grid.SelectedCells[0].ColumnIndex == 4) ||
                        (Grid.SelectedCells[0].ColumnIndex == 6) || (Grid.SelectedCells[0].ColumnIndex == 8) ||
                        (Grid.SelectedCells[0].ColumnIndex == ROW_EXIT_2_ABS_VALUE) || (Grid.SelectedCells[0].ColumnIndex == ROW_EXIT_2_NEXT_PRINT) ||
                        (Grid.SelectedCells[0].ColumnIndex == ROW_MAX_DELTA) || (Grid.SelectedCells[0].ColumnIndex == ROW_TI_SCALE))
                        return; // these cells are uneditable

                    // The flat style is set again before colouring the combo cell.
                    if (Grid.SelectedCells[0] is DataGridViewComboBoxCell)
                    {
                        DataGridViewComboBoxCell cell = (Grid.SelectedCells[0] as DataGridViewComboBoxCell);
                        cell.FlatStyle = FlatStyle.Flat;
                        cell.Style.ForeColor = Color.Red;
                    }
                    else
                    {
                        Grid.SelectedCells[0].Style.ForeColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the grid becomes visible; hiding it changes nothing. Setting the counter
        /// to 2 makes the next RefreshGrid call skip and the one after it repaint.
        /// </summary>
        private void Grid_VisibleChanged(object sender, EventArgs e)
        {
            if (Grid.Visible)
            {
                PollAllPrintsFlag = true;
                RefreshGridCounter = 2;
            }
        }

        /// <summary>
        /// Call repeatedly, for example on each poll. The countdown decides which calls actually
        /// repaint. Each repaint reads every print's type and lets the matching routine refresh
        /// that column.
        /// </summary>
        public void RefreshGrid()
        {
            int column;
            byte print;
            int rowIndex = 0;
            DataGridViewRow tempRow;
            bool grab_edit;

            if (Grid == null)
                return;
            if (Grid.Rows == null)
                return;
            // Returns while the grid holds fewer than five rows, as it does before BuildGrid has
            // added its 26.
            if (Grid.Rows.Count < 5)
                return;

            // Trace with the counter at 3: the first call makes it 2 and returns, the second makes
            // it 1 and returns, the third sets 0 and repaints. Any later call returns at once
            // while it stays 0.
            if (RefreshGridCounter > 1)
            {
                RefreshGridCounter--;
                return;
            }
            else if (RefreshGridCounter == 1)
                RefreshGridCounter = 0;
            else if (RefreshGridCounter == 0)
                return;

            if (Dev == null)
                return;

            // Check for OptiRamp
            if (Dev.FindParamViaCMI(129, 112, 1) != null)
            {
                // This stays true once found, even if the member later disappears.
                HasOptiRamp = true;
            }

            // Row 0 is the type row. rowIndex is not used after this.
            tempRow = Grid.Rows[rowIndex++];

            // The range is computed in byte arithmetic. For example, PrintOffset 4 gives instances
            // 5 to 12.
            byte startPrintInstance = (byte)(1 + PrintOffset);
            byte endPrintInstance = (byte)(8 + PrintOffset);
            //---------- Print Mode check ----------------------------------------
            try
            {
                // Each print's type is read from member 17 of class 200, and its column is (print
                // - PrintOffset) * 2 - 1, so instance offset+3 lands in column 5. Any exception
                // ends the pass for the remaining prints, and the catch below drops it without
                // report.
                for (print = startPrintInstance; print <= endPrintInstance; print++)
                {
                    // Set Print Mode/Type...
                    byte PMode = Dev.FindParamViaCMI(200, ROW_TI_CONST, print).Value.Byte;

                    // Col is interlaced in the grid.
                    // We start with 1 so always 1,3,5,7,9,11,13,15
                    column = (((print - PrintOffset) * 2) - 1);

                    // A red type cell holds the user's unsent choice, so the device value does not
                    // replace it.
                    if (tempRow.Cells[column].Style.ForeColor != Color.Red) // don't overwrite unsent modif
                        tempRow.Cells[column].Value = PrintTypeAsString(PMode);

                    // Check if the user has a pending modification on this Print's parameters, we don't want to overwrite it!
                    grab_edit = false;
                    // Scans rows 1 to 25. A single red cell makes the whole column skip the layout
                    // routine, so pending edits in it survive.
                    for (int p = 1; p < Grid.Rows.Count; p++)
                    {
                        if (Grid.Rows[p].Cells[column].Style.ForeColor == Color.Red)
                            grab_edit = true;
                    }
                    if (grab_edit)
                        continue;

                    // Each layout below sets the rows it locks, so every row starts editable.
                    for (int p = 1; p < Grid.Rows.Count; p++)
                        Grid.Rows[p].Cells[column].ReadOnly = false;

                    // The dispatch compares display strings, so these labels must stay identical
                    // to PrintTypeAsString. For "Remote%", and for labels with no case such as "Ro
                    // Probe" or "??? 14", the column stays as it is with every row left editable.
                    switch (PrintTypeAsString(PMode))
                    {
                        case "Off": RefreshPrintGridOff(print, column); break;
                        case "PowerUp": RefreshPrintGridPoweringUp(print, column); break;
                        case "SoftStart": RefreshPrintGridSoftStart(print, column); break;
                        case "PID": RefreshPrintGridPid(print, column); break;
                        case "Manual": RefreshPrintGridManual(print, column); break;
                        case "Remote%": break;
                        case "Rate":
                        case "Ramp":
                        case "VarRamp": RefreshPrintGridRamp(print, column); break;
                        case "OptiRamp":
                        case "VarOptiRamp": RefreshPrintGridOptiRamp(print, column); break;
                        case "Recovery": RefreshPrintGridRecovery(print, column); break;
                        case "Shutdown": RefreshPrintGridShutdown(print, column); break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lays out a print whose type is Off: blanks its values and units and grays the three
        /// combo cells. PrintNr is not used.
        /// </summary>
        private void RefreshPrintGridOff(byte PrintNr, int Col)
        {
            int i = 0;
            Color ParamColor = Color.Black;

            // First just clear the grid
            for (i = 1; i < MaxRowIndex; i++)
            {
                // Combo cells are skipped, so they keep their displayed choice and are grayed
                // below instead.
                if (!(Grid.Rows[i].Cells[Col] is DataGridViewComboBoxCell))
                {
                    Grid.Rows[i].Cells[Col].Value = "";
                    Grid.Rows[i].Cells[Col + 1].Value = "";
                }
            }

            // These are the entry-action combo and both exit-condition combos.
            Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Color.LightGray;
            Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Style.ForeColor = Color.LightGray;
            Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Style.ForeColor = Color.LightGray;
        }

        /// <summary>
        /// Lays out a PowerUp print. Only Ramp Rate stays editable; the exit 1 absolute value and
        /// next print are shown but locked, and everything else is blanked and locked.
        /// </summary>
        private void RefreshPrintGridPoweringUp(byte PrintNr, int Col)
        {
            // Restores the label colour to the Ramp Rate cell, which RefreshPrintGridPid grays.
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_RAMP_RATE].Cells[COL_PARAM].Style.ForeColor;
            // DisplayPid fills and grays the PID rows, but their values are blanked further down,
            // so only the unit text it wrote remains.
            DisplayPid(PrintNr, Col, Color.LightGray);

            // Ramp Rate
            if (FeatureSet.ForASM)
            {
                // FeatureSet.ForASM only selects the unit text; both branches show member 25 to
                // one decimal.
                Grid.Rows[ROW_RAMP_RATE].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString("F1");
                Grid.Rows[ROW_RAMP_RATE].Cells[Col + 1].Value = "%/min";
                Grid.Rows[ROW_RAMP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_RAMP_RATE].Cells[COL_PARAM].Style.ForeColor;
            }
            else
            {
                Grid.Rows[ROW_RAMP_RATE].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString("F1");
                Grid.Rows[ROW_RAMP_RATE].Cells[Col + 1].Value = "V/min";
                Grid.Rows[ROW_RAMP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_RAMP_RATE].Cells[COL_PARAM].Style.ForeColor;
            }
            // v is member 21 of this print, and the divisor comes from class 129, member 71,
            // instance 1.
            float v = Dev.FindParamViaCMI(200, ROW_SP_DROP, PrintNr).Value.Float;
            float max_voltage = Dev.FindParamViaCMI(129, 71, 1).Value.Float;
            float percent = 1.0f;

            if (FeatureSet.ForASM)
            {
                // The percentage is only computed when the divisor exceeds 1.0; otherwise the 1.0
                // default is shown. For example, v = 120 with divisor 240 displays 50.0 %, while a
                // divisor of 0 displays 1.0.
                if (max_voltage > 1.0) percent = (v * 100.0f) / max_voltage;
                Grid.Rows[ROW_EXIT_1_ABS_VALUE].Cells[Col].Value = percent.ToString("F1");
                Grid.Rows[ROW_EXIT_1_ABS_VALUE].Cells[Col + 1].Value = "%";
                Grid.Rows[ROW_EXIT_1_ABS_VALUE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_EXIT_1_ABS_VALUE].Cells[COL_PARAM].Style.ForeColor;
            }
            else
            {
                Grid.Rows[ROW_EXIT_1_ABS_VALUE].Cells[Col].Value = v.ToString("F1");
                Grid.Rows[ROW_EXIT_1_ABS_VALUE].Cells[Col + 1].Value = "V";
                Grid.Rows[ROW_EXIT_1_ABS_VALUE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_EXIT_1_ABS_VALUE].Cells[COL_PARAM].Style.ForeColor;
            }

            // The converted percentage cannot be saved back, because WritePowerUp writes only Ramp
            // Rate.
            Grid.Rows[ROW_EXIT_1_ABS_VALUE].Cells[Col].ReadOnly = true;

            // Member 29 is shown as text. The Tag records the member id, as the other display
            // routines do.
            Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[Col].Value = Dev.FindParamViaCMI(200, 29, PrintNr).Value.String;
            Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[Col].Tag = (byte)29;
            Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[Col].ReadOnly = true;

            // SP Action
            Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Color.LightGray;


            // Clear all the other Fields
            Grid.Rows[ROW_P].Cells[Col].Value = "";
            // Unit cells in Col + 1 are left untouched, so they keep the text written by the
            // print's earlier layout.
            Grid.Rows[ROW_I].Cells[Col].Value = "";
            Grid.Rows[ROW_D].Cells[Col].Value = "";
            Grid.Rows[ROW_MAX_RATE].Cells[Col].Value = "";
            Grid.Rows[ROW_MAX_DELTA].Cells[Col].Value = "";
            Grid.Rows[ROW_START_PERCENT].Cells[Col].Value = "";
            Grid.Rows[ROW_END_PERCENT].Cells[Col].Value = "";
            Grid.Rows[ROW_TI_CONST].Cells[Col].Value = "";
            Grid.Rows[ROW_TI_OFFSET].Cells[Col].Value = "";
            Grid.Rows[ROW_SP_DROP].Cells[Col].Value = "";
            Grid.Rows[ROW_MIN_TIME].Cells[Col].Value = "";
            Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Value = "";
            Grid.Rows[ROW_EXIT_1_REL_VALUE].Cells[Col].Value = "";
            Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Value = "";
            Grid.Rows[ROW_EXIT_2_ABS_VALUE].Cells[Col].Value = "";
            Grid.Rows[ROW_EXIT_2_REL_VALUE].Cells[Col].Value = "";
            Grid.Rows[ROW_EXIT_2_NEXT_PRINT].Cells[Col].Value = "";
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value = "";
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value = "";
            Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Value = "";

            // ReadOnly
            Grid.Rows[ROW_P].Cells[Col].ReadOnly = true;
            // The rows locked here become editable again on the next RefreshGrid pass, which
            // resets every row before dispatching.
            Grid.Rows[ROW_I].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_D].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_MAX_RATE].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_MAX_DELTA].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_START_PERCENT].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_END_PERCENT].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_TI_CONST].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_TI_OFFSET].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_SP_DROP].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_MIN_TIME].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_EXIT_1_REL_VALUE].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_EXIT_2_ABS_VALUE].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_EXIT_2_REL_VALUE].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_EXIT_2_NEXT_PRINT].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_TRACE_GAIN].Cells[Col].ReadOnly = true;
        }

        /// <summary>
        /// Lays out a SoftStart print. The rows read here match the members that WriteSoftStart
        /// writes back: row 1 uses 25, Max Rate 35, Max Delta 34, Start % 20, End % 21 and Min Time
        /// 24.
        /// </summary>
        private void RefreshPrintGridSoftStart(byte PrintNr, int Col)
        {
            // Ramp Rate
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString("F1");
            Grid.Rows[ROW_RAMP_RATE].Cells[Col + 1].Value = "%/min";
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Tag = (byte)ROW_TRACE_GAIN;
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_RAMP_RATE].Cells[COL_PARAM].Style.ForeColor;

            // Max Rate
            Grid.Rows[ROW_MAX_RATE].Cells[Col].Value = Dev.FindParamViaCMI(200, 35, PrintNr).Value.Float.ToString("F1"); // SOFT_START_MAX_RATE
            Grid.Rows[ROW_MAX_RATE].Cells[Col + 1].Value = "⁰C/min";
            // The Tag records member 35, the member shown in this cell.
            Grid.Rows[ROW_MAX_RATE].Cells[Col].Tag = (byte)35;
            Grid.Rows[ROW_MAX_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_RATE].Cells[COL_PARAM].Style.ForeColor;

            // Max Delta
            Grid.Rows[ROW_MAX_DELTA].Cells[Col].Value = Dev.FindParamViaCMI(200, 34, PrintNr).Value.Float.ToString("F1");
            // Unlike its neighbours, this cell gets no Tag.
            Grid.Rows[ROW_MAX_DELTA].Cells[Col + 1].Value = "⁰C";
            Grid.Rows[ROW_MAX_DELTA].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_DELTA].Cells[COL_PARAM].Style.ForeColor;

            // PID Values
            DisplayPid(PrintNr, Col, Color.LightGray);

            // Exit Conditions
            DisplayExitCondition(1, PrintNr, Col);
            DisplayExitCondition(2, PrintNr, Col);

            // Start %
            Grid.Rows[ROW_START_PERCENT].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_END_PERCENT, PrintNr).Value.Float.ToString("F1"); // SOFT_START_START_PERCENT
            // ROW_END_PERCENT is used for its value 20, the member holding the start percentage.
            Grid.Rows[ROW_START_PERCENT].Cells[Col + 1].Value = "%";
            Grid.Rows[ROW_START_PERCENT].Cells[Col].Tag = (byte)ROW_END_PERCENT;
            Grid.Rows[ROW_START_PERCENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_START_PERCENT].Cells[COL_PARAM].Style.ForeColor;

            // End %
            Grid.Rows[ROW_END_PERCENT].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_SP_DROP, PrintNr).Value.Float.ToString("F1"); // SOFT_START_END_PERCENT
            Grid.Rows[ROW_END_PERCENT].Cells[Col + 1].Value = "%";
            Grid.Rows[ROW_END_PERCENT].Cells[Col].Tag = (byte)ROW_SP_DROP;
            Grid.Rows[ROW_END_PERCENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_END_PERCENT].Cells[COL_PARAM].Style.ForeColor;

            // SP Action
            Grid.Rows[ROW_TI_CONST].Cells[Col].Style.ForeColor = Color.LightGray;
            // The Constant row repeats member 21, grayed and locked, so the value can only be
            // changed through the End % row.
            Grid.Rows[ROW_TI_CONST].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_SP_DROP, PrintNr).Value.Float.ToString("F1"); // SOFT_START_END_PERCENT
            Grid.Rows[ROW_TI_CONST].Cells[Col + 1].Value = "";
            Grid.Rows[ROW_TI_CONST].Cells[Col].Tag = (byte)ROW_END_PERCENT;
            Grid.Rows[ROW_TI_CONST].Cells[Col].ReadOnly = true;

            Grid.Rows[ROW_TI_OFFSET].Cells[Col].Style.ForeColor = Color.LightGray;
            // The Offset row repeats member 20, grayed and locked, mirroring Start %.
            Grid.Rows[ROW_TI_OFFSET].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_END_PERCENT, PrintNr).Value.Float.ToString("F1"); // SOFT_START_START_PERCENT
            Grid.Rows[ROW_TI_OFFSET].Cells[Col + 1].Value = "";
            Grid.Rows[ROW_TI_OFFSET].Cells[Col].Tag = (byte)ROW_SP_DROP;
            Grid.Rows[ROW_TI_OFFSET].Cells[Col].ReadOnly = true;

            // Min Time
            Grid.Rows[ROW_MIN_TIME].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_REDUCTION_BAND, PrintNr).Value.Float.ToString("F1"); // SOFT_START_MIN_TIME
            // ROW_REDUCTION_BAND supplies member 24 here, which DisplayPid also shows in the D
            // row.
            Grid.Rows[ROW_MIN_TIME].Cells[Col + 1].Value = "Sec";
            Grid.Rows[ROW_MIN_TIME].Cells[Col].Tag = (byte)ROW_REDUCTION_BAND;
            Grid.Rows[ROW_MIN_TIME].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MIN_TIME].Cells[COL_PARAM].Style.ForeColor;

        }

        /// <summary>
        /// Shared by Rate, Ramp and VarRamp prints, in both RefreshGrid and SaveToDevice.
        /// </summary>
        private void RefreshPrintGridRamp(byte PrintNr, int Col)
        {
            Color ParamColor = Color.Black;

            // Ramp Rate
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString("F1"); // RAMP_RATE
            // The Tag records member 25, which WriteRateParam writes back from this row.
            Grid.Rows[ROW_RAMP_RATE].Cells[Col + 1].Value = "⁰C/min";
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Tag = (byte)ROW_TRACE_GAIN;
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_RAMP_RATE].Cells[COL_PARAM].Style.ForeColor;

            // PID Values
            DisplayPid(PrintNr, Col, Grid.Rows[ROW_P].Cells[COL_PARAM].Style.ForeColor);

            // Exit Conditions
            DisplayExitCondition(1, PrintNr, Col);
            DisplayExitCondition(2, PrintNr, Col);

            // SP Action
            DisplayStartAction(PrintNr, Col);
            // All three combos take the entry-action label colour, DarkRed, which undoes the gray
            // that RefreshPrintGridOff applies.
            Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;

            // Clear all the other Fields
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value = ""; // OPTI_RAMP_REDUCTION_BAND
            // Clears both the value and unit cells of the three OptiRamp rows, because this layout
            // does not use them.
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col + 1].Value = "";
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value = ""; // OPTI_RAMP_MAX_CURRENT
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col + 1].Value = "";
            Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Value = ""; // OPTI_RAMP_TRACE_GAIN
            Grid.Rows[ROW_TRACE_GAIN].Cells[Col + 1].Value = "";
        }

        /// <summary>
        /// Lays out OptiRamp and VarOptiRamp prints: the full ramp layout plus the three OptiRamp
        /// rows, which WriteOptiParams writes back.
        /// </summary>
        private void RefreshPrintGridOptiRamp(byte PrintNr, int Col)
        {
            Color ParamColor = Color.Black;

            // Ramp Rate
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString("F1");
            Grid.Rows[ROW_RAMP_RATE].Cells[Col + 1].Value = "⁰C/min";
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Tag = (byte)ROW_TRACE_GAIN;
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_RAMP_RATE].Cells[COL_PARAM].Style.ForeColor;

            // PID Values
            DisplayPid(PrintNr, Col, Grid.Rows[ROW_P].Cells[COL_PARAM].Style.ForeColor);

            // Exit Conditions
            DisplayExitCondition(1, PrintNr, Col);
            DisplayExitCondition(2, PrintNr, Col);

            // SP Action
            DisplayStartAction(PrintNr, Col);
            Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;

            // OPTI_RAMP
            // Drop Parameter
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_SP_DROP, PrintNr).Value.Float.ToString("F1");
            // Member 21 also appears in the Constant row through DisplayStartAction, so two rows
            // of this column show the same device value.
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col + 1].Value = "Amps";
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Tag = (byte)ROW_SP_DROP;
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_CURRENT].Cells[COL_PARAM].Style.ForeColor;

            // Member 19 is also shown in the Scale row by DisplayStartAction.
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_START_PERCENT, PrintNr).Value.Float.ToString("F1");
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col + 1].Value = "⁰C";
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Tag = (byte)ROW_START_PERCENT;
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Style.ForeColor = Grid.Rows[ROW_REDUCTION_BAND].Cells[COL_PARAM].Style.ForeColor;

            // Member 34 appears in the Max Delta row for SoftStart prints and in this row for
            // OptiRamp prints.
            Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Value = Dev.FindParamViaCMI(200, 34, PrintNr).Value.Float.ToString("F1");
            Grid.Rows[ROW_TRACE_GAIN].Cells[Col + 1].Value = "";
            Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Tag = (byte)34;
            Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TRACE_GAIN].Cells[COL_PARAM].Style.ForeColor;
        }

        /// <summary>
        /// Lays out a PID print. It is like the ramp layout, but the rate is grayed and the
        /// OptiRamp rows are cleared except Trace Gain.
        /// </summary>
        private void RefreshPrintGridPid(byte PrintNr, int Col)
        {
            // Rate
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString("F1");
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Tag = (byte)ROW_TRACE_GAIN;
            // No unit text is written for this print type, so the unit cell keeps whatever an
            // earlier layout left there.
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Style.ForeColor = Color.LightGray;

            // PID Values
            DisplayPid(PrintNr, Col, Grid.Rows[ROW_P].Cells[COL_PARAM].Style.ForeColor);

            // Exit Conditions
            DisplayExitCondition(1, PrintNr, Col);
            DisplayExitCondition(2, PrintNr, Col);

            // SP Action
            DisplayStartAction(PrintNr, Col);
            Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;

            // Clear all the other Fields
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value = ""; // OPTI_RAMP_REDUCTION_BAND
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col + 1].Value = "";
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value = ""; // OPTI_RAMP_MAX_CURRENT
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col + 1].Value = "";
        }

        /// <summary>
        /// Lays out a Manual print. The PID rows are grayed, and the combos keep their current
        /// colour because, unlike the ramp routines, this one does not reset them. ParamColor is
        /// not used.
        /// </summary>
        private void RefreshPrintGridManual(byte PrintNr, int Col)
        {
            Color ParamColor = Color.Black;

            // PID Values
            DisplayPid(PrintNr, Col, Color.LightGray);

            // SP Action
            DisplayStartAction(PrintNr, Col);

            // Exit Conditions
            DisplayExitCondition(1, PrintNr, Col);
            DisplayExitCondition(2, PrintNr, Col);
        }

        /// <summary>
        /// Lays out a Shutdown print. Its rows match RefreshPrintGridRamp, except that the Trace
        /// Gain row is not cleared.
        /// </summary>
        private void RefreshPrintGridShutdown(byte PrintNr, int Col)
        {
            // Ramp Rate
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString("F1");
            Grid.Rows[ROW_RAMP_RATE].Cells[Col + 1].Value = "⁰C/min";
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Tag = (byte)ROW_TRACE_GAIN;
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_RAMP_RATE].Cells[COL_PARAM].Style.ForeColor;

            // PID Values
            DisplayPid(PrintNr, Col, Grid.Rows[ROW_P].Cells[COL_PARAM].Style.ForeColor);

            // Exit Conditions
            DisplayExitCondition(1, PrintNr, Col);
            DisplayExitCondition(2, PrintNr, Col);

            // SP Action
            DisplayStartAction(PrintNr, Col);
            Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;

            // Clear all the other Fields
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value = ""; // OPTI_RAMP_REDUCTION_BAND
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col + 1].Value = "";
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value = ""; // OPTI_RAMP_MAX_CURRENT
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col + 1].Value = "";
        }

        /// <summary>
        /// Lays out Recovery prints. SP Drop is editable; the Constant row shows the same member 21
        /// grayed and locked; the SoftStart-only rows are blanked and locked.
        /// </summary>
        private void RefreshPrintGridRecovery(byte PrintNr, int Col)
        {
            // Ramp Rate
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString("F1");
            Grid.Rows[ROW_RAMP_RATE].Cells[Col + 1].Value = "⁰C/min";
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Tag = (byte)ROW_TRACE_GAIN;
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_RAMP_RATE].Cells[COL_PARAM].Style.ForeColor;

            // PID Values
            DisplayPid(PrintNr, Col, Grid.Rows[ROW_P].Cells[COL_PARAM].Style.ForeColor);

            // Exit Conditions
            DisplayExitCondition(1, PrintNr, Col);
            DisplayExitCondition(2, PrintNr, Col);

            // SP Action
            DisplayStartAction(PrintNr, Col);

            // SP Drop
            Grid.Rows[ROW_SP_DROP].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_SP_DROP, PrintNr).Value.Float.ToString("F1");
            // The Tag records member 21, which WriteRecovery writes back from this row.
            Grid.Rows[ROW_SP_DROP].Cells[Col + 1].Value = "%";
            Grid.Rows[ROW_SP_DROP].Cells[Col].Tag = (byte)ROW_SP_DROP;
            Grid.Rows[ROW_SP_DROP].Cells[Col].Style.ForeColor = Grid.Rows[ROW_SP_DROP].Cells[COL_PARAM].Style.ForeColor;

            // SP Action
            Grid.Rows[ROW_TI_CONST].Cells[Col].Style.ForeColor = Color.LightGray;
            // This overrides the Constant value and colour that DisplayStartAction set just above,
            // and locks the cell.
            Grid.Rows[ROW_TI_CONST].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_SP_DROP, PrintNr).Value.Float.ToString("F1"); // SOFT_START_END_PERCENT
            Grid.Rows[ROW_TI_CONST].Cells[Col + 1].Value = "";
            Grid.Rows[ROW_TI_CONST].Cells[Col].Tag = (byte)ROW_END_PERCENT;
            Grid.Rows[ROW_TI_CONST].Cells[Col].ReadOnly = true;

            // Clear all the other Fields
            Grid.Rows[ROW_MAX_RATE].Cells[Col].Value = "";
            // Unit cells in these rows are not cleared.
            Grid.Rows[ROW_MAX_DELTA].Cells[Col].Value = "";
            Grid.Rows[ROW_START_PERCENT].Cells[Col].Value = "";
            Grid.Rows[ROW_END_PERCENT].Cells[Col].Value = "";
            Grid.Rows[ROW_TI_OFFSET].Cells[Col].Value = "";
            Grid.Rows[ROW_MAX_RATE].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_MAX_DELTA].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_START_PERCENT].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_END_PERCENT].Cells[Col].ReadOnly = true;
            Grid.Rows[ROW_TI_OFFSET].Cells[Col].ReadOnly = true;

            // Clears the value and unit of the Reduction Band and Max Current rows; Trace Gain is
            // left as it was.
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value = ""; // OPTI_RAMP_REDUCTION_BAND
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col + 1].Value = "";
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value = ""; // OPTI_RAMP_MAX_CURRENT
            Grid.Rows[ROW_MAX_CURRENT].Cells[Col + 1].Value = "";
        }

        private void DisplayPid(byte PrintNr, int Col, Color ParamColor)
        {
            // PID Values
            Grid.Rows[ROW_P].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_MIN_TIME, PrintNr).Value.Float.ToString("F1"); // MIN_TIME;
            // The Tag records member 22, which WritePidParams writes back from this row.
            Grid.Rows[ROW_P].Cells[Col + 1].Value = "⁰C";
            Grid.Rows[ROW_P].Cells[Col].Tag = (byte)ROW_MIN_TIME;
            Grid.Rows[ROW_P].Cells[Col].Style.ForeColor = ParamColor;

            Grid.Rows[ROW_I].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_MAX_CURRENT, PrintNr).Value.Float.ToString("F2"); // MAX_CURRENT;
            Grid.Rows[ROW_I].Cells[Col + 1].Value = "Sec";
            Grid.Rows[ROW_I].Cells[Col].Tag = (byte)ROW_MAX_CURRENT;
            Grid.Rows[ROW_I].Cells[Col].Style.ForeColor = ParamColor;

            Grid.Rows[ROW_D].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_REDUCTION_BAND, PrintNr).Value.Float.ToString("F2"); // REDUCTION_BAND;
            Grid.Rows[ROW_D].Cells[Col + 1].Value = "Sec";
            Grid.Rows[ROW_D].Cells[Col].Tag = (byte)ROW_REDUCTION_BAND;
            Grid.Rows[ROW_D].Cells[Col].Style.ForeColor = ParamColor;
        }

        private void DisplayExitCondition(int CondNr, byte PrintNr, int Col)
        {
            // The defaults select exit 1, with rows 5 to 8 and members 26 to 29.
            int ExitRow = ROW_EXIT_1_CONDITION;
            int AbsValueRow = ROW_EXIT_1_ABS_VALUE;
            int RelValueRow = ROW_EXIT_1_REL_VALUE;
            int NextPrintRow = ROW_EXIT_1_NEXT_PRINT;

            // These names say Exit1 but hold exit 2's member ids once CondNr is 2.
            byte Exit1Condition = 26; // EXIT_1_CONDITION;
            byte Exit1AbsValue = 27; // EXIT_1_ABS_VALUE;
            byte Exit1RelValue = 28; //EXIT_1_REL_VALUE;
            byte Exit1NextPrint = 29; //EXIT_1_NEXT_PRINT;

            // Any CondNr other than 2 falls back to exit 1.
            if (CondNr == 2)
            {
                ExitRow = ROW_EXIT_2_CONDITION;
                AbsValueRow = ROW_EXIT_2_ABS_VALUE;
                RelValueRow = ROW_EXIT_2_REL_VALUE;
                NextPrintRow = ROW_EXIT_2_NEXT_PRINT;

                Exit1Condition = 30; //EXIT_2_CONDITION;
                Exit1AbsValue = 31;// EXIT_2_ABS_VALUE;
                Exit1RelValue = 32; //EXIT_2_REL_VALUE;
                Exit1NextPrint = 33; //EXIT_2_NEXT_PRINT;
            }

            // Exit Row
            byte ExitCond = Dev.FindParamViaCMI(200, Exit1Condition, PrintNr).Value.Byte;
            // An unknown code yields "??? n", which matches none of the gray lists below, so its
            // value rows are shown active.
            string ExitStr = ExitConditionAsString(ExitCond);
            Grid.Rows[ExitRow].Cells[Col].Value = ExitStr;
            Grid.Rows[ExitRow].Cells[Col].Tag = (byte)Exit1Condition;

            // Fill in the selection's absolute value
            Grid.Rows[AbsValueRow].Cells[Col].Value = Dev.FindParamViaCMI(200, Exit1AbsValue, PrintNr).Value.Float.ToString("F1");
            // Every absolute value gets the ⁰C unit, whatever condition is chosen.
            Grid.Rows[AbsValueRow].Cells[Col + 1].Value = "⁰C";
            Grid.Rows[AbsValueRow].Cells[Col].Tag = (byte)Exit1AbsValue;

            // if the selection is not using an absolute value, then gray the absolute value
            if (ExitStr == "None" || ExitStr == "RampEnd" ||
                 ExitStr == "Far From SP" || ExitStr == "Close To SP" ||
                 ExitStr == "SP Up" || ExitStr == "SP Down")
            {
                // The absolute value is grayed for None, RampEnd, Far From SP, Close To SP, SP Up
                // and SP Down. For example, "Above PV" keeps it active.
                Grid.Rows[AbsValueRow].Cells[Col].Style.ForeColor = Color.LightGray;
                Grid.Rows[AbsValueRow].Cells[Col + 1].Style.ForeColor = Color.LightGray;
            }
            else
            {
                // Column 0 of the same row supplies the group colour, purple for exit 1 and green
                // for exit 2.
                Grid.Rows[AbsValueRow].Cells[Col].Style.ForeColor = Grid.Rows[AbsValueRow].Cells[0].Style.ForeColor;
                Grid.Rows[AbsValueRow].Cells[Col + 1].Style.ForeColor = Grid.Rows[AbsValueRow].Cells[0].Style.ForeColor;
            }

            // Fill in the selections's relative value
            Grid.Rows[RelValueRow].Cells[Col].Value = Dev.FindParamViaCMI(200, Exit1RelValue, PrintNr).Value.Float.ToString("F1");
            // Every relative value gets the Δ⁰C unit.
            Grid.Rows[RelValueRow].Cells[Col + 1].Value = "Δ⁰C";
            Grid.Rows[RelValueRow].Cells[Col].Tag = (byte)Exit1RelValue;

            // if the selection is not using a relative value, then gray the relative value
            if (ExitStr == "None" || ExitStr == "RampEnd" ||
                 ExitStr == "Above PV" || ExitStr == "Below PV" ||
                 ExitStr == "All Above" || ExitStr == "All Below")
            {
                // The relative value is grayed for None, RampEnd, Above PV, Below PV, All Above
                // and All Below. "Trigger" and "Time" keep both values active.
                Grid.Rows[RelValueRow].Cells[Col].Style.ForeColor = Color.LightGray;
                Grid.Rows[RelValueRow].Cells[Col + 1].Style.ForeColor = Color.LightGray;
            }
            else
            {
                // The colour comes from the absolute-value row's label; it is the same colour as
                // this row's, since both belong to one group.
                Grid.Rows[RelValueRow].Cells[Col].Style.ForeColor = Grid.Rows[AbsValueRow].Cells[0].Style.ForeColor;
                Grid.Rows[RelValueRow].Cells[Col + 1].Style.ForeColor = Grid.Rows[AbsValueRow].Cells[0].Style.ForeColor;
            }

            // Member 29 or 33 is shown as text.
            Grid.Rows[NextPrintRow].Cells[Col].Value = Dev.FindParamViaCMI(200, Exit1NextPrint, PrintNr).Value.String;
            Grid.Rows[NextPrintRow].Cells[Col].Tag = (byte)Exit1NextPrint;

            // Next Print is grayed only when the condition is None.
            if (ExitStr == "None")
                Grid.Rows[NextPrintRow].Cells[Col].Style.ForeColor = Color.LightGray;
            else
                Grid.Rows[NextPrintRow].Cells[Col].Style.ForeColor = Grid.Rows[AbsValueRow].Cells[0].Style.ForeColor;
        }

        /// <summary>
        /// Fills rows 15 to 18 from members 18, 19, 21 and 20. Scale and Constant are shown to
        /// three decimals and Offset to two. All three value rows are grayed when the action is
        /// "None".
        /// </summary>
        private void DisplayStartAction(byte PrintNr, int Col)
        {
            // ROW_TI_OFFSET is used for its value 18, the member holding the action code.
            byte Action = Dev.FindParamViaCMI(200, ROW_TI_OFFSET, PrintNr).Value.Byte;
            string ActionStr = StartActionAsString(Action);

            // The combo receives the label from StartActionAsString. An unknown code produces "???
            // n", which is not in the combo's four items.
            Grid.Rows[ROW_TI_ACTION].Cells[Col].Value = ActionStr;
            Grid.Rows[ROW_TI_ACTION].Cells[Col + 1].Value = "";
            Grid.Rows[ROW_TI_ACTION].Cells[Col].Tag = (byte)ROW_TI_OFFSET;
            Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;

            // Shows member 19, although the Tag records 21.
            Grid.Rows[ROW_TI_SCALE].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_START_PERCENT, PrintNr).Value.Float.ToString("F3");
            Grid.Rows[ROW_TI_SCALE].Cells[Col + 1].Value = "";
            Grid.Rows[ROW_TI_SCALE].Cells[Col].Tag = (byte)ROW_SP_DROP;
            if (ActionStr == "None")
                Grid.Rows[ROW_TI_SCALE].Cells[Col].Style.ForeColor = Color.LightGray;
            else
                Grid.Rows[ROW_TI_SCALE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_SCALE].Cells[COL_PARAM].Style.ForeColor;

            // Shows member 21. WriteStartAction writes this row back to member 21.
            Grid.Rows[ROW_TI_CONST].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_SP_DROP, PrintNr).Value.Float.ToString("F3");
            Grid.Rows[ROW_TI_CONST].Cells[Col + 1].Value = "";
            Grid.Rows[ROW_TI_CONST].Cells[Col].Tag = (byte)ROW_SP_DROP;
            if (ActionStr == "None")
                Grid.Rows[ROW_TI_CONST].Cells[Col].Style.ForeColor = Color.LightGray;
            else
                Grid.Rows[ROW_TI_CONST].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_CONST].Cells[COL_PARAM].Style.ForeColor;

            // Shows member 20. WriteStartAction writes this row back to member 20.
            Grid.Rows[ROW_TI_OFFSET].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_END_PERCENT, PrintNr).Value.Float.ToString("F2"); // TI_OFFSET
            Grid.Rows[ROW_TI_OFFSET].Cells[Col + 1].Value = "%";
            Grid.Rows[ROW_TI_OFFSET].Cells[Col].Tag = (byte)ROW_END_PERCENT;
            if (ActionStr == "None")
                Grid.Rows[ROW_TI_OFFSET].Cells[Col].Style.ForeColor = Color.LightGray;
            else
                Grid.Rows[ROW_TI_OFFSET].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_OFFSET].Cells[COL_PARAM].Style.ForeColor;

        }

        /// <summary>
        /// Writes every print column back, whether or not it was edited. For each column it queues
        /// the type and then the type's parameters, sends the batch, and redraws the column from
        /// the cached members that WritePrintValue has already updated.
        /// </summary>
        public void SaveToDevice()
        {
            // Returns early while the grid has no rows.
            if (Grid.Rows.Count < 1)
                return;

            // This is necessary otherwise we have an error when closing the app while we have a modified cell...
            Grid.CurrentCell = Grid[0, 0];

            // CurrCol takes 1, 3, 5 and so on up to 15, the eight print columns.
            for (int CurrCol = 1; CurrCol <= 16; CurrCol += 2)
            {
                // Row 0 holds the print type.
                DataGridViewCell Cell = Grid.Rows[0].Cells[CurrCol];

                // A column with no type writes nothing. FlushWriteBuffer still runs for it, but
                // the list is empty then.
                if (Cell.Value != null)
                {
                    string PrintType = Cell.Value.ToString();
                    // Converts the column back to the instance number; for example, column 5 with
                    // PrintOffset 0 gives instance 3.
                    byte PrintNr = GetPrintInstance(CurrCol);

                    // Queues the type first, so it precedes the print's other values in the same
                    // WriteRandom batch.
                    WritePrintType(PrintType, PrintNr);

                    // Restores the type cell's label colour, which removes its red pending mark.
                    Cell.Style.ForeColor = Grid.Rows[0].Cells[COL_PARAM].Style.ForeColor;

                    // A "Remote%" print, or any label without a case here, gets only its type
                    // written.
                    switch (PrintType)
                    {
                        case "Off":
                            RefreshPrintGridOff(PrintNr, CurrCol);
                            break;

                        case "Ramp":
                        case "VarRamp":
                        case "Rate":
                            WriteRamp(CurrCol);
                            RefreshPrintGridRamp(PrintNr, CurrCol);
                            break;

                        case "OptiRamp":
                        case "VarOptiRamp":
                            WriteOptiRamp(CurrCol);
                            RefreshPrintGridOptiRamp(PrintNr, CurrCol);
                            break;

                        case "PID":
                            WritePid(CurrCol);
                            RefreshPrintGridPid(PrintNr, CurrCol);
                            break;

                        case "PowerUp":
                            WritePowerUp(CurrCol);
                            RefreshPrintGridPoweringUp(PrintNr, CurrCol);
                            break;

                        case "SoftStart":
                            WriteSoftStart(CurrCol);
                            RefreshPrintGridSoftStart(PrintNr, CurrCol);
                            break;

                        case "Recovery":
                        case "HotStart":
                            WriteRecovery(CurrCol);
                            RefreshPrintGridRecovery(PrintNr, CurrCol);
                            break;

                        case "Shutdown":
                            WriteShutdown(CurrCol);
                            RefreshPrintGridShutdown(PrintNr, CurrCol);
                            break;

                        case "Manual":
                            WriteManual(CurrCol);
                            RefreshPrintGridManual(PrintNr, CurrCol);
                            break;
                    }
                }
                // New for optiramp makes sure all the elements have been written.
                FlushWriteBuffer();
            }// end of for loop for the print columns

            // Re-arms the polling: with the counter at 3, the third RefreshGrid call after this
            // repaints from the device.
            PollAllPrintsFlag = true;
            RefreshGridCounter = 3;
        }

        /// <summary>
        /// Inverse of PrintTypeAsString; the code is written to member 17, the member RefreshGrid
        /// reads the type from. For example, "OptiRamp" sends "12", and an unmatched label such as
        /// "??? 14" sends "99".
        /// </summary>
        private void WritePrintType(string PrintType, byte PrintNr)
        {
            string Value = "99";

            switch (PrintType)
            {
                case "Off": Value = "0"; break;
                case "SoftStart": Value = "1"; break;
                case "Rate": Value = "2"; break;
                case "PID": Value = "3"; break;
                case "Manual": Value = "4"; break;
                case "Remote%": Value = "5"; break;
                case "PowerUp": Value = "6"; break;
                case "Ramp": Value = "7"; break;
                case "VarRamp": Value = "8"; break;
                case "Shutdown": Value = "9"; break;
                case "Recovery": Value = "10"; break;
                case "Ro Probe": Value = "11"; break;
                case "OptiRamp": Value = "12"; break;
                case "VarOptiRamp": Value = "13"; break;
            }

            WritePrintValue(ROW_TI_CONST, PrintNr, Value);
        }

        /// <summary>
        /// Inverse of ExitConditionAsString, written to the member the caller passes (26 or 30).
        /// For example, "Time" sends "8", and an unmatched label sends "99".
        /// </summary>
        private void WriteExitCondition(byte ConditionMember, string Condition, byte PrintNr)
        {
            string Value = "99";

            switch (Condition)
            {
                case "None": Value = "0"; break;
                case "Above PV": Value = "1"; break;
                case "Below PV": Value = "2"; break;
                case "Close To SP": Value = "3"; break;
                case "Far From SP": Value = "4"; break;
                case "SP Up": Value = "5"; break;
                case "SP Down": Value = "6"; break;
                case "Trigger": Value = "7"; break;
                case "Time": Value = "8"; break;
                case "RampEnd": Value = "9"; break;
                case "All Above": Value = "10"; break;
                case "All Below": Value = "11"; break;
            }

            WritePrintValue(ConditionMember, PrintNr, Value);
        }

        /// <summary>
        /// Inverse of StartActionAsString. Unlike the other mappers, an unknown label returns
        /// without queueing anything.
        /// </summary>
        private void WriteStartEntryType(string Method, byte PrintNr)
        {
            string Value = "99";

            switch (Method)
            {
                case "None": Value = "0"; break;
                case "Set": Value = "1"; break;
                case "Shift": Value = "2"; break;
                case "Scale": Value = "3"; break;
                default: return;
            }

            WritePrintValue(ROW_TI_OFFSET, PrintNr, Value);
        }

        /// <summary>
        /// Writes rows 2 to 4 to members 22 to 24, the same members DisplayPid reads, and restores
        /// the label colours. It returns without writing when the P cell has no value.
        /// </summary>
        private void WritePidParams(int Col)
        {
            byte PrintNr = GetPrintInstance(Col);

            if (Grid.Rows[2].Cells[Col].Value == null)
                return;

            WritePrintValue(ROW_MIN_TIME, PrintNr, Grid.Rows[2].Cells[Col].Value.ToString());
            WritePrintValue(ROW_MAX_CURRENT, PrintNr, Grid.Rows[3].Cells[Col].Value.ToString());
            WritePrintValue(ROW_REDUCTION_BAND, PrintNr, Grid.Rows[4].Cells[Col].Value.ToString());

            Grid.Rows[2].Cells[Col].Style.ForeColor = Grid.Rows[2].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[3].Cells[Col].Style.ForeColor = Grid.Rows[3].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[4].Cells[Col].Style.ForeColor = Grid.Rows[4].Cells[COL_PARAM].Style.ForeColor;
        }

        /// <summary>
        /// Writes both exits, members 26 to 33, and restores the eight rows' label colours. It
        /// returns without writing when the exit 1 condition cell has no value.
        /// </summary>
        private void WriteTransitions(int Col)
        {
            byte PrintNr = GetPrintInstance(Col);

            if (Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Value == null)
                return;

            WriteExitCondition(26, Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Value.ToString(), PrintNr);
            WritePrintValue(27, PrintNr, Grid.Rows[ROW_EXIT_1_ABS_VALUE].Cells[Col].Value.ToString());
            WritePrintValue(28, PrintNr, Grid.Rows[ROW_EXIT_1_REL_VALUE].Cells[Col].Value.ToString());
            WritePrintValue(29, PrintNr, Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[Col].Value.ToString());

            WriteExitCondition(30, Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Value.ToString(), PrintNr);
            WritePrintValue(31, PrintNr, Grid.Rows[ROW_EXIT_2_ABS_VALUE].Cells[Col].Value.ToString());
            WritePrintValue(32, PrintNr, Grid.Rows[ROW_EXIT_2_REL_VALUE].Cells[Col].Value.ToString());
            WritePrintValue(33, PrintNr, Grid.Rows[ROW_EXIT_2_NEXT_PRINT].Cells[Col].Value.ToString());

            Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_EXIT_1_CONDITION].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_1_ABS_VALUE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_EXIT_1_ABS_VALUE].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_1_REL_VALUE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_EXIT_1_REL_VALUE].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_EXIT_2_CONDITION].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_2_ABS_VALUE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_EXIT_2_ABS_VALUE].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_2_REL_VALUE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_EXIT_2_REL_VALUE].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_EXIT_2_NEXT_PRINT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_EXIT_2_NEXT_PRINT].Cells[COL_PARAM].Style.ForeColor;
        }

        /// <summary>
        /// Writes the Ramp Rate row to member 25, the member every layout reads for that row.
        /// </summary>
        private void WriteRateParam(int Col)
        {
            byte PrintNr = GetPrintInstance(Col);

            if (Grid.Rows[ROW_RAMP_RATE].Cells[Col].Value == null)
                return;

            WritePrintValue(ROW_TRACE_GAIN, PrintNr, Grid.Rows[ROW_RAMP_RATE].Cells[Col].Value.ToString());
            Grid.Rows[ROW_RAMP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_RAMP_RATE].Cells[COL_PARAM].Style.ForeColor;
        }

        /// <summary>
        /// Writes the action, Constant and Offset rows to members 18, 21 and 20, and restores their
        /// label colours. It returns when the action or Constant cell has no value.
        /// </summary>
        private void WriteStartAction(int Col)
        {
            byte PrintNr = GetPrintInstance(Col);

            if (Grid.Rows[ROW_TI_ACTION].Cells[Col].Value == null)
                return;
            if (Grid.Rows[ROW_TI_CONST].Cells[Col].Value == null)
                return;

            // An unknown action label is skipped inside WriteStartEntryType, but the Constant and
            // Offset values are still queued.
            WriteStartEntryType(Grid.Rows[ROW_TI_ACTION].Cells[Col].Value.ToString(), PrintNr);
            WritePrintValue(ROW_SP_DROP, PrintNr, Grid.Rows[ROW_TI_CONST].Cells[Col].Value.ToString());
            WritePrintValue(ROW_END_PERCENT, PrintNr, Grid.Rows[ROW_TI_OFFSET].Cells[Col].Value.ToString());

            Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_TI_CONST].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_CONST].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_TI_OFFSET].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_OFFSET].Cells[COL_PARAM].Style.ForeColor;
        }

        /// <summary>
        /// Writes the three OptiRamp rows to members 21, 19 and 34, only once HasOptiRamp is set
        /// and all three cells hold values.
        /// </summary>
        private void WriteOptiParams(int Col)
        {
            byte PrintNr = GetPrintInstance(Col);

            if (!HasOptiRamp)
                return;

            if (Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value == null)
                return; // SP_DROP
            if (Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value == null)
                return; // START_PERCENT
            if (Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Value == null)
                return;// Trace Gain

            WritePrintValue(ROW_SP_DROP, PrintNr, Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value.ToString());
            WritePrintValue(ROW_START_PERCENT, PrintNr, Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value.ToString());
            WritePrintValue(34, PrintNr, Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Value.ToString());

            Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_CURRENT].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Style.ForeColor = Grid.Rows[ROW_REDUCTION_BAND].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TRACE_GAIN].Cells[COL_PARAM].Style.ForeColor;
        }

        /// <summary>
        /// Only Ramp Rate is written; the exit 1 absolute value and next print, shown read-only,
        /// are not sent.
        /// </summary>
        private void WritePowerUp(int Col)
        {
            WriteRateParam(Col);
        }

        /// <summary>
        /// Queues the rate and both exits, then the SoftStart rows. Start % goes to member 20, End
        /// % to 21, Max Delta to 34, Max Rate to 35 and Min Time to 24, mirroring
        /// RefreshPrintGridSoftStart.
        /// </summary>
        private void WriteSoftStart(int Col)
        {
            byte PrintNr = GetPrintInstance(Col);

            WriteRateParam(Col);
            WriteTransitions(Col);

            WritePrintValue(ROW_END_PERCENT, PrintNr, Grid.Rows[ROW_START_PERCENT].Cells[Col].Value.ToString()); // soft starts START  = END_PERCENT device params
            WritePrintValue(ROW_SP_DROP, PrintNr, Grid.Rows[ROW_END_PERCENT].Cells[Col].Value.ToString());
            WritePrintValue(34, PrintNr, Grid.Rows[ROW_MAX_DELTA].Cells[Col].Value.ToString());
            WritePrintValue(35, PrintNr, Grid.Rows[ROW_MAX_RATE].Cells[Col].Value.ToString());
            WritePrintValue(ROW_REDUCTION_BAND, PrintNr, Grid.Rows[ROW_MIN_TIME].Cells[Col].Value.ToString());

            Grid.Rows[ROW_START_PERCENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_START_PERCENT].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_END_PERCENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_END_PERCENT].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_MAX_DELTA].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_DELTA].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_MAX_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_RATE].Cells[COL_PARAM].Style.ForeColor;
            Grid.Rows[ROW_MIN_TIME].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MIN_TIME].Cells[COL_PARAM].Style.ForeColor;
        }

        /// <summary>
        /// Used for Rate, Ramp and VarRamp, in the same write order as WriteOptiRamp but without
        /// the OptiRamp rows.
        /// </summary>
        private void WriteRamp(int Col)
        {
            WriteRateParam(Col);
            WritePidParams(Col);
            WriteTransitions(Col);
            WriteStartAction(Col);
        }

        /// <summary>
        /// Member 21 is queued twice in one batch: first from the Constant row by WriteStartAction,
        /// then from Max Current by WriteOptiParams.
        /// </summary>
        private void WriteOptiRamp(int Col)
        {
            WriteRateParam(Col);
            WritePidParams(Col);
            WriteTransitions(Col);
            WriteStartAction(Col);
            WriteOptiParams(Col);
        }

        /// <summary>
        /// Has no rate write, matching RefreshPrintGridPid, which grays the rate cell.
        /// </summary>
        private void WritePid(int Col)
        {
            WritePidParams(Col);
            WriteTransitions(Col);
            WriteStartAction(Col);
        }

        /// <summary>
        /// Queues rate, PID and exits, then the SP Drop row as member 21; the entry action is not
        /// written.
        /// </summary>
        private void WriteRecovery(int Col)
        {
            byte PrintNr = GetPrintInstance(Col);

            WriteRateParam(Col);
            WritePidParams(Col);
            WriteTransitions(Col);
            WritePrintValue(ROW_SP_DROP, PrintNr, Grid.Rows[ROW_SP_DROP].Cells[Col].Value.ToString()); // recovery START = SP_DROP device params
        }

        /// <summary>
        /// Queues rate, PID and exits; the entry action shown in this layout is not written.
        /// </summary>
        private void WriteShutdown(int Col)
        {
            WriteRateParam(Col);
            WritePidParams(Col);
            WriteTransitions(Col);
        }

        /// <summary>
        /// Only the exits are written for Manual prints.
        /// </summary>
        private void WriteManual(int Col)
        {
            WriteTransitions(Col);
        }
        /// <summary>
        /// Inverse of the column formula in RefreshGrid. With integer division, column 1 gives 0 +
        /// 1 and column 15 gives 7 + 1, each then shifted by PrintOffset.
        /// </summary>
        private byte GetPrintInstance(int Col)
        {
            byte Instance = (byte)(Col / 2 + 1 + PrintOffset);
            return Instance;
        }

        /// <summary>
        /// Loads the text into the cached member and writes it at once with WriteSingle.
        /// WriteComplete then arms a three-pass re-read. It returns false if the member does not
        /// exist.
        /// </summary>
        private bool WritePrintValueSingle(byte MemberId, byte PrintNr, string StringValue)
        {
            // Turns a decimal comma into a point, so "1,5" is loaded as "1.5".
            StringValue = StringValue.Replace(',', '.');
            MemberDataClass Member = Dev.FindParamViaCMI(200, MemberId, PrintNr);
            if (Member == null)
                return false;

            // Loading updates the cached member before the write is sent.
            Member.LoadViaTextValue(StringValue);
            // A fresh Callback is created for each write, and each completion calls WriteComplete.
            Dev.WriteSingle(Member, new Callback(WriteComplete));

            return true;
        }
        /// <summary>
        /// Queues instead of writing: loads the text into the cached member, then appends a
        /// WatbusAttributes entry for FlushWriteBuffer to send. It returns false, with nothing
        /// queued, when the member does not exist in class 200.
        /// </summary>
        private bool WritePrintValue(byte MemberId, byte PrintNr, string StringValue)
        {
            // Decimal commas become points before parsing, for example "0,25" becomes "0.25".
            StringValue = StringValue.Replace(",", ".");
            MemberDataClass Member = Dev.FindParamViaCMI(200, MemberId, PrintNr);
            if (Member == null)
                return false;

            // The cached member now holds the new value, so a refresh right after SaveToDevice
            // shows it before the device is read again.
            Member.LoadViaTextValue(StringValue);
            WatbusAttributes modif = new WatbusAttributes();
            modif.ClassId = 200;
            modif.MemberId = MemberId;
            modif.Instance = PrintNr;
            // Both the integer and float views of the loaded value are copied; Representation
            // tells the receiver which one applies.
            modif.ValueAsLong = Member.Value.UInt32;
            modif.ValueAsFloat = Member.Value.Float;
            // REAL and FLOAT map to Float, USINT and BYTE to an 8-bit unsigned value, and WORD to
            // a 16-bit one. Any other data type leaves Representation at its default.
            switch (Member.DataType.ToUpper())
            {
                case "REAL":
                case "FLOAT": modif.Representation = DataRepresentation.Float; break;
                case "USINT":
                case "BYTE": modif.Representation = DataRepresentation.UnsignedInteger8; break;
                case "WORD": modif.Representation = DataRepresentation.UnsignedInteger16; break;
            }
            // Entries stay queued until FlushWriteBuffer runs, which SaveToDevice does once per
            // print column.
            WriteList.Add(modif);
            return true;
        }
        /// <summary>
        /// Sends every queued entry in one WriteRandom call, and does nothing when the list is
        /// empty.
        /// </summary>
        private void FlushWriteBuffer()
        {
            if (WriteList.Count > 0)
            {
                Dev.WriteRandom(WriteList);
                // Assigning a new list, rather than clearing it, leaves the list already handed to
                // WriteRandom unchanged.
                WriteList = new List<WatbusAttributes>();
            }
        }
        /// <summary>
        /// Completion callback for WritePrintValueSingle. It asks for a full re-read, and the
        /// counter of 3 makes the third RefreshGrid call repaint.
        /// </summary>
        private void WriteComplete(Transaction Trans)
        {
            PollAllPrintsFlag = true;
            RefreshGridCounter = 3; // after a WRITE we will need THREE polling pass for the UI to fully display the change.
        }

        /// <summary>
        /// The labels returned here are the keys used by the combo items, the dispatch switches in
        /// RefreshGrid and SaveToDevice, and WritePrintType. Renaming one breaks the round trip.
        /// Codes outside 0 to 13 give "??? n", for example "??? 20".
        /// </summary>
        public string PrintTypeAsString(byte Type)
        {
            switch (Type)
            {
                case 0: return "Off";
                case 1: return "SoftStart";
                case 2: return "Rate";
                case 3: return "PID";
                case 4: return "Manual";
                case 5: return "Remote%";
                case 6: return "PowerUp";
                case 7: return "Ramp";
                case 8: return "VarRamp";
                case 9: return "Shutdown";
                case 10: return "Recovery";
                case 11: return "Ro Probe";
                case 12: return "OptiRamp";
                case 13: return "VarOptiRamp";
                default: return "??? " + Type;
            }
        }

        /// <summary>
        /// Codes 0 to 3 are listed in the same order as the action combo items; any other code
        /// gives "??? n".
        /// </summary>
        public string StartActionAsString(byte Action)
        {
            switch (Action)
            {
                case 0: return "None";
                case 1: return "Set";
                case 2: return "Shift";
                case 3: return "Scale";
                default: return "??? " + Action;
            }
        }

        /// <summary>
        /// Codes 0 to 11 are listed in the combo order. DisplayExitCondition's gray lists and
        /// WriteExitCondition match on these exact strings.
        /// </summary>
        public string ExitConditionAsString(byte Condition)
        {
            switch (Condition)
            {
                case 0: return "None";
                case 1: return "Above PV";
                case 2: return "Below PV";
                case 3: return "Close To SP";
                case 4: return "Far From SP";
                case 5: return "SP Up";
                case 6: return "SP Down";
                case 7: return "Trigger";
                case 8: return "Time";
                case 9: return "RampEnd";
                case 10: return "All Above";
                case 11: return "All Below";
                default: return "??? " + Condition;
            }
        }

    }
}
