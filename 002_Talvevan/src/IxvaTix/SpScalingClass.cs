/*
 * Shows and edits device parameters from class 131 as single-precision values in two tables: eight
 * rows of two values in Grid and six rows of three values in RateGrid. Setup must run once, after
 * both grids are assigned; it hooks the edit events and pads the rows. RefreshGrid, once DeviceRef
 * is set, fills each value cell from DeviceRef.FindParamViaCMI for table EditTable and keeps the
 * found member in the cell's Tag. Starting an edit flags the row "Edited" in column 0's Tag, which
 * stops refreshes from overwriting it, until WriteGrid or WriteRateGrid sends the changed values
 * with DeviceRef.WriteSingle and clears the flag. DoPoll asks the device to read class 131 while
 * either grid is visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;



namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Holds two eight-entry lists of floats, both zero-filled by the constructor.
    /// </summary>
    class ZoneScalingClass
    {
        public List<Single> Temperature;
        public List<Single> SpScale;

        public ZoneScalingClass()
        {
            Temperature = new List<Single>();
            SpScale = new List<Single>();

            for (int i = 0; i < 8; i++)
            {
                Temperature.Add(0);
                SpScale.Add(0);
            }
        }
    }

    public class SpScalingClass
    {
        public DeviceClass DeviceRef;
        public TransactionManagerClass TransManagerRef;
        public DataGridView Grid;
        public DataGridView RateGrid;
        private List<ZoneScalingClass> Zone;

        /// <summary>
        /// Table argument for every FindParamViaCMI lookup in this class; it starts at 1 and is
        /// public, so a caller can switch tables before the next refresh.
        /// </summary>
        public byte EditTable = 1;

        public SpScalingClass()
        {
            Zone = new List<ZoneScalingClass>();

            for (int i = 0; i < 4; i++)
                Zone.Add(new ZoneScalingClass());
        }

        public void Setup()
        {
            int x = 0;

            // With Grid missing, nothing is subscribed and RateGrid gets no rows either.
            if (Grid == null)
                return;

            Grid.CellBeginEdit += new DataGridViewCellCancelEventHandler(Grid_CellBeginEdit);
            RateGrid.CellBeginEdit += new DataGridViewCellCancelEventHandler(RateGrid_CellBeginEdit);

            // Rows are added only until there are eight, so rows already present are kept. The
            // Tags of columns 1 and 2 start as empty strings, which RefreshGrid later replaces
            // with members.
            while (Grid.Rows.Count < 8)
            {
                Grid.Rows.Add();

                Grid.Rows[x].Cells[1].Tag = "";
                Grid.Rows[x++].Cells[2].Tag = "";
            }

            // x restarts at 0 so RateGrid's six rows get empty-string Tags in columns 1 to 3.
            x = 0;
            while (RateGrid.Rows.Count < 6)
            {
                RateGrid.Rows.Add();

                RateGrid.Rows[x  ].Cells[1].Tag = "";
                RateGrid.Rows[x  ].Cells[2].Tag = "";
                RateGrid.Rows[x++].Cells[3].Tag = "";
            }
        }

        public void RefreshGrid()
        {
            if (DeviceRef == null)
                return;

            // Ratio row i reads members 2i+1 and 2i+2; for example row 3 reads members 7 and 8.
            DisplayRatioRow(0, 131, 1, 2);
            DisplayRatioRow(1, 131, 3, 4);
            DisplayRatioRow(2, 131, 5, 6);
            DisplayRatioRow(3, 131, 7, 8);
            DisplayRatioRow(4, 131, 9, 10);
            DisplayRatioRow(5, 131, 11, 12);
            DisplayRatioRow(6, 131, 13, 14);
            DisplayRatioRow(7, 131, 15, 16);

            // Rate row i reads members 32+3i, 33+3i and 34+3i; for example row 2 reads 38, 39 and
            // 40.
            DisplayRateRow(0, 131, 32, 33, 34);
            DisplayRateRow(1, 131, 35, 36, 37);
            DisplayRateRow(2, 131, 38, 39, 40);
            DisplayRateRow(3, 131, 41, 42, 43);
            DisplayRateRow(4, 131, 44, 45, 46);
            DisplayRateRow(5, 131, 47, 48, 49);
        }

        /// <summary>
        /// Writes the 1-based row number to column 0. A value cell is then refreshed only when it
        /// is not being edited and its row is not flagged; column 1 shows the member's Float with
        /// F1 and column 2 with F3, and the member goes into the Tag for WriteGrid.
        /// </summary>
        private void DisplayRatioRow(int RowIndex, byte Class, byte MemberCol1, byte MemberCol2)
        {
            MemberDataClass TempMember;

            if (Grid == null)   //Check if the grid exists. Problematic for IxvaTix.
                return;
            
            Grid.Rows[RowIndex].Cells[0].Value = (RowIndex + 1);
            
            if (!Grid.Rows[RowIndex].Cells[1].IsInEditMode && (String)Grid.Rows[RowIndex].Cells[0].Tag != "Edited")
            {
                TempMember = DeviceRef.FindParamViaCMI(Class, MemberCol1, EditTable);
                // WriteGrid parses the cell text, not the member. A cell whose text is still this
                // rounded display is not written, so 0.12345 shown as 0.1 keeps its precision.
                Grid.Rows[RowIndex].Cells[1].Value = TempMember.Value.Float.ToString("F1");
                Grid.Rows[RowIndex].Cells[1].Tag = TempMember;
            }
            if (!Grid.Rows[RowIndex].Cells[2].IsInEditMode && (String)Grid.Rows[RowIndex].Cells[0].Tag != "Edited")
            {
                TempMember = DeviceRef.FindParamViaCMI(Class, MemberCol2, EditTable);
                // F3 here has to match the format WriteGrid passes to ShowsMember for column 2, or
                // unchanged cells would look edited.
                Grid.Rows[RowIndex].Cells[2].Value = TempMember.Value.Float.ToString("F3");
                Grid.Rows[RowIndex].Cells[2].Tag = TempMember;
            }
        }

        /// <summary>
        /// Same pattern as DisplayRatioRow for RateGrid, with F1, F2 and F2 in columns 1 to 3. When
        /// FindParamViaCMI returns null, the cell keeps its old text and Tag, which may still be
        /// the empty-string Tag from Setup.
        /// </summary>
        private void DisplayRateRow(int RowIndex, byte Class, byte MemberCol1, byte MemberCol2, byte MemberCol3)
        {
            MemberDataClass TempMember;

            if (RateGrid == null)   //Check if the grid exists. Problematic for IxvaTix.
                return;

            RateGrid.Rows[RowIndex].Cells[0].Value = (RowIndex + 1);

            if (!RateGrid.Rows[RowIndex].Cells[1].IsInEditMode && (String)RateGrid.Rows[RowIndex].Cells[0].Tag != "Edited")
            {
                TempMember = DeviceRef.FindParamViaCMI(Class, MemberCol1, EditTable);
                if (TempMember != null)
                {
                    RateGrid.Rows[RowIndex].Cells[1].Value = TempMember.Value.Float.ToString("F1");
                    RateGrid.Rows[RowIndex].Cells[1].Tag = TempMember;
                }
            }
            if (!RateGrid.Rows[RowIndex].Cells[2].IsInEditMode && (String)RateGrid.Rows[RowIndex].Cells[0].Tag != "Edited")
            {
                TempMember = DeviceRef.FindParamViaCMI(Class, MemberCol2, EditTable);
                if (TempMember != null)
                {
                    RateGrid.Rows[RowIndex].Cells[2].Value = TempMember.Value.Float.ToString("F2");
                    RateGrid.Rows[RowIndex].Cells[2].Tag = TempMember;
                }
            }
            if (!RateGrid.Rows[RowIndex].Cells[3].IsInEditMode && (String)RateGrid.Rows[RowIndex].Cells[0].Tag != "Edited")
            {
                TempMember = DeviceRef.FindParamViaCMI(Class, MemberCol3, EditTable);
                if (TempMember != null)
                {
                    RateGrid.Rows[RowIndex].Cells[3].Value = TempMember.Value.Float.ToString("F2");
                    RateGrid.Rows[RowIndex].Cells[3].Tag = TempMember;
                }
            }
        }

        /// <summary>
        /// Nothing is requested while both grids are hidden. The read goes to the Device passed in,
        /// not DeviceRef, and the cells change only when RefreshGrid runs afterwards.
        /// </summary>
        public void DoPoll(DeviceClass Device, byte Instance)
        {
            if (!Grid.Visible && !RateGrid.Visible)
                return;

            Device.ReadClassOptimally(131, 0, Instance);
        }

        /// <summary>
        /// The whole row is flagged, not just the edited cell, so RefreshGrid stops updating all of
        /// its value cells until WriteGrid clears the flag; red text marks them as pending.
        /// </summary>
        private void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            Grid.Rows[e.RowIndex].Cells[0].Tag = "Edited";
            Grid.Rows[e.RowIndex].Cells[1].Style.ForeColor = Color.Red;
            Grid.Rows[e.RowIndex].Cells[2].Style.ForeColor = Color.Red;
        }

        private void RateGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            RateGrid.Rows[e.RowIndex].Cells[0].Tag = "Edited";
            RateGrid.Rows[e.RowIndex].Cells[1].Style.ForeColor = Color.Red;
            RateGrid.Rows[e.RowIndex].Cells[2].Style.ForeColor = Color.Red;
            RateGrid.Rows[e.RowIndex].Cells[3].Style.ForeColor = Color.Red;
        }

        /// <summary>
        /// True while the cell still shows its tagged member's value as the grid rounded it.
        /// </summary>
        private static bool ShowsMember(DataGridViewCell Cell, String Format)
        {
            // Compares formatted text: a member holding 0.12345 with format F1 gives "0.1", so a
            // cell reading "0.1" counts as unchanged, while "0.10" differs and is written as 0.1.
            return Convert.ToString(Cell.Value) == ((MemberDataClass)Cell.Tag).Value.Float.ToString(Format);
        }

        /// <summary>
        /// Each cell Tag must hold the member set by DisplayRatioRow. A cell whose text does not
        /// parse, or still shows the member's value as displayed, is skipped, but the row is still
        /// unflagged, so the next refresh shows the device value.
        /// </summary>
        public void WriteGrid()
        {
            Single Value;
            MemberDataClass TempMember;
            
            foreach (DataGridViewRow row in Grid.Rows)
            {
                // Every row's value colours are reset by copying column 0's colour, edited or not,
                // which undoes the red set when editing began.
                row.Cells[1].Style.ForeColor = row.Cells[0].Style.ForeColor;
                row.Cells[2].Style.ForeColor = row.Cells[0].Style.ForeColor;

                if ((String)row.Cells[0].Tag == "Edited")
                {
                    if (Single.TryParse(row.Cells[1].Value.ToString(), out Value) && !ShowsMember(row.Cells[1], "F1"))
                    {
                        TempMember = (MemberDataClass)row.Cells[1].Tag;
                        // The parsed value is stored in the member held in the Tag before
                        // WriteSingle sends that same object.
                        TempMember.Value.Float = Value;
                        // WriteSpScalingResponse is empty, so nothing is done with the result of
                        // the write here.
                        DeviceRef.WriteSingle(TempMember, new Callback(WriteSpScalingResponse));
                    }
                    if (Single.TryParse(row.Cells[2].Value.ToString(), out Value) && !ShowsMember(row.Cells[2], "F3"))
                    {
                        TempMember = (MemberDataClass)row.Cells[2].Tag;
                        TempMember.Value.Float = Value;
                        DeviceRef.WriteSingle(TempMember, new Callback(WriteSpScalingResponse));
                    }
                    row.Cells[0].Tag = "";
                }
            }
        }

        void WriteSpScalingResponse(Transaction Trans)
        {
        }

        /// <summary>
        /// Works like WriteGrid over RateGrid's three value columns. Convert.ToString turns an
        /// empty cell into an empty string, which fails to parse, and the Tag type is checked
        /// because a cell whose lookup returned null still holds Setup's string Tag.
        /// </summary>
        public void WriteRateGrid()
        {
            Single Value;
            MemberDataClass TempMember;

            foreach (DataGridViewRow row in RateGrid.Rows)
            {
                row.Cells[1].Style.ForeColor = row.Cells[0].Style.ForeColor;
                row.Cells[2].Style.ForeColor = row.Cells[0].Style.ForeColor;
                row.Cells[3].Style.ForeColor = row.Cells[0].Style.ForeColor;

                if ((String)row.Cells[0].Tag == "Edited")
                {
                    // The Tag check has to come before ShowsMember, whose cast would fail on a
                    // string Tag; && stops evaluation at the first false test.
                    if (Single.TryParse(Convert.ToString(row.Cells[1].Value), out Value) && row.Cells[1].Tag is MemberDataClass && !ShowsMember(row.Cells[1], "F1"))
                    {
                        TempMember = (MemberDataClass)row.Cells[1].Tag;
                        TempMember.Value.Float = Value;
                        DeviceRef.WriteSingle(TempMember, new Callback(WriteRateResponse));
                    }
                    // F2 in columns 2 and 3 matches the formats DisplayRateRow shows, so a cell
                    // left as displayed is not written back.
                    if (Single.TryParse(Convert.ToString(row.Cells[2].Value), out Value) && row.Cells[2].Tag is MemberDataClass && !ShowsMember(row.Cells[2], "F2"))
                    {
                        TempMember = (MemberDataClass)row.Cells[2].Tag;
                        TempMember.Value.Float = Value;
                        DeviceRef.WriteSingle(TempMember, new Callback(WriteRateResponse));
                    }
                    if (Single.TryParse(Convert.ToString(row.Cells[3].Value), out Value) && row.Cells[3].Tag is MemberDataClass && !ShowsMember(row.Cells[3], "F2"))
                    {
                        TempMember = (MemberDataClass)row.Cells[3].Tag;
                        TempMember.Value.Float = Value;
                        DeviceRef.WriteSingle(TempMember, new Callback(WriteRateResponse));
                    }
                    row.Cells[0].Tag = "";
                }
            }
        }

        /// <summary>
        /// Empty, like WriteSpScalingResponse, so rate write results are not acted on.
        /// </summary>
        void WriteRateResponse(Transaction Trans)
        {
        }
    }
}
