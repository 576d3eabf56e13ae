/*
 * Wraps a single EcMasterDotNet master instance that drives an EtherCAT bus over a Pcap link in
 * polling mode. A caller sets the ENI file and the network adapter, then calls eCatMasterInit.
 * That call initialises the master, starts a background thread that runs the cyclic jobs, loads
 * the ENI configuration and registers a client. GetDevices then walks the connected slaves by
 * position, reads their identity through CoE SDO uploads, and appends each one both to
 * EtherCATDevicesInfo and to the caller-supplied DeviceRef list. Every SDO helper goes through
 * eCatGetSDO or eCatSetSDO, tries a failed transfer once more, and leaves the library's last
 * status in the public MasterRC field. Dispose stops the thread and deinitialises the master.
 */
using EcMasterDotNet;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Talvevan;

namespace EcatMaster
{
    public class WatloweCatMasterClass
    {
        /// <summary>
        /// Path of the ENI network description that eCatMasterInit loads. It is set through
        /// eCatSetEniFilename beforehand. A missing file makes init return EC_CFGFILENOTFOUND after
        /// the master and the job thread have already been started.
        /// </summary>
        private String eCatEniFileName;
        /// <summary>
        /// Adapter identifier that is copied into the Pcap driver parameters only inside
        /// eCatMasterInit, so it must be set through eCatSetNetworkAdapter before that call.
        /// </summary>
        private String eCatNetworkAdapter;
        /// <summary>
        /// Snapshot of the network interfaces taken in the constructor and not refreshed later. An
        /// interface appears once for each IPv4 address it carries.
        /// </summary>
        private List<NetworkInterface> NetworkIdList = new List<NetworkInterface>();

        /// <summary>
        /// The one master object every method here talks to. InitMaster is called on it with
        /// instance 0, and DeinitMaster is called in Dispose.
        /// </summary>
        private CEcMasterDotNet m_oEcMasterDotNet = new CEcMasterDotNet();
        /// <summary>
        /// The four parameter objects are filled in eCatMasterInit and nest into each other: the
        /// driver-specific params go into the link params, and the link params and master config go
        /// into initMasterParams.
        /// </summary>
        private LINK_DEV_PARAM oLinkDevParam = new LINK_DEV_PARAM();
        private LINK_OPENPARMS_WINPCAP oDrvSpecificParam = new LINK_OPENPARMS_WINPCAP();
        private DN_EC_T_MASTER_CONFIG oMasterConfig = new DN_EC_T_MASTER_CONFIG();
        private DN_EC_T_INITMASTERPARMS initMasterParams = new DN_EC_T_INITMASTERPARMS();
        /// <summary>
        /// Stays null and is passed as the remote-access parameter of InitMaster.
        /// </summary>
        private DN_EC_T_INITRASPARAMS RasParams = null;

        /// <summary>
        /// Last status returned by the library from init, from state changes or from any SDO
        /// transfer. It starts as EC_ERROR, so it reads as a failure until some call succeeds.
        /// eCatGetSDO and eCatSetSDO overwrite it on each bus access, even when the calling helper
        /// keeps its own local copy under the same name.
        /// </summary>
        public ECError MasterRC = ECError.EC_ERROR;

