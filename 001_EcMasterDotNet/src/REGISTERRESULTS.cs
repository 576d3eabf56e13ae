/*
 * Holds a client id and the input and output process-data pointers and sizes from a registration,
 * built either empty or by copying a native registration struct.
 */
using System;

namespace EcMasterDotNet
{
    public class REGISTERRESULTS
    {

        public uint dwClntId;

        /// <summary>
        /// Only an address; this object neither owns nor copies the memory, and access through it
        /// must stay within dwPDInSize bytes.
        /// </summary>
        public IntPtr pbyPDIn;

        public uint dwPDInSize;

        public IntPtr pbyPDOut;

        public uint dwPDOutSize;
        public REGISTERRESULTS()
        {
        }
        /// <summary>
        /// Copies each field from the native struct; only the pointer values are taken, not the
        /// buffers behind them, and parm must be non-null or the dereference fails.
        /// </summary>
        internal unsafe REGISTERRESULTS(_EC_T_REGISTERRESULTS* parm)
        {
            dwClntId = (uint)parm->dwClntId;
            pbyPDIn = (IntPtr)parm->pbyPDIn;
            dwPDInSize = (uint)parm->dwPDInSize;
            pbyPDOut = (IntPtr)parm->pbyPDOut;
            dwPDOutSize = (uint)parm->dwPDOutSize;
        }
    }
}
