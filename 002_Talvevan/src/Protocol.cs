/*
 * Defines the numbers a byte-oriented device protocol uses as compile-time constants in nested
 * classes of one static class: frame and ADU types, function codes and their subcommands, data
 * types, object class numbers, per-class member indexes, heater states and enumerated text codes.
 * Four static methods turn raw numbers back into display text: ClassToString, MemberToString,
 * FunctionCodeAsString and DataTypeToString. Each method returns a string for any input, using a
 * fallback for numbers it does not list. Member numbers only mean something together with a class
 * number, because the same number carries different names in different Members tables. Nothing
 * here holds state, so nothing depends on call order.
 */
using System;
using Talvevan;

namespace Talvevan {
	/// <summary>
	/// Every field below is a const, so the compiler copies each value into any assembly that uses
	/// it. If a number here changes, those callers keep the old value until they are rebuilt.
	/// </summary>
	public static class Protocol {
		/// <summary>
		/// Frame codes run 0 to 7 with no gaps. Each is a Byte, so any new code has to fit in
		/// 0-255. No method here turns a frame code back into text.
		/// </summary>
		public class FrameType {
			public const Byte
			Token = 0,
			PollForMaster = 1,
			ReplyToPollForMaster = 2,
			TestRequest = 3,
			TestResponse = 4,
			DataExpectingReply = 5,
			DataNotExpectingReply = 6,
			ReplyPostponed = 7;
		}
		/// <summary>
		/// ADU codes start at 1, so a zero in this position matches none of them.
		/// </summary>
		public class AduType {
			public const Byte
			RequestExpectingReply = 1,
			RequestResponse = 2,
			RequestNotExpectingReply = 3;
		}


		//****************************************************************
		// Function codes
		//****************************************************************
		public class FunctionCode {
			/// <summary>
			/// Most codes from 3 to 12 have a C-suffixed partner exactly 16 higher: ReadSingle 3
			/// and ReadSingleC 19, WriteRandom 9 and WriteRandomC 25, ReadRandomWithAttr_ 12 and
			/// ReadRandomWithAttrC 28. ReadRandomAttributes 29 and its C form 30 are adjacent
			/// instead. Code 24 and everything from 31 to 233 are unnamed, apart from 234, 239 and
			/// 250. The underscore names are declared as they stand and must be referenced that
			/// way.
			/// </summary>
			public const Byte
			NotSpec = 0,
			WatbusVersion = 1,
			Discovery = 2,
			ReadSingle = 3,
			WriteSingle = 4,
			ReadClass = 5,
			GetEnrolled = 6,
			SetEnrolled = 7,
			PublishedData = 8,
			WriteRandom = 9,
			WriteClass = 10,
			ReadRandom_ = 11,
			ReadRandomWithAttr_ = 12,
			UiStructure = 13,
			GetBulk = 14,
			GetList = 15,
			WriteBulk = 16,
			PassThru = 17,
			GetCustomText = 18,
			ReadSingleC = 19,
			WriteSingleC = 20,
			ReadClassC = 21,
			BulkSize = 22,
			GetConfiguration = 23,
			WriteRandomC = 25,
			WriteClassC = 26,
			ReadRandomC = 27,
			ReadRandomWithAttrC = 28,
			ReadRandomAttributes = 29,
			ReadRandomAttributesC = 30,
			ChangeToBootMode = 234,
			ResetDevice = 239,
			ChangeToAccessMode = 250;

			/// <summary>
			/// Nested inside FunctionCode, so callers write
			/// Protocol.FunctionCode.DiscoverySubCommand.Members. Its values 1-4 also appear in
			/// other tables, so they only mean these subcommands where the caller reads a
			/// subcommand byte.
			/// </summary>
			public class DiscoverySubCommand {
				public const Byte
				Functions = 1,
				Classes = 2,
				Instances = 3,
				Members = 4;
			}

			// Subcommand for ReadSingle and ReadSingleC format 2
			public class ReadType {
				/// <summary>
				/// Only 1 and 2 are defined. Any other subcommand value has no name here. The full
				/// path is Protocol.FunctionCode.ReadType.
				/// </summary>
				public const Byte
				ValueOnly = 1,
				ValueAndAttibutes = 2;
			}
		}

		/// <summary>
		/// Attribute numbers run 1 to 4. The class name is lower-case, unlike the other tables, so
		/// references must be written Protocol.attributeID with the member names exactly as
		/// declared.
		/// </summary>
		public class attributeID {
			public const Byte
			Name = 1,
			Representaion = 2,
			MaxValue = 3,
			Minvalue = 4;
		}

		//****************************************************************
		// Data Types
		//****************************************************************
		public class DataType {
			/// <summary>
			/// Codes 0 to 9 are contiguous, followed by Parameter 12 and WideEnum 15; 10, 11, 13
			/// and 14 have no name. DataTypeToString names only 1-8 and 15, so NotSpec 0, String 9
			/// and Parameter 12 all come back as "???".
			/// </summary>
			public const Byte
			NotSpec = 0,
			UByte = 1,
			Byte = 2,
			UWord = 3,
			Word = 4,
			ULong = 5,
			Long = 6,
			Enum = 7,
			Float = 8,
			String = 9,
			Parameter = 12,
			WideEnum = 15;
		}

		public class Classes {
			/// <summary>
			/// Class numbers come in bands: 1-52, 54-64, 68-75, 128-134, 192-200, 208-212 and
			/// 224-226. Numbers such as 53 and 76-127 are unnamed. A new class added here gets no
			/// text from ClassToString until a matching case is added there; until then it shows as
			/// "Class" followed by its number.
			/// </summary>
			public const Byte
			Device = 1,
			Variable = 2,
			Display = 3,
			AnalogIn = 4,
			Subroutine = 5,
			DigitalIO = 6,
			SetPoint = 7,
			Loop = 8,
			Alarm = 9,
			Events = 10,
			Ramping = 11,
			Limit = 12,
			Compact = 13,
			CustomSetup = 14,
			Current = 15,
			Test = 16,
			Comms = 17,
			AnalogOut = 18,
			AssemblySetup = 19,
			Assembly = 20,
			ProfileSetup = 21,
			ProfileStatus = 22,
			Error = 23,
			Gateway = 24,
			Math = 25,
			PvMath = 26,
			Logic = 27,
			Compare = 28,
			SinglePhasePower = 29,
			Counter = 30,
			Timer = 31,
			Diagnostics = 32,
			CustomFunction = 33,
			Linearization = 34,
			OutputFuncation = 35,
			RealTimeClock = 36,
			DataLogging = 37,
			Backup = 38,
			LogPoint = 39,
			Audible = 40,
			File = 41,
			CustomUi = 42,
			CustomPrompt = 43,
			ShortCut = 44,
			Led = 45,
			Key = 46,
			Encoder = 47,
			CustomTransition = 48,
			CustomInteraction = 49,
			CommsSerial = 50,
			ControlSetup = 51,
			USB = 52,

			ZoneState = 54,
			UniversalInput = 55,
			ThermistorInput = 56,
			ThermocoupleInput = 57,
			Thing0x3A = 58,
			Thing0x3B = 59,
			DigitalInput = 60,
			DigitalInputOutput = 61,
			DigitalOutputFast = 62,
			DigitalOutputLimit = 63,
			DigitalOutputSlow = 64,
			StandardBus = 68,
			Modbus = 69,
			EtherNet = 70,
			DeviceNet = 71,
			ProfiBus = 72,
			EtherCAT = 73,
			Alarm2 = 74,
			ControlLoop2 = 75,

			EffortLimit = 128,
			ModelPid = 129,
			RtoT = 130,
			SpScaling = 131,
			Protection = 132,
			Ats = 133,
			Metrology = 134,

			Coe2000Inputs = 192,
			Coe3000Outputs = 193,
			Coe4000Mapping = 194,
			Coe4001Parameters = 195,
			AlarmGroups = 196,
			AlarmGroupPicks1 = 197,
			Coe4002LineHeatingParameters = 198,
			Globals5FF0 = 199,
			Coe4003FingerPrintingParameters = 200,

			ChuckZone = 208,
			ChuckSystem = 209,
			OpticSense = 210,
			Calibration = 211,
			LineHeating = 212,

			Etg6000Inputs = 224,
			Etg7000Outputs = 225,
			Etg8000Settings = 226;
		}


		/// <summary>
		/// Maps a class byte to text with a single switch over literal numbers; anything not listed
		/// falls through to a generic name. The text is written separately from the Classes field
		/// names and does not always match them: 8 gives "ControlLoop" for the field Loop, 133
		/// gives "ATS", 200 gives "Coe4003Prints" and 226 gives "Etg8000Parameters". Code that
		/// compares against these strings has to use the returned text, not the field names.
		/// Classes 40-49, 54, 58 and 59 have no case, so Audible (40) yields "Class40".
		/// </summary>
		public static string ClassToString(Byte Class) {
			// The cases are not in numeric order (55, 57, 56, for example), which does not change
			// the result: the labels are distinct constants, and the compiler rejects a duplicate,
			// so each number maps to at most one string.
			switch (Class) {
				// Classes has no field for 0, but a zero byte still gets its own word here instead
				// of the "Class0" fallback.
				case 0:
					return "Unused";
				case 1:
					return "Device";
				case 2:
					return "Variable";
				case 3:
					return "Display";
				case 4:
					return "AnalogIn";
				case 5:
					return "Subroutine";
				case 6:
					return "DigitalIO";
				case 7:
					return "SetPoint";
				case 8:
					return "ControlLoop";
				case 9:
					return "Alarm";
				case 10:
					return "Events";
				case 11:
					return "Ramping";
				case 12:
					return "Limit";
				case 13:
					return "Compact";
				case 14:
					return "CustomSetup";
				case 15:
					return "Current";
				case 16:
					return "Test";
				case 17:
					return "Comms";
				case 18:
					return "AnalogOut";
				case 19:
					return "AssemblySetup";
				case 20:
					return "Assembly";
				case 21:
					return "ProfileSetup";
				case 22:
					return "ProfileStatus";
				case 23:
					return "Error";
				case 24:
					return "Gateway";
				case 25:
					return "Math";
				case 26:
					return "PvMath";
				case 27:
					return "Logic";
				case 28:
					return "Compare";
				case 29:
					return "SinglePhasePower";
				case 30:
					return "Counter";
				case 31:
					return "Timer";
				case 32:
					return "Diagnostics";
				case 33:
					return "CustomFunction";
				case 34:
					return "Linearization";
				case 35:
					return "OutputFunction";
				case 36:
					return "RealTimeClock";
				case 37:
					return "DataLogging";
				case 38:
					return "Backup";
				case 39:
					return "LogPoint";
				// The listed numbers jump from 39 to 50 here. Everything in between reaches the
				// fallback at the end of the method.
				case 50:
					return "CommsSerial";
				case 51:
					return "ControlSetup";
				case 52:
					return "USB";
				case 68:
					return "StandardBus";
				case 69:
					return "Modbus";
				case 70:
					return "EtherNet";
				case 71:
					return "DeviceNet";
				case 72:
					return "ProfiBus";
				case 73:
					return "EtherCAT";
				// From here on, cases for the higher bands are interleaved, such as 55, 57, 56 and
				// later 129, 130, 128. Look up a number by searching for its case, not by
				// position.
				case 55:
					return "UniversalInput";
				case 57:
					return "ThermocoupleInput";
				case 56:
					return "ThermistorInput";
				case 74:
					return "Alarm2";
				case 75:
					return "ControlLoop2";
				case 60:
					return "DigitalInput";
				case 61:
					return "DigitalInputOutput";
				case 62:
					return "DigitalOutputFast";
				case 63:
					return "DigitalOutputLimit";
				case 64:
					return "DigitalOutputSlow";
				case 129:
					return "ModelPid";
				case 130:
					return "RtoT";
				case 128:
					return "EffortLimit";
				case 131:
					return "SpScaling";
				case 132:
					return "Protection";
				case 133:
					return "ATS";
				case 134:
					return "Metrology";
				case 192:
					return "Coe2000Inputs";
				case 193:
					return "Coe3000Outputs";
				case 194:
					return "Coe4000Mapping";
				case 195:
					return "Coe4001Parameters";
				case 198:
					return "Coe4002LineHeatingParameters";
				case 196:
					return "AlarmGroups";
				case 197:
					return "AlarmGroupPicks1";
				case 200:
					return "Coe4003Prints";
				case 199:
					return "Globals5FF0";
				// This is the only class text that contains a space. Code that splits or tokenizes
				// class names on whitespace would break it into two words.
				case 212:
					return "Line Heating";
				case 224:
					return "Etg6000Inputs";
				case 225:
					return "Etg7000Outputs";
				case 226:
					return "Etg8000Parameters";
				case 208:
					return "ChuckZone";
				case 209:
					return "ChuckSystem";
				case 210:
					return "OpticSense";
				case 211:
					return "Calibration";

			}
			// Byte.ToString() yields plain decimal digits with no padding, so 58 (Thing0x3A in
			// Classes, which has no case) becomes "Class58" and 255 becomes "Class255".
			return "Class" + Class.ToString();
		}