        /// <summary>
        /// Numeric mirror of the library's status codes. Results are converted by casting ECError,
        /// which carries the integer value across unchanged, so a name here only describes a result
        /// when the values agree. EC_NOERROR (0) is the only success value the class tests for.
        /// </summary>
        public enum eCatMasterRC
        {
            EC_ERROR = -1743716352,
            EC_NOTSUPPORTED = -1743716351,
            EC_INVALIDINDEX = -1743716350,
            EC_INVALIDOFFSET = -1743716349,
            EC_CANCEL = -1743716348,
            EC_INVALIDSIZE = -1743716347,
            EC_INVALIDDATA = -1743716346,
            EC_NOTREADY = -1743716345,
            EC_BUSY = -1743716344,
            EC_ACYC_FRM_FREEQ_EMPTY = -1743716343,
            EC_NOMEMORY = -1743716342,
            EC_INVALIDPARM = -1743716341,
            EC_NOTFOUND = -1743716340,
            EC_DUPLICATE = -1743716339,
            EC_INVALIDSTATE = -1743716338,
            EC_TIMER_LIST_FULL = -1743716337,
            EC_TIMEOUT = -1743716336,
            EC_OPENFAILED = -1743716335,
            EC_SENDFAILED = -1743716334,
            EC_INSERTMAILBOX = -1743716333,
            EC_INVALIDCMD = -1743716332,
            EC_UNKNOWN_MBX_PROTOCOL = -1743716331,
            EC_ACCESSDENIED = -1743716330,
            EC_IDENTIFICATIONFAILED = -1743716329,
            EC_PRODKEY_INVALID = -1743716326,
            EC_WRONG_FORMAT = -1743716325,
            EC_FEATURE_DISABLED = -1743716324,
            EC_SHADOW_MEMORY = -1743716323,
            EC_BUSCONFIG_MISMATCH = -1743716322,
            EC_CONFIGDATAREAD = -1743716321,
            EC_ENI_NO_SAFEOP_OP_SUPPORT = -1743716320,
            EC_XML_CYCCMDS_MISSING = -1743716319,
            EC_XML_ALSTATUS_READ_MISSING = -1743716318,
            EC_MCSM_FATAL_ERROR = -1743716317,
            EC_SLAVE_ERROR = -1743716316,
            EC_FRAME_LOST = -1743716315,
            EC_CMD_MISSING = -1743716314,
            EC_INVALID_DCL_MODE = -1743716312,
            EC_AI_ADDRESS = -1743716311,
            EC_INVALID_SLAVE_STATE = -1743716310,
            EC_SLAVE_NOT_ADDRESSABLE = -1743716309,
            EC_CYC_CMDS_OVERFLOW = -1743716308,
            EC_LINK_DISCONNECTED = -1743716307,
            EC_MASTERCORE_INACCESSIBLE = -1743716306,
            EC_COE_MBXSND_WKC_ERROR = -1743716305,
            EC_COE_MBXRCV_WKC_ERROR = -1743716304,
            EC_NO_MBX_SUPPORT = -1743716303,
            EC_NO_COE_SUPPORT = -1743716302,
            EC_NO_EOE_SUPPORT = -1743716301,
            EC_NO_FOE_SUPPORT = -1743716300,
            EC_NO_SOE_SUPPORT = -1743716299,
            EC_NO_VOE_SUPPORT = -1743716298,
            EC_EVAL_VIOLATION = -1743716297,
            EC_EVAL_EXPIRED = -1743716296,
            EC_LICENSE_MISSING = -1743716295,
            EC_SDO_ABORTCODE_TOGGLE = -1743716288,
            EC_SDO_ABORTCODE_TIMEOUT = -1743716287,
            EC_SDO_ABORTCODE_CCS_SCS = -1743716286,
            EC_SDO_ABORTCODE_BLK_SIZE = -1743716285,
            EC_SDO_ABORTCODE_SEQNO = -1743716284,
            EC_SDO_ABORTCODE_CRC = -1743716283,
            EC_SDO_ABORTCODE_MEMORY = -1743716282,
            EC_SDO_ABORTCODE_ACCESS = -1743716281,
            EC_SDO_ABORTCODE_WRITEONLY = -1743716280,
            EC_SDO_ABORTCODE_READONLY = -1743716279,
            EC_SDO_ABORTCODE_INDEX = -1743716278,
            EC_SDO_ABORTCODE_PDO_MAP = -1743716277,
            EC_SDO_ABORTCODE_PDO_LEN = -1743716276,
            EC_SDO_ABORTCODE_P_INCOMP = -1743716275,
            EC_SDO_ABORTCODE_I_INCOMP = -1743716274,
            EC_SDO_ABORTCODE_HARDWARE = -1743716273,
            EC_SDO_ABORTCODE_DATA_SIZE = -1743716272,
            EC_SDO_ABORTCODE_DATA_SIZE1 = -1743716271,
            EC_SDO_ABORTCODE_DATA_SIZE2 = -1743716270,
            EC_SDO_ABORTCODE_OFFSET = -1743716269,
            EC_SDO_ABORTCODE_DATA_RANGE = -1743716268,
            EC_SDO_ABORTCODE_DATA_RANGE1 = -1743716267,
            EC_SDO_ABORTCODE_DATA_RANGE2 = -1743716266,
            EC_SDO_ABORTCODE_MINMAX = -1743716265,
            EC_SDO_ABORTCODE_GENERAL = -1743716264,
            EC_SDO_ABORTCODE_TRANSFER = -1743716263,
            EC_SDO_ABORTCODE_TRANSFER1 = -1743716262,
            EC_SDO_ABORTCODE_TRANSFER2 = -1743716261,
            EC_SDO_ABORTCODE_DICTIONARY = -1743716260,
            EC_SDO_ABORTCODE_UNKNOWN = -1743716259,
            EC_FOE_ERRCODE_NOTDEFINED = -1743716256,
            EC_FOE_ERRCODE_NOTFOUND = -1743716255,
            EC_FOE_ERRCODE_ACCESS = -1743716254,
            EC_FOE_ERRCODE_DISKFULL = -1743716253,
            EC_FOE_ERRCODE_ILLEGAL = -1743716252,
            EC_FOE_ERRCODE_PACKENO = -1743716251,
            EC_FOE_ERRCODE_EXISTS = -1743716250,
            EC_FOE_ERRCODE_NOUSER = -1743716249,
            EC_FOE_ERRCODE_BOOTSTRAPONLY = -1743716248,
            EC_FOE_ERRCODE_NOTINBOOTSTRAP = -1743716247,
            EC_FOE_ERRCODE_INVALIDPASSWORD = -1743716246,
            EC_FOE_ERRCODE_PROGERROR = -1743716245,
            EC_CFGFILENOTFOUND = -1743716240,
            EC_EEPROMREADERROR = -1743716239,
            EC_EEPROMWRITEERROR = -1743716238,
            EC_XML_CYCCMDS_SIZEMISMATCH = -1743716237,
            EC_XML_INVALID_INP_OFF = -1743716236,
            EC_XML_INVALID_OUT_OFF = -1743716235,
            EC_PORTCLOSE = -1743716234,
            EC_PORTOPEN = -1743716233,
            EC_SOE_ERRORCODE_INVALID_ACCESS = -1743716232,
            EC_SOE_ERRORCODE_NOT_EXIST = -1743716231,
            EC_SOE_ERRORCODE_INVL_ACC_ELEM1 = -1743716230,
            EC_SOE_ERRORCODE_NAME_NOT_EXIST = -1743716229,
            EC_SOE_ERRORCODE_NAME_UNDERSIZE = -1743716228,
            EC_SOE_ERRORCODE_NAME_OVERSIZE = -1743716227,
            EC_SOE_ERRORCODE_NAME_UNCHANGE = -1743716226,
            EC_SOE_ERRORCODE_NAME_WR_PROT = -1743716225,
            EC_SOE_ERRORCODE_UNDERS_TRANS = -1743716224,
            EC_SOE_ERRORCODE_OVERS_TRANS = -1743716223,
            EC_SOE_ERRORCODE_ATTR_UNCHANGE = -1743716222,
            EC_SOE_ERRORCODE_ATTR_WR_PROT = -1743716221,
            EC_SOE_ERRORCODE_UNIT_NOT_EXIST = -1743716220,
            EC_SOE_ERRORCODE_UNIT_UNDERSIZE = -1743716219,
            EC_SOE_ERRORCODE_UNIT_OVERSIZE = -1743716218,
            EC_SOE_ERRORCODE_UNIT_UNCHANGE = -1743716217,
            EC_SOE_ERRORCODE_UNIT_WR_PROT = -1743716216,
            EC_SOE_ERRORCODE_MIN_NOT_EXIST = -1743716215,
            EC_SOE_ERRORCODE_MIN_UNDERSIZE = -1743716214,
            EC_SOE_ERRORCODE_MIN_OVERSIZE = -1743716213,
            EC_SOE_ERRORCODE_MIN_UNCHANGE = -1743716212,
            EC_SOE_ERRORCODE_MIN_WR_PROT = -1743716211,
            EC_SOE_ERRORCODE_MAX_NOT_EXIST = -1743716210,
            EC_SOE_ERRORCODE_MAX_UNDERSIZE = -1743716209,
            EC_SOE_ERRORCODE_MAX_OVERSIZE = -1743716208,
            EC_SOE_ERRORCODE_MAX_UNCHANGE = -1743716207,
            EC_SOE_ERRORCODE_MAX_WR_PROT = -1743716206,
            EC_SOE_ERRORCODE_DATA_NOT_EXIST = -1743716205,
            EC_SOE_ERRORCODE_DATA_UNDERSIZE = -1743716204,
            EC_SOE_ERRORCODE_DATA_OVERSIZE = -1743716203,
            EC_SOE_ERRORCODE_DATA_UNCHANGE = -1743716202,
            EC_SOE_ERRORCODE_DATA_WR_PROT = -1743716201,
            EC_SOE_ERRORCODE_DATA_MIN_LIMIT = -1743716200,
            EC_SOE_ERRORCODE_DATA_MAX_LIMIT = -1743716199,
            EC_SOE_ERRORCODE_DATA_INCOR = -1743716198,
            EC_SOE_ERRORCODE_PASWD_PROT = -1743716197,
            EC_SOE_ERRORCODE_TEMP_UNCHANGE = -1743716196,
            EC_SOE_ERRORCODE_INVL_INDIRECT = -1743716195,
            EC_SOE_ERRORCODE_TEMP_UNCHANGE1 = -1743716194,
            EC_SOE_ERRORCODE_ALREADY_ACTIVE = -1743716193,
            EC_SOE_ERRORCODE_NOT_INTERRUPT = -1743716096,
            EC_SOE_ERRORCODE_CMD_NOT_AVAIL = -1743716095,
            EC_SOE_ERRORCODE_CMD_NOT_AVAIL1 = -1743716094,
            EC_SOE_ERRORCODE_DRIVE_NO = -1743716093,
            EC_SOE_ERRORCODE_IDN = -1743716092,
            EC_SOE_ERRORCODE_FRAGMENT_LOST = -1743716091,
            EC_SOE_ERRORCODE_BUFFER_FULL = -1743716090,
            EC_SOE_ERRORCODE_NO_DATA = -1743716089,
            EC_SOE_ERRORCODE_NO_DEFAULT_VALUE = -1743716088,
            EC_SOE_ERRORCODE_DEFAULT_LONG = -1743716087,
            EC_SOE_ERRORCODE_DEFAULT_WP = -1743716086,
            EC_SOE_ERRORCODE_INVL_DRIVE_NO = -1743716085,
            EC_SOE_ERRORCODE_GENERAL_ERROR = -1743716084,
            EC_SOE_ERRCODE_NO_ELEM_ADR = -1743716083,
            EC_SLAVE_NOT_PRESENT = -1743716082,
            EC_NO_FOE_SUPPORT_BS = -1743716081,
            EC_EEPROMRELOADERROR = -1743716080,
            EC_SLAVECTRLRESETERROR = -1743716079,
            EC_SYSDRIVERMISSING = -1743716078,
            EC_BUSCONFIG_TOPOCHANGE = -1743716066,
            EC_EOE_MBX_WKC_ERROR = -1743716065,
            EC_FOE_MBX_WKC_ERROR = -1743716064,
            EC_SOE_MBX_WKC_ERROR = -1743716063,
            EC_AOE_MBX_WKC_ERROR = -1743716062,
            EC_VOE_MBX_WKC_ERROR = -1743716061,
            EC_EEPROMASSIGNERROR = -1743716060,
            EC_MBX_ERROR_TYPE = -1743716059,
            EC_REDLINEBREAK = -1743716058,
            EC_XML_INVALID_CMD_WITH_RED = -1743716057,
            EC_XML_PREV_PORT_MISSING = -1743716056,
            EC_XML_DC_CYCCMDS_MISSING = -1743716055,
            EC_DLSTATUS_IRQ_TOPOCHANGED = -1743716048,
            EC_PTS_IS_NOT_RUNNING = -1743716047,
            EC_PTS_IS_RUNNING = -1743716046,
            EC_PTS_THREAD_CREATE_FAILED = -1743716045,
            EC_PTS_SOCK_BIND_FAILED = -1743716044,
            EC_PTS_NOT_ENABLED = -1743716043,
            EC_PTS_LL_MODE_NOT_SUPPORTED = -1743716042,
            EC_VOE_NO_MBX_RECEIVED = -1743716041,
            EC_DC_REF_CLOCK_SYNC_OUT_UNIT_DISABLED = -1743716040,
            EC_DC_REF_CLOCK_NOT_FOUND = -1743716039,
            EC_MBX_CMD_WKC_ERROR = -1743716037,
            EC_NO_AOE_SUPPORT = -1743716036,
            EC_AOE_INV_RESPONSE_SIZE = -1743716035,
            EC_AOE_ERROR = -1743716034,
            EC_AOE_SRVNOTSUPP = -1743716033,
            EC_AOE_INVALIDGRP = -1743716032,
            EC_AOE_INVALIDOFFSET = -1743716031,
            EC_AOE_INVALIDACCESS = -1743716030,
            EC_AOE_INVALIDSIZE = -1743716029,
            EC_AOE_INVALIDDATA = -1743716028,
            EC_AOE_NOTREADY = -1743716027,
            EC_AOE_BUSY = -1743716026,
            EC_AOE_INVALIDCONTEXT = -1743716025,
            EC_AOE_NOMEMORY = -1743716024,
            EC_AOE_INVALIDPARM = -1743716023,
            EC_AOE_NOTFOUND = -1743716022,
            EC_AOE_SYNTAX = -1743716021,
            EC_AOE_INCOMPATIBLE = -1743716020,
            EC_AOE_EXISTS = -1743716019,
            EC_AOE_SYMBOLNOTFOUND = -1743716018,
            EC_AOE_SYMBOLVERSIONINVALID = -1743716017,
            EC_AOE_INVALIDSTATE = -1743716016,
            EC_AOE_TRANSMODENOTSUPP = -1743716015,
            EC_AOE_NOTIFYHNDINVALID = -1743716014,
            EC_AOE_CLIENTUNKNOWN = -1743716013,
            EC_AOE_NOMOREHDLS = -1743716012,
            EC_AOE_INVALIDWATCHSIZE = -1743716011,
            EC_AOE_NOTINIT = -1743716010,
            EC_AOE_TIMEOUT = -1743716009,
            EC_AOE_NOINTERFACE = -1743716008,
            EC_AOE_INVALIDINTERFACE = -1743716007,
            EC_AOE_INVALIDCLSID = -1743716006,
            EC_AOE_INVALIDOBJID = -1743716005,
            EC_AOE_PENDING = -1743716004,
            EC_AOE_ABORTED = -1743716003,
            EC_AOE_WARNING = -1743716002,
            EC_AOE_INVALIDARRAYIDX = -1743716001,
            EC_AOE_SYMBOLNOTACTIVE = -1743716000,
            EC_AOE_ACCESSDENIED = -1743715999,
            EC_AOE_INTERNAL = -1743715998,
            EC_AOE_TARGET_PORT_NOT_FOUND = -1743715997,
            EC_AOE_TARGET_MACHINE_NOT_FOUND = -1743715996,
            EC_AOE_UNKNOWN_CMD_ID = -1743715995,
            EC_AOE_PORT_NOT_CONNECTED = -1743715994,
            EC_AOE_INVALID_AMS_LENGTH = -1743715993,
            EC_AOE_INVALID_AMS_ID = -1743715992,
            EC_AOE_PORT_DISABLED = -1743715991,
            EC_AOE_PORT_CONNECTED = -1743715990,
            EC_AOE_INVALID_AMS_PORT = -1743715989,
            EC_AOE_NO_MEMORY = -1743715988,
            EC_AOE_VENDOR_SPECIFIC = -1743715987,
            EC_XML_AOE_NETID_INVALID = -1743715986,
            EC_MAX_BUS_SLAVES_EXCEEDED = -1743715985,
            EC_MBXERR_SYNTAX = -1743715984,
            EC_MBXERR_UNSUPPORTEDPROTOCOL = -1743715983,
            EC_MBXERR_INVALIDCHANNEL = -1743715982,
            EC_MBXERR_SERVICENOTSUPPORTED = -1743715981,
            EC_MBXERR_INVALIDHEADER = -1743715980,
            EC_MBXERR_SIZETOOSHORT = -1743715979,
            EC_MBXERR_NOMOREMEMORY = -1743715978,
            EC_MBXERR_INVALIDSIZE = -1743715977,
            EC_DC_SLAVES_BEFORE_REF_CLOCK = -1743715976,
            EC_DATA_TYPE_CONVERSION_FAILED = -1743715975,
            EC_FOE_ERRCODE_MAX_FILE_SIZE = -1743715974,
            EC_LINE_CROSSED = -1743715973,
            EC_LINE_CROSSED_SLAVE_INFO = -1743715972,
            EC_SOCKET_DISCONNECTED = -1743715971,
            /// <summary>
            /// EC_ERROR_LAST shares the value of EC_SOCKET_DISCONNECTED, so turning that value into
            /// text may give either name.
            /// </summary>
            EC_ERROR_LAST = EC_SOCKET_DISCONNECTED,
            EMRAS_ERROR = -1743715968,
            EMRAS_INVALIDCOOKIE = -1743715967,
            EMRAS_MULSRVDISMULCON = -1743715965,
            EMRAS_LOGONCANCELLED = -1743715964,
            EMRAS_INVALIDVERSION = -1743715962,
            EMRAS_INVALIDACCESSCONFIG = -1743715961,
            EMRAS_ACCESSLESS = -1743715960,
            EMRAS_INVALIDDATARECEIVED = -1743715959,
            EMRAS_SERVERSTOPPED = -1743715951,
            EMRAS_WDEXPIRED = -1743715950,
            EMRAS_RECONEXPIRED = -1743715949,
            EMRAS_CLIENTLOGON = -1743715948,
            EMRAS_RECONNECT = -1743715947,
            EMRAS_SOCKCHANGE = -1743715946,
            EMRAS_CLNTDISC = -1743715945,
            EMRAS_ERROR_LAST = -1743715905,
            EC_NOERROR = 0
        }


