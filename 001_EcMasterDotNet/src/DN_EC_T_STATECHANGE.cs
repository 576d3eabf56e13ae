/*
 * Pairs an old and a new DN_EC_T_STATE value.
 */
namespace EcMasterDotNet
{
    public class DN_EC_T_STATECHANGE
    {

        public DN_EC_T_STATE oldState;

        public DN_EC_T_STATE newState;
    }
}