		// Converts a member index into a name
		// Note that this might require Instance
		public static string MemberToString(Byte Class, Byte Member) {
			switch (Class) {
				// The case label refers to the Classes.Loop constant, not the literal 8. A switch
				// label must be a constant, and because this one is, changing Loop's value moves
				// this case with it.
				case Talvevan.Protocol.Classes.Loop:
					switch (Member) {
						// The returned text is worded differently from the ControlLoopMembers
						// field names; 15 becomes "Heat Propband Term", not "HeatPTerm".
						case 15:
							return "Heat Propband Term";
						case 16:
							return "Heat Integral Term";
						case 17:
							return "Heat Derivative Term";
						// This inner default makes every other member of class 8 produce the same
						// "???" as an unknown class, so a caller cannot tell the two cases apart
						// from the result.
						default:
							return "???";
					}
				default:
					return "???";
			}
		}
		/// <summary>
		/// Takes an int rather than a Byte, so any integer is accepted. Negative numbers, numbers
		/// above 250 and the unnamed 24 all return "???". Several texts are shorter or different
		/// from the FunctionCode field names: 1 is "Version", 29 is "ReadRandomAny", 234 is "Boot"
		/// and 250 is "ChangeMode".
		/// </summary>
		public static string FunctionCodeAsString(int Code) {
			switch (Code) {
				// Zero gets the text "NotSpecd" rather than the "???" used for unknown codes, so a
				// caller can tell an unset code from an unrecognized one.
				case 0:
					return "NotSpecd";
				case 1:
					return "Version";
				case 2:
					return "Discovery";
				case 3:
					return "ReadSingle";
				case 4:
					return "WriteSingle";
				case 5:
					return "ReadClass";
				case 6:
					return "GetEnrolled";
				case 7:
					return "SetEnrolled";
				case 8:
					return "PublishedData";
				case 9:
					return "WriteRandom";
				case 10:
					return "WriteClass";
				// Codes 11, 12, 27 and 28 carry a trailing asterisk in their text. Exact string
				// comparisons against these names must include it.
				case 11:
					return "ReadRandom*";
				case 12:
					return "ReadRansom+Attr*";
				case 13:
					return "UiStructure";
				case 14:
					return "GetBulk";
				case 15:
					return "GetList";
				case 16:
					return "WriteBulk";
				case 17:
					return "PassThru";
				case 18:
					return "GetCustomText";
				case 19:
					return "ReadSingleC";
				case 20:
					return "WriteSingleC";
				case 21:
					return "ReadClassC";
				case 22:
					return "BulkSize";
				case 23:
					return "GetConfiguration";
				case 25:
					return "WriteRandomC";
				case 26:
					return "WriteClassC";
				case 27:
					return "ReadRandomC*";
				case 28:
					return "ReadRandomWithAttrC*";
				// Codes 29 and 30 are labelled "ReadRandomAny" and "ReadRandomAnyC", not the
				// ReadRandomAttributes names used in FunctionCode.
				case 29:
					return "ReadRandomAny";
				case 30:
					return "ReadRandomAnyC";
				// The three codes above 30 (234, 239 and 250) get short labels that do not repeat
				// their FunctionCode field names.
				case 234:
					return "Boot";
				case 239:
					return "ResetDevice";
				case 250:
					return "ChangeMode";
			}
			// Reached for any code without a case, which is the same text MemberToString and
			// DataTypeToString use for unknown input.
			return "???";
		}

		/// <summary>
		/// Only codes 1-8 and 15 get names, and each name matches its DataType field name.
		/// Everything else, including the defined NotSpec, String and Parameter codes, falls to the
		/// default and returns "???".
		/// </summary>
		public static string DataTypeToString(Byte DataType) {
			switch (DataType) {
				case 1:
					return "UByte";
				case 2:
					return "Byte";
				case 3:
					return "UWord";
				case 4:
					return "Word";
				case 5:
					return "ULong";
				case 6:
					return "Long";
				case 7:
					return "Enum";
				case 8:
					return "Float";
				case 15:
					return "WideEnum";
				default:
					return "???";
			}
		}

		//****************************************************************
		// Member Indexes
		//****************************************************************
		// These member IDs are used in frames for most Watbus read and write
		// commands.
		// These members all have the Standard Attributes accessed via
		// ReadSingle.
		public class DeviceMembers {
			/// <summary>
			/// Members 1 to 17 are contiguous, then LineFrequency 34 and 49 to 52. Values between
			/// 18 and 48 other than 34 have no name in this table. MemberToString returns "???" for
			/// every one of these.
			/// </summary>
			public const Byte
				HardwareId = 1,
				SoftwareId = 2,
				MajorRev = 3,
				MinorRev = 4,
				BuildNumber = 5,
				BranchNumber = 6,
				SerialNumber = 7,
				MfgDate = 8,
				ModelNumber = 9,
				ModelMask = 10,
				DeviceName = 11,
				TestCalRecord = 12,
				LoadParameterSet = 13,
				SaveParameterSet = 14,
				TestFactoryEnabled = 15,
				Status = 16,
				FirmwareRevision = 17,
				LineFrequency = 34,
				NonVolatileSave = 49,
				TestFactoryEmabledString = 50,
				ResendConfig = 51,
				ActiveProtocol = 52;
		}

		/// <summary>
		/// Members run 1 to 45 with no gaps. The LocationX and LocationY pair sits at the end, here
		/// and in several other tables (PvMath 31/32, ControlLoop 52/53, DigitalIo 16/17, AnalogOut
		/// 22/23, Variable 8/9, Alarm2 41/42), each at a different number.
		/// </summary>
		public class AnalogInMembers {
			public const Byte
				ProcessValue = 1,
				ErrorStatus = 2,
				RtdLeadResistance = 3,
				AmbientTemp = 4,
				InputType = 5,
				ThermocoupleType = 6,
				NumberOfLeadWires = 7,
				MeasureCjcEnable = 8,
				AmbientOffset = 9,
				CalibrationOffset = 10,
				CalibrationGain = 11,
				UserOffset = 12,
				UserGain = 13,
				FilterTime = 14,
				ElectricalScaleLow = 15,
				ElectricalScaleHigh = 16,
				ProcessScaleLow = 17,
				ProcessScaleHigh = 18,
				Counts = 19,
				DisplayPrecision = 20,
				ElectricalMeasurement = 21,
				FilteredProcessValue = 22,
				ComprensationValue = 23,
				MicroAmbientTemp = 24,
				CjTemperature = 25,
				BackupEnable = 26,
				BackupInstance = 27,
				InputErrorLatching = 28,
				ClearRequest = 29,
				ProcessErrorEnable = 30,
				ProcessErrorLow = 31,
				SimEnable = 32,
				SimElectricalMeas = 33,
				SimCjc = 34,
				SimRtdLeadResistance = 35,
				SimInputError = 36,
				ThermistorResistanceRange = 37,
				ThermistorCurve = 38,
				ThermistorCustomCoefficientA = 39,
				ThermistorCustomCoefficientB = 40,
				ThermistorCustomCoefficientC = 41,
				Units = 42,
				DisplayProcessValue = 43,
				LocationX = 44,
				LocationY = 45;
		}
		/// <summary>
		/// The five inputs are spread across four blocks of five: SourceN is N, InstanceN is N+5,
		/// ZoneN is N+10 and InputValueN is N+15. For input 3 that gives Source3 3, Instance3 8,
		/// Zone3 13 and InputValue3 18. The settings and outputs follow from 21 to 32.
		/// </summary>
		public class PvMathMembers {
			public const Byte
				Source1 = 1,
				Source2 = 2,
				Source3 = 3,
				Source4 = 4,
				Source5 = 5,
				Instance1 = 6,
				Instance2 = 7,
				Instance3 = 8,
				Instance4 = 9,
				Instance5 = 10,
				Zone1 = 11,
				Zone2 = 12,
				Zone3 = 13,
				Zone4 = 14,
				Zone5 = 15,
				InputValue1 = 16,
				InputValue2 = 17,
				InputValue3 = 18,
				InputValue4 = 19,
				InputValue5 = 20,
				Function = 21,
				OutputValue = 22,
				Offset = 23,
				CrossOverPoint = 24,
				CrossOverBand = 25,
				FilterTime = 26,
				OutputError = 27,
				PressureUnits = 28,
				AltitudeUnits = 29,
				BarometricPressure = 30,
				LocationX = 31,
				LocationY = 32;
		}

		/// <summary>
		/// Only 1-3, 22 and 23 are named. OutputValue is 22, the same number as in PvMathMembers,
		/// but OutputError is 23 here and 27 there, so the two tables cannot be swapped.
		/// </summary>
		public class MathMembers {
			public const Byte
				Function = 1,
				Sp = 2,
				HeaterPower = 3,
				OutputValue = 22,
				OutputError = 23;
		}

		/// <summary>
		/// Members run 1 to 29 with no gaps.
		/// </summary>
		public class SetPointMembers {
			public const Byte
				UserClosed = 1,
				UserOpen = 2,
				CloseLimitLow = 3,
				ClosedLimitHigh = 4,
				OpenLimitLow = 5,
				OpenLimitHigh = 6,
				ActiveClosed = 7,
				ActiveOpen = 8,
				Idle = 9,
				Bumpless = 10,
				FailPower = 11,
				UserSwitchMode = 12,
				FailMode = 13,
				RampAction = 14,
				RampInterval = 15,
				RampSetPoint = 16,
				RampRate = 17,
				Active = 18,
				IdleReadOnly = 19,
				RampTarget = 20,
				RemoteSpEnable = 21,
				RemoteSpType = 22,
				RemoteSpSource = 23,
				RemoteSpSourceInstance = 24,
				RemoteSpValue = 25,
				Source1Zone = 26,
				RampingEnable = 27,
				ActiveCloseSource = 28,
				ActiveOpenSource = 29;
		}