        /// <summary>
        /// State values that are passed to SetMasterState and read back from GetMasterState by
        /// numeric cast. They follow the EtherCAT AL state encoding, in which OP is 8 rather than
        /// the next integer after SAFEOP.
        /// </summary>
        public enum eMASTER_STATE
        {
            BCppDummy = -1,
            UNKNOWN = 0,
            INIT = 1,
            PREOP = 2,
            BOOTSTRAP = 3,
            SAFEOP = 4,
            OP = 8,
        }

        /// <summary>
        /// Bundle handed by value to eCatGetSDO and eCatSetSDO. SdoData is an array, so an upload
        /// still fills the caller's buffer even though the struct itself is copied. SdoDataLength
        /// is passed to the library as the transfer size, and SlaveAddress is a fixed station
        /// address, not a slave id.
        /// </summary>
        public struct tSdoParams
        {
            public UInt16 SlaveAddress;
            public UInt16 ObjIndex;
            public byte ObjSubIndex;
            public byte[] SdoData;
            public UInt32 SdoDataLength;
            public UInt32 SdoTimeoutMs;
            public bool CompleteAccess;
        }


        /// <summary>
        /// GetDevices appends to this list and nothing here clears it, so a second scan adds each
        /// slave again.
        /// </summary>
        public List<EtherCATDeviceInfoClass> EtherCATDevicesInfo;
        /// <summary>
        /// Copied into every DeviceClass that GetDevices creates.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Must be assigned by the caller before GetDevices, which only adds to it.
        /// </summary>
        public List<DeviceClass> DeviceRef;

