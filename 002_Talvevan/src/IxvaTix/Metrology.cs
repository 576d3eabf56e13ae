/*
 * Holds metrology data. MetrologyCol maps column names to grid indices. MetrologySensorClass holds
 * one sensor's reading, error, source, zone and position. GroupClass holds a group's statistics
 * and its list of sensors.
 */
using System.Collections.Generic;
using Talvevan.Watbus;
using System;

namespace Talvevan.IxvaTix
{
    /// <summary>
    /// Static fields rather than constants, so they can be reassigned. Columns 7 to 9 hold new
    /// values for Source, Zone and Instance at 4 to 6.
    /// </summary>
    public static class MetrologyCol
    {
        public static int SensorNumber = 0;            
        public static int SensorName = 1;
        public static int Value = 2;
        public static int Error = 3;
        public static int Source = 4;
        public static int Zone = 5;
        public static int Instance = 6;           
        public static int NewSource = 7;
        public static int NewZone = 8;
        public static int NewInstance = 9;
        public static int RemoteDevice = 10;
        public static int X = 11;
        public static int Y = 12;
    }
    public class MetrologySensorClass
    {
        public string Name;
        public float Value;
        public ushort Error;
        public ushort Source;
        public string SourceText;
        public byte Zone;
        public byte ClassId;
        public byte MemberId;
        public byte Instance;
        public float X;
        public float Y;
        public string DeviceModel;
        public byte ValueMemberId;
        public byte ErrorMemberId;
        public byte ZoneSourceMemberId;
        public byte InstanceSourceMemberId;
        public byte SourceMemberId;
    }
    public class GroupClass
    {
        public byte Instance;
        public float Ave;
        public float Median;
        public float StdDev;
        public float Range;
        public float Max;
        public float Min;
        public float Variance;
        public float ThreeSigma;
        public uint ValidChannels;
        public uint InvalidChannels;
        public uint MaxBadSensors;
        public float MaxSensorDeviation;
        public uint MaxInstance;
        public uint MinInstance;
        public uint MedianInstance;
        public float MedianTolerance;
        public int Units;
        public int Decimal;
        public int Function;
        public float OutputValue;
        public int OutputError;
        public int AddGroup;
        public int ErrorLatchEnable;
        /// <summary>
        /// The field initializer runs before the constructor body, so the constructor builds 17
        /// sensors; changing the field afterward does not resize the list.
        /// </summary>
        public int NumberMetrologySensors = 17;
        public List <MetrologySensorClass> Sensor;
        

        public GroupClass()
        {
            Sensor = new List<MetrologySensorClass>();
            // Instances are numbered from 1, so sensor index 0 gets instance 1 and index 16 gets
            // 17. Above 255 the byte cast would wrap back to 0.
            for (int i = 0; i < NumberMetrologySensors; i++)
            {
                Sensor.Add(new MetrologySensorClass());
                Sensor[i].Instance = (byte)(i + 1);
            }
        }

    }
}
