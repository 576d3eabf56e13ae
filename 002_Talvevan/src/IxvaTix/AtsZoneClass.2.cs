/*
 * Holds one zone's heater figures as plain public fields, with no behaviour. They include filtered
 * electrical readings, line and terminal measurements, gain and offset values, raw counts with
 * their peaks, seven 64-bit counters, a text field and a reference to a ModelPidClass object.
 */
namespace Talvevan.IxvaTix
{
	public class AtsZoneClass
	{
		public float	FilteredHeaterCurrent;
		public float	FilteredHeaterVoltage;
		public float	FilteredHeaterResistance;
		public float	FilteredWattage;

		public float	LineVoltage;
		public float	TerminalVoltage;
		public float	LineFrequency;
		public float	HeatSinkTemp;
		public float	TwoWireTemperature;
		public float	CurrentGain;
		public float	CurrentOffset;
		public uint		CurrentCounts;
		public uint		CurrentCountsPeak;
		public float	LoadVoltageGain;
		public float	LoadVoltageOffset;
		public float	LoadCurrentPeak;
		public float	LoadTerminalVoltagePeak;
		public float	LoadVoltageSensePeak;

		/// <summary>
		/// These seven counters are separate fields, so each is read or written by name rather than
		/// by index.
		/// </summary>
		public ulong	Metrics41;
		public ulong	Metrics42;
		public ulong	Metrics43;
		public ulong	Metrics44;
		public ulong	Metrics45;
		public ulong	Metrics46;
		public ulong	Metrics47;

		public uint		TerminalVoltageCounts;
		public uint		SensedVoltageCounts;
		public uint		TerminalVoltageCountsPeak;
		public uint		SensedVoltageCountsPeak;

		public ModelPidClass ModelPidRef;

		public string Metrics;
	}
}
