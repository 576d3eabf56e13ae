using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;

namespace EcMasterDotNet
{
    /********************************** 
     * unmanaged code callback delegate
     ***********************************/
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate int DbgMsgHookDelegate(sbyte* szFormat, sbyte* vaArgs);

    /**
     * public callback delegate for CEcMaster class
     **/
    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public delegate bool DbgMsgHookCallBack(
        string lpszDbgMsg
        );

    /**
     * EtherCAT error codes
     **/
    public enum ECError :int
    {
        /**
         * Events of RAS Server
         */
        EMRAS_ERROR_LAST = (EMRAS_ERROR + 0x3F), /* Last RAS error code */
        /// <summary>
        /// The RAS members refer to EMRAS_ERROR, which is declared further down. C# accepts forward
        /// references between members of the same enum as long as they form no cycle, so the
        /// declaration order here does not change any value.
        /// </summary>
        EMRAS_CLNTDISC = (EMRAS_ERROR + 0x17),  /* Connection to RAS Client closed */
        EMRAS_SOCKCHANGE = (EMRAS_ERROR + 0x16),  /* Socket changed (RAS Client only) */
        EMRAS_RECONNECT = (EMRAS_ERROR + 0x15),  /* Client reconnected (RAS Server only) */
        EMRAS_CLIENTLOGON = (EMRAS_ERROR + 0x14),  /* New client logged on */
        EMRAS_RECONEXPIRED = (EMRAS_ERROR + 0x13),  /* Reconnect period expired (RAS Client only) */
        EMRAS_WDEXPIRED = (EMRAS_ERROR + 0x12),  /* Watch dog expired */
        EMRAS_SERVERSTOPPED = (EMRAS_ERROR + 0x11), /* Server stopped or RAS Client was disconnected */
        EMRAS_INVALIDDATARECEIVED = (EMRAS_ERROR + 0x09),
        EMRAS_ACCESSLESS = (EMRAS_ERROR + 0x08),  /* Insufficient access rights */
        EMRAS_INVALIDACCESSCONFIG = (EMRAS_ERROR + 0x07),  /* More than one master tried to connect in mulitple access mode */
        EMRAS_INVALIDVERSION = (EMRAS_ERROR + 0x06),  /* RAS Server and Client versions are not compatible */
        EMRAS_LOGONCANCELLED = (EMRAS_ERROR + 0x04),  /* Logon cancelled */
        EMRAS_MULSRVDISMULCON = (EMRAS_ERROR + 0x03),  /* Reconnect not possible, multiple servers found (RAS Client only) */
        EMRAS_INVALIDCOOKIE = (EMRAS_ERROR + 0x01),  /* Invalid cookie received from RAS Server */
        /**
         * Events of ETHERCAT
         */
        EC_ERROR_LAST = (EC_ERROR + 0x17D),
        /// <summary>
        /// This member has the same value as EC_ERROR_LAST (offset 0x17D). When two members share a
        /// value, Enum.ToString and Enum.GetName do not guarantee which of the two names they
        /// return. Offsets are listed in descending order and some are left unassigned (for example
        /// 0x13A and 0x113 to 0x11D). Enum.IsDefined returns false for a code that falls in one of
        /// these gaps, and ToString returns only the number for it.
        /// </summary>
        EC_SOCKET_DISCONNECTED = (EC_ERROR + 0x17D),
        EC_LINE_CROSSED_SLAVE_INFO = (EC_ERROR + 0x17C),
        EC_LINE_CROSSED = (EC_ERROR + 0x17B),
        EC_FOE_ERRCODE_MAX_FILE_SIZE = (EC_ERROR + 0x17A),
        EC_DATA_TYPE_CONVERSION_FAILED = (EC_ERROR + 0x179),
        EC_DC_SLAVES_BEFORE_REF_CLOCK = (EC_ERROR + 0x178),
        EC_MBXERR_INVALIDSIZE = (EC_ERROR + 0x177),
        EC_MBXERR_NOMOREMEMORY = (EC_ERROR + 0x176),
        EC_MBXERR_SIZETOOSHORT = (EC_ERROR + 0x175),
        EC_MBXERR_INVALIDHEADER = (EC_ERROR + 0x174),
        EC_MBXERR_SERVICENOTSUPPORTED = (EC_ERROR + 0x173),
        EC_MBXERR_INVALIDCHANNEL = (EC_ERROR + 0x172),
        EC_MBXERR_UNSUPPORTEDPROTOCOL = (EC_ERROR + 0x171),
        EC_MBXERR_SYNTAX = (EC_ERROR + 0x170),
        EC_MAX_BUS_SLAVES_EXCEEDED = (EC_ERROR + 0x16F),
        EC_XML_AOE_NETID_INVALID = (EC_ERROR + 0x16E),
        EC_AOE_VENDOR_SPECIFIC = (EC_ERROR + 0x16D),
        EC_AOE_NO_MEMORY = (EC_ERROR + 0x16C),
        EC_AOE_INVALID_AMS_PORT = (EC_ERROR + 0x16B),
        EC_AOE_PORT_CONNECTED = (EC_ERROR + 0x16A),
        EC_AOE_PORT_DISABLED = (EC_ERROR + 0x169),
        EC_AOE_INVALID_AMS_ID = (EC_ERROR + 0x168),
        EC_AOE_INVALID_AMS_LENGTH = (EC_ERROR + 0x167),
        EC_AOE_PORT_NOT_CONNECTED = (EC_ERROR + 0x166),
        EC_AOE_UNKNOWN_CMD_ID = (EC_ERROR + 0x165),
        EC_AOE_TARGET_MACHINE_NOT_FOUND = (EC_ERROR + 0x164),
        EC_AOE_TARGET_PORT_NOT_FOUND = (EC_ERROR + 0x163),
        EC_AOE_INTERNAL = (EC_ERROR + 0x162),
        EC_AOE_ACCESSDENIED = (EC_ERROR + 0x161),
        EC_AOE_SYMBOLNOTACTIVE = (EC_ERROR + 0x160),
        EC_AOE_INVALIDARRAYIDX = (EC_ERROR + 0x15F),
        EC_AOE_WARNING = (EC_ERROR + 0x15E),
        EC_AOE_ABORTED = (EC_ERROR + 0x15D),
        EC_AOE_PENDING = (EC_ERROR + 0x15C),
        EC_AOE_INVALIDOBJID = (EC_ERROR + 0x15B),
        EC_AOE_INVALIDCLSID = (EC_ERROR + 0x15A),
        EC_AOE_INVALIDINTERFACE = (EC_ERROR + 0x159),
        EC_AOE_NOINTERFACE = (EC_ERROR + 0x158),
        EC_AOE_TIMEOUT = (EC_ERROR + 0x157),
        EC_AOE_NOTINIT = (EC_ERROR + 0x156),
        EC_AOE_INVALIDWATCHSIZE = (EC_ERROR + 0x155),
        EC_AOE_NOMOREHDLS = (EC_ERROR + 0x154),
        EC_AOE_CLIENTUNKNOWN = (EC_ERROR + 0x153),
        EC_AOE_NOTIFYHNDINVALID = (EC_ERROR + 0x152),
        EC_AOE_TRANSMODENOTSUPP = (EC_ERROR + 0x151),
        EC_AOE_INVALIDSTATE = (EC_ERROR + 0x150),
        EC_AOE_SYMBOLVERSIONINVALID = (EC_ERROR + 0x14F),
        EC_AOE_SYMBOLNOTFOUND = (EC_ERROR + 0x14E),
        EC_AOE_EXISTS = (EC_ERROR + 0x14D),
        EC_AOE_INCOMPATIBLE = (EC_ERROR + 0x14C),
        EC_AOE_SYNTAX = (EC_ERROR + 0x14B),
        EC_AOE_NOTFOUND = (EC_ERROR + 0x14A),
        EC_AOE_INVALIDPARM = (EC_ERROR + 0x149),
        EC_AOE_NOMEMORY = (EC_ERROR + 0x148),
        EC_AOE_INVALIDCONTEXT = (EC_ERROR + 0x147),
        EC_AOE_BUSY = (EC_ERROR + 0x146),
        EC_AOE_NOTREADY = (EC_ERROR + 0x145),
        EC_AOE_INVALIDDATA = (EC_ERROR + 0x144),
        EC_AOE_INVALIDSIZE = (EC_ERROR + 0x143),
        EC_AOE_INVALIDACCESS = (EC_ERROR + 0x142),
        EC_AOE_INVALIDOFFSET = (EC_ERROR + 0x141),
        EC_AOE_INVALIDGRP = (EC_ERROR + 0x140),
        EC_AOE_SRVNOTSUPP = (EC_ERROR + 0x13F),
        EC_AOE_ERROR = (EC_ERROR + 0x13E),
        EC_AOE_INV_RESPONSE_SIZE = (EC_ERROR + 0x13D),
        EC_NO_AOE_SUPPORT = (EC_ERROR + 0x13C),
        EC_MBX_CMD_WKC_ERROR = (EC_ERROR + 0x13B),
        EC_DC_REF_CLOCK_NOT_FOUND = (EC_ERROR + 0x139),
        EC_DC_REF_CLOCK_SYNC_OUT_UNIT_DISABLED = (EC_ERROR + 0x138),
        EC_VOE_NO_MBX_RECEIVED = (EC_ERROR + 0x137),
        EC_PTS_LL_MODE_NOT_SUPPORTED = (EC_ERROR + 0x136),
        EC_PTS_NOT_ENABLED = (EC_ERROR + 0x135),
        EC_PTS_SOCK_BIND_FAILED = (EC_ERROR + 0x134),
        EC_PTS_THREAD_CREATE_FAILED = (EC_ERROR + 0x133),
        EC_PTS_IS_RUNNING = (EC_ERROR + 0x132),
        EC_PTS_IS_NOT_RUNNING = (EC_ERROR + 0x131),
        EC_DLSTATUS_IRQ_TOPOCHANGED = (EC_ERROR + 0x130),
        EC_XML_DC_CYCCMDS_MISSING = (EC_ERROR + 0x129),
        EC_XML_PREV_PORT_MISSING = (EC_ERROR + 0x128),
        EC_XML_INVALID_CMD_WITH_RED = (EC_ERROR + 0x127),
        EC_REDLINEBREAK = (EC_ERROR + 0x126),
        EC_MBX_ERROR_TYPE = (EC_ERROR + 0x125),
        EC_EEPROMASSIGNERROR = (EC_ERROR + 0x124),
        EC_VOE_MBX_WKC_ERROR = (EC_ERROR + 0x123),
        EC_AOE_MBX_WKC_ERROR = (EC_ERROR + 0x122),
        EC_SOE_MBX_WKC_ERROR = (EC_ERROR + 0x121),
        EC_FOE_MBX_WKC_ERROR = (EC_ERROR + 0x120),
        EC_EOE_MBX_WKC_ERROR = (EC_ERROR + 0x11F),
        EC_BUSCONFIG_TOPOCHANGE = (EC_ERROR + 0x11E),
        EC_SYSDRIVERMISSING = (EC_ERROR + 0x112),
        EC_SLAVECTRLRESETERROR = (EC_ERROR + 0x111),
        EC_EEPROMRELOADERROR = (EC_ERROR + 0x110),
        EC_NO_FOE_SUPPORT_BS = (EC_ERROR + 0x10F),
        EC_SLAVE_NOT_PRESENT = (EC_ERROR + 0x10E),
        EC_SOE_ERRCODE_NO_ELEM_ADR = (EC_ERROR + 0x10D),
        EC_SOE_ERRORCODE_GENERAL_ERROR = (EC_ERROR + 0x10C),
        EC_SOE_ERRORCODE_INVL_DRIVE_NO = (EC_ERROR + 0x10B),
        EC_SOE_ERRORCODE_DEFAULT_WP = (EC_ERROR + 0x10A),
        EC_SOE_ERRORCODE_DEFAULT_LONG = (EC_ERROR + 0x109),
        EC_SOE_ERRORCODE_NO_DEFAULT_VALUE = (EC_ERROR + 0x108),
        EC_SOE_ERRORCODE_NO_DATA = (EC_ERROR + 0x107),
        EC_SOE_ERRORCODE_BUFFER_FULL = (EC_ERROR + 0x106),
        EC_SOE_ERRORCODE_FRAGMENT_LOST = (EC_ERROR + 0x105),
        EC_SOE_ERRORCODE_IDN = (EC_ERROR + 0x104),
        EC_SOE_ERRORCODE_DRIVE_NO = (EC_ERROR + 0x103),
        EC_SOE_ERRORCODE_CMD_NOT_AVAIL1 = (EC_ERROR + 0x102),
        EC_SOE_ERRORCODE_CMD_NOT_AVAIL = (EC_ERROR + 0x101),
        EC_SOE_ERRORCODE_NOT_INTERRUPT = (EC_ERROR + 0x100),
        EC_SOE_ERRORCODE_ALREADY_ACTIVE = (EC_ERROR + 0x9F),
        EC_SOE_ERRORCODE_TEMP_UNCHANGE1 = (EC_ERROR + 0x9E),
        EC_SOE_ERRORCODE_INVL_INDIRECT = (EC_ERROR + 0x9D),
        EC_SOE_ERRORCODE_TEMP_UNCHANGE = (EC_ERROR + 0x9C),
        EC_SOE_ERRORCODE_PASWD_PROT = (EC_ERROR + 0x9B),
        EC_SOE_ERRORCODE_DATA_INCOR = (EC_ERROR + 0x9A),
        EC_SOE_ERRORCODE_DATA_MAX_LIMIT = (EC_ERROR + 0x99),
        EC_SOE_ERRORCODE_DATA_MIN_LIMIT = (EC_ERROR + 0x98),
        EC_SOE_ERRORCODE_DATA_WR_PROT = (EC_ERROR + 0x97),
        EC_SOE_ERRORCODE_DATA_UNCHANGE = (EC_ERROR + 0x96),
        EC_SOE_ERRORCODE_DATA_OVERSIZE = (EC_ERROR + 0x95),
        EC_SOE_ERRORCODE_DATA_UNDERSIZE = (EC_ERROR + 0x94),
        EC_SOE_ERRORCODE_DATA_NOT_EXIST = (EC_ERROR + 0x93),
        EC_SOE_ERRORCODE_MAX_WR_PROT = (EC_ERROR + 0x92),
        EC_SOE_ERRORCODE_MAX_UNCHANGE = (EC_ERROR + 0x91),
        EC_SOE_ERRORCODE_MAX_OVERSIZE = (EC_ERROR + 0x90),
        EC_SOE_ERRORCODE_MAX_UNDERSIZE = (EC_ERROR + 0x8F),
        EC_SOE_ERRORCODE_MAX_NOT_EXIST = (EC_ERROR + 0x8E),
        EC_SOE_ERRORCODE_MIN_WR_PROT = (EC_ERROR + 0x8D),
        EC_SOE_ERRORCODE_MIN_UNCHANGE = (EC_ERROR + 0x8C),
        EC_SOE_ERRORCODE_MIN_OVERSIZE = (EC_ERROR + 0x8B),
        EC_SOE_ERRORCODE_MIN_UNDERSIZE = (EC_ERROR + 0x8A),
        EC_SOE_ERRORCODE_MIN_NOT_EXIST = (EC_ERROR + 0x89),
        EC_SOE_ERRORCODE_UNIT_WR_PROT = (EC_ERROR + 0x88),
        EC_SOE_ERRORCODE_UNIT_UNCHANGE = (EC_ERROR + 0x87),
        EC_SOE_ERRORCODE_UNIT_OVERSIZE = (EC_ERROR + 0x86),
        EC_SOE_ERRORCODE_UNIT_UNDERSIZE = (EC_ERROR + 0x85),
        EC_SOE_ERRORCODE_UNIT_NOT_EXIST = (EC_ERROR + 0x84),
        EC_SOE_ERRORCODE_ATTR_WR_PROT = (EC_ERROR + 0x83),
        EC_SOE_ERRORCODE_ATTR_UNCHANGE = (EC_ERROR + 0x82),
        EC_SOE_ERRORCODE_OVERS_TRANS = (EC_ERROR + 0x81),
        EC_SOE_ERRORCODE_UNDERS_TRANS = (EC_ERROR + 0x80),
        EC_SOE_ERRORCODE_NAME_WR_PROT = (EC_ERROR + 0x7F),
        EC_SOE_ERRORCODE_NAME_UNCHANGE = (EC_ERROR + 0x7E),
        EC_SOE_ERRORCODE_NAME_OVERSIZE = (EC_ERROR + 0x7D),
        EC_SOE_ERRORCODE_NAME_UNDERSIZE = (EC_ERROR + 0x7C),
        EC_SOE_ERRORCODE_NAME_NOT_EXIST = (EC_ERROR + 0x7B),
        EC_SOE_ERRORCODE_INVL_ACC_ELEM1 = (EC_ERROR + 0x7A),
        EC_SOE_ERRORCODE_NOT_EXIST = (EC_ERROR + 0x79),
        EC_SOE_ERRORCODE_INVALID_ACCESS = (EC_ERROR + 0x78),
        EC_PORTOPEN = (EC_ERROR + 0x77),
        EC_PORTCLOSE = (EC_ERROR + 0x76),
        EC_XML_INVALID_OUT_OFF = (EC_ERROR + 0x75),
        EC_XML_INVALID_INP_OFF = (EC_ERROR + 0x74),
        EC_XML_CYCCMDS_SIZEMISMATCH = (EC_ERROR + 0x73),
        EC_EEPROMWRITEERROR = (EC_ERROR + 0x72),
        EC_EEPROMREADERROR = (EC_ERROR + 0x71),
        EC_CFGFILENOTFOUND = (EC_ERROR + 0x70),
        EC_FOE_ERRCODE_PROGERROR = (EC_ERROR + 0x6B),
        EC_FOE_ERRCODE_INVALIDPASSWORD = (EC_ERROR + 0x6A),
        EC_FOE_ERRCODE_NOTINBOOTSTRAP = (EC_ERROR + 0x69),
        EC_FOE_ERRCODE_BOOTSTRAPONLY = (EC_ERROR + 0x68),
        EC_FOE_ERRCODE_NOUSER = (EC_ERROR + 0x67),
        EC_FOE_ERRCODE_EXISTS = (EC_ERROR + 0x66),
        EC_FOE_ERRCODE_PACKENO = (EC_ERROR + 0x65),
        EC_FOE_ERRCODE_ILLEGAL = (EC_ERROR + 0x64),
        EC_FOE_ERRCODE_DISKFULL = (EC_ERROR + 0x63),
        EC_FOE_ERRCODE_ACCESS = (EC_ERROR + 0x62),
        EC_FOE_ERRCODE_NOTFOUND = (EC_ERROR + 0x61),
        EC_FOE_ERRCODE_NOTDEFINED = (EC_ERROR + 0x60),
        EC_SDO_ABORTCODE_UNKNOWN = (EC_ERROR + 0x5D),
        EC_SDO_ABORTCODE_DICTIONARY = (EC_ERROR + 0x5C),
        EC_SDO_ABORTCODE_TRANSFER2 = (EC_ERROR + 0x5B),
        EC_SDO_ABORTCODE_TRANSFER1 = (EC_ERROR + 0x5A),
        EC_SDO_ABORTCODE_TRANSFER = (EC_ERROR + 0x59),
        EC_SDO_ABORTCODE_GENERAL = (EC_ERROR + 0x58),
        EC_SDO_ABORTCODE_MINMAX = (EC_ERROR + 0x57),
        EC_SDO_ABORTCODE_DATA_RANGE2 = (EC_ERROR + 0x56),
        EC_SDO_ABORTCODE_DATA_RANGE1 = (EC_ERROR + 0x55),
        EC_SDO_ABORTCODE_DATA_RANGE = (EC_ERROR + 0x54),
        EC_SDO_ABORTCODE_OFFSET = (EC_ERROR + 0x53),
        EC_SDO_ABORTCODE_DATA_SIZE2 = (EC_ERROR + 0x52),
        EC_SDO_ABORTCODE_DATA_SIZE1 = (EC_ERROR + 0x51),
        EC_SDO_ABORTCODE_DATA_SIZE = (EC_ERROR + 0x50),
        EC_SDO_ABORTCODE_HARDWARE = (EC_ERROR + 0x4F),
        EC_SDO_ABORTCODE_I_INCOMP = (EC_ERROR + 0x4E),
        EC_SDO_ABORTCODE_P_INCOMP = (EC_ERROR + 0x4D),
        EC_SDO_ABORTCODE_PDO_LEN = (EC_ERROR + 0x4C),
        EC_SDO_ABORTCODE_PDO_MAP = (EC_ERROR + 0x4B),
        EC_SDO_ABORTCODE_INDEX = (EC_ERROR + 0x4A),
        EC_SDO_ABORTCODE_READONLY = (EC_ERROR + 0x49),
        EC_SDO_ABORTCODE_WRITEONLY = (EC_ERROR + 0x48),
        EC_SDO_ABORTCODE_ACCESS = (EC_ERROR + 0x47),
        EC_SDO_ABORTCODE_MEMORY = (EC_ERROR + 0x46),
        EC_SDO_ABORTCODE_CRC = (EC_ERROR + 0x45),
        EC_SDO_ABORTCODE_SEQNO = (EC_ERROR + 0x44),
        EC_SDO_ABORTCODE_BLK_SIZE = (EC_ERROR + 0x43),
        EC_SDO_ABORTCODE_CCS_SCS = (EC_ERROR + 0x42),
        EC_SDO_ABORTCODE_TIMEOUT = (EC_ERROR + 0x41),
        EC_SDO_ABORTCODE_TOGGLE = (EC_ERROR + 0x40),
        EC_LICENSE_MISSING = (EC_ERROR + 0x39),
        EC_EVAL_EXPIRED = (EC_ERROR + 0x38),
        EC_EVAL_VIOLATION = (EC_ERROR + 0x37),
        EC_NO_VOE_SUPPORT = (EC_ERROR + 0x36),
        EC_NO_SOE_SUPPORT = (EC_ERROR + 0x35),
        EC_NO_FOE_SUPPORT = (EC_ERROR + 0x34),
        EC_NO_EOE_SUPPORT = (EC_ERROR + 0x33),
        EC_NO_COE_SUPPORT = (EC_ERROR + 0x32),
        EC_NO_MBX_SUPPORT = (EC_ERROR + 0x31),
        EC_COE_MBXRCV_WKC_ERROR = (EC_ERROR + 0x30),
        EC_COE_MBXSND_WKC_ERROR = (EC_ERROR + 0x2F),
        EC_MASTERCORE_INACCESSIBLE = (EC_ERROR + 0x2E),
        EC_LINK_DISCONNECTED = (EC_ERROR + 0x2D),
        EC_CYC_CMDS_OVERFLOW = (EC_ERROR + 0x2C),
        EC_SLAVE_NOT_ADDRESSABLE = (EC_ERROR + 0x2B),
        EC_INVALID_SLAVE_STATE = (EC_ERROR + 0x2A),
        EC_AI_ADDRESS = (EC_ERROR + 0x29),
        EC_INVALID_DCL_MODE = (EC_ERROR + 0x28),
        EC_CMD_MISSING = (EC_ERROR + 0x26),
        EC_FRAME_LOST = (EC_ERROR + 0x25),
        EC_SLAVE_ERROR = (EC_ERROR + 0x24),
        EC_MCSM_FATAL_ERROR = (EC_ERROR + 0x23),
        EC_XML_ALSTATUS_READ_MISSING = (EC_ERROR + 0x22),
        EC_XML_CYCCMDS_MISSING = (EC_ERROR + 0x21),
        EC_ENI_NO_SAFEOP_OP_SUPPORT = (EC_ERROR + 0x20),
        EC_CONFIGDATAREAD = (EC_ERROR + 0x1F),
        EC_BUSCONFIG_MISMATCH = (EC_ERROR + 0x1E),
        EC_SHADOW_MEMORY = (EC_ERROR + 0x1D),
        EC_FEATURE_DISABLED = (EC_ERROR + 0x1C),
        EC_WRONG_FORMAT = (EC_ERROR + 0x1B),
        EC_PRODKEY_INVALID = (EC_ERROR + 0x1A),
        EC_IDENTIFICATIONFAILED = (EC_ERROR + 0x17),
        EC_ACCESSDENIED = (EC_ERROR + 0x16),
        EC_UNKNOWN_MBX_PROTOCOL = (EC_ERROR + 0x15),
        EC_INVALIDCMD = (EC_ERROR + 0x14),
        EC_INSERTMAILBOX = (EC_ERROR + 0x13),
        EC_SENDFAILED = (EC_ERROR + 0x12),
        EC_OPENFAILED = (EC_ERROR + 0x11),
        EC_TIMEOUT = (EC_ERROR + 0x10),
        EC_TIMER_LIST_FULL = (EC_ERROR + 0x0F),
        EC_INVALIDSTATE = (EC_ERROR + 0x0E),
        EC_DUPLICATE = (EC_ERROR + 0x0D),
        EC_NOTFOUND = (EC_ERROR + 0x0C),
        EC_INVALIDPARM = (EC_ERROR + 0x0B),
        EC_NOMEMORY = (EC_ERROR + 0x0A),
        EC_ACYC_FRM_FREEQ_EMPTY = (EC_ERROR + 0x09),
        EC_BUSY = (EC_ERROR + 0x08),
        EC_NOTREADY = (EC_ERROR + 0x07),
        EC_INVALIDDATA = (EC_ERROR + 0x06),
        EC_INVALIDSIZE = (EC_ERROR + 0x05),
        EC_CANCEL = (EC_ERROR + 0x04),
        EC_INVALIDOFFSET = (EC_ERROR + 0x03),
        EC_INVALIDINDEX = (EC_ERROR + 0x02),
        EC_NOTSUPPORTED = (EC_ERROR + 0x01),
        /// <summary>
        /// RAS codes start at offset 0x180, just above the highest EtherCAT offset, 0x17D, so the
        /// two ranges never overlap. Example: EMRAS_ERROR is 0x98110180 and EMRAS_ERROR_LAST is
        /// 0x98110180 + 0x3F = 0x981101BF.
        /// </summary>
        EMRAS_ERROR = (EC_ERROR + 0x180),
        /// <summary>
        /// The literal 0x98110000 is larger than int.MaxValue, so it only compiles as an int
        /// through an unchecked cast. The result is -1743716352. Every code defined as EC_ERROR
        /// plus an offset (0x01 to 0x1BF) is therefore negative, and EC_NOERROR is the only member
        /// equal to zero.
        /// </summary>
        EC_ERROR = unchecked((int)0x98110000),
        EC_NOERROR = 0


    };

