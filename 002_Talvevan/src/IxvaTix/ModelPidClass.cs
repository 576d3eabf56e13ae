using System;
using System.Drawing;

namespace Talvevan.IxvaTix
{
	/// <summary>
	///  This class is the dashboard representation of the pid class inside the power module
	/// </summary>
	public class ModelPidClass
	{
		public DeviceClass Device;
		/// <summary>
		/// Instance is stored 1-based; the constructor adds 1 to its 0-based argument.
		/// </summary>
		public byte Instance; // 1 based
		public int CurrentPrintNumber;
		public PrintsClass Prints;
		public float DigValue;
		public UInt16 DigError;
		public UInt16 DigSource;
		public byte DigInstance;
		public byte DigZone;
		// OptiCal params
		public UInt32 OcEventsA;
		public UInt32 OcEventsB;
		// Control
		public byte SetPrintCommand;
		public UInt16 ControlSensor;
		public float OutputVoltagePercent;
		public UInt16 PowerMapping;
		public float MaxLoadVoltage;
		public float ExpectedLineVoltage;
		public float MinimumOutputVoltage;
		public float MinimumOutputVoltagePercentage;
		public float RampingSP;
		public float RampingTargetSp;
		public float VoltageSlew;
		public float HotStartThreshold;

		private byte NumberOfPrints;
		private byte NumberOfLoops;

		/// <summary>
		///  This routine will do the read of the read values and all the print end-points. This is typically called
		///  in the second poll and after any writes to an end-points that may require a forced read
		/// </summary>
		public void DoPoll()
		{
			if (Device == null) return;
			// Class 200 holds the print instances read by DoPollPrint, and class 129 the loop
			// instances read per Instance. Without both, nothing is polled.
			ClassInfoClass PrintClassInfo = Device.ClassesInfo.Find(X => X.ClassId == 200);
			ClassInfoClass LoopClassInfo = Device.ClassesInfo.Find(X => X.ClassId == 129);
			if (PrintClassInfo == null || LoopClassInfo == null) return;
			// With no class-129 instances the device counts as one loop, which also keeps the
			// division below from being by zero.
			if (LoopClassInfo.InstanceList.Count > 0 ) NumberOfLoops = (byte)LoopClassInfo.InstanceList.Count; else NumberOfLoops = 1;
			// Prints per loop, by integer division. For example, 16 class-200 instances over 2
			// loops gives 8 prints each, and 17 would also give 8 because the remainder is
			// dropped.
			NumberOfPrints = (byte)(PrintClassInfo.InstanceList.Count / NumberOfLoops);
			// Prints is resized before any print is read, so the grid always matches this poll's
			// print count.
			Prints.OnSizeChange(NumberOfPrints);
			Device.ReadClassOptimally(129, 0, Instance);
			// The first poll binds the device, builds the grid and arms a full print read.
			if (Prints.Dev == null)
			{
				Prints.Dev = Device;
				// This loop's prints follow those of earlier loops. For example, Instance 2 with 8
				// prints gives an offset of 8. The byte cast wraps past 255.
				Prints.PrintOffset = (byte) ((Instance - 1) * NumberOfPrints);
				Prints.BuildGrid();
				Prints.PollAllPrintsFlag = true;
			}

			// Pending edits belong to the device bound earlier, so they are discarded before Dev
			// is overwritten on the next line. Swapping these two lines would lose the comparison.
			if (!Device.Equals(Prints.Dev)) Prints.DiscardChanges();
			Prints.Dev = Device;
			// Recomputed on every poll because NumberOfPrints follows the device's current
			// instance count.
			Prints.PrintOffset = (byte)((Instance - 1) * NumberOfPrints);

			if (Prints.PollAllPrintsFlag)
			{
				DoPollAllPrints();
				// Cleared after the full read, so later polls read only class 129 until the flag
				// is set again.
				Prints.PollAllPrintsFlag = false;
				Prints.RefreshGridCounter = 3;
			}
		}