		/// <summary>
		/// Members run 1 to 41, skip 42-47 and continue at 48-53. The heat proportional, integral
		/// and derivative terms are 15-17 and the cool terms 18-20. MemberToString names only the
		/// heat terms, and only for class Loop.
		/// </summary>
		public class ControlLoopMembers {
			public const Byte
				UserControlMode = 1,
				ActualControlMode = 2,
				HeatAlgo = 3,
				CoolAlgo = 4,
				Mode = 5,
				Ti = 6,
				Td = 7,
				DeadBand = 8,
				HeatPB = 9,
				HeatHys = 10,
				HeatPower = 11,
				CoolPB = 12,
				CoolHys = 13,
				CoolPower = 14,
				HeatPTerm = 15,
				HeatITerm = 16,
				HeatDTerm = 17,
				CoolPTerm = 18,
				CoolITerm = 19,
				CoolDTerm = 20,
				InputSourceInstance = 21,
				TruTuneEnable = 22,
				TuneType = 23,
				TuneAgressiveness = 24,
				TuningSetPoint = 25,
				TuneRequest = 26,
				TuneStatus = 27,
				ActiveInputError = 28,
				CloseWorkingSetPoint = 29,
				OpenWorkingPower = 30,
				WorkingProcessValue = 31,
				WorkingManualSource = 32,
				OutputPower = 33,
				TruTuneBand = 34,
				TruTuneGain = 35,
				ActiveProcessValue = 36,
				HeatOutputCurve = 37,
				CoolOutputCurve = 38,
				OpenLoopDetectEnable = 39,
				OpenLoopDetectTime = 40,
				OpenLoopDetectDeviation = 41,
				LoopError = 48,
				LoopErrorClear = 49,
				PvSource = 50,
				PeltierDelay = 51,
				LocationX = 52,
				LocationY = 53;
		}

		/// <summary>
		/// Uses many of the same names as ControlLoopMembers but with different numbers: Ti is 6
		/// there and 4 here, and HeatPTerm is 15 there and 48 here. A constant taken from the wrong
		/// table therefore addresses a different member. Numbers 11 to 47 are unnamed.
		/// </summary>
		public class ControlLoop2Members {
			public const Byte
				UserControlMode = 1,
				HeatAlgo = 2,
				CoolAlgo = 3,
				Ti = 4,
				Td = 5,
				DeadBand = 6,
				HeatPB = 7,
				HeatHys = 8,
				CoolPB = 9,
				CoolHys = 10,
				HeatPTerm = 48,
				HeatITerm = 49,
				HeatDTerm = 50,
				CoolPTerm = 51,
				CoolITerm = 52,
				CoolDTerm = 53;
		}

		/// <summary>
		/// Members run 1 to 38 with no gaps. SinglePhasePowerMembers repeats many of these numbers
		/// under the same names (SensedCurrent 1, SsrFault 2, Gain 10, Offset 11,
		/// OutputSourceInstance 19 through Scaling 22), but not all of them: 24 is
		/// SimConductedWaves here and Unused there.
		/// </summary>
		public class CurrentSenseMembers {
			public const Byte
				SensedCurrent = 1,
				SsrFault = 2,
				HeaterFault = 3,
				MsgEnable = 4,
				HeaterSides = 5,
				LimitTrip = 6,
				CurrentRms = 7,
				HighCurrentSetPoint = 8,
				LowCurrentSetPoint = 9,
				Gain = 10,
				Offset = 11,
				DetectionThreshold = 12,
				OpenDetectPoint = 13,
				ShortDetectPoint = 14,
				PeakDifference = 15,
				ExpectedOnCycles = 16,
				ConductedWaves = 17,
				MeasurementPeriod = 18,
				OutputSourceInstance = 19,
				ActualPower = 20,
				ErrorStatus = 21,
				Scaling = 22,
				SimEnable = 23,
				SimConductedWaves = 24,
				SimSensedCurrent = 25,
				SimErrorStatus = 26,
				LimitTripInstance = 27,
				OutputSwitchingMode = 28,
				TungstenMode = 29,
				CompensatedHighTrip = 30,
				CompensatedLowTrip = 31,
				HeaterErrorDelay = 32,
				LowestFaultLevel = 33,
				GuiLocationX = 34,
				GuiLocationY = 35,
				OutputSource1Zone = 36,
				Name = 37,
				AnyFault = 38;
		}


		/// <summary>
		/// Members 1 to 17 are contiguous, and OcEvents jumps to 128. Numbers 18-127 are unnamed.
		/// </summary>
		public class DigitalIoMembers {
			public const Byte
				Direction = 1,
				Algorithm = 2,
				CycleTime = 3,
				LineFreq = 4,
				Source = 5,
				SourceInstance = 6,
				State = 7,
				Power = 8,
				PowerScaleLow = 9,
				PowerScaleHigh = 10,
				InputState = 11,
				SourceZone = 12,
				InputValue = 13,
				TripLevel = 14,
				SourceError = 15,
				LocationX = 16,
				LocationY = 17,
				OcEvents = 128;
		}


		/// <summary>
		/// Numbering starts at 2 because there is no Direction member. Value 13 is named
		/// SourceValue where DigitalIoMembers uses InputValue. Value 18 is unnamed, and Name and
		/// OutputType are 19 and 20.
		/// </summary>
		public class DigitalOutFastMembers {
			public const Byte
				Algorithm = 2,
				CycleTime = 3,
				LineFreq = 4,
				Source = 5,
				SourceInstance = 6,
				State = 7,
				Power = 8,
				PowerScaleLow = 9,
				PowerScaleHigh = 10,
				InputState = 11,
				SourceZone = 12,
				SourceValue = 13,
				TripLevel = 14,
				SourceError = 15,
				LocationX = 16,
				LocationY = 17,
				Name = 19,
				OutputType = 20;

		}


		/// <summary>
		/// Same numbers and names as DigitalOutFastMembers, but declared separately, so editing one
		/// table leaves the others unchanged.
		/// </summary>
		public class DigitalOutSlowMembers {
			public const Byte
				Algorithm = 2,
				CycleTime = 3,
				LineFreq = 4,
				Source = 5,
				SourceInstance = 6,
				State = 7,
				Power = 8,
				PowerScaleLow = 9,
				PowerScaleHigh = 10,
				InputState = 11,
				SourceZone = 12,
				SourceValue = 13,
				TripLevel = 14,
				SourceError = 15,
				LocationX = 16,
				LocationY = 17,
				Name = 19,
				OutputType = 20;
		}


		/// <summary>
		/// Also matches DigitalOutFastMembers and DigitalOutSlowMembers value for value. Any
		/// renumbering has to be repeated in all three tables if they are to stay aligned.
		/// </summary>
		public class DigitalOutLimitMembers {
			public const Byte
				Algorithm = 2,
				CycleTime = 3,
				LineFreq = 4,
				Source = 5,
				SourceInstance = 6,
				State = 7,
				Power = 8,
				PowerScaleLow = 9,
				PowerScaleHigh = 10,
				InputState = 11,
				SourceZone = 12,
				SourceValue = 13,
				TripLevel = 14,
				SourceError = 15,
				LocationX = 16,
				LocationY = 17,
				Name = 19,
				OutputType = 20;
		}


		/// <summary>
		/// Members run 1 to 23 with no gaps.
		/// </summary>
		public class AnalogOutMembers {
			public const Byte
				SignalType = 1,
				Function = 2,
				RetransmitSource = 3,
				SourceInstance = 4,
				ElectricalOffset = 5,
				ElectricalGain = 6,
				UserOffset = 7,
				UserGain = 8,
				ElectricalScaleLow = 9,
				ElectricalScaleHigh = 10,
				ProcessScaleLow = 11,
				ProcessScaleHigh = 12,
				PowerScaleLow = 13,
				PowerScaleHigh = 14,
				Counts = 15,
				ElectricalValue = 16,
				ControlOperation = 17,
				InputValue = 18,
				SourceZone = 19,
				LineFrequency = 20,
				SoftStartTime = 21,
				LocationX = 22,
				LocationY = 23;
		}


		/// <summary>
		/// Members run 1 to 9 with no gaps.
		/// </summary>
		public class VariableMembers {
			public const Byte
				Type = 1,
				DigitalValue = 2,
				AnalogValue = 3,
				OutputValue = 4,
				Error = 5,
				BigAnalogValue = 6,
				Units = 7,
				LocationX = 8,
				LocationY = 9;
		}


		/// <summary>
		/// Settings and state occupy 1-17. After them come source groups of four (Source,
		/// SourceInstance, SourceZone, SourceValue): Pv at 18-21, Sp at 22-25, Silence at 26-29,
		/// Clear at 31-34 and Off at 36-39. The silence, clear and off groups are each followed by
		/// an active-level member at 30, 35 and 40.
		/// </summary>
		public class Alarm2Members {
			public const Byte
				Type = 1,
				Sides = 2,
				HighSetpoint = 3,
				LowSetpoint = 4,
				Hysteresis = 5,
				Silencing = 6,
				Latching = 7,
				Blocking = 8,
				Logic = 9,
				DelayTime = 10,
				OutoutValue = 11,
				ClearRequest = 12,
				SilenceRequest = 13,
				State = 14,
				Latched = 15,
				Silenced = 16,
				Clearable = 17,
				PvSource = 18,
				PvSourceInstance = 19,
				PvSourceZone = 20,
				PvSourceValue = 21,
				SpSource = 22,
				SpSourceInstance = 23,
				SpSourceZone = 24,
				SpSourceValue = 25,
				SilenceSource = 26,
				SilenceSourceInstance = 27,
				SilenceSourceZone = 28,
				SilenceSourceValue = 29,
				Silence_AactiveLevel = 30,
				ClearSource = 31,
				ClearSourceInstance = 32,
				ClearSourceZone = 33,
				ClearSourceValue = 34,
				ClearActiveLevel = 35,
				OffSource = 36,
				OffSourceInstance = 37,
				OffSourceZone = 38,
				OffSourceValue = 39,
				OffAavtiveLevel = 40,
				LocationX = 41,
				LocationY = 42,
				OutputError = 43,
				Name = 44;
		}

		//*************************************************************************
		// //2000 Class
		//*************************************************************************
		public class Coe2000InputMembers {
			/// <summary>
			/// Apart from LimitSensorError at 1, numbering starts at 17 and runs to 34 without
			/// gaps; 2-16 are unnamed. Most Coe tables here start their members at 17 in the same
			/// way.
			/// </summary>
			public const Byte
				LimitSensorError = 1,
				OpticalLedCurrent = 17,
				HeaterFaultCondition = 18,
				WatchVariable1 = 19,
				LimitSensorValue = 20,
				InternalTemp = 21,
				DirectAnalogInput = 22,
				HeaterFaultFlags = 23,
				HeaterCurrent = 24,
				HeaterVoltage = 25,
				HeaterResistance = 26,
				HeaterWattage = 27,
				LeakageCurrent = 28,
				DeviceTemperature = 29,
				ActualHeaterControlState = 30,
				ActualOutputPower = 31,
				ActualFingerPrint = 32,
				TuneStatus = 33,
				WatchVariable2 = 34;

		}


		//*************************************************************************
		// 3000 Class
		//*************************************************************************
		public class Coe3000OutputMembers {
			/// <summary>
			/// Members 1-4 and 17-23 are named; 5-16 are not.
			/// </summary>
			public const Byte
				ClearOpenLoopError = 1,
				TriggerFingerPrint = 2,
				StartAutoTune = 3,
				StopAutoTune = 4,
				ClearLimits = 17,
				SetVariable = 18,
				RemoteProcessValue = 19,
				DirectAnalogOutput = 20,
				RequestedHeaterState = 21,
				InitiateBaseline = 22,
				HeaterFaultReset = 23;
		}