    /**
     * 'Scan new bus configuration' result
     */
    public enum ECScanBus : int
    {
        /** 'EC_E_LINE_CROSSED': The connection order of the slaves does not match the physical
         * topology. Try changing the startup order of the slaves.
         * 'EC_E_TOPOLOGYCHANGE': Devices were added or removed. Please rebuild the configuration.
         */
        UNKNOWN = (int)ECError.EC_ERROR + 0x1F,

        /**
         * 'EC_E_BUSCONFIG_MISMATCH': The scanned bus slaves do not match the startup configuration.
         * Check the CoE list in the slaves and/or reset and rescan the bus.
         */
        BUSCONFIG_MISMATCH = (int)ECError.EC_BUSCONFIG_MISMATCH,

        /** 'EC_E_NOTREADY': EtherCAT bus is scanned and will be scanned after pending mailbox responses have been processed.
                        Try again later. */
        NOTREADY = (int)ECError.EC_NOTREADY,

        /** 'EC_E_BUSY': EtherCAT bus is currently being scanned, cannot scan now. Try again later. */
        BUSY = (int)ECError.EC_BUSY,

        /** 'EC_E_NOERROR': EtherCAT bus was scanned successfully. */
        SUCCESS = (int)ECError.EC_NOERROR
    };


    public enum RawCmd : int
    {
        // Addressing with RawCmd