        /// <summary>
        /// The cyclic job thread. It is created in eCatMasterInit only after InitMaster succeeds,
        /// and aborted in Dispose.
        /// </summary>
        private Thread m_oJobTask = null;
        /// <summary>
        /// Loop condition of the job thread. The constructor sets it true and Dispose clears it.
        /// </summary>
        public bool Running;

        /// <summary>
        /// Builds the adapter list and sets Running to true, so the job loop runs as soon as
        /// eCatMasterInit starts the thread.
        /// </summary>
        public WatloweCatMasterClass()
        {
            EtherCATDevicesInfo = new List<EtherCATDeviceInfoClass>();
            PopulateNetworkDeviceList();
            Running = true;
        }
        /// <summary>
        /// The finalizer does nothing, so the thread and the master are released only through an
        /// explicit call to Dispose.
        /// </summary>
        ~WatloweCatMasterClass()
        {

        }

        /// <summary>
        /// Clears Running first, then aborts the thread so the cyclic jobs stop calling into the
        /// master, and only after that deinitialises the master.
        /// </summary>
        public void Dispose()
        {
            Running = false;
            // m_oJobTask is still null when InitMaster failed or init was never called, because
            // the thread is created only after a successful InitMaster.
            if (m_oJobTask != null)
                m_oJobTask.Abort();
            m_oEcMasterDotNet.DeinitMaster();
        }

