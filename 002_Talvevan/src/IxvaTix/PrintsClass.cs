/*
 * Shows a device's sequence of prints as columns of a DataGridView and writes edits back, treating
 * each print as instance PrintOffset+n of class 200, which is reached through Dev.FindParamViaCMI.
 * BuildGrid lays out the fixed rows. RefreshGrid, gated by the RefreshGridCounter countdown, reads
 * each print's type and hands that print's column to a per-type layout method, which fills in
 * values, unit labels and member-id tags and greys or locks the rows the type does not use. Cells
 * the user edits turn red, and a red cell shields its whole column from refresh until SaveToDevice
 * or DiscardChanges resets the colours. SaveToDevice walks the columns, queues one transaction per
 * member through WritePrintValue, flushes the queue after each print, redraws that print and
 * re-arms the countdown. Grid and Dev must be assigned before BuildGrid, and the ...AsString
 * tables must keep the exact text that the switches compare against.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Talvevan.EZZone.Watbus;
using Talvevan.Services;

namespace Talvevan.IxvaTix
  {
  /// <summary>
  /// Column 0 holds the row labels. Print k (counted from 1 within the visible range) uses column
  /// 2k-1 for its value and column 2k for its unit text. The grid's columns must already exist,
  /// because nothing here adds columns.
  /// </summary>
  public class PrintsClass
    {
    public static int                   MaxPrints = 12;

    /// <summary>
    /// These constants are row indexes, but many are also passed as class-200 member ids to
    /// FindParamViaCMI and WritePrintValue. For example, ROW_TI_CONST (17) reads and writes the
    /// print type and ROW_TRACE_GAIN (25) the rate. Renumbering a row therefore also changes which
    /// device member is read or written. ROW_RAMP_RATE and ROW_STARTUP_RATE both name row 1, and
    /// the code uses ROW_STARTUP_RATE for that row.
    /// </summary>
    private const int                   COL_PARAM = 0;
    private const int                   ROW_PRINT_TYPE = 0;
    private const int                   ROW_RAMP_RATE = 1;
    private const int                   ROW_STARTUP_RATE = 1;
    private const int                   ROW_P = 2;
    private const int                   ROW_I = 3;
    private const int                   ROW_D = 4;
    private const int                   ROW_EXIT_1_CONDITION = 5;
    private const int                   ROW_EXIT_1_ABS_VALUE = 6;
    private const int                   ROW_EXIT_1_REL_VALUE = 7;
    private const int                   ROW_EXIT_1_NEXT_PRINT = 8;
    private const int                   ROW_EXIT_2_CONDITION = 9;
    private const int                   ROW_EXIT_2_ABS_VALUE = 10;
    private const int                   ROW_EXIT_2_REL_VALUE = 11;
    private const int                   ROW_EXIT_2_NEXT_PRINT = 12;
    private const int                   ROW_MAX_RATE = 13;
    private const int                   ROW_MAX_DELTA = 14;
    private const int                   ROW_TI_ACTION = 15;
    private const int                   ROW_TI_SCALE = 16;
    private const int                   ROW_TI_CONST = 17;
    private const int                   ROW_TI_OFFSET = 18;
    private const int                   ROW_START_PERCENT = 19;
    private const int                   ROW_END_PERCENT = 20;
    private const int                   ROW_SP_DROP = 21;
    private const int                   ROW_MIN_TIME = 22;
    private const int                   ROW_MAX_CURRENT = 23;
    private const int                   ROW_REDUCTION_BAND = 24;
    private const int                   ROW_TRACE_GAIN = 25;

    /// <summary>
    /// BuildGrid returns without doing anything while either of these is null. Every other method
    /// here uses them without a null check, except RefreshGrid, which checks both.
    /// </summary>
    public DataGridView                 Grid;
    public DeviceClass                  Dev;

    /// <summary>
    /// This class only ever sets the flag to true: when the grid becomes visible, after a save and
    /// after a single write completes. Clearing it is left to the code that reads it.
    /// </summary>
    public bool                         PollAllPrintsFlag = new bool();
    /// <summary>
    /// Shifts the device instances shown. With PrintOffset 8, the first value column (1) shows
    /// instance 9.
    /// </summary>
    public byte                         PrintOffset = new byte();
    /// <summary>
    /// Transactions queued by WritePrintValue. They stay here until FlushWriteBuffer hands them to
    /// Dev.WriteRandom.
    /// </summary>
    private List<WatbusAttributes>      WriteList = new List<WatbusAttributes>();
    private byte                        NumberOfPrints;
    private byte                        Instance;
    /// <summary>
    /// Index of the last grid row, set by BuildGrid. With the current row order it is 25, the Trace
    /// Gain row. RefreshPrintGridOff clears rows below it.
    /// </summary>
    private int                         MaxRowIndex;
    /// <summary>
    /// Countdown of RefreshGrid calls. 0 means no refresh is pending, 1 means the next call
    /// refreshes, and n greater than 1 makes the next n-1 calls return early before one refreshes.
    /// </summary>
    public int                          RefreshGridCounter = 0;
    /// <summary>
    /// Set by RefreshGrid when member 112 of class 129, instance 1, exists. Nothing here sets it
    /// back to false. WriteOptiParams writes nothing while it is false.
    /// </summary>
    public bool                         HasOptiRamp = false;

    /// <summary>
    /// The print count starts at 8 until OnSizeChange changes it. Grid and Dev are left null and
    /// have to be assigned before BuildGrid.
    /// </summary>
    public PrintsClass (byte Inst)
      {
      Instance = Inst;
      NumberOfPrints = 8;
      }

    /// <summary>
    /// Rows are added in exactly the order of the ROW_ constants, so a row's Grid.Rows index equals
    /// its constant. Moving or inserting a block here also shifts every member mapping that reuses
    /// those constants. The method ends by arming the countdown at 2, so values appear on the
    /// second RefreshGrid call after it.
    /// </summary>
    public void BuildGrid ()
      {
      if (Grid == null || Dev == null)
        return;

      // CellParsing and CellValueChanged both go to the handler that paints an edited cell red.
      // VisibleChanged arms a refresh whenever the grid is shown again.
      Grid.VisibleChanged += new EventHandler (Grid_VisibleChanged);
      Grid.CellParsing += new DataGridViewCellParsingEventHandler (Grid_CurrentCellChanged);
      Grid.CellValueChanged += new DataGridViewCellEventHandler (Grid_CurrentCellChanged);

      // Clearing the rows drops all earlier cell values, colours and combo cells, so a rebuild
      // always starts from an empty table.
      Grid.Rows.Clear ();
      Color color = Color.Black;
      int index = Grid.Rows.Add ();
      DataGridViewRow row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Type";
      int iCol = 1;
      // jCol walks the value columns 1, 3, ..., 2N-1 while iCol counts prints 1..N. With N = 8,
      // jCol runs from 1 to 15.
      for (int jCol = 1; jCol < (((int)NumberOfPrints) * 2); jCol += 2, iCol++)
        {
        DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell ();
        // ROW_MAX_DELTA (14) serves here only as the highest type code, so codes 0..14 are added.
        // "Rate" (2) and "Ro Probe" (11) are then removed, which leaves 13 choices in the
        // drop-down.
        for (byte iType = 0; iType <= ROW_MAX_DELTA; ++iType)
          cell.Items.Add (PrintTypeAsString (iType));

        cell.Items.Remove (PrintTypeAsString (2));
        cell.Items.Remove (PrintTypeAsString (11));
        cell.FlatStyle = FlatStyle.Flat;
        Grid.Rows[0].Cells[jCol] = cell;

        // The type cells of the first print and of the last two prints are locked and drawn
        // without a drop-down arrow. With 8 prints those are columns 1, 13 and 15.
        if (iCol == 1 || iCol == (NumberOfPrints - 1) || iCol == NumberOfPrints)
          {
          cell.ReadOnly = true;
          cell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
          }
        }

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[ROW_PRINT_TYPE].Value = "Ramp Rate";

      color = Color.Blue;
      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Propband";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Integral";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Derivative";

      color = Color.Purple;
      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Exit Condition 1";
      // The loop starts at column 3, so print 1 keeps an ordinary text cell in this row. The bound
      // ROW_TI_CONST (17) yields codes 0..16, which are the 17 names that ExitConditionAsString
      // knows.
      for (int jCol = 3; jCol < (((int)NumberOfPrints) * 2); jCol += 2)
        {
        DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell ();
        for (byte iType = 0; iType < ROW_TI_CONST; ++iType)
          cell.Items.Add (ExitConditionAsString (iType));

        cell.FlatStyle = FlatStyle.Flat;
        Grid.Rows[ROW_EXIT_1_CONDITION].Cells[jCol] = cell;
        }

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Absolute Value 1";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Relative Value 1";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Next Print 1";

      color = Color.Green;
      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Exit Condition 2";
      // Uses the same pattern as exit condition 1. Print 1 again has no drop-down, and codes 0..16
      // fill the list.
      for (int jCol = 3; jCol < (((int)NumberOfPrints) * 2); jCol += 2)
        {
        DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell ();
        for (byte iType = 0; iType < ROW_TI_CONST; ++iType)
          cell.Items.Add (ExitConditionAsString (iType));

        cell.FlatStyle = FlatStyle.Flat;
        Grid.Rows[ROW_EXIT_2_CONDITION].Cells[jCol] = cell;
        }

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Absolute Value 2";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Relative Value 2";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Next Print 2";

      color = Color.Blue;
      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Max Rate";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Max Delta";

      color = Color.DarkRed;
      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "I Entry Action";
      // The start-action drop-down lists codes 0..3, which are all the names that
      // StartActionAsString maps. Print 1 keeps a plain cell here as well.
      for (int jCol = 3; jCol < (((int)NumberOfPrints) * 2); jCol += 2)
        {
        DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell ();
        for (byte iType = 0; iType <= 3; ++iType)
          cell.Items.Add (StartActionAsString (iType));

        cell.FlatStyle = FlatStyle.Flat;
        Grid.Rows[ROW_TI_ACTION].Cells[jCol] = cell;
        }

      index = Grid.Rows.Add();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Scale";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Constant";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Offset";

      color = Color.DarkGreen;
      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Start %";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "End %";

      color = Color.Black;
      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "SP Drop";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Min Time";

      color = Color.Blue;
      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Max Current";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Reduction Band";

      index = Grid.Rows.Add ();
      row = Grid.Rows[index];
      row.DefaultCellStyle.ForeColor = color;
      row.Cells[COL_PARAM].Value = "Trace Gain";
      // Trace Gain is the last row added, so MaxRowIndex becomes 25.
      MaxRowIndex = index;
      RefreshGridCounter = 2;
      }


    // Only done if the number of prints changed
    public void OnSizeChange (byte NumberOfPrints)
      {
      // Rebuilding is skipped entirely when the count is unchanged, so colours and pending red
      // edits survive.
      if (NumberOfPrints == this.NumberOfPrints)
        return;

      // When the count shrinks, every column from index 2×new onward is hidden. Going from 8 to 6
      // prints hides columns 12 through the last one.
      if (NumberOfPrints < this.NumberOfPrints)
        {
        for (int Col = 2 * NumberOfPrints; Col < Grid.Columns.Count; Col++)
          {
          Grid.Columns[Col].Visible = false;
          }
        }
      else if (NumberOfPrints > this.NumberOfPrints)
        {
        // When the count grows, every column from index 2×old onward is shown again, up to the
        // grid's last column. Going from 6 to 8 prints shows columns 12 through the end.
        for (int Col = 2 * this.NumberOfPrints; Col < Grid.Columns.Count; Col++)
          {
          Grid.Columns[Col].Visible = true;
          }
        }
      // The new count must be stored before BuildGrid runs, because BuildGrid sizes its combo
      // loops and locked type cells from the field.
      this.NumberOfPrints = NumberOfPrints;
      BuildGrid ();
      }

    /// <summary>
    /// Setting each cell back to its row's default colour removes every red edit mark, and the grey
    /// marks too, until the next refresh. The visible-changed handler is then reused to raise the
    /// poll flag and arm a refresh, but only while the grid is visible.
    /// </summary>
    public void DiscardChanges ()
      {
      foreach (DataGridViewRow Row in Grid.Rows)
        {
        foreach (DataGridViewCell Cell in Row.Cells)
          {
          Cell.Style.ForeColor = Row.DefaultCellStyle.ForeColor;
          }
        }
      Grid_VisibleChanged (this, null);
      }

    /// <summary>
    /// Only the first selected cell is marked. It is painted red, and RefreshGrid then leaves its
    /// column alone until a save or a discard resets the colour.
    /// </summary>
    private void Grid_CurrentCellChanged (object sender, EventArgs e)
      {
      if (Grid.SelectedCells.Count > 0)
        {
        // Column 0 holds the labels and even columns hold unit text, so edits there are not
        // marked.
        if (Grid.SelectedCells[0].ColumnIndex > 0)
          {
          if (Grid.SelectedCells[0].ColumnIndex % 2 == 0)
            {
            return;
            }
          // A combo cell gets its flat style set again along with the red colour. Other cells only
          // get the colour.
          if (Grid.SelectedCells[0] is DataGridViewComboBoxCell)
            {
            DataGridViewComboBoxCell ComboCell = Grid.SelectedCells[0] as DataGridViewComboBoxCell;
            ComboCell.FlatStyle = FlatStyle.Flat;
            ComboCell.Style.ForeColor = Color.Red;
            }
          else
            {
            Grid.SelectedCells[0].Style.ForeColor = Color.Red;
            }
          }
        }
      }

    /// <summary>
    /// The refresh is armed at 2, so values arrive on the second RefreshGrid call after the grid is
    /// shown.
    /// </summary>
    private void Grid_VisibleChanged (object sender, EventArgs e)
      {
      if (Grid.Visible)
        {
        PollAllPrintsFlag = true;
        RefreshGridCounter = 2;
        }
      }

    /// <summary>
    /// Each call first works through the countdown. Only when it reaches zero does one pass read
    /// every visible print's type and dispatch that print's column to the matching layout method.
    /// </summary>
    public void RefreshGrid ()
      {
      int Col;
      byte Inst;
      int RowIndex = 0;
      DataGridViewRow Row;
      bool ColorChanged = false;

      if (Grid == null)
        return;
      if (Grid.Rows == null)
        return;
      // Fewer than 5 rows means BuildGrid has not laid out the table yet.
      if (Grid.Rows.Count < 5)
        return;
      // Worked through for a counter of 3: the first call makes it 2 and returns, the second makes
      // it 1 and returns, and the third sets it to 0 and refreshes. Later calls return at once
      // until something re-arms the counter.
      if (RefreshGridCounter > 1)
        {
        --RefreshGridCounter;
        return;
        }
      else if (RefreshGridCounter == 1)
        RefreshGridCounter = 0;
      else if (RefreshGridCounter == 0)
        return;
      if (Dev == null)
        return;
      // Only the existence of the member matters here, not its value.
      if (Dev.FindParamViaCMI (129, 112, 1) != null)
        {
        HasOptiRamp = true;
        };

      Row = Grid.Rows[RowIndex++];
      // With PrintOffset 0 and 8 prints, instances 1..8 are read. With PrintOffset 8, instances
      // 9..16 are read into the same columns.
      byte FirstInstance = (byte)(1 + PrintOffset);
      byte LastInstance = (byte)(NumberOfPrints + PrintOffset);
      try
        {
        for (Inst = FirstInstance; Inst <= LastInstance; ++Inst)
          {
          // The print type is member 17 (ROW_TI_CONST) of class 200 for this instance.
          byte PrintType = Dev.FindParamViaCMI (200, ROW_TI_CONST, Inst).Value.Byte;
          // Maps the instance back to its value column. Instance 11 with PrintOffset 8 gives
          // (3×2)-1 = 5, which is the inverse of GetPrintInstance.
          Col = ((Inst - PrintOffset) * 2) - 1;
          // A red type cell holds the user's unsaved choice, so the device's type is not shown
          // over it.
          if (Row.Cells[Col].Style.ForeColor != Color.Red)
            {
            Row.Cells[Col].Value = PrintTypeAsString (PrintType);
            }

          ColorChanged = false;
          // The scan starts at row 1, so a red type cell alone does not stop the column from being
          // laid out. A red cell in any other row does.
          for (int i = 1; i < Grid.Rows.Count; i++)
            {
            if (Grid.Rows[i].Cells[Col].Style.ForeColor == Color.Red)
              ColorChanged = true;
            }

          if (ColorChanged)
            {
            continue; // do not overwrite changed information
            }

          // Each layout below sets the rows it locks, so every row starts editable.
          for (int i = 1; i < Grid.Rows.Count; i++)
            Grid.Rows[i].Cells[Col].ReadOnly = false;

          // Types with no case here, "Remote%" and any "??? n" text, leave the column's values as
          // they were.
          switch (PrintTypeAsString (PrintType))
            {
            case "Off":
              RefreshPrintGridOff (Inst, Col);
              break;
            case "PowerUp":
              RefreshPrintGridPoweringUp (Inst, Col);
              break;
            case "SoftStart":
              RefreshPrintGridSoftStart (Inst, Col);
              break;
            case "PID":
              RefreshPrintGridPid (Inst, Col);
              break;
            case "Manual":
              RefreshPrintGridManual (Inst, Col);
              break;
            case "Remote%":
              break;
            case "Rate":
            case "Ramp":
            case "VarRamp":
              RefreshPrintGridRamp (Inst, Col);
              break;
            case "OptiRamp":
            case "VarOptiRamp":
              RefreshPrintGridOptiRamp (Inst, Col);
              break;
            case "Recovery":
              RefreshPrintGridRecovery (Inst, Col);
              break;
            case "Drop":
              RefreshPrintGridDrop (Inst, Col);
              break;
            case "Shutdown":
              RefreshPrintGridShutdown (Inst, Col);
              break;
            }
          }
        }
      catch (Exception)
        { // trap errors here and ignore them
        // one probable catch: "index out of range" when not all prints are available
        }
      }

    /// <summary>
    /// The loop clears every non-combo cell from row 1 up to row 24, together with its unit column.
    /// Combo rows keep their text and are only greyed. Trace Gain (row 25) lies beyond the loop, so
    /// it is cleared separately.
    /// </summary>
    private void RefreshPrintGridOff (byte PrintNr, int Col)
      {
      int RowIdx = 0;
      Color NormalColor = System.Drawing.Color.Black;
      for (RowIdx = 1; RowIdx < MaxRowIndex; RowIdx++)
        {
        if (!(Grid.Rows[RowIdx].Cells[Col] is DataGridViewComboBoxCell))
          {
          Grid.Rows[RowIdx].Cells[Col].Value = "";
          Grid.Rows[RowIdx].Cells[Col + 1].Value = "";
          }
        }
      Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Color.LightGray;
      Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Style.ForeColor = Color.LightGray;
      Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Style.ForeColor = Color.LightGray;
      Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Value = "";
      }

    /// <summary>
    /// Only the rate and the drop are shown and editable. Everything else is cleared and locked.
    /// The ReadOnly reset in RefreshGrid undoes these locks on the next pass whenever the type
    /// changes.
    /// </summary>
    private void RefreshPrintGridPoweringUp (byte PrintNr, int Col)
      {
      Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_STARTUP_RATE].Cells[COL_PARAM].Style.ForeColor;
      DisplayPid (PrintNr, Col, Color.LightGray);
      if (FeatureSet.ForASM)
        {
        // Both branches read the same member 25 and differ only in the unit label.
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col + 1].Value = "%/min";
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_STARTUP_RATE].Cells[COL_PARAM].Style.ForeColor;
        }
      else
        {
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col + 1].Value = "V/min";
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_STARTUP_RATE].Cells[COL_PARAM].Style.ForeColor;
        }
      // The percentage is worked out only when the member read from class 129, member 71, is above
      // 1. For example, a drop of 12 with a reading of 240 gives 100×12/240 = 5.0. At 1 or below,
      // the shown value stays at 1.0.
      float fSP_Drop = Dev.FindParamViaCMI (200, ROW_SP_DROP, PrintNr).Value.Float;
      float Vsupply = Dev.FindParamViaCMI (129, 71, 1).Value.Float;
      float Percent = 1;
      if (FeatureSet.ForASM)
        {
        if (Vsupply > 1)
          Percent = (100 * fSP_Drop) / Vsupply;
        // ROW_STARTUP_RATE + 5 is row 6, the Absolute Value 1 row. The drop is displayed there and
        // locked, which is why that row is missing from the clearing list below.
        Grid.Rows[ROW_STARTUP_RATE+5].Cells[Col].Value = Percent.ToString ("F1");
        Grid.Rows[ROW_STARTUP_RATE+5].Cells[Col + 1].Value = "%";
        Grid.Rows[ROW_STARTUP_RATE + 5].Cells[Col].Style.ForeColor = Grid.Rows[ROW_STARTUP_RATE + 5].Cells[COL_PARAM].Style.ForeColor;
        }
      else
        {
        Grid.Rows[ROW_STARTUP_RATE + 5].Cells[Col].Value = fSP_Drop.ToString ("F1");
        Grid.Rows[ROW_STARTUP_RATE + 5].Cells[Col + 1].Value = "V";
        Grid.Rows[ROW_STARTUP_RATE + 5].Cells[Col].Style.ForeColor = Grid.Rows[ROW_STARTUP_RATE + 5].Cells[COL_PARAM].Style.ForeColor;
        }
      Grid.Rows[ROW_STARTUP_RATE+5].Cells[Col].ReadOnly = true;
      // Next Print 1 shows member 29 read-only, so this print's successor is displayed but cannot
      // be edited here.
      Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[Col].Value = Dev.FindParamViaCMI (200, 29, PrintNr).Value.String;
      Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[Col].Tag = (byte)29;
      Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[COL_PARAM].Style.ForeColor;
      Grid.Rows[ROW_EXIT_1_NEXT_PRINT].Cells[Col].ReadOnly = true;
      Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Color.LightGray;
      Grid.Rows[ROW_P].Cells[Col].Value = "";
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
      Grid.Rows[ROW_P].Cells[Col].ReadOnly = true;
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
    /// Start % and End % come from members 20 and 21. The Constant and Offset rows show the same
    /// two members again, greyed and locked, so only the Start %/End % pair can be edited. Min Time
    /// reads member 39 unconditionally.
    /// </summary>
    private void RefreshPrintGridSoftStart (byte PrintNr, int Col)
      {
      try
        {
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col + 1].Value = "%/min";
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Tag = (byte)ROW_TRACE_GAIN;
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_STARTUP_RATE].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_MAX_RATE].Cells[Col].Value = Dev.FindParamViaCMI (200, 35, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_MAX_RATE].Cells[Col + 1].Value = "⁰C/min";
        Grid.Rows[ROW_MAX_RATE].Cells[Col].Tag = (byte)35;
        Grid.Rows[ROW_MAX_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_RATE].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_MAX_DELTA].Cells[Col].Value = Dev.FindParamViaCMI (200, 34, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_MAX_DELTA].Cells[Col + 1].Value = "⁰C";
        Grid.Rows[ROW_MAX_DELTA].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_DELTA].Cells[COL_PARAM].Style.ForeColor;

        DisplayPid (PrintNr, Col, Color.LightGray);
        DisplayExitCondition (1, PrintNr, Col);
        DisplayExitCondition (2, PrintNr, Col);

        // The cross-mapping is deliberate in the code: the Start % row uses member 20
        // (ROW_END_PERCENT) and the End % row uses member 21 (ROW_SP_DROP). WriteSoftStart writes
        // them back with the same mapping.
        Grid.Rows[ROW_START_PERCENT].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_END_PERCENT, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_START_PERCENT].Cells[Col + 1].Value = "%";
        Grid.Rows[ROW_START_PERCENT].Cells[Col].Tag = (byte)ROW_END_PERCENT;
        Grid.Rows[ROW_START_PERCENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_START_PERCENT].Cells[COL_PARAM].Style.ForeColor;

        Grid.Rows[ROW_END_PERCENT].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_SP_DROP, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_END_PERCENT].Cells[Col + 1].Value = "%";
        Grid.Rows[ROW_END_PERCENT].Cells[Col].Tag = (byte)ROW_SP_DROP;
        Grid.Rows[ROW_END_PERCENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_END_PERCENT].Cells[COL_PARAM].Style.ForeColor;

        Grid.Rows[ROW_TI_CONST].Cells[Col].Style.ForeColor = Color.LightGray;
        Grid.Rows[ROW_TI_CONST].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_SP_DROP, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_TI_CONST].Cells[Col + 1].Value = "";
        Grid.Rows[ROW_TI_CONST].Cells[Col].Tag = (byte)ROW_SP_DROP;
        Grid.Rows[ROW_TI_CONST].Cells[Col].ReadOnly = true;
        Grid.Rows[ROW_TI_OFFSET].Cells[Col].Style.ForeColor = Color.LightGray;
        Grid.Rows[ROW_TI_OFFSET].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_END_PERCENT, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_TI_OFFSET].Cells[Col + 1].Value = "";
        Grid.Rows[ROW_TI_OFFSET].Cells[Col].Tag = (byte)ROW_END_PERCENT;
        Grid.Rows[ROW_TI_OFFSET].Cells[Col].ReadOnly = true;

        Grid.Rows[ROW_MIN_TIME].Cells[Col].Value = Dev.FindParamViaCMI (200, 39, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_MIN_TIME].Cells[Col + 1].Value = "Sec";
        Grid.Rows[ROW_MIN_TIME].Cells[Col].Tag = (byte)39;
        Grid.Rows[ROW_MIN_TIME].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MIN_TIME].Cells[COL_PARAM].Style.ForeColor;
        }
      catch (Exception e)
        {
        // MessageBox.Show takes the text first and the caption second, so the fixed string is the
        // body and the exception message becomes the title.
        DialogResult Res = MessageBox.Show ("RefreshPrintGridRamp failed", e.Message, MessageBoxButtons.OK);
        };
      }

    /// <summary>
    /// Shows rate, PID, both exit conditions and the start action in normal colours. The three
    /// OptiRamp-only rows are cleared. Min Time is read from member 39 without a validity check, so
    /// a missing member throws and ends in this method's message box.
    /// </summary>
    private void RefreshPrintGridRamp (byte PrintNr, int Col)
      {
      Color NormalColor = System.Drawing.Color.Black;
      try
        {
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col + 1].Value = "⁰C/min";
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Tag = (byte)ROW_TRACE_GAIN;
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_STARTUP_RATE].Cells[COL_PARAM].Style.ForeColor;
        // Passing the P label's colour (Blue) shows the PID values as editable. Layouts that do
        // not use PID pass LightGray instead.
        DisplayPid (PrintNr, Col, Grid.Rows[ROW_P].Cells[0].Style.ForeColor);
        DisplayExitCondition (1, PrintNr, Col);
        DisplayExitCondition (2, PrintNr, Col);
        DisplayStartAction (PrintNr, Col);
        Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;

        Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value = "";
        Grid.Rows[ROW_REDUCTION_BAND].Cells[Col + 1].Value = "";
        Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value = "";
        Grid.Rows[ROW_MAX_CURRENT].Cells[Col + 1].Value = "";
        Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Value = "";
        Grid.Rows[ROW_TRACE_GAIN].Cells[Col + 1].Value = "";

        Grid.Rows[ROW_MIN_TIME].Cells[Col].Value = Dev.FindParamViaCMI(200, 39, PrintNr).Value.Float.ToString("F1");
        Grid.Rows[ROW_MIN_TIME].Cells[Col + 1].Value = "";
        Grid.Rows[ROW_MIN_TIME].Cells[Col].Tag = (byte)39;
        Grid.Rows[ROW_MIN_TIME].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TRACE_GAIN].Cells[COL_PARAM].Style.ForeColor;
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("RefreshPrintGridRamp failed", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// Matches the Ramp layout, then shows the three OptiRamp rows. Each of those rows reads its
    /// usual member when it is valid and falls back to an older member otherwise.
    /// </summary>
    private void RefreshPrintGridOptiRamp (byte PrintNr, int Col)
      {
      Color NormalColor = System.Drawing.Color.Black;
      try
        {
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col + 1].Value = "⁰C/min";
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Tag = (byte)ROW_TRACE_GAIN;
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_STARTUP_RATE].Cells[COL_PARAM].Style.ForeColor;
        DisplayPid (PrintNr, Col, Grid.Rows[ROW_P].Cells[0].Style.ForeColor);
        DisplayExitCondition (1, PrintNr, Col);
        DisplayExitCondition (2, PrintNr, Col);
        DisplayStartAction (PrintNr, Col);
        Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;

        // When member 39 is not valid, the Min Time row keeps whatever it showed before.
        if (Dev.FindParamViaCMI (200, 39, PrintNr).Valid)
          {
          Grid.Rows[ROW_MIN_TIME].Cells[Col].Value = Dev.FindParamViaCMI (200, 39, PrintNr).Value.Float.ToString ("F1");
          Grid.Rows[ROW_MIN_TIME].Cells[Col + 1].Value = "";
          Grid.Rows[ROW_MIN_TIME].Cells[Col].Tag = (byte)39;
          Grid.Rows[ROW_MIN_TIME].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TRACE_GAIN].Cells[COL_PARAM].Style.ForeColor;
          }
        // The fallback pairs here are Max Current 36 or 21, Reduction Band 37 or 19, and Trace
        // Gain 38 or 34. WriteOptiParams checks the same Valid flags, so a value is written back
        // to the member it was read from.
        if (Dev.FindParamViaCMI (200, 36, PrintNr).Valid)
          {
          Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value = Dev.FindParamViaCMI (200, 36, PrintNr).Value.Float.ToString ("F1");
          Grid.Rows[ROW_MAX_CURRENT].Cells[Col + 1].Value = "Amps";
          Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Tag = (byte)36;
          Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_CURRENT].Cells[COL_PARAM].Style.ForeColor;
          }
        else
          {
          Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_SP_DROP, PrintNr).Value.Float.ToString("F1");
          Grid.Rows[ROW_MAX_CURRENT].Cells[Col + 1].Value = "Amps";
          Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Tag = (byte)ROW_SP_DROP;
          Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_CURRENT].Cells[COL_PARAM].Style.ForeColor;
          };

        if (Dev.FindParamViaCMI (200, 37, PrintNr).Valid)
          {
          Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value = Dev.FindParamViaCMI (200, 37, PrintNr).Value.Float.ToString ("F1");
          Grid.Rows[ROW_REDUCTION_BAND].Cells[Col + 1].Value = "Amps";
          Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Tag = (byte)37;
          Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Style.ForeColor = Grid.Rows[ROW_REDUCTION_BAND].Cells[COL_PARAM].Style.ForeColor;
          }
        else
          {
          Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_START_PERCENT, PrintNr).Value.Float.ToString("F1");
          Grid.Rows[ROW_REDUCTION_BAND].Cells[Col + 1].Value = "Amps";
          Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Tag = (byte)ROW_START_PERCENT;
          Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Style.ForeColor = Grid.Rows[ROW_REDUCTION_BAND].Cells[COL_PARAM].Style.ForeColor;
          };

        if (Dev.FindParamViaCMI (200, 38, PrintNr).Valid)
          {
          Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Value = Dev.FindParamViaCMI (200, 38, PrintNr).Value.Float.ToString ("F1");
          Grid.Rows[ROW_TRACE_GAIN].Cells[Col + 1].Value = "";
          Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Tag = (byte)38;
          Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TRACE_GAIN].Cells[COL_PARAM].Style.ForeColor;
          }
        else
          {
          Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Value = Dev.FindParamViaCMI(200, 34, PrintNr).Value.Float.ToString("F1");
          Grid.Rows[ROW_TRACE_GAIN].Cells[Col + 1].Value = "";
          Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Tag = (byte)34;
          Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TRACE_GAIN].Cells[COL_PARAM].Style.ForeColor;
          };
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("RefreshPrintGridOptiRamp failed", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// The rate is shown greyed and without a unit. WritePid does not write it, so editing it has
    /// no effect for this type.
    /// </summary>
    private void RefreshPrintGridPid (byte PrintNr, int Col)
      {
      try
        {
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Tag = (byte)ROW_TRACE_GAIN;
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Style.ForeColor = Color.LightGray;
        DisplayPid (PrintNr, Col, Grid.Rows[ROW_P].Cells[0].Style.ForeColor);
        DisplayExitCondition (1, PrintNr, Col);
        DisplayExitCondition (2, PrintNr, Col);
        DisplayStartAction (PrintNr, Col);
        Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;

        Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value = "";
        Grid.Rows[ROW_REDUCTION_BAND].Cells[Col + 1].Value = "";
        Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value = "";
        Grid.Rows[ROW_MAX_CURRENT].Cells[Col + 1].Value = "";
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("RefreshPrintGridPid failed", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// Manual greys the PID values but still shows them. The start action and both exit conditions
    /// stay in place. Drop below uses the identical body.
    /// </summary>
    private void RefreshPrintGridManual (byte PrintNr, int Col)
      {
      Color NormalColor = Color.Black;
      DisplayPid (PrintNr, Col, Color.LightGray);
      DisplayStartAction (PrintNr, Col);
      DisplayExitCondition (1, PrintNr, Col);
      DisplayExitCondition (2, PrintNr, Col);
      }

    private void RefreshPrintGridDrop (byte PrintNr, int Col)
      {
      Color NormalColor = Color.Black;
      DisplayPid (PrintNr, Col, Color.LightGray);
      DisplayStartAction (PrintNr, Col);
      DisplayExitCondition (1, PrintNr, Col);
      DisplayExitCondition (2, PrintNr, Col);
      }
    /// <summary>
    /// This method and Recovery have no try block of their own. A failing read propagates to the
    /// caller's catch, which is RefreshGrid's silent catch or SaveToDevice's message box.
    /// </summary>
    private void RefreshPrintGridShutdown (byte PrintNr, int Col)
      {
      Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Value = Dev.FindParamViaCMI(200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString("F1");
      Grid.Rows[ROW_STARTUP_RATE].Cells[Col + 1].Value = "⁰C/min";
      Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Tag = (byte)ROW_TRACE_GAIN;
      Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_STARTUP_RATE].Cells[COL_PARAM].Style.ForeColor;
      DisplayPid (PrintNr, Col, Grid.Rows[ROW_P].Cells[0].Style.ForeColor);
      DisplayExitCondition (1, PrintNr, Col);
      DisplayExitCondition (2, PrintNr, Col);
      DisplayStartAction (PrintNr, Col);
      Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
      Grid.Rows[ROW_EXIT_1_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
      Grid.Rows[ROW_EXIT_2_CONDITION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;

      Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value = "";
      Grid.Rows[ROW_REDUCTION_BAND].Cells[Col + 1].Value = "";
      Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value = "";
      Grid.Rows[ROW_MAX_CURRENT].Cells[Col + 1].Value = "";
      }

    private void RefreshPrintGridRecovery (byte PrintNr, int Col)
      {
      Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_TRACE_GAIN, PrintNr).Value.Float.ToString ("F1");
      Grid.Rows[ROW_STARTUP_RATE].Cells[Col + 1].Value = "⁰C/min";
      Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Tag = (byte)ROW_TRACE_GAIN;
      Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_STARTUP_RATE].Cells[COL_PARAM].Style.ForeColor;
      DisplayPid (PrintNr, Col, Grid.Rows[ROW_P].Cells[0].Style.ForeColor);
      DisplayExitCondition (1, PrintNr, Col);
      DisplayExitCondition (2, PrintNr, Col);
      DisplayStartAction (PrintNr, Col);
      // For this type the SP Drop row shows member 21 as a percentage. WriteRecovery writes it
      // back to the same member.
      Grid.Rows[ROW_SP_DROP].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_SP_DROP, PrintNr).Value.Float.ToString ("F1");
      Grid.Rows[ROW_SP_DROP].Cells[Col + 1].Value = "%";
      Grid.Rows[ROW_SP_DROP].Cells[Col].Tag = (byte)ROW_SP_DROP;
      Grid.Rows[ROW_SP_DROP].Cells[Col].Style.ForeColor = Grid.Rows[ROW_SP_DROP].Cells[COL_PARAM].Style.ForeColor;
      if (Dev.FindParamViaCMI (200, 39, PrintNr).Valid)
        {
        Grid.Rows[ROW_MIN_TIME].Cells[Col].Value = Dev.FindParamViaCMI (200, 39, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[ROW_MIN_TIME].Cells[Col + 1].Value = "sec";
        Grid.Rows[ROW_MIN_TIME].Cells[Col].Tag = (byte)39;
        Grid.Rows[ROW_MIN_TIME].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MIN_TIME].Cells[COL_PARAM].Style.ForeColor;
        }
      // The Constant row shows member 21 as well, greyed and locked. The SP Drop row is therefore
      // the only place to edit that member here.
      Grid.Rows[ROW_TI_CONST].Cells[Col].Style.ForeColor = Color.LightGray;
      Grid.Rows[ROW_TI_CONST].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_SP_DROP, PrintNr).Value.Float.ToString ("F1");
      Grid.Rows[ROW_TI_CONST].Cells[Col + 1].Value = "";
      Grid.Rows[ROW_TI_CONST].Cells[Col].Tag = (byte)ROW_SP_DROP;
      Grid.Rows[ROW_TI_CONST].Cells[Col].ReadOnly = true;
      Grid.Rows[ROW_MAX_RATE].Cells[Col].Value = "";
      Grid.Rows[ROW_MAX_DELTA].Cells[Col].Value = "";
      Grid.Rows[ROW_START_PERCENT].Cells[Col].Value = "";
      Grid.Rows[ROW_END_PERCENT].Cells[Col].Value = "";
      Grid.Rows[ROW_TI_OFFSET].Cells[Col].Value = "";
      Grid.Rows[ROW_MAX_RATE].Cells[Col].ReadOnly = true;
      Grid.Rows[ROW_MAX_DELTA].Cells[Col].ReadOnly = true;
      Grid.Rows[ROW_START_PERCENT].Cells[Col].ReadOnly = true;
      Grid.Rows[ROW_END_PERCENT].Cells[Col].ReadOnly = true;
      Grid.Rows[ROW_TI_OFFSET].Cells[Col].ReadOnly = true;
      Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value = "";
      Grid.Rows[ROW_REDUCTION_BAND].Cells[Col + 1].Value = "";
      Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value = "";
      Grid.Rows[ROW_MAX_CURRENT].Cells[Col + 1].Value = "";
      }

    /// <summary>
    /// Propband, Integral and Derivative come from members 22, 23 and 24. Propband is formatted
    /// with one decimal and the other two with two. ParamColor only changes how the values look;
    /// nothing here makes the cells read-only.
    /// </summary>
    private void DisplayPid (byte PrintNr, int Col, Color ParamColor)
      {
      Grid.Rows[ROW_P].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_MIN_TIME, PrintNr).Value.Float.ToString ("F1");
      Grid.Rows[ROW_P].Cells[Col + 1].Value = "⁰C";
      Grid.Rows[ROW_P].Cells[Col].Tag = (byte)ROW_MIN_TIME;
      Grid.Rows[ROW_P].Cells[Col].Style.ForeColor = ParamColor;

      Grid.Rows[ROW_I].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_MAX_CURRENT, PrintNr).Value.Float.ToString ("F2");
      Grid.Rows[ROW_I].Cells[Col + 1].Value = "Sec";
      Grid.Rows[ROW_I].Cells[Col].Tag = (byte)ROW_MAX_CURRENT;
      Grid.Rows[ROW_I].Cells[Col].Style.ForeColor = ParamColor;

      Grid.Rows[ROW_D].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_REDUCTION_BAND, PrintNr).Value.Float.ToString ("F2");
      Grid.Rows[ROW_D].Cells[Col + 1].Value = "Sec";
      Grid.Rows[ROW_D].Cells[Col].Tag = (byte)ROW_REDUCTION_BAND;
      Grid.Rows[ROW_D].Cells[Col].Style.ForeColor = ParamColor;
      }

    /// <summary>
    /// Rows and members default to exit condition 1 (members 26-29). Any CondNr other than 2 keeps
    /// that set, and 2 switches to rows 9-12 and members 30-33.
    /// </summary>
    private void DisplayExitCondition (int CondNr, byte PrintNr, int Col)
      {
      int RowA = ROW_EXIT_1_CONDITION;      
      int RowB = ROW_EXIT_1_ABS_VALUE;      
      int RowC = ROW_EXIT_1_REL_VALUE;      
      int RowD = ROW_EXIT_1_NEXT_PRINT;      
      byte Mem1 = 26;
      byte Mem2 = 27;
      byte Mem3 = 28;
      byte Mem4 = 29;
      try
        {
        if (CondNr == 2)
          {
          RowA = ROW_EXIT_2_CONDITION;      
          RowB = ROW_EXIT_2_ABS_VALUE;      
          RowC = ROW_EXIT_2_REL_VALUE;      
          RowD = ROW_EXIT_2_NEXT_PRINT;
          Mem1 = 30;
          Mem2 = 31;
          Mem3 = 32;
          Mem4 = 33;
          }
        // The condition is stored as a code, and its text decides the greying below. The strings
        // compared here must match ExitConditionAsString exactly, including "RampEnd" next to
        // "Ramp End+".
        byte ExitCondition = Dev.FindParamViaCMI (200, Mem1, PrintNr).Value.Byte;
        string Condition = ExitConditionAsString (ExitCondition);
        Grid.Rows[RowA].Cells[Col].Value = Condition;
        Grid.Rows[RowA].Cells[Col].Tag = Mem1;

        Grid.Rows[RowB].Cells[Col].Value = Dev.FindParamViaCMI(200, Mem2, PrintNr).Value.Float.ToString("F1");
        Grid.Rows[RowB].Cells[Col + 1].Value = "⁰C";
        Grid.Rows[RowB].Cells[Col].Tag = (byte)Mem2;
        // The absolute value is greyed for conditions that do not use it. It stays in normal
        // colour for Above PV, Below PV, Trigger, Time, All Above, All Below, All At SP and any
        // unknown code.
        if (Condition == "None" || Condition == "RampEnd" || Condition == "Ramp End+" ||
            Condition == "Far From SP" || Condition == "Close To SP" || Condition == "Close To SP+" ||
            Condition == "SP Up" || Condition == "SP Down" || Condition == "Ramp Up" ||
            Condition == "Ramp Down")
          {
          Grid.Rows[RowB].Cells[Col].Style.ForeColor = Color.LightGray;
          Grid.Rows[RowB].Cells[Col + 1].Style.ForeColor = Color.LightGray;
          }
        else
          {
          Grid.Rows[RowB].Cells[Col].Style.ForeColor = Grid.Rows[RowB].Cells[COL_PARAM].Style.ForeColor;
          Grid.Rows[RowB].Cells[Col + 1].Style.ForeColor = Grid.Rows[RowB].Cells[COL_PARAM].Style.ForeColor;
          }

        Grid.Rows[RowC].Cells[Col].Value = Dev.FindParamViaCMI (200, Mem3, PrintNr).Value.Float.ToString ("F1");
        Grid.Rows[RowC].Cells[Col + 1].Value = "Δ⁰C";
        Grid.Rows[RowC].Cells[Col].Tag = (byte)Mem3;
        // The relative value is greyed for None, RampEnd and the four above/below conditions.
        // Every other condition shows it in normal colour.
        if (Condition == "None" || Condition == "RampEnd" ||
          Condition == "Above PV" || Condition == "Below PV" ||
          Condition == "All Above" || Condition == "All Below")
          {
          Grid.Rows[RowC].Cells[Col].Style.ForeColor = Color.LightGray;
          Grid.Rows[RowC].Cells[Col + 1].Style.ForeColor = Color.LightGray;
          }
        else
          {
          Grid.Rows[RowC].Cells[Col].Style.ForeColor = Grid.Rows[RowB].Cells[COL_PARAM].Style.ForeColor;
          Grid.Rows[RowC].Cells[Col + 1].Style.ForeColor = Grid.Rows[RowB].Cells[COL_PARAM].Style.ForeColor;
          }

        Grid.Rows[RowD].Cells[Col].Value = Dev.FindParamViaCMI (200, Mem4, PrintNr).Value.String;
        Grid.Rows[RowD].Cells[Col].Tag = (byte)Mem4;
        // The next-print cell is greyed only when there is no exit condition at all.
        if (Condition == "None")
          {
          Grid.Rows[RowD].Cells[Col].Style.ForeColor = Color.LightGray;
          }
        else
          {
          Grid.Rows[RowD].Cells[Col].Style.ForeColor = Grid.Rows[RowB].Cells[COL_PARAM].Style.ForeColor;
          }
        }
      catch (Exception e2)
        {
        DialogResult Res = MessageBox.Show ("DisplayStartAction failed", e2.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// The action code comes from member 18 and is shown through StartActionAsString. Scale,
    /// Constant and Offset come from members 19, 21 and 20, and all three are greyed when the
    /// action is "None".
    /// </summary>
    private void DisplayStartAction (byte PrintNr, int Col)
      {
      try
        {
        byte StartAction = Dev.FindParamViaCMI (200, ROW_TI_OFFSET, PrintNr).Value.Byte;
        string Action = StartActionAsString (StartAction);
        Grid.Rows[ROW_TI_ACTION].Cells[Col].Value = Action;
        Grid.Rows[ROW_TI_ACTION].Cells[Col+1].Value = "";
        Grid.Rows[ROW_TI_ACTION].Cells[Col].Tag = (byte) ROW_TI_OFFSET;
        Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;

        // Scale and Constant use three decimals and Offset uses two, so small factors survive the
        // text round trip when they are written back.
        Grid.Rows[ROW_TI_SCALE].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_START_PERCENT, PrintNr).Value.Float.ToString ("F3");
        Grid.Rows[ROW_TI_SCALE].Cells[Col + 1].Value = "";
        Grid.Rows[ROW_TI_SCALE].Cells[Col].Tag = (byte)ROW_START_PERCENT;
        if (Action == "None")
          Grid.Rows[ROW_TI_SCALE].Cells[Col].Style.ForeColor = Color.LightGray;
        else
          Grid.Rows[ROW_TI_SCALE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_SCALE].Cells[COL_PARAM].Style.ForeColor;

        Grid.Rows[ROW_TI_CONST].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_SP_DROP, PrintNr).Value.Float.ToString ("F3");
        Grid.Rows[ROW_TI_CONST].Cells[Col + 1].Value = "";
        Grid.Rows[ROW_TI_CONST].Cells[Col].Tag = (byte)ROW_SP_DROP;
        if (Action == "None")
          Grid.Rows[ROW_TI_CONST].Cells[Col].Style.ForeColor = Color.LightGray;
        else
          Grid.Rows[ROW_TI_CONST].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_CONST].Cells[COL_PARAM].Style.ForeColor;

        Grid.Rows[ROW_TI_OFFSET].Cells[Col].Value = Dev.FindParamViaCMI (200, ROW_END_PERCENT, PrintNr).Value.Float.ToString ("F2");
        Grid.Rows[ROW_TI_OFFSET].Cells[Col + 1].Value = "%";
        Grid.Rows[ROW_TI_OFFSET].Cells[Col].Tag = (byte)ROW_END_PERCENT;
        if (Action == "None")
          Grid.Rows[ROW_TI_OFFSET].Cells[Col].Style.ForeColor = Color.LightGray;
        else
          Grid.Rows[ROW_TI_OFFSET].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_OFFSET].Cells[COL_PARAM].Style.ForeColor;
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("DisplayStartAction failed", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// For each print with a type chosen, the type is written first, then the fields its type uses,
    /// and the column is redrawn from the device members. The members were already loaded with the
    /// new text values by WritePrintValue, so the redraw shows what was queued.
    /// </summary>
    public void SaveToDevice ()
      {
      String PrintType;
      int Col;
      byte PrintNr;
      if (Grid.Rows.Count < 1)
        return;

      // Moving the current cell to the top-left commits any edit still open in a cell, so its
      // value is included in the save.
      Grid.CurrentCell = Grid[0, 0]; // Write any unmatched boxes

      for (int PrintIdx = 1; PrintIdx <= NumberOfPrints; ++PrintIdx)
        {
        try
          {
          Col = ((PrintIdx * 2) - 1);
          DataGridViewCell TypeCell = Grid.Rows[ROW_PRINT_TYPE].Cells[Col];
          // A print whose type cell is empty is skipped entirely, and nothing is queued for it.
          if (TypeCell.Value != null)
            {
            PrintType = TypeCell.Value.ToString ();

            PrintNr = GetPrintInstance (Col);
            WritePrintType (PrintType, PrintNr);
            // Only the type cell's colour is reset here. Every other red cell is reset by the
            // write helper that handles its row.
            TypeCell.Style.ForeColor = Grid.Rows[0].Cells[0].Style.ForeColor;
            // "Remote%" and "Ro Probe" have no case, so for them only the type is written.
            // "HotStart" shares the Recovery path.
            switch (PrintType)
              {
              case "Off":
                RefreshPrintGridOff (PrintNr, Col);
                break;
              case "Ramp":
              case "VarRamp":
              case "Rate":
                WriteRamp (Col);
                RefreshPrintGridRamp (PrintNr, Col);
                break;
              case "OptiRamp":
              case "VarOptiRamp":
                WriteOptiRamp (Col);
                RefreshPrintGridOptiRamp (PrintNr, Col);
                break;
              case "PID":
                WritePid (Col);
                RefreshPrintGridPid (PrintNr, Col);
                break;
              case "PowerUp":
                WritePowerUp (Col);
                RefreshPrintGridPoweringUp (PrintNr, Col);
                break;
              case "SoftStart":
                WriteSoftStart (Col);
                RefreshPrintGridSoftStart (PrintNr, Col);
                break;
              case "Recovery":
              case "HotStart":
                WriteRecovery (Col);
                RefreshPrintGridRecovery (PrintNr, Col);
                break;
              case "Shutdown":
                WriteShutdown (Col);
                RefreshPrintGridShutdown (PrintNr, Col);
                break;
              case "Manual":
                WriteManual (Col);
                RefreshPrintGridManual (PrintNr, Col);
                break;
              case "Drop":
                WriteDrop (Col);
                RefreshPrintGridDrop (PrintNr, Col);
                break;
              }
            }
          }
        catch (Exception e)
          {
          DialogResult Res = MessageBox.Show ("SaveToDevice failed", e.Message, MessageBoxButtons.OK);
          }
        // The flush sits outside the try, so writes queued before an exception in this print are
        // still sent.
        FlushWriteBuffer ();
        }
      // Armed at 3, the grid refreshes on the third RefreshGrid call after the save.
      PollAllPrintsFlag = true;
      RefreshGridCounter = 3;
      }

    /// <summary>
    /// This is the inverse of PrintTypeAsString. "OptiRamp" becomes "12", which
    /// PrintTypeAsString(12) turns back into "OptiRamp". A name with no case is written as "99",
    /// and the result always goes to member 17.
    /// </summary>
    private void WritePrintType (string PrintType, byte PrintNr)
      {
      string EmergencyStr = "99";
      switch (PrintType)
        {
        case "Off":
          EmergencyStr = "0";
          break;
        case "SoftStart":
          EmergencyStr = "1";
          break;
        case "Rate":
          EmergencyStr = "2";
          break;
        case "PID":
          EmergencyStr = "3";
          break;
        case "Manual":
          EmergencyStr = "4";
          break;
        case "Remote%":
          EmergencyStr = "5";
          break;
        case "PowerUp":
          EmergencyStr = "6";
          break;
        case "Ramp":
          EmergencyStr = "7";
          break;
        case "VarRamp":
          EmergencyStr = "8";
          break;
        case "Shutdown":
          EmergencyStr = "9";
          break;
        case "Recovery":
          EmergencyStr = "10";
          break;
        case "Ro Probe":
          EmergencyStr = "11";
          break;
        case "OptiRamp":
          EmergencyStr = "12";
          break;
        case "VarOptiRamp":
          EmergencyStr = "13";
          break;
        case "Drop":
          EmergencyStr = "14";
          break;
        }
      WritePrintValue (ROW_TI_CONST, PrintNr, EmergencyStr);
      }

    /// <summary>
    /// This is the inverse of ExitConditionAsString. "Close To SP+" becomes "13". Unknown text is
    /// written as "99" to the member passed in, which is 26 or 30.
    /// </summary>
    private void WriteExitCondition (byte ConditionMember, string Condition, byte PrintNr)
      {
      string EmergencyStr = "99";
      switch (Condition)
        {
        case "None":
          EmergencyStr = "0";
          break;
        case "Above PV":
          EmergencyStr = "1";
          break;
        case "Below PV":
          EmergencyStr = "2";
          break;
        case "Close To SP":
          EmergencyStr = "3";
          break;
        case "Far From SP":
          EmergencyStr = "4";
          break;
        case "SP Up":
          EmergencyStr = "5";
          break;
        case "SP Down":
          EmergencyStr = "6";
          break;
        case "Trigger":
          EmergencyStr = "7";
          break;
        case "Time":
          EmergencyStr = "8";
          break;
        case "RampEnd":
          EmergencyStr = "9";
          break;
        case "All Above":
          EmergencyStr = "10";
          break;
        case "All Below":
          EmergencyStr = "11";
          break;
        case "All At SP":
          EmergencyStr = "12";
          break;
        case "Close To SP+":
          EmergencyStr = "13";
          break;
        case "Ramp End+":
          EmergencyStr = "14";
          break;
        case "Ramp Up":
          EmergencyStr = "15";
          break;
        case "Ramp Down":
          EmergencyStr = "16";
          break;
        }
      WritePrintValue (ConditionMember, PrintNr, EmergencyStr);
      }

    /// <summary>
    /// Unlike the other two maps, unknown text such as "??? 7" makes the method return without
    /// writing anything to member 18.
    /// </summary>
    private void WriteStartEntryType (string Method, byte PrintNr)
      {
      string EmergencyStr = "99";
      switch (Method)
        {
        case "None":
          EmergencyStr = "0";
          break;
        case "Set":
          EmergencyStr = "1";
          break;
        case "Shift":
          EmergencyStr = "2";
          break;
        case "Scale":
          EmergencyStr = "3";
          break;
        default:
          return;
        }
      WritePrintValue (ROW_TI_OFFSET, PrintNr, EmergencyStr);
      }

    /// <summary>
    /// Only the Propband cell is checked for null. A null Integral or Derivative throws after
    /// earlier values may already be queued, and it ends in this method's message box.
    /// </summary>
    private void WritePidParams (int Col)
      {
      try
        {
        byte PrintNr = GetPrintInstance (Col);
        if (Grid.Rows[ROW_P].Cells[Col].Value == null)
          return;
        WritePrintValue(ROW_MIN_TIME, PrintNr, Grid.Rows[ROW_P].Cells[Col].Value.ToString());
        WritePrintValue(ROW_MAX_CURRENT, PrintNr, Grid.Rows[ROW_I].Cells[Col].Value.ToString());
        WritePrintValue(ROW_REDUCTION_BAND, PrintNr, Grid.Rows[ROW_D].Cells[Col].Value.ToString());
        Grid.Rows[ROW_P].Cells[Col].Style.ForeColor = Grid.Rows[ROW_P].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_I].Cells[Col].Style.ForeColor = Grid.Rows[ROW_I].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_D].Cells[Col].Style.ForeColor = Grid.Rows[ROW_D].Cells[COL_PARAM].Style.ForeColor;

        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("WritePidParams failed", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// Writes both exit conditions to members 26-33. Only the first condition cell is checked for
    /// null, so print 1's plain text cells or empty cells in the other rows throw into the catch.
    /// </summary>
    private void WriteTransitions (int Col)
      {
      try
        {
        byte PrintNr = GetPrintInstance (Col);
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
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("WriteTransition failed", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// Row 1's value goes to member 25, the same member every layout reads into that row.
    /// </summary>
    private void WriteRateParam (int Col)
      {
      try
        {
        byte PrintNr = GetPrintInstance (Col);
        if (Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Value == null)
          return;
        WritePrintValue (ROW_TRACE_GAIN, PrintNr, Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Value.ToString ());
        Grid.Rows[ROW_STARTUP_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_STARTUP_RATE].Cells[COL_PARAM].Style.ForeColor;
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("WriteRteParam failed", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// Nothing is written unless both the action and the Constant cell hold values. The Scale and
    /// Offset cells are not checked.
    /// </summary>
    private void WriteStartAction (int Col)
      {
      try
        {
        byte PrintNr = GetPrintInstance (Col);
        if (Grid.Rows[ROW_TI_ACTION].Cells[Col].Value == null)
          return;
        if (Grid.Rows[ROW_TI_CONST].Cells[Col].Value == null)
          return;
        WriteStartEntryType (Grid.Rows[ROW_TI_ACTION].Cells[Col].Value.ToString (), PrintNr);
        WritePrintValue (ROW_START_PERCENT, PrintNr, Grid.Rows[ROW_TI_SCALE].Cells[Col].Value.ToString ());
        WritePrintValue (ROW_SP_DROP, PrintNr, Grid.Rows[ROW_TI_CONST].Cells[Col].Value.ToString ());
        WritePrintValue (ROW_END_PERCENT, PrintNr, Grid.Rows[ROW_TI_OFFSET].Cells[Col].Value.ToString ());
        Grid.Rows[ROW_TI_ACTION].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_ACTION].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_TI_SCALE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_CONST].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_TI_CONST].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_CONST].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_TI_OFFSET].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TI_OFFSET].Cells[COL_PARAM].Style.ForeColor;
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("StartAction not saved", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// Nothing is written when the device lacks the OptiRamp member or any of the three cells is
    /// empty. Those early returns leave the method entirely.
    /// </summary>
    private void WriteOptiParams (int Col)
      {
      byte PrintNr = GetPrintInstance (Col);
      try
        {
        if (!HasOptiRamp)
          return;
        if (Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value == null)
          return;
        if (Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value == null)
          return;
        if (Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Value == null)
          return;
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("OptiParams 0 not saved", e.Message, MessageBoxButtons.OK);
        }

      // Each member gets its own try, so a failure on one still lets the others be queued. Each
      // target follows the same Valid check that RefreshPrintGridOptiRamp used when reading.
      try
        {
        if (Dev.FindParamViaCMI (200, 36, PrintNr).Valid)
          WritePrintValue (36, PrintNr, Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value.ToString ());
        else
          WritePrintValue (ROW_SP_DROP, PrintNr, Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Value.ToString ());
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("OptiParams 1 not saved", e.Message, MessageBoxButtons.OK);
        }

      try
        {
        if (Dev.FindParamViaCMI (200, 37, PrintNr).Valid)
          WritePrintValue (37, PrintNr, Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value.ToString ());
        else
          WritePrintValue (ROW_START_PERCENT, PrintNr, Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Value.ToString ());
        }
      catch (Exception e2)
        {
        DialogResult Res = MessageBox.Show ("OptiParams 2 not saved", e2.Message, MessageBoxButtons.OK);
        }

      try
        {
        if (Dev.FindParamViaCMI (200, 38, PrintNr).Valid)
          WritePrintValue (38, PrintNr, Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Value.ToString ());
        else
          WritePrintValue (34, PrintNr, Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Value.ToString ());
        }
      catch (Exception e3)
        {
        DialogResult Res = MessageBox.Show ("OptiParams 3 not saved", e3.Message, MessageBoxButtons.OK);
        }
      try
        {
        Grid.Rows[ROW_MAX_CURRENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_CURRENT].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_REDUCTION_BAND].Cells[Col].Style.ForeColor = Grid.Rows[ROW_REDUCTION_BAND].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_TRACE_GAIN].Cells[Col].Style.ForeColor = Grid.Rows[ROW_TRACE_GAIN].Cells[COL_PARAM].Style.ForeColor;
        }
      catch (Exception e4)
        {
        DialogResult Res = MessageBox.Show ("OptiParams 4 Color not saved", e4.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// PowerUp saves only the rate. The drop and next-print cells it shows are locked and not
    /// written.
    /// </summary>
    private void WritePowerUp (int Col)
      {
      WriteRateParam(Col);
      }

    /// <summary>
    /// Each row goes back to the member its SoftStart layout read it from. Min Time goes to member
    /// 39 when that member is valid and otherwise to member 24.
    /// </summary>
    private void WriteSoftStart (int Col)
      {
      try
        {
        byte PrintNr = GetPrintInstance (Col);
        WriteRateParam (Col);
        WriteTransitions (Col);
        WritePrintValue (ROW_END_PERCENT, PrintNr, Grid.Rows[ROW_START_PERCENT].Cells[Col].Value.ToString ());
        WritePrintValue (ROW_SP_DROP, PrintNr, Grid.Rows[ROW_END_PERCENT].Cells[Col].Value.ToString ());
        WritePrintValue (34, PrintNr, Grid.Rows[ROW_MAX_DELTA].Cells[Col].Value.ToString ());
        WritePrintValue (35, PrintNr, Grid.Rows[ROW_MAX_RATE].Cells[Col].Value.ToString ());
        if (Dev.FindParamViaCMI (200, 39, PrintNr).Valid)
          WritePrintValue(39, PrintNr, Grid.Rows[ROW_MIN_TIME].Cells[Col].Value.ToString());
        else
          WritePrintValue(ROW_REDUCTION_BAND, PrintNr, Grid.Rows[ROW_MIN_TIME].Cells[Col].Value.ToString());
        Grid.Rows[ROW_START_PERCENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_START_PERCENT].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_END_PERCENT].Cells[Col].Style.ForeColor = Grid.Rows[ROW_END_PERCENT].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_MAX_DELTA].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_DELTA].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_MAX_RATE].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MAX_RATE].Cells[COL_PARAM].Style.ForeColor;
        Grid.Rows[ROW_MIN_TIME].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MIN_TIME].Cells[COL_PARAM].Style.ForeColor;
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("SoftStart not saved", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// The rate, PID, transitions and start action are each written by a helper with its own catch,
    /// so one failing step does not stop the next.
    /// </summary>
    private void WriteRamp (int Col)
      {
      try
        {
        WriteRateParam (Col);
        WritePidParams (Col);
        WriteTransitions (Col);
        WriteStartAction (Col);
        
        byte PrintNr = GetPrintInstance(Col);
        // Min Time is written only when member 39 exists, but its colour is reset either way,
        // which clears a red mark even when nothing was sent.
        if (Dev.FindParamViaCMI(200, 39, PrintNr).Valid)
          {
          WritePrintValue(39, PrintNr, Grid.Rows[ROW_MIN_TIME].Cells[Col].Value.ToString());
          }
        Grid.Rows[ROW_MIN_TIME].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MIN_TIME].Cells[COL_PARAM].Style.ForeColor;
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("Ramp not saved", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// The same steps as Ramp, plus the three OptiRamp values. Those are skipped when HasOptiRamp
    /// is false.
    /// </summary>
    private void WriteOptiRamp (int Col)
      {
      try
        {
        WriteRateParam (Col);
        WritePidParams (Col);
        WriteTransitions (Col);
        WriteStartAction (Col);
        WriteOptiParams (Col);
        byte PrintNr = GetPrintInstance(Col);

        if (Dev.FindParamViaCMI(200, 39, PrintNr).Valid)
          {
          WritePrintValue(39, PrintNr, Grid.Rows[ROW_MIN_TIME].Cells[Col].Value.ToString());
          }
        Grid.Rows[ROW_MIN_TIME].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MIN_TIME].Cells[COL_PARAM].Style.ForeColor;
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("OptiRamp not saved", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// The rate row is not written, which matches the greyed rate in the PID layout.
    /// </summary>
    private void WritePid (int Col)
      {
      try
        {
        WritePidParams (Col);
        WriteTransitions (Col);
        WriteStartAction (Col);
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("WritePid failed", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// The SP Drop row goes to member 21. Min Time is written only when member 39 exists.
    /// </summary>
    private void WriteRecovery (int Col)
      {
      byte PrintNr = GetPrintInstance (Col);
      try
        {
        WriteRateParam (Col);
        WritePidParams (Col);
        WriteTransitions (Col);
        WritePrintValue(ROW_SP_DROP, PrintNr, Grid.Rows[ROW_SP_DROP].Cells[Col].Value.ToString());
        Grid.Rows[ROW_SP_DROP].Cells[Col].Style.ForeColor = Grid.Rows[ROW_SP_DROP].Cells[COL_PARAM].Style.ForeColor;
        if (Dev.FindParamViaCMI(200, 39, PrintNr).Valid)
          WritePrintValue(39, PrintNr, Grid.Rows[ROW_MIN_TIME].Cells[Col].Value.ToString());
        Grid.Rows[ROW_MIN_TIME].Cells[Col].Style.ForeColor = Grid.Rows[ROW_MIN_TIME].Cells[COL_PARAM].Style.ForeColor;
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("WriteRecovery failed", e.Message, MessageBoxButtons.OK);
        }
      }

    /// <summary>
    /// This method and the two after it have no try block. Their helpers catch their own errors,
    /// and anything else reaches SaveToDevice's catch.
    /// </summary>
    private void WriteShutdown (int Col)
      {
      WriteRateParam (Col);
      WritePidParams (Col);
      WriteTransitions (Col);
      }

    /// <summary>
    /// Manual saves only its exit conditions. The start action it displays is not written.
    /// </summary>
    private void WriteManual (int Col)
      {
      WriteTransitions (Col);
      }

    private void WriteDrop (int Col)
      {
      WriteTransitions (Col);
      }

    /// <summary>
    /// Inverse of the column formula in RefreshGrid. Column 5 with PrintOffset 0 gives 5/2+1 = 3,
    /// and unit column 6 would give 4, so only value columns should be passed.
    /// </summary>
    private byte GetPrintInstance (int Col)
      {
      byte rtrn = (byte)((Col / 2) + 1 + PrintOffset);
      return rtrn;
      }

    // returns a bool, to know if the write was immediate
    private bool WritePrintValueSingle  (byte MemberId, byte PrintNr, String StringValue)
      {
      // A comma decimal separator becomes a point, so "12,5" is loaded as "12.5". The value goes
      // out immediately through WriteSingle. WriteComplete then re-arms the refresh, and false
      // means the member was not found.
      StringValue = StringValue.Replace (',', '.');
      MemberDataClass Member = Dev.FindParamViaCMI (200, MemberId, PrintNr);
      if (Member == null)
        return false;

      Member.LoadViaTextValue (StringValue);
      Dev.WriteSingle (Member, new Callback (WriteComplete));
      return true;
      }
       
    /// <summary>
    /// Loads the text into the local member, then copies that member's value into a queued
    /// transaction. Nothing is sent until FlushWriteBuffer runs.
    /// </summary>
    private bool WritePrintValue (byte MemberId, byte PrintNr, String StringValue)
      {
      try
        {
        // Accepts a comma decimal separator, so "0,25" is loaded as "0.25".
        StringValue = StringValue.Replace (",", ".");
        WatbusAttributes ThisTransaction;
        MemberDataClass Member = Dev.FindParamViaCMI (200, MemberId, PrintNr);
        if (Member == null)
          return false;

        Member.LoadViaTextValue (StringValue);

        // The value is given to the transaction both as an integer and as a float, and the
        // Representation chosen below decides how it is sent.
        ThisTransaction = new WatbusAttributes();
        ThisTransaction.ClassId = 200;
        ThisTransaction.MemberId = MemberId;
        ThisTransaction.Instance = PrintNr;
        ThisTransaction.ValueAsLong = Member.Value.UInt32;
        ThisTransaction.ValueAsFloat = Member.Value.Float;
        // Only REAL/FLOAT, USINT/BYTE and WORD set a representation. Any other data type leaves
        // the transaction's default.
        switch (Member.DataType.ToUpper())
          {
          case "REAL":
          case "FLOAT":
            ThisTransaction.Representation = DataRepresentation.FloatingPoint;
            break;
          case "USINT":
          case "BYTE":
            ThisTransaction.Representation = DataRepresentation.Unsigned8Bit;
            break;
          case "WORD":
            ThisTransaction.Representation = DataRepresentation.Unsigned16Bit;
            break;
          }
        WriteList.Add (ThisTransaction);
        }
      catch (Exception e)
        {
        DialogResult Res = MessageBox.Show ("WritePrintValue failed", e.Message, MessageBoxButtons.OK);
        }
      // The result is false only when the member is missing. A caught exception still returns
      // true.
      return true;
      }
     
    /// <summary>
    /// Sends all queued transactions in one WriteRandom call. An empty queue sends nothing.
    /// </summary>
    private void FlushWriteBuffer ()
      {
      if (WriteList.Count > 0)
        {
        Dev.WriteRandom (WriteList);
        // A new list replaces the old one instead of clearing it, so the list handed to
        // WriteRandom is not emptied afterwards.
        WriteList = new List<WatbusAttributes>();
        }
      }



    /// <summary>
    /// Callback for single writes. It arms the same refresh as a completed save: poll flag set and
    /// countdown at 3.
    /// </summary>
    private void WriteComplete (Transaction Trans)
      {
      PollAllPrintsFlag = true;
      RefreshGridCounter = 3;
      }

    /// <summary>
    /// Codes 0..14 map to the names used by the combo list, RefreshGrid, SaveToDevice and
    /// WritePrintType, so a change here must be matched in all four. Any other code becomes "???
    /// n", for example "??? 20", which no switch matches.
    /// </summary>
    public string PrintTypeAsString (byte Type)
      {
      switch (Type)
        {
        case 0:
          return "Off";
        case 1:
          return "SoftStart";
        case 2:
          return "Rate";
        case 3:
          return "PID";
        case 4:
          return "Manual";
        case 5:
          return "Remote%";
        case 6:
          return "PowerUp";
        case 7:
          return "Ramp";
        case 8:
          return "VarRamp";
        case 9:
          return "Shutdown";
        case 10:
          return "Recovery";
        case 11:
          return "Ro Probe";
        case 12:
          return "OptiRamp";
        case 13:
          return "VarOptiRamp";
        case 14:
          return "Drop";
        }
      return "??? " + Type.ToString ();
      }

    /// <summary>
    /// Codes 0..3 map to the start actions that WriteStartEntryType accepts. Other codes give "???
    /// n", which WriteStartEntryType refuses to write.
    /// </summary>
    public string StartActionAsString (byte Action)
      {
      switch (Action)
        {
        case 0:
          return "None";
        case 1:
          return "Set";
        case 2:
          return "Shift";
        case 3:
          return "Scale";
        }
      return "??? " + Action.ToString ();
      }

    /// <summary>
    /// Codes 0..16 map to the exit condition names. DisplayExitCondition's greying rules and
    /// WriteExitCondition compare against these exact strings.
    /// </summary>
    public string ExitConditionAsString (byte Condition)
      {
      switch (Condition)
        {
        case 0:
          return "None";
        case 1:
          return "Above PV";
        case 2:
          return "Below PV";
        case 3:
          return "Close To SP";
        case 4:
          return "Far From SP";
        case 5:
          return "SP Up";
        case 6:
          return "SP Down";
        case 7:
          return "Trigger";
        case 8:
          return "Time";
        case 9:
          return "RampEnd";
        case 10:
          return "All Above";
        case 11:
          return "All Below";
        case 12:
          return "All At SP";
        case 13:
          return "Close To SP+";
        case 14:
          return "Ramp End+";
        case 15:
          return "Ramp Up";
        case 16:
          return "Ramp Down";
        }
      return "??? " + Condition.ToString ();
      }
    }
  }