        NOP, // no ad.

        /// <summary>
        /// These values are implicit and count up from NOP = 0. APRD is 1, FPRD is 4, BRD is 7, LRD
        /// is 10 and FRMW is 14. Inserting or reordering a member shifts every value after it.
        /// </summary>
        APRD, // (Auto Increment Physical RD)
        APWR,      // (Auto Increment Physical WR)
        APRW,      // (Auto Increment Physical RW)
        FPRD,      // (Configured Station Physical Read)
        FPWR,      // (Configured Station Physical Write)
        FPRW,      // (Configured Station Physical ReadWrite)
        BRD,      //(Broadcast Read)
        BWR,      //(Broadcast Write)
        BRW,      // (Broadcast ReadWrite)
        LRD,      // (Logical Memory Read)
        LWR,      // (Logical Memory Write)
        LRW,      // (Logical Memory ReadWrite)
        ARMW,      // (Auto Increment Physical Read Multiple Write)
        FRMW,      // (Configured Station Physical Read Multiple Write)
        /// <summary>
        /// EXT is set explicitly to 0xFF, so the values from 15 to 254 have no member.
        /// </summary>
        EXT = 0xFF       /* Added to support extended ecat addressing */
    }

    public enum EDataTypes : int
    {
        /// <summary>
        /// UNKNOWN = 0 is the value of default(EDataTypes) and of an uninitialized field.
        /// </summary>
        UNKNOWN = 0,
        BOOLEAN = 1,
        INTEGER8,
        INTEGER16,
        INTEGER32,
        UNSIGNED8,
        UNSIGNED16,
        UNSIGNED32,
        REAL32,
        VISIBLESTRING,
        OCTETSTRING,
        UNICODESTRING,
        TIMEOFDAY,
        TIMEDIFFERENCE,
        /// <summary>
        /// DOMAIN is fixed at 15, so 14 is skipped. TIMEDIFFERENCE, counted implicitly from BOOLEAN
        /// = 1, ends at 13. The implicit count then resumes at DOMAIN, making INTEGER24 16, REAL64
        /// 17 and so on up to UNSIGNED24 at 22.
        /// </summary>
        DOMAIN = 15,  /* Variable length */
        INTEGER24,
        REAL64,
        INTEGER40,
        INTEGER48,
        INTEGER56,
        INTEGER64,
        UNSIGNED24,
        /// <summary>
        /// Pinning this member to 0x18 (24) leaves 23 unassigned. UNSIGNED48, UNSIGNED56 and
        /// UNSIGNED64 follow as 25, 26 and 27.
        /// </summary>
        UNSIGNED40 = 0x18,
        UNSIGNED48,
        UNSIGNED56,
        UNSIGNED64,
        PDOMAPPING = 0x21,
        IDENTITY = 0x23,
        COMMAND = 0x25,
        PDOCOMPAR = 0x27,
        /// <summary>
        /// Each of these three members counts on implicitly from PDOCOMPAR = 0x27, so ENUM is 0x28,
        /// SMPAR is 0x29 and RECORD is 0x2A.
        /// </summary>
        ENUM,
        SMPAR,   /* Variable length, CANopen connection-oriented funcs only */
        RECORD,   /* Variable length, CANopen connection-oriented funcs only */
        HISTORY = 0x282,    /* Complex state machine only */
        /// <summary>
        /// BIT1 to BIT8 take the consecutive values 0x30 to 0x37, so the value of BITn is 0x2F + n.
        /// </summary>
        BIT1 = 0x30,
        BIT2,
        BIT3,
        BIT4,
        BIT5,
        BIT6,
        BIT7,
        BIT8
    };

