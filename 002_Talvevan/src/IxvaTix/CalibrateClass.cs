/*
 * Runs a two-point calibration of heater voltage, terminal voltage and current for a multi-channel
 * device. Start clears the sample lists and enables a 500 ms timer, and each tick appends the raw
 * and peak ADC counts of zones 0 and 1 to the first two channel entries. CaptureHigh and
 * CaptureLow average those lists into high and low count pairs. Calculate turns the pairs and the
 * reference volts and amps into slope and offset terms, and Commit or WriteGrid queue them as
 * WriteSingle transactions. RefreshGrid shows live and stored values in a DataGridView, and
 * ReadResponse stores coefficients read back from the device.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Collections.Generic;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Holds per-channel calibration state in Cal and drives both the UI grid and the device
    /// writes. Channel indexing differs by method: Calculate and ReadResponse take a 1-based
    /// channel, while Commit, WriteGrid and the write helpers take a 0-based one and add 1 when
    /// building the transaction instance.
    /// </summary>
    public class CalibrateClass
    {
        /// <summary>
        /// Marker kept in a grid row's Tag for display-only rows. Other byte tags are device member
        /// numbers, and string tags name locally entered setpoints, so 255 must not be used as a
        /// real member number in the grid.
        /// </summary>
        const byte READ_ONLY = 255;
        /// <summary>
        /// Device shown by RefreshGrid, which returns early while this is null. Commit, WriteGrid
        /// and ToggleCalEnable use the device passed to them rather than this field.
        /// </summary>
        public DeviceClass Device;
        /// <summary>
        /// Eight channel entries. Calculate and ReadResponse reach them as channel minus one, but
        /// the sampling timer and the grid only touch entries 0 and 1.
        /// </summary>
        public List<CalChannelClass> Cal;
        /// <summary>
        /// Local record of the last state sent by ToggleCalEnable. It starts false, so the first
        /// toggle sends the enable word. It is flipped before the write is queued and is never
        /// confirmed against the device.
        /// </summary>
        bool CalibrationEnabled;
        /// <summary>
        /// Windows Forms timer, so ticks run on the UI thread and do not overlap the grid methods
        /// that read the same lists.
        /// </summary>
        System.Windows.Forms.Timer ExecuteTimer;

        /// <summary>
        /// Builds the eight channel entries and a timer that stays disabled until Start is called.
        /// </summary>
        public CalibrateClass()
        {
            Cal = new List<CalChannelClass>();

            Cal.Add(new CalChannelClass());  //Channel 1
            Cal.Add(new CalChannelClass());  //Channel 2
            Cal.Add(new CalChannelClass());  //Channel 3
            Cal.Add(new CalChannelClass());  //Channel 4
            Cal.Add(new CalChannelClass());  //Channel 5
            Cal.Add(new CalChannelClass());  //Channel 6
            Cal.Add(new CalChannelClass());  //Channel 7
            Cal.Add(new CalChannelClass());  //Channel 8

            // The 500 ms interval sets the sampling rate: ten seconds of collection gives about 20
            // samples per list to average.
            ExecuteTimer = new System.Windows.Forms.Timer();
            ExecuteTimer.Interval = 500;
            ExecuteTimer.Tick += ExecuteTimer_Tick;
        }

        /// <summary>
        /// Appends one sample of the current raw and peak counts to each average list of channels 1
        /// and 2. Zone 0 feeds entry 0 and zone 1 feeds entry 1. The lists grow without bound until
        /// Start clears them, so a long run keeps adding memory.
        /// </summary>
        void ExecuteTimer_Tick(object sender, EventArgs e)
        {
            Cal[0].AveSensedVoltCounts.Add((ulong)Cal[0].AtsRef.AtsZone[0].SensedVoltageCounts);
            Cal[0].AveTerminalVoltCounts.Add((ulong)Cal[0].AtsRef.AtsZone[0].TerminalVoltageCounts);
            Cal[0].AveAmpCounts.Add((ulong)Cal[0].AtsRef.AtsZone[0].CurrentCounts);

            Cal[1].AveSensedVoltCounts.Add((ulong)Cal[1].AtsRef.AtsZone[1].SensedVoltageCounts);
            Cal[1].AveTerminalVoltCounts.Add((ulong)Cal[0].AtsRef.AtsZone[1].TerminalVoltageCounts);
            Cal[1].AveAmpCounts.Add((ulong)Cal[1].AtsRef.AtsZone[1].CurrentCounts);

            // Peak counts are collected in their own lists so that CaptureHigh and CaptureLow can
            // derive a separate peak calibration from the same run.
            Cal[0].AveSensedVoltCountsPeak.Add((ulong)Cal[0].AtsRef.AtsZone[0].SensedVoltageCountsPeak);
            Cal[0].AveTerminalVoltCountsPeak.Add((ulong)Cal[0].AtsRef.AtsZone[0].TerminalVoltageCountsPeak);
            Cal[0].AveAmpCountsPeak.Add((ulong)Cal[0].AtsRef.AtsZone[0].CurrentCountsPeak);

            Cal[1].AveSensedVoltCountsPeak.Add((ulong)Cal[1].AtsRef.AtsZone[1].SensedVoltageCountsPeak);
            Cal[1].AveTerminalVoltCountsPeak.Add((ulong)Cal[0].AtsRef.AtsZone[1].TerminalVoltageCountsPeak);
            Cal[1].AveAmpCountsPeak.Add((ulong)Cal[1].AtsRef.AtsZone[1].CurrentCountsPeak);
        }

        /// <summary>
        /// Discards samples from any earlier run and then resumes sampling. Because CaptureHigh and
        /// CaptureLow average the same lists, Start must be called again between the high and low
        /// captures, or the low average will include the high-level samples.
        /// </summary>
        public void Start()
        {
            Cal[0].AveSensedVoltCounts.Clear();
            Cal[0].AveTerminalVoltCounts.Clear();
            Cal[0].AveAmpCounts.Clear();
            Cal[1].AveSensedVoltCounts.Clear();
            Cal[1].AveAmpCounts.Clear();
            Cal[1].AveTerminalVoltCounts.Clear();

            Cal[0].AveSensedVoltCountsPeak.Clear();
            Cal[0].AveTerminalVoltCountsPeak.Clear();
            Cal[0].AveAmpCountsPeak.Clear();
            Cal[1].AveSensedVoltCountsPeak.Clear();
            Cal[1].AveAmpCountsPeak.Clear();
            Cal[1].AveTerminalVoltCountsPeak.Clear();

            // Enabling the timer comes after the clears, so the first tick of the new run writes
            // into empty lists.
            ExecuteTimer.Enabled = true;
        }

        /// <summary>
        /// Only pauses sampling. The collected lists are kept, so a capture after Stop still
        /// averages them.
        /// </summary>
        public void Stop()
        {
            ExecuteTimer.Enabled = false;
        }

        /// <summary>
        /// Stores the averaged counts as the high calibration point for channels 1 and 2. Each
        /// Average needs at least one sample, because Enumerable.Average throws on an empty
        /// sequence. Convert.ToInt64 throws if a count exceeds long.MaxValue. The uint cast
        /// truncates, so an average of 1234.7 becomes 1234.
        /// </summary>
        public void CaptureHigh()
        {
            Cal[0].HighVoltCounts = (uint)Cal[0].AveSensedVoltCounts.Average(num => Convert.ToInt64(num));
            Cal[0].HighTerminalVoltCounts = (uint)Cal[0].AveTerminalVoltCounts.Average(num => Convert.ToInt64(num));
            Cal[0].HighAmpsCounts = (uint)Cal[0].AveAmpCounts.Average(num => Convert.ToInt64(num));

            Cal[1].HighVoltCounts = (uint)Cal[1].AveSensedVoltCounts.Average(num => Convert.ToInt64(num));
            Cal[1].HighAmpsCounts = (uint)Cal[1].AveAmpCounts.Average(num => Convert.ToInt64(num));
            Cal[1].HighTerminalVoltCounts = (uint)Cal[1].AveTerminalVoltCounts.Average(num => Convert.ToInt64(num));

            Cal[0].HighVoltCountsPeak = (uint)Cal[0].AveSensedVoltCountsPeak.Average(num => Convert.ToInt64(num));
            Cal[0].HighTerminalVoltCountsPeak = (uint)Cal[0].AveTerminalVoltCountsPeak.Average(num => Convert.ToInt64(num));
            Cal[0].HighAmpsCountsPeak = (uint)Cal[0].AveAmpCountsPeak.Average(num => Convert.ToInt64(num));

            Cal[1].HighVoltCountsPeak = (uint)Cal[1].AveSensedVoltCountsPeak.Average(num => Convert.ToInt64(num));
            Cal[1].HighAmpsCountsPeak = (uint)Cal[1].AveAmpCountsPeak.Average(num => Convert.ToInt64(num));
            Cal[1].HighTerminalVoltCountsPeak = (uint)Cal[1].AveTerminalVoltCountsPeak.Average(num => Convert.ToInt64(num));
        }

        /// <summary>
        /// Same as CaptureHigh but fills the low calibration point. It reads the same sample lists,
        /// so it must follow a fresh Start taken at the low level.
        /// </summary>
        public void CaptureLow()
        {
            Cal[0].LowVoltCounts = (uint)Cal[0].AveSensedVoltCounts.Average(num => Convert.ToInt64(num));
            Cal[0].LowTerminalVoltCounts = (uint)Cal[0].AveTerminalVoltCounts.Average(num => Convert.ToInt64(num));
            Cal[0].LowAmpsCounts = (uint)Cal[0].AveAmpCounts.Average(num => Convert.ToInt64(num));

            Cal[1].LowVoltCounts = (uint)Cal[1].AveSensedVoltCounts.Average(num => Convert.ToInt64(num));
            Cal[1].LowAmpsCounts = (uint)Cal[1].AveAmpCounts.Average(num => Convert.ToInt64(num));
            Cal[1].LowTerminalVoltCounts = (uint)Cal[1].AveTerminalVoltCounts.Average(num => Convert.ToInt64(num));

            Cal[0].LowVoltCountsPeak = (uint)Cal[0].AveSensedVoltCountsPeak.Average(num => Convert.ToInt64(num));
            Cal[0].LowTerminalVoltCountsPeak = (uint)Cal[0].AveTerminalVoltCountsPeak.Average(num => Convert.ToInt64(num));
            Cal[0].LowAmpsCountsPeak = (uint)Cal[0].AveAmpCountsPeak.Average(num => Convert.ToInt64(num));

            Cal[1].LowVoltCountsPeak = (uint)Cal[1].AveSensedVoltCountsPeak.Average(num => Convert.ToInt64(num));
            Cal[1].LowAmpsCountsPeak = (uint)Cal[1].AveAmpCountsPeak.Average(num => Convert.ToInt64(num));
            Cal[1].LowTerminalVoltCountsPeak = (uint)Cal[1].AveTerminalVoltCountsPeak.Average(num => Convert.ToInt64(num));
        }

        /// <summary>
        /// Fits a straight line value = M × counts + B through the high and low points, once each
        /// for sensed volts, terminal volts and amps, in both normal and peak form. Channel is
        /// 1-based here. Example: HiVolts 10, LoVolts 2, HighVoltCounts 3000, LowVoltCounts 1000
        /// gives VoltsM = 8 / 2000 = 0.004 and VoltsB = 10 − 0.004 × 3000 = −2.
        /// </summary>
        public void Calculate(byte Channel)
        {
            CalChannelClass CalChl = Cal[Channel - 1];

            // When high and low counts are equal the division is skipped, so the slope keeps
            // whatever value it had before.
            if (CalChl.HighVoltCounts - CalChl.LowVoltCounts != 0)
            {
                CalChl.VoltsM = (CalChl.HiVolts - CalChl.LoVolts) / (float)(CalChl.HighVoltCounts - CalChl.LowVoltCounts);
            }
            if (CalChl.HighVoltCountsPeak - CalChl.LowVoltCountsPeak != 0)
            {
                CalChl.VoltsMPeak = (CalChl.HiVolts - CalChl.LoVolts) / (float)(CalChl.HighVoltCountsPeak - CalChl.LowVoltCountsPeak);
            }
            // The offset is computed even when the slope was skipped, using the slope that is
            // already stored. With a never-set slope of 0 this makes the offset equal to HiVolts.
            CalChl.VoltsB = CalChl.HiVolts - CalChl.VoltsM * CalChl.HighVoltCounts;
            CalChl.VoltsBPeak = CalChl.HiVolts - CalChl.VoltsMPeak * CalChl.HighVoltCountsPeak;

            if (CalChl.HighTerminalVoltCounts - CalChl.LowTerminalVoltCounts != 0)
            {
                CalChl.TermVoltsM = (CalChl.HiVolts - CalChl.LoVolts) / (float)(CalChl.HighTerminalVoltCounts - CalChl.LowTerminalVoltCounts);
            }
            if (CalChl.HighTerminalVoltCountsPeak - CalChl.LowTerminalVoltCountsPeak != 0)
            {
                CalChl.TermVoltsMPeak = (CalChl.HiVolts - CalChl.LoVolts) / (float)(CalChl.HighTerminalVoltCountsPeak - CalChl.LowTerminalVoltCountsPeak);
            }
            CalChl.TermVoltsB = CalChl.HiVolts - CalChl.TermVoltsM * CalChl.HighTerminalVoltCounts;
            CalChl.TermVoltsBPeak = CalChl.HiVolts - CalChl.TermVoltsMPeak * CalChl.HighTerminalVoltCountsPeak;


            // In this class HiAmps and LoAmps are set only by RefreshGrid, from the reference
            // volts and the load resistance. RefreshGrid must therefore have run since those
            // inputs last changed, or the current fit uses stale amps.
            if (CalChl.HighAmpsCounts - CalChl.LowAmpsCounts != 0)
            {
                CalChl.AmpsM = (CalChl.HiAmps - CalChl.LoAmps) / (float)(CalChl.HighAmpsCounts - CalChl.LowAmpsCounts);
            }
            if (CalChl.HighAmpsCountsPeak - CalChl.LowAmpsCountsPeak != 0)
            {
                CalChl.AmpsMPeak = (CalChl.HiAmps - CalChl.LoAmps) / (float)(CalChl.HighAmpsCountsPeak - CalChl.LowAmpsCountsPeak);
            }
            CalChl.AmpsB = CalChl.HiAmps - CalChl.AmpsM * CalChl.HighAmpsCounts;
            CalChl.AmpsBPeak = CalChl.HiAmps - CalChl.AmpsMPeak * CalChl.HighAmpsCountsPeak;
        }

        /// <summary>
        /// Queues the computed coefficients for one channel to calibration class 211. Channel is
        /// 0-based here: it indexes Cal directly and becomes instance Channel + 1 in
        /// WriteCalibrationMembers. The normal and peak sets are checked and written independently,
        /// so one set can still be sent when the other is rejected.
        /// </summary>
        public void Commit(byte Channel, TransactionManagerClass TransManager, DeviceClass Device)
        {
            CalChannelClass Chl = Cal[Channel];

            // A gain or offset of exactly zero is taken to mean High, Low and Calculate have not
            // all run. The terminal-voltage terms are not part of this check.
            if ((Chl.VoltsM == 0) || (Chl.VoltsB == 0) || (Chl.AmpsM == 0) || (Chl.AmpsB == 0))
            {
                System.Windows.Forms.MessageBox.Show("Null calibration values, please complete High and Low");
            }
            else
            {
                // The member numbers match the cases in ReadResponse: 84 and 85 come back as VGain
                // and VOffset, 88 and 89 as IGain and IOffset, and 80 and 81 as VTermGain and
                // VTermOffset.
                WriteCalibrationMembers(TransManager, Device, Channel, 84, Chl.VoltsM, "Float");
                WriteCalibrationMembers(TransManager, Device, Channel, 85, Chl.VoltsB, "Float");
                WriteCalibrationMembers(TransManager, Device, Channel, 88, Chl.AmpsM, "Float");
                WriteCalibrationMembers(TransManager, Device, Channel, 89, Chl.AmpsB, "Float");
                WriteCalibrationMembers(TransManager, Device, Channel, 80, Chl.TermVoltsM, "Float");
                WriteCalibrationMembers(TransManager, Device, Channel, 81, Chl.TermVoltsB, "Float");
            }

            if ((Chl.VoltsMPeak == 0) || (Chl.VoltsBPeak == 0) || (Chl.AmpsMPeak == 0) || (Chl.AmpsBPeak == 0))
            {
                System.Windows.Forms.MessageBox.Show("Null peak calibration values, please complete High and Low.  If already completed, peak values are not present in firmware.");
            }
            else
            {
                // The peak members pair the same way in ReadResponse: 112 and 113 as VGainPeak and
                // VOffsetPeak, 116 and 117 as IGainPeak and IOffsetPeak, and 108 and 109 as
                // VTermGainPeak and VTermOffsetPeak.
                WriteCalibrationMembers(TransManager, Device, Channel, 112, Chl.VoltsMPeak, "Float");
                WriteCalibrationMembers(TransManager, Device, Channel, 113, Chl.VoltsBPeak, "Float");
                WriteCalibrationMembers(TransManager, Device, Channel, 116, Chl.AmpsMPeak, "Float");
                WriteCalibrationMembers(TransManager, Device, Channel, 117, Chl.AmpsBPeak, "Float");
                WriteCalibrationMembers(TransManager, Device, Channel, 108, Chl.TermVoltsMPeak, "Float");
                WriteCalibrationMembers(TransManager, Device, Channel, 109, Chl.TermVoltsBPeak, "Float");
            }
        }


        /// <summary>
        /// Integer mean of a sample list, used by the grid's average rows. An empty list returns 0
        /// instead of letting Average throw. The cast truncates, so samples 1 and 2 average 1.5 and
        /// show as 1.
        /// </summary>
        ulong Ave(List<ulong> List)
        {
            if(List.Count() < 1)
                return 0;

            double XX = List.Average(num => Convert.ToInt64(num));
            return (ulong)XX;
        }

        /// <summary>
        /// Sample standard deviation with n − 1 in the divisor, truncated to a whole count.
        /// Example: samples 2, 4, 4, 4, 5, 5, 7 and 9 have mean 5 and squared deviations summing to
        /// 32, and sqrt(32 / 7) ≈ 2.14 returns 2. An empty list returns 0.
        /// </summary>
        ulong StdDev(List<ulong> List)
        {
            if (List.Count() < 1)
                return 0;

            double Avg = List.Average(num => Convert.ToInt64(num));
            double Num = List.Sum(d => Math.Pow((double)d - Avg, 2));
            double XX = Math.Sqrt(Num / (List.Count() - 1));

            return (ulong)XX;
        }

        /// <summary>
        /// Rewrites a fixed sequence of rows with labels in column 0, channel 1 and channel 2
        /// values in columns 1 and 2, and units in column 3. Columns 4 and 5 are entry cells read
        /// back by WriteGrid. Each row's Tag tells WriteGrid what an entry there means. As a side
        /// effect, HiAmps and LoAmps are recomputed for both channels.
        /// </summary>
        public void RefreshGrid(System.Windows.Forms.DataGridView Grid)
        {
            int IDX = 0;
            System.Drawing.Color Color = System.Drawing.Color.Black;
            System.Drawing.Color Color2 = System.Drawing.Color.Crimson;

            if (Grid == null)
                return;

            if (Device == null)
                return;

            // Rows are added only while there are fewer than 61, so later refreshes reuse the same
            // rows in the same order. The row positions, not the labels, are what stay fixed.
            while (Grid.Rows.Count < 61)
                Grid.Rows.Add();

            // Black marks normal-value rows and Crimson (Color2) marks peak rows throughout. The
            // group colour is switched at each section divider.
            Color = System.Drawing.Color.Black;

            System.Windows.Forms.DataGridViewRow Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Heater Voltage";
            Row.Cells[3].Value = "V";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].FilteredHeaterVoltage.ToString("F3");
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].FilteredHeaterVoltage.ToString("F3");


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Heater Voltage";
            Row.Cells[3].Value = "V PK";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].LoadVoltageSensePeak.ToString("F3");
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].LoadVoltageSensePeak.ToString("F3");


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Sensed Volt Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].SensedVoltageCounts.ToString();
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].SensedVoltageCounts.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Sensed Volt Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].SensedVoltageCountsPeak.ToString();
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].SensedVoltageCountsPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Terminal Volt Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].TerminalVoltageCounts.ToString();
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].TerminalVoltageCounts.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Terminal Volt Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].TerminalVoltageCountsPeak.ToString();
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].TerminalVoltageCountsPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Terminal Voltage";
            Row.Cells[3].Value = "V";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].TerminalVoltage.ToString();
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].TerminalVoltage.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Terminal Voltage";
            Row.Cells[3].Value = "V PK";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].LoadTerminalVoltagePeak.ToString();
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].LoadTerminalVoltagePeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Load Voltage Gain";
            Row.Cells[3].Value = "V/cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            // From here on a byte Tag is the device member number that WriteGrid writes when the
            // user enters a value in this row. For example, a value typed here goes to member 84
            // of class 211.
            Row.Tag = (byte)84;

            Row.Cells[1].Value = Cal[0].VGain.ToString();
            Row.Cells[2].Value = Cal[1].VGain.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Load Voltage Gain";
            Row.Cells[3].Value = "V/cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = (byte)112;

            Row.Cells[1].Value = Cal[0].VGainPeak.ToString();
            Row.Cells[2].Value = Cal[1].VGainPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Load Voltage Offset";
            Row.Cells[3].Value = "V";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = (byte)85;

            Row.Cells[1].Value = Cal[0].VOffset.ToString("F3");
            Row.Cells[2].Value = Cal[1].VOffset.ToString("F3");


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Load Voltage Offset";
            Row.Cells[3].Value = "V PK";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = (byte)113;

            Row.Cells[1].Value = Cal[0].VOffsetPeak.ToString("F3");
            Row.Cells[2].Value = Cal[1].VOffsetPeak.ToString("F3");


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Terminal Voltage Gain";
            Row.Cells[3].Value = "V/cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = (byte)80;

            Row.Cells[1].Value = Cal[0].VTermGain.ToString();
            Row.Cells[2].Value = Cal[1].VTermGain.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Term Voltage Gain";
            Row.Cells[3].Value = "V/cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = (byte)108;

            Row.Cells[1].Value = Cal[0].VTermGainPeak.ToString();
            Row.Cells[2].Value = Cal[1].VTermGainPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Terminal Voltage Offset";
            Row.Cells[3].Value = "V";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = (byte)81;

            Row.Cells[1].Value = Cal[0].VTermOffset.ToString("F3");
            Row.Cells[2].Value = Cal[1].VTermOffset.ToString("F3");


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Term Voltage Offset";
            Row.Cells[3].Value = "V PK";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = (byte)109;

            Row.Cells[1].Value = Cal[0].VTermOffsetPeak.ToString("F3");
            Row.Cells[2].Value = Cal[1].VTermOffsetPeak.ToString("F3");


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Line Voltage Gain";
            Row.Cells[3].Value = "V/cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = (byte)96;

            Row.Cells[1].Value = Cal[0].VLineGain.ToString();
            Row.Cells[2].Value = Cal[1].VLineGain.ToString();

            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Line Voltage Gain";
            Row.Cells[3].Value = "V/cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = (byte)124;

            Row.Cells[1].Value = Cal[0].VLineGain.ToString();
            Row.Cells[2].Value = Cal[1].VLineGain.ToString();
            //----------------------------------------------------------------------------------------
            Color = System.Drawing.Color.Blue;

            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Heater Current";
            Row.Cells[3].Value = "A";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            // Current readings are shown with three decimals through "F3", like the voltages
            // above.
            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].FilteredHeaterCurrent.ToString("F3");
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].FilteredHeaterCurrent.ToString("F3");


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Heater Current";
            Row.Cells[3].Value = "A PK";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].LoadCurrentPeak.ToString("F3");
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].LoadCurrentPeak.ToString("F3");


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Current Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].CurrentCounts.ToString();
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].CurrentCounts.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Current Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].CurrentCountsPeak.ToString();
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].CurrentCountsPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Current Gain";
            Row.Cells[3].Value = "A/cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = (byte)88;

            Row.Cells[1].Value = Cal[0].IGain.ToString();
            Row.Cells[2].Value = Cal[1].IGain.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Current Offset";
            Row.Cells[3].Value = "A";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = (byte)89;

            Row.Cells[1].Value = Cal[0].IOffset.ToString("F3");
            Row.Cells[2].Value = Cal[1].IOffset.ToString("F3");


            //----------------------------------------------------------------------------------------
            Color = System.Drawing.Color.Brown;

            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Manual Power";
            Row.Cells[3].Value = "%";
            Row.DefaultCellStyle.ForeColor = Color;
            // Tag 33 is the one member that WriteGrid sends through WriteModelMembers to class 129
            // instead of to the calibration class.
            Row.Tag = (byte)33;

            // Channel 1's value is read without checking Valid, while channel 2 is filled only
            // when its parameter reports Valid. Otherwise column 2 keeps whatever it held before.
            Row.Cells[1].Value = Device.FindParamViaCMI(129, 33, 1).Value.Float.ToString("F2");

            if (Device.FindParamViaCMI(129, 33, 2).Valid)
                Row.Cells[2].Value = Device.FindParamViaCMI(129, 33, 2).Value.Float.ToString("F2");

            //----------------------------------------------------------------------------------------
            Color = System.Drawing.Color.Purple;

            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Heater Resistance";
            Row.Cells[3].Value = "Ohms";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AtsRef.AtsZone[0].FilteredHeaterResistance.ToString("F3");
            Row.Cells[2].Value = Cal[1].AtsRef.AtsZone[1].FilteredHeaterResistance.ToString("F3");

            //----------------------------------------------------------------------------------------
            Color = System.Drawing.Color.Green;

            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Ave Voltage Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            // These rows show the running average of the samples collected since the last Start,
            // using Ave, so an empty list shows 0.
            Row.Cells[1].Value = Ave(Cal[0].AveSensedVoltCounts).ToString();
            Row.Cells[2].Value = Ave(Cal[1].AveSensedVoltCounts).ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Ave Voltage Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Ave(Cal[0].AveSensedVoltCountsPeak).ToString();
            Row.Cells[2].Value = Ave(Cal[1].AveSensedVoltCountsPeak).ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Ave Terminal Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Ave(Cal[0].AveTerminalVoltCounts).ToString();
            Row.Cells[2].Value = Ave(Cal[1].AveTerminalVoltCounts).ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Ave Terminal Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Ave(Cal[0].AveTerminalVoltCountsPeak).ToString();
            Row.Cells[2].Value = Ave(Cal[1].AveTerminalVoltCountsPeak).ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Hi Volts";
            Row.Cells[3].Value = "V";
            Row.DefaultCellStyle.ForeColor = Color;
            // String tags mark local inputs: WriteGrid parses the entry into HiVolts, LoVolts or
            // LoadResistance of Cal instead of writing to the device.
            Row.Tag = "HI_VOLTS";

            Row.Cells[1].Value = Cal[0].HiVolts.ToString("F3");
            Row.Cells[2].Value = Cal[1].HiVolts.ToString("F3");


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Lo Volts";
            Row.Cells[3].Value = "V";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = "LO_VOLTS";

            Row.Cells[1].Value = Cal[0].LoVolts.ToString("F3");
            Row.Cells[2].Value = Cal[1].LoVolts.ToString("F3");


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Load Resistance";
            Row.Cells[3].Value = "Ohms";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = "LOAD_RESISTANCE";

            Row.Cells[1].Value = Cal[0].LoadResistance.ToString("F3");
            Row.Cells[2].Value = Cal[1].LoadResistance.ToString("F3");


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Ave Amp Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            // Guarded inline Average gives the same empty-list result as Ave, but "F0" rounds the
            // mean instead of truncating it. For example, 1234.6 shows as 1235.
            if (Cal[0].AveAmpCounts.Count > 0)
            {
                Row.Cells[1].Value = Cal[0].AveAmpCounts.Average(num => Convert.ToInt64(num)).ToString("F0");
            }
            else
            {
                Row.Cells[1].Value = 0;
            }

            if (Cal[1].AveAmpCounts.Count > 0)
            {
                Row.Cells[2].Value = Cal[1].AveAmpCounts.Average(num => Convert.ToInt64(num)).ToString("F0");
            }
            else
            {
                Row.Cells[2].Value = 0;
            }


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Ave Amp Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            if (Cal[0].AveAmpCountsPeak.Count > 0)
            {
                Row.Cells[1].Value = Cal[0].AveAmpCountsPeak.Average(num => Convert.ToInt64(num)).ToString("F0");
            }
            else
            {
                Row.Cells[1].Value = 0;
            }

            if (Cal[1].AveAmpCountsPeak.Count > 0)
            {
                Row.Cells[2].Value = Cal[1].AveAmpCountsPeak.Average(num => Convert.ToInt64(num)).ToString("F0");
            }
            else
            {
                Row.Cells[2].Value = 0;
            }

            // Derives the reference current by Ohm's law whenever a load resistance has been
            // entered. For example, HiVolts 24 with LoadResistance 12 gives HiAmps 2. A zero
            // resistance leaves HiAmps unchanged.
            if (Cal[0].LoadResistance != 0)
                Cal[0].HiAmps = Cal[0].HiVolts / Cal[0].LoadResistance;

            if (Cal[1].LoadResistance != 0)
                Cal[1].HiAmps = Cal[1].HiVolts / Cal[1].LoadResistance;

            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "High Amps";
            Row.Cells[3].Value = "A";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].HiAmps.ToString("F3");
            Row.Cells[2].Value = Cal[1].HiAmps.ToString("F3");


            // LoAmps is derived the same way, so the current fit in Calculate depends on the volts
            // and resistance set in this grid.
            if (Cal[0].LoadResistance != 0)
                Cal[0].LoAmps = Cal[0].LoVolts / Cal[0].LoadResistance;

            if (Cal[1].LoadResistance != 0)
                Cal[1].LoAmps = Cal[1].LoVolts / Cal[1].LoadResistance;

            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Lo Amps";
            Row.Cells[3].Value = "A";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].LoAmps.ToString("F3");
            Row.Cells[2].Value = Cal[1].LoAmps.ToString("F3");


            // Purple marks the captured high and low count points that Calculate uses.
            Color = System.Drawing.Color.Purple;
            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Hi Volt Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].HighVoltCounts.ToString();
            Row.Cells[2].Value = Cal[1].HighVoltCounts.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Hi Volt Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].HighVoltCountsPeak.ToString();
            Row.Cells[2].Value = Cal[1].HighVoltCountsPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Hi Amps Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].HighAmpsCounts.ToString();
            Row.Cells[2].Value = Cal[1].HighAmpsCounts.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Hi Amps Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].HighAmpsCountsPeak.ToString();
            Row.Cells[2].Value = Cal[1].HighAmpsCountsPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Hi VTerm Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].HighTerminalVoltCounts.ToString();
            Row.Cells[2].Value = Cal[1].HighTerminalVoltCounts.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Hi VTerm Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].HighTerminalVoltCountsPeak.ToString();
            Row.Cells[2].Value = Cal[1].HighTerminalVoltCountsPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Lo Volt Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].LowVoltCounts.ToString();
            Row.Cells[2].Value = Cal[1].LowVoltCounts.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Lo Volt Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].LowVoltCountsPeak.ToString();
            Row.Cells[2].Value = Cal[1].LowVoltCountsPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Lo Amps Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].LowAmpsCounts.ToString();
            Row.Cells[2].Value = Cal[1].LowAmpsCounts.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Lo Amps Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].LowAmpsCountsPeak.ToString();
            Row.Cells[2].Value = Cal[1].LowAmpsCountsPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Lo VTerm Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].LowTerminalVoltCounts.ToString();
            Row.Cells[2].Value = Cal[1].LowTerminalVoltCounts.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak Lo VTerm Counts";
            Row.Cells[3].Value = "cnt";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].LowTerminalVoltCountsPeak.ToString();
            Row.Cells[2].Value = Cal[1].LowTerminalVoltCountsPeak.ToString();

            // DarkRed rows show the locally computed slope and offset terms that Commit would
            // send, as opposed to the device values shown in the gain and offset rows above.
            Color = System.Drawing.Color.DarkRed;
            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "V Gain";
            Row.Cells[3].Value = "";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].VoltsM.ToString();
            Row.Cells[2].Value = Cal[1].VoltsM.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak V Gain";
            Row.Cells[3].Value = "";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].VoltsMPeak.ToString();
            Row.Cells[2].Value = Cal[1].VoltsMPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "V Offset";
            Row.Cells[3].Value = "V";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].VoltsB.ToString();
            Row.Cells[2].Value = Cal[1].VoltsB.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak V Offset";
            Row.Cells[3].Value = "V PK";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].VoltsBPeak.ToString();
            Row.Cells[2].Value = Cal[1].VoltsBPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "I Gain";
            Row.Cells[3].Value = "";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AmpsM.ToString();
            Row.Cells[2].Value = Cal[1].AmpsM.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak I Gain";
            Row.Cells[3].Value = "";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AmpsMPeak.ToString();
            Row.Cells[2].Value = Cal[1].AmpsMPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "I Offset";
            Row.Cells[3].Value = "A";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AmpsB.ToString();
            Row.Cells[2].Value = Cal[1].AmpsB.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak I Offset";
            Row.Cells[3].Value = "A PK";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].AmpsBPeak.ToString();
            Row.Cells[2].Value = Cal[1].AmpsBPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "VTerm Gain";
            Row.Cells[3].Value = "";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].TermVoltsM.ToString();
            Row.Cells[2].Value = Cal[1].TermVoltsM.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak VTerm Gain";
            Row.Cells[3].Value = "";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].TermVoltsMPeak.ToString();
            Row.Cells[2].Value = Cal[1].TermVoltsMPeak.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "VTerm Offset";
            Row.Cells[3].Value = "V";
            Row.DefaultCellStyle.ForeColor = Color;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].TermVoltsB.ToString();
            Row.Cells[2].Value = Cal[1].TermVoltsB.ToString();


            Row = Grid.Rows[IDX++];
            Row.Cells[0].Value = "Peak VTerm Offset";
            Row.Cells[3].Value = "V PK";
            Row.DefaultCellStyle.ForeColor = Color2;
            Row.Tag = READ_ONLY;

            Row.Cells[1].Value = Cal[0].TermVoltsBPeak.ToString();
            Row.Cells[2].Value = Cal[1].TermVoltsBPeak.ToString();


            // Greys out and locks the entry columns of display-only rows. String-tagged rows and
            // member-tagged rows are left editable, and rows beyond those filled above have a null
            // Tag and are skipped.
            foreach (System.Windows.Forms.DataGridViewRow R in Grid.Rows)
            {
                if (R.Tag == null)
                    continue;

                // The string check must come before the byte cast below, because unboxing a string
                // Tag as byte throws InvalidCastException.
                if (R.Tag is string)
                {

                }
                else if ((byte)R.Tag == READ_ONLY)
                {
                    R.Cells[4].Style.BackColor = System.Drawing.Color.LightGray;
                    R.Cells[4].ReadOnly = true;
                    R.Cells[5].Style.BackColor = System.Drawing.Color.LightGray;
                    R.Cells[5].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Callback for read transactions. It copies the returned float of each recognised member
        /// into the matching coefficient of the channel given by the instance. Instances 1 to 8 map
        /// to Cal entries 0 to 7, and instances above 8 are ignored.
        /// </summary>
        public void ReadResponse(Transaction Trans)
        {
            if (Trans.Instance > 8)
                return;

            CalChannelClass CalChl = Cal[Trans.Instance - 1];

            foreach (CmiPoint Ptr in Trans.PointsList)
            {
                switch (Ptr.Member)
                {
                    case 84:
                        CalChl.VGain = Ptr.FloatValue;
                        break;

                    case 85:
                        CalChl.VOffset = Ptr.FloatValue;
                        break;

                    case 88:
                        CalChl.IGain = Ptr.FloatValue;
                        break;

                    case 89:
                        CalChl.IOffset = Ptr.FloatValue;
                        break;

                    case 80:
                        CalChl.VTermGain = Ptr.FloatValue;
                        break;

                    case 81:
                        CalChl.VTermOffset = Ptr.FloatValue;
                        break;

                    case 96:
                        CalChl.VLineGain = Ptr.FloatValue;
                        break;

                    case 97:
                        CalChl.VLineOffset = Ptr.FloatValue;
                        break;
                    //--------------------------------------------------------
                    case 112://0x70:
                        CalChl.VGainPeak = Ptr.FloatValue;
                        break;

                    case 113://0x71:
                        CalChl.VOffsetPeak = Ptr.FloatValue;
                        break;

                    case 116://0x74:
                        CalChl.IGainPeak = Ptr.FloatValue;
                        break;

                    case 117://0x75:
                        CalChl.IOffsetPeak = Ptr.FloatValue;
                        break;

                    case 108://0x6C:
                        CalChl.VTermGainPeak = Ptr.FloatValue;
                        break;

                    case 109://0x6D:
                        CalChl.VTermOffsetPeak = Ptr.FloatValue;
                        break;

                    // These member numbers are accepted but their values are discarded. Any number
                    // with no case is ignored as well.
                    case 82:
                        break;

                    case 83:

                        break;

                    case 86:

                        break;

                    case 87:

                        break;

                    case 110:

                        break;

                    case 111:

                        break;

                    case 114:

                        break;

                    case 115:

                        break;
                }
            }
        }

        /// <summary>
        /// Applies the user's entries from one grid column to local setpoints or device writes,
        /// then clears the entries. Channel is 0-based: column Channel + 4 is read, so channel 0
        /// uses column 4 and channel 1 uses column 5. Local setpoints go into Cal[Channel].
        /// </summary>
        public void WriteGrid(byte Channel, TransactionManagerClass TransManager, DeviceClass Device, System.Windows.Forms.DataGridView Grid)
        {
            float Float;
            byte B;
            // Entry column for the selected channel: 4 for the first channel, 5 for the second.
            int VIdx = Channel + 4;

            foreach (System.Windows.Forms.DataGridViewRow R in Grid.Rows)
            {
                if (R.Tag == null)
                    continue;

                if (R.Tag is string)
                {
                    // For local setpoints, a non-null entry is cleared whether or not it parsed. A
                    // value that does not parse is dropped without marking the cell.
                    if (R.Cells[VIdx].Value != null)
                    {
                        if (float.TryParse(R.Cells[VIdx].Value.ToString(), out Float))
                        {
                            switch ((string)R.Tag)
                            {
                                case "HI_VOLTS":
                                    Cal[Channel].HiVolts = Float;
                                    break;

                                case "LO_VOLTS":
                                    Cal[Channel].LoVolts = Float;
                                    break;

                                case "LOAD_RESISTANCE":
                                    Cal[Channel].LoadResistance = Float;
                                    break;
                            }
                        }
                        else
                        {

                        }

                        //Clear value if use edited
                        R.Cells[VIdx].Value = "";
                        // Copies column 2's per-cell foreground colour into the cleared entry so
                        // it no longer shows as edited.
                        R.Cells[VIdx].Style.ForeColor = R.Cells[2].Style.ForeColor;
                    }

                    continue;
                }

                // Any Tag that is neither null nor a string is expected to be a boxed byte.
                // Another type would throw here.
                B = (byte)R.Tag;

                // The background is reset before the entry is checked, so a cell turned red by an
                // earlier failed parse returns to normal on the next write.
                if (B == READ_ONLY)
                    R.Cells[VIdx].Style.BackColor = System.Drawing.Color.LightGray;
                else
                    R.Cells[VIdx].Style.BackColor = R.Cells[2].Style.BackColor;

                if (R.Cells[VIdx].Value != null)
                {
                    if (R.Cells[VIdx].Value.ToString() != "")
                    {
                        if (float.TryParse(R.Cells[VIdx].Value.ToString(), out Float))
                        {
                            // Member 33 goes to class 129 as instance Channel + 1. Every other
                            // member goes through WriteCalibrationMembers, which also adds 1 to
                            // the channel.
                            if ((byte)R.Tag == 33)
                            {
                                WriteModelMembers(TransManager, Device, (byte)(Channel + 1), B, Float, "Float");
                            }
                            else
                            {
                                WriteCalibrationMembers(TransManager, Device, Channel, B, Float, "Float");
                            }
                        }
                        else
                        {
                            // A value that does not parse is turned red and discarded, and nothing
                            // is sent for that row.
                            R.Cells[VIdx].Style.BackColor = System.Drawing.Color.Red;
                            R.Selected = false;
                        }
                        //Clear value if use edited
                        R.Cells[VIdx].Value = "";
                        R.Cells[VIdx].Style.ForeColor = R.Cells[2].Style.ForeColor;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one WriteSingle transaction for class 129 and hands it to the transaction
        /// manager's queue. The device address and both the EtherCAT and Watbus routes are copied
        /// from the device, so the manager can send it over whichever link exists. Nothing is
        /// queued when Device is null.
        /// </summary>
        void WriteModelMembers(TransactionManagerClass TransManager, DeviceClass Device, byte Instance, byte MemberNumber, float Value, string Type)
        {
            Transaction Trans = new Transaction();

            if (Device == null)
                return;

            Trans.Command = "WriteSingle";
            Trans.Instance = Instance;
            Trans.Class = 129;
            Trans.ReadCallback = WriteModelResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 129;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = Type;

            // Only "Float" and "Byte" fill a value. Any other type string queues a transaction
            // with no value set, and "Byte" truncates the float, so 3.9 is sent as 3.
            if (Type == "Float")
                Trans.FloatValue = Value;
            else if (Type == "Byte")
                Trans.ByteValue = (byte)Value;

            Trans.EcatDevice = Device.EtherCATDevice;

            // The fixed address is read only when an EtherCAT device is present, which avoids
            // dereferencing a null EtherCATDevice.
            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;

            TransManager.QueueRequest(Trans);
        }

        /// <summary>
        /// Completion callback for the writes in this class. Its body is empty, so write results
        /// are not checked here.
        /// </summary>
        void WriteModelResponse(Transaction Trans)
        {

        }

        /// <summary>
        /// Same as WriteModelMembers but targets calibration class 211, and it turns the 0-based
        /// channel into instance Channel + 1. Channel 0 therefore writes instance 1, the instance
        /// ReadResponse stores into Cal[0].
        /// </summary>
        void WriteCalibrationMembers(TransactionManagerClass TransManager, DeviceClass Device, byte Channel, byte MemberNumber, float Value, string Type)
        {
            Transaction Trans = new Transaction();

            if (Device == null)
                return;

            Trans.Command = "WriteSingle";
            Trans.Instance = (byte)(Channel + 1);
            Trans.Class = 211;
            Trans.ReadCallback = WriteModelResponse;
            Trans.Member = MemberNumber;
            Trans.CoeIndex = 211;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = Type;

            if (Type == "Float")
                Trans.FloatValue = Value;
            else if (Type == "Byte")
                Trans.ByteValue = (byte)Value;

            Trans.EcatDevice = Device.EtherCATDevice;

            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;

            TransManager.QueueRequest(Trans);
        }

        /// <summary>
        /// Has an empty body, so a transaction routed to it has no effect.
        /// </summary>
        void WriteCalResponse(Transaction Trans)
        {

        }

        /// <summary>
        /// Toggles calibration mode by writing a 16-bit word to member 15 of class 1, instance 1.
        /// The enable word is written when the local flag is false, and zero when it is true. With
        /// no device, the user is told and the flag is left unchanged.
        /// </summary>
        public void ToggleCalEnable(TransactionManagerClass TransManager, DeviceClass Device)
        {
            Transaction Trans = new Transaction();

            if (Device == null)
            {
                System.Windows.Forms.MessageBox.Show("No Device to Enable");
                return;
            }
            
            if (CalibrationEnabled == false)
            {
                // The flag flips as soon as the write is queued. If the write fails, the local
                // state and the device disagree until the next toggle.
                Trans.UWordValue = 0x248D;
                CalibrationEnabled = true;
            }
            else
            {
                CalibrationEnabled = false;
                Trans.UWordValue = 0x0000;
            }

            Trans.Command = "WriteSingle";
            Trans.Instance = 1;
            Trans.Class = 1;
            Trans.ReadCallback = WriteModelResponse;
            Trans.Member = 15;
            Trans.CoeIndex = 1;
            Trans.Device = Device;
            Trans.Address = Device.DeviceInfo.WatbusAddress;
            Trans.DataType = "UWord";
            Trans.EcatDevice = Device.EtherCATDevice;

            if (Trans.EcatDevice != null)
                Trans.EcatAddress = Device.EtherCATDevice.FixedAddress;

            Trans.WatbusDevice = Device.WatbusDevice;
            Trans.Connection = Device.MyWatbusConnection;

            TransManager.QueueRequest(Trans);
        }

        /// <summary>
        /// Has an empty body, so calling it queues nothing and changes no state.
        /// </summary>
        public void TransferLegacyCal(TransactionManagerClass TransManager, DeviceClass Device)
        {

        }
    }
}
