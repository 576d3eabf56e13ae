/*
 * Plain container for one zone's heater and line readings. It holds filtered values, calibration
 * gains and offsets, raw and peak counts, seven numbered metric words, a metrics string and a
 * ModelPidClass reference. It has no behaviour, so the code that fills it decides what each field
 * holds and when it is current.
 */
using System;
using System.Windows.Forms;

namespace Talvevan.IxvaTix
{
    public class AtsZoneClass
    {
        public float FilteredHeaterCurrent;
        public float FilteredHeaterVoltage;
        public float FilteredHeaterResistance;
        public float FilteredWattage;

        public float LineVoltage;
        public float TerminalVoltage;
        public float LineFrequency;
        public float HeatSinkTemp;
        public float TwoWireTemperature;

        public float CurrentGain;
        public float CurrentOffset;
        /// <summary>
        /// Raw readings are kept as unsigned 32-bit counts beside the scaled float values, each
        /// with a separate peak field.
        /// </summary>
        public UInt32 CurrentCounts;
        public UInt32 CurrentCountsPeak;

        public float LoadVoltageGain;
        public float LoadVoltageOffset;
        public float LoadCurrentPeak;
        public float LoadTerminalVoltagePeak;
        public float LoadVoltageSensePeak;

        public ulong Metrics41;
        public ulong Metrics42;
        public ulong Metrics43;
        public ulong Metrics44;
        public ulong Metrics45;
        public ulong Metrics46;
        public ulong Metrics47;

        public UInt32 TerminalVoltageCounts;
        public UInt32 SensedVoltageCounts;
        public UInt32 TerminalVoltageCountsPeak;
        public UInt32 SensedVoltageCountsPeak;

        public string Metrics;
        public ModelPidClass ModelPidRef;
    }
}