        /// <summary>
        /// Fills the link, master and init parameters, then runs four steps that each stop the
        /// method on failure: InitMaster, start the job thread, ConfigureMaster with the ENI file,
        /// and RegisterClient. The return value is the library code of the first failing step cast
        /// to eCatMasterRC, or EC_CFGFILENOTFOUND when the ENI path does not exist, or otherwise
        /// the result of RegisterClient.
        /// </summary>
        public eCatMasterRC eCatMasterInit()
        {
            // Polling mode is set both here and on the generic link params. Received frames are
            // picked up by the job thread's ExecJobProcessAllRxFrames call.
            oDrvSpecificParam.szAdapterId = eCatNetworkAdapter;
            oDrvSpecificParam.eLinkMode = ELinkMode.POLLING;

            oLinkDevParam.dwValidationPattern = CEcMasterDotNet.s_LINK_LAYER_DEV_PARAM_PATTERN;
            oLinkDevParam.dwDevParamVersion = CEcMasterDotNet.s_LINK_LAYER_DEV_PARAM_VERSION;
            oLinkDevParam.szDriverIdent = "Pcap";
            oLinkDevParam.eLinkMode = ELinkMode.POLLING;
            oLinkDevParam.bForceAllocSendFrame = false;
            oLinkDevParam.pDrvSpecificParam = oDrvSpecificParam;

            initMasterParams.dwValPattern = CEcMasterDotNet.s_ATECAT_VALIDATION_PATTERN;
            initMasterParams.dwVersion = CEcMasterDotNet.s_ATECAT_VERSION;
            initMasterParams.dwVlanConfig = 0;
            initMasterParams.MasterConfig = oMasterConfig;
            initMasterParams.MasterConfig.dwValPattern = CEcMasterDotNet.s_ATECAT_VALIDATION_PATTERN;
            initMasterParams.MasterConfig.nSlaveMultiplier = 1;
            initMasterParams.MasterConfig.dwEcatCmdTimeout = 60;
            // 20000 µs is 20 ms. The job loop below sends the cyclic frames once per pass,
            // independent of this value.
            initMasterParams.MasterConfig.dwBusCycleTimeUsec = 20000;
            initMasterParams.MasterConfig.dwEcatCmdMaxRetries = 5;
            initMasterParams.MasterConfig.dwFoeBusyTimeout = 250;
            initMasterParams.MasterConfig.dwEoeTimeout = 1000;
            initMasterParams.MasterConfig.dwMaxQueuedEthFrames = 32;
            initMasterParams.MasterConfig.dwMaxSlaveCmdPerFrame = 32;
            initMasterParams.MasterConfig.dwMaxSentQueuedFramesPerCyc = 4;
            initMasterParams.MasterConfig.dwErrorMsgToLinkLayer = 0;
            initMasterParams.MasterConfig.dwStateChangeDebug = 0;
            initMasterParams.wMaxBusSlaves = 512;
            initMasterParams.oLinkParms = oLinkDevParam;
            initMasterParams.bUseRedundancy = false;


            // If this fails, no thread has been started yet, so the method can return directly.
            MasterRC = m_oEcMasterDotNet.InitMaster(0, initMasterParams, RasParams, false);

            if (MasterRC != ECError.EC_NOERROR)
            {
                return (eCatMasterRC)MasterRC;
            }

            // The thread gets a 16384-byte stack. Highest priority keeps cyclic frame handling
            // ahead of ordinary threads, and IsBackground means the thread does not keep the
            // process running on exit.
            m_oJobTask = new Thread(tEcMasterJobTask, 16384);
            m_oJobTask.Priority = ThreadPriority.Highest;
            m_oJobTask.IsBackground = true;
            m_oJobTask.Start();




            // This check runs only after the job thread is running. Returning here leaves the
            // master initialised and the thread looping, so Dispose is still needed to stop them.
            if (File.Exists(eCatEniFileName) == false)
            {
                return eCatMasterRC.EC_CFGFILENOTFOUND;
            }
            MasterRC = m_oEcMasterDotNet.ConfigureMaster(new FileInfo(eCatEniFileName));

            if (MasterRC != ECError.EC_NOERROR)
            {
                return (eCatMasterRC)MasterRC;
            }

            REGISTERRESULTS RegResults = new REGISTERRESULTS();
            MasterRC = m_oEcMasterDotNet.RegisterClient(out RegResults);

            // The whole init counts as successful only when this last call returns EC_NOERROR.
            return (eCatMasterRC)MasterRC;

        }

        /// <summary>
        /// Each pass handles received frames, sends the cyclic frames, advances the master state
        /// machine, ticks the master timer, and then sends queued acyclic frames, which carry the
        /// SDO transfers started by eCatGetSDO and eCatSetSDO. The loop ends only when Running
        /// turns false.
        /// </summary>
        private void tEcMasterJobTask()
        {
            bool bAllFramesProcessed = false;

            while (Running)
            {
                try
                {
                    // check if Pass-Through-Server is scanning for slaves: call SetMasterState() while this function is running will return error EC_E_BUSY
                    if (m_oEcMasterDotNet.PassThroughSrvGetStatus() == DN_EC_PTS_STATE.PTS_SCANNING)
                    {
                        // Waits 20 ms during a scan, then still runs the jobs below in the same
                        // pass.
                        Thread.Sleep(20);
                    }

                    // Handles all frames received since the previous pass before any new frame is
                    // sent in this pass.
                    m_oEcMasterDotNet.ExecJobProcessAllRxFrames(out bAllFramesProcessed);

                    m_oEcMasterDotNet.ExecJob(ECUserJob.SEND_ALL_CYC_FRAMES);
                    m_oEcMasterDotNet.ExecJob(ECUserJob.RUN_MC_SM);
                    m_oEcMasterDotNet.ExecJob(ECUserJob.MASTER_TIMER);
                    m_oEcMasterDotNet.ExecJob(ECUserJob.SEND_ACYC_FRAMES);
                    // Without an auxiliary clock the loop paces itself with a 2 ms sleep. With
                    // one, the loop runs again at once without sleeping.
                    if (m_oEcMasterDotNet.IsAuxClockEnabled() == false)
                    {
                        Thread.Sleep(2);
                    }
                }
                catch
                {
                    // Hide the exception while exit program the EcMaster has been stopped
                }
            }

        }

