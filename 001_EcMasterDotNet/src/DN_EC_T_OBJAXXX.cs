/*
 * Holds AL status and AL control words as 16-bit values.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_OBJAXXX
    {

        public ushort wSubIndex0;

        public ushort wALStatus;

        public ushort wALControl;
    }
}
