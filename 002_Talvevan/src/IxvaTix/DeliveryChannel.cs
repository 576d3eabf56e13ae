/*
 * Holds floating-point temperature, slew, current and voltage values, plus a state, a limit flag
 * and two linked objects, as public fields; with no methods, any holder reads and writes them
 * directly.
 */
using System;

namespace Talvevan.IxvaTix
{
    public class DeliveryChannelClass
    {
        public float InputEffort;
        public float OutputEffort;
        public float RefTemp;
        public float TempLow;
        public float TempHigh;
        public float SlewLow;
        public float SlewHigh;
        public float MaxAllowedSlew;
        public float ActualSlew;
        public float MaxAmpsAllowed;
        public float LimitVariableValue;
        public float LimitVarHigh;
        public float LimitVarLow;
        public float Hysteresis;
        public float _MinimumPower;
        public float _MaxVoltageAllowed;
        public float _ExpectedLineVoltage;
        public UInt16 _PowerMapping;
        public int State;
        public Boolean IsLimited;
        /// <summary>
        /// Both references start null because nothing here creates them, so they must be set before
        /// use.
        /// </summary>
        public ModelPidClass ModelPid;
        public AtsClass Ats;

    }
}
