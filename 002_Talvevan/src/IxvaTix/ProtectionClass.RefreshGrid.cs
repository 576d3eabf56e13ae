/*
 * Fills the protection grid from the connected device on each refresh. Every value comes from
 * DeviceRef.FindParamViaCMI, called with a group number, a parameter number and an instance, and
 * is written as formatted text, a background colour, a Tag holding the parameter object, or an
 * override mask. Groups run in a fixed order: the inner row first, then the outer row, then, when
 * FeatureSet.Zones is 3, blanking of the pairwise columns and the third-zone row. Status bytes and
 * masks are decoded through GetStatusString, GetStatusColor, GetOverrideStatus and
 * GetOverrideColor. The fault and warning words are stored in fields and decoded by
 * UpdateFaultBits and UpdateWarningBits.
 */
using System.Drawing;
using Talvevan.Services;

namespace Talvevan.IxvaTix
{
    public partial class ProtectionClass
    {
        /// <summary>
        /// Copies the device's current protection parameters into every row of the grid. It is
        /// called repeatedly, and each call rewrites the displayed values except in cells whose
        /// fore colour is red; those keep what the user typed. Every cell Tag is reassigned on each
        /// call with the parameter object looked up in that pass. In every lookup the last argument
        /// picks the instance: 1 for the inner row, 2 for the outer row and 3 for the third zone,
        /// matching the row names. Third-zone rows are written only when FeatureSet.Zones is 3;
        /// otherwise they keep whatever they already held.
        /// </summary>
        public void RefreshGrid()
        {
            // This value is reused for each computed difference further down. It is always written
            // to cell 5 in the same block that assigns it, so no stale value carries across rows.
            float value;
            // The same light yellow is used for the highlighted warning cells, the relax level 1
            // colour and the "WARN" status cells.
            Color WarningColor = Color.LightYellow;

            // Without a device there is nothing to show, so the grid keeps its previous contents
            // unchanged.
            if (DeviceRef == null)
            {
                // The return comes before the try block, so a missing device skips every lookup.
                // FaultBits, InnerWarningBits, OuterWarningBits and Z3WarningBits keep the words
                // stored by the last pass that reached them, and no cell text, colour, ReadOnly
                // flag or Tag changes.
                return;
            }

            // Any exception from a lookup, a value accessor or a cell write ends the refresh at
            // that point, and the empty catch discards it. Rows written before the failure show
            // new values. Rows after it keep the values from the previous refresh, and the caller
            // gets no sign that anything went wrong. Keep this in mind when reordering blocks: a
            // row placed after a lookup that can throw stops updating whenever that lookup throws.
            try
            {
                // The relax-cell background follows the byte of parameter (129,118,1). A value of
                // 1 gives light yellow and 2 gives orange. Any other value, or a lookup that is
                // not Valid, leaves it white. This one colour is applied to the relax cell of
                // every row that has one, whichever zone the row belongs to.
                Color RelaxColor = Color.White;
                // Valid is tested before the byte is read. A relax parameter that is present but
                // not Valid therefore leaves RelaxColor at White and ends nothing. The lookup is
                // repeated in each comparison instead of being held in a local, so each test asks
                // DeviceRef again.
                if (DeviceRef.FindParamViaCMI(129, 118, 1).Valid)
                {
                    if (DeviceRef.FindParamViaCMI(129, 118, 1).Value.Byte == 1)
                    {
                        RelaxColor = Color.LightYellow;
                    }
                    else if (DeviceRef.FindParamViaCMI(129, 118, 1).Value.Byte == 2)
                    {
                        RelaxColor = Color.Orange;
                    }
                }

                uint innerWarningControl = DeviceRef.FindParamViaCMI(132, 83, 1).Value.UInt32;
                uint outerWarningControl = DeviceRef.FindParamViaCMI(132, 83, 2).Value.UInt32;
                // The status byte of each row is read into status and decoded by GetStatusString
                // and GetStatusColor. The text and the background come from the same byte, so they
                // always agree. The variable is reassigned at the start of each row block.
                byte status = DeviceRef.FindParamViaCMI(132, 65, 1).Value.Byte;
                // The status cells have no red-colour guard and no Tag, so they are overwritten on
                // every pass. The PV rows take their status byte from parameter 65. Later groups
                // use 75 for filament, 66 for TC, 68 for filament rate, 70 for TC rate, 67 for
                // maximum temperature, 71 for over-current, 74 for load voltage, 69 for heat sink,
                // 72 for line voltage and 73 for hardware over-current, always with the row's own
                // instance.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_STATUS].Value = GetStatusString(status);
                // The background is decoded from the same byte that GetStatusString received one
                // line up. Neither call changes status, so the two writes can be swapped, but they
                // must keep the same argument or text and colour would disagree.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // All numbers are formatted with fixed-point specifiers under the current culture.
                // With a comma decimal culture, 25.4 appears as "25,40". Any code that parses
                // these cells back has to use the same culture.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(129, 35, 1).Value.Float.ToString("F2");
                // The reference column of the inner PV row holds the outer reading, instance 2 of
                // parameter 35. Each PV row therefore pairs its own zone's value in COL_VALUE with
                // the other zone's value in COL_REF_VALUE. Both use two decimals, so 24.901 shows
                // as "24.90".
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(129, 35, 2).Value.Float.ToString("F2");
                // The difference is computed from two fresh float reads, not from the rounded
                // strings, so rounding happens only once. For example, 25.404 minus 24.901 gives
                // 0.503, which is shown as "0.50". The inner row subtracts outer from inner.
                value = DeviceRef.FindParamViaCMI(129, 35, 1).Value.Float - DeviceRef.FindParamViaCMI(129, 35, 2).Value.Float;
                // Only two decimals of the difference survive formatting. A difference of 0.004
                // appears as "0.00", so a zero in this cell does not prove that the two readings
                // are equal.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_DELTA].Value = value.ToString("F2");
                // Only the PV, filament and load-voltage rows fill cells 6 and 7. Every other row
                // writes empty strings there on each pass, so nothing stale remains in those
                // cells.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_LEADING].Value = DeviceRef.FindParamViaCMI(132, 49, 1).Value.Float.ToString("F1");
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_LAGGING].Value = DeviceRef.FindParamViaCMI(132, 50, 1).Value.Float.ToString("F1");
                // A red fore colour marks a cell the user is editing, so its text is not
                // overwritten here; otherwise each refresh would wipe out the pending entry. The
                // same check guards every editable limit, delay, relax and warning cell below.
                // Only the Value is protected. The Tag is still reassigned further down.
                if (Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The red test uses the Color equality operator, which compares the ARGB value
                    // and also whether the colour was created as a named colour. A fore colour
                    // built with Color.FromArgb(255, 0, 0) is therefore not equal to Color.Red,
                    // and such a cell would be overwritten. The edit marker has to be set with
                    // Color.Red itself.
                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 24, 1).Value.Float.ToString("F1");
                }

