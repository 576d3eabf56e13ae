/*
 * Builds the protection grid for one device. It first sizes the columns and the container
 * according to whether a warning parameter exists and whether the feature set has three zones. It
 * then appends one row per protection quantity, storing each row's position in a ROW_* field. Most
 * quantities come as a pair of rows; on a three-zone device the pair is relabelled with NAME_Z1
 * and NAME_Z2, and a third NAME_Z3 row closed by a divider is added. The filament-difference rows
 * appear only when a second device parameter is found. SetupGrid also hooks CellEndEdit to
 * Grid_CellEditEnd, which colours edited non-combo cells red.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Talvevan.Services;

namespace Talvevan.IxvaTix
{
    public partial class ProtectionClass
    {
        // Method to dynamically configure the grid layout based on device features
        public void SetupGrid()
        {
            // With no grid the method returns before anything else runs: HasWarnings keeps its
            // previous value, no handler is attached and no ROW_* field is written.
            if (Grid == null) return;

            // Determine if warnings are present to adjust column widths
            if (DeviceRef.FindParamViaCMI(132, 97, 1) == null)
                HasWarnings = false;
            else
                HasWarnings = true;

            // By here HasWarnings holds whether FindParamViaCMI returned a parameter for the
            // warning lookup; only a null result counts as absent, and the flag stays on the
            // instance after this method returns.
            DataGridViewRow row;
            // ROW_INDEX takes the index that Rows.Add returns each time and is copied straight
            // into a ROW_* field, so those fields follow the real order in which rows were added.
            int ROW_INDEX;
            // Cast with as, so a parent of any other type gives null; the width assignments below
            // use it without a check, so SetupGrid relies on Grid being placed directly in a
            // TableLayoutPanel.
            var inputFieldContainer = Grid.Parent as TableLayoutPanel;

            if (!HasWarnings)
            {
                // Narrower width without warning columns
                Grid.Columns[COL_WARNING_HIGH].Visible = false;
                // Hiding rather than removing the two warning columns keeps COL_WARNING_HIGH and
                // COL_WARNING_LOW valid as indices for both kinds of device.
                Grid.Columns[COL_WARNING_LOW].Visible = false;
    			// The container's first column is 1030 wide without warnings and 1160 with them, a
    			// difference of 130 for the two warning columns.
    			inputFieldContainer.ColumnStyles[0].Width = 1030;
            }
            else
            {
                // Standard width with warning columns
                Grid.Columns[COL_WARNING_HIGH].Visible = true;
                Grid.Columns[COL_WARNING_LOW].Visible = true;
                // On a three-zone device this width is overwritten with 1177 further down,
                // whichever branch ran here.
                inputFieldContainer.ColumnStyles[0].Width = 1160;
            }

            // Disabling sorting here also means header clicks cannot reorder rows.
            foreach (DataGridViewColumn column in Grid.Columns)
                column.SortMode = DataGridViewColumnSortMode.NotSortable;

            // Three-zone layout: column 0 takes all leftover width, every other column sizes to
            // its cell contents, and the user cannot drag columns or rows. These settings follow
            // the width choice above, so 1177 wins over 1030 or 1160.
            if (FeatureSet.Zones == 3)
            {
                Grid.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // Column 1 and the override column get minimum widths of 52 and 80 so that
                // AllCells sizing cannot shrink them below that.
                Grid.Columns[1].MinimumWidth = 52;
                Grid.Columns[COL_OVERRIDE_COMMAND].MinimumWidth = 80;
                Grid.AllowUserToResizeColumns = false;
                Grid.AllowUserToResizeRows = false;
				inputFieldContainer.ColumnStyles[0].Width = 1177;
                foreach (DataGridViewColumn col in Grid.Columns)
                {
                    // Column 0 is excluded because it was set to Fill just above; giving it
                    // AllCells would undo that.
                    if (col.Index != 0)
                        col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    // Sorting would reorder rows, and every ROW_* field holds the position its row
                    // got when it was added. A sorted grid would leave those fields pointing at
                    // the wrong rows. Sorting is turned off for every device before this block.
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }

            // The three BackGroundPollingTimer slots are reset to 0, 5 and COL_DELAY on every
            // call, before any row exists.
            BackGroundPollingTimer[0] = 0;
            BackGroundPollingTimer[1] = 5;
            BackGroundPollingTimer[2] = COL_DELAY;

            // CellEndEdit fires only when a user leaves edit mode, so the values written by code
            // below do not turn red.
            Grid.CellEndEdit += new DataGridViewCellEventHandler(Grid_CellEditEnd);

            // ==========================================
            // Row-by-Row Setup
            // ==========================================
            ROW_INDEX = Grid.Rows.Add();
            // Positions depend on which branches run. On a two-zone device the PV rows are 0 and
            // 1; if the filament parameter exists, the filament rows are 2 and 3 and ROW_INNER_TC
            // becomes 4, otherwise it is 2. On a three-zone device with filament rows,
            // ROW_INNER_TC is 6, because each group gains a third row.
            ROW_INNER_OUTER_PV = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Inner to Outer PV";
            row.Cells[COL_UNITS].Value = "Δ⁰C";
            // The override cell is replaced with the cell that AddCombo returns; only the rows
            // that call AddCombo carry that cell, and the others keep the column's default cell.
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            ROW_INDEX = Grid.Rows.Add();
            ROW_OUTER_INNER_PV = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Outer to Inner PV";
            row.Cells[COL_UNITS].Value = "Δ⁰C";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            // ---------------- ZONE 3 CHECKS (3-Zone Products Only) ----------------
            if (FeatureSet.Zones == 3)
            {
                // Three-zone pattern, repeated for every paired quantity below: the two rows
                // already added keep their ROW_* indices but are renamed after NAME_Z1 and
                // NAME_Z2, and tooltips are set only in this mode.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_NAME].Value = $"{NAME_Z1} to LT PV";
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_NAME].ToolTipText = $"Zone-Zone: {NAME_Z1} to Leading, Trailing PV";

                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_NAME].Value = $"{NAME_Z2} to LT PV";
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_NAME].ToolTipText = $"Zone-Zone: {NAME_Z2} to Leading, Trailing PV";

                // The third-zone row is added right after its pair, so every ROW_Z3_* index sits
                // one after the matching outer row.
                ROW_INDEX = Grid.Rows.Add();
                ROW_Z3_LT_PV = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = $"{NAME_Z3} to LT PV";
                row.Cells[COL_NAME].ToolTipText = $"Zone-Zone: {NAME_Z3} to Leading, Trailing PV";
                row.Cells[COL_UNITS].Value = "Δ⁰C";
                row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
                // Only the third row of a group gets a divider, so groups are visually separated
                // on three-zone devices and two-zone grids show no gaps.
                row.DividerHeight = ROW_DIVIDER_HEIGHT;
            }
            // A null result skips both filament rows, so the filament ROW_* fields are not written
            // by this call, and the rows below move up by two (three on a three-zone device).
            if (DeviceRef.FindParamViaCMI(0x84,0x93,1) != null)
            {
                ROW_INDEX = Grid.Rows.Add();
                ROW_INNER_OUTER_FILAMENT = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = "Inner to Outer Filament";
                row.Cells[COL_UNITS].Value = "Δ⁰C";
                row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

                ROW_INDEX = Grid.Rows.Add();
                ROW_OUTER_INNER_FILAMENT = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = "Outer to Inner Filament";
                row.Cells[COL_UNITS].Value = "Δ⁰C";
                row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
                // ---------------- ZONE 3 CHECKS ----------------
                if (FeatureSet.Zones == 3)
                {
                    // This relabelling sits inside the filament branch, so it runs only when the
                    // filament rows exist.
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_NAME].Value = $"{NAME_Z1} to LT Filament";
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_NAME].ToolTipText = $"Filament-Filament: {NAME_Z1} to Leading, Trailing Filament";

                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_NAME].Value = $"{NAME_Z2} to LT Filament";
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_NAME].ToolTipText = $"Filament-Filament: {NAME_Z2} to Leading, Trailing Filament";

                    ROW_INDEX = Grid.Rows.Add();
                    ROW_Z3_LT_FILAMENT = ROW_INDEX;
                    row = Grid.Rows[ROW_INDEX];
                    row.Cells[COL_NAME].Value = $"{NAME_Z3} to LT Filament";
                    row.Cells[COL_NAME].ToolTipText = $"Filament-Filament: {NAME_Z3} to Leading, Trailing Filament";
                    row.Cells[COL_UNITS].Value = "Δ⁰C";
                    row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
                    row.DividerHeight = ROW_DIVIDER_HEIGHT;
                }
            }
            // The filament-to-TC rows, like every group from here down, are added for every device
            // regardless of the parameter lookups.
            ROW_INDEX = Grid.Rows.Add();
            ROW_INNER_TC = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Inner Filament to TC";
            row.Cells[COL_UNITS].Value = "Δ⁰C";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            ROW_INDEX = Grid.Rows.Add();
            ROW_OUTER_TC = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Outer Filament to TC";
            row.Cells[COL_UNITS].Value = "Δ⁰C";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
            // ---------------- ZONE 3 CHECKS ----------------
            if (FeatureSet.Zones == 3)
            {
                Grid.Rows[ROW_INNER_TC].Cells[COL_NAME].Value = $"{NAME_Z1} Filament to TC";
                Grid.Rows[ROW_INNER_TC].Cells[COL_NAME].ToolTipText = $"Filament-TC: {NAME_Z1} Filament to TC";

                Grid.Rows[ROW_OUTER_TC].Cells[COL_NAME].Value = $"{NAME_Z2} Filament to TC";
                Grid.Rows[ROW_OUTER_TC].Cells[COL_NAME].ToolTipText = $"Filament-TC: {NAME_Z2} Filament to TC";

                ROW_INDEX = Grid.Rows.Add();
                ROW_Z3_TC = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = $"{NAME_Z3} Filament to TC";
                row.Cells[COL_NAME].ToolTipText = $"Filament-TC: {NAME_Z3} Filament to TC";
                row.Cells[COL_UNITS].Value = "Δ⁰C";
                row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
                row.DividerHeight = ROW_DIVIDER_HEIGHT;
            }

            // Rate rows use ⁰C/min instead of the Δ⁰C used by the difference rows above.
            ROW_INDEX = Grid.Rows.Add();
            ROW_INNER_FILAMENT_RATE = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Inner FIlament Rate";
            row.Cells[COL_UNITS].Value = "⁰C/min";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            ROW_INDEX = Grid.Rows.Add();
            ROW_OUTER_FILAMENT_RATE = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Outer Filament Rate";
            row.Cells[COL_UNITS].Value = "⁰C/min";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
            if (FeatureSet.Zones == 3)
            {
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_NAME].Value = $"{NAME_Z1} Filament Rate";
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_NAME].ToolTipText = $"Filament Rate: {NAME_Z1}";

                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_NAME].Value = $"{NAME_Z2} Filament Rate";
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_NAME].ToolTipText = $"Filament Rate: {NAME_Z2}";

                ROW_INDEX = Grid.Rows.Add();
                ROW_Z3_FILAMENT_RATE = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = $"{NAME_Z3} Filament Rate";
                row.Cells[COL_NAME].ToolTipText = $"Filament Rate: {NAME_Z3}";
                row.Cells[COL_UNITS].Value = "⁰C/min";
                row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
                row.DividerHeight = ROW_DIVIDER_HEIGHT;
            }

            // This pair is assigned to ROW_TC_RATE and ROW_TC_RATE_OUTER, so the inner row's field
            // has no Inner suffix.
            ROW_INDEX = Grid.Rows.Add();
            ROW_TC_RATE = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "TC Rate Inner";
            row.Cells[COL_UNITS].Value = "⁰C/min";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            ROW_INDEX = Grid.Rows.Add();
            ROW_TC_RATE_OUTER = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "TC Rate Outer";
            row.Cells[COL_UNITS].Value = "⁰C/min";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
            if (FeatureSet.Zones == 3)
            {
                // The three-zone labels drop the Inner/Outer word order and read as zone name
                // followed by TC Rate.
                Grid.Rows[ROW_TC_RATE].Cells[COL_NAME].Value = $"{NAME_Z1} TC Rate";
                Grid.Rows[ROW_TC_RATE].Cells[COL_NAME].ToolTipText = $"TC Rate: {NAME_Z1}";

                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_NAME].Value = $"{NAME_Z2} TC Rate";
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_NAME].ToolTipText = $"TC Rate: {NAME_Z2}";

                ROW_INDEX = Grid.Rows.Add();
                ROW_Z3_TC_RATE = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = $"{NAME_Z3} TC Rate";
                row.Cells[COL_NAME].ToolTipText = $"TC Rate: {NAME_Z3}";
                row.Cells[COL_UNITS].Value = "⁰C/min";
                row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
                row.DividerHeight = ROW_DIVIDER_HEIGHT;
            }

            // Over-current rows are measured in amperes and, unlike the hardware over-current rows
            // further down, get an override cell.
            ROW_INDEX = Grid.Rows.Add();
            ROW_INNER_OVER_CURRENT = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Inner Over-Current";
            row.Cells[COL_UNITS].Value = "A";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            ROW_INDEX = Grid.Rows.Add();
            ROW_OUTER_OVER_CURRENT = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Outer Over-Current";
            row.Cells[COL_UNITS].Value = "A";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
            if (FeatureSet.Zones == 3)
            {
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_NAME].Value = $"{NAME_Z1} Overcurrent";
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_NAME].ToolTipText = $"Overcurrent: {NAME_Z1}";

                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_NAME].Value = $"{NAME_Z2} Overcurrent";
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_NAME].ToolTipText = $"Overcurrent: {NAME_Z2}";

                ROW_INDEX = Grid.Rows.Add();
                ROW_Z3_OVERCURRENT = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = $"{NAME_Z3} Overcurrent";
                row.Cells[COL_NAME].ToolTipText = $"Overcurrent: {NAME_Z3}";
                row.Cells[COL_UNITS].Value = "A";
                row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
                row.DividerHeight = ROW_DIVIDER_HEIGHT;
            }

            // Max temperature is an absolute value, so the unit is ⁰C without the Δ used for the
            // difference rows.
            ROW_INDEX = Grid.Rows.Add();
            ROW_INNER_MAX_TEMP = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Inner Max Temp";
            row.Cells[COL_UNITS].Value = "⁰C";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            ROW_INDEX = Grid.Rows.Add();
            ROW_OUTER_MAX_TEMP = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Outer Max Temp";
            row.Cells[COL_UNITS].Value = "⁰C";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
            if (FeatureSet.Zones == 3)
            {
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_NAME].Value = $"{NAME_Z1} Max Temp";
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_NAME].ToolTipText = $"Max Temp: {NAME_Z1}";

                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_NAME].Value = $"{NAME_Z2} Max Temp";
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_NAME].ToolTipText = $"Max Temp: {NAME_Z2}";

                ROW_INDEX = Grid.Rows.Add();
                ROW_Z3_MAX_TEMP = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = $"{NAME_Z3} Max Temp";
                row.Cells[COL_NAME].ToolTipText = $"Max Temp: {NAME_Z3}";
                row.Cells[COL_UNITS].Value = "⁰C";
                row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
                row.DividerHeight = ROW_DIVIDER_HEIGHT;
            }

            // Load voltage is given as a difference, ΔV, while the line voltage rows below use
            // plain V.
            ROW_INDEX = Grid.Rows.Add();
            ROW_INNER_LOAD_VOLTAGE = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Inner Load Voltage";
            row.Cells[COL_UNITS].Value = "ΔV";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            ROW_INDEX = Grid.Rows.Add();
            ROW_OUTER_LOAD_VOLTAGE = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Outer Load Voltage";
            row.Cells[COL_UNITS].Value = "ΔV";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
            if (FeatureSet.Zones == 3)
            {
                Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_NAME].Value = $"{NAME_Z1} Load Voltage";
                Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_NAME].ToolTipText = $"Load Voltage: {NAME_Z1}";

                Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_NAME].Value = $"{NAME_Z2} Load Voltage";
                Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_NAME].ToolTipText = $"Load Voltage: {NAME_Z2}";

                ROW_INDEX = Grid.Rows.Add();
                ROW_Z3_LOAD_VOLTAGE = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = $"{NAME_Z3} Load Voltage";
                row.Cells[COL_NAME].ToolTipText = $"Load Voltage: {NAME_Z3}";
                row.Cells[COL_UNITS].Value = "ΔV";
                row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
                row.DividerHeight = ROW_DIVIDER_HEIGHT;
            }

            // In three-zone mode the third heat-sink row is stored in ROW_Z3_TSINK, whose name
            // does not follow the pattern of the other ROW_Z3_* fields.
            ROW_INDEX = Grid.Rows.Add();
            ROW_HEATSINK_TEMP = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "HeatSink Inner Temp";
            row.Cells[COL_UNITS].Value = "⁰C";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            ROW_INDEX = Grid.Rows.Add();
            ROW_HEATSINK_OUTER_TEMP = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "HeatSink Outer Temp";
            row.Cells[COL_UNITS].Value = "⁰C";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
            if (FeatureSet.Zones == 3)
            {
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_NAME].Value = $"{NAME_Z1} Heat Sink Temp";
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_NAME].ToolTipText = $"Heat Sink Temperature: {NAME_Z1}";

                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_NAME].Value = $"{NAME_Z2} Heat Sink Temp";
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_NAME].ToolTipText = $"Heat Sink Temperature: {NAME_Z2}";

                ROW_INDEX = Grid.Rows.Add();
                ROW_Z3_TSINK = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = $"{NAME_Z3} Heat Sink Temp";
                row.Cells[COL_NAME].ToolTipText = $"Heat Sink Temperature: {NAME_Z3}";
                row.Cells[COL_UNITS].Value = "⁰C";
                row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
                row.DividerHeight = ROW_DIVIDER_HEIGHT;
            }

            // Line voltage rows are the last group that receives an override cell from AddCombo.
            ROW_INDEX = Grid.Rows.Add();
            ROW_INNER_LINE_VOLTAGE = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Inner Line Voltage";
            row.Cells[COL_UNITS].Value = "V";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();

            ROW_INDEX = Grid.Rows.Add();
            ROW_OUTER_LINE_VOLTAGE = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Outer Line Voltage";
            row.Cells[COL_UNITS].Value = "V";
            row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
            if (FeatureSet.Zones == 3)
            {
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_NAME].Value = $"{NAME_Z1} Line Voltage";
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_NAME].ToolTipText = $"Line Voltage: {NAME_Z1}";

                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_NAME].Value = $"{NAME_Z2} Line Voltage";
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_NAME].ToolTipText = $"Line Voltage: {NAME_Z2}";

                ROW_INDEX = Grid.Rows.Add();
                ROW_Z3_LINE_VOLTAGE = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = $"{NAME_Z3} Line Voltage";
                row.Cells[COL_NAME].ToolTipText = $"Line Voltage: {NAME_Z3}";
                row.Cells[COL_UNITS].Value = "V";
                row.Cells[COL_OVERRIDE_COMMAND] = AddCombo();
                row.DividerHeight = ROW_DIVIDER_HEIGHT;
            }

            // From here on, rows get no AddCombo call and have an empty units string, so their
            // override cell stays the column default.
            ROW_INDEX = Grid.Rows.Add();
            ROW_INNER_HW_OVER_CURRENT = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Inner HW Over-Current";
            row.Cells[COL_UNITS].Value = "";

            ROW_INDEX = Grid.Rows.Add();
            ROW_OUTER_HW_OVER_CURRENT = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Outer HW Over-Current";
            row.Cells[COL_UNITS].Value = "";
            
            // The third-zone hardware over-current row gets a divider but, like its pair, no
            // override cell.
            if (FeatureSet.Zones == 3)
            {
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_NAME].Value = $"{NAME_Z1} HW Overcurrent";
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_NAME].ToolTipText = $"HW Overcurrent: {NAME_Z1}";

                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_NAME].Value = $"{NAME_Z2} HW Overcurrent";
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_NAME].ToolTipText = $"HW Overcurrent: {NAME_Z2}";

                ROW_INDEX = Grid.Rows.Add();
                ROW_Z3_HWOC = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = $"{NAME_Z3} HW Overcurrent";
                row.Cells[COL_NAME].ToolTipText = $"HW Overcurrent: {NAME_Z3}";
                row.Cells[COL_UNITS].Value = "";
                row.DividerHeight = ROW_DIVIDER_HEIGHT;
            }

            // Fault Bits is a single row shared by all zones; it is neither relabelled nor given a
            // third-zone row.
            ROW_INDEX = Grid.Rows.Add();
            ROW_FAULT_BITS = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Fault Bits";
            row.Cells[COL_UNITS].Value = "";

            // The inner warning row is stored in ROW_WARNING_BITS without an Inner prefix, while
            // its partner uses ROW_OUTER_WARNING_BITS.
            ROW_INDEX = Grid.Rows.Add();
            ROW_WARNING_BITS = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Inner Warning Bits";
            row.Cells[COL_UNITS].Value = "";

            ROW_INDEX = Grid.Rows.Add();
            ROW_OUTER_WARNING_BITS = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Outer Warning Bits";
            row.Cells[COL_UNITS].Value = "";
            
            // This is the last three-zone block, so its divider separates the warning rows from
            // the relaxation rows that close the grid.
            if (FeatureSet.Zones == 3)
            {
                Grid.Rows[ROW_WARNING_BITS].Cells[COL_NAME].Value = $"{NAME_Z1} Warning Bits";
                Grid.Rows[ROW_WARNING_BITS].Cells[COL_NAME].ToolTipText = $"Warning Bits: {NAME_Z1}";

                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_NAME].Value = $"{NAME_Z2} Warning Bits";
                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_NAME].ToolTipText = $"Warning Bits: {NAME_Z2}";

                ROW_INDEX = Grid.Rows.Add();
                ROW_Z3_WARNING_BITS = ROW_INDEX;
                row = Grid.Rows[ROW_INDEX];
                row.Cells[COL_NAME].Value = $"{NAME_Z3} Warning Bits";
                row.Cells[COL_NAME].ToolTipText = $"Warning Bits: {NAME_Z3}";
                row.Cells[COL_UNITS].Value = "";
                row.DividerHeight = ROW_DIVIDER_HEIGHT;
            }

            // The four relaxation rows are added once for every device and never renamed. Counting
            // every branch: with any Zones value other than 3 the grid ends with 27 rows, or 29
            // with filament rows; with 3 zones, each of the 11 or 12 groups gains a row, giving 38
            // or 41.
            ROW_INDEX = Grid.Rows.Add();
            ROW_RELAXATION_LEVEL = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Relaxation Level";
            row.Cells[COL_UNITS].Value = "";

            ROW_INDEX = Grid.Rows.Add();
            ROW_AMOUNT_AT_LEVEL_2 = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Relaxation at Level 2";
            row.Cells[COL_UNITS].Value = "";

            ROW_INDEX = Grid.Rows.Add();
            ROW_RELAX_BELOW_WATTAGE = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Level 2 Below Wattage";
            // Wattage in W and temperature in ⁰C are the only units among the relaxation rows; the
            // first two rows have none.
            row.Cells[COL_UNITS].Value = "W";

            ROW_INDEX = Grid.Rows.Add();
            ROW_RELAX_BELOW_TEMPERATURE = ROW_INDEX;
            row = Grid.Rows[ROW_INDEX];
            row.Cells[COL_NAME].Value = "Level 2 Below PV";
            row.Cells[COL_UNITS].Value = "⁰C";
        }
        /// <summary>
        /// Runs after any cell leaves edit mode. Combo-box cells keep their colour; every other
        /// edited cell gets a red foreground on its own style, which stays red after later edits
        /// because the colour is set again, never cleared, by this handler.
        /// </summary>
        private void Grid_CellEditEnd(object sender, DataGridViewCellEventArgs e)
        {
            // Logic to highlight changed values in red. Ignore combo-box action triggers
            if (Grid.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewComboBoxCell) return;

            // Setting the colour on the cell's own Style affects only that cell, not the row or
            // column defaults, so other cells in the same row keep their colour.
            Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = Color.Red;
        }
    }
}