		//*************************************************************************
		// 4000 Class
		//*************************************************************************
		public class Coe4000MappingMembers {
			/// <summary>
			/// Members run 17 to 89 with no gaps, mostly as Bus, Zone, Instance triples such as
			/// Sensor at 18-20 and CoolOutput at 40-42. The watch entries use Zone, Class, Member,
			/// Instance without a Bus (Watch1 at 33-36, Watch2 at 69-72). The user-defined points
			/// use five entries each (74-78 and 79-83). LoopLocation, LimitOutputInstance,
			/// LimitConfigLevel and SensorSource stand alone.
			/// </summary>
			public const Byte
				LoopLocation = 17,
				SensorBus = 18,
				SensorZone = 19,
				SensorInstance = 20,
				DigitalHeatOutputBus = 21,
				DigitalHeatOutputZone = 22,
				DigitalHeatOutputInstance = 23,
				AnalogHeatOutputBus = 24,
				AnalogHeatOutputZone = 25,
				AnalogHeatOutputInstance = 26,
				OverTempLimitBus = 27,
				OverTempLimitZone = 28,
				OverTempLimitInstance = 29,
				CurrentSenseBus = 30,
				CurrentSenseZone = 31,
				CurrentSenseInstance = 32,
				Watch1Zone = 33,
				Watch1Class = 34,
				Watch1Member = 35,
				Watch1Instance = 36,
				AnalogRetransmitBus = 37,
				AnalogRetransmitZone = 38,
				AnalogRetransmitInstance = 39,
				CoolOutputBus = 40,
				CoolOutputZone = 41,
				CoolOutputInstance = 42,
				Alarm1Bus = 43,
				Alarm1Zone = 44,
				Alarm1Instance = 45,
				Alarm2Bus = 46,
				Alarm2Zone = 47,
				Alarm2Instance = 48,
				LimitOutputInstance = 49,
				AnalogCoolingOutputBus = 50,
				AnalogCoolingOutputZone = 51,
				AnalogCoolingOutputInstance = 52,
				DirectDigitalInBus = 53,
				DirectDigitalInZone = 54,
				DirectDigitalInInstance = 55,
				DirectDigitalOutBus = 56,
				DirectDigitalOutZone = 57,
				DirectDigitalOutInstance = 58,
				GeneralAnalogInBus = 59,
				GeneralAnalogInZone = 60,
				GeneralAnalogInInstance = 61,
				GeneralAnalogOutBus = 62,
				GeneralAnalogOutZone = 63,
				GeneralAnalogOutInstance = 64,
				LineHeatingBus = 65,
				LineHeatingZone = 66,
				LineHeatingInstance = 67,
				LimitConfigLevel = 68,
				Watch2Zone = 69,
				Watch2Class = 70,
				Watch2Member = 71,
				Watch2Instance = 72,
				SensorSource = 73,
				UserDefinedPoint1Bus = 74,
				UserDefinedPoint1Zone = 75,
				UserDefinedPoint1Class = 76,
				UserDefinedPoint1Member = 77,
				UserDefinedPoint1Instance = 78,
				UserDefinedPoint2Bus = 79,
				UserDefinedPoint2Zone = 80,
				UserDefinedPoint2Class = 81,
				UserDefinedPoint2Member = 82,
				UserDefinedPoint2Instance = 83,
				PowerControllerType = 84,
				PowerControllerZone = 85,
				PowerControllerInstance = 86,
				InterlockOutputBus = 87,
				InterlockOutputZone = 88,
				InterlockOutputInstance = 89;
		}


		//*************************************************************************
		// 4001 Class
		//*************************************************************************
		public class Coe4001ConfigurationMembers {
			/// <summary>
			/// Members run 17 to 58 with no gaps.
			/// </summary>
			public const Byte
				RTDWires = 17,
				CoolAlgorthm = 18,
				CoolHys = 19,
				OpticalSensorType = 20,
				LimitFunction = 21,
				LimitHys = 22,
				LimitSpUpperBound = 23,
				LimitSpLowerBound = 24,
				HeaterFailureFunction = 25,
				HighHeaterCurrentTripPoint = 26,
				LowHeaterCurrentTripPoint = 27,
				CTScaleHigh = 28,
				CTUserOffset = 29,
				LimitSensorType = 30,
				LimitTCType = 31,
				RampToSpEnable = 32,
				RampToSpRate = 33,
				HeatAnalogOuputType = 34,
				HeatAnalogOuputElecHigh = 35,
				HeatAnalogOuputElecLow = 36,
				CoolAnalogOutputType = 37,
				CoolAnalogOuputElecHigh = 38,
				CoolAnalogOuputElecLow = 39,
				RetransmitAnalogOutputType = 40,
				RetransmitAnalogOuputScaleHigh = 41,
				RetransmitAnalogOuputScaleLow = 42,
				RetransmitAnalogOuputElecHigh = 43,
				RetransmitAnalogOuputElecLow = 44,
				HeatCoolDeadband = 45,
				OpticalLEDCurrentWarningPoint = 46,
				OpenLoopEnable = 47,
				OpenLoopDetectTime = 48,
				OpenLoopDeviation = 49,
				GeneralInputSensorType = 50,
				GeneralInputTCType = 51,
				GeneralAnalogInputProcessScaleHigh = 52,
				GeneralAnalogInputProcessScaleLow = 53,
				ProcessHighLimitSensor = 54,
				ProcessLowLimitSensor = 55,
				ControlPowerScaleHigh = 56,
				ControlPowerScaleLow = 57,
				SensorFilterTime = 58;
		}


		//*************************************************************************
		// 4002 Class
		//*************************************************************************
		public class Coe4002HeatingMembers {
			/// <summary>
			/// Members run 17 to 38 with no gaps.
			/// </summary>
			public const Byte
				InitialControlState = 17,
				OutputPowerScaleHigh = 18,
				OutputPowerScaleLow = 19,
				CurrentBaseline = 20,
				ResistanceBaseline = 21,
				LeakageBaseline = 22,
				ResistanceDriftHigh = 23,
				ResistanceDriftLow = 24,
				SpecHighResistance = 25,
				SpecLowResistance = 26,
				CurrentHigh = 27,
				CurrentLow = 28,
				LeakageHigh = 29,
				LeakageLow = 30,
				ThermalOverTempHigh = 31,
				CurrentFilterTime = 32,
				VoltageFilterTime = 33,
				ResistanceFilterTime = 34,
				WattageFilterTime = 35,
				ExpectedHeaterResistance = 36,
				FaultEnables = 37,
				WarningEnables = 38;
		}


		//*************************************************************************
		// 4003 Fingerprint Class
		//*************************************************************************
		// This class holds the configuration data for the print and its 2 exit criteria
		public class Coe4003Members {
			/// <summary>
			/// Members run 17 to 35. Each exit criterion is a block of four (ExitMethod,
			/// ExitAbsValue, ExitRelValue, NextPrint); the second block starts exactly 4 after the
			/// first, at 30 against 26.
			/// </summary>
			public const Byte
				PrintType = 17,
				StartAction = 18,
				Scale = 19,
				Offset = 20,
				Constant = 21,
				PB = 22,
				Ti = 23,
				Td = 24,
				RateSp = 25,
				ExitMethod1 = 26,
				ExitAbsValue1 = 27,
				ExitRelValue1 = 28,
				NextPrint1 = 29,
				ExitMethod2 = 30,
				ExitAbsValue2 = 31,
				ExitRelValue2 = 32,
				NextPrint2 = 33,
				MaxDelta = 34,
				MaxRate = 35;
		}


		//*************************************************************************
		// 5000-5003 Closed Loop Heating Support Classes
		//*************************************************************************
		public class ModelPidMembers {
			/// <summary>
			/// Numbering runs 1-25, skips 26, runs 27-109, skips 110-111 and ends at 112-114.
			/// Source groups follow the Source, Instance, Zone, Value, Error order: RefSensor at
			/// 1-5, SpSource at 6-10, SourcedRemotePower at 55-59 and CalSensor at 64-68. The Dig
			/// group puts DigValue 11 and DigError 12 before DigSource 13-15.
			/// </summary>
			public const Byte
				RefSensorSource = 1,
				RefSensorSourceInstance = 2,
				RefSensorSourceZone = 3,
				RefSensorValue = 4,
				RefSensorError = 5,
				SpSource = 6,
				SpSourceInstance = 7,
				SpSourceZone = 8,
				SpSourceValue = 9,
				SpSourceValueError = 10,
				DigValue = 11,
				DigError = 12,
				DigSource = 13,
				DigSourceInstance = 14,
				DigSourceZone = 15,
				OutputVoltage = 16,
				RatePv = 17,
				RateSp = 18,
				CurrentPrint = 19,
				PB = 20,
				Ti = 21,
				Td = 22,
				PTerm = 23,
				ITerm = 24,
				DTerm = 25,
				ActiveSP = 27,
				ModelPidPower = 28,
				UserSp = 29,
				CurrentPrintType = 30,
				LoadPowerAvailable = 31,
				SetPrintCommand = 32,
				UserMV = 33,
				ControlSensor = 34,
				ControlPv = 35,
				RefPv = 36,
				SpSourceSelect = 37,
				TwoWireSensor = 38,
				TcSensor = 39,
				RemoteSp = 40,
				ActualRateSp = 41,
				LoadTemp = 42,
				State = 43,
				ClearFaultRequest = 44,
				AutoCalState = 45,
				AutoCalCommand = 46,
				AutoCalDwellTime = 47,
				AutoCalFirstStep = 48,
				AutoCalLastStep = 49,
				AutoCalCurrentStep = 50,
				AutoCalDwellTimeRemaining = 51,
				AutoCalControlSensor = 52,
				AutoCalSpStability = 53,
				AutoCalTolerance = 54,
				SourcedRemotePowerSource = 55,
				SourcedRemotePowerInstance = 56,
				SourcedRemotePowerZone = 57,
				SourcedRemotePowerValue = 58,
				SourcedRemotePowerValueError = 59,
				ActiveRatioTable = 60,
				AutoCalCompletedCycles = 61,
				AutoCalStatus = 62,
				AutoCalCalSensor = 63,
				CalSensorSource = 64,
				CalSensorSourceInstance = 65,
				CalSensorSourceZone = 66,
				CalSensorValue = 67,
				CalSensorError = 68,
				OutputVoltagePercent = 69,
				PowerMapping = 70,
				MaxLoadVoltage = 71,
				ExpectedLineVoltage = 72,
				MinimumOutputVoltageLow = 73,
				RampingSP = 74,
				TargetRampingSP = 75,
				VoltageSlew = 76,
				HotStartThreshold = 77,
				ShiftIntegral = 78,
				PowerOffset = 79,
				RestartMaxTemperature = 80,
				TcFilamentDelta = 81,
				VirtualTc = 82,
				MinimumOutputVoltageHigh = 83,
				ActualMinumumVoltage = 84,
				MaxAllowedSPDifference = 85,
				AutoCalProbeRoStart = 86,
				AutoCalProbeRoEnd = 87,
				PmpEnable = 88,
				PmpDelta = 89,
				PmpMode = 90,
				AutoCalConvergenceRate = 91,
				CrossoverAcceleration = 92,
				CrossoverRate = 93,
				ApproachControl = 94,
				GlideSpeed = 95,
				DtcAvailable = 96,
				AutoCalMaxWaferDeltaLow = 97,
				AutocalSyncHoldMode = 98,
				SetSpAfterAutoCal = 99,
				ZeroSpOnFault = 100,
				AutoCalMaxWaferDeltaHigh = 101,
				AutoCalMaxWaferTcDeltaLow = 102,
				AutoCalMaxWaferTcDeltaHigh = 103,
				AutoCalActualWaferDelta = 104,
				AutoCalActualWaferTcDelta = 105,
				AutoCalWhenToMonitorWafer = 106,
				AutoCalPb = 107,
				AutoCalTi = 108,
				AutoCalTd = 109,
				OptiRampTraceGain = 112,
				OptiRampPvReduction = 113,
				OptiRampSpReduction = 114;
		}


		/// <summary>
		/// Members run 1 to 23 with no gaps.
		/// </summary>
		public class EffortLimitMembers {
			public const Byte
				InputEffort = 1,
				RefTemp = 2,
				AmpsValue = 3,
				VoltsValue = 4,
				OutputEffort = 5,
				MaxCurrentAllowed = 6,
				IsLimited = 7,
				State = 8,
				AmpsHigh = 9,
				AmpsLow = 10,
				TempHigh = 11,
				TempLow = 12,
				AmpsOffset = 13,
				Hysteresis = 14,
				SlewHigh = 15,
				SlewLow = 16,
				SlewOffset = 17,
				MaxSlewAllowed = 18,
				ActualSlew = 19,
				MinimumPower = 20,
				MaxPowerAtHighTemp = 21,
				MaxPowerAtLowTemp = 22,
				MaxAllowedPower = 23;
		}


