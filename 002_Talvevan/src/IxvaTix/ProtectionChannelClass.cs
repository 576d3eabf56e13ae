/*
 * Holds one protection channel's readings, limits, fault bytes and override flags as public fields
 * for the dashboard. Nothing in this class sets those fields, and the constructor leaves every one
 * at its default value. The three methods read only StatusBits: one turns it into a list of fault
 * names, and the other two pick the text and background colors from whether it is zero.
 */
using System;
using System.Drawing;

namespace Talvevan.IxvaTix
{
	/// <summary>
	///  This is the dashboard version of the protection zone
	/// </summary>
	public class ProtectionChannelClass
	{
		public Boolean IsMaster;
		public Boolean IsUsed; 
		public byte AtsZone;
		public byte AtsInstance;
		public byte TcZone;
		public byte TcInstance;
		public float CooldownRelaxation;
		/// <summary>
		/// Bit mask read by all three methods below. The names decoded are the nine single bits
		/// with values 1 through 256.
		/// </summary>
		public UInt16 StatusBits;
		public float Reduction;
		public Boolean RelayState;
		public float HeaterTemperature;
		public float TcTemperature;
		public float FetTemperature;
		public float Rate;
		public float MasterDelta;
        public float MasterShutdownHigh;
        public float MasterShutdownLow;
        public float MasterShutdownDelay;
        public float MasterReductionHigh;
        public float MasterReductionAmount;
        public float MasterReduction;
		public float GroupLeading;
		public float GroupTrailing;
		public float GroupShutdownHigh;
		public float GroupShutdownLow;
		public float GroupShutdownDelay;
		public float GroupReductionHigh;
		public float GroupReductionAmount;
		public float GroupReduction;
		public float TcDelta;
		public float TcShutdownHigh;
		public float TcShutdownLow;
		public float TcShutdownDelay;
		public float TcRunawayShutdownHigh;
		public float TcRunawayShutdownDelay;
		public float TcRunawayReading;
		public float OverCurrentShutdownHigh;
		public float OverCurrentShutdownDelay;
		public float OverCurrentReading;
		public float LoadVoltageShutdownHigh;
		public float LoadVoltageShutdownLow;
		public float LoadVoltageShutdownDelay;
		public float RequestedLoadVoltageReading;
		public float MeasuredLoadVoltageReading;
		public float LoadVoltageDelta;
		public float LineVoltageShutdownHigh;
		public float LineVoltageShutdownDelay;
		public float LineVoltageReading;
		public float MaxTempShutdownHigh;
        public float MaxTempShutdownDelay;
        public float MaxTempDelta;
		public float MaxRateShutdownHigh;
		public float MaxRateShutdownDelay;
		public float MaxRateReductionHigh;
		public float MaxRateReductionAmount;
		public float RateDelta;
        public float RateReduction;
		public float HeatSinkShutdownHigh;
		public float HeatSinkShutdownDelay;
		public float HeatSinkTemperature;
		public float HeatSinkDelta;
		public Byte MasterFault;
        public Byte GroupFault;
        public Byte TcFault;
        public Byte MaxTempFault;
        public Byte RateFault;
        public Byte HeatsinkFault;
        public Byte TcRunawayFault;
        public Byte OverCurrentFault;
        public Byte LineVoltageFault;
		public Byte HwOverCurrentFault;
		public Byte LoadVoltageFault;
		public UInt32 OverRideBits;
		public Boolean HeatSinkOverride;
		public Boolean OverTempOverride;
		public Boolean RateOverride;
		public Boolean ZoneZoneOverride;
		public Boolean ZoneTcOverride;
		public Boolean ZoneMasterOverride;
		public Boolean FullOverride;
		/// <summary>
		/// This will decode the status bits held in this object
		/// </summary>
		/// <returns></returns>
		public string FaultBitsDecoded()
		{
			string Buffer = "";
			// Zero is caught first, so "Ok" is returned only when no bit at all is set.
			if (StatusBits == 0) return ("Ok");
			// Bits are tested from lowest to highest, so the names come out in that order, each
			// followed by a space. For example, StatusBits 5 (1 + 4) yields "ZoneZone ZoneTC ".
			if ((StatusBits & 1) == 1) Buffer += "ZoneZone ";
			if ((StatusBits & 2) == 2) Buffer += "HWOC ";
			if ((StatusBits & 4) == 4) Buffer += "ZoneTC ";
			if ((StatusBits & 8) == 8) Buffer += "LineVolts ";
			if ((StatusBits & 16) == 16) Buffer += "MaxRate ";
			if ((StatusBits & 32) == 32) Buffer += "OverTemp ";
			if ((StatusBits & 64) == 64) Buffer += "HotHeatsink ";
			if ((StatusBits & 128) == 128) Buffer += "OverCurrent ";
			// This is the only name added without a trailing space. A value of 256 alone therefore
			// gives "LoadVolts(FET)" exactly.
			if ((StatusBits & 256) == 256) Buffer += "LoadVolts(FET)";

			// A nonzero value with none of the nine bits set, such as 512, reaches here with
			// Buffer still empty, so an empty string is returned.
			return (Buffer);
		}
		/// <summary>
		///  This will return a status color for the text 
		/// </summary>
		/// <returns></returns>
		public Color FaultTextColor()
		{
			// This uses the same zero test as FaultBitsDecoded, so any set bit turns the text white,
			// named or not.
			if (StatusBits == 0) return (Color.Black);
			return (Color.White);
		}
		//----------------------------------------------------------------
		/// <summary>
		///  This will return a status color for the background
		/// </summary>
		/// <returns></returns>
		public Color FaultBackgroundColor()
		{
			// This matches the zero test in FaultTextColor. A zero status shows black text on
			// white, and any set bit shows white text on red.
			if (StatusBits == 0) return (Color.White);
			return (Color.Red);
		}
		//---------------------------------------------------------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		public ProtectionChannelClass()
		{
		}
	}
}
