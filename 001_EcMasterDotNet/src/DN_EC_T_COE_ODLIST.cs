/*
 * Header of a CoE object-dictionary list: the list type, its length and a reserved word.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_COE_ODLIST
    {

        public DN_EC_T_COE_ODLIST_TYPE eOdListType;

        public ushort wLen;
        public ushort wRes;
    }
}