		public void DoPollAllPrints()
		{
			for (byte i = 1; i <= NumberOfPrints; i++)
				DoPollPrint(i);
		}
			/// <summary>
			///  This routine will do the read of the print at the given print number, in this model
			/// </summary>
			/// <param name="PrintNumber"></param>
		public void DoPollPrint(byte PrintNumber)
		{
			// No print read happens until DoPoll has bound a device to Prints.
			if (Prints.Dev == null) return;
			// PrintNumber is 1-based within this loop. For example, Instance 2 with 8 prints and
			// print 3 reads instance 11.
			Device.ReadClassOptimally(200,0, (byte) ((Instance - 1 )*NumberOfPrints + PrintNumber));
		}
		/// <summary>
		///  Constructor for this class
		/// </summary>
		/// <param name="Inst"></param>
		public ModelPidClass(byte Inst)
		{
			// Prints receives the 0-based value, while this class keeps the 1-based one.
			Instance = (byte) (Inst + 1);
			Prints = new PrintsClass(Inst);
			// Used only until the first DoPoll recomputes it from the device.
			NumberOfPrints = 8;	// start off all be equal
		}
		/// <summary>
		///  This routine will return a string representing the current Power Mapping
		/// </summary>
		/// <returns></returns>
		public string PowerMappingAsString()
		{
			// Unknown mapping codes give "???". Code 1697 is also the "Wattage" code in
			// ControlSensorAsString.
			switch (PowerMapping)
			{
				case 1509:
					return ("Linear Voltage");
				case 1697:
					return ("Linear Wattage");
				case 1139: 
					return ("Wattage Servo");
			}
			return ("???");
		}
		public string CurrentPrintTypeAsString(byte CurrentPrintType)
		{
			const byte OFF = 0; const byte SOFT_START = 1; const byte RATE = 2; const byte PID = 3; const byte MANUAL = 4; const byte STANDBY = 5; const byte POWERING_UP = 6; 
			const byte RAMPING = 7; const byte VAR_RAMP = 8; const byte SHUTTING_DOWN = 9; const byte RECOVERY = 10; const byte PROBE_RO = 11; const	byte OPTI_RAMP = 12; const byte VAR_OPTI_RAMP = 13; const byte DROP = 14;
			// Codes 0 to 14 are named; any other value gives "???".
			switch (CurrentPrintType)
			{
				case OFF: return "Off";
				case SOFT_START: return "Soft Start";
				case RATE: return "Rate";
				case PID: return "PID";
				case MANUAL: return "Manual";
				case STANDBY: return "Remote Power";
				case POWERING_UP: return "Powering Up";
				case RAMPING: return "Ramping";
				case VAR_RAMP: return "VarRamp";
				case SHUTTING_DOWN: return "Shutting Down";
				case RECOVERY: return "Recovery";
				case PROBE_RO: return "Probe Ro";
				case OPTI_RAMP: return "OptiRamp";
				case VAR_OPTI_RAMP: return "VarOptiRamp";
				case DROP: return "Drop";
			}
			return ("???");
		}
		/// <summary>
		///  This will return the control sensor, bit mapped, into a string
		/// </summary>
		/// <param name="ControlSensor"></param>
		/// <returns></returns>
		public string ControlSensorAsString(byte SystemState,UInt16 ControlSensor)
		{
			// State 4 is shown as AutoCal in StateAsString, and it overrides whatever sensor code
			// is set.
			if (SystemState == 4) return ("Auto Cal");
			switch (ControlSensor)
			{
				case 95: 
					return ("Pedestal TC");
				case 1458: 
					return ("Load<Filament");
				case 1183: 
					return ("Filament");
				case 1329: 
					return ("Wafer TC");
				case 1697: 
					return ("Wattage");
				case 2252: 
					return ("Virtual TC");
			}
			return ("???");
		}
		/// <summary>
		///  This will return the state of the power supply, as a word
		/// </summary>
		/// <param name="SystemState"></param>
		/// <returns></returns>
		public string StateAsString(byte SystemState)
		{
			switch (SystemState)
			{
				case 0:
					return ("Off");
				case 1: 
					return ("Starting");
				case 2: 
					return ("Running");
				case 3: 
					return ("Faulted");
				case 4: 
					return ("AutoCal");
				case 5:
					return ("Shut Down");
				case 6:
					return ("Hot Start");
				case 7:
					return ("Wattage");
			}
			return ("???");
		}
		/// <summary>
		///  This will return the color, given the state of the module
		/// </summary>
		/// <param name="State"></param>
		/// <returns></returns>
		public Color StateAsColor(byte State)
		{
			// Only Faulted (3) and AutoCal (4) are coloured. Every other state, including 7 and
			// unknown codes, is white.
			switch (State)
			{
				case 0:
					return (Color.White);
				case 1: 
					return (Color.White);
				case 2: 
					return (Color.White);
				case 3: 
					return (Color.LightSalmon);
				case 4: 
					return (Color.LightYellow);
				case 5:
					return (Color.White);
				case 6:
					return (Color.White);
			}
			return (Color.White);
		}
		/// <summary>
		///  This will take SpSourceSelect and return a decoded string
		/// </summary>
		/// <param name="SpSourceSelect"></param>
		/// <returns></returns>
		public string SpSourceSelectAsString(UInt16 SpSourceSelect)
		{
			switch (SpSourceSelect)
			{
				case 1329:
					return ("Zone x");
				case 2057:
					return ("Local SP");
			}
			return ("???");
		}
		/// <summary>
		/// This will take the LoadPowerAvailable bit and return a decoded string
		/// </summary>
		/// <param name="LoadPowerAvailable"></param>
		/// <returns></returns>
		public string LoadPowerAvailableAsString(byte LoadPowerAvailable)
		{
			// The value is a code and not a 0/1 flag: only 62 and 63 are recognised.
			switch (LoadPowerAvailable)
			{
				case 62:
					return ("Off");
				case 63:
					return ("On");
			}
			return ("???");
		}
		/// <summary>
		/// This will take the LoadPowerAvailable bit convert it to a color 
		/// </summary>
		/// <param name="LoadPowerAvailable"></param>
		/// <returns></returns>
		public Color LoadPowerAvailableAsColor(byte LoadPowerAvailable)
		{
			// Uses the same two codes as LoadPowerAvailableAsString. Anything unrecognised stays
			// white.
			switch (LoadPowerAvailable)
			{
				case 62:
					return (Color.White);
				case 63:
					return (Color.LightGreen);
			}
			return (Color.White);
		}
	}	// pid class
}	// namespace