    /**
     * The CoE Object Code for mailbox CoE object description response.
     */
    public enum ECoEObjCode : int
    {
        /// <summary>
        /// These are fixed numeric object codes, not a sequential index. Values 0 to 6 have no
        /// member, so a cast from a received byte may produce an unnamed value.
        /// </summary>
        VARIABLE = 0x07,   /**< Object Code for variable */
        ARRAY = 0x08,   /**< Object Code for array */
        RECORD = 0x09,   /**< Object Code for record */
    };

    /**
     * The CoE object access rights, as specified in the CoE mailbox response for object description.
     */
    public enum ECoeObEntryAccess : int
    {
        /* READ/WRITE ACCESS VALUES */
        R_PREOP = 0x01, /**< Read access allowed in PREOP */
        /// <summary>
        /// Each access right is a separate bit, so a combined value describes several states at
        /// once. For example, 0x07 allows reads in PREOP, SAFEOP and OP, and 0x3F allows reads and
        /// writes in all three. This enum has no Flags attribute, so ToString on a combined value
        /// returns the number, not the names.
        /// </summary>
        R_SAFEOP = 0x02, /**< Read access allowed in SAFEOP */
        R_OP = 0x04, /**< Read access allowed in OP */
        W_PREOP = 0x08, /**< Write access allowed in PREOP */
        W_SAFEOP = 0x10, /**< Write access allowed in SAFEOP */
        W_OP = 0x20 /**< Write access allowed in OP */
        /* 0x40 not used */
    };

