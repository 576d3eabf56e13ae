using EcDotNetDll;
using System.Collections.Generic;
using System.Windows.Forms;
using Talvevan.Controls;
using Talvevan.Watbus;
using Talvevan.Services;
using Talvevan.Controls.Charts;
using Talvevan.Standard.Calibration.IxvaTix;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Holds one channel's calibration inputs and results. Every RMS field has a Peak counterpart
    /// that follows the same pattern.
    /// </summary>
    public class CalChannelClass
    {
        public AtsClass AtsRef;
        public Talvevan.Standard.ModelPID.ModelPidClass ModelPidRef;

        /// <summary>
        /// These count lists start empty, and nothing in this class fills them.
        /// </summary>
        public List<ulong> AveSensedVoltCounts;        // Zero offset Volts
        public List<ulong> AveTerminalVoltCounts;      // Zero offsets Terminal
        public List<ulong> AveAmpCounts;              // Zero offsets Amps
        public List<ulong> AveSensedVoltCountsPeak;    // Zero offset Volts
        public List<ulong> AveTerminalVoltCountsPeak;  // Zero offsets Terminal
        public List<ulong> AveAmpCountsPeak;          // Zero offsets Amps
        public float HiVolts;
        public float LoVolts;
        public float HiTerminalVolts;
        public float LoTerminalVolts;
        public float LoadResistance;
        public float HiAmps;
        public float LoAmps;
        public float VoltsM;
        public float VoltsB;
        public float AmpsM;
        public float AmpsB;
        public float TermVoltsM;
        public float TermVoltsB;
        /// <summary>
        /// The raw count readings are kept unsigned, separate from the float reference values.
        /// </summary>
        public uint HighVoltCounts;              // Measured hi step counts res
        public uint LowVoltCounts;               // Measured low step counts res
        public uint HighAmpsCounts;              // Measured hi milliamps res
        public uint LowAmpsCounts;               // Measured low milliamps res
        public uint HighTerminalVoltCounts;      // Measured hi step counts res
        public uint LowTerminalVoltCounts;       // Measured low step counts res
        // Peak
        public float VoltsMPeak;
        public float VoltsBPeak;
        public float AmpsMPeak;
        public float AmpsBPeak;
        public float TermVoltsMPeak;
        public float TermVoltsBPeak;
        public uint HighVoltCountsPeak;              // Measured hi step counts res
        public uint LowVoltCountsPeak;               // Measured low step counts res
        public uint HighAmpsCountsPeak;              // Measured hi milliamps res
        public uint LowAmpsCountsPeak;               // Measured low milliamps res
        public uint HighTerminalVoltCountsPeak;      // Measured hi step counts res
        public uint LowTerminalVoltCountsPeak;       // Measured low step counts res

        /// <summary>
        /// The gains and offsets are never set here, so they start at zero.
        /// </summary>
        public float VGain;
        public float VOffset;
        public float IGain;
        public float IOffset;
        public float VTermGain;
        public float VTermOffset;
        public float VLineGain;
        public float VLineOffset;
        // Peak
        public float VGainPeak;
        public float VOffsetPeak;
        public float IGainPeak;
        public float IOffsetPeak;
        public float VTermGainPeak;
        public float VTermOffsetPeak;
        public float VLineGainPeak;
        public float VLineOffsetPeak;

        public CalChannelClass()
        {
            AveSensedVoltCounts = new List<ulong>();        // Zero offset Volts
            AveTerminalVoltCounts = new List<ulong>();      // Zero offsets Terminal
            AveAmpCounts = new List<ulong>();               // Zero offsets Amps
            AveSensedVoltCountsPeak = new List<ulong>();    // Zero offset Volts
            AveTerminalVoltCountsPeak = new List<ulong>();  // Zero offsets Terminal
            AveAmpCountsPeak = new List<ulong>();           // Zero offsets Amps
            // This explicit zeroing matches the language default for float fields. The counts,
            // gains and offsets also start at zero without being assigned.
            HiVolts = 0;
            HiTerminalVolts = 0;
            LoVolts = 0;
            LoTerminalVolts = 0;
            HiAmps = 0;
            LoAmps = 0;
            LoadResistance = 0;
        }
    }
}