		/// <summary>
		/// Sixteen resistance/temperature pairs: ResistanceN is 2N-1 and TemperatureN is 2N. Pair
		/// 10, for example, is 19 and 20. Numbers above 32 are unnamed.
		/// </summary>
		public class RtoTMembers {
			public const Byte
				Resistance1 = 1,
				Temperature1 = 2,
				Resistance2 = 3,
				Temperature2 = 4,
				Resistance3 = 5,
				Temperature3 = 6,
				Resistance4 = 7,
				Temperature4 = 8,
				Resistance5 = 9,
				Temperature5 = 10,
				Resistance6 = 11,
				Temperature6 = 12,
				Resistance7 = 13,
				Temperature7 = 14,
				Resistance8 = 15,
				Temperature8 = 16,
				Resistance9 = 17,
				Temperature9 = 18,
				Resistance10 = 19,
				Temperature10 = 20,
				Resistance11 = 21,
				Temperature11 = 22,
				Resistance12 = 23,
				Temperature12 = 24,
				Resistance13 = 25,
				Temperature13 = 26,
				Resistance14 = 27,
				Temperature14 = 28,
				Resistance15 = 29,
				Temperature15 = 30,
				Resistance16 = 31,
				Temperature16 = 32;
		}


		/// <summary>
		/// The base values take 1-13. The curve takes 16-30, as T, R, R_R0 triples starting at 16
		/// plus three times the point number, followed by PPM1-3. Each calibration table is a block
		/// of six on a stride of 8, so TemperatureN is 24+8N. Table 9 starts at 96, table 16 at 152
		/// and ends with Tc16 at 157; the last two numbers of every block are unnamed.
		/// </summary>
		public class TwoWireMembers {
			// Reference Probe [Zone8]
			public const Byte
				BaseResistance = 1,
				PPM = 2,
				HeaterOhms = 3,
				Wattage = 4,
				HeaterTemp = 5,
				LoadTemp = 6,
				StaticOffset = 7,
				TotalOffset = 8,
				TargetBoost = 9,
				BoostOffset = 10,
				WattageGain = 11,
				WattageOffset = 12,
				WattageFilter = 13,

				// R(T) Curve [ZONE8]
				T0 = 16,
				R0 = 17,
				R_R0_0 = 18,
				T1 = 19,
				R1 = 20,
				R_R0_1 = 21,
				T2 = 22,
				R2 = 23,
				R_R0_2 = 24,
				T3 = 25,
				R3 = 26,
				R_R0_3 = 27,
				PPM1 = 28,
				PPM2 = 29,
				PPM3 = 30,

				// Calibration Table 1 [ZONE8]
				Temperature1 = 32,
				Offset1 = 33,
				WattageGain1 = 34,
				TimeMinutes1 = 35,
				CalSp1 = 36,
				Tc1 = 37,

				// Calibration Table 2 [ZONE8]
				Temperature2 = 40,
				Offset2 = 41,
				WattageGain2 = 42,
				TimeMinutes2 = 43,
				CalSp2 = 44,
				Tc2 = 45,

				// Calibration Table 3 [ZONE8]
				Temperature3 = 48,
				Offset3 = 49,
				WattageGain3 = 50,
				TimeMinutes3 = 51,
				CalSp3 = 52,
				Tc3 = 53,

				// Calibration Table 4 [ZONE8]
				Temperature4 = 56,
				Offset4 = 57,
				WattageGain4 = 58,
				TimeMinutes4 = 59,
				CalSp4 = 60,
				Tc4 = 61,

				// Calibration Table 5 [ZONE8]
				Temperature5 = 64,
				Offset5 = 65,
				WattageGain5 = 66,
				TimeMinutes5 = 67,
				CalSp5 = 68,
				Tc5 = 69,

				// Calibration Table 6 [ZONE8]
				Temperature6 = 72,
				Offset6 = 73,
				WattageGain6 = 74,
				TimeMinutes6 = 75,
				CalSp6 = 76,
				Tc6 = 77,

				// Calibration Table 7 [ZONE8]
				Temperature7 = 80,
				Offset7 = 81,
				WattageGain7 = 82,
				TimeMinutes7 = 83,
				CalSp7 = 84,
				Tc7 = 85,

				// Calibration Table 8 [ZONE8]
				Temperature8 = 88,
				Offset8 = 89,
				WattageGain8 = 90,
				TimeMinutes8 = 91,
				CalSp8 = 92,
				Tc8 = 93,

				// Calibration Table 9:
				Temperature9 = 96,
				Offset9 = 97,
				WattageGain9 = 98,
				TimeMinutes9 = 99,
				CalSp9 = 100,
				Tc9 = 101,

				// Calibration Table 10:
				Temperature10 = 104,
				Offset10 = 105,
				WattageGain10 = 106,
				TimeMinutes10 = 107,
				CalSp10 = 108,
				Tc10 = 109,

				// Calibration Table 11:
				Temperature11 = 112,
				Offset11 = 113,
				WattageGain11 = 114,
				TimeMinutes11 = 115,
				CalSp11 = 116,
				Tc11 = 117,

				// Calibration Table 12:
				Temperature12 = 120,
				Offset12 = 121,
				WattageGain12 = 122,
				TimeMinutes12 = 123,
				CalSp12 = 124,
				Tc12 = 125,

				// Calibration Table 13:
				Temperature13 = 128,
				Offset13 = 129,
				WattageGain13 = 130,
				TimeMinutes13 = 131,
				CalSp13 = 132,
				Tc13 = 133,

				// Calibration Table 14:
				Temperature14 = 136,
				Offset14 = 137,
				WattageGain14 = 138,
				TimeMinutes14 = 139,
				CalSp14 = 140,
				Tc14 = 141,

				// Calibration Table 15:
				Temperature15 = 144,
				Offset15 = 145,
				WattageGain15 = 146,
				TimeMinutes15 = 147,
				CalSp15 = 148,
				Tc15 = 149,

				// Calibration Table 16:
				Temperature16 = 152,
				Offset16 = 153,
				WattageGain16 = 154,
				TimeMinutes16 = 155,
				CalSp16 = 156,
				Tc16 = 157;
		}


		/// <summary>
		/// Seventeen sources with five members each: SourceNN is 5N-4, followed by its _Instance,
		/// _Zone, _Value and _Error. Source12 is therefore 56 and Source12_Error 60, and the last
		/// source ends at 85. The statistics run 128-151 with 147 unnamed. Each group statistic
		/// from GroupMaxValue to GroupDecimal is the matching statistic plus 32: MedianValue 132
		/// becomes GroupMedianValue 164.
		/// </summary>
		public class MetrologyInterfaceClass {
			// Inputs
			public const Byte
				Source01 = 1,
				Source01_Instance = 2,
				Source01_Zone = 3,
				Source01_Value = 4,
				Source01_Error = 5,

				Source02 = 6,
				Source02_Instance = 7,
				Source02_Zone = 8,
				Source02_Value = 9,
				Source02_Error = 10,

				Source03 = 11,
				Source03_Instance = 12,
				Source03_Zone = 13,
				Source03_Value = 14,
				Source03_Error = 15,

				Source04 = 16,
				Source04_Instance = 17,
				Source04_Zone = 18,
				Source04_Value = 19,
				Source04_Error = 20,

				Source05 = 21,
				Source05_Instance = 22,
				Source05_Zone = 23,
				Source05_Value = 24,
				Source05_Error = 25,

				Source06 = 26,
				Source06_Instance = 27,
				Source06_Zone = 28,
				Source06_Value = 29,
				Source06_Error = 30,

				Source07 = 31,
				Source07_Instance = 32,
				Source07_Zone = 33,
				Source07_Value = 34,
				Source07_Error = 35,

				Source08 = 36,
				Source08_Instance = 37,
				Source08_Zone = 38,
				Source08_Value = 39,
				Source08_Error = 40,

				Source09 = 41,
				Source09_Instance = 42,
				Source09_Zone = 43,
				Source09_Value = 44,
				Source09_Error = 45,

				Source10 = 46,
				Source10_Instance = 47,
				Source10_Zone = 48,
				Source10_Value = 49,
				Source10_Error = 50,

				Source11 = 51,
				Source11_Instance = 52,
				Source11_Zone = 53,
				Source11_Value = 54,
				Source11_Error = 55,

				Source12 = 56,
				Source12_Instance = 57,
				Source12_Zone = 58,
				Source12_Value = 59,
				Source12_Error = 60,

				Source13 = 61,
				Source13_Instance = 62,
				Source13_Zone = 63,
				Source13_Value = 64,
				Source13_Error = 65,

				Source14 = 66,
				Source14_Instance = 67,
				Source14_Zone = 68,
				Source14_Value = 69,
				Source14_Error = 70,

				Source15 = 71,
				Source15_Instance = 72,
				Source15_Zone = 73,
				Source15_Value = 74,
				Source15_Error = 75,

				Source16 = 76,
				Source16_Instance = 77,
				Source16_Zone = 78,
				Source16_Value = 79,
				Source16_Error = 80,

				Source17 = 81,
				Source17_Instance = 82,
				Source17_Zone = 83,
				Source17_Value = 84,
				Source17_Error = 85,

				// Statistics
				MaxValue = 128,
				MinValue = 129,
				Range = 130,
				MeanValue = 131,
				MedianValue = 132,
				SampleVariance = 133,
				SampleStdDev = 134,
				SampleThreeSigma = 135,
				ValidSensors = 136,
				MaxIndex = 137,
				MinIndex = 138,
				MedianIndex = 139,
				MedianTolerance = 140,
				Units = 141,
				Decimal = 142,
				Function = 143,
				OutputValue = 144,
				OutputError = 145,
				AddGroup = 146,
				InvalidSensors = 148,
				MaxBadSensors = 149,
				ErrorLatchEnable = 150,
				ErrorClear = 151,

				// Group Stats
				GroupMaxValue = 160,
				GroupMinValue = 161,
				GroupRange = 162,
				GroupMeanValue = 163,
				GroupMedianValue = 164,
				GroupSampleVariance = 165,
				GroupSampleStdDev = 166,
				GroupSampleThreeSigma = 167,
				GroupValidSensors = 168,
				GroupMaxIndex = 169,
				GroupMinIndex = 170,
				GroupMedianIndex = 171,
				GroupMedianTolerance = 172,
				GroupUnits = 173,
				GroupDecimal = 174;
		}


		/// <summary>
		/// Eight temperature/scale pairs at 2N-1 and 2N fill 1-16. From 32 come six ramp triples
		/// (RampPv, RateUp, RateDown), with RampPvN at 29+3N; triple 4, for example, is 41, 42 and
		/// 43.
		/// </summary>
		public class SpScalingMembers {
			public const Byte
				Temperature1 = 1,
				Scale1 = 2,
				Temperature2 = 3,
				Scale2 = 4,
				Temperature3 = 5,
				Scale3 = 6,
				Temperature4 = 7,
				Scale4 = 8,
				Temperature5 = 9,
				Scale5 = 10,
				Temperature6 = 11,
				Scale6 = 12,
				Temperature7 = 13,
				Scale7 = 14,
				Temperature8 = 15,
				Scale8 = 16,

				RampPv1 = 32,
				RateUp1 = 33,
				RateDown1 = 34,
				RampPv2 = 35,
				RateUp2 = 36,
				RateDown2 = 37,
				RampPv3 = 38,
				RateUp3 = 39,
				RateDown3 = 40,
				RampPv4 = 41,
				RateUp4 = 42,
				RateDown4 = 43,
				RampPv5 = 44,
				RateUp5 = 45,
				RateDown5 = 46,
				RampPv6 = 47,
				RateUp6 = 48,
				RateDown6 = 49;
		}