    /**
     * Describes the object entries for a CoE object.
     */
    [FlagsAttribute]
    public enum ECoeObEntryDescInfo : int
    {
        /// <summary>
        /// These are single-bit flags meant to be combined. For example, OBJACCESS | DEFAULTVALUE |
        /// MAXVALUE is 0x51, and 0x7F selects all seven pieces of entry information.
        /// </summary>
        OBJACCESS = 0x01,
        OBJCATEGORY = 0x02,
        PDOMAPPING = 0x04,
        UNITTYPE = 0x08,
        DEFAULTVALUE = 0x10,
        MINVALUE = 0x20,
        MAXVALUE = 0x40
    };

    /**
     * Process image link state.
     */
    public enum ELinkMode
    {
        /// <summary>
        /// UNDEFINED is 0 and is the default value, so a link mode that has never been set reads as
        /// UNDEFINED.
        /// </summary>
        UNDEFINED, /* Linkage mode not defined yet */
        INTERRUPT, /* Interrupt controller was linked to irq  (ISR called at irq) */
        POLLING, /* Dedicated polling task was installed (ISR called by dedicated task with provided period) */
        RANDOM       /* Master cycle task called instanteous EC-Master ISR (reads process data by random) */
    };

    /**
     * Flags to set within EC_T_CFG_SLAVE_INFO::dwMailboxFlags to control some
     * specific mailbox behavior.
     */
    public enum EMailBoxFlags:int
    {
        /// <summary>
        /// NONE = 0 means no flag bits are set. SDO_COMPLETE is bit 0 (value 1). Any further flag
        /// needs its own bit so that flags can be combined.
        /// </summary>
        NONE = 0,
        /**
         * Usually mailbox transfer semantics required in this
         * case: "The mailbox is expected to respond within the mailbox
         * response timeout"! Some mailbox servers need longer for the response.
         * You may extend the mailbox response timeout in the later case, but
         * this might it all mailbox transfers, whether they need it or not.
         * Using this flag will expand the EC-Master layer's wait timeout for
         * mailbox response on a per slave basis. This avoids timeouts in the
         * application, only. Mailbox transfer contents protected by e.g.
         * sequence counter are not affected.
         */
        SDO_COMPLETE = 1 << 0
    };

