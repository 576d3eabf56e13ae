/*
 * Reads and writes bytes, 16-bit words and 32-bit words in a process-data image given only as a
 * raw pointer, and copies bit fields between byte buffers at any bit offset. No accessor checks
 * bounds, so the caller must make sure the image covers every address touched. The byte accessors
 * take a byte offset, while the word and double-word accessors scale the offset by the element
 * size, so there it acts as an element index. The rest of the file declares a notification
 * callback delegate and enums whose numbers are set explicitly, often out of declaration order.
 */
using System;
using System.IO.Ports;
using System.Security;
namespace EcMasterDotNet
{
    public class CMyApp
    {
        /// <summary>
        /// Copies dwLength bytes starting at byte offset dwOffset into a new array, e.g. dwOffset 4
        /// and dwLength 2 give the bytes at image+4 and image+5. Zero length returns an empty
        /// array, and a negative length makes the array allocation throw.
        /// </summary>
        public static void GetPdByte(IntPtr pProcessData, uint dwOffset, int dwLength, out byte[] pData) 
        {
            unsafe
            {
                int i;
                byte* pbSrcData;

                byte* pbImage = (byte*)pProcessData;
                pData = new byte[dwLength];
                for (i = 0; i < dwLength; i++)
                {
                    // This pointer is the same on every pass; only the added i moves the read
                    // position.
                    pbSrcData = (byte*)(pbImage + dwOffset);
                    pData[i] = *(pbSrcData + i);
                }
            }
        }
        /// <summary>
        /// Writes every element of pData to the image starting at byte offset dwOffset. The array
        /// reference itself is not replaced, and a null pData throws when its Length is read.
        /// </summary>
        public static void SetPdByte(IntPtr pProcessData, uint dwOffset, ref byte[] pData)
        {

            unsafe
            {
                int i;
                byte* pbDstData;
                byte* pbImage = (byte*)pProcessData;
                for (i = 0; i < pData.Length; i++)
                {
                    pbDstData = (byte*)(pbImage + dwOffset);
                    (*(pbDstData + i)) = pData[i];
                }
            }
        }
        /// <summary>
        /// The offset counts words, not bytes: dwOffset 3 reads image bytes 6 and 7 as one ushort
        /// in the machine's native byte order.
        /// </summary>
        public static ushort GetPdWord(IntPtr pProcessData, uint dwOffset)
        {
            ushort returnValue;
            unsafe
            {
                ushort* pwSrcData;
                byte* pbImage = (byte*)pProcessData;
                pwSrcData = (ushort*)(pbImage + (dwOffset * 2));
                returnValue = *pwSrcData;
            }
            return returnValue;
        }
        /// <summary>
        /// Same word-index addressing as GetPdWord, so dwOffset 3 overwrites image bytes 6 and 7.
        /// </summary>
        public static void SetPdWord(IntPtr pProcessData, uint dwOffset, ushort wData)
        {
            unsafe
            {
                ushort* pwDstData;
                byte* pbImage = (byte*)pProcessData;
                pwDstData = (ushort*)(pbImage + (dwOffset * 2));
                *pwDstData = wData;
            }
        }
        /// <summary>
        /// The offset counts 32-bit units: dwOffset 2 reads image bytes 8 to 11 in native byte
        /// order.
        /// </summary>
        public static uint GetPdDWord(IntPtr pProcessData, uint dwOffset)
        {
            uint returnValue;
            unsafe
            {
                uint* pdwSrcData;
                byte* pbImage = (byte*)pProcessData;
                pdwSrcData = (uint*)(pbImage + (dwOffset * 4));
                returnValue = *pdwSrcData;
            }
            return returnValue;
        }
        /// <summary>
        /// Same addressing as GetPdDWord, so dwOffset 2 overwrites image bytes 8 to 11.
        /// </summary>
        public static void SetPdDWord(IntPtr pProcessData, uint dwOffset, uint wData)
        {
            unsafe
            {
                uint* pdwDstData;
                byte* pbImage = (byte*)pProcessData;
                pdwDstData = (uint*)(pbImage + (dwOffset * 4));
                *pdwDstData = wData;
            }
        }
        /// <summary>
        /// Copies wBitSize bits, least significant bit first within each byte, from bit wSrcBitOffs
        /// of pbySrc to bit wDstBitOffs of pbyDst, and keeps destination bits outside that range.
        /// It first fills the partial destination byte up to its byte border, then writes at most 8
        /// bits per destination byte. Each read joins the addressed source byte and the one after
        /// it into a 16-bit value before shifting, so a field that crosses a source byte border is
        /// read whole, and that following byte must be readable.
        /// </summary>
        unsafe static void BitCopy(byte* pbyDst, ushort wDstBitOffs, byte* pbySrc, ushort wSrcBitOffs, ushort wBitSize)
        {
            uint dwBitSize = wBitSize;
            // A size of zero leaves the destination untouched.
            if (wBitSize != 0)
            {
                byte* pbyReadPointer;
                int iCopyBitSize;
                // first copy to first byte-border
                int iDstBitOffs = wDstBitOffs % 8;
                // Example: destination bit offset 13 gives iDstBitOffs 5 and 3 free bits, so for a
                // 10-bit copy the first step writes 3 bits into bits 5 to 7 of destination byte 1.
                int iFreeBitSpace = 8 - iDstBitOffs;
                if (iFreeBitSpace < dwBitSize)
                {
                    iCopyBitSize = iFreeBitSpace;
                }
                else
                {
                    iCopyBitSize = (int)dwBitSize;
                }

                pbyReadPointer = (byte*)(pbySrc + (wSrcBitOffs >> 3));
                pbyDst += wDstBitOffs >> 3;
                // dwBit - 1 is a mask of iCopyBitSize low ones, e.g. 3 bits gives 0b111. The next
                // line shifts both the source bits and the mask by iDstBitOffs, so only those
                // destination bits are cleared and replaced.
                uint dwBit = ((uint)1 << iCopyBitSize);
                *pbyDst = (byte)(((((((*(pbyReadPointer + 1)) << 8) | (*(pbyReadPointer)))) >> (wSrcBitOffs % 8)) & (byte)(dwBit - 1)) << iDstBitOffs | (~((byte)((dwBit) - 1) << iDstBitOffs) & *pbyDst));
                pbyDst += 1;
                wSrcBitOffs = (ushort)(wSrcBitOffs + iCopyBitSize);
                dwBitSize = dwBitSize - (uint)iCopyBitSize;
                // After the first step the destination sits on a byte border, so each later write
                // begins at bit 0 of the next destination byte. In the example, the remaining 7
                // bits land in bits 0 to 6 of destination byte 2.
                if (dwBitSize > 0)
                {
                    int iWriteBits;
                    do
                    {
                        if (8 < dwBitSize)
                        {
                            iWriteBits = 8;
                        }
                        else
                        {
                            iWriteBits = (int)dwBitSize;
                        }
                        // byReadMask ^ 0xFF keeps the destination bits above the copied ones,
                        // which matters only for a last chunk shorter than 8 bits.
                        byte byReadMask = (byte)((1 << iWriteBits) - 1);
                        pbyReadPointer = (byte*)(pbySrc + (wSrcBitOffs >> 3));
                        *pbyDst = (byte)((((((*(pbyReadPointer + 1)) << 8 | (*(pbyReadPointer)))) >> (wSrcBitOffs % 8)) & byReadMask) | (byte)((byReadMask ^ 0xFF) & *pbyDst));
                        pbyDst += 1;
                        wSrcBitOffs = (ushort)(wSrcBitOffs + iWriteBits);
                        dwBitSize = dwBitSize - (uint)iWriteBits;
                    } while (dwBitSize > 0);
                }
            }
        }
    }
    /// <summary>
    /// Passes a code and input bytes to a handler, which returns its output bytes through the out
    /// parameter.
    /// </summary>
    public delegate void AppNotification(UInt32 code, Byte[] inData, out Byte[] outData);
    /// <summary>
    /// The values are not in numeric order; COE_TX_PDO (0x20001) follows the 0x1xxxx block and the
    /// small codes come last, so compare members by value, not by declaration position.
    /// </summary>
    public enum DN_NotifyCode
    {
        SLAVE_APPEARS = 0x40006,
        SLAVE_DISAPPEARS = 0x40005,
        HC_TOPOCHGDONE = 0x40004,
        HC_PROBEALLGROUPS = 0x40003,
        HC_DETECTADDGROUPS = 0x40002,
        SB_DUPLICATE_HC_NODE = 0x30003,
        SB_MISMATCH = 0x30002,
        MBOXRCV = 0x20000,
        LINE_CROSSED = 0x10024,
        JUNCTION_RED_CHANGE = 0x10025,
        EEPROM_CHECKSUM_ERROR = 0x10023,
        VOE_MBXSND_WKC_ERROR = 0x10022,
        ALL_DEVICES_OPERATIONAL = 0x10021,
        SLAVE_UNEXPECTED_STATE = 0x10020,
        SLAVE_NOTSUPPORTED = 0x1001F,
        PDIWATCHDOG = 0x1001E,
        MBXRCV_INVALID_DATA = 0x1001D,
        FOE_MBSLAVE_ERROR = 0x1001C,
        RED_LINEFIXED = 0x1001B,
        CLIENTREGISTRATION_DROPPED = 0x1001A,
        MBSLAVE_COE_SDO_ABORT = 0x10019,
        SOE_WRITE_ERROR = 0x10018,
        SOE_MBXSND_WKC_ERROR = 0x10017,
        SOE_MBXRCV_WKC_ERROR = 0x10016,
        SLAVE_NOT_ADDRESSABLE = 0x10015,
        SLAVE_ERROR_STATUS_INFO = 0x10014,
        STATUS_SLAVE_ERROR = 0x10013,
        RED_LINEBRK = 0x10012,
        ETH_LINK_NOT_CONNECTED = 0x10010,
        NOT_ALL_DEVICES_OPERATIONAL = 0x1000F,
        MBSLAVE_INITCMD_TIMEOUT = 0x1000E,
        CMD_MISSING = 0x1000D,
        MASTER_INITCMD_RESPONSE_ERROR = 0x1000C,
        SLAVE_INITCMD_RESPONSE_ERROR = 0x1000B,
        FRAME_RESPONSE_ERROR = 0x1000A,
        FOE_MBXSND_WKC_ERROR = 0x10009,
        COE_MBXSND_WKC_ERROR = 0x10008,
        EOE_MBXSND_WKC_ERROR = 0x10007,
        FOE_MBXRCV_WKC_ERROR = 0x10006,
        COE_MBXRCV_WKC_ERROR = 0x10005,
        EOE_MBXRCV_WKC_ERROR = 0x10004,
        SLAVE_INITCMD_WKC_ERROR = 0x10003,
        MASTER_INITCMD_WKC_ERROR = 0x10002,
        CYCCMD_WKC_ERROR = 0x10001,
        COE_TX_PDO = 0x20001,
        STATECHANGED = 0x1,
        ETH_LINK_CONNECTED = 0x2,
        SB_STATUS = 0x3,
        DC_STATUS = 0x4,
        DC_SLV_SYNC = 0x5,
        DCL_STATUS = 0x8,
        DCM_SYNC = 0x9,
        RAWCMD_DONE = 0x64,
        SLAVE_STATECHANGED = 0x15,
    };
    /***************************************************
     * Enumerations used by complex structs             *
     ***************************************************/
    public enum DN_EC_PTS_STATE
    {
        ePtsStateDummy = -1,
        ePtsStateRunningEnabled = 3,
        ePtsStateRunningDisabled = 2,
        ePtsStateNotRunning = 1,
        ePtsStateNone = 0
    }
    /// <summary>
    /// Members are declared out of numeric order, so Data (2) comes after Unknown (0).
    /// </summary>
    public enum DN_EC_T_CNF_TYPE
    {
        BCppDummy = -1,
        GenPreopENIWithCRC = 5,
        GenPreopENI = 4,
        Datadiag = 3,
        Filename = 1,
        Unknown = 0,
        Data = 2
    }
    public enum DN_EC_T_USER_JOB
    {
        BCppDummy = -1,
        ProcessAllRxFrames = 1,                    /*process data at jobs parameter is void*/
        SendAllCycFrames = 2,                    /*process data jobs parameter is void*/
        MasterTimer = 4,                       /*jobs parameter is void*/
        RunMcSm = 3,                       /*jobs parameter is void*/
        FlushQueuedCmds = 5,
        SendAcycFrames = 6,
        SendCycFramesByTaskId = 7,                  /*same as SendAllCycFrames but pass the task id of the cyclic task as parameter insted the priority*/
        MasterTimerMinimal = 8,
        StampSendAllCycFrames = 22,                //Timestamped PDO write
        StampSendCycFramesByTaskId = 27,           //Timestamped PDO write
    }
    /// <summary>
    /// INIT, PREOP, SAFEOP and OP are the single bits 1, 2, 4 and 8, and BOOTSTRAP is 3. A numeric
    /// test such as state &gt;= PREOP therefore also includes BOOTSTRAP.
    /// </summary>
    public enum DN_EC_T_STATE
    {
        BCppDummy = -1,
        INIT = 1,
        PREOP = 2,
        SAFEOP = 4,
        OP = 8,
        BOOTSTRAP = 3,
        UNKNOWN = 0
    }
    public enum DN_EC_T_COE_ODLIST_TYPE
    {
        BCppDummy = -1,
        ALL = 0x01,
        RxPdoMap = 0x02,
        TxPdoMap = 0x03,
        StoredFRepl = 0x04,
        StartupParm = 0x05,
        Lengths = 0x00
    }
    /// <summary>
    /// The transfer types run without gaps from 0x00 to 0x14 in declaration order.
    /// </summary>
    public enum DN_EC_T_MBXTFER_TYPE
    {
        BCppDummy = -1,
        COE_SDO_DOWNLOAD = 0x00,
        COE_SDO_UPLOAD = 0x01,
        COE_GETODLIST = 0x02,
        COE_GETOBDESC = 0x03,
        COE_GETENTRYDESC = 0x04,
        COE_EMERGENCY = 0x05,
        COE_RX_PDO = 0x06,
        FOE_FILE_UPLOAD = 0x07,
        FOE_FILE_DOWNLOAD = 0x08,
        SOE_READREQUEST = 0x09,
        SOE_READRESPONSE = 0x0a,
        SOE_WRITEREQUEST = 0x0b,
        SOE_WRITERESPONSE = 0x0c,
        SOE_NOTIFICATION = 0x0d,
        SOE_EMERGENCY = 0x0e,
        VOE_MBX_READ = 0x0f,
        VOE_MBX_WRITE = 0x10,
        AOE_READ = 0x11,
        AOE_WRITE = 0x12,
        AOE_READWRITE = 0x13,
        AOE_WRITECONTROL = 0x14
    }
    public enum DN_EC_T_MBXTFER_STATUS
    {
        BCppDummy = -1,
        Idle = 0x00,
        Pend = 0x01,
        TferDone = 0x02,
        TferReqError = 0x03
    }
    public enum DN_EC_T_INITCMD_ERR_TYPE
    {
        BCppDummy = -1,
        NO_RESPONSE = 1,
        VALIDATION_ERR = 2,
        FAILED = 3,
        UNDEFINED = 0
    }
    public enum DN_EC_T_FRAME_RSPERR_TYPE
    {
        BCppDummy = -1,
        NO_RESPONSE = 1,
        WRONG_IDX = 2,
        UNEXPECTED = 3,
        FRAME_RETRY = 4,
        RETRY_FAIL = 5,
        UNDEFINED = 0
    }
    /// <summary>
    /// No values are given after EUnknown, so the members take 0 to 6 in declaration order.
    /// </summary>
    public enum DN_NotifyType
    {
        EUnknown = 0,
        EError,
        EInfo,
        EMailBox,
        EBusScan,
        EHotConnect,
        EApp
    }
    /// <summary>
    /// The codes form two blocks, 0x1000xx and 0x1100xx, each numbered from 1 upward.
    /// </summary>
    public enum DN_RasNotifyCode
    {
        CONNECTION = 0x100001,        //A client connected to the server 
        REGISTER = 0x100002,        //A client registered to an EtherCAT master 
        UNREGISTER = 0x100003,        //A client unregistered to an EtherCAT master 
        MARSHALERROR = 0x110001,
        ACKERROR = 0x110002,        //The client doesnt acknowlage the master notifications 
        NONOTIFYMEMORY = 0x110003,        //The client ack memory is to small to take the master notify data 
        STDNOTIFYMEMORYSMALL = 0x110004,        //The memory for the standard notifications is to small to take the master notify data 
        MBXNOTIFYMEMORYSMALL = 0x110005        // The memory for the mailbox notifications is to small to take the master notify data 
    }
}
