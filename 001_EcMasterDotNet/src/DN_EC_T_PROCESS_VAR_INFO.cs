/*
 * Describes one process variable: name, data type, address, bit size and bit offset as signed
 * ints, and an input flag.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_PROCESS_VAR_INFO
    {

        public string szName;

        public ushort wDataType;

        public ushort wFixedAddr;

        public int nBitSize;

        public int nBitOffs;

        public bool bIsInputData;
    }
}
