using System;
using System.Collections.Generic;
using System.Linq;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// All state is in public fields with no checks, so each calibration tool fills and reads these
    /// values directly. One instance serves one channel.
    /// </summary>
    public class CalChannelClass
    {
        //
        //  This class is used by calibration tools and stores the calibration parameters required by the
        //  tool. There is a requirement for one of these class objects per channel.
        //

        public AtsClass AtsRef;
        /// <summary>
        /// The constructor leaves this and AtsRef null. They hold whatever the creating tool
        /// assigns.
        /// </summary>
        public ModelPidClass ModelPidRef;

        /// <summary>
        /// The buffers hold ulong values, but the single count fields below are uint. Copying a
        /// buffer value into one of them needs a narrowing cast, and anything above 4,294,967,295
        /// will not fit.
        /// </summary>
        public List<ulong> AveSensedVoltCounts;          // Buffer of measured AC sensed voltage counts.
        public List<ulong> AveTerminalVoltCounts;        // Buffer of measured AC terminal voltage counts.
        public List<ulong> AveAmpCounts;                 // Buffer of measured AC current counts.
        public List<ulong> AveSensedVoltCountsPeak;      // Buffer of measured CCPS AC sensed voltage counts.
        public List<ulong> AveTerminalVoltCountsPeak;    // Buffer of measured CCPS AC terminal voltage counts.
        public List<ulong> AveAmpCountsPeak;             // Buffer of measured CCPS AC current counts.
        public float HiVolts;                          // The reference AC voltage in volts for high values.
        public float LoVolts;                          // The reference AC voltage in volts for low values.
        public float HiTerminalVolts;                  // The reference terminal voltage in volts for high values.
        public float LoTerminalVolts;                  // The reference terminal voltage in volts for low values.
        public float LoadResistance;                   // Load Resistance from which the low voltage calibrations were taken
        public float HiAmps;                           // The reference AC current for high values.
        public float LoAmps;                           // The reference AC current for low values.

        public float VoltsM;                           // Sensed Voltage calibration coefficient M
        public float VoltsB;                           // Sensed Voltage calibration coefficient B
        public float AmpsM;                            // Current calibration coefficient M
        public float AmpsB;                            // Current calibration coefficient B
        public float TermVoltsM;                       // Terminal Voltage calibration coefficient M
        public float TermVoltsB;                       // Terminal Voltage calibration coefficient B

        public uint HighVoltCounts;                 // Measured AC voltage counts for the high voltage.
        public uint LowVoltCounts;                  // Measured AC voltage counts for the low voltage.
        public uint HighAmpsCounts;                 // Measured AC current counts for the high current.
        public uint LowAmpsCounts;                  // Measured AC current counts for the low current.
        public uint HighTerminalVoltCounts;         // Measured AC terminal voltage counts for the high terminal voltage.
        public uint LowTerminalVoltCounts;          // Measured AC terminal voltage counts for the low terminal voltage.
        /// <summary>
        /// The Peak fields are a separate set laid out like the non-Peak ones. A quantity added to
        /// one set needs its counterpart in the other.
        /// </summary>
        public float VoltsMPeak;                       // Sensed Voltage calibration coefficient M
        public float VoltsBPeak;                       // Sensed Voltage calibration coefficient B
        public float AmpsMPeak;                        // Current calibration coefficient M
        public float AmpsBPeak;                        // Current calibration coefficient B
        public float TermVoltsMPeak;                   // Terminal Voltage calibration coefficient M
        public float TermVoltsBPeak;                   // Terminal Voltage calibration coefficient B

        public uint HighVoltCountsPeak;             // Measured AC voltage counts for the high voltage.
        public uint LowVoltCountsPeak;              // Measured AC voltage counts for the low voltage.
        public uint HighAmpsCountsPeak;             // Measured AC current counts for the high current.
        public uint LowAmpsCountsPeak;              // Measured AC current counts for the low current.
        public uint HighTerminalVoltCountsPeak;     // Measured AC terminal voltage counts for the high terminal voltage.
        public uint LowTerminalVoltCountsPeak;      // Measured AC terminal voltage counts for the low terminal voltage.

        //
        //  Calibration results...
        //
        public float VGain;                            // Voltage gain
        public float VOffset;                          // Voltage offset
        public float IGain;                            // Current gain
        public float IOffset;                          // Current offset

        public float VTermGain;                        // Terminal Voltage gain
        public float VTermOffset;                      // Terminal Voltage offset

        public float VLineGain;                        // DCLINK Voltage gain
        public float VLineOffset;                      // DCLINK Voltage offset

        public float VGainPeak;                        // Voltage gain
        public float VOffsetPeak;                      // Voltage offset
        public float IGainPeak;                        // Current gain
        public float IOffsetPeak;                      // Current offset

        public float VTermGainPeak;                    // Terminal Voltage gain
        public float VTermOffsetPeak;                  // Terminal Voltage offset

        public float VLineGainPeak;                    // DCLINK Voltage gain
        public float VLineOffsetPeak;                  // DCLINK Voltage offset


        /// <summary>
        /// Only the buffers and the reference values are set here. Coefficients, counts and results
        /// keep the float or uint default of 0, and the two references stay null.
        /// </summary>
        public CalChannelClass()
        {
            // The buffers start empty rather than null, so callers can Add to them straight away.
            // Code that reads them must allow for a Count of 0.
            AveSensedVoltCounts = new List<ulong>();
            AveTerminalVoltCounts = new List<ulong>();
            AveAmpCounts = new List<ulong>();
            AveSensedVoltCountsPeak = new List<ulong>();
            AveTerminalVoltCountsPeak = new List<ulong>();
            AveAmpCountsPeak = new List<ulong>();
            // These zeroes repeat the float default, so removing them changes nothing. A different
            // starting value would have to be set here.
            HiVolts = 0F;
            HiTerminalVolts = 0F;
            LoVolts = 0F;
            LoTerminalVolts = 0F;
            HiAmps = 0F;
            LoAmps = 0F;
            LoadResistance = 0F;
        }


    }

}