		/// <summary>
		/// Protocol.Calibration is this member table, whereas Protocol.Classes.Calibration is the
		/// class number 211, so the two names have to be qualified to tell them apart. Members come
		/// as Gain, Offset, UserGain, UserOffset for TerminalVolts 80-83, LoadVolts 84-87 and Amps
		/// 88-91, then user-only Resistances 94-95 and LineVolts 96-97. Every Peak member is its
		/// plain counterpart plus 28: UserOffsetAmps 91 becomes 119, OffsetLineVolts 97 becomes
		/// 125.
		/// </summary>
		public class Calibration {
			public const Byte
				GainTerminalVolts = 80,
				OffsetTerminalVolts = 81,
				UserGainTerminalVolts = 82,
				UserOffsetTerminalVolts = 83,
				GainLoadVolts = 84,
				OffsetLoadVolts = 85,
				UserGainLoadVolts = 86,
				UserOffsetLoadVolts = 87,
				GainAmps = 88,
				OffsetAmps = 89,
				UserGainAmps = 90,
				UserOffsetAmps = 91,
				UserGainResistances = 94,
				UserOffsetResistances = 95,
				GainLineVolts = 96,
				OffsetLineVolts = 97,
				GainTerminalVoltsPeak = 108,
				OffsetTerminalVoltsPeak = 109,
				UserGainTerminalVoltsPeak = 110,
				UserOffsetTerminalVoltsPeak = 111,
				GainLoadVoltsPeak = 112,
				OffsetLoadVoltsPeak = 113,
				UserGainLoadVoltsPeak = 114,
				UserOffsetLoadVoltsPeak = 115,
				GainAmpsPeak = 116,
				OffsetAmpsPeak = 117,
				UserGainAmpsPeak = 118,
				UserOffsetAmpsPeak = 119,
				UserGainResistancesPeak = 122,
				UserOffsetResistancesPeak = 123,
				GainLineVoltsPeak = 124,
				OffsetLineVoltsPeak = 125;
		}


		/// <summary>
		/// As with Calibration, Protocol.Protection is this member table and
		/// Protocol.Classes.Protection is the class number 132. The fault flags run 64-75. Each
		/// High warning member is its plain warning plus 16 (TcRateWarning 100 becomes
		/// TcRateWarningHigh 116). The five Low warnings do not follow one offset: ZoneToZone goes
		/// from 96 to 128, but Filament goes from 105 to 131. The ePROT-style names are used as
		/// declared.
		/// </summary>
		public class Protection {
			public const Byte
				IsMaster = 1,
				StatusBits = 2,
				Reduction = 3,
				RelayState = 4,
				HeaterTemperature = 5,
				TcTemperature = 6,
				FetTemperature = 7,
				Rate = 8,
				NumberOfHeaters = 9,
				HighestTemp = 10,
				LowestTemp = 11,
				HighestHeater = 12,
				LowestHeater = 13,
				HeaterZone = 14,
				HeaterInstance = 15,
				TcZone = 16,
				TcInstance = 17,
				CooldownRelaxationZone = 18,
				CooldownRelaxationTc = 19,
				CooldownRelaxationRate = 20,
				Unused_D = 21,
				Unused_E = 22,
				ZoneUsed = 23,
				GroupShutdownHigh = 24,
				GroupShutdownLow = 25,
				GroupShutdownDelay = 26,
				GroupReductionHigh = 27,
				GroupReductionAmount = 28,
				ShutdownTripRelaxation = 29,
				TcShutdownHigh = 30,
				TcShutdownLow = 31,
				TcShutdownDelay = 32,
				MaxTempShutdownHigh = 33,
				MaxTempShutdownDelay = 34,
				MaxRateShutdownHigh = 35,
				MaxRateShutdownDelay = 36,
				MaxRateReductionHigh = 37,
				MaxRateReduction = 38,
				HeatSinkShutdownHigh = 39,
				HeatSinkReductionHigh = 40,
				HeatSinkReductionAmount = 41,
				TcRunawayShutdownHigh = 43,
				TcRunawayShutdownDelay = 44,
				OverCurrentShutdownHigh = 45,
				OverCurrentShutdownDelay = 46,
				OverrideBits = 47,
				MasterDelta = 48,
				GroupLeading = 49,
				GroupTrailing = 50,
				TcDelta = 51,
				MaxTempDelta = 52,
				RateDelta = 53,
				HeatsinkDelta = 54,
				TcRunawayReading = 55,
				OverCurrentReading = 56,
				LineVoltageReading = 57,
				LoadVoltageDelta = 58,
				LoadVoltageRequested = 59,
				LoadVoltageMeasured = 60,
				LineVoltageShutdownHigh = 62,
				LineVoltageShutdownDelay = 63,
				MasterFault = 64,
				GroupFault = 65,
				TcFault = 66,
				MaxTempFault = 67,
				RateFault = 68,
				HeatsinkFault = 69,
				TcRunawayFault = 70,
				OverCurrentFault = 71,
				LineVoltageFault = 72,
				HwOverCurrentFault = 73,
				LoadVoltageFault = 74,
				FilamentFault = 75,
				LoadVoltageShutdownHigh = 80,
				LoadVoltageShutdownLow = 81,
				LoadVoltageShutdownDelay = 82,
				WarningBits = 83,
				ZoneToZoneWarning = 96,
				ZoneToTcWarning = 97,
				LoadVoltageWarning = 98,
				RateWarning = 99,
				TcRateWarning = 100,
				LineVoltageWarning = 101,
				MaxTempWarning = 102,
				HeatSinkWarning = 103,
				OverCurrentWarning = 104,
				FilamentWarning = 105,
				ZoneToZoneWarningHigh = 112,
				ZoneToTcWarningHigh = 113,
				LoadVoltageWarningHigh = 114,
				RateWarningHigh = 115,
				TcRateWarningHigh = 116,
				LineVoltageWarningHigh = 117,
				MaxTempWarningHigh = 118,
				HeatSinkWarningHigh = 119,
				OverCurrentWarningHigh = 120,
				FilamentWarningHigh = 121,
				ZoneToZoneWarningLow = 128,
				ZoneToTcWarningLow = 129,
				LoadVoltageWarningLow = 130,
				FilamentWarningLow = 131,
				LineVoltageWarningLow = 133,
				ePROT_MEMBER_HRC_CURRENT_RATIO_HIGH = 136,
				ePROT_MEMBER_HRC_CURRENT_RATIO_LOW = 137,
				ePROT_MEMBER_HRC_CURRENT_RATIO = 138,
				ePROT_MEMBER_HRC_RESISTANCE_RATIO_HIGH = 139,
				ePROT_MEMBER_HRC_RESISTANCE_RATIO_LOW = 140,
				ePROT_MEMBER_HRC_RESISTANCE_RATIO = 141,
				ePROT_MEMBER_HRC_MODE = 142,
				FilamentShutdownHigh = 144,
				FilamentShutdownLow = 145,
				FilamentShutdownDelay = 146,
				FilamentLeading = 147,
				FilamentTrailing = 148;
		}


		/// <summary>
		/// Members 1-4 and 17-26 are named; 5-16 are not.
		/// </summary>
		public class Etg6000Members {
			public const Byte
				ActualControlState = 1,
				ActualControlLoopMode = 2,
				SensorError = 3,
				TuneOccurring = 4,
				ProcessValue = 17,
				ManipulatedValue_ControlOutput = 18,
				HeatManipulatedValue = 19,
				CoolManipulatedValue = 20,
				CurrentTransformerReading = 21,
				ControllingSetPoint = 22,
				AlarmCondition = 23,
				LimitCondition = 24,
				DigitalInputs = 25,
				TuneState = 26;
		}


		/// <summary>
		/// Only 1, 2 and 17-20 are named.
		/// </summary>
		public class Etg7000Members {
			public const Byte
				ControlState = 1,
				ControlMode = 2,
				TargetSetPoint = 17,
				ForcedMV = 18,
				ClearAlarms = 19,
				DigitalOutputs = 20;
		}


		/// <summary>
		/// Members 17-22, 24-27 and 32-53 are named, and 23 and 28-31 are not. The names mix
		/// several casing styles and must be referenced exactly as declared.
		/// </summary>
		public class Etg8000Members {
			public const Byte
				SensorType = 17,
				TcType = 18,
				Unit = 19,
				Alarm1Enable = 20,
				Alarm2Enable = 21,
				SafeAction = 22,
				ProcessScaleHigh = 24,
				ProcessScaleLow = 25,
				Output1CycleTime = 26,
				Output2CycleTime = 27,
				StandbySetPoint = 32,
				SpHighLimit = 33,
				SpLlowLimit = 34,
				PvBias = 35,
				OpenSpHighLimit = 36,
				Open_SpLowLimit = 37,
				PropbandHeat = 38,
				IntegralHeat = 39,
				DerivativeHeat = 40,
				PropbandCool = 41,
				IntegralCool = 42,
				DerivativeCool = 43,
				ALARM_1_SP_HIGH = 44,
				ALARM_1_SP_LOW = 45,
				ALARM_1_SP_HIGH_LIMIT = 46,
				ALARM_1_SP_LOW_LIMIT = 47,
				ALARM_2_SP_HIGH = 48,
				ALARM_2_SP_LOW = 49,
				ALARM_2_SP_HIGH_LIMIT = 50,
				ALARM_2_SP_LOW_LIMIT = 51,
				OverTempSP = 52,
				UnderTempSP = 53;
		}

		/// <summary>
		/// These start at 0 and run contiguously to 8, unlike the member tables, which begin at 1
		/// or 17. A value above 8 has no name here.
		/// </summary>
		public class HeaterStates {
			public const Byte
				HeaterStateIdle = 0,
				HeaterStatePing = 1,
				HeaterStateStartup = 2,
				HeaterStateReady = 3,
				HeaterStateStartupFault = 4,
				HeaterStateRunning = 5,
				HeaterStateRunningFault = 6,
				HeaterStateDiagnostics = 7,
				HeaterStateCalibration = 8;
		}


		/// <summary>
		/// Eight groups, each a block of Logic, Bus, Zone and Instance. GroupN Logic is 13+4N, so
		/// group 5 starts at 33 and group 8 ends at 48.
		/// </summary>
		public class CoeAlarmGroupMembers {
			public const Byte
				Group1Logic = 17,
				Group1Bus = 18,
				Group1Zone = 19,
				Group1Instance = 20,
				Group2Logic = 21,
				Group2Bus = 22,
				Group2Zone = 23,
				Group2Instance = 24,
				Group3Logic = 25,
				Group3Bus = 26,
				Group3Zone = 27,
				Group3Instance = 28,
				Group4Logic = 29,
				Group4Bus = 30,
				Group4Zone = 31,
				Group4Instance = 32,
				Group5Logic = 33,
				Group5Bus = 34,
				Group5Zone = 35,
				Group5Instance = 36,
				Group6Logic = 37,
				Group6Bus = 38,
				Group6Zone = 39,
				Group6Instance = 40,
				Group7Logic = 41,
				Group7Bus = 42,
				Group7Zone = 43,
				Group7Instance = 44,
				Group8Logic = 45,
				Group8Bus = 46,
				Group8Zone = 47,
				Group8Instance = 48;
		}