    /**
     * ENI Info Entries.
     * \see T_CFG_SLAVE_INFO::aEntries
     * \see EC_T_PROCESS_VAR_INFO
     */
    public enum INFOENTRY : int
    {
        eUnknown = 0,
        ePdoffs_in = 1,
        ePdsize_in = 2,
        ePdoffs_out = 3,
        ePdsize_out = 4,
        ePhys_address = 5,
        ePortstate = 6,
        eDcsupport = 7,
        eDc64support = 8,
        eAlias_address = 9,
        eCfgphy_address = 10,
        eDevice_name = 11,
        eIsmailbox_slave = 12,
        /// <summary>
        /// The numbering groups entries by tens. The second set of process data offsets and sizes
        /// uses 21 to 24, the third 31 to 34 and the fourth 41 to 44, each in the order input
        /// offset, input size, output offset, output size. Values 13 to 20 are unassigned.
        /// </summary>
        ePdoffs_in2 = 21,
        ePdsize_in2 = 22,
        ePdoffs_out2 = 23,
        ePdsize_out2 = 24,

        ePdoffs_in3 = 31,
        ePdsize_in3 = 32,
        ePdoffs_out3 = 33,
        ePdsize_out3 = 34,

        ePdoffs_in4 = 41,
        ePdsize_in4 = 42,
        ePdoffs_out4 = 43,
        ePdsize_out4 = 44,

