/*
 * Repeats every field of DN_EC_T_PROCESS_VAR_INFO instead of inheriting from it, then adds object
 * index, subindex, PDO index and reserved words. Converting between the two therefore means
 * copying field by field.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_PROCESS_VAR_INFO_EX
    {

        public string szName;

        public ushort wDataType;

        public ushort wFixedAddr;

        public int nBitSize;

        public int nBitOffs;

        public bool bIsInputData;

        public ushort wIndex;

        public ushort wSubIndex;

        public ushort wPdoIndex;
        public ushort wRes;
        public uint dwRes1;
        public uint dwRes2;
    }
}