                if (Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_MIN].Style.ForeColor != Color.Red)
                {
                    // The minimum is parameter 25 and the maximum above is parameter 24, both
                    // instance 1 and both with one decimal. A stored maximum of 24.96 therefore
                    // appears as "25.0" in the limit cell, while a reading of the same size would
                    // show "24.96".
                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 25, 1).Value.Float.ToString("F1");
                }

                if (Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    // The delay is parameter 26 of the same instance. Each of the three limit
                    // cells has its own red check, so editing only the delay still lets the
                    // maximum and minimum refresh on every pass.
                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 26, 1).Value.Float.ToString("F1");
                }

                // The inner PV and inner filament rows take their relax value from parameter 18,
                // instance 1. The outer and third-zone rows use parameter 79 with instance 2 or 3.
                // Both inner rows therefore show, and tag, the same parameter.
                if (Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_RELAX].Style.ForeColor != Color.Red && DeviceRef.FindParamViaCMI(132, 18, 1).Valid)
                {
                    // When the relax parameter is not Valid, or the cell is red, the old text
                    // stays. Nothing on this row clears the relax cell, so a value shown before
                    // the parameter stopped being Valid remains on screen.
                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(132, 18, 1).Value.Float.ToString("F1");
                }

                // The Tags are set outside the red-colour checks, so an edited cell still has its
                // Tag replaced with the parameter object from this refresh while its text keeps
                // the user's entry. Cells 8 and 9, COL_DELAY and COL_RELAX each get the same
                // parameter whose value they display, so keep each Tag lookup identical to the one
                // used for that cell's Value.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 24, 1);
                // The minimum and delay Tags repeat the lookups used for their Values, (132,25,1)
                // and (132,26,1). A Tag therefore always names the parameter whose number the cell
                // displays, or would display once the red marker is removed.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 25, 1);
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 26, 1);
                // The background is set outside the red check. An edited relax cell still follows
                // the current relax colour, while its red fore colour and typed text stay as they
                // are.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_RELAX].Style.BackColor = RelaxColor;
                // The relax Tag is assigned even when (132,18,1) is not Valid, unlike the Value
                // above. The cell can therefore hold a parameter object that is not Valid while
                // still showing older text.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_RELAX].Tag = DeviceRef.FindParamViaCMI(132, 18, 1);
                // The same override mask is passed to the status text, to the status colour and
                // into the command cell's Tag. Change all three together so that the state shown
                // matches the state a command on that row refers to. The PV rows and the filament
                // rows use different masks.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_ZONE_ZONE);
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_ZONE_ZONE);
                // This method writes only a Tag to COL_OVERRIDE_COMMAND and never its displayed
                // value. The stored mask is the same value that COL_OVERRIDE_STATE was just
                // derived from.
                Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_ZONE_ZONE;
                // The warning columns are updated only when HasWarnings is set. When it is clear,
                // those cells keep whatever they last held, including their Tags and background
                // colours.
                if (HasWarnings)
                {
                    // Each warning cell is checked for red on its own. Editing the high warning
                    // limit leaves the low one refreshing, and the reverse.
                    if (Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 112, 1).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 128, 1).Value.Float.ToString("F1");
                    }

                    // The high warning Tag is (132,112,1) and the low one is (132,128,1), the same
                    // lookups as their Values. Both are replaced on every pass with HasWarnings
                    // set, even while the cell is red.
                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 112, 1);
                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 128, 1);
                    // The PV lock byte is parameter 96 with the row's instance. Other groups read
                    // their own lock parameter: 105 for filament, 97 for TC, 99 for filament rate,
                    // 100 for TC rate, 102 for maximum temperature, 104 for over-current, 98 for
                    // load voltage, 103 for heat sink and 101 for line voltage. The cast to int
                    // does not change the outcome; the byte is compared with 3 and 4 as a whole
                    // number either way.
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 96, 1).Value.Byte;
                    // The warning-lock byte colours at most one of the two warning cells. A value
                    // of 3 marks the high cell and 4 marks the low cell. Any other value,
                    // including 0, sets both to white, which also clears a highlight left by an
                    // earlier refresh.
                    if ((int)warningLock == 3)
                    {
                        // This highlight replaces any background set earlier, so the else branch
                        // must remain; without it, a highlight would stay after the lock byte
                        // changes.
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }

                    // The low warning cell is highlighted only when the lock byte is 4. Since the
                    // byte cannot be 3 and 4 at once, at most one cell is yellow.
                    if ((int)warningLock == 4)
                    {
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                    }
                }

                // The outer PV row rereads status from instance 2, which replaces the inner row's
                // byte. Every later group does the same before its first status write, so no row
                // ever shows another row's status.
                status = DeviceRef.FindParamViaCMI(132, 65, 2).Value.Byte;
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The columns swap roles here. COL_VALUE shows the outer reading (instance 2) and
                // COL_REF_VALUE the inner one, so the same two readings appear on both PV rows in
                // opposite positions.
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(129, 35, 2).Value.Float.ToString("F2");
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(129, 35, 1).Value.Float.ToString("F2");
                // This is the mirror of the inner row: outer minus inner. The same readings that
                // give "0.50" there give "-0.50" here, so the two rows always show opposite signs.
                value = DeviceRef.FindParamViaCMI(129, 35, 2).Value.Float - DeviceRef.FindParamViaCMI(129, 35, 1).Value.Float;
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_DELTA].Value = value.ToString("F2");
                // The outer leading and lagging values are instance 2 of parameters 49 and 50.
                // Unlike the readings, they are not swapped with the inner row's values.
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_LEADING].Value = DeviceRef.FindParamViaCMI(132, 49, 2).Value.Float.ToString("F1");
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_LAGGING].Value = DeviceRef.FindParamViaCMI(132, 50, 2).Value.Float.ToString("F1");
                if (Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The outer PV limits are instance 2 of parameters 24, 25 and 26. Each zone
                    // therefore has its own maximum, minimum and delay, even though the two PV
                    // rows share their readings.
                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 24, 2).Value.Float.ToString("F1");
                }

                if (Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_MIN].Style.ForeColor != Color.Red)
                {
                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 25, 2).Value.Float.ToString("F1");
                }

                if (Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 26, 2).Value.Float.ToString("F1");
                }

                // This relax cell shows (132,79,2). The outer filament row uses the same parameter
                // for its relax cell, so the two outer rows show one relax value, as the two inner
                // rows do with (132,18,1).
                if (Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_RELAX].Style.ForeColor != Color.Red && DeviceRef.FindParamViaCMI(132, 79, 2).Valid)
                {
                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(132, 79, 2).Value.Float.ToString("F1");
                }

                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 24, 2);
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 25, 2);
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 26, 2);
                // As on the inner row, the relax Tag is stored whether or not (132,79,2) is Valid,
                // so it can name a parameter whose value was not displayed.
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_RELAX].Tag = DeviceRef.FindParamViaCMI(132, 79, 2);
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_RELAX].Style.BackColor = RelaxColor;
                // The outer and third-zone PV rows pass the same MASK_ZONE_ZONE as the inner row.
                // All PV rows therefore show one shared override state, and a command from any of
                // them carries the same mask.
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_ZONE_ZONE);
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_ZONE_ZONE);
                Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_ZONE_ZONE;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The outer PV warning limits are instance 2 of parameters 112 and 128.
                        // The lock byte below is instance 2 of parameter 96, so each zone
                        // highlights its own warning cells.
                        Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 112, 2).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 128, 2).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 112, 2);
                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 128, 2);
                    // A lock byte of 3 on this row colours only the outer high warning cell. The
                    // inner row's highlight was decided from its own byte above and is not
                    // affected.
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 96, 2).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }

                    if ((int)warningLock == 4)
                    {
                        Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                    }
                }

                // In three-zone mode the partner reading (cell 3) and the difference (cell 5) of
                // the inner and outer rows are blanked. This block must stay after both of those
                // rows have been filled; if it ran earlier, their writes would put the values
                // back. The third-zone row itself never fills cells 3 or 5, because it has no
                // partner reading.
                if (FeatureSet.Zones == 3)
                {
                    // The inner and outer PV blocks refill these cells on every pass, and they are
                    // emptied again here. In three-zone mode they therefore end each refresh
                    // blank, although they hold text for part of the pass.
                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_REF_VALUE].Value = string.Empty;
                    Grid.Rows[ROW_INNER_OUTER_PV].Cells[COL_DELTA].Value = string.Empty;
                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_REF_VALUE].Value = string.Empty;
                    Grid.Rows[ROW_OUTER_INNER_PV].Cells[COL_DELTA].Value = string.Empty;
                    // The third-zone PV status is instance 3 of parameter 65. This row and every
                    // other ROW_Z3 row are written only inside these FeatureSet.Zones checks, so
                    // in two-zone mode they keep whatever they held before.
                    status = DeviceRef.FindParamViaCMI(132, 65, 3).Value.Byte;
                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // The third-zone reading uses the same two-decimal format as the inner and
                    // outer PV readings, so values in the PV group line up to two places.
                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(129, 35, 3).Value.Float.ToString("F2");
                    // Leading and lagging come from instance 3 of parameters 49 and 50 and, as on
                    // the other PV rows, are not guarded by a red check.
                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_LEADING].Value = DeviceRef.FindParamViaCMI(132, 49, 3).Value.Float.ToString("F1");
                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_LAGGING].Value = DeviceRef.FindParamViaCMI(132, 50, 3).Value.Float.ToString("F1");
                    if (Grid.Rows[ROW_Z3_LT_PV].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The third-zone limits are instance 3 of parameters 24, 25 and 26. Each
                        // has its own red check, like the inner and outer rows.
                        Grid.Rows[ROW_Z3_LT_PV].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 24, 3).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_Z3_LT_PV].Cells[COL_MIN].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_LT_PV].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 25, 3).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_Z3_LT_PV].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_LT_PV].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 26, 3).Value.Float.ToString("F1");
                    }

                    // The third-zone relax uses parameter 79 with instance 3. Like the outer row,
                    // it is written only when the cell is not red and the parameter is Valid.
                    if (Grid.Rows[ROW_Z3_LT_PV].Cells[COL_RELAX].Style.ForeColor != Color.Red && DeviceRef.FindParamViaCMI(132, 79, 3).Valid)
                    {
                        Grid.Rows[ROW_Z3_LT_PV].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(132, 79, 3).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 24, 3);
                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 25, 3);
                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 26, 3);
                    // The relax Tag is set even when (132,79,3) is not Valid, which matches the
                    // other PV rows.
                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_RELAX].Tag = DeviceRef.FindParamViaCMI(132, 79, 3);
                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_RELAX].Style.BackColor = RelaxColor;
                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_ZONE_ZONE);
                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_ZONE_ZONE);
                    Grid.Rows[ROW_Z3_LT_PV].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_ZONE_ZONE;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_Z3_LT_PV].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // The third-zone warning limits are instance 3 of parameters 112 and
                            // 128, and the lock byte below is (132,96,3).
                            Grid.Rows[ROW_Z3_LT_PV].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 112, 3).Value.Float.ToString("F1");
                        }

                        if (Grid.Rows[ROW_Z3_LT_PV].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        {
                            Grid.Rows[ROW_Z3_LT_PV].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 128, 3).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_Z3_LT_PV].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 112, 3);
                        Grid.Rows[ROW_Z3_LT_PV].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 128, 3);
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 96, 3).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_Z3_LT_PV].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_LT_PV].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }

                        if ((int)warningLock == 4)
                        {
                            Grid.Rows[ROW_Z3_LT_PV].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_LT_PV].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                        }
                    }
                }

                // The inner filament row is filled only when parameter (132,147,1) is Valid. When
                // it is not, the row keeps its previous contents, including any Tags set earlier.
                if (DeviceRef.FindParamViaCMI(132, 147, 1).Valid)
                {
                    // The filament status byte is parameter 75, not 65 as on the PV rows. Every
                    // write from here to the end of this block depends on (132,147,1) being Valid,
                    // so the whole row, Tags included, freezes when it is not.
                    status = DeviceRef.FindParamViaCMI(132, 75, 1).Value.Byte;
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // Parameter 5 also feeds cell 2 of the TC and max-temperature rows, so one
                    // reading can appear in several rows.
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 5, 1).Value.Float.ToString("F2");
                    // As on the PV rows, the inner filament row puts the outer zone's reading,
                    // instance 2 of parameter 5, in COL_REF_VALUE.
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(132, 5, 2).Value.Float.ToString("F2");
                    // This is the same inner-minus-outer scheme as the PV row, applied to
                    // parameter 5. For example, 101.25 minus 100.75 is shown as "0.50".
                    value = DeviceRef.FindParamViaCMI(132, 5, 1).Value.Float - DeviceRef.FindParamViaCMI(132, 5, 2).Value.Float;
                    // Only this block writes COL_DELTA of the inner filament row. If (132,147,1)
                    // stops being Valid in two-zone mode, the last difference stays visible.
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_DELTA].Value = value.ToString("F2");
                    // COL_LEADING shows (132,147,1), the same parameter whose Valid flag gates
                    // this block, so this cell is filled only from a Valid lookup. COL_LAGGING
                    // shows parameter 148.
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_LEADING].Value = DeviceRef.FindParamViaCMI(132, 147, 1).Value.Float.ToString("F1");
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_LAGGING].Value = DeviceRef.FindParamViaCMI(132, 148, 1).Value.Float.ToString("F1");
                    if (Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The filament limits come from parameters 144, 145 and 146 instead of the
                        // PV row's 24, 25 and 26, each with its own red check.
                        Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 144, 1).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_MIN].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 145, 1).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 146, 1).Value.Float.ToString("F1");
                    }

                    // The relax value is shared with the inner PV row. Both cells show parameter
                    // (132,18,1) and both Tags hold it.
                    if (Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_RELAX].Style.ForeColor != Color.Red && DeviceRef.FindParamViaCMI(132, 18, 1).Valid)
                    {
                        // This relax value uses the same red check and Valid test as on the inner
                        // PV row. Both cells therefore refresh or hold under the same conditions,
                        // unless only one of them is red.
                        Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(132, 18, 1).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_RELAX].Style.BackColor = RelaxColor;
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 144, 1);
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 145, 1);
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 146, 1);
                    // The relax Tag holds (132,18,1), the same parameter the inner PV relax cell
                    // holds. A change made through either row refers to one parameter.
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_RELAX].Tag = DeviceRef.FindParamViaCMI(132, 18, 1);
                    // The filament rows pass MASK_FILAMENT rather than MASK_ZONE_ZONE, so their
                    // override state can differ from the PV rows' state.
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_FILAMENT);
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_FILAMENT);
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_FILAMENT;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // The filament warning limits are parameters 121 and 131, and the lock
                            // byte below is parameter 105, all with instance 1.
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 121, 1).Value.Float.ToString("F1");
                        }

                        if (Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        {
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 131, 1).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 121, 1);
                        Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 131, 1);
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 105, 1).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }

                        if ((int)warningLock == 4)
                        {
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                        }
                    }
                }

                if (DeviceRef.FindParamViaCMI(132, 147, 2) != null)
                {
                    // The outer filament block is entered whenever the instance-2 lookup of
                    // parameter 147 returns an object. Its status byte then comes from (132,75,2).
                    status = DeviceRef.FindParamViaCMI(132, 75, 2).Value.Byte;
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // The readings swap columns as on the outer PV row: instance 2 of parameter 5
                    // goes in COL_VALUE and instance 1 in COL_REF_VALUE.
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 5, 2).Value.Float.ToString("F2");
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(132, 5, 1).Value.Float.ToString("F2");
                    // The outer filament difference is outer minus inner, so it is the negative of
                    // the inner row's value.
                    value = DeviceRef.FindParamViaCMI(132, 5, 2).Value.Float - DeviceRef.FindParamViaCMI(132, 5, 1).Value.Float;
                    // With 101.25 inner and 100.75 outer, this cell shows "-0.50" while the inner
                    // filament row shows "0.50".
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_DELTA].Value = value.ToString("F2");
                    // Leading and lagging are instance 2 of parameters 147 and 148. The leading
                    // value is the same parameter that gates this block.
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_LEADING].Value = DeviceRef.FindParamViaCMI(132, 147, 2).Value.Float.ToString("F1");
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_LAGGING].Value = DeviceRef.FindParamViaCMI(132, 148, 2).Value.Float.ToString("F1");
                    if (Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The outer filament limits are instance 2 of parameters 144, 145 and 146,
                        // and each has its own red check.
                        Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 144, 2).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_MIN].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 145, 2).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 146, 2).Value.Float.ToString("F1");
                    }

                    if (DeviceRef.FindParamViaCMI(132, 79, 2) != null)
                    {
                        Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(132, 79, 2).Value.Float.ToString("F1");
                    }

                    // The relax background is applied whether or not the relax value was rewritten
                    // above, so the colour always reflects this pass.
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_RELAX].Style.BackColor = RelaxColor;
                    // The limit and delay Tags come from instance 2 of 144, 145 and 146, repeating
                    // the lookups used for their Values.
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 144, 2);
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 145, 2);
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 146, 2);
                    // The relax Tag is (132,79,2), the same parameter that the outer PV relax cell
                    // holds.
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_RELAX].Tag = DeviceRef.FindParamViaCMI(132, 79, 2);
                    // MASK_FILAMENT is shared with the inner filament row, so both filament rows
                    // show the same override state.
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_FILAMENT);
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_FILAMENT);
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_FILAMENT;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // The outer filament warnings are instance 2 of parameters 121 and
                            // 131, and the lock byte below is (132,105,2).
                            Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 121, 2).Value.Float.ToString("F1");
                        }

                        if (Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        {
                            Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 131, 2).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 121, 2);
                        Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 131, 2);
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 105, 2).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }

                        if ((int)warningLock == 4)
                        {
                            Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                        }
                    }
                }

                // As with the PV rows, the pairwise filament columns are blanked in three-zone
                // mode. This has to come after both filament rows have been written.
                if (FeatureSet.Zones == 3)
                {
                    // The blanking runs whether or not the filament blocks above ran this pass. In
                    // three-zone mode these four cells therefore always end empty, even when the
                    // inner filament row was skipped.
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_REF_VALUE].Value = string.Empty;
                    Grid.Rows[ROW_INNER_OUTER_FILAMENT].Cells[COL_DELTA].Value = string.Empty;
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_REF_VALUE].Value = string.Empty;
                    Grid.Rows[ROW_OUTER_INNER_FILAMENT].Cells[COL_DELTA].Value = string.Empty;
                    // The third-zone filament status is (132,75,3). This block is gated only by
                    // FeatureSet.Zones, with no test on parameter 147.
                    status = DeviceRef.FindParamViaCMI(132, 75, 3).Value.Byte;
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // The third-zone filament row shows only its own reading in cell 2, with no
                    // partner reading and no difference.
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 5, 3).Value.Float.ToString("F2");
                    // Leading and lagging use instance 3 of parameters 147 and 148.
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_LEADING].Value = DeviceRef.FindParamViaCMI(132, 147, 3).Value.Float.ToString("F1");
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_LAGGING].Value = DeviceRef.FindParamViaCMI(132, 148, 3).Value.Float.ToString("F1");
                    if (Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The third-zone filament limits are instance 3 of parameters 144, 145 and
                        // 146, each behind its own red check.
                        Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 144, 3).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_MIN].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 145, 3).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 146, 3).Value.Float.ToString("F1");
                    }

                    if (DeviceRef.FindParamViaCMI(132, 79, 3) != null)
                    {
                        Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(132, 79, 3).Value.Float.ToString("F1");
                    }

                    // As on every row that has a relax cell, this background is the one RelaxColor
                    // chosen at the start of the pass.
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_RELAX].Style.BackColor = RelaxColor;
                    // The Tags here come from instance 3 of 144, 145 and 146. The relax Tag below
                    // is (132,79,3), the same parameter the third-zone PV relax cell holds.
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 144, 3);
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 145, 3);
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 146, 3);
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_RELAX].Tag = DeviceRef.FindParamViaCMI(132, 79, 3);
                    // MASK_FILAMENT is shared by all three filament rows.
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_FILAMENT);
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_FILAMENT);
                    Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_FILAMENT;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // The third-zone filament warnings are instance 3 of parameters 121
                            // and 131, and the lock byte below is (132,105,3).
                            Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 121, 3).Value.Float.ToString("F1");
                        }

                        if (Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        {
                            Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 131, 3).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 121, 3);
                        Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 131, 3);
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 105, 3).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }

                        if ((int)warningLock == 4)
                        {
                            Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_LT_FILAMENT].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                        }
                    }
                }

                // The TC rows read cells 2, 3 and 5 directly from separate parameters (5, 6 and
                // 51); nothing is computed here. Cells 6 and 7 are cleared on every pass.
                status = DeviceRef.FindParamViaCMI(132, 66, 1).Value.Byte;
                // The TC status comes from parameter 66. The TC rows have no gate, so they are
                // written on every pass that gets this far.
                Grid.Rows[ROW_INNER_TC].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_INNER_TC].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The reading is (132,5,1), the same parameter the inner filament row shows in
                // COL_VALUE, with the same two-decimal format.
                Grid.Rows[ROW_INNER_TC].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 5, 1).Value.Float.ToString("F2");
                // COL_REF_VALUE here is parameter 6 of the same instance, not the other zone's
                // reading. The TC rows therefore do not mirror each other the way the PV rows do.
                Grid.Rows[ROW_INNER_TC].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(132, 6, 1).Value.Float.ToString("F2");
                // COL_DELTA is shown with one decimal while COL_VALUE and COL_REF_VALUE use two,
                // so a stored 0.5 appears as "0.5".
                Grid.Rows[ROW_INNER_TC].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(132, 51, 1).Value.Float.ToString("F1");
                // These cells are cleared with "" while the three-zone blanking uses string.Empty.
                // Both produce the same empty string.
                Grid.Rows[ROW_INNER_TC].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_INNER_TC].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_INNER_TC].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The TC limits are parameters 30, 31 and 32, each behind its own red check.
                    Grid.Rows[ROW_INNER_TC].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 30, 1).Value.Float.ToString("F1");
                }

                if (Grid.Rows[ROW_INNER_TC].Cells[COL_MIN].Style.ForeColor != Color.Red)
                {
                    Grid.Rows[ROW_INNER_TC].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 31, 1).Value.Float.ToString("F1");
                }

                if (Grid.Rows[ROW_INNER_TC].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    Grid.Rows[ROW_INNER_TC].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 32, 1).Value.Float.ToString("F1");
                }

                // The inner TC relax value is parameter 19. It is written when the cell is not red
                // and the lookup returns an object; the Valid flag is not consulted for this cell.
                if (Grid.Rows[ROW_INNER_TC].Cells[COL_RELAX].Style.ForeColor != Color.Red && DeviceRef.FindParamViaCMI(132, 19, 1) != null)
                {
                    Grid.Rows[ROW_INNER_TC].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(132, 19, 1).Value.Float.ToString("F1");
                }

                Grid.Rows[ROW_INNER_TC].Cells[COL_RELAX].Style.BackColor = RelaxColor;
                // The TC limit and delay Tags use the same lookups as their Values, parameters 30,
                // 31 and 32 with instance 1.
                Grid.Rows[ROW_INNER_TC].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 30, 1);
                Grid.Rows[ROW_INNER_TC].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 31, 1);
                Grid.Rows[ROW_INNER_TC].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 32, 1);
                // If this lookup returns null, the relax Tag becomes null, because the result is
                // assigned without a check.
                Grid.Rows[ROW_INNER_TC].Cells[COL_RELAX].Tag = DeviceRef.FindParamViaCMI(132, 19, 1);
                // The TC rows use a literal mask of 8u for status, colour and command Tag alike.
                // Keep all three in step if the value changes.
                Grid.Rows[ROW_INNER_TC].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(8u);
                Grid.Rows[ROW_INNER_TC].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(8u);
                // The literal 8u is a uint, so this Tag holds a uint value.
                Grid.Rows[ROW_INNER_TC].Cells[COL_OVERRIDE_COMMAND].Tag = 8u;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The TC high warning is parameter 113 and the low warning below is
                        // parameter 129, both instance 1.
                        Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 113, 1).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 129, 1).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 113, 1);
                    Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 129, 1);
                    // The TC lock byte is (132,97,1). Values 3 and 4 colour the high or the low
                    // warning cell as on the PV rows.
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 97, 1).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }

                    if ((int)warningLock == 4)
                    {
                        Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_INNER_TC].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                    }
                }

                // The outer TC status is (132,66,2).
                status = DeviceRef.FindParamViaCMI(132, 66, 2).Value.Byte;
                Grid.Rows[ROW_OUTER_TC].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_OUTER_TC].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The outer TC reading is instance 2 of parameter 5, and COL_REF_VALUE is instance
                // 2 of parameter 6, not the inner reading.
                Grid.Rows[ROW_OUTER_TC].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 5, 2).Value.Float.ToString("F2");
                Grid.Rows[ROW_OUTER_TC].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(132, 6, 2).Value.Float.ToString("F2");
                // COL_DELTA shows instance 2 of parameter 51 with one decimal, as on the inner TC
                // row.
                Grid.Rows[ROW_OUTER_TC].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(132, 51, 2).Value.Float.ToString("F1");
                Grid.Rows[ROW_OUTER_TC].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_TC].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_OUTER_TC].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The outer TC limits are instance 2 of parameters 30, 31 and 32.
                    Grid.Rows[ROW_OUTER_TC].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 30, 2).Value.Float.ToString("F1");
                }

                if (Grid.Rows[ROW_OUTER_TC].Cells[COL_MIN].Style.ForeColor != Color.Red)
                {
                    Grid.Rows[ROW_OUTER_TC].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 31, 2).Value.Float.ToString("F1");
                }

                if (Grid.Rows[ROW_OUTER_TC].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    Grid.Rows[ROW_OUTER_TC].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 32, 2).Value.Float.ToString("F1");
                }

                // On the outer and third-zone TC rows the relax cell is forced read-only on every
                // refresh. That is why its value is written without the red-colour check. Unlike
                // the inner TC row, no Tag is assigned to it.
                Grid.Rows[ROW_OUTER_TC].Cells[COL_RELAX].ReadOnly = true;
                // The relax background still follows RelaxColor on this read-only cell, as it does
                // on the editable relax cells.
                Grid.Rows[ROW_OUTER_TC].Cells[COL_RELAX].Style.BackColor = RelaxColor;
                // The relax value is read from (132,19,2) whenever the lookup returns an object.
                // Being read-only, the cell has no pending entry to protect.
                if (DeviceRef.FindParamViaCMI(132, 19, 2) != null)
                {
                    Grid.Rows[ROW_OUTER_TC].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(132, 19, 2).Value.Float.ToString("F1");
                }

                // Three Tags are set, from instance 2 of parameters 30, 31 and 32. The relax
                // cell's Tag is left as it was.
                Grid.Rows[ROW_OUTER_TC].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 30, 2);
                Grid.Rows[ROW_OUTER_TC].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 31, 2);
                Grid.Rows[ROW_OUTER_TC].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 32, 2);
                // The literal 8u is the same mask as on the inner TC row, so the two rows show the
                // same override state.
                Grid.Rows[ROW_OUTER_TC].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(8u);
                Grid.Rows[ROW_OUTER_TC].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(8u);
                Grid.Rows[ROW_OUTER_TC].Cells[COL_OVERRIDE_COMMAND].Tag = 8u;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The outer TC warnings are instance 2 of parameters 113 and 129, and the
                        // lock byte below is (132,97,2).
                        Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 113, 2).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 129, 2).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 113, 2);
                    Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 129, 2);
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 97, 2).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }

                    if ((int)warningLock == 4)
                    {
                        Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_OUTER_TC].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                    }
                }

                if (FeatureSet.Zones == 3)
                {
                    // The third-zone TC status is (132,66,3).
                    status = DeviceRef.FindParamViaCMI(132, 66, 3).Value.Byte;
                    Grid.Rows[ROW_Z3_TC].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_Z3_TC].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    Grid.Rows[ROW_Z3_TC].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 5, 3).Value.Float.ToString("F2");
                    // The third-zone TC row fills COL_REF_VALUE and COL_DELTA from instance 3 of
                    // parameters 6 and 51, unlike the third-zone PV and filament rows. No blanking
                    // step follows the TC group, so the inner and outer TC rows also keep these
                    // columns in three-zone mode.
                    Grid.Rows[ROW_Z3_TC].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(132, 6, 3).Value.Float.ToString("F2");
                    Grid.Rows[ROW_Z3_TC].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(132, 51, 3).Value.Float.ToString("F1");
                    Grid.Rows[ROW_Z3_TC].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_Z3_TC].Cells[COL_LAGGING].Value = "";
                    if (Grid.Rows[ROW_Z3_TC].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_TC].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 30, 3).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_Z3_TC].Cells[COL_MIN].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_TC].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 31, 3).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_Z3_TC].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_TC].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 32, 3).Value.Float.ToString("F1");
                    }

                    // As on the outer TC row, the third-zone relax cell is made read-only on every
                    // pass and written without a red check.
                    Grid.Rows[ROW_Z3_TC].Cells[COL_RELAX].ReadOnly = true;
                    Grid.Rows[ROW_Z3_TC].Cells[COL_RELAX].Style.BackColor = RelaxColor;
                    if (DeviceRef.FindParamViaCMI(132, 19, 3) != null)
                    {
                        Grid.Rows[ROW_Z3_TC].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(132, 19, 3).Value.Float.ToString("F1");
                    }

                    // The third-zone TC Tags come from instance 3 of 30, 31 and 32. No relax Tag
                    // is set.
                    Grid.Rows[ROW_Z3_TC].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 30, 3);
                    Grid.Rows[ROW_Z3_TC].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 31, 3);
                    Grid.Rows[ROW_Z3_TC].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 32, 3);
                    // All three TC rows use the literal 8u, so their override states always match.
                    Grid.Rows[ROW_Z3_TC].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(8u);
                    Grid.Rows[ROW_Z3_TC].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(8u);
                    Grid.Rows[ROW_Z3_TC].Cells[COL_OVERRIDE_COMMAND].Tag = 8u;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_Z3_TC].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // The third-zone TC warnings are instance 3 of parameters 113 and 129,
                            // and the lock byte below is (132,97,3).
                            Grid.Rows[ROW_Z3_TC].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 113, 3).Value.Float.ToString("F1");
                        }

                        if (Grid.Rows[ROW_Z3_TC].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        {
                            Grid.Rows[ROW_Z3_TC].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 129, 3).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_Z3_TC].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 113, 3);
                        Grid.Rows[ROW_Z3_TC].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 129, 3);
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 97, 3).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_Z3_TC].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_TC].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }

                        if ((int)warningLock == 4)
                        {
                            Grid.Rows[ROW_Z3_TC].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_TC].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                        }
                    }
                }

                // The rate rows have a single limit in cell 8. Cell 9 and the low warning cell are
                // always blank, and cell 3 is never written by this method.
                status = DeviceRef.FindParamViaCMI(132, 68, 1).Value.Byte;
                // The filament-rate status is (132,68,1). These rows are written on every pass
                // without a gate.
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The reading is parameter 8 with two decimals. COL_DELTA below is parameter 53,
                // also with two decimals, unlike the one-decimal COL_DELTA of the TC rows.
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 8, 1).Value.Float.ToString("F2");
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(132, 53, 1).Value.Float.ToString("F2");
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The single limit is parameter 35 with one decimal, guarded by the usual red
                    // check.
                    Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 35, 1).Value.Float.ToString("F1");
                }

                // No second limit exists for this row, so cell 9 is cleared on every pass instead
                // of being guarded by the edit check.
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    // The delay is parameter 36 of the same instance.
                    Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 36, 1).Value.Float.ToString("F1");
                }

                // The relax value is parameter 20, written when the cell is not red and the lookup
                // returns an object.
                if (Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_RELAX].Style.ForeColor != Color.Red && DeviceRef.FindParamViaCMI(132, 20, 1) != null)
                {
                    Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(132, 20, 1).Value.Float.ToString("F1");
                }

                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_RELAX].Style.BackColor = RelaxColor;
                // Only COL_MAX and COL_DELAY get Tags. COL_MIN gets none, so any Tag it held
                // before stays.
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 35, 1);
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 36, 1);
                // The relax Tag is (132,20,1). It is assigned even when the value above was
                // skipped.
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_RELAX].Tag = DeviceRef.FindParamViaCMI(132, 20, 1);
                // The filament-rate rows use the literal mask 4u for the state text, the colour
                // and the command Tag.
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(4u);
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(4u);
                Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_OVERRIDE_COMMAND].Tag = 4u;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The only warning limit on these rows is parameter 115.
                        Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 115, 1).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 115, 1);
                    // Rows with only an upper warning limit blank the low warning cell and test
                    // the lock byte only for 3. They never set a Tag or a background colour on the
                    // low cell.
                    Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_WARNING_LOW].Value = "";
                    // The lock byte is (132,99,1). A value of 4 has no visible effect on these
                    // rows, because the low cell is never coloured.
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 99, 1).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }
                }

                // The outer filament-rate status is (132,68,2).
                status = DeviceRef.FindParamViaCMI(132, 68, 2).Value.Byte;
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The outer reading and COL_DELTA come from instance 2 of parameters 8 and 53,
                // both with two decimals.
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 8, 2).Value.Float.ToString("F2");
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(132, 53, 2).Value.Float.ToString("F2");
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The outer limit is (132,35,2).
                    Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 35, 2).Value.Float.ToString("F1");
                }

                // COL_MIN is cleared on every pass and never tagged.
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    // The outer delay is (132,36,2).
                    Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 36, 2).Value.Float.ToString("F1");
                }

                // As on the outer TC row, this relax cell is made read-only on every pass and is
                // written without the edit check. It also gets no Tag.
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_RELAX].ReadOnly = true;
                if (DeviceRef.FindParamViaCMI(132, 20, 2) != null)
                {
                    // The relax value is (132,20,2), written whenever the lookup returns an
                    // object.
                    Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(132, 20, 2).Value.Float.ToString("F1");
                }

                // The relax background is applied after the value, whether or not the value was
                // written.
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_RELAX].Style.BackColor = RelaxColor;
                // The outer rate row sets Tags only on COL_MAX and COL_DELAY. The relax and
                // COL_MIN cells keep any earlier Tag.
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 35, 2);
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 36, 2);
                // The mask is 4u, the same as on the inner rate row.
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(4u);
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(4u);
                Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_OVERRIDE_COMMAND].Tag = 4u;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The outer rate warning limit is (132,115,2), and the lock byte below is
                        // (132,99,2).
                        Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 115, 2).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 115, 2);
                    Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_WARNING_LOW].Value = "";
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 99, 2).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }
                }

                if (FeatureSet.Zones == 3)
                {
                    // In three-zone mode cell 5 of both rate rows is blanked after they were
                    // filled. This block must stay after those rows.
                    Grid.Rows[ROW_INNER_FILAMENT_RATE].Cells[COL_DELTA].Value = string.Empty;
                    // This clears values the filament-rate blocks wrote earlier in the same pass,
                    // so in three-zone mode COL_DELTA of both rows ends empty every time.
                    Grid.Rows[ROW_OUTER_FILAMENT_RATE].Cells[COL_DELTA].Value = string.Empty;
                    // The third-zone filament-rate status is (132,68,3).
                    status = DeviceRef.FindParamViaCMI(132, 68, 3).Value.Byte;
                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // Only the reading (132,8,3) is shown. COL_DELTA of this row is not written.
                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 8, 3).Value.Float.ToString("F2");
                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_LAGGING].Value = "";
                    if (Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The third-zone rate limit is (132,35,3), and the delay below is
                        // (132,36,3).
                        Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 35, 3).Value.Float.ToString("F1");
                    }

                    // COL_MIN is cleared on every pass, as on the other rate rows.
                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_MIN].Value = "";
                    if (Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 36, 3).Value.Float.ToString("F1");
                    }

                    // As on the outer rate row, this relax cell is forced read-only and written
                    // without a red check.
                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_RELAX].ReadOnly = true;
                    if (DeviceRef.FindParamViaCMI(132, 20, 3) != null)
                    {
                        // The third-zone relax value is (132,20,3), written whenever the lookup
                        // returns an object.
                        Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_RELAX].Value = DeviceRef.FindParamViaCMI(132, 20, 3).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_RELAX].Style.BackColor = RelaxColor;
                    // The Tags come from instance 3 of parameters 35 and 36. No relax Tag is set.
                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 35, 3);
                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 36, 3);
                    // All three filament-rate rows share the 4u mask.
                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(4u);
                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(4u);
                    Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_OVERRIDE_COMMAND].Tag = 4u;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // The third-zone rate warning is (132,115,3), and the lock byte below
                            // is (132,99,3).
                            Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 115, 3).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 115, 3);
                        Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_WARNING_LOW].Value = "";
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 99, 3).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_FILAMENT_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }
                    }
                }

                // The TC-rate status is (132,70,1).
                status = DeviceRef.FindParamViaCMI(132, 70, 1).Value.Byte;
                Grid.Rows[ROW_TC_RATE].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_TC_RATE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The TC rate rows use a single limit (43) with a delay (44). Cell 9 and the low
                // warning cell stay blank.
                Grid.Rows[ROW_TC_RATE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 55, 1).Value.Float.ToString("F2");
                Grid.Rows[ROW_TC_RATE].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(132, 53, 1).Value.Float.ToString("F2");
                // The leading and lagging cells are cleared on every pass.
                Grid.Rows[ROW_TC_RATE].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_TC_RATE].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_TC_RATE].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The single TC-rate limit is (132,43,1), shown with one decimal.
                    Grid.Rows[ROW_TC_RATE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 43, 1).Value.Float.ToString("F1");
                }

                // COL_MIN is cleared and never tagged on the TC-rate rows.
                Grid.Rows[ROW_TC_RATE].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_TC_RATE].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    // The TC-rate delay is (132,44,1).
                    Grid.Rows[ROW_TC_RATE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 44, 1).Value.Float.ToString("F1");
                }

                // The TC-rate rows write nothing to COL_RELAX, so its value, colour and Tag stay
                // as they were.
                Grid.Rows[ROW_TC_RATE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 43, 1);
                Grid.Rows[ROW_TC_RATE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 44, 1);
                // MASK_TC_RUNAWAY is used for the state text, the colour and the command Tag of
                // all TC-rate rows.
                Grid.Rows[ROW_TC_RATE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_TC_RUNAWAY);
                Grid.Rows[ROW_TC_RATE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_TC_RUNAWAY);
                Grid.Rows[ROW_TC_RATE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_TC_RUNAWAY;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_TC_RATE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The TC-rate warning limit is (132,116,1).
                        Grid.Rows[ROW_TC_RATE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 116, 1).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_TC_RATE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 116, 1);
                    Grid.Rows[ROW_TC_RATE].Cells[COL_WARNING_LOW].Value = "";
                    // The TC-rate lock byte is (132,100,1), and only the value 3 is acted on.
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 100, 1).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_TC_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_TC_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }
                }

                // The outer TC-rate status is (132,70,2).
                status = DeviceRef.FindParamViaCMI(132, 70, 2).Value.Byte;
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The outer TC-rate reading is (132,55,2) with two decimals.
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 55, 2).Value.Float.ToString("F2");
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(132, 53, 2).Value.Float.ToString("F2");
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The outer TC-rate limit is (132,43,2).
                    Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 43, 2).Value.Float.ToString("F1");
                }

                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    // The outer TC-rate delay is (132,44,2).
                    Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 44, 2).Value.Float.ToString("F1");
                }

                // The Tags repeat the limit and delay lookups with instance 2.
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 43, 2);
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 44, 2);
                // The outer row shares MASK_TC_RUNAWAY with the inner row.
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_TC_RUNAWAY);
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_TC_RUNAWAY);
                Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_TC_RUNAWAY;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The outer TC-rate warning limit is (132,116,2), and the lock byte below
                        // is (132,100,2).
                        Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 116, 2).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 116, 2);
                    Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_WARNING_LOW].Value = "";
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 100, 2).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }
                }

                if (FeatureSet.Zones == 3)
                {
                    // As with the other groups, the two-zone cell 5 values are blanked only after
                    // both rows have been written.
                    Grid.Rows[ROW_TC_RATE].Cells[COL_DELTA].Value = string.Empty;
                    Grid.Rows[ROW_TC_RATE_OUTER].Cells[COL_DELTA].Value = string.Empty;
                    // The third-zone TC-rate status is (132,70,3).
                    status = DeviceRef.FindParamViaCMI(132, 70, 3).Value.Byte;
                    Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // Only the reading (132,55,3) is shown. This row writes no COL_DELTA.
                    Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 55, 3).Value.Float.ToString("F2");
                    Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_LAGGING].Value = "";
                    if (Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The third-zone TC-rate limit is (132,43,3), and the delay below is
                        // (132,44,3).
                        Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 43, 3).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_MIN].Value = "";
                    if (Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 44, 3).Value.Float.ToString("F1");
                    }

                    // The Tags use instance 3 of parameters 43 and 44.
                    Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 43, 3);
                    Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 44, 3);
                    // The third-zone row shares MASK_TC_RUNAWAY with the other TC-rate rows.
                    Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_TC_RUNAWAY);
                    Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_TC_RUNAWAY);
                    Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_TC_RUNAWAY;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // The third-zone TC-rate warning limit is (132,116,3), and the lock
                            // byte below is (132,100,3).
                            Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 116, 3).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 116, 3);
                        Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_WARNING_LOW].Value = "";
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 100, 3).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_TC_RATE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }
                    }
                }

                // The maximum-temperature status is (132,67,1).
                status = DeviceRef.FindParamViaCMI(132, 67, 1).Value.Byte;
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // Cell 2 shows the same parameter 5 reading as the filament and TC rows. Cell 5
                // shows parameter 52 directly, with one decimal.
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 5, 1).Value.Float.ToString("F2");
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(132, 52, 1).Value.Float.ToString("F1");
                // The leading and lagging cells are cleared on every pass.
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The single limit is (132,33,1), shown with one decimal.
                    Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 33, 1).Value.Float.ToString("F1");
                }

                // COL_MIN is cleared and never tagged.
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    // The delay is (132,34,1).
                    Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 34, 1).Value.Float.ToString("F1");
                }

                // Only COL_MAX and COL_DELAY are tagged. The maximum-temperature rows leave
                // COL_RELAX untouched.
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 33, 1);
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 34, 1);
                // The literal 2u is used for the state, the colour and the command Tag of the
                // maximum-temperature rows.
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(2u);
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(2u);
                Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_OVERRIDE_COMMAND].Tag = 2u;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The maximum-temperature warning limit is (132,118,1).
                        Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 118, 1).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 118, 1);
                    // Single-limit rows blank the low warning text on every pass while warnings
                    // are enabled. When HasWarnings is false, neither warning cell is touched.
                    Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_WARNING_LOW].Value = "";
                    // The lock byte is (132,102,1), and only the value 3 is acted on.
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 102, 1).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }
                }

                // The outer maximum-temperature status is (132,67,2).
                status = DeviceRef.FindParamViaCMI(132, 67, 2).Value.Byte;
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The outer reading is (132,5,2) with two decimals. COL_DELTA below shows
                // (132,52,2) with one decimal.
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 5, 2).Value.Float.ToString("F2");
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_DELTA].Value = DeviceRef.FindParamViaCMI(132, 52, 2).Value.Float.ToString("F1");
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The outer limit is (132,33,2).
                    Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 33, 2).Value.Float.ToString("F1");
                }

                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    // The outer delay is (132,34,2).
                    Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 34, 2).Value.Float.ToString("F1");
                }

                // The outer Tags repeat the instance-2 lookups of parameters 33 and 34.
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 33, 2);
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 34, 2);
                // The outer row uses the same 2u mask as the inner row.
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(2u);
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(2u);
                Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_OVERRIDE_COMMAND].Tag = 2u;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The outer warning limit is (132,118,2), and the lock byte below is
                        // (132,102,2).
                        Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 118, 2).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 118, 2);
                    Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_WARNING_LOW].Value = "";
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 102, 2).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }
                }

                if (FeatureSet.Zones == 3)
                {
                    // In three-zone mode cell 5 of the inner and outer max-temperature rows is
                    // cleared. The third-zone row never writes cell 5.
                    Grid.Rows[ROW_INNER_MAX_TEMP].Cells[COL_DELTA].Value = string.Empty;
                    Grid.Rows[ROW_OUTER_MAX_TEMP].Cells[COL_DELTA].Value = string.Empty;
                    // The third-zone maximum-temperature status is (132,67,3).
                    status = DeviceRef.FindParamViaCMI(132, 67, 3).Value.Byte;
                    Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // The reading is (132,5,3), the same parameter shown by the third-zone
                    // filament and TC rows.
                    Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 5, 3).Value.Float.ToString("F2");
                    Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_LAGGING].Value = "";
                    if (Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The third-zone limit is (132,33,3), and the delay below is (132,34,3).
                        Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 33, 3).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_MIN].Value = "";
                    if (Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 34, 3).Value.Float.ToString("F1");
                    }

                    // The Tags use instance 3 of parameters 33 and 34.
                    Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 33, 3);
                    Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 34, 3);
                    // All three maximum-temperature rows share the 2u mask.
                    Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(2u);
                    Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(2u);
                    Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_OVERRIDE_COMMAND].Tag = 2u;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // The third-zone warning limit is (132,118,3), and the lock byte below
                            // is (132,102,3).
                            Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 118, 3).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 118, 3);
                        Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_WARNING_LOW].Value = "";
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 102, 3).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_MAX_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }
                    }
                }

                // The over-current status is (132,71,1).
                status = DeviceRef.FindParamViaCMI(132, 71, 1).Value.Byte;
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The reading is parameter 56 with two decimals.
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 56, 1).Value.Float.ToString("F2");
                // Cell 5 here is the limit (45) minus the live reading (56), not a difference
                // between zones. It stays positive while the reading is under the limit. For
                // example, a limit of 20.0 and a reading of 17.5 give "2.5". The reading is shown
                // with F2 but the difference with F1.
                value = DeviceRef.FindParamViaCMI(132, 45, 1).Value.Float - DeviceRef.FindParamViaCMI(132, 56, 1).Value.Float;
                // A reading above the limit makes the result negative. For example, a limit of
                // 20.0 and a reading of 21.2 give "-1.2".
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_DELTA].Value = value.ToString("F1");
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 45, 1).Value.Float.ToString("F1");
                }

                // COL_MIN is cleared on every pass, because the over-current rows have a single
                // limit.
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    // The delay is (132,46,1).
                    Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 46, 1).Value.Float.ToString("F1");
                }

                // Cell 8 shows the same limit (45) that the headroom in cell 5 is computed from,
                // so editing cell 8 does not change cell 5 until the device reports the new limit.
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 45, 1);
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 46, 1);
                // MASK_OVER_CURRENT is used for the state, the colour and the command Tag of all
                // over-current rows.
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_OVER_CURRENT);
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_OVER_CURRENT);
                Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_OVER_CURRENT;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The over-current warning limit is (132,120,1).
                        Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 120, 1).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 120, 1);
                    Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_WARNING_LOW].Value = "";
                    // The lock byte is (132,104,1), and only the value 3 is acted on.
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 104, 1).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }
                }

                // The outer over-current status is (132,71,2).
                status = DeviceRef.FindParamViaCMI(132, 71, 2).Value.Byte;
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 56, 2).Value.Float.ToString("F2");
                // The outer headroom is computed the same way with instance 2, limit minus
                // reading, so it is not a mirror of the inner row. For example, a limit of 18.0
                // and a reading of 12.4 give "5.6".
                value = DeviceRef.FindParamViaCMI(132, 45, 2).Value.Float - DeviceRef.FindParamViaCMI(132, 56, 2).Value.Float;
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_DELTA].Value = value.ToString("F1");
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The outer limit is (132,45,2), the same value the headroom above subtracts
                    // from.
                    Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 45, 2).Value.Float.ToString("F1");
                }

                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    // The outer delay is (132,46,2).
                    Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 46, 2).Value.Float.ToString("F1");
                }

                // The outer Tags repeat the instance-2 lookups of parameters 45 and 46.
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 45, 2);
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 46, 2);
                // The outer row shares MASK_OVER_CURRENT with the inner row.
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_OVER_CURRENT);
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_OVER_CURRENT);
                Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_OVER_CURRENT;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The outer warning limit is (132,120,2), and the lock byte below is
                        // (132,104,2).
                        Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 120, 2).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 120, 2);
                    Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_WARNING_LOW].Value = "";
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 104, 2).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }
                }

                if (FeatureSet.Zones == 3)
                {
                    // In three-zone mode the headroom values of the inner and outer rows are
                    // cleared. The third-zone over-current row shows no headroom.
                    Grid.Rows[ROW_INNER_OVER_CURRENT].Cells[COL_DELTA].Value = string.Empty;
                    Grid.Rows[ROW_OUTER_OVER_CURRENT].Cells[COL_DELTA].Value = string.Empty;
                    // The third-zone over-current status is (132,71,3).
                    status = DeviceRef.FindParamViaCMI(132, 71, 3).Value.Byte;
                    Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // The third-zone reading is (132,56,3) with two decimals. No headroom is
                    // computed for this row.
                    Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 56, 3).Value.Float.ToString("F2");
                    Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_LAGGING].Value = "";
                    if (Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The third-zone limit is (132,45,3), and the delay below is (132,46,3).
                        Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 45, 3).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_MIN].Value = "";
                    if (Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 46, 3).Value.Float.ToString("F1");
                    }

                    // The Tags use instance 3 of parameters 45 and 46.
                    Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 45, 3);
                    Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 46, 3);
                    // All three over-current rows share MASK_OVER_CURRENT.
                    Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_OVER_CURRENT);
                    Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_OVER_CURRENT);
                    Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_OVER_CURRENT;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // The third-zone warning limit is (132,120,3), and the lock byte below
                            // is (132,104,3).
                            Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 120, 3).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 120, 3);
                        Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_WARNING_LOW].Value = "";
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 104, 3).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_OVERCURRENT].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }
                    }
                }

                // The load-voltage rows are filled only when this lookup returns an object. When
                // it returns null, both rows keep their previous contents.
                if (DeviceRef.FindParamViaCMI(132, 74, 1) != null)
                {
                    // The status byte is read from the same (132,74,1) lookup that gates this
                    // block. The gate, the status text and the status colour therefore all depend
                    // on one parameter.
                    status = DeviceRef.FindParamViaCMI(132, 74, 1).Value.Byte;
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // The load-voltage readings use one decimal, not two. COL_VALUE is parameter
                    // 60 and COL_REF_VALUE is parameter 59, both from the row's own instance
                    // rather than the other zone's.
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 60, 1).Value.Float.ToString("F1");
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(132, 59, 1).Value.Float.ToString("F1");
                    // Cell 5 is parameter 59 minus parameter 60, and cell 3 shows 59 while cell 2
                    // shows 60. For example, 230.0 and 228.5 give "1.5". Unlike the temperature
                    // pair rows, this difference is not blanked in three-zone mode.
                    value = DeviceRef.FindParamViaCMI(132, 59, 1).Value.Float - DeviceRef.FindParamViaCMI(132, 60, 1).Value.Float;
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_DELTA].Value = value.ToString("F1");
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_LAGGING].Value = "";
                    if (Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The load-voltage rows have both limits, parameters 80 and 81, with the
                        // delay from 82, each behind its own red check.
                        Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 80, 1).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_MIN].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 81, 1).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 82, 1).Value.Float.ToString("F1");
                    }

                    // The Tags repeat the lookups of 80, 81 and 82. The load-voltage rows have no
                    // relax cell write.
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 80, 1);
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 81, 1);
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 82, 1);
                    // MASK_LOAD_VOLTAGE is used for the state, the colour and the command Tag of
                    // all load-voltage rows.
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_LOAD_VOLTAGE);
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_LOAD_VOLTAGE);
                    Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_LOAD_VOLTAGE;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // There are two warning limits, high 114 and low 130. Both lock values
                            // are tested against parameter 98 below.
                            Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 114, 1).Value.Float.ToString("F1");
                        }

                        if (Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        {
                            Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 130, 1).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 114, 1);
                        Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 130, 1);
                        // The load-voltage lock byte is (132,98,1).
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 98, 1).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }

                        if ((int)warningLock == 4)
                        {
                            Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_INNER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                        }
                    }
                }

                if (DeviceRef.FindParamViaCMI(132, 74, 1) != null)
                {
                    // The outer load-voltage status is instance 2 of parameter 74.
                    status = DeviceRef.FindParamViaCMI(132, 74, 2).Value.Byte;
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // The outer readings are instance 2 of parameters 60 and 59, with one decimal.
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 60, 2).Value.Float.ToString("F1");
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(132, 59, 2).Value.Float.ToString("F1");
                    // Unlike the PV and filament pairs, the outer row is not the negative of the
                    // inner one. It subtracts its own instance-2 readings, 59 minus 60, so 229.0
                    // and 228.0 give "1.0".
                    value = DeviceRef.FindParamViaCMI(132, 59, 2).Value.Float - DeviceRef.FindParamViaCMI(132, 60, 2).Value.Float;
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_DELTA].Value = value.ToString("F1");
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_LAGGING].Value = "";
                    if (Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The outer limits are instance 2 of parameters 80 and 81, with the delay
                        // from 82.
                        Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 80, 2).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_MIN].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 81, 2).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 82, 2).Value.Float.ToString("F1");
                    }

                    // The outer Tags repeat the instance-2 lookups of 80, 81 and 82.
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 80, 2);
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 81, 2);
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 82, 2);
                    // The outer row shares MASK_LOAD_VOLTAGE with the inner row.
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_LOAD_VOLTAGE);
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_LOAD_VOLTAGE);
                    Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_LOAD_VOLTAGE;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // The outer load-voltage warnings are instance 2 of 114 and 130, and
                            // the lock byte is (132,98,2).
                            Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 114, 2).Value.Float.ToString("F1");
                        }

                        if (Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        {
                            Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 130, 2).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 114, 2);
                        Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 130, 2);
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 98, 2).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }

                        if ((int)warningLock == 4)
                        {
                            Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_OUTER_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                        }
                    }
                }

                // Unlike the groups above, the load-voltage inner and outer rows keep their cell 5
                // values in three-zone mode. The third-zone row computes its own difference, 59
                // minus 60.
                if (FeatureSet.Zones == 3)
                {
                    // The third-zone load-voltage status is (132,74,3). This block is gated only
                    // by FeatureSet.Zones.
                    status = DeviceRef.FindParamViaCMI(132, 74, 3).Value.Byte;
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // Unlike the other third-zone rows, this one fills COL_REF_VALUE as well, from
                    // (132,59,3), next to the (132,60,3) reading.
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 60, 3).Value.Float.ToString("F1");
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_REF_VALUE].Value = DeviceRef.FindParamViaCMI(132, 59, 3).Value.Float.ToString("F1");
                    // Computed the same way as the inner row. For example, 231.0 and 229.0 give
                    // "2.0".
                    value = DeviceRef.FindParamViaCMI(132, 59, 3).Value.Float - DeviceRef.FindParamViaCMI(132, 60, 3).Value.Float;
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_DELTA].Value = value.ToString("F1");
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_LAGGING].Value = "";
                    if (Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The third-zone limits are instance 3 of parameters 80 and 81, and the
                        // delay is instance 3 of 82.
                        Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 80, 3).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_MIN].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 81, 3).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 82, 3).Value.Float.ToString("F1");
                    }

                    // The Tags use instance 3 of parameters 80, 81 and 82.
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 80, 3);
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 81, 3);
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 82, 3);
                    // All three load-voltage rows share MASK_LOAD_VOLTAGE.
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_LOAD_VOLTAGE);
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_LOAD_VOLTAGE);
                    Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_LOAD_VOLTAGE;
                    if (HasWarnings)
                    {
                        // The third-zone load-voltage warnings follow the same rules as the inner
                        // row: both limits, with lock values 3 and 4.
                        if (Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 114, 3).Value.Float.ToString("F1");
                        }

                        if (Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        {
                            Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 130, 3).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 114, 3);
                        Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 130, 3);
                        // The third-zone lock byte is (132,98,3).
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 98, 3).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }

                        if ((int)warningLock == 4)
                        {
                            Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_LOAD_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                        }
                    }
                }

                // The heat-sink rows have only an upper limit and no delay. Cell 9 and COL_DELAY
                // are blanked on every pass, and only cell 8 receives a Tag.
                status = DeviceRef.FindParamViaCMI(132, 69, 1).Value.Byte;
                // The heat-sink status is (132,69,1).
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The heat-sink reading is shown with one decimal, while the zone temperature rows
                // use two.
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 7, 1).Value.Float.ToString("F1");
                // The leading and lagging cells are cleared on every pass.
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The single limit is (132,39,1), shown with one decimal.
                    Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 39, 1).Value.Float.ToString("F1");
                }

                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_MIN].Value = "";
                // There is no delay parameter for this row, so the delay cell is cleared
                // unconditionally and never tagged.
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_DELAY].Value = "";
                // Only COL_MAX gets a Tag, so COL_MIN and COL_DELAY keep any Tag they held. The
                // heat-sink rows never write COL_DELTA, COL_REF_VALUE or COL_RELAX.
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 39, 1);
                // The literal 1u is used for the state, the colour and the command Tag of the
                // heat-sink rows.
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(1u);
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(1u);
                Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_OVERRIDE_COMMAND].Tag = 1u;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The heat-sink warning limit is (132,119,1).
                        Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 119, 1).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 119, 1);
                    Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_WARNING_LOW].Value = "";
                    // The heat-sink lock byte is (132,103,1), and only the value 3 is acted on.
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 103, 1).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_HEATSINK_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }
                }

                // The outer heat-sink status is (132,69,2).
                status = DeviceRef.FindParamViaCMI(132, 69, 2).Value.Byte;
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The outer heat-sink reading is (132,7,2), with one decimal like the inner row.
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 7, 2).Value.Float.ToString("F1");
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The outer limit is (132,39,2).
                    Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 39, 2).Value.Float.ToString("F1");
                }

                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_MIN].Value = "";
                // The outer delay cell is cleared on every pass and never tagged, as on the inner
                // row.
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_DELAY].Value = "";
                // The outer heat-sink row gets only this one Tag.
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 39, 2);
                // The outer row shares the 1u mask with the inner row.
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(1u);
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(1u);
                Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_OVERRIDE_COMMAND].Tag = 1u;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The outer warning limit is (132,119,2), and the lock byte below is
                        // (132,103,2).
                        Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 119, 2).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 119, 2);
                    Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_WARNING_LOW].Value = "";
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 103, 2).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_HEATSINK_OUTER_TEMP].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }
                }

                if (FeatureSet.Zones == 3)
                {
                    // This block mirrors the heat-sink rows for the third zone and uses the same
                    // override mask of 1u.
                    status = DeviceRef.FindParamViaCMI(132, 69, 3).Value.Byte;
                    Grid.Rows[ROW_Z3_TSINK].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_Z3_TSINK].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // The third-zone heat-sink reading is (132,7,3), with one decimal.
                    Grid.Rows[ROW_Z3_TSINK].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 7, 3).Value.Float.ToString("F1");
                    Grid.Rows[ROW_Z3_TSINK].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_Z3_TSINK].Cells[COL_LAGGING].Value = "";
                    if (Grid.Rows[ROW_Z3_TSINK].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The third-zone limit is (132,39,3).
                        Grid.Rows[ROW_Z3_TSINK].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 39, 3).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_Z3_TSINK].Cells[COL_MIN].Value = "";
                    Grid.Rows[ROW_Z3_TSINK].Cells[COL_DELAY].Value = "";
                    // This is the only Tag on the third-zone heat-sink row.
                    Grid.Rows[ROW_Z3_TSINK].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 39, 3);
                    Grid.Rows[ROW_Z3_TSINK].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(1u);
                    Grid.Rows[ROW_Z3_TSINK].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(1u);
                    Grid.Rows[ROW_Z3_TSINK].Cells[COL_OVERRIDE_COMMAND].Tag = 1u;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_Z3_TSINK].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // The third-zone warning limit is (132,119,3), and the lock byte below
                            // is (132,103,3).
                            Grid.Rows[ROW_Z3_TSINK].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 119, 3).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_Z3_TSINK].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 119, 3);
                        Grid.Rows[ROW_Z3_TSINK].Cells[COL_WARNING_LOW].Value = "";
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 103, 3).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_Z3_TSINK].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_TSINK].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }
                    }
                }

                // Line-voltage readings and limits are shown with no decimals (F0), so 229.6
                // appears as "230". The delay is still shown with one decimal.
                status = DeviceRef.FindParamViaCMI(132, 72, 1).Value.Byte;
                // The line-voltage status is (132,72,1).
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The reading is parameter 57 with no decimals, so 229.4 appears as "229".
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 57, 1).Value.Float.ToString("F0");
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The trip limit is parameter 62, also with no decimals, so a stored 264.7
                    // shows as "265".
                    Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 62, 1).Value.Float.ToString("F0");
                }

                // COL_MIN is cleared on every pass, because the line-voltage rows have one trip
                // limit.
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    // The delay value is formatted differently from the limit on this row: one
                    // decimal for the delay, none for the limit.
                    Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 63, 1).Value.Float.ToString("F1");
                }

                // The Tags repeat the lookups of parameters 62 and 63.
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 62, 1);
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 63, 1);
                // MASK_LINE_VOLTAGE is used for the state, the colour and the command Tag of all
                // line-voltage rows.
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_LINE_VOLTAGE);
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_LINE_VOLTAGE);
                Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_LINE_VOLTAGE;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The warning limits use one decimal even though the reading and the trip
                        // limit use none. A stored 250 therefore appears as "250.0" here and as
                        // "250" in COL_MAX.
                        Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 117, 1).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                    {
                        // The low line-voltage warning is (132,133,1).
                        Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 133, 1).Value.Float.ToString("F1");
                    }

                    // The warning Tags are (132,117,1) and (132,133,1), matching their Values.
                    Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 117, 1);
                    Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 133, 1);
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 101, 1).Value.Byte;
                    // Line voltage has both warning limits, so the lock byte is tested for both 3
                    // and 4, as on the PV rows.
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }

                    // Only the lock value 4 highlights the low line-voltage limit. Any other value
                    // leaves it white.
                    if ((int)warningLock == 4)
                    {
                        Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_INNER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                    }
                }

                // The outer line-voltage status is (132,72,2).
                status = DeviceRef.FindParamViaCMI(132, 72, 2).Value.Byte;
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The outer reading is (132,57,2) with no decimals.
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 57, 2).Value.Float.ToString("F0");
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_LAGGING].Value = "";
                if (Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_MAX].Style.ForeColor != Color.Red)
                {
                    // The outer trip limit is (132,62,2) with no decimals.
                    Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 62, 2).Value.Float.ToString("F0");
                }

                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_MIN].Value = "";
                if (Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                {
                    // The outer delay is (132,63,2) with one decimal.
                    Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 63, 2).Value.Float.ToString("F1");
                }

                // The outer Tags repeat the instance-2 lookups of parameters 62 and 63.
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 62, 2);
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 63, 2);
                // The outer row shares MASK_LINE_VOLTAGE with the inner row.
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_LINE_VOLTAGE);
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_LINE_VOLTAGE);
                Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_LINE_VOLTAGE;
                if (HasWarnings)
                {
                    if (Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                    {
                        // The outer warnings are instance 2 of 117 and 133, and the lock byte
                        // below is (132,101,2).
                        Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 117, 2).Value.Float.ToString("F1");
                    }

                    if (Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 133, 2).Value.Float.ToString("F1");
                    }

                    Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 117, 2);
                    Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 133, 2);
                    byte warningLock = DeviceRef.FindParamViaCMI(132, 101, 2).Value.Byte;
                    if ((int)warningLock == 3)
                    {
                        Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                    }

                    if ((int)warningLock == 4)
                    {
                        Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                    }
                    else
                    {
                        Grid.Rows[ROW_OUTER_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                    }
                }

                if (FeatureSet.Zones == 3)
                {
                    // The third-zone line-voltage status is (132,72,3).
                    status = DeviceRef.FindParamViaCMI(132, 72, 3).Value.Byte;
                    Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    // The third-zone reading is (132,57,3) with no decimals.
                    Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(132, 57, 3).Value.Float.ToString("F0");
                    Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_LAGGING].Value = "";
                    if (Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The third-zone trip limit is (132,62,3), and the delay below is
                        // (132,63,3).
                        Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 62, 3).Value.Float.ToString("F0");
                    }

                    Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_MIN].Value = "";
                    if (Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_DELAY].Style.ForeColor != Color.Red)
                    {
                        Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_DELAY].Value = DeviceRef.FindParamViaCMI(132, 63, 3).Value.Float.ToString("F1");
                    }

                    // The Tags use instance 3 of parameters 62 and 63.
                    Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 62, 3);
                    Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_DELAY].Tag = DeviceRef.FindParamViaCMI(132, 63, 3);
                    // All three line-voltage rows share MASK_LINE_VOLTAGE.
                    Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_OVERRIDE_STATE].Value = GetOverrideStatus(MASK_LINE_VOLTAGE);
                    Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_OVERRIDE_STATE].Style.BackColor = GetOverrideColor(MASK_LINE_VOLTAGE);
                    Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_OVERRIDE_COMMAND].Tag = MASK_LINE_VOLTAGE;
                    if (HasWarnings)
                    {
                        if (Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.ForeColor != Color.Red)
                        {
                            // The third-zone warnings are instance 3 of 117 and 133, and the lock
                            // byte below is (132,101,3).
                            Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Value = DeviceRef.FindParamViaCMI(132, 117, 3).Value.Float.ToString("F1");
                        }

                        if (Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.ForeColor != Color.Red)
                        {
                            Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Value = DeviceRef.FindParamViaCMI(132, 133, 3).Value.Float.ToString("F1");
                        }

                        Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Tag = DeviceRef.FindParamViaCMI(132, 117, 3);
                        Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Tag = DeviceRef.FindParamViaCMI(132, 133, 3);
                        byte warningLock = DeviceRef.FindParamViaCMI(132, 101, 3).Value.Byte;
                        if ((int)warningLock == 3)
                        {
                            Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_WARNING_HIGH].Style.BackColor = Color.White;
                        }

                        if ((int)warningLock == 4)
                        {
                            Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = WarningColor;
                        }
                        else
                        {
                            Grid.Rows[ROW_Z3_LINE_VOLTAGE].Cells[COL_WARNING_LOW].Style.BackColor = Color.White;
                        }
                    }
                }

                status = DeviceRef.FindParamViaCMI(132, 73, 1).Value.Byte;
                // The hardware over-current status is (132,73,1).
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                // The hardware over-current rows show only the status byte. Every other value cell
                // is blanked on each refresh, and no Tag or override mask is set for them.
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_VALUE].Value = "";
                // COL_REF_VALUE, COL_DELTA, COL_RELAX and the warning and override cells are not
                // written for these rows at all.
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_LAGGING].Value = "";
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_MAX].Value = "";
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_MIN].Value = "";
                Grid.Rows[ROW_INNER_HW_OVER_CURRENT].Cells[COL_DELAY].Value = "";
                // The outer hardware over-current status reuses status, and it is read
                // immediately after the inner row is finished.
                status = DeviceRef.FindParamViaCMI(132, 73, 2).Value.Byte;

                // The outer hardware status text and colour come from the instance-2 byte read
                // just above.
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_STATUS].Value = GetStatusString(status);
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_VALUE].Value = "";
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_LAGGING].Value = "";
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_MAX].Value = "";
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_MIN].Value = "";
                Grid.Rows[ROW_OUTER_HW_OVER_CURRENT].Cells[COL_DELAY].Value = "";
                if (FeatureSet.Zones == 3)
                {
                    // This third-zone row is written only in three-zone mode. In two-zone mode the
                    // cells keep whatever they held before.
                    status = DeviceRef.FindParamViaCMI(132, 73, 3).Value.Byte;
                    // The third-zone hardware status is (132,73,3).
                    Grid.Rows[ROW_Z3_HWOC].Cells[COL_STATUS].Value = GetStatusString(status);
                    Grid.Rows[ROW_Z3_HWOC].Cells[COL_STATUS].Style.BackColor = GetStatusColor(status);
                    Grid.Rows[ROW_Z3_HWOC].Cells[COL_VALUE].Value = "";
                    Grid.Rows[ROW_Z3_HWOC].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_Z3_HWOC].Cells[COL_LAGGING].Value = "";
                    Grid.Rows[ROW_Z3_HWOC].Cells[COL_MAX].Value = "";
                    Grid.Rows[ROW_Z3_HWOC].Cells[COL_MIN].Value = "";
                    Grid.Rows[ROW_Z3_HWOC].Cells[COL_DELAY].Value = "";
                }

                // The fault word is 16 bits wide. Zero shows "None" on white, and any nonzero
                // value shows "FAULT" on light salmon. The bit-by-bit decoding is written into
                // cell 2 by UpdateFaultBits. The word is stored in a field rather than a local, so
                // it is still available after this method returns.
                FaultBits = DeviceRef.FindParamViaCMI(132, 2, 1).Value.UInt16;
                // FaultBits is read as a 16-bit word, so any set bit among the 16 makes it nonzero
                // and selects "FAULT".
                if (FaultBits == 0)
                {
                    // This "None" / "FAULT" text is fixed in this method and does not depend on
                    // which bit is set. The per-bit detail appears only in cell 2.
                    Grid.Rows[ROW_FAULT_BITS].Cells[COL_STATUS].Value = "None";
                    Grid.Rows[ROW_FAULT_BITS].Cells[COL_STATUS].Style.BackColor = Color.White;
                }
                else
                {
                    Grid.Rows[ROW_FAULT_BITS].Cells[COL_STATUS].Value = "FAULT";
                    // LightSalmon is used only for the fault row, which keeps it apart from the
                    // LightYellow of warnings.
                    Grid.Rows[ROW_FAULT_BITS].Cells[COL_STATUS].Style.BackColor = Color.LightSalmon;
                }

                // Cells 6 to COL_DELAY of the bit rows never hold values, so they are cleared on
                // every pass.
                Grid.Rows[ROW_FAULT_BITS].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_FAULT_BITS].Cells[COL_LAGGING].Value = "";
                Grid.Rows[ROW_FAULT_BITS].Cells[COL_MAX].Value = "";
                Grid.Rows[ROW_FAULT_BITS].Cells[COL_MIN].Value = "";
                Grid.Rows[ROW_FAULT_BITS].Cells[COL_DELAY].Value = "";
                // UpdateFaultBits receives the value cell and the word just stored in FaultBits,
                // after the status and cleared cells are written. An exception raised inside it
                // would end the pass before the warning rows are refreshed.
                UpdateFaultBits(Grid.Rows[ROW_FAULT_BITS].Cells[COL_VALUE], FaultBits);
                // The warning words are 32 bits wide. Zero shows "None" and any set bit shows
                // "WARN" on light yellow. UpdateWarningBits decodes each word into cell 2 of its
                // own row: inner, outer, and the third zone only in three-zone mode.
                InnerWarningBits = DeviceRef.FindParamViaCMI(132, 83, 1).Value.UInt32;
                // The inner word is instance 1 of parameter 83, read as 32 bits. A word with only
                // bit 16 set is still nonzero and shows "WARN".
                if (InnerWarningBits == 0)
                {
                    Grid.Rows[ROW_WARNING_BITS].Cells[COL_STATUS].Value = "None";
                    Grid.Rows[ROW_WARNING_BITS].Cells[COL_STATUS].Style.BackColor = Color.White;
                }
                else
                {
                    Grid.Rows[ROW_WARNING_BITS].Cells[COL_STATUS].Value = "WARN";
                    Grid.Rows[ROW_WARNING_BITS].Cells[COL_STATUS].Style.BackColor = Color.LightYellow;
                }

                Grid.Rows[ROW_WARNING_BITS].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_WARNING_BITS].Cells[COL_LAGGING].Value = "";
                Grid.Rows[ROW_WARNING_BITS].Cells[COL_MAX].Value = "";
                Grid.Rows[ROW_WARNING_BITS].Cells[COL_MIN].Value = "";
                Grid.Rows[ROW_WARNING_BITS].Cells[COL_DELAY].Value = "";
                // UpdateWarningBits is called after the status cell is set, so the status text and
                // the decoded bits come from the same stored word.
                UpdateWarningBits(Grid.Rows[ROW_WARNING_BITS].Cells[COL_VALUE], InnerWarningBits);
                // The outer warning word is read separately from the inner one and decoded into
                // its own row with the same rules.
                OuterWarningBits = DeviceRef.FindParamViaCMI(132, 83, 2).Value.UInt32;
                // The outer warning word is instance 2 of parameter 83 and is kept in
                // OuterWarningBits.
                if (OuterWarningBits == 0)
                {
                    Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_STATUS].Value = "None";
                    Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_STATUS].Style.BackColor = Color.White;
                }
                else
                {
                    Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_STATUS].Value = "WARN";
                    Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_STATUS].Style.BackColor = Color.LightYellow;
                }

                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_LEADING].Value = "";
                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_LAGGING].Value = "";
                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_MAX].Value = "";
                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_MIN].Value = "";
                Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_DELAY].Value = "";
                // The outer row is decoded from the word stored two statements earlier, not from a
                // new read.
                UpdateWarningBits(Grid.Rows[ROW_OUTER_WARNING_BITS].Cells[COL_VALUE], OuterWarningBits);
                if (FeatureSet.Zones == 3)
                {
                    // The third-zone warning word is read only in three-zone mode, so the
                    // Z3WarningBits field keeps its old value when two zones are configured.
                    Z3WarningBits = DeviceRef.FindParamViaCMI(132, 83, 3).Value.UInt32;
                    // A nonzero third-zone word shows "WARN" on LightYellow, as on the inner and
                    // outer rows.
                    if (Z3WarningBits == 0)
                    {
                        Grid.Rows[ROW_Z3_WARNING_BITS].Cells[COL_STATUS].Value = "None";
                        Grid.Rows[ROW_Z3_WARNING_BITS].Cells[COL_STATUS].Style.BackColor = Color.White;
                    }
                    else
                    {
                        Grid.Rows[ROW_Z3_WARNING_BITS].Cells[COL_STATUS].Value = "WARN";
                        Grid.Rows[ROW_Z3_WARNING_BITS].Cells[COL_STATUS].Style.BackColor = Color.LightYellow;
                    }

                    Grid.Rows[ROW_Z3_WARNING_BITS].Cells[COL_LEADING].Value = "";
                    Grid.Rows[ROW_Z3_WARNING_BITS].Cells[COL_LAGGING].Value = "";
                    Grid.Rows[ROW_Z3_WARNING_BITS].Cells[COL_MAX].Value = "";
                    Grid.Rows[ROW_Z3_WARNING_BITS].Cells[COL_MIN].Value = "";
                    Grid.Rows[ROW_Z3_WARNING_BITS].Cells[COL_DELAY].Value = "";
                    // UpdateWarningBits receives the third-zone row's value cell, so each word is
                    // decoded into its own row.
                    UpdateWarningBits(Grid.Rows[ROW_Z3_WARNING_BITS].Cells[COL_VALUE], Z3WarningBits);
                }

                // The relaxation level is shown as a plain integer and is always read-only. Its
                // Tag holds the same parameter that selects the relax-cell colour above, so the
                // number and the colour always come from one value.
                if (DeviceRef.FindParamViaCMI(129, 118, 1).Valid)
                {
                    // ReadOnly is reapplied on every pass, but only while (129,118,1) is Valid.
                    // When it is not Valid, the cell's value, ReadOnly flag and Tag keep their
                    // last state.
                    Grid.Rows[ROW_RELAXATION_LEVEL].Cells[COL_VALUE].ReadOnly = true;
                    // The level is a byte shown with ToString(), so it appears as a whole number
                    // such as "2", with no decimals.
                    Grid.Rows[ROW_RELAXATION_LEVEL].Cells[COL_VALUE].Value = DeviceRef.FindParamViaCMI(129, 118, 1).Value.Byte.ToString();

                    // The level Tag is the same parameter object that chooses RelaxColor at the
                    // start of the pass.
                    Grid.Rows[ROW_RELAXATION_LEVEL].Cells[COL_VALUE].Tag = DeviceRef.FindParamViaCMI(129, 118, 1);
                }

                // These three relaxation settings each live in a single cell of their own row: the
                // level-2 amount in cell 8, and the two "relax below" thresholds in cell 9. Each
                // one is updated only while its parameter is Valid and is skipped while the user
                // is editing it.
                if (DeviceRef.FindParamViaCMI(132, 160, 1).Valid)
                {
                    // The level-2 amount is (132,160,1), shown with one decimal.
                    if (Grid.Rows[ROW_AMOUNT_AT_LEVEL_2].Cells[COL_MAX].Style.ForeColor != Color.Red)
                    {
                        // The edit check applies here as well. A red cell keeps the user's entry,
                        // while its Tag below is refreshed regardless.
                        Grid.Rows[ROW_AMOUNT_AT_LEVEL_2].Cells[COL_MAX].Value = DeviceRef.FindParamViaCMI(132, 160, 1).Value.Float.ToString("F1");
                    }

                    // This Tag is set only while (132,160,1) is Valid. When the parameter stops
                    // being Valid, the cell keeps its previous Tag and text.
                    Grid.Rows[ROW_AMOUNT_AT_LEVEL_2].Cells[COL_MAX].Tag = DeviceRef.FindParamViaCMI(132, 160, 1);
                }

                if (DeviceRef.FindParamViaCMI(132, 162, 1).Valid)
                {
                    // The wattage threshold is shown in cell 9 of its row, not cell 8.
                    if (Grid.Rows[ROW_RELAX_BELOW_WATTAGE].Cells[COL_MIN].Style.ForeColor != Color.Red)
                    {
                        // The wattage threshold is (132,162,1), shown with one decimal.
                        Grid.Rows[ROW_RELAX_BELOW_WATTAGE].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 162, 1).Value.Float.ToString("F1");
                    }

                    // The wattage Tag is set only while (132,162,1) is Valid, and it is replaced
                    // even while the cell is red.
                    Grid.Rows[ROW_RELAX_BELOW_WATTAGE].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 162, 1);
                }

                if (DeviceRef.FindParamViaCMI(132, 161, 1).Valid)
                {
                    // The temperature threshold also sits in cell 9 and follows the same Valid and
                    // red-colour rules.
                    if (Grid.Rows[ROW_RELAX_BELOW_TEMPERATURE].Cells[COL_MIN].Style.ForeColor != Color.Red)
                    {
                        // The temperature threshold is (132,161,1), shown with one decimal.
                        Grid.Rows[ROW_RELAX_BELOW_TEMPERATURE].Cells[COL_MIN].Value = DeviceRef.FindParamViaCMI(132, 161, 1).Value.Float.ToString("F1");
                    }

                    // This block is last in the try, so an exception earlier in the pass leaves
                    // the relaxation level and all three relaxation settings unrefreshed.
                    Grid.Rows[ROW_RELAX_BELOW_TEMPERATURE].Cells[COL_MIN].Tag = DeviceRef.FindParamViaCMI(132, 161, 1);
                }
            }
            catch
            {
            }
        }
    }
}
