/*
 * Plain mutable record pairing an unsigned cause value with an unsigned cookie.
 */
namespace ATEMRASDotNet
{
    public class DN_ATEMRAS_T_CONNOTIFYDESC
    {
        public uint dwCause;
        public uint dwCookie;
    }
}
