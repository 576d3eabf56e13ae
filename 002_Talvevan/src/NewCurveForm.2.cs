/*
 * Builds, edits and transfers a four-row table of resistance against temperature for one device
 * channel, shown in a grid. Table is the model, and BuildGrid is the only code that turns it into
 * grid text. Each Apply button parses one grid column back into Table, recomputes the dependent
 * values with CalculateFromPPM or CalculateFromR, and redraws. A device read fills Table in
 * ResponseHandler and only raises RequestRefresh, so the timer tick redraws the grid afterwards.
 * Writing to the device reads the grid text, not Table, so the grid must be built before it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Talvevan.EcMaster;
using Talvevan.IxvaTix;
using Talvevan.Gateway;
using System.Threading;
using System.Media;

namespace Talvevan
{
    public partial class NewCurveForm : Form
    {
        #region "Properties"
        /// <summary>
        /// These hold the last values parsed from the text boxes. float.TryParse stores 0 on
        /// failure, so bad text for T0 replaces the 22 default with 0.
        /// </summary>
        private float Form_Ro = 0;
        private float Form_To = 22f;
        private float Form_PPM = 0;
        /// <summary>
        /// BuildNewCurve, LoadFromDeviceData and the button handlers index rows 0 to 3 directly, so
        /// changing this count also means changing them.
        /// </summary>
        private int TableEntries = 4;
        /// <summary>
        /// Row 0 is the reference point, with R equal to Ro, R_Ro of 1 and PPM of 0. Rows 1 to 3
        /// are hotter points derived from it.
        /// </summary>
        List<IxvaTix.R_Ro_Class>  Table = new List<IxvaTix.R_Ro_Class>();
        /// <summary>
        /// ResponseHandler sets this flag. GuiTimer_Tick clears it after rebuilding the grid.
        /// </summary>
        private bool RequestRefresh = false;
        private System.Windows.Forms.Timer GuiTimer;
        #endregion
        #region "Constructor / Initialize"
        public NewCurveForm()
        {
            InitializeComponent();
            Table = new List<IxvaTix.R_Ro_Class>();
            // Instance numbers run from 1 to 4 while list indexes run from 0 to 3.
            for (int i = 0; i < TableEntries; i++)
            {
                IxvaTix.R_Ro_Class Entry = new IxvaTix.R_Ro_Class();
                Entry.Instance = (byte)(i + 1);
                Table.Add(Entry);
            }
            // The grid is polled every 500 ms, so loaded device data appears within about half a
            // second of its response.
            GuiTimer = new System.Windows.Forms.Timer();
            GuiTimer.Interval = 500;
            GuiTimer.Tick += new System.EventHandler(this.GuiTimer_Tick);
            GuiTimer.Enabled = true;
        }
        private void GuiTimer_Tick(object sender, EventArgs e)
        {
            if (RequestRefresh)
            {
                BuildGrid();
                RequestRefresh = false;
            }
        }
        /// <summary>
        /// Channel has not been assigned at this point, so this read uses channel 0. No response
        /// handler is passed, so Table is not filled from this read.
        /// </summary>
        public NewCurveForm(DeviceClass Dev) : this()
        {
            Device = Dev;
            Device.ReadClassOptimally(130, 0, Channel);
        }
        /// <summary>
        /// Channel is set before the read. A null device leaves the form usable for offline
        /// calculation, because the device-facing buttons check Device first.
        /// </summary>
        public NewCurveForm (DeviceClass Dev, byte Instance) : this()
        {
            Channel = Instance;
            Device = Dev;
            if(Dev == null)
                return;
            Device.ReadClassOptimally(130, 0, Channel);
        }
    #endregion

        private void buttonCreateCurve_Click(object sender, EventArgs e)
        {
 
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The order matters: values are parsed first, then the table is computed, then it is
            // shown.
            ParseForm();
            BuildNewCurve();
            BuildGrid();
        }
        private void ParseForm()
        {
            float.TryParse(textBoxR0.Text, out Form_Ro);
            float.TryParse(textBoxT0.Text, out Form_To);
            float.TryParse(textBoxPPM.Text, out Form_PPM);
        }
        /// <summary>
        /// This is a linear model, R = Ro × (1 + PPM·10⁻⁶ × (T − To)). For example, with Ro 3.15,
        /// PPM 3800, To 22 and T 250: dR is 0.01197 Ω per degree, and R = 3.15 + 0.01197 × 228 =
        /// 5.87916.
        /// </summary>
        private float CalculateFromPPM(float PPM, float Ro, float To, float T)
        {
            float dR = Ro * PPM / 1000000f;
            float R = Ro + dR * (T - To);
            return R;
        }
        /// <summary>
        /// This is the inverse of CalculateFromPPM. For example, R 5.87916 at T 250 with Ro 3.15
        /// and To 22 gives 2.72916 / 228 / 3.15 × 10⁶ = 3800. With T equal to To, or Ro of 0, the
        /// float division yields infinity or NaN rather than throwing.
        /// </summary>
        private float CalculateFromR(float R, float Ro, float To, float T)
        {
            float PPM = 1000000f * (R - Ro) / (T - To) / Ro;
            return PPM;
        }
        /// <summary>
        /// Row 0 sits at the entered reference temperature. Rows 1 to 3 are fixed at 250, 450 and
        /// 600 with one shared PPM. Using the defaults, row 1 gets R_Ro 1.8664. An Ro of 0 makes
        /// each R 0 and each R_Ro 0/0, which is NaN.
        /// </summary>
        public void BuildNewCurve()
        {
            Table[0].Ro = Form_Ro;
            Table[0].Filament = Form_To;
            Table[0].R = Form_Ro;
            Table[0].R_Ro = 1;
            Table[0].PPM = 0;

            Table[1].Ro = Form_Ro;
            Table[1].Filament = 250f;
            Table[1].R = CalculateFromPPM(Form_PPM, Form_Ro, Form_To, Table[1].Filament);
            Table[1].R_Ro = Table[1].R / Table[1].Ro;
            Table[1].PPM = Form_PPM;

            Table[2].Ro = Form_Ro;
            Table[2].Filament = 450f;
            Table[2].R = CalculateFromPPM(Form_PPM, Form_Ro, Form_To, Table[2].Filament);
            Table[2].R_Ro = Table[2].R / Table[2].Ro;
            Table[2].PPM = Form_PPM;

            Table[3].Ro = Form_Ro;
            Table[3].Filament = 600f;
            Table[3].R = CalculateFromPPM(Form_PPM, Form_Ro, Form_To, Table[3].Filament);
            Table[3].R_Ro = Table[3].R / Table[3].Ro;
            Table[3].PPM = Form_PPM;

        }
        /// <summary>
        /// The columns are item index, temperature (F2), R/Ro (F4), R (F4), Ro (F4) and PPM (F0).
        /// Later parsing reads these rounded strings, so 3800.4 PPM comes back as 3800.
        /// </summary>
        public void BuildGrid()
        {
            DataGridView g = dataGridViewPreview;
            g.Rows.Clear();
            DataGridViewRow r;
            for (int i = 0; i < TableEntries; i++)
            {
                g.Rows.Add();
                r = g.Rows[i];
                r.Cells[0].Value = i;
                r.Cells[1].Value = Table[i].Filament.ToString("F2");
                r.Cells[2].Value = Table[i].R_Ro.ToString("F4");
                r.Cells[3].Value = Table[i].R.ToString("F4");
                r.Cells[4].Value = Table[i].Ro.ToString("F4");
                r.Cells[5].Value = Table[i].PPM.ToString("F0");
            }
        }

        /// <summary>
        /// Channel is passed as the instance to every class 130 read and parameter lookup.
        /// </summary>
        public byte Channel;
        public DeviceClass Device;

        private void button2_Click(object sender, EventArgs e)
        {
            if(Device == null)
                return;
            // The read completes later through ResponseHandler.
            Device.ReadClassOptimally(130, 0, Channel, ResponseHandler);
        }
        /// <summary>
        /// The transaction is not inspected. The grid is not touched here; the timer redraws it
        /// once the flag is set.
        /// </summary>
        public void ResponseHandler(Transaction Trans)
        {
            LoadFromDeviceData();
            RequestRefresh = true;
        }
        /// <summary>
        /// Member map: temperatures are 16, 19, 22 and 25; resistances are 17, 20, 23 and 26;
        /// ratios are 18, 21, 24 and 27; PPMs for rows 1 to 3 are 28, 29 and 30. Member 17 serves
        /// as both row 0's R and every row's Ro.
        /// </summary>
        private void LoadFromDeviceData()
        {
            Table[0].Filament = Device.FindParamViaCMI(130, 16, Channel).Value.Float;
            Table[0].R = Device.FindParamViaCMI(130, 17, Channel).Value.Float;
            Table[0].Ro = Device.FindParamViaCMI(130, 17, Channel).Value.Float;
            Table[0].R_Ro = Device.FindParamViaCMI(130, 18, Channel).Value.Float;
            Table[0].PPM = 0;
            Table[1].Filament = Device.FindParamViaCMI(130, 19, Channel).Value.Float;
            Table[1].R = Device.FindParamViaCMI(130, 20, Channel).Value.Float;
            Table[1].Ro = Device.FindParamViaCMI(130, 17, Channel).Value.Float;
            Table[1].R_Ro = Device.FindParamViaCMI(130, 21, Channel).Value.Float;
            Table[1].PPM = Device.FindParamViaCMI(130, 28, Channel).Value.Float;
            Table[2].Filament = Device.FindParamViaCMI(130, 22, Channel).Value.Float;
            Table[2].R = Device.FindParamViaCMI(130, 23, Channel).Value.Float;
            Table[2].Ro = Device.FindParamViaCMI(130, 17, Channel).Value.Float;
            Table[2].R_Ro = Device.FindParamViaCMI(130, 24, Channel).Value.Float;
            Table[2].PPM = Device.FindParamViaCMI(130, 29, Channel).Value.Float;
            Table[3].Filament = Device.FindParamViaCMI(130, 25, Channel).Value.Float;
            Table[3].R = Device.FindParamViaCMI(130, 26, Channel).Value.Float;
            Table[3].Ro = Device.FindParamViaCMI(130, 17, Channel).Value.Float;
            Table[3].R_Ro = Device.FindParamViaCMI(130, 27, Channel).Value.Float;
            Table[3].PPM = Device.FindParamViaCMI(130, 30, Channel).Value.Float;
        }
        /// <summary>
        /// Returns false without writing when there is no device or the text does not parse. The
        /// write is not awaited, and its result callback does nothing.
        /// </summary>
        private bool WriteElement(string Cell, byte MemberId)
        {
            float Val;
            if (Device == null)
                return false;
            // The parsed value is stored into this member's value before the write is issued.
            MemberDataClass Memb = Device.FindParamViaCMI(130, MemberId, Channel);
            if (float.TryParse(Cell, out Val))
            {
                Memb.Value.Float = Val;
                Device.WriteSingle(Memb,this.WriteResult);
                return true;
            }
            else
                return false;
        }
        private void WriteResult(Transaction Trans)
        {
        }
        /// <summary>
        /// This uses the same member map as LoadFromDeviceData. The Ro column and row 0's PPM are
        /// not written, because Ro comes from member 17.
        /// </summary>
        private void buttonWriteTableToDevice_Click(object sender, EventArgs e)
        {
            DataGridView g = dataGridViewPreview;
            if(g.Rows.Count < 3) return;
            DataGridViewRow r;
            r = g.Rows[0];
            WriteElement(r.Cells[1].Value.ToString(), 16);
            WriteElement(r.Cells[3].Value.ToString(), 17);
            WriteElement(r.Cells[2].Value.ToString(), 18);
            r = g.Rows[1];
            WriteElement(r.Cells[1].Value.ToString(), 19);
            WriteElement(r.Cells[3].Value.ToString(), 20);
            WriteElement(r.Cells[2].Value.ToString(), 21);
            WriteElement(r.Cells[5].Value.ToString(), 28);
            r = g.Rows[2];
            WriteElement(r.Cells[1].Value.ToString(), 22);
            WriteElement(r.Cells[3].Value.ToString(), 23);
            WriteElement(r.Cells[2].Value.ToString(), 24);
            WriteElement(r.Cells[5].Value.ToString(), 29);
            r = g.Rows[3];
            WriteElement(r.Cells[1].Value.ToString(), 25);
            WriteElement(r.Cells[3].Value.ToString(), 26);
            WriteElement(r.Cells[2].Value.ToString(), 27);
            WriteElement(r.Cells[5].Value.ToString(), 30);
        }

        /// <summary>
        /// Only rows 1 to 3 are read. Each row is recomputed from row 0's Ro and temperature. When
        /// a row's text fails to parse, TryParse leaves its PPM at 0 but its R and R_Ro unchanged.
        /// </summary>
        private void buttonPpmEdits_Click(object sender, EventArgs e)
        {
            DataGridView g = dataGridViewPreview;
            if (g.Rows.Count < TableEntries) return;
            if (float.TryParse(g.Rows[1].Cells[5].Value.ToString(), out Table[1].PPM))
            {
                Table[1].R = CalculateFromPPM(Table[1].PPM, Table[0].Ro, Table[0].Filament, Table[1].Filament);
                Table[1].R_Ro = Table[1].R / Table[1].Ro;
            }
            if (float.TryParse(g.Rows[2].Cells[5].Value.ToString(), out Table[2].PPM))
            {
                Table[2].R = CalculateFromPPM(Table[2].PPM, Table[0].Ro, Table[0].Filament, Table[2].Filament);
                Table[2].R_Ro = Table[2].R / Table[2].Ro;
            }
            if (float.TryParse(g.Rows[3].Cells[5].Value.ToString(), out Table[3].PPM))
            {
                Table[3].R = CalculateFromPPM(Table[3].PPM, Table[0].Ro, Table[0].Filament, Table[3].Filament);
                Table[3].R_Ro = Table[3].R / Table[3].Ro;
            }
            BuildGrid();
        }

        /// <summary>
        /// Row 0's R cell is taken as the new cold resistance. It is copied into every row's Ro,
        /// and then rows 1 to 3 are recomputed from their existing PPMs. When the text fails to
        /// parse, only row 0's R changes, becoming 0.
        /// </summary>
        private void buttonRoEdits_Click(object sender, EventArgs e)
        {
            DataGridView g = dataGridViewPreview;
            if (g.Rows.Count < TableEntries) return;
            if (float.TryParse(g.Rows[0].Cells[3].Value.ToString(), out Table[0].R))
            {
                Table[0].Ro = Table[0].R;
                Table[1].Ro = Table[0].R;
                Table[2].Ro = Table[0].R;
                Table[3].Ro = Table[0].R;
                Table[1].R = CalculateFromPPM(Table[1].PPM, Table[0].Ro, Table[0].Filament, Table[1].Filament);
                Table[1].R_Ro = Table[1].R / Table[1].Ro;
                Table[2].R = CalculateFromPPM(Table[2].PPM, Table[0].Ro, Table[0].Filament, Table[2].Filament);
                Table[2].R_Ro = Table[2].R / Table[2].Ro;
                Table[3].R = CalculateFromPPM(Table[3].PPM, Table[0].Ro, Table[0].Filament, Table[3].Filament);
                Table[3].R_Ro = Table[3].R / Table[3].Ro;
            }
            BuildGrid();
        }

        /// <summary>
        /// The new R of each of rows 1 to 3 sets its PPM against row 0. R_Ro uses the row's own Ro,
        /// which matches row 0 only after a build, load or Ro edit.
        /// </summary>
        private void buttonREdits_Click(object sender, EventArgs e)
        {
            DataGridView g = dataGridViewPreview;
            if (g.Rows.Count < TableEntries) return;
            if (float.TryParse(g.Rows[1].Cells[3].Value.ToString(), out Table[1].R))
            {
                Table[1].PPM = CalculateFromR(Table[1].R, Table[0].Ro, Table[0].Filament, Table[1].Filament);
                Table[1].R_Ro = Table[1].R / Table[1].Ro;
            }
            if (float.TryParse(g.Rows[2].Cells[3].Value.ToString(), out Table[2].R))
            {
                Table[2].PPM = CalculateFromR(Table[2].R , Table[0].Ro, Table[0].Filament, Table[2].Filament);
                Table[2].R_Ro = Table[2].R / Table[2].Ro;
            }
            if (float.TryParse(g.Rows[3].Cells[3].Value.ToString(), out Table[3].R))
            {
                Table[3].PPM = CalculateFromR(Table[3].R, Table[0].Ro, Table[0].Filament, Table[3].Filament);
                Table[3].R_Ro = Table[3].R / Table[3].Ro;
            }
            BuildGrid();

        }

        /// <summary>
        /// Row 0's temperature must parse, or no other row is updated. Each later row keeps its PPM
        /// and gets a new R at its parsed temperature.
        /// </summary>
        private void buttonT_Edits_Click(object sender, EventArgs e)
        {
            DataGridView g = dataGridViewPreview;
            if (g.Rows.Count < TableEntries) return;
            if (!float.TryParse(g.Rows[0].Cells[1].Value.ToString(), out Table[0].Filament))
            {
                return;
            }
            g = dataGridViewPreview;
            if (float.TryParse(g.Rows[1].Cells[1].Value.ToString(), out Table[1].Filament))
            {
                Table[1].R = CalculateFromPPM(Table[1].PPM, Table[0].Ro, Table[0].Filament, Table[1].Filament);
                Table[1].R_Ro = Table[1].R / Table[1].Ro;
            }
            if (float.TryParse(g.Rows[2].Cells[1].Value.ToString(), out Table[2].Filament))
            {
                Table[2].R = CalculateFromPPM(Table[2].PPM, Table[0].Ro, Table[0].Filament, Table[2].Filament);
                Table[2].R_Ro = Table[2].R / Table[2].Ro;
            }
            if (float.TryParse(g.Rows[3].Cells[1].Value.ToString(), out Table[3].Filament))
            {
                Table[3].R = CalculateFromPPM(Table[3].PPM, Table[0].Ro, Table[0].Filament, Table[3].Filament);
                Table[3].R_Ro = Table[3].R / Table[3].Ro;
            }
            BuildGrid();

        }

        /// <summary>
        /// R is rebuilt as the ratio times the row's own Ro, and PPM is then derived from that R
        /// against row 0.
        /// </summary>
        private void buttonR_Ro_Edits_Click(object sender, EventArgs e)
        {
            DataGridView g = dataGridViewPreview;
            if (g.Rows.Count < TableEntries) return;
            if (float.TryParse(g.Rows[1].Cells[2].Value.ToString(), out Table[1].R_Ro))
            {
                Table[1].R = Table[1].R_Ro * Table[1].Ro;

                Table[1].PPM = CalculateFromR(Table[1].R, Table[0].Ro, Table[0].Filament, Table[1].Filament);
            }
            if (float.TryParse(g.Rows[2].Cells[2].Value.ToString(), out Table[2].R_Ro))
            {
                Table[2].R = Table[2].R_Ro * Table[2].Ro;

                Table[2].PPM = CalculateFromR(Table[2].R, Table[0].Ro, Table[0].Filament, Table[2].Filament);
            }
            if (float.TryParse(g.Rows[3].Cells[2].Value.ToString(), out Table[3].R_Ro))
            {
                Table[3].R = Table[3].R_Ro * Table[3].Ro;

                Table[3].PPM = CalculateFromR(Table[3].R, Table[0].Ro, Table[0].Filament, Table[3].Filament);
            }
            BuildGrid();
        }
    }
}
