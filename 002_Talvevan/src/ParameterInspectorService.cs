/*
 * Lists the parameters of one Class/Member pair in a DataGridView, one row per instance, and
 * writes user-typed new values back into those parameters. BuildGrid fills the rows from
 * ParameterSet and stores each ParameterClass in its row's Tag. The Validating and Validated
 * handlers mark and then blank entries in the New Value column that don't parse as numbers.
 * WriteChangedValues converts each non-empty New Value by the parameter's data type, queues a
 * "GridViewRefresh" message and rebuilds the grid. Grid, ParameterSet, Class and Member must be
 * set before BuildGrid, and ActionMessages before WriteChangedValues.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Talvevan
{
    class ParameterInspectorService
    {
		/// <summary>
		/// Every cell access goes through these indices, so they must match the column order
		/// already defined on Grid.
		/// </summary>
		public const int COL_LOOP = 0;
		public const int COL_ITEM = 1;
		public const int COL_VALUE = 2;
		public const int COL_NEW_VALUE = 3;
		public const int COL_ENUM = 4;
		public const int COL_COE_INDEX = 5;
		public const int COL_COE_SUBINDEX = 6;

        public DataGridView Grid;
        public ParameterSetClass ParameterSet;
        public ListBox listboxMessageOutput;
        public List<DeviceClass> DevicesRef;
        public Queue<String> ActionMessages;

        /// <summary>
        /// Starts at 48 from the constructor; BuildGrid replaces it with
        /// ParameterSet.ActiveLoopCount and uses it to gray out rows.
        /// </summary>
        public byte NumberOfLoops;
        public bool ShowExtraLoops;
        /// <summary>
        /// True while BuildGrid fills rows, so Grid_CellValueChanged ignores the events raised by
        /// BuildGrid's own cell writes.
        /// </summary>
        public bool BuildingGrid;
        /// <summary>
        /// BuildGrid lists only parameters whose Class and Member both equal these values.
        /// </summary>
        public byte Class, Member;

        public ParameterInspectorService()
        {
            NumberOfLoops = 48;
        }

        public void BuildGrid()
        {
            int j = 0;
            DataGridViewRow r;

            // With either reference null, nothing is cleared or subscribed.
            if ((Grid == null) || (ParameterSet == null))
                return;

            BuildingGrid = true;

            Grid.Rows.Clear();

            // Removing each handler before adding it keeps a single subscription per handler,
            // because BuildGrid runs again after every WriteChangedValues. Removing a handler that
            // isn't attached does nothing.
            Grid.CellValueChanged -= new DataGridViewCellEventHandler(this.Grid_CellValueChanged);
            Grid.CellValidating -= new DataGridViewCellValidatingEventHandler(this.Grid_CellValidating);
            Grid.CellValidated -= new DataGridViewCellEventHandler(this.Grid_CellValidated);

            Grid.CellValueChanged += new DataGridViewCellEventHandler(this.Grid_CellValueChanged);
            Grid.CellValidating += new DataGridViewCellValidatingEventHandler(this.Grid_CellValidating);
            Grid.CellValidated += new DataGridViewCellEventHandler(this.Grid_CellValidated);

            if (listboxMessageOutput != null)
                listboxMessageOutput.Items.Clear();

            NumberOfLoops = ParameterSet.ActiveLoopCount;

            foreach (ParameterClass param in ParameterSet.Parameters)
            {
                if ((param.Class == Class) && (param.Member == Member))
                {   
                    j++;

                    // Rows.Add() returns the index of the new row, which is then used to fetch
                    // that row.
                    r = Grid.Rows[Grid.Rows.Add()];
                    // The validation handlers and WriteChangedValues cast this Tag back to
                    // ParameterClass.
                    r.Tag = param;
                    r.Cells[COL_LOOP].Value = param.Instance.ToString(); ;
                    r.Cells[COL_ITEM].Value = param.Name;
                    r.Cells[COL_VALUE].Value = param.Value.String;
                    // An empty New Value means "no change"; WriteChangedValues skips rows whose
                    // cell is "".
                    r.Cells[COL_NEW_VALUE].Value= "";
                    r.Cells[COL_ENUM].Value = param.Value.EnumString;
                    // "X4" gives four upper-case hex digits and "X2" gives two, e.g. index 8192
                    // shows as "0x2000" and subindex 5 as "0x05".
                    r.Cells[COL_COE_INDEX].Value = "0x" + param.CoeIndex.ToString("X4");
                    r.Cells[COL_COE_SUBINDEX].Value = "0x" + param.CoeSubIndex.ToString("X2");

                    // Instances beyond the active loop count are colored gray
                    if (param.Instance > NumberOfLoops)
                    {
                        // For example, with ActiveLoopCount 4, the row for instance 5 is gray and
                        // the row for instance 4 is not.
                        r.DefaultCellStyle.BackColor = Color.LightGray;
                    }
                }
            }

            BuildingGrid = false;
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (BuildingGrid) return;

            // Runs only for edits made after the grid is built, and resets the text color of the
            // edited cell.
            Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = Color.Black;
        }

        private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only the New Value column must hold a number, except for STRING parameters.
            // Other columns are not checked.
            if (e.ColumnIndex != COL_NEW_VALUE) return;

            float val;

            DataGridViewRow row = Grid.Rows[e.RowIndex];

            // The grid's new-row placeholder gets no Tag from BuildGrid, so it is skipped before
            // the cast.
            if (row.IsNewRow) return;

            if (((ParameterClass)row.Tag).DataType == "STRING") return;

            // An emptied cell is accepted, because empty means no change.
            if (e.FormattedValue.ToString() == "")  return;

            // e.Cancel is not set, so the edit is still committed. The cell is only flagged with a
            // pink background and the "INVALID" ErrorText that Grid_CellValidated looks for.
            if (!float.TryParse(e.FormattedValue.ToString(), out val))
            {
                ParameterClass param = (ParameterClass)row.Tag;

                Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.LightPink;
                Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "INVALID";
            }
        }

        private void Grid_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Check for error, reset if so
            if (Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText == "INVALID")
            {
                // Blanking the value makes WriteChangedValues skip this row. The pink background
                // set during validation is left in place.
                Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "";
                Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "";
            }
        }

        public void WriteChangedValues()
        {
            ParameterClass param = null;
            float val;

            foreach (DataGridViewRow row in Grid.Rows)
            {
                // float.TryParse runs for every row before the type switch, so a STRING entry
                // need not parse as a number. Parsing follows the current culture's decimal
                // separator.
                if (row.Cells[COL_NEW_VALUE].Value.ToString() != "")
                {
                    // Only rows built by BuildGrid carry a ParameterClass Tag.
                    param = (ParameterClass)row.Tag;
                    float.TryParse(row.Cells[COL_NEW_VALUE].Value.ToString(), out val);

					float valAsFloat;
					// Each numeric type is parsed as a float and then cast, so fractions are cut
					// toward zero. For example, "3.7" on a UINT parameter stores 3, and on a BYTE
					// parameter also 3.
					switch (param.DataType)
					{
                        case "STRING":
							// STRING parameters take the typed text unchanged.
							param.Value.String = row.Cells[COL_NEW_VALUE].Value.ToString();
                            break;

						case "FLOAT":
						case "REAL":
							valAsFloat = float.Parse(row.Cells[COL_NEW_VALUE].Value.ToString());
							param.Value.Float = valAsFloat;
							break;

						case "BYTE":
                        case "BOOL":
                        case "USINT":
							valAsFloat = float.Parse(row.Cells[COL_NEW_VALUE].Value.ToString());
							param.Value.Byte = (byte)valAsFloat;
                            break;
                        case "WORD":
                        case "UINT":
                        case "INT":
							valAsFloat = float.Parse(row.Cells[COL_NEW_VALUE].Value.ToString());
							param.Value.UInt16 = (ushort)valAsFloat;
							break;
                        case "ENUM":
							valAsFloat = float.Parse(row.Cells[COL_NEW_VALUE].Value.ToString());
							param.Value.Enum = (ushort)valAsFloat;
							break;

						case "LONG":
							valAsFloat = float.Parse(row.Cells[COL_NEW_VALUE].Value.ToString());
							param.Value.UInt32 = (uint)valAsFloat;
							break;
						// Data types not listed here leave the parameter's value as it was.
						default:
							break;
					}
                }
            }

            // After the message is queued, the rebuild shows the updated Value column and clears
            // every New Value cell.
            ActionMessages.Enqueue("GridViewRefresh");
            BuildGrid();
        }

    }
}
