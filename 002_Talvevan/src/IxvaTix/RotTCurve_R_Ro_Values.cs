/*
 * Two plain data classes with public fields and no methods: each holds float readings with byte
 * member numbers, and R_Ro_Class also keeps one write-pending flag per value.
 */
using System;
using System.Windows.Forms;

namespace Talvevan.IxvaTix
    {
    public class RotTCurveClass
        {
        public float Filament;
        public float Tc;
        public float CalSp;
        public float Offset;
        public float WattageGain;
        public float Time;

        /// <summary>
        /// This single flag covers every value in RotTCurveClass, unlike the separate per-value
        /// flags in R_Ro_Class.
        /// </summary>
        public bool WritePending;

        public byte CalSpMemberNumber;

        public byte TemperatureMemberNumber;
        public byte OffsetMemberNumber;

        public byte RefTcMemberNumber;
        }

    public class R_Ro_Class
        {
        public byte Instance;
        public float Filament;
        public float Ro;

        public float R;
        public float R_Ro;
        public float PPM;

        // Write Pending Flags
        public bool Filament_WritePending;
        public bool Ro_WritePending;
        public bool R_WritePending;
        public bool R_Ro_WritePending;
        public bool PPM_WritePending;

        // Member Numbers
        public byte R_Ro_MemberNumber;
        /// <summary>
        /// Each member number pairs with the float of the same name, and being a byte it ranges
        /// from 0 to 255.
        /// </summary>
        public byte FilamentMemberNumber;
        public byte Ro_MemberNumber;
        public byte R_MemberNumber;
        public byte PPM_MemberNumber;
        }
    }