		/// <summary>
		/// Members run 1 to 49 with no gaps.
		/// </summary>
		public class ChuckZoneMembers {
			public const Byte
				Pv = 1,
				Sp = 2,
				Power = 3,
				ManualRate = 4,
				ManualExitPoint = 5,
				ManualMaxPower = 6,
				Rate = 7,
				RateSp = 8,
				RateIntegralBand = 9,
				RateIntegralTime = 10,
				CutbackPoint = 11,
				HoldIntegralBand = 12,
				HoldIntegralTime = 13,
				LeaveHoldBand = 14,
				State = 15,
				ActualRateSp = 16,
				DeltaFromOtherZone = 17,
				TargetDelta = 18,
				Alerts = 19,
				Cutback = 20,
				MaxDelta = 21,
				MaxPowerAllowed = 22,
				MainRtdEnabled = 23,
				BackupRtdEnabled = 24,
				ActiveSensor = 25,
				MainSensorValue = 26,
				BackupSensorValue = 27,
				RemoteSetPoint = 28,
				ActiveSetPoint = 29,
				ReferenceSetPoint = 30,
				HeaterCurrent = 31,
				MainSensorType = 32,
				BackupSensorType = 33,
				AmbientTemperature = 34,
				LocalOrRemote = 35,
				RunCommandInput = 36,
				ProducedFault = 37,
				MainSensorFault = 38,
				AllSensorFault = 39,
				OverTempFault = 40,
				RunContactor = 41,
				PropTerm = 42,
				IntegralTerm = 43,
				DeviationForFault = 44,
				SensorFaultDeviation = 45,
				LineVoltage = 46,
				HeaterVoltage = 47,
				Wattage = 48,
				HeaterResistance = 49;
		}


		/// <summary>
		/// Only 1 to 4 are named.
		/// </summary>
		public class ChuckSystemMembers {
			public const Byte
				State = 1,
				Command = 2,
				SwitchToRatePoint = 3,
				Cutback = 4;
		}


		/// <summary>
		/// Members run 1 to 10 with no gaps.
		/// </summary>
		public class OpticSenseMembers {
			public const Byte
				Temperature = 1,
				Status = 2,
				LedCurrent = 3,
				LedCounts = 4,
				UserOffset = 5,
				DecayTime = 6,
				FactoryOffset = 7,
				ProbeType = 8,
				PcbTemperature = 9,
				LedWarningPoint = 10;
		}


		/// <summary>
		/// Members 1-37 are contiguous, then come 43-45, 47 and 49; 38-42, 46 and 48 are unnamed.
		/// See CurrentSenseMembers for the numbers the two tables share.
		/// </summary>
		public class SinglePhasePowerMembers {
			public const Byte
				SensedCurrent = 1,
				SsrFault = 2,
				HeaterFault = 3,
				MessageEnable = 4,
				HeaterSides = 5,
				LimitTrip = 6,
				LoadCurrentRMS = 7,
				HighCurrentSetPoint = 8,
				LowCurrentSetPoint = 9,
				Gain = 10,
				Offset = 11,
				LineVoltage = 12,
				LoadVoltage = 13,
				LoadWattage = 14,
				WattageFilter = 15,
				LoadResistance = 16,
				CurrentSetPoint = 17,
				ResitanceSetPoint = 18,
				OutputSourceInstance = 19,
				ActualPower = 20,
				ErrorStatus = 21,
				Scaling = 22,
				SimEnable = 23,
				Unused = 24,
				SimSensedCurrent = 25,
				SimErrorStatus = 26,
				CaptureSetPoint = 27,
				FilteredLoadCurrent = 28,
				FilteredLoadVoltage = 29,
				FilteredLoadResistance = 30,
				FilteredLoadWattage = 31,
				FilterTimeLoadCurrent = 32,
				FilterTimeLoadVoltage = 33,
				FilterTimeLoadResistance = 34,
				VoltageGain = 35,
				VoltageOffset = 36,
				PowerDeviceTemperature = 37,
				CurrentCounts = 43,
				LoadVoltageCounts = 44,
				LineVoltageCounts = 45,
				MeasuredLineFrequency = 47,
				TwoWireTemperature = 49;
		}


		/// <summary>
		/// The output power source group takes 1-5, in the same Source, Instance, Zone, Value,
		/// Error order as ModelPidMembers. Each Filtered member is its FilterTime member plus 16:
		/// FilterTimeLoadCurrent 33 becomes FilteredLoadCurrent 49, and FilterTimeHeaterTemperature
		/// 38 becomes 54. The Counts and plain value members do not follow one offset. Unnamed
		/// numbers include 14, 29-32, 39-48, 55-63 and 72-89.
		/// </summary>
		public class AtsMembers {
			public const Byte
				OutputPowerSource = 1,
				OutputPowerSourceInstance = 2,
				OutputPowerSourceZone = 3,
				OutputPowerSourceValue = 4,
				OutputPowerSourceError = 5,
				CountsLoadCurrent = 6,
				CountsTerminalVoltage = 7,
				CountsVoltageSense = 8,
				CountsLineVoltage = 9,
				CountsSense = 10,
				CountsLoadCurrentPeak = 11,
				CountsTerminalVoltagePeak = 12,
				CountsVoltageSensePeak = 13,
				LineFrequency = 15,
				LineVoltage = 16,
				LoadCurrent = 17,
				TerminalVoltage = 18,
				VoltageSense = 19,
				LoadResistance = 20,
				LoadWattage = 21,
				HeaterTemperature = 22,
				LoadTemperature = 23,
				HeatSinkTemperature = 24,
				HarnessResistance = 25,
				LoadCurrentPeak = 26,
				LoadTerminalVoltagePeak = 27,
				LoadVoltageSensePeak = 28,
				FilterTimeLoadCurrent = 33,
				FilterTimeTerminalVoltage = 34,
				FilterTimeVoltageSense = 35,
				FilterTimeLoadResistance = 36,
				FilterTimeLoadWattage = 37,
				FilterTimeHeaterTemperature = 38,
				FilteredLoadCurrent = 49,
				FilteredTerminalVoltage = 50,
				FilteredVoltageSense = 51,
				FilteredLoadResistance = 52,
				FilteredLoadWattage = 53,
				FilteredHeaterTemperature = 54,
				FaultResetRequest = 64,
				Metrics41 = 65,
				Metrics42 = 66,
				Metrics43 = 67,
				Metrics44 = 68,
				Metrics45 = 69,
				Metrics46 = 70,
				Metrics47 = 71,
				MonitorTemp1 = 90,
				MonitorTemp2 = 91,
				MonitorTemp3 = 92,
				MonitorTemp4 = 93,
				PowerProcessorStatus = 94;
		}


		/// <summary>
		/// Members 1-18 and 27-48 are named; 19-26 are not. The thermistor and temperature input
		/// tables reuse these numbers for every member they share, so FilterTime is 3 in all three,
		/// whereas AnalogInMembers puts FilterTime at 14.
		/// </summary>
		public class UniversalInputMembers {
			public const Byte
				ProcessValue = 1,
				ErrorStatus = 2,
				FilterTime = 3,
				FilteredProcessValue = 4,
				InputType = 5,
				ThermocoupleType = 6,
				NumberOfLeadWires = 7,
				ElectricalScaleLow = 8,
				ElectricalScaleHigh = 9,
				ProcessScaleLow = 10,
				ProcessScaleHigh = 11,
				ProcessErrorEnable = 12,
				ProcessErrorLow = 13,
				DisplayPrecision = 14,
				Units = 15,
				UserOffset = 16,
				InputErrorLatching = 17,
				ClearRequest = 18,
				Counts = 27,
				ElectricalMeasurement = 28,
				RtdLeadResistance = 29,
				MeasureCjcEnable = 30,
				AmbientTemp = 31,
				MicroAmbientTemperature = 32,
				CjTemperature = 33,
				CompensationValue = 34,
				AmbientOffset = 35,
				CalibrationOffset = 36,
				CalibrationGain = 37,
				UserGain = 38,
				SimEnable = 39,
				SimElectricalMeasurement = 40,
				SimCJTemperature = 41,
				SimRTDLeadResistance = 42,
				SimInputError = 43,
				LocationX = 44,
				LocationY = 45,
				InterpolationGain = 46,
				Name = 47,
				NumberOfTerminals = 48;
		}


		/// <summary>
		/// Same numbering as UniversalInputMembers, but without ThermocoupleType 6 and the scaling
		/// and process-error members 8-13.
		/// </summary>
		public class ThermistorInputMembers {
			public const Byte
				ProcessValue = 1,
				ErrorStatus = 2,
				FilterTime = 3,
				FilteredProcessValue = 4,
				InputType = 5,
				NumberOfLeadWires = 7,
				DisplayPrecision = 14,
				Units = 15,
				UserOffset = 16,
				InputErrorLatching = 17,
				ClearRequest = 18,
				Counts = 27,
				ElectricalMeasurement = 28,
				RtdLeadResistance = 29,
				MeasureCjcEnable = 30,
				AmbientTemp = 31,
				MicroAmbientTemperature = 32,
				CjTemperature = 33,
				CompensationValue = 34,
				AmbientOffset = 35,
				CalibrationOffset = 36,
				CalibrationGain = 37,
				UserGain = 38,
				SimEnable = 39,
				SimElectricalMeasurement = 40,
				SimCJTemperature = 41,
				SimRTDLeadResistance = 42,
				SimInputError = 43,
				LocationX = 44,
				LocationY = 45,
				InterpolationGain = 46,
				Name = 47,
				NumberOfTerminals = 48;
		}


		/// <summary>
		/// Same numbering as UniversalInputMembers, but without 8-13 and Units 15, so 15 is unnamed
		/// in this table.
		/// </summary>
		public class TemperatureInputMembers {
			public const Byte
				ProcessValue = 1,
				ErrorStatus = 2,
				FilterTime = 3,
				FilteredProcessValue = 4,
				InputType = 5,
				ThermocoupleType = 6,
				NumberOfLeadWires = 7,
				DisplayPrecision = 14,
				UserOffset = 16,
				InputErrorLatching = 17,
				ClearRequest = 18,
				Counts = 27,
				ElectricalMeasurement = 28,
				RtdLeadResistance = 29,
				MeasureCjcEnable = 30,
				AmbientTemp = 31,
				MicroAmbientTemperature = 32,
				CjTemperature = 33,
				CompensationValue = 34,
				AmbientOffset = 35,
				CalibrationOffset = 36,
				CalibrationGain = 37,
				UserGain = 38,
				SimEnable = 39,
				SimElectricalMeasurement = 40,
				SimCJTemperature = 41,
				SimRTDLeadResistance = 42,
				SimInputError = 43,
				LocationX = 44,
				LocationY = 45,
				InterpolationGain = 46,
				Name = 47,
				NumberOfTerminals = 48;
		}

