using System;

namespace Talvevan.IxvaTix
  {
  /// <summary>
  /// This is one PID channel of a device. DoPoll reads the channel's class values and, on the first
  /// poll after a Device is set, all 16 of its prints.
  /// </summary>
  public class ModelPidClass
    {
    // ***************************************************************************************
    //
    // ModelPID Class
    //
    // ***************************************************************************************
    public DeviceClass Device;                                                //--> Device object for the device that this class belongs to
    /// <summary>
    /// This is set by the constructor as the passed index plus 1 and is used directly as the device
    /// instance for class reads.
    /// </summary>
    public byte Instance;                                                     //--> One based instance number of this PID
    public int CurrentPrintNumber;                                            //--> One based print number that is represented by the current values in the rest of this class
    public PrintsClass Prints;                                                //--> Sub-object for handling Prints

    //-------------------
    // Some Single Values
    //-------------------
    public float DigValue;
    public UInt16 DigError;
    public UInt16 DigSource;
    public byte DigInstance;
    public byte DigZone;
    public UInt32 OcEventsA, OcEventsB;

    //----------------------------
    // 0x18010 - Setting print cmd
    //----------------------------
    public byte SetPrintCommand;

    //-------------------------
    // 0x18018 - Control Sensor
    //-------------------------
    public UInt16 ControlSensor;

    //-------------------------
    // 0x18030 - Output Voltage
    //-------------------------
    public float OutputVoltagePercent;

    //-------------------------
    // 0x18036 - Power Mapping
    //-------------------------
    public ushort PowerMapping;

    //------------
    // 0x18048
    //------------
    public float MaxLoadVoltage;
    public float ExpectedLineVoltage;

    //------------
    // 0x18050
    //------------
    public float MinimumOutputVoltage;
    public float MinimumOutputVoltagePercentage;

    public float RampingSP;
    public float RampingTargetSp;
    public float VoltageSlew;

    public float HotStartThreshold;

    public void DoPoll()
      {
      // Without a Device nothing is set up or read, and Prints stays unattached, so the first-poll
      // setup runs on the first call that has a Device.
      if (Device == null) return;

      // A null Prints.Dev marks the first poll of this object. The offset must be set before
      // BuildGrid, and the flag makes the block below read every print once.
      if (Prints.Dev == null)
        {
        Prints.Dev = Device;
        // Each PID owns a stride of 8 print slots: Instance 1 gives offset 0, Instance 2 gives 8,
        // Instance 3 gives 16. An Instance of 0 would give -8, which the byte cast wraps to 248.
        Prints.PrintOffset = (byte)((Instance - 1) * 8);
        Prints.BuildGrid();
        Prints.PollAllPrintsFlag = true;
        }

      //-------------------------------------------
      // Update some variables before anything else
      //-------------------------------------------
      Prints.Dev = Device;
      // This is repeated on every poll so that a replaced Device or a changed Instance reaches
      // Prints before any read is issued.
      Prints.PrintOffset = (byte)((Instance - 1) * 8);

      //--------------------------------------------------
      // If this is the first poll for a new PID object
      // then get all of the values we need for Prints
      //--------------------------------------------------
      if (Prints.PollAllPrintsFlag)
        {
        DoPollAllPrints();
        // The flag is cleared only after the full read has been issued, so the full print read
        // happens once per object and later polls read only the class values below.
        Prints.PollAllPrintsFlag = false;

        //------------------------------------------------------
        // Force the print grid to update right after all prints
        // have been read -or- if the user re-selects it.
        //------------------------------------------------------
        Prints.RefreshGridCounter = 3;
        }

      //----------------------
      // Read a bunch of stuff
      //----------------------
      Device.ReadClassOptimally(0x81, 0x00, Instance);
      }

    //------------------------------
    // Poll all prints for this PID
    //------------------------------
    public void DoPollAllPrints()
      {
      // The loop reads print numbers 1 to 8 inclusive, one-based, this PID's block of 8, issuing
      // one read per print on every call.
      for (byte PrintNumber = 1; PrintNumber <= 8; PrintNumber++)
        {
        DoPollPrint(PrintNumber);
        }
      }

    //---------------------------------------
    // Poll a single print for this PID
    //---------------------------------------
    public void DoPollPrint(byte PrintNumber)
      {
      // This returns without reading until DoPoll has attached a device to Prints, so calling this
      // before the first DoPoll does nothing.
      if (Prints.Dev == null) return;

      // The read instance is this PID's block of 8 plus the one-based print number. For example,
      // Instance 2 and print 3 give (2 - 1) * 8 + 3 = 11. The byte cast wraps any result above
      // 255.
      Device.ReadClassOptimally(0xc8, 0x00, (byte)((((Instance - 1) * 8) + (PrintNumber))));
      }

    public ModelPidClass(byte Inst)
      {
      // The constructor takes a zero-based index and stores it one-based, so Inst 0 becomes
      // Instance 1; every offset calculation below subtracts the 1 again. The byte cast wraps, so
      // Inst 255 gives Instance 0. Prints is handed the zero-based value unchanged.
      Instance = (byte)(Inst + 1);
      Prints = new PrintsClass(Inst);
      }


    //-----------------------------------------------------
    // This function takes the Power Mapping specified and
    // returns a string.
    //-----------------------------------------------------
    public string PowerMappingAsString()
      {
      // Only these three mapping codes have names; any other value, including 0 before the first
      // read, shows "???".
      switch (PowerMapping)
        {
        case 1509: return ("Linear Voltage");
        case 1697: return ("Linear Wattage");
        case 1139: return ("Wattage Servo");
        default: return ("???");
        }
      }

    //-----------------------------------------------------------
    // This function takes the Current Print Type and returns a string.
    //-----------------------------------------------------------
    public string CurrentPrintTypeAsString(byte CurrentPrintType)
      {
      // Values 0 to 13 are named; anything else shows "???".
      switch (CurrentPrintType)
        {
        case (0): return "Off";
        case (1): return "Soft Start";
        case (2): return "Rate";
        case (3): return "PID";
        case (4): return "Manual";
        case (5): return "Remote Power";
        case (6): return "Powering Up";
        case (7): return "Ramping";
        case (8): return "VarRamp";
        case (9): return "Shutting Down";
        case (10): return "Recovery";
        case (11): return "Probe Ro";
        case (12): return "OptiRamp";
        case (13): return "VarOptiRamp";
        default: return "???";
        }
      }

    //-------------------------------------------------------
    // This function takes the control sensor and returns a string.
    //-------------------------------------------------------
    public string ControlSensorAsString(byte SystemState, ushort ControlSensor)
      {
      // State 4 is shown as "Auto Cal" whatever the sensor code is; the sensor code is used only
      // for other states.
      if (SystemState == 4) return "Auto Cal";

      // Codes not listed fall through to "???". Code 1697 is also used for "Linear Wattage" in
      // PowerMappingAsString, and code 1329 is also used for "Zone x" in SpSourceSelectAsString.
      switch (ControlSensor)
        {
        case 95: return "Pedestal TC";
        case 1458: return "Load<Filament";
        case 1183: return "Filament";
        case 1329: return "Wafer TC";
        case 1697: return "Wattage";
        case 2252: return "Virtual TC";
        default: return "???";
        }
      }

    //---------------------------------------------------
    // This function takes the current State and returns a string. 
    //---------------------------------------------------
    public string StateAsString(byte SystemState)
      {
      // Values 0 to 7 are named; anything else shows "???".
      switch (SystemState)
        {
        case (0): return "Off";
        case (1): return "Starting";
        case (2): return "Running";
        case (3): return "Faulted";
        case (4): return "AutoCal";
        case (5): return "Shut Down";
        case (6): return "Hot Start";  
        case (7): return "Wattage";     // Special for when the PID is in Linear Wattage Mode
        default: return "???";
        }
      }

    //----------------------------------------------------
    // This function takes the current State and returns a color. 
    //----------------------------------------------------
    public System.Drawing.Color StateAsColor(byte State)
      {
      // Only state 3 (salmon) and state 4 (yellow) are highlighted; every other value, including
      // 7, stays white.
      switch (State)
        {
        case (0): return System.Drawing.Color.White;
        case (1): return System.Drawing.Color.White;
        case (2): return System.Drawing.Color.White;
        case (3): return System.Drawing.Color.LightSalmon;
        case (4): return System.Drawing.Color.LightYellow;
        case (5): return System.Drawing.Color.White;      // shutting down - same as off.
        case (6): return System.Drawing.Color.White;      // Hotstart - same as runnning
        default: return System.Drawing.Color.White;
        }
      }






    //---------------------------------------------------------
    // This function takes the SP Source Select and returns it
    // as a string.
    //---------------------------------------------------------
    public string SpSourceSelectAsString(ushort SpSourceSelect)
      {
      switch (SpSourceSelect)
        {
        case 1329: return "Zone x";
        case 2057: return "Local SP";
        default: return "???";
        }
      }






    public string LoadPowerAvailableAsString(byte LoadPowerAvailable)
      {
      // Only 62 and 63 are recognised; any other byte shows "???" here and white in
      // LoadPowerAvailableAsColor.
      switch (LoadPowerAvailable)
        {
        case 62: return "Off";
        case 63: return "On";
        default: return "???";
        }      
      }

    public System.Drawing.Color LoadPowerAvailableAsColor(byte LoadPowerAvailable)
      {
      switch (LoadPowerAvailable)
        {
        case 62: return System.Drawing.Color.White;
        case 63: return System.Drawing.Color.LightGreen;
        default: return System.Drawing.Color.White;
        }
      }
    }

  //----------------------------------
  // Columns for metrology dataViewGrid
  //----------------------------------
  public static class MetrologyCol2
    {
    /// <summary>
    /// These are the column indices of the metrology grid, numbered 0 to 12 in display order. They
    /// are plain static fields, so reassigning one moves that column for every user of the grid.
    /// </summary>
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

  //==============
  // PROTECTION V2
  //==============
  public class ProtectionChannelClass
    {
    /// <summary>
    /// This holds one protection channel's settings and readings. StatusBits alone drives the fault
    /// text and colours below; the individual fault bytes and override flags are not consulted
    /// there.
    /// </summary>
    public bool IsMaster;             // Master Flag
    public bool IsUsed;               // Is this channel in use?
    public byte AtsZone;              // The zone (+1) containing this channel's ATS point
    public byte AtsInstance;          // The instance (+1) containing thie channel's ATS point
    public byte TcZone;               // The zone (+1) containing the TC for this channel
    public byte TcInstance;           // The instance (+1) containing the TC for this channel
    public float CooldownRelaxation;  // How far into the channel's area of protection a process temperature can drift before the heating zone is allowed to resume
    public UInt16 StatusBits;         // Bit set indicating the current fault state of this channel
    public float Reduction;           // 'R' factor * [0:1] indicating how much this channel's pid is to be throttled back according to its equipment protection curves
    public bool RelayState;           // True = closed False = open. Note that this is the actual state of the relay and will always indicate the actual relay state regardless of the status bits (if the relay is in failure it will be open but correspondingly it will not be indicating a fault as would be expected)
    public float HeaterTemperature;   // The temperature of the heater element for this channel
    public float TcTemperature;       // The temperature of the TC for this channel
    public float FetTemperature;      // The temperature of the Heatsink Based on the FETs, for this channel
    public float Rate;                // Rate of change for this channel module.
    public float MasterDelta;         // relative distance between Master Position Lower and Master shutdown high.
    public float MasterShutdownHigh;  // High master range, setting in command field
    public float MasterShutdownLow;   // Low master range, setting in command field
    public float MasterShutdownDelay; // Delay time that system will wait before alarming if error state is not cleared.
    public float MasterReductionHigh; // High limit at which system will start de-tuning Heating zone
    public float MasterReductionAmount; // Amount in % that system will start de-tuning Heating zone by calculating linearly
    public float MasterReduction; // effective derating as a % of max output available on group based on temperatures within + or - 10 of 300
    public float GroupLeading;            // user selected value for actual temperatures in a group to measure the leading element
    public float GroupTrailing;           // user selected value for actual temperatures in a group to measure the trailing element
    public float GroupShutdownHigh;   // High group range, setting in command field
    public float GroupShutdownLow;    // Low group range, setting in command field
    public float GroupShutdownDelay;  // Delay time that system will wait before alarming if error state is not cleared in seconds.
    public float GroupReductionHigh;  // High limit at which system will start de-tuning Heating zone.
    public float GroupReductionAmount;// Amount in % that system will start de-tuning Heating zone by calculating linearly.
    public float GroupReduction;      // effective derating as a % of max output available on group based on group high and low settings
    public float TcDelta;             // Differential between TC Target and Process
    public float TcShutdownHigh;      // High TC range, setting in command field
    public float TcShutdownLow;       // Low TC range, setting in command field
    public float TcShutdownDelay;     // Delay time that system will wait before alarming if error state is not cleared, seconds units
    public float TcRunawayShutdownHigh; // not available for users. system variable. Differential between target and process that will fault zone. High Limit when TC target is over 300.
    public float TcRunawayShutdownDelay;// not available for users. system variable. integration time with delta between target and process that will fault zone
    public float TcRunawayReading;      // For digital services. Final value that is being used to fault the channel based on integration, and high limit differential between target and process
    public float OverCurrentShutdownHigh; // For systems that do not have HW current sense. system setting currently set at 20Amps.
    public float OverCurrentShutdownDelay; // not available for users. system variable. integation time with variance between estimated/calculated value and target before producing a fault.
    public float OverCurrentReading;    // For digital services. Final value that is being used to fault the channel based on integration, and high limit variance of estimated/calculated value
    public float LoadVoltageShutdownHigh; // High LoadVoltage range, setting in command field
    public float LoadVoltageShutdownLow; // Low LoadVoltage range, setting in command field
    public float LoadVoltageShutdownDelay; // Delay time that system will wait before alarming if error state is not cleared in milliseconds
    public float RequestedLoadVoltageReading; // not available for public use. 
    public float MeasuredLoadVoltageReading; // not available for public use. for digital services use only.
    public float LoadVoltageDelta;      // positive or negative voltage value based on the differential between requested load based on demand, and measured load sent by HE. Compare with fault setting.
    public float LineVoltageShutdownHigh; // High Line Voltage range, setting in command field
    public float LineVoltageShutdownDelay; // Delay time that system will wait before alarming if error state is not cleared in seconds.
    public float LineVoltageReading;    // Actual Measured Line voltage from system. all stages are currently measuring line voltage.
    public float MaxTempShutdownHigh;   // High Max Temp setting, a maximum allowable 'TC target' temperature.
    public float MaxTempShutdownDelay;  // Delay time that system will wait before alarming if error state is not cleared in seconds.
    public float MaxTempDelta;          // The actual measurement of the temperature with respect to the maximum allowed 'TC target temperature'.
    public float MaxRateShutdownHigh;   // High MaxRate setting, Based on Temperature in Celsius per second as the maximum allowable Rate of Rise for the zone (if generating a shutdown)
    public float MaxRateShutdownDelay;  // Delay time that system will wait before alarming if error state is not cleared in seconds.
    public float MaxRateReductionHigh;  // High MaxRate setting for intention to reduce power, based on Temperature in Celsius per second as the maximum allowable Rate of Rise for the zone (if generating a reduction)
    public float MaxRateReductionAmount; //(not available for users). Amount in % that system will start de-tuning Heating zone by from demand amount.
    public float RateDelta;             // The actual measurement of rate on the zone
    public float RateReduction;         // Effective derating as a % of max output available, as measured by rate vs defined rate range
    public float HeatSinkShutdownHigh;  // High HeatSink setting, hardcoded value that can shut off heater element if system internal temperatures get too high
    public float HeatSinkShutdownDelay; // Delay time that system will wait before alarming if error state is not cleared in seconds.
    public float HeatSinkTemperature;   // actual system calculated temperature, based on heat coming off of FETs used for switching
    public float HeatSinkDelta;         // This shows negative value of how close to a shutdown, if in the negative, system will shut down.
    public byte MasterFault;            // bit meaning 4
    public byte GroupFault;             // bit meaning 5
    public byte TcFault;                // bit meaning 6
    public byte MaxTempFault;           // bit meaning 7
    public byte RateFault;              // bit meaning 8
    public byte HeatsinkFault;          // bit meaning 9
    public byte TcRunawayFault;         // bit meaning 10
    public byte OverCurrentFault;       // bit meaning 11
    public byte LineVoltageFault;       // bit meaning 12
    public byte HwOverCurrentFault;     // bit meaning 13
    public byte LoadVoltageFault;       // bit meaning 14
    public UInt32 OverRideBits;         // used by system to store user settings.
    public Boolean HeatSinkOverride;    // shows if heat setting has been overwritten, used in the UI
    public Boolean OverTempOverride;    // shows if this overtemp function has been overridden
    public Boolean RateOverride;        // shows if rate function has been overridden
    public Boolean ZoneZoneOverride;    // shows if zonezone function has been overridden by user
    public Boolean ZoneTcOverride;      // shows if zonetc function has been overridden by user
    public Boolean ZoneMasterOverride;  // shows if zonemaster function has been overridden by user
    public Boolean FullOverride;        // shows if this is fully down, used to override all outputs regardless of serviceability.

    //------------------------------------------------
    // Take the Status Bits variable and convert it to
    // a set of text items describing the faults.
    //------------------------------------------------
    public string FaultBitsDecoded()
      {
      string Res = "";

      // A zero status returns "Ok" rather than an empty string.
      if (StatusBits == 0) return ("Ok");

      // Each fault that is set appends its name followed by a space, in bit order. For example,
      // StatusBits 0x0005 gives "ZoneZone ZoneTC ", with a trailing space. Only LoadVolts(FET) has
      // no trailing space. Bits above 0x0100 are not decoded, so a status holding only those bits
      // returns an empty string.
      if ((StatusBits & 0x0001) == 0x0001) Res += "ZoneZone ";
      if ((StatusBits & 0x0002) == 0x0002) Res += "HWOC ";
      if ((StatusBits & 0x0004) == 0x0004) Res += "ZoneTC ";
      if ((StatusBits & 0x0008) == 0x0008) Res += "LineVolts ";
      if ((StatusBits & 0x0010) == 0x0010) Res += "MaxRate ";
      if ((StatusBits & 0x0020) == 0x0020) Res += "OverTemp ";
      if ((StatusBits & 0x0040) == 0x0040) Res += "HotHeatsink ";
      if ((StatusBits & 0x0080) == 0x0080) Res += "OverCurrent ";
      if ((StatusBits & 0x0100) == 0x0100) Res += "LoadVolts(FET)";

      return (Res);
      }

    //-------------------------------------------------
    // Does this fault bit need white or black text.
    //-------------------------------------------------
    public System.Drawing.Color FaultTextColor()
      {
      // The colour depends only on whether any bit is set, including bits that FaultBitsDecoded
      // does not name, so the text can be white while the decoded string is empty.
      if (StatusBits == 0) return System.Drawing.Color.Black;

      return System.Drawing.Color.White;
      }

    public System.Drawing.Color FaultBackgroundColor()
      {
      // The same zero test as FaultTextColor is used here, so the foreground and background
      // colours change together.
      if (StatusBits == 0) return System.Drawing.Color.White;

      return System.Drawing.Color.Red;
      }
    }

  }