        /// <summary>
        /// The mailbox sizes come right after the fourth process data group, so 45 to 48 are used
        /// here rather than another group of ten. The reported size excludes the 6-byte header. For
        /// example, a reported size of 122 means 128 bytes of physical mailbox.
        /// </summary>
        eMbx_outsize = 45,       /* Outbound (master to slave) mailbox size (without mailbox header, to get full physical size add 6). */
        eMbx_insize = 46,       /* Inbound (master from slave) mailbox size (without mailbox header, to get full physical size add 6). */
        eMbx_outsize2 = 47, /* Outbound (master to slave) mailbox size 2 (without mailbox header, to get full physical size add 6). */
        eMbx_insize2 = 48, /* Inbound (master from slave) mailbox size 2 (without mailbox header, to get full physical size add 6). */
        eIsoptional = 49,       /* Non mandatory slave */
        eIspresent = 50,        /* Slave was found on hardware during scanning*/
        /// <summary>
        /// eEscType is the last value, 51. Adding an entry at the end keeps all existing numbers
        /// unchanged.
        /// </summary>
        eEscType = 51
    };

    public enum ECESCType
    {
        BKHF_ELOLD = 0x01,
        ESC10 = 0x02,
        /// <summary>
        /// ESC10 and ESC20 share the value 0x02, so a value read back cannot tell the two apart,
        /// and ToString may print either name.
        /// </summary>
        ESC20 = 0x02,
        IPCORE = 0x04,
        ET1100 = 0x11,
        ET1200 = 0x12,
        NETX100_500 = 0x80,
        NETX50 = 0x81,
        NETX5 = 0x82
    };

