using System;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Column numbers of the Sources grid, in the order the grid is built on the Pedestal tab.
    /// </summary>
    public static class SourceCol
    {
        public static int Item = 0;
        public static int Location = 1;
        public static int Value = 2;
        public static int Error = 3;
        public static int Selected = 4;
        public static int Source = 5;
        public static int Zone = 6;
        public static int Instance = 7;
        public static int NewSelection = 8;
        public static int NewSource = 9;
        public static int NewZone = 10;
        public static int NewInstance = 11;
        public static int RemoteDevice = 12;
    }
    /// <summary>
    /// The power classes: effort limit (128) feeds back the power control, the model (129) controls
    /// it, and the ATS class (133) measures the heater.
    /// </summary>
    public static class classConst
    {
        public const byte Power_Control_Feedback = 128;
        public const byte Power_Control = 129;
        public const byte Heater_Feedback = 133;
    }
    /// <summary>
    /// Metrology class 134: 17 sensors of five members each (1 to 85), then the group members.
    /// </summary>
    public static class METROLOGY_TID
    {
        public const byte CLASS_ID = 134;
        public const ushort TID_ATTRIBUTE = 0;
        public const byte AVERAGE_TEMP = 86;
        public const byte MEDIAN_TEMP = 87;
        public const byte STANDARD_DEVIATION = 88;
        public const byte AVERAGE_SENSOR_RANGE = 89;
        public const byte MAX_TEMP = 90;
        public const byte MIN_TEMP = 91;
        public const byte VARIANCE = 92;
        public const byte THREE_SIGMA = 93;
        public const byte NUMBER_VALID_SENSORS = 94;
        public const byte NUMBER_INVALID_SENSORS = 95;
        public const byte MAX_NUMBER_OF_BAD_SENSORS = 96;
        public const byte MAX_DEVIATION = 97;
        public const byte MAX_SENSOR = 98;
        public const byte MIN_SENSOR = 99;
        public const byte MEDIAN_SENSOR = 100;
        public const byte LATCHING_ON_OFF = 101;
        public const byte GROUP_ERROR_SYSTEM = 102;
    }
    public enum ADC_Router
    {
        CLASS_ID = 4,
        ANALOG_INPUT = 142
    }
    public enum Power_Conversion
    {
        LINEARIZATION = 238,
        MATH = 240,
        PV_MATH = 241
    }
    public enum ZoneError
    {
        NotPresent = 61
    }
    public enum ZoneDependency
    {
        Auto = 59,
        Latching = 106
    }
    /// <summary>
    /// One entry of LoggingSensors.txt (Name,Source,Zone,Instance) and the value last read for it.
    /// </summary>
    public class LoggingSensorClass
    {
        public string Name;
        public UInt16 Source;
        public byte Zone;
        public byte Instance;
        public float SensorValue;
    }
}