        /// <summary>
        /// Collects Ethernet and Wi-Fi interfaces that have an IPv4 unicast address; other
        /// interface types and IPv6-only interfaces are left out. The inner loop adds the interface
        /// once per IPv4 address, so an adapter with two IPv4 addresses appears twice.
        /// </summary>
        private void PopulateNetworkDeviceList()
        {
            // The Clear keeps the list from growing if this method runs again.
            NetworkIdList.Clear();
            foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (item.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
                    item.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    foreach (var address in item.GetIPProperties().UnicastAddresses)
                    {
                        if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            NetworkIdList.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the path. The file is checked and loaded inside eCatMasterInit.
        /// </summary>
        public void eCatSetEniFilename(String EniFilename)
        {
            eCatEniFileName = EniFilename;
        }

        /// <summary>
        /// Returns the internal list itself, so any change the caller makes to it changes this
        /// object's list too.
        /// </summary>
        public List<NetworkInterface> eCatGetNetworkDevices()
        {
            return NetworkIdList;
        }

        /// <summary>
        /// Only stores the value, which takes effect on the next eCatMasterInit.
        /// </summary>
        public void eCatSetNetworkAdapter(string NetworkAdapter)
        {
            eCatNetworkAdapter = NetworkAdapter;
        }

        /// <summary>
        /// Converts the state by numeric value to the library's EMasterState and passes 15000 as
        /// the timeout. The library code is returned cast to eCatMasterRC and is also kept in
        /// MasterRC.
        /// </summary>
        public eCatMasterRC eCatSetState(eMASTER_STATE MasterState)
        {
            MasterRC = m_oEcMasterDotNet.SetMasterState(15000, (EMasterState)MasterState);

            return (eCatMasterRC)MasterRC;
        }

        /// <summary>
        /// Reads the master's current state and casts it by value to eMASTER_STATE. A value with no
        /// matching member here stays as its bare number.
        /// </summary>
        public eMASTER_STATE eCatGetState()
        {
            m_oEcMasterDotNet.GetNumConnectedSlaves();

            return (eMASTER_STATE)m_oEcMasterDotNet.GetMasterState();
        }



        /// <summary>
        /// Uploads the whole object at CoeObject, meaning all subindexes through complete access,
        /// into DataBuffer, allowing up to 200 bytes. DataBuffer is filled in place: the ref
        /// parameter is never replaced, so the caller's array must already exist. On failure the
        /// same upload is tried once more and the second result is returned.
        /// </summary>
        public eCatMasterRC ReadCompleteObject(EtherCATDeviceInfoClass EtherCATDevice, UInt16 CoeObject, ref byte[] DataBuffer)
        {
            eCatMasterRC MasterRC = eCatMasterRC.EC_ERROR;

            tSdoParams SdoParams = new tSdoParams
            {
                ObjIndex = CoeObject,
                ObjSubIndex = 0,
                SdoData = DataBuffer,
                SdoDataLength = 200,    // max size of buffer being read in
                SdoTimeoutMs = 80,
                CompleteAccess = true,   // read all subindexes
                SlaveAddress = EtherCATDevice.FixedAddress
            };

            // Retry pattern shared by every SDO helper in this class: one more identical attempt,
            // then stop with whatever code that attempt returned.
            MasterRC = eCatGetSDO(SdoParams);
            if (MasterRC != eCatMasterRC.EC_NOERROR)    // error?
            {
                MasterRC = eCatGetSDO(SdoParams);
                if (MasterRC != eCatMasterRC.EC_NOERROR)        // still error?
                {
                    return MasterRC;    // pointless trying to refresh slave state, esi.. not our problem anymore
                }
            }
            return MasterRC;
        }

        /// <summary>
        /// Uploads one subindex of up to 8 bytes into the caller's buffer, with one retry. The
        /// return value is the only sign of whether the buffer was filled.
        /// </summary>
        public eCatMasterRC ReadSingle(EtherCATDeviceInfoClass EtherCATDevice, UInt16 CoeObject, byte SubIndex, ref byte[] DataBuffer)
        {
            eCatMasterRC MasterRC = eCatMasterRC.EC_ERROR;

            tSdoParams SdoParams = new tSdoParams
            {
                ObjIndex = CoeObject,
                ObjSubIndex = SubIndex,
                SdoData = DataBuffer,
                SdoDataLength = 8,
                SdoTimeoutMs = 80,
                CompleteAccess = false,
                SlaveAddress = EtherCATDevice.FixedAddress
            };

            MasterRC = this.eCatGetSDO(SdoParams);
            if (MasterRC != eCatMasterRC.EC_NOERROR)    // error?
            {
                MasterRC = eCatGetSDO(SdoParams);
                if (MasterRC != eCatMasterRC.EC_NOERROR)        // still error?
                {
                    return MasterRC;    // pointless trying to refresh slave state, esi.. not our problem anymore
                }
            }

            return MasterRC;
        }



        public eCatMasterRC WriteCompleteObject(EtherCATDeviceInfoClass EtherCATDevice, UInt16 CoeObject, byte[] DataBuffer)
        {
            return (eCatMasterRC.EC_NOERROR);
        }

        /// <summary>
        /// The transfer length is fixed at 4 bytes regardless of DataBuffer.Length, so the first
        /// four bytes of DataBuffer are what the device receives. A failed download is tried once
        /// more.
        /// </summary>
        public eCatMasterRC WriteSingle(EtherCATDeviceInfoClass EtherCATDevice, UInt16 CoeObject, byte SubIndex, byte[] DataBuffer)
        {
            eCatMasterRC MasterRC = eCatMasterRC.EC_ERROR;

            tSdoParams SdoParams = new tSdoParams
            {
                ObjIndex = CoeObject,
                ObjSubIndex = SubIndex,
                SdoData = DataBuffer,
                SdoDataLength = 4,
                SdoTimeoutMs = 80,
                CompleteAccess = false,
                SlaveAddress = EtherCATDevice.FixedAddress
            };

            MasterRC = eCatSetSDO(SdoParams);
            if (MasterRC != eCatMasterRC.EC_NOERROR)    // error?
            {
                MasterRC = eCatSetSDO(SdoParams);
                if (MasterRC != eCatMasterRC.EC_NOERROR)        // still error?
                {
                    return MasterRC;    // pointless trying to refresh slave state, esi.. not our problem anymore
                }
            }

            return MasterRC;
        }

        /// <summary>
        /// Enumerates the slaves the master reports as connected, in bus order. For each one it
        /// resolves the slave id and fixed address, brings the master to PREOP if needed, reads the
        /// slave info and the identity strings over SDO, and appends an EtherCATDeviceInfoClass to
        /// EtherCATDevicesInfo and a DeviceClass to DeviceRef. SDO failures do not stop the scan;
        /// the affected fields become "---".
        /// </summary>
        public void GetDevices()
        {
            Thread.Sleep(100);
            eCatMasterRC rc;

            // Get current connection(slave) count, then retrieve slave informations
            UInt32 Count = m_oEcMasterDotNet.GetNumConnectedSlaves();

            // Count is read once before the loop, so slaves that join during the scan are not
            // picked up.
            for (int k = 0; k < Count; k++)
            {
                EtherCATDeviceInfoClass DeviceInfo = new EtherCATDeviceInfoClass();

                // Position k becomes an auto-increment address, which counts down from 0: k = 0
                // gives 0, k = 1 gives (ushort)(-1) = 65535, and k = 2 gives 65534.
                DeviceInfo.AutoIncAddress = (ushort)(0 - k);
                DeviceInfo.SlaveId = m_oEcMasterDotNet.GetSlaveIdAtPosition(DeviceInfo.AutoIncAddress);

                // All SDO access later in this loop uses this fixed address, not the position.
                m_oEcMasterDotNet.GetSlaveFixedAddr((ushort)DeviceInfo.SlaveId, out DeviceInfo.FixedAddress);

                // SDO reads go through the mailbox, which EtherCAT opens only from PREOP onward. A
                // master in any state other than PREOP or OP, SAFEOP included, is sent to PREOP
                // before the reads below.
                var state = eCatGetState();
                if (state != eMASTER_STATE.PREOP && state != eMASTER_STATE.OP)
                    rc = eCatSetState(eMASTER_STATE.PREOP);

                DN_EC_T_GET_SLAVE_INFO pSlaveInfo = new DN_EC_T_GET_SLAVE_INFO();
                // Fills pSlaveInfo, from which the device name and the ESI revision are copied
                // next.
                m_oEcMasterDotNet.GetSlaveInfo(true, DeviceInfo.FixedAddress, out pSlaveInfo);
                DeviceInfo.DeviceName = pSlaveInfo.abyDeviceName;
                DeviceInfo.EsiRevision = pSlaveInfo.dwRevisionNumber;
                // Back-reference so each device record can reach this master.
                DeviceInfo.MyEtherCatMaster = this;
                EtherCATDevicesInfo.Add(DeviceInfo);

                DeviceClass NewTalvevanDevice = new DeviceClass();
                NewTalvevanDevice.ConnectionType = "EtherCAT";
                // Each of the three identity reads does its own upload with one retry and an 80
                // timeout, so a slave that never answers costs up to six timed-out attempts.
                NewTalvevanDevice.DeviceInfo.ModelNumber = GetModelNumber(DeviceInfo);
                NewTalvevanDevice.DeviceInfo.SerialNumber = GetSerialNumber(DeviceInfo);
                NewTalvevanDevice.DeviceInfo.FirmwareVersion = GetFirmwareVersion(DeviceInfo);
                NewTalvevanDevice.DeviceInfo.Name = DeviceInfo.DeviceName;
                NewTalvevanDevice.DeviceInfo.Zone = 16;
                NewTalvevanDevice.DeviceInfo.EtherCATAddress = DeviceInfo.FixedAddress.ToString();
                // The first three characters of the model number set the device type, and a failed
                // read's "---" gives "---". Model numbers starting with "ST" or "PM" collapse to
                // "STx" or "PMx", so "ST4" becomes "STx".
                NewTalvevanDevice.Type = NewTalvevanDevice.DeviceInfo.ModelNumber.Substring(0, 3);
                if (NewTalvevanDevice.Type[0] == 'S' && NewTalvevanDevice.Type[1] == 'T')
                    NewTalvevanDevice.Type = "STx";
                if (NewTalvevanDevice.Type[0] == 'P' && NewTalvevanDevice.Type[1] == 'M')
                    NewTalvevanDevice.Type = "PMx";

                NewTalvevanDevice.WatbusDevice = null;
                NewTalvevanDevice.EtherCATDevice = DeviceInfo;
                NewTalvevanDevice.TransManagerRef = TransManagerRef;

                DeviceRef.Add(NewTalvevanDevice);
            }
        }

        /// <summary>
        /// Uploads CoE object 0x1008 subindex 0, the standard manufacturer device name, with a
        /// 15-byte limit into a 20-byte buffer. Only the first 14 bytes are decoded as UTF-8. The
        /// buffer starts zeroed, so a shorter name keeps trailing '\0' characters in the returned
        /// string. Returns "---" when both attempts fail.
        /// </summary>
        public string GetModelNumber(EtherCATDeviceInfoClass EtherCATDevice)
        {
            eCatMasterRC MasterRC = eCatMasterRC.EC_ERROR;
            byte[] ModelNumberBuffer = new byte[20];
            string ConvertString;
            tSdoParams SdoParams = new tSdoParams
            {
                ObjIndex = 0x1008,
                ObjSubIndex = 0,
                SdoData = ModelNumberBuffer,
                SdoDataLength = 15,
                SdoTimeoutMs = 80,
                CompleteAccess = false,
                SlaveAddress = EtherCATDevice.FixedAddress
            };

            MasterRC = eCatGetSDO(SdoParams);
            if (MasterRC != eCatMasterRC.EC_NOERROR)    // error?
            {
                MasterRC = eCatGetSDO(SdoParams);
                if (MasterRC != eCatMasterRC.EC_NOERROR)        // still error?
                {
                    return "---";    // pointless trying to refresh slave state, esi.. not our problem anymore
                }
            }

            ConvertString = System.Text.Encoding.UTF8.GetString(ModelNumberBuffer, 0, 14);
            return ConvertString;
        }


        /// <summary>
        /// Reads subindex 4 of the identity object 0x1018, the serial number, and formats its first
        /// four bytes as an unsigned integer using BitConverter, which follows the machine's byte
        /// order. On a little-endian PC the bytes 39 30 00 00 (hex) give 0x3039 = 12345. Returns
        /// "---" when both attempts fail.
        /// </summary>
        public string GetSerialNumber(EtherCATDeviceInfoClass EtherCATDevice)
        {
            eCatMasterRC MasterRC = eCatMasterRC.EC_ERROR;
            byte[] SerialNumberBuffer = new byte[20];
            string ConvertString;

            tSdoParams SdoParams = new tSdoParams
            {
                ObjIndex = 0x1018,
                ObjSubIndex = 4,
                SdoData = SerialNumberBuffer,
                SdoDataLength = 8,
                SdoTimeoutMs = 80,
                CompleteAccess = false,
                SlaveAddress = EtherCATDevice.FixedAddress
            };

            MasterRC = eCatGetSDO(SdoParams);
            if (MasterRC != eCatMasterRC.EC_NOERROR)    // error?
            {
                MasterRC = eCatGetSDO(SdoParams);
                if (MasterRC != eCatMasterRC.EC_NOERROR)        // still error?
                {
                    return "---";    // pointless trying to refresh slave state, esi.. not our problem anymore
                }
            }

            ConvertString = BitConverter.ToUInt32(SerialNumberBuffer, 0).ToString();
            return ConvertString;
        }

        /// <summary>
        /// Reads object 0x100A, the standard manufacturer software version string, up to 12 bytes,
        /// and returns the text before the first zero byte, or "---" when both attempts fail.
        /// </summary>
        public string GetFirmwareVersion(EtherCATDeviceInfoClass EtherCATDevice)
        {
            eCatMasterRC MasterRC = eCatMasterRC.EC_ERROR;
            byte[] FirmwareVersionBuffer = new byte[20];
            string ConvertString;

            tSdoParams SdoParams = new tSdoParams
            {
                ObjIndex = 0x100A,
                ObjSubIndex = 0,
                SdoData = FirmwareVersionBuffer,
                SdoDataLength = 12,
                SdoTimeoutMs = 80,
                CompleteAccess = false,
                SlaveAddress = EtherCATDevice.FixedAddress
            };

            MasterRC = eCatGetSDO(SdoParams);
            if (MasterRC != eCatMasterRC.EC_NOERROR)    // error?
            {
                MasterRC = eCatGetSDO(SdoParams);
                if (MasterRC != eCatMasterRC.EC_NOERROR)        // still error?
                {
                    return "---";    // pointless trying to refresh slave state, esi.. not our problem anymore
                }
            }

            // Counts the bytes before the first zero: FoundIndex starts at 1, rises once per
            // non-zero byte, and is reduced by one at the end. For "1.2.3" followed by zeros it
            // reaches 6, becomes 5, and exactly "1.2.3" is decoded. With no zero byte anywhere in
            // the 20-byte buffer the length becomes 20.
            int FoundIndex = 1;
            foreach (byte a in FirmwareVersionBuffer)
            {
                if (a == 0)
                    break;
                FoundIndex++;
            }
            FoundIndex--;

            ConvertString = System.Text.Encoding.UTF8.GetString(FirmwareVersionBuffer, 0, FoundIndex);
            return ConvertString;
        }

        /// <summary>
        /// Resolves the fixed station address to the library's slave id and uploads the object. An
        /// id of 0xFFFF is treated as an unknown address and returns EC_SLAVE_NOT_ADDRESSABLE
        /// without any bus access. The bool CompleteAccess becomes 0 or 1 for the library call, and
        /// the result is also written to the MasterRC field.
        /// </summary>
        public eCatMasterRC eCatGetSDO(tSdoParams SdoParams)
        {
            UInt32 OutDataLen = 0;
            UInt32 CompleteAccess = 0;
            eCatMasterRC Status;

            UInt32 SlaveId = m_oEcMasterDotNet.GetSlaveId(SdoParams.SlaveAddress);
            if (SlaveId == 0xFFFF)
            {
                Status = eCatMasterRC.EC_SLAVE_NOT_ADDRESSABLE;
            }
            else
            {
                if (SdoParams.CompleteAccess == true) { CompleteAccess = 1; }
                MasterRC = m_oEcMasterDotNet.CoeSdoUpload(SlaveId, SdoParams.ObjIndex, SdoParams.ObjSubIndex, SdoParams.SdoData, SdoParams.SdoDataLength, out OutDataLen, SdoParams.SdoTimeoutMs, CompleteAccess);
                Status = (eCatMasterRC)MasterRC;
            }
            return Status;
        }

        /// <summary>
        /// Same address lookup, 0xFFFF check and CompleteAccess conversion as eCatGetSDO, but
        /// downloads SdoDataLength bytes from SdoData to the slave.
        /// </summary>
        public eCatMasterRC eCatSetSDO(tSdoParams SdoParams)
        {
            UInt32 CompleteAccess = 0;
            eCatMasterRC Status;

            UInt32 SlaveId = m_oEcMasterDotNet.GetSlaveId(SdoParams.SlaveAddress);
            if (SlaveId == 0xFFFF)
            {
                Status = eCatMasterRC.EC_SLAVE_NOT_ADDRESSABLE;
            }
            else
            {
                if (SdoParams.CompleteAccess == true) { CompleteAccess = 1; }
                MasterRC = m_oEcMasterDotNet.CoeSdoDownload(SlaveId, SdoParams.ObjIndex, SdoParams.ObjSubIndex, SdoParams.SdoData, SdoParams.SdoDataLength, SdoParams.SdoTimeoutMs, CompleteAccess);
                Status = (eCatMasterRC)MasterRC;
            }
            return Status;

        }

        /// <summary>
        /// Writes the four bytes in CommandBuffer to object 0xFBF2 subindex 1 of the device as a
        /// single SDO download, with the usual single retry, and returns the library result.
        /// </summary>
        public eCatMasterRC SaveNvCommand(EtherCATDeviceInfoClass EtherCATDevice)
        {
            eCatMasterRC MasterRC = eCatMasterRC.EC_ERROR;
            byte[] CommandBuffer = new byte[] { 0x65, 0x76, 0x61, 0x73 };

            tSdoParams SdoParams = new tSdoParams
            {
                ObjIndex = 0xFBF2,
                ObjSubIndex = 1,
                SdoData = CommandBuffer,
                SdoDataLength = 4,
                SdoTimeoutMs = 80,
                CompleteAccess = false,
                SlaveAddress = EtherCATDevice.FixedAddress
            };

            MasterRC = eCatSetSDO(SdoParams);
            if (MasterRC != eCatMasterRC.EC_NOERROR)    // error?
            {
                MasterRC = eCatSetSDO(SdoParams);
                if (MasterRC != eCatMasterRC.EC_NOERROR)        // still error?
                {
                    return MasterRC;    // pointless trying to refresh slave state, esi.. not our problem anymore
                }
            }

            return MasterRC;
        }

    }
}