    [Flags]
    public enum EMbxProtocol
    {
        /// <summary>
        /// These are single bits, so one value can list several protocols. For example, COE | FOE
        /// is 0x0C. Test for a single protocol with HasFlag or a bitwise AND, not with equality.
        /// </summary>
        AOE = 0x01,
        EOE = 0x02,
        COE = 0x04,
        FOE = 0x08,
        SOE = 0x10,
        VOE = 0x20
    };

    /**
     * EtherCAT Slave States.
     */
    public enum EcDeviceState : int
    {
        /// <summary>
        /// The numeric order differs from the declaration order. BOOTSTRAP (3) lies between PREOP
        /// (2) and SAFEOP (4), so a range test such as state &gt;= PREOP also matches BOOTSTRAP.
        /// Unknown is 0xFFEF, not 0, so default(EcDeviceState) is 0, which matches no named state.
        /// </summary>
        Unknown = 0xFFEF,
        INIT = 1,
        BOOTSTRAP = 3,
        PREOP = 2,
        SAFEOP = 4,
        OP = 8
    };

    /// <summary>
    /// The values are implicit, from EBUS = 0 to Unknown = 4. Because EBUS is 0, it is also the
    /// value of default(EcPorts), not Unknown.
    /// </summary>
    public enum EcPorts
    {
        EBUS,
        Ethernet,
        NotConfigured,
        NotImplemented,
        Unknown
    };

    /// <summary>
    /// The values are explicit, so they stay the same if the members are reordered. None (0) is
    /// also the default value.
    /// </summary>
    public enum EcRunMode
    {
        /// master is not running mode definition is not set yet
        None = 0,
        /// master is in local mode
        Local = 1,
        /// master is in RAS server mode
        RasServer = 2,
        /// master is in RAS client mode
        RasClient = 3
    };

    /**
     * EC-Master User created Jobs.
     */
    public enum ECUserJob
    {
        /** Process data lists: received frames, eval frames, fill ecatframehandler send queue
            and set po2so request */
        ProcessAllRxFrames = 1,

        /** Start sending cyclic frames */
        SendAllCycFrames = 2,

        /** Run the master state machine (this may change the link state) */
        RunMcSm = 3,

        /** Increments the timer by the period added after the last call to the timer
         * and checks all queued commands for timeouts.
         * If no timer was added using AddTimer(), the function does nothing. */
        MasterTimer = 4,

        /** Sends all commands in the instance, in the order they
         * were queued, until the queue is empty. */
        FlushQueuedCmds = 5,

        /** Sends all acyclic commands not within cyclic processdata
        * in the instance, in the order they were queued. */
        SendAcycFrames = 6,

        /** Send cyclic frames associated with the provided TaskId */
        SendCycFramesByTaskId = 7,
    };

    /********************** 
     * Event callback types
     *********************/

    /**
    * Notification function types.
    * Use this in conjunction with EC_NOTIFY_SLAVESTATE_DONE and EC_NOTIFY_MASTERSTATE_DONE 
    */
    public delegate void EcNotification(DN_NotifyType type, DN_NotifyCode code, object data, string errMsg);
    /**
     * Performance call notification function
     **/
    public delegate void PerfNotification(string functionName, uint usedTime);

    /** 
     * RAS notification function types.
     */
    public delegate void RasNotification(DN_NotifyType type, DN_RasNotifyCode code, object data, string errMsg);

    /**
    * For message translation.
    **/
    public delegate void TranslateNotification(uint code, ref string msg);

    /**
     * Unmanaged performance notification callback
     **/
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void NativePerfNotif
    (
        sbyte* pszFktName,
        uint dwTime
    );

    /**
     * Unmanaged event notification callback
     **/
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate uint NativeEcEventNotif
    (
        uint dwCode, /* notify code */
        _EC_T_NOTIFYPARMS* unmParms /* additional notification write data */
    );

    /**
     * Unmanaged RAS event notification callback
     **/
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate uint NativeRapiNotif
    (
        uint dwCode,     /**< [in]   Notification code*/
        _EC_T_NOTIFYPARMS* pParms /**< [in]   Additional information */
    );
}
