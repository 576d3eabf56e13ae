/*
 * Edits a table of temperature, resistance, R/Ro and PPM rows for one device channel and moves it
 * to and from the device. The user builds rows from the typed cold resistance, reference
 * temperature and PPM, or edits one grid column and presses the matching Apply button to recompute
 * the others with the linear model in CalculateFromPPM and CalculateFromR. Table is shown through
 * TableBS, and EnsureRecordCount sizes it to R2T's table length or MinRecordCount before any fill.
 * Loading is asynchronous: ReadClassOptimally calls ResponseHandler, which marshals
 * GridRefreshEventHandler onto the form's thread to copy values by member number. Row 0 is the
 * base row, with R equal to Ro, R/Ro 1 and PPM 0, and its PPM is never read from or written to the
 * device.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Talvevan
{
	public class NewCurveForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Row count used when no extended table is present, and the minimum row count every Apply
		/// handler requires before it recomputes.
		/// </summary>
		const byte MinRecordCount = 4;  //Minimum Number of Data Points in RTD Table

		/// <summary>
		/// BuildNewCurve indexes this by row number, so it supplies temperatures for at most eight
		/// rows; entry 0 is not used because row 0 takes the typed reference temperature.
		/// </summary>
		float[] FilamentTable = new float[] { 20f, 250f, 450f, 600f, 700f, 750f, 800f, 850f };

		/// <summary>
		/// Filled only by ParseForm; a field stays 0 when its text box does not parse.
		/// </summary>
		private float Form_Ro;
		private float Form_To;
		private float Form_PPM;
        /// <summary>
        /// Passed as the instance to every device lookup; the single-argument constructor never
        /// sets it, so there it stays 0.
        /// </summary>
        public byte Channel;
        public DeviceClass Device;

        /// <summary>
        /// Rows shown in the grid; adding and removing go through TableBS so the grid is notified,
        /// while property changes are followed by an explicit Refresh.
        /// </summary>
        List<IxvaTix.R_Ro_Class> Table;

		BindingSource TableBS;

		/// <summary>
		/// Supplies the member numbers for each row and the table length; when null, loading and
		/// writing return early.
		/// </summary>
		private IxvaTix.RtoTChannelClass R2T;



        /// <summary>
        /// Set in CellBeginEdit, read in EditingControlShowing and cleared in CellEndEdit, so it is
        /// only valid during an edit.
        /// </summary>
        private System.Windows.Forms.DataGridViewCell EditCell;
        private System.Windows.Forms.TextBox EditTextBox;

		private System.Windows.Forms.TextBox textBoxR0;
		private System.Windows.Forms.TextBox textBoxPPM;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonWriteTableToDevice;
		private System.Windows.Forms.Button button1;
		private DataGridView dataGridViewPreview;
		private Button button2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn97;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn103;
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn98;
		private DataGridViewTextBoxColumn Column31;
		private DataGridViewTextBoxColumn Column32;
		private TextBox textBoxT0;
		private Label label4;
		private Label label3;
		private Button buttonPpmEdits;
		private Button buttonRoEdits;
		private Button buttonREdits;
		private Button buttonR_Ro_Edits;
		private Button buttonT_Edits;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		#region Auto Code
        /// <summary>
        /// Replaces the designer's grid columns with six columns bound by DataPropertyName to
        /// R_Ro_Class properties; the table starts empty and gets rows only when EnsureRecordCount
        /// runs from a Build or Load.
        /// </summary>
        public NewCurveForm()
		{
            InitializeComponent();

            #region Prepare TableBS for Display and DataEntry
            /// Prepare the Display Table
            Table = new List<IxvaTix.R_Ro_Class>();
            /// Bind the Display Table
            TableBS = new BindingSource();
            TableBS.DataSource = Table; // --> TableBS has default Table as DataSource! <-- //

            /// Specify AutoGenerateCols = FALSE in order to compose cols maually
            /// We can do this now because the TBS has already been bound!
            dataGridViewPreview.AutoGenerateColumns = false;

            ///Hook Exception Processor
            dataGridViewPreview.DataError += new DataGridViewDataErrorEventHandler(dataGridViewPreview_DataError);

            /// Assign the custom-prepared data source to the Display Grid
            dataGridViewPreview.DataSource = TableBS;
            dataGridViewPreview.AllowUserToResizeColumns = false;


            ///Adjust Column Cell Width
            dataGridViewPreview.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

            /// Center Column Headers
            dataGridViewPreview.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewPreview.AlternatingRowsDefaultCellStyle.BackColor = Color.LightGray;
            dataGridViewPreview.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewPreview.ScrollBars = System.Windows.Forms.ScrollBars.Both;

            /// Prepare Events for Custom Cell Editing
            dataGridViewPreview.CellBeginEdit += new DataGridViewCellCancelEventHandler(dataGridViewPreview_CellBeginEdit);
            dataGridViewPreview.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dataGridViewPreview_EditingControlShowing);
            dataGridViewPreview.CellEndEdit += new DataGridViewCellEventHandler(dataGridViewPreview_CellEndEdit);

            /// Generate the Columns Manually
            /// in the order from left to right
            dataGridViewPreview.Columns.Clear();

            /// Index
            DataGridViewColumn Column = new DataGridViewTextBoxColumn();
            Column.Name = "Item";
            // Row number given to each R_Ro_Class when EnsureRecordCount creates it, so it is not
            // editable.
            Column.ReadOnly = true;
            Column.DataPropertyName = "Index";
            Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column.ToolTipText = "Item / Index n (Rn, Tn)";
            dataGridViewPreview.Columns.Add(Column);

            /// Filament T
            Column = new DataGridViewTextBoxColumn();
            Column.Name = "Temperature (°C)";
            Column.ReadOnly = false;
            Column.DataPropertyName = "Filament";
            Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column.ToolTipText = "Filament Temperature Tn (°C)";
            // Format changes only the displayed digits; the bound float keeps full precision.
            Column.DefaultCellStyle.Format = "F2";
            dataGridViewPreview.Columns.Add(Column);


            /// R / Ro
            Column = new DataGridViewTextBoxColumn();
            Column.Name = "R / Ro";
            Column.ReadOnly = false;
            Column.DataPropertyName = "R_Ro";
            Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column.ToolTipText = "Ratio (Rn / Ro)";
            ((DataGridViewTextBoxColumn)Column).DefaultCellStyle.Format = "F4";
            Column.MinimumWidth = 60;
            dataGridViewPreview.Columns.Add(Column);


            /// Resistance
            Column = new DataGridViewTextBoxColumn();
            Column.Name = "Resistance (Ω)";
            Column.ReadOnly = false;
            Column.DataPropertyName = "R";
            Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column.ToolTipText = "Resistance Rn (Ω)";
            ((DataGridViewTextBoxColumn)Column).DefaultCellStyle.Format = "F4";
            dataGridViewPreview.Columns.Add(Column);


            /// Ro
            Column = new DataGridViewTextBoxColumn();
            Column.Name = "Ro (Ω)";
            // Read-only, so the only way to change Ro is to edit R in row 0 and press Apply Ro
            // Edit.
            Column.ReadOnly = true;
            Column.DataPropertyName = "Ro";
            Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column.ToolTipText = "Base Resistance Ro (Ω)";
            ((DataGridViewTextBoxColumn)Column).DefaultCellStyle.Format = "F4";
            dataGridViewPreview.Columns.Add(Column);

            /// PPM
            Column = new DataGridViewTextBoxColumn();
            Column.Name = "PPM";
            Column.ReadOnly = false;
            Column.DataPropertyName = "PPM";
            Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Column.ToolTipText = "TCR (PPM)";
            Column.MinimumWidth = 60;
            ((DataGridViewTextBoxColumn)Column).DefaultCellStyle.Format = "F3";        
            dataGridViewPreview.Columns.Add(Column);

            #endregion

		}



        /// <summary>
        /// Leaves R2T null, so the row count falls back to MinRecordCount and the Load and Write
        /// buttons do nothing; the read is issued with Channel still 0.
        /// </summary>
        public NewCurveForm(
            DeviceClass Dev)
            : this()
        {
            Device = Dev;

            /// Cancel if parametre null
            if (Dev == null) return;

            /// Read All RtoT Members in One Call
            Device.ReadClassOptimally(0x82, 0, Channel);
        }
        /// <summary>
        /// Stores the device, table description and channel, then starts a read of the whole class
        /// without a callback; the grid is filled only when the user presses Load.
        /// </summary>
        public NewCurveForm(
            DeviceClass Dev,
            IxvaTix.RtoTChannelClass R2T,
            byte Instance) : this()
		{
			/// Local Class Copy
			Device = Dev;
			this.R2T = R2T;
			Channel = Instance;

			/// Cancel if parametre null
			if (Dev == null || R2T == null) return;

			/// Read All RtoT Members in One Call
            Device.ReadClassOptimally(0x82, 0, Channel);
			
		}
        /// <summary>
        /// EnsureRecordCount must run first so the rows exist, and ParseForm before BuildNewCurve
        /// so the curve uses the current text box values.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
		{
			/// Manage the Count
			EnsureRecordCount();

			/// Get the User's Inputs
			ParseForm();

			/// Build new Curve, heavily from user's inputs
			BuildNewCurve();

			/// Update the Display
			dataGridViewPreview.AutoResizeColumns();//Resize Columns To Fit Data
			dataGridViewPreview.Refresh();
		}

		/// <summary>
		/// TryParse follows the current culture; text such as "abc" leaves the field 0, and a PPM
		/// of 0 makes every row's R equal Ro.
		/// </summary>
		private void ParseForm()
		{
			/// Get the form's textboxes and parse into floats
			float.TryParse(this.textBoxR0.Text, out Form_Ro);
			float.TryParse(this.textBoxT0.Text, out Form_To);
			float.TryParse(this.textBoxPPM.Text, out Form_PPM);
		}

        /// <summary>
        /// Example with Ro 3.15, To 22 and PPM 3800: row 1 at 250 °C gets R = 3.15 + 0.01197 × 228
        /// = 5.87916 and R/Ro = 1.8664.
        /// </summary>
        public void BuildNewCurve()
		{
            for (int i = 0; i < Table.Count; i++)
            {
                //Row (Item) 0 follows a formula to make the device output the Base-Ro
				if (i == 0)
				{
					Table[0].Ro = Form_Ro;
					Table[0].Filament = Form_To;

					Table[0].R = Form_Ro;
					Table[0].R_Ro = 1;
					Table[0].PPM = 0;
				}
                //Rows (Items) n (1, 2 and 3) follow a formula to make the device output R
				else
				{
					Table[i].Ro = Form_Ro;
					// The temperature comes from FilamentTable, not from the grid, so any
					// temperature edits are overwritten by a rebuild.
					Table[i].Filament = FilamentTable[i]; //Filament T is hard corded

					Table[i].R = CalculateFromPPM(Form_PPM, Form_Ro, Form_To, Table[i].Filament);
					Table[i].R_Ro = Table[i].R / Table[i].Ro;
					Table[i].PPM = Form_PPM;
				}


            }
		}

		/// <summary>
		/// Requires both Device and R2T; the grid is updated later, when the read's callback runs.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			/// Check that the DevClass is ready
			if (Device == null || R2T == null) return;

			/// Read All RtoT Members in One Call
            Device.ReadClassOptimally(0x82, 0, Channel, new Callback(ResponseHandler));
		}

        /// <summary>
        /// Invoke runs the refresh on the form's thread, which the grid and bound list require, and
        /// waits until it finishes.
        /// </summary>
        private void ResponseHandler(Transaction Trans)
        {
            EventHandler GridRefresh = new EventHandler(GridRefreshEventHandler);
            this.Invoke(GridRefresh, new object[] { (object)this, new EventArgs() });
        }



		///DRAWS GRID ITEMS FROM DEVICE PARAMS FOR EACH ROW
		private void GridRefreshEventHandler(object sender, EventArgs e)
		{
            // Resizing first makes each row index valid in both Table and R2T.R_Ro_Table, because
            // the count is taken from that table when an extended table is present.
            EnsureRecordCount();

            for (int i = 0; i < Table.Count; i++)
			{
                IxvaTix.R_Ro_Class Rec = R2T.R_Ro_Table[i];

				Table[i].Filament = Device.FindParamViaCMI
					(0x82
					, Rec.FilamentMemberNumber
					, Channel).Value.Float;

				Table[i].R = Device.FindParamViaCMI(0x82, Rec.R_MemberNumber, Channel).Value.Float;

				Table[i].Ro = Device.FindParamViaCMI(0x82, Rec.Ro_MemberNumber, Channel).Value.Float;

				Table[i].R_Ro = Device.FindParamViaCMI(0x82, Rec.R_Ro_MemberNumber, Channel).Value.Float;

                // The base row's PPM has no device value to read and is defined as 0.
                if (i == 0)
                {
                    Table[i].PPM = 0;
                }
                else
                {
                    Table[i].PPM = Device.FindParamViaCMI(0x82, Rec.PPM_MemberNumber, Channel).Value.Float;
                }
			}

			/// Update the Display
			dataGridViewPreview.AutoResizeColumns();//Resize Columns To Fit Data
			dataGridViewPreview.Refresh();

		}


        /// <summary>
        /// Collects each row's temperature, R and R/Ro parameters, plus PPM for rows after 0, and
        /// sends them in one WriteMemberDataList call; four rows give 3 + 3 × 4 = 15 parameters.
        /// </summary>
        private void buttonWriteTableToDevice_Click(object sender, System.EventArgs e)
		{
			if (Device == null || R2T == null) return;

			///Add Parameters to the WriteList
            List<MemberDataClass> WriteList = new List<MemberDataClass>();
			MemberDataClass Param;

			for (int i = 0; i < Table.Count; i++)
			{
                IxvaTix.R_Ro_Class Rec = R2T.R_Ro_Table[i];

				/// Fill Filament Parameters
				Param = Device.FindParamViaCMI
					(0x82
					, Rec.FilamentMemberNumber
					, Channel);
				Param.Value.Float = Table[i].Filament;
                WriteList.Add(Param);

				/// Fill R Parameters
				Param = Device.FindParamViaCMI
					(0x82
					, Rec.R_MemberNumber
					, Channel);
				Param.Value.Float = Table[i].R;
                WriteList.Add(Param);

				///Fill R_Ro Parameters
				Param = Device.FindParamViaCMI
					(0x82
					, Rec.R_Ro_MemberNumber
					, Channel);
				Param.Value.Float = Table[i].R_Ro;
                WriteList.Add(Param);

                ///Fill Tcr Parameters
                if (i > 0)
                {
                    Param = Device.FindParamViaCMI
                        (0x82
                        , Rec.PPM_MemberNumber
                        , Channel);
                    Param.Value.Float = Table[i].PPM;
                    WriteList.Add(Param);
                }
			}


			// An empty table produces no parameters, and no write is sent.
			if (WriteList.Count > 0)
				Device.WriteMemberDataList(WriteList);

		}

		/// <summary>
		/// Keeps each row's PPM and recomputes R from row 0's Ro and temperature; R/Ro divides by
		/// the row's own Ro, which matches row 0's after a build or Ro edit.
		/// </summary>
		private void buttonPpmEdits_Click(object sender, System.EventArgs e)
		{
			if (Table.Count < MinRecordCount) return;
			Table[0].PPM = 0;
			for (int i = 1; i < Table.Count; i++)
			{
				Table[i].R = this.CalculateFromPPM
					(
						Table[i].PPM,
						Table[0].Ro,
						Table[0].Filament,
						Table[i].Filament
					);

				Table[i].R_Ro = Table[i].R / Table[i].Ro;
			}

			/// Update the Display
			dataGridViewPreview.AutoResizeColumns();//Resize Columns To Fit Data
			dataGridViewPreview.Refresh();
		}

		/// <summary>
		/// Takes row 0's edited R as the new base Ro, copies it to every row, then recomputes each
		/// R from its unchanged PPM.
		/// </summary>
		private void buttonRoEdits_Click(object sender, System.EventArgs e)
		{
			if (Table.Count < MinRecordCount) return;

			//Because Ro Changed, R0 Is Always R:
			Table[0].Ro = Table[0].R;

			for (int i = 1; i < Table.Count; i++)
			{
				Table[i].Ro = Table[0].R;
				Table[i].R = this.CalculateFromPPM
					(
						Table[i].PPM,
						Table[0].Ro,
						Table[0].Filament,
						Table[i].Filament
					);

				Table[i].R_Ro = Table[i].R / Table[i].Ro;
			}

			/// Update the Display
			dataGridViewPreview.AutoResizeColumns();//Resize Columns To Fit Data
			dataGridViewPreview.Refresh();
		}

		/// <summary>
		/// Recomputes PPM from each row's edited R; a row whose temperature equals row 0's makes
		/// the float division yield infinity or NaN rather than throw.
		/// </summary>
		private void buttonREdits_Click(object sender, System.EventArgs e)
		{
			if (Table.Count < MinRecordCount) return;
			for (int i = 1; i < Table.Count; i++)
			{
				Table[i].PPM = this.CalculateFromR
					(
						Table[i].R,
						Table[0].Ro,
						Table[0].Filament,
						Table[i].Filament
					);

						Table[i].R_Ro = Table[i].R / Table[i].Ro;
			}

			/// Update the Display
			dataGridViewPreview.AutoResizeColumns();//Resize Columns To Fit Data
			dataGridViewPreview.Refresh();
		}

		/// <summary>
		/// Turns each edited ratio back into R using the row's Ro, then derives PPM from that R.
		/// </summary>
		private void buttonR_Ro_Edits_Click(object sender, System.EventArgs e)
		{
			if (Table.Count < MinRecordCount) return;
			for (int i = 1; i < Table.Count; i++)
			{
				Table[i].R = Table[i].R_Ro * Table[i].Ro;
				Table[i].PPM = this.CalculateFromR
					(
						Table[i].R,
						Table[0].Ro,
						Table[0].Filament,
						Table[i].Filament
					);
			}

			/// Update the Display
			dataGridViewPreview.AutoResizeColumns();//Resize Columns To Fit Data
			dataGridViewPreview.Refresh();
		}

		/// <summary>
		/// Same recomputation as Apply PPM Edits but leaves row 0's PPM as is; R follows the edited
		/// temperatures at constant PPM.
		/// </summary>
		private void buttonT_Edits_Click(object sender, System.EventArgs e)
		{
			if (Table.Count < MinRecordCount) return;
			for (int i = 1; i < Table.Count; i++)
			{
				Table[i].R = this.CalculateFromPPM
					(
						Table[i].PPM,
						Table[0].Ro,
						Table[0].Filament,
						Table[i].Filament
					);

				Table[i].R_Ro = Table[i].R / Table[i].Ro;
			}

			/// Update the Display
			dataGridViewPreview.AutoResizeColumns();//Resize Columns To Fit Data
			dataGridViewPreview.Refresh();
		}

        /// The main data computation:
        /// T = To + 1/g * (R-Ro)/Ro
        float CalculateFromPPM(float PPM, float Ro, float To, float T)
        {
            // Linear model R = Ro × (1 + PPM × 10⁻⁶ × (T − To)); GPM is the resistance change per
            // degree, for example 3.15 × 3800 / 1000000 = 0.01197.
            float GPM = (Ro * PPM) / 1000000;
            float R = Ro + GPM * (T - To);
            return R;
        }

        /// The main data computation:
        
        float CalculateFromR(float R, float Ro, float To, float T)
        {
            // Inverse of CalculateFromPPM: R 5.87916, Ro 3.15, To 22, T 250 give 2729160 / 228 /
            // 3.15 = 3800; T equal to To or Ro of 0 gives infinity or NaN.
            float c = (1000000 * (R - Ro));
            float d = (T - To);
            float F = (c / d / Ro);
            return F;
        }
        #endregion

        /// <summary>
        /// New rows are numbered by the current count, and extra rows are removed from the end, so
        /// surviving rows keep their index and values.
        /// </summary>
        private void EnsureRecordCount()
        {
            /// Add Records as needed to the Int Table
            int RecordCount = GetRecordCount();
            while (Table.Count < RecordCount) 
                TableBS.Add(new IxvaTix.R_Ro_Class(TableBS.Count));
            while (Table.Count > RecordCount) 
                TableBS.RemoveAt(Table.Count - 1);
        }

        /// <summary>
        /// Uses the device's table length only when R2T exists and reports an extended table;
        /// otherwise the row count is fixed at MinRecordCount.
        /// </summary>
        private int GetRecordCount()
        {
            int ReturnValue;
            if (R2T != null && R2T.HasExtR2T())
                ReturnValue = R2T.R_Ro_Table.Count;
            else
                ReturnValue = MinRecordCount;
            return ReturnValue;
        }

        /// See if We Are Editing a Cell
        void dataGridViewPreview_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Header cells report index -1 and are not tracked.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            EditCell = dataGridViewPreview.Rows[e.RowIndex].Cells[e.ColumnIndex];
        }

        /// Set up the EditingControl to our specification when it is time to start editing
        void dataGridViewPreview_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            /// Fill the CELL's TEXTBOX with the cell value
            if (e.Control is TextBox)
            {
                EditTextBox = e.Control as TextBox;
                // Uses the cell's raw value so the editor shows full precision instead of the F2,
                // F3 or F4 display text.
                EditTextBox.Text = EditCell.Value.ToString();
            }
        }

        /// Clean up the textbox properties
        void dataGridViewPreview_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Clearing both fields keeps an edit from reading a cell left over from a previous
            // edit.
            EditCell = null;
            EditTextBox = null;
        }



        /// <summary>
        /// Handling the event stops the grid's default error dialog, for example when text cannot
        /// convert to float, and RefreshEdit puts the cell's current value back into the editor.
        /// </summary>
        void dataGridViewPreview_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            dataGridViewPreview.RefreshEdit();
        }


        #region Windows Form Designer generated code
        #region Dispose
        /// <summary>
        /// Releases the designer's component container before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.textBoxR0 = new System.Windows.Forms.TextBox();
            this.textBoxPPM = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonWriteTableToDevice = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.dataGridViewPreview = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn97 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn103 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn98 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column31 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column32 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button2 = new System.Windows.Forms.Button();
            this.textBoxT0 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonPpmEdits = new System.Windows.Forms.Button();
            this.buttonRoEdits = new System.Windows.Forms.Button();
            this.buttonREdits = new System.Windows.Forms.Button();
            this.buttonR_Ro_Edits = new System.Windows.Forms.Button();
            this.buttonT_Edits = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxR0
            // 
            this.textBoxR0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxR0.Location = new System.Drawing.Point(30, 40);
            this.textBoxR0.Name = "textBoxR0";
            this.textBoxR0.Size = new System.Drawing.Size(42, 22);
            this.textBoxR0.TabIndex = 0;
            this.textBoxR0.Text = "3.15";
            // 
            // textBoxPPM
            // 
            this.textBoxPPM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPPM.Location = new System.Drawing.Point(70, 76);
            this.textBoxPPM.Name = "textBoxPPM";
            this.textBoxPPM.Size = new System.Drawing.Size(82, 22);
            this.textBoxPPM.TabIndex = 1;
            this.textBoxPPM.Text = "3800";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(27, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Cold Resistance";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(27, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "PPM";
            // 
            // buttonWriteTableToDevice
            // 
            this.buttonWriteTableToDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonWriteTableToDevice.Location = new System.Drawing.Point(17, 247);
            this.buttonWriteTableToDevice.Name = "buttonWriteTableToDevice";
            this.buttonWriteTableToDevice.Size = new System.Drawing.Size(152, 43);
            this.buttonWriteTableToDevice.TabIndex = 6;
            this.buttonWriteTableToDevice.Text = "Write To Device";
            this.buttonWriteTableToDevice.UseVisualStyleBackColor = true;
            this.buttonWriteTableToDevice.Click += new System.EventHandler(this.buttonWriteTableToDevice_Click);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(17, 104);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(152, 43);
            this.button1.TabIndex = 7;
            this.button1.Text = "Build from PPM";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // dataGridViewPreview
            // 
            this.dataGridViewPreview.AllowUserToAddRows = false;
            this.dataGridViewPreview.AllowUserToDeleteRows = false;
            this.dataGridViewPreview.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPreview.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewPreview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPreview.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn97,
            this.dataGridViewTextBoxColumn103,
            this.Column1,
            this.dataGridViewTextBoxColumn98,
            this.Column31,
            this.Column32});
            this.dataGridViewPreview.Location = new System.Drawing.Point(192, 10);
            this.dataGridViewPreview.Margin = new System.Windows.Forms.Padding(1);
            this.dataGridViewPreview.MultiSelect = false;
            this.dataGridViewPreview.Name = "dataGridViewPreview";
            this.dataGridViewPreview.RowHeadersVisible = false;
            this.dataGridViewPreview.Size = new System.Drawing.Size(435, 280);
            this.dataGridViewPreview.TabIndex = 9;
            // 
            // dataGridViewTextBoxColumn97
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn97.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn97.HeaderText = "Item";
            this.dataGridViewTextBoxColumn97.Name = "dataGridViewTextBoxColumn97";
            this.dataGridViewTextBoxColumn97.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn97.Width = 40;
            // 
            // dataGridViewTextBoxColumn103
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn103.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn103.HeaderText = "Temperature ⁰C";
            this.dataGridViewTextBoxColumn103.MinimumWidth = 70;
            this.dataGridViewTextBoxColumn103.Name = "dataGridViewTextBoxColumn103";
            this.dataGridViewTextBoxColumn103.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn103.Width = 110;
            // 
            // Column1
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column1.HeaderText = "R / Ro";
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.Width = 70;
            // 
            // dataGridViewTextBoxColumn98
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn98.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn98.HeaderText = "Resistance Ω";
            this.dataGridViewTextBoxColumn98.MinimumWidth = 70;
            this.dataGridViewTextBoxColumn98.Name = "dataGridViewTextBoxColumn98";
            this.dataGridViewTextBoxColumn98.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column31
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column31.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column31.HeaderText = "Ro Ω";
            this.Column31.MinimumWidth = 50;
            this.Column31.Name = "Column31";
            this.Column31.ReadOnly = true;
            this.Column31.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column31.Width = 50;
            // 
            // Column32
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column32.DefaultCellStyle = dataGridViewCellStyle7;
            this.Column32.HeaderText = "PPM";
            this.Column32.MinimumWidth = 50;
            this.Column32.Name = "Column32";
            this.Column32.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column32.Width = 60;
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.Location = new System.Drawing.Point(17, 198);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(152, 43);
            this.button2.TabIndex = 10;
            this.button2.Text = "Load From Device";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // textBoxT0
            // 
            this.textBoxT0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxT0.Location = new System.Drawing.Point(94, 40);
            this.textBoxT0.Name = "textBoxT0";
            this.textBoxT0.Size = new System.Drawing.Size(58, 22);
            this.textBoxT0.TabIndex = 11;
            this.textBoxT0.Text = "22.0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(152, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 16);
            this.label4.TabIndex = 12;
            this.label4.Text = "C";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(72, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 16);
            this.label3.TabIndex = 13;
            this.label3.Text = "@";
            // 
            // buttonPpmEdits
            // 
            this.buttonPpmEdits.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPpmEdits.Location = new System.Drawing.Point(644, 40);
            this.buttonPpmEdits.Name = "buttonPpmEdits";
            this.buttonPpmEdits.Size = new System.Drawing.Size(164, 43);
            this.buttonPpmEdits.TabIndex = 14;
            this.buttonPpmEdits.Text = "Apply PPM Edits";
            this.buttonPpmEdits.UseVisualStyleBackColor = true;
            this.buttonPpmEdits.Click += new System.EventHandler(this.buttonPpmEdits_Click);
            // 
            // buttonRoEdits
            // 
            this.buttonRoEdits.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRoEdits.Location = new System.Drawing.Point(644, 89);
            this.buttonRoEdits.Name = "buttonRoEdits";
            this.buttonRoEdits.Size = new System.Drawing.Size(164, 43);
            this.buttonRoEdits.TabIndex = 15;
            this.buttonRoEdits.Text = "Apply Ro Edit";
            this.buttonRoEdits.UseVisualStyleBackColor = true;
            this.buttonRoEdits.Click += new System.EventHandler(this.buttonRoEdits_Click);
            // 
            // buttonREdits
            // 
            this.buttonREdits.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonREdits.Location = new System.Drawing.Point(644, 138);
            this.buttonREdits.Name = "buttonREdits";
            this.buttonREdits.Size = new System.Drawing.Size(164, 43);
            this.buttonREdits.TabIndex = 16;
            this.buttonREdits.Text = "Apply R Edits";
            this.buttonREdits.UseVisualStyleBackColor = true;
            this.buttonREdits.Click += new System.EventHandler(this.buttonREdits_Click);
            // 
            // buttonR_Ro_Edits
            // 
            this.buttonR_Ro_Edits.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonR_Ro_Edits.Location = new System.Drawing.Point(644, 187);
            this.buttonR_Ro_Edits.Name = "buttonR_Ro_Edits";
            this.buttonR_Ro_Edits.Size = new System.Drawing.Size(164, 43);
            this.buttonR_Ro_Edits.TabIndex = 17;
            this.buttonR_Ro_Edits.Text = "Apply R/Ro Edits";
            this.buttonR_Ro_Edits.UseVisualStyleBackColor = true;
            this.buttonR_Ro_Edits.Click += new System.EventHandler(this.buttonR_Ro_Edits_Click);
            // 
            // buttonT_Edits
            // 
            this.buttonT_Edits.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonT_Edits.Location = new System.Drawing.Point(644, 236);
            this.buttonT_Edits.Name = "buttonT_Edits";
            this.buttonT_Edits.Size = new System.Drawing.Size(164, 43);
            this.buttonT_Edits.TabIndex = 18;
            this.buttonT_Edits.Text = "Apply T Edits";
            this.buttonT_Edits.UseVisualStyleBackColor = true;
            this.buttonT_Edits.Click += new System.EventHandler(this.buttonT_Edits_Click);
            // 
            // NewCurveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(822, 312);
            this.Controls.Add(this.buttonT_Edits);
            this.Controls.Add(this.buttonR_Ro_Edits);
            this.Controls.Add(this.buttonREdits);
            this.Controls.Add(this.buttonRoEdits);
            this.Controls.Add(this.buttonPpmEdits);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxT0);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.dataGridViewPreview);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonWriteTableToDevice);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxPPM);
            this.Controls.Add(this.textBoxR0);
            this.Name = "NewCurveForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TCR Table Builder / Editor";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