		//------------------------------------------------------------------------------
		// 4000 Class Attributes and ENUM values
		//------------------------------------------------------------------------------
		public class EnumValue {
			/// <summary>
			/// The Byte codes run 0 to 250 with no gaps and no repeats. They are listed in numeric
			/// order, not alphabetical, so a new code belongs at the end of this Byte list only if
			/// it stays within 255.
			/// </summary>
			public const Byte
				eTEXT_UNKNOWN = 0,
				eTEXT_2 = 1,
				eTEXT_3 = 2,
				eTEXT_50_HZ = 3,
				eTEXT_60_HZ = 4,
				eTEXT_ACTIVE = 5,
				eTEXT_ALARM = 6,
				eTEXT_ALARM_HIGH = 7,
				eTEXT_ALARM_LOW = 8,
				eTEXT_AMBIENT_Error = 9,
				eTEXT_AUTO = 10,
				eTEXT_B = 11,
				eTEXT_BLOCKED = 12,
				eTEXT_BOTH = 13,
				eTEXT_BUMPLESS = 14,
				eTEXT_C = 15,
				eTEXT_PROFILE_01_STEP_X = 16,
				eTEXT_CLOSE_ON_ALARM = 17,
				eTEXT_COMPLETE = 18,
				eTEXT_PROFILE_04_STEP_X = 19,
				eTEXT_COOL = 20,
				eTEXT_CRITICAL = 21,
				eTEXT_CURRENT = 22,
				eTEXT_D = 23,
				eTEXT_DEVIATION_ALARM = 24,
				eTEXT_CURRENT_PROCESS = 25,
				eTEXT_E = 26,
				eTEXT_END = 27,
				eTEXT_ERROR = 28,
				eTEXT_EVENT = 29,
				eTEXT_F = 30,
				eTEXT_FACTORY = 31,
				eTEXT_FAIL = 32,
				eTEXT_FIXED = 33,
				eTEXT_FIXED_TIME_BASE = 34,
				eTEXT_FLOW = 35,
				eTEXT_HEAT = 36,
				eTEXT_HIGH = 37,
				eTEXT_HOME = 38,
				eTEXT_HOURS = 39,
				eTEXT_HUNDREDTHS = 40,
				eTEXT_INACTIVE = 41,
				eTEXT_ALARM_SET_POINT_LOW = 42,
				eTEXT_SECURITY_PAGE = 43,
				eTEXT_INPUT_DRY_CONTACT = 44,
				eTEXT_PROFILE_05_STEP_X = 45,
				eTEXT_J = 46,
				eTEXT_HOLD = 47,
				eTEXT_K = 48,
				eTEXT_LATCHING = 49,
				eTEXT_UNUSED_STEP = 50,
				eTEXT_LIMIT_HIGH = 51,
				eTEXT_LIMIT_LOW = 52,
				eTEXT_LOW = 53,
				eTEXT_MANUAL = 54,
				eTEXT_PROFILE_06_STEP_X = 55,
				eTEXT_MILLIVOLTS = 56,
				eTEXT_MINUTES = 57,
				eTEXT_N = 58,
				eTEXT_NO = 59,
				eTEXT_NON_LATCHING = 60,
				eTEXT_NONE = 61,
				eTEXT_OFF = 62,
				eTEXT_ON = 63,
				eTEXT_ON_OFF = 64,
				eTEXT_OPEN = 65,
				eTEXT_OPEN_ON_ALARM = 66,
				eTEXT_OSCILLATION = 67,
				eTEXT_OUTPUT = 68,
				eTEXT_OVER = 69,
				eTEXT_PERCENT = 70,
				eTEXT_PID = 71,
				eTEXT_CURRENT_SET_POINT = 72,
				eTEXT_POWER = 73,
				eTEXT_PRESSURE = 74,
				eTEXT_PROCESS = 75,
				eTEXT_PROCESS_ALARM = 76,
				eTEXT_PROFILE = 77,
				eTEXT_ALARM_SET_POINT_HIGH = 78,
				eTEXT_START_PROFILE = 79,
				eTEXT_R = 80,
				eTEXT_RATE = 81,
				eTEXT_RESET_LIMIT = 82,
				eTEXT_PROFILE_07_STEP_X = 83,
				eTEXT_S = 84,
				eTEXT_SET_POINT = 85,
				eTEXT_SETUP = 86,
				eTEXT_SOAK = 87,
				eTEXT_STARTUP = 88,
				eTEXT_STEP = 89,
				eTEXT_SWITCH_CONTROL_LOOP_OFF = 90,
				eTEXT_TEST_SourceSYSTEM = 91,
				eTEXT_SWITCH_TO_MANUAL_CONTROL = 92,
				eTEXT_T = 93,
				eTEXT_TENTHS = 94,
				eTEXT_THERMOCOUPLE = 95,
				eTEXT_THOUSANDTHS = 96,
				eTEXT_ALARM_HYSTERESIS = 97,
				eTEXT_TUNE = 98,
				eTEXT_UNDER = 99,
				eTEXT_USER = 100,
				eTEXT_USER_SET_1 = 101,
				eTEXT_USER_SET_2 = 102,
				eTEXT_VARIABLE_TIME_BASE = 103,
				eTEXT_VOLTS = 104,
				eTEXT_WHOLE = 105,
				eTEXT_YES = 106,
				eTEXT_IDLE = 107,
				eTEXT_SILENCE = 108,
				eTEXT_ACTION_REQUEST = 109,
				eTEXT_OPEN_SET_POINT = 110,
				eTEXT_TEST_SourceCOMMS = 111,
				eTEXT_MILLIAMPS = 112,
				eTEXT_RTD_100_OHM = 113,
				eTEXT_RTD_1000_OHM = 114,
				eTEXT_RTD_500_OHM = 115,
				eTEXT_JUMP_LOOP = 116,
				eTEXT_PROFILE_08_STEP_X = 117,
				eTEXT_TIMEOUT = 118,
				eTEXT_WAITING_FOR_CROSS_1_POS = 119,
				eTEXT_WAITING_FOR_CROSS_1_NEG = 120,
				eTEXT_WAITING_FOR_CROSS_2_POS = 121,
				eTEXT_WAITING_FOR_CROSS_2_NEG = 122,
				eTEXT_WAITING_FOR_CROSS_3_POS = 123,
				eTEXT_HALF_WAVE = 124,
				eTEXT_INTERMITTENT = 125,
				eTEXT_LIMIT = 126,
				eTEXT_SHORTED = 127,
				eTEXT_SYNCHRONIZED_VARIABLE_TIME_BASE = 128,
				eTEXT_CLEAR = 129,
				eTEXT_INPUT_Error_1_MESSAGE = 130,
				eTEXT_INPUT_Error_2_MESSAGE = 131,
				eTEXT_ALARM_1_MESSAGE = 132,
				eTEXT_ALARM_2_MESSAGE = 133,
				eTEXT_LIMIT_1_MESSAGE = 134,
				eTEXT_TUNING_1_MESSAGE = 135,
				eTEXT_RAMPING_1_MESSAGE = 136,
				eTEXT_DEVICE_Error_MESSAGE = 137,
				eTEXT_OK = 138,
				eTEXT_BAD_CAL_DATA = 139,
				eTEXT_MEASUREMENT_ERROR = 140,
				eTEXT_RTD_Error = 141,
				eTEXT_ANALOG_INPUT = 142,
				eTEXT_TIME = 143,
				eTEXT_WAIT_EVENT = 144,
				eTEXT_PROFILE_09_STEP_X = 145,
				eTEXT_PAUSE = 146,
				eTEXT_RESUME = 147,
				eTEXT_TERMINATE = 148,
				eTEXT_RUNNING = 149,
				eTEXT_WAITING_FOR_CROSS_3_NEG = 150,
				eTEXT_MEASURING_MAX_PEAK = 151,
				eTEXT_MEASURING_MIN_PEAK = 152,
				eTEXT_CALCULATING = 153,
				eTEXT_CAL_IN_OFFSET = 154,
				eTEXT_1K_POT = 155,
				eTEXT_DISPLAY_UNITS = 156,
				eTEXT_ADDRESS = 157,
				eTEXT_AUTOTUNE = 158,
				eTEXT_USER_CONTROL_MODE = 159,
				eTEXT_HEAT_POWER = 160,
				eTEXT_COOL_POWER = 161,
				eTEXT_INTEGRAL = 162,
				eTEXT_DERIVATIVE = 163,
				eTEXT_DEADBAND = 164,
				eTEXT_HEAT_ALGORITHM = 165,
				eTEXT_HEAT_PROPBAND = 166,
				eTEXT_ON_OFF_HEAT_HYSTERESIS = 167,
				eTEXT_COOL_ALGORITHM = 168,
				eTEXT_COOL_PROPBAND = 169,
				eTEXT_ON_OFF_COOL_HYSTERESIS = 170,
				eTEXT_HEAT_PROPORTIONAL_TERM = 171,
				eTEXT_HEAT_INTEGRAL_TERM = 172,
				eTEXT_HEAT_DERIVATIVE_TERM = 173,
				eTEXT_COOL_PROPORTIONAL_TERM = 174,
				eTEXT_COOL_INTEGRAL_TERM = 175,
				eTEXT_COOL_DERIVATIVE_TERM = 176,
				eTEXT_RAMP_RATE = 177,
				eTEXT_SSR_FAULT = 178,
				eTEXT_SENSED_CURRENT = 179,
				eTEXT_CUSTOM = 180,
				eTEXT_LIMIT_SET_POINT_LOW = 181,
				eTEXT_LIMIT_SET_POINT_HIGH = 182,
				eTEXT_LIMIT_HYSTERESIS = 183,
				eTEXT_HEATER_FAULT = 184,
				eTEXT_PROFILE_10_STEP_X = 185,
				eTEXT_PROFILE_11_STEP_X = 186,
				eTEXT_PROFILE_12_STEP_X = 187,
				eTEXT_9600 = 188,
				eTEXT_19200 = 189,
				eTEXT_38400 = 190,
				eTEXT_EVEN = 191,
				eTEXT_ODD = 192,
				eTEXT_INPUT_VOLTAGE = 193,
				eTEXT_PROFILE_02_STEP_X = 194,
				eTEXT_PROFILE_03_STEP_X = 195,
				eTEXT_START_PROFILE_NUMBER = 196,
				eTEXT_RUI = 197,
				eTEXT_HOME_UPPER = 198,
				eTEXT_HOME_LOWER = 199,
				eTEXT_READ_SECURITY = 200,
				eTEXT_WRITE_SECURITY = 201,
				eTEXT_DISPLAY_INTENSITY = 202,
				eTEXT_ACTION_PROMPT = 203,
				eTEXT_IGNORE = 204,
				eTEXT_TRU_TUNE_ENABLE = 205,
				eTEXT_PROFILE_DISABLE = 206,
				eTEXT_PROFILE_HOLD_RESUME = 207,
				eTEXT_PROFILE_START_STOP = 208,
				eTEXT_WAIT_PROCESS = 209,
				eTEXT_WAIT_BOTH = 210,
				eTEXT_DASHES = 211,
				eTEXT_DUPLEX = 212,
				eTEXT_RETRANSMIT = 213,
				eTEXT_OUTPUT_CURVE1 = 214,
				eTEXT_OUTPUT_CURVE2 = 215,
				eTEXT_REMOTE_SP_ENABLE = 216,
				eTEXT_LOCK_KEYPAD = 217,
				eTEXT_FORCE_ALARM = 218,
				eTEXT_TRU_TUNE_DISABLE = 219,
				eTEXT_ALL_LOOP_ALARM_OFF = 220,
				eTEXT_OPEN_LOOP_Error = 221,
				eTEXT_UNLOCK = 222,
				eTEXT_INPUT_Error = 223,
				eTEXT_ALARM_Error = 224,
				eTEXT_LIMIT_Error = 225,
				eTEXT_MODBUS_ADDRESS = 226,
				eTEXT_LOAD_USER_SET = 227,
				eTEXT_LOCK = 228,
				eTEXT_THERMISTOR = 229,
				eTEXT_COMPARE = 230,
				eTEXT_COUNTER = 231,
				eTEXT_UNUSED_01 = 232,
				eTEXT_PROFILE_EVENT_A = 233,
				eTEXT_PROFILE_EVENT_B = 234,
				eTEXT_PROFILE_EVENT_C = 235,
				eTEXT_PROFILE_EVENT_D = 236,
				eTEXT_UNUSED_02 = 237,
				eTEXT_LINEARIZATION = 238,
				eTEXT_LOGIC = 239,
				eTEXT_MATH = 240,
				eTEXT_PV = 241,
				eTEXT_SET_POINT_CLOSED = 242,
				eTEXT_SET_POINT_OPEN = 243,
				eTEXT_TIMER = 244,
				eTEXT_VARIABLE = 245,
				eTEXT_NOT_SOURCED = 246,
				eTEXT_PROFILE_EVENT_E = 247,
				eTEXT_PROFILE_EVENT_F = 248,
				eTEXT_PROFILE_EVENT_G = 249,
				eTEXT_PROFILE_EVENT_H = 250;

			/// <summary>
			/// These three values are above 255, the most a Byte can hold, so they are declared as
			/// UInt16; the compiler would reject them as Byte constants. They are listed out of
			/// numeric order (10087 before 10085), which has no effect on their values.
			/// </summary>
			public const UInt16
				eTEXT_STALE = 1617,

				eTEXT_DNET = 10087,
				eTEXT_ETHERNET = 10085;
		}//************************************************************************

	}
}
