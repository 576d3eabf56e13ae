/*
 * Holds current, minimum and maximum byte rates, per second and per cycle, as unsigned 32-bit
 * counts.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_OBJ2200
    {

        public ushort wSubIndex0;

        public uint dwBytesPerSecondAct;

        public uint dwBytesPerSecondMin;

        public uint dwBytesPerSecondMax;

        public uint dwBytesPerCycleAct;

        public uint dwBytesPerCycleMin;

        public uint dwBytesPerCycleMax;
    }
}
