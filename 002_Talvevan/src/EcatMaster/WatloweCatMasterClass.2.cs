/*
 * Drives an EtherCAT master through the EcMasterDotNet library. It lists local Ethernet and Wi-Fi
 * adapters that have IPv4 addresses, initialises the master on the chosen adapter over a Pcap link
 * in polling mode, and starts a background thread that keeps running the master's receive, send
 * and timer jobs. Callers set the adapter and the ENI file name, call eCatMasterInit, then call
 * GetDevices to turn each connected slave into an EtherCATDeviceInfoClass and a DeviceClass. All
 * object-dictionary access goes through eCatGetSDO and eCatSetSDO, which resolve a fixed station
 * address to a slave id and issue a CoE SDO upload or download; the read and write helpers around
 * them retry once. The public MasterRC field holds the latest library result and is overwritten by
 * initialisation, state changes and every SDO transfer that reaches the bus.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.IO;
using System.Net.Sockets;
using EcMasterDotNet;
using Talvevan;
using System.Threading;
using System.Text;

namespace EcatMaster
{
    public class WatloweCatMasterClass
    {

        // Declaration of used variables
        private string eCatEniFileName;
        /// <summary>
        /// Copied into the Pcap driver parameters by eCatMasterInit, so eCatSetNetworkAdapter has
        /// to be called before it.
        /// </summary>
        private string eCatNetworkAdapter;
        /// <summary>
        /// Loop condition of the job thread; the constructor sets it true and Dispose clears it, so
        /// the loop ends at its next check.
        /// </summary>
        public bool          Running;
        /// <summary>
        /// Filled by GetDevices with one entry per connected slave; entries are only appended, so
        /// calling GetDevices again adds the same slaves a second time.
        /// </summary>
        public List<EtherCATDeviceInfoClass> EtherCATDevicesInfo;
        /// <summary>
        /// Handed on to every DeviceClass created in GetDevices.
        /// </summary>
        public TransactionManagerClass TransManagerRef;
        /// <summary>
        /// Never created in this class; GetDevices appends to it, so a caller must assign a list
        /// before calling GetDevices.
        /// </summary>
        public List<DeviceClass> DeviceRef;

        /// <summary>
        /// Built once by the constructor through PopulateNetworkDeviceList and returned as the same
        /// list object by eCatGetNetworkDevices.
        /// </summary>
        private List<NetworkInterface> NetworkIdList = new List<NetworkInterface>();
        /// <summary>
        /// The single library master instance that every method here calls, from both the caller's
        /// thread and the job thread.
        /// </summary>
        CEcMasterDotNet m_oEcMasterDotNet = new CEcMasterDotNet();
        /// <summary>
        /// Link-layer and Pcap parameters are held as fields and only filled in by eCatMasterInit.
        /// </summary>
        LINK_DEV_PARAM oLinkDevParam      = new LINK_DEV_PARAM();
        LINK_OPENPARMS_WINPCAP oDrvSpecificParam = new LINK_OPENPARMS_WINPCAP();
        /// <summary>
        /// Starts at EC_ERROR so that, before any library call succeeds, it never reads as
        /// EC_NOERROR.
        /// </summary>
        public ECError MasterRC = (ECError)eCatMasterRC.EC_ERROR;
        DN_EC_T_MASTER_CONFIG oMasterConfig = new DN_EC_T_MASTER_CONFIG();
        /// <summary>
        /// Assembled in eCatMasterInit from the link parameters and oMasterConfig before InitMaster
        /// is called.
        /// </summary>
        DN_EC_T_INITMASTERPARMS initMasterParams = new DN_EC_T_INITMASTERPARMS();
        /// <summary>
        /// Stays null, so InitMaster is given no remote-access parameters.
        /// </summary>
        DN_EC_T_INITRASPARAMS RasParams  = null;
        /// <summary>
        /// The cyclic job thread; it stays null until eCatMasterInit passes InitMaster, which
        /// Dispose checks before aborting it.
        /// </summary>
        Thread m_oJobTask  = null;

        /// <summary>
        /// Parameters for one SDO transfer. It is a struct and is passed by value, but SdoData is
        /// an array reference, so uploaded bytes land in the caller's own buffer.
        /// </summary>
        public struct tSdoParams
        {
            public ushort SlaveAddress;
            public ushort ObjIndex;
            public byte   ObjSubIndex;
            public byte[] SdoData; 
            /// <summary>
            /// Byte count handed to the library; the helpers set it either from the buffer length
            /// or from a fixed value for the object being accessed.
            /// </summary>
            public uint   SdoDataLength;
            public uint   SdoTimeoutMs;
            /// <summary>
            /// When true, eCatGetSDO and eCatSetSDO pass option 1 to the library, requesting
            /// complete access to all subindices from ObjSubIndex on.
            /// </summary>
            public bool   CompleteAccess;
        }

        /// <summary>
        /// Library result codes, matched to ECError purely by numeric value through casts.
        /// EC_NOERROR is 0 and every other member is negative. EC_ERROR_LAST has the same value as
        /// EC_SOCKET_DISCONNECTED, so turning that value back into a name may give either one.
        /// </summary>
        public enum eCatMasterRC
        {
              EC_ERROR = -1743716352
            , EC_NOTSUPPORTED = -1743716351
            , EC_INVALIDINDEX = -1743716350
            , EC_INVALIDOFFSET = -1743716349
            , EC_CANCEL = -1743716348
            , EC_INVALIDSIZE = -1743716347
            , EC_INVALIDDATA = -1743716346
            , EC_NOTREADY = -1743716345
            , EC_BUSY = -1743716344
            , EC_ACYC_FRM_FREEQ_EMPTY = -1743716343
            , EC_NOMEMORY = -1743716342
            , EC_INVALIDPARM = -1743716341
            , EC_NOTFOUND = -1743716340
            , EC_DUPLICATE = -1743716339
            , EC_INVALIDSTATE = -1743716338
            , EC_TIMER_LIST_FULL = -1743716337
            , EC_TIMEOUT = -1743716336
            , EC_OPENFAILED = -1743716335
            , EC_SENDFAILED = -1743716334
            , EC_INSERTMAILBOX = -1743716333
            , EC_INVALIDCMD = -1743716332
            , EC_UNKNOWN_MBX_PROTOCOL = -1743716331
            , EC_ACCESSDENIED = -1743716330
            , EC_IDENTIFICATIONFAILED = -1743716329
            , EC_PRODKEY_INVALID = -1743716326
            , EC_WRONG_FORMAT = -1743716325
            , EC_FEATURE_DISABLED = -1743716324
            , EC_SHADOW_MEMORY = -1743716323
            , EC_BUSCONFIG_MISMATCH = -1743716322
            , EC_CONFIGDATAREAD = -1743716321
            , EC_ENI_NO_SAFEOP_OP_SUPPORT = -1743716320
            , EC_XML_CYCCMDS_MISSING = -1743716319
            , EC_XML_ALSTATUS_READ_MISSING = -1743716318
            , EC_MCSM_FATAL_ERROR = -1743716317
            , EC_SLAVE_ERROR = -1743716316
            , EC_FRAME_LOST = -1743716315
            , EC_CMD_MISSING = -1743716314
            , EC_INVALID_DCL_MODE = -1743716312
            , EC_AI_ADDRESS = -1743716311
            , EC_INVALID_SLAVE_STATE = -1743716310
            , EC_SLAVE_NOT_ADDRESSABLE = -1743716309
            , EC_CYC_CMDS_OVERFLOW = -1743716308
            , EC_LINK_DISCONNECTED = -1743716307
            , EC_MASTERCORE_INACCESSIBLE = -1743716306
            , EC_COE_MBXSND_WKC_ERROR = -1743716305
            , EC_COE_MBXRCV_WKC_ERROR = -1743716304
            , EC_NO_MBX_SUPPORT = -1743716303
            , EC_NO_COE_SUPPORT = -1743716302
            , EC_NO_EOE_SUPPORT = -1743716301
            , EC_NO_FOE_SUPPORT = -1743716300
            , EC_NO_SOE_SUPPORT = -1743716299
            , EC_NO_VOE_SUPPORT = -1743716298
            , EC_EVAL_VIOLATION = -1743716297
            , EC_EVAL_EXPIRED = -1743716296
            , EC_LICENSE_MISSING = -1743716295
            , EC_SDO_ABORTCODE_TOGGLE = -1743716288
            , EC_SDO_ABORTCODE_TIMEOUT = -1743716287
            , EC_SDO_ABORTCODE_CCS_SCS = -1743716286
            , EC_SDO_ABORTCODE_BLK_SIZE = -1743716285
            , EC_SDO_ABORTCODE_SEQNO = -1743716284
            , EC_SDO_ABORTCODE_CRC = -1743716283
            , EC_SDO_ABORTCODE_MEMORY = -1743716282
            , EC_SDO_ABORTCODE_ACCESS = -1743716281
            , EC_SDO_ABORTCODE_WRITEONLY = -1743716280
            , EC_SDO_ABORTCODE_READONLY = -1743716279
            , EC_SDO_ABORTCODE_INDEX = -1743716278
            , EC_SDO_ABORTCODE_PDO_MAP = -1743716277
            , EC_SDO_ABORTCODE_PDO_LEN = -1743716276
            , EC_SDO_ABORTCODE_P_INCOMP = -1743716275
            , EC_SDO_ABORTCODE_I_INCOMP = -1743716274
            , EC_SDO_ABORTCODE_HARDWARE = -1743716273
            , EC_SDO_ABORTCODE_DATA_SIZE = -1743716272
            , EC_SDO_ABORTCODE_DATA_SIZE1 = -1743716271
            , EC_SDO_ABORTCODE_DATA_SIZE2 = -1743716270
            , EC_SDO_ABORTCODE_OFFSET = -1743716269
            , EC_SDO_ABORTCODE_DATA_RANGE = -1743716268
            , EC_SDO_ABORTCODE_DATA_RANGE1 = -1743716267
            , EC_SDO_ABORTCODE_DATA_RANGE2 = -1743716266
            , EC_SDO_ABORTCODE_MINMAX = -1743716265
            , EC_SDO_ABORTCODE_GENERAL = -1743716264
            , EC_SDO_ABORTCODE_TRANSFER = -1743716263
            , EC_SDO_ABORTCODE_TRANSFER1 = -1743716262
            , EC_SDO_ABORTCODE_TRANSFER2 = -1743716261
            , EC_SDO_ABORTCODE_DICTIONARY = -1743716260
            , EC_SDO_ABORTCODE_UNKNOWN = -1743716259
            , EC_FOE_ERRCODE_NOTDEFINED = -1743716256
            , EC_FOE_ERRCODE_NOTFOUND = -1743716255
            , EC_FOE_ERRCODE_ACCESS = -1743716254
            , EC_FOE_ERRCODE_DISKFULL = -1743716253
            , EC_FOE_ERRCODE_ILLEGAL = -1743716252
            , EC_FOE_ERRCODE_PACKENO = -1743716251
            , EC_FOE_ERRCODE_EXISTS = -1743716250
            , EC_FOE_ERRCODE_NOUSER = -1743716249
            , EC_FOE_ERRCODE_BOOTSTRAPONLY = -1743716248
            , EC_FOE_ERRCODE_NOTINBOOTSTRAP = -1743716247
            , EC_FOE_ERRCODE_INVALIDPASSWORD = -1743716246
            , EC_FOE_ERRCODE_PROGERROR = -1743716245
            , EC_CFGFILENOTFOUND = -1743716240
            , EC_EEPROMREADERROR = -1743716239
            , EC_EEPROMWRITEERROR = -1743716238
            , EC_XML_CYCCMDS_SIZEMISMATCH = -1743716237
            , EC_XML_INVALID_INP_OFF = -1743716236
            , EC_XML_INVALID_OUT_OFF = -1743716235
            , EC_PORTCLOSE = -1743716234
            , EC_PORTOPEN = -1743716233
            , EC_SOE_ERRORCODE_INVALID_ACCESS = -1743716232
            , EC_SOE_ERRORCODE_NOT_EXIST = -1743716231
            , EC_SOE_ERRORCODE_INVL_ACC_ELEM1 = -1743716230
            , EC_SOE_ERRORCODE_NAME_NOT_EXIST = -1743716229
            , EC_SOE_ERRORCODE_NAME_UNDERSIZE = -1743716228
            , EC_SOE_ERRORCODE_NAME_OVERSIZE = -1743716227
            , EC_SOE_ERRORCODE_NAME_UNCHANGE = -1743716226
            , EC_SOE_ERRORCODE_NAME_WR_PROT = -1743716225
            , EC_SOE_ERRORCODE_UNDERS_TRANS = -1743716224
            , EC_SOE_ERRORCODE_OVERS_TRANS = -1743716223
            , EC_SOE_ERRORCODE_ATTR_UNCHANGE = -1743716222
            , EC_SOE_ERRORCODE_ATTR_WR_PROT = -1743716221
            , EC_SOE_ERRORCODE_UNIT_NOT_EXIST = -1743716220
            , EC_SOE_ERRORCODE_UNIT_UNDERSIZE = -1743716219
            , EC_SOE_ERRORCODE_UNIT_OVERSIZE = -1743716218
            , EC_SOE_ERRORCODE_UNIT_UNCHANGE = -1743716217
            , EC_SOE_ERRORCODE_UNIT_WR_PROT = -1743716216
            , EC_SOE_ERRORCODE_MIN_NOT_EXIST = -1743716215
            , EC_SOE_ERRORCODE_MIN_UNDERSIZE = -1743716214
            , EC_SOE_ERRORCODE_MIN_OVERSIZE = -1743716213
            , EC_SOE_ERRORCODE_MIN_UNCHANGE = -1743716212
            , EC_SOE_ERRORCODE_MIN_WR_PROT = -1743716211
            , EC_SOE_ERRORCODE_MAX_NOT_EXIST = -1743716210
            , EC_SOE_ERRORCODE_MAX_UNDERSIZE = -1743716209
            , EC_SOE_ERRORCODE_MAX_OVERSIZE = -1743716208
            , EC_SOE_ERRORCODE_MAX_UNCHANGE = -1743716207
            , EC_SOE_ERRORCODE_MAX_WR_PROT = -1743716206
            , EC_SOE_ERRORCODE_DATA_NOT_EXIST = -1743716205
            , EC_SOE_ERRORCODE_DATA_UNDERSIZE = -1743716204
            , EC_SOE_ERRORCODE_DATA_OVERSIZE = -1743716203
            , EC_SOE_ERRORCODE_DATA_UNCHANGE = -1743716202
            , EC_SOE_ERRORCODE_DATA_WR_PROT = -1743716201
            , EC_SOE_ERRORCODE_DATA_MIN_LIMIT = -1743716200
            , EC_SOE_ERRORCODE_DATA_MAX_LIMIT = -1743716199
            , EC_SOE_ERRORCODE_DATA_INCOR = -1743716198
            , EC_SOE_ERRORCODE_PASWD_PROT = -1743716197
            , EC_SOE_ERRORCODE_TEMP_UNCHANGE = -1743716196
            , EC_SOE_ERRORCODE_INVL_INDIRECT = -1743716195
            , EC_SOE_ERRORCODE_TEMP_UNCHANGE1 = -1743716194
            , EC_SOE_ERRORCODE_ALREADY_ACTIVE = -1743716193
            , EC_SOE_ERRORCODE_NOT_INTERRUPT = -1743716096
            , EC_SOE_ERRORCODE_CMD_NOT_AVAIL = -1743716095
            , EC_SOE_ERRORCODE_CMD_NOT_AVAIL1 = -1743716094
            , EC_SOE_ERRORCODE_DRIVE_NO = -1743716093
            , EC_SOE_ERRORCODE_IDN = -1743716092
            , EC_SOE_ERRORCODE_FRAGMENT_LOST = -1743716091
            , EC_SOE_ERRORCODE_BUFFER_FULL = -1743716090
            , EC_SOE_ERRORCODE_NO_DATA = -1743716089
            , EC_SOE_ERRORCODE_NO_DEFAULT_VALUE = -1743716088
            , EC_SOE_ERRORCODE_DEFAULT_LONG = -1743716087
            , EC_SOE_ERRORCODE_DEFAULT_WP = -1743716086
            , EC_SOE_ERRORCODE_INVL_DRIVE_NO = -1743716085
            , EC_SOE_ERRORCODE_GENERAL_ERROR = -1743716084
            , EC_SOE_ERRCODE_NO_ELEM_ADR = -1743716083
            , EC_SLAVE_NOT_PRESENT = -1743716082
            , EC_NO_FOE_SUPPORT_BS = -1743716081
            , EC_EEPROMRELOADERROR = -1743716080
            , EC_SLAVECTRLRESETERROR = -1743716079
            , EC_SYSDRIVERMISSING = -1743716078
            , EC_BUSCONFIG_TOPOCHANGE = -1743716066
            , EC_EOE_MBX_WKC_ERROR = -1743716065
            , EC_FOE_MBX_WKC_ERROR = -1743716064
            , EC_SOE_MBX_WKC_ERROR = -1743716063
            , EC_AOE_MBX_WKC_ERROR = -1743716062
            , EC_VOE_MBX_WKC_ERROR = -1743716061
            , EC_EEPROMASSIGNERROR = -1743716060
            , EC_MBX_ERROR_TYPE = -1743716059
            , EC_REDLINEBREAK = -1743716058
            , EC_XML_INVALID_CMD_WITH_RED = -1743716057
            , EC_XML_PREV_PORT_MISSING = -1743716056
            , EC_XML_DC_CYCCMDS_MISSING = -1743716055
            , EC_DLSTATUS_IRQ_TOPOCHANGED = -1743716048
            , EC_PTS_IS_NOT_RUNNING = -1743716047
            , EC_PTS_IS_RUNNING = -1743716046
            , EC_PTS_THREAD_CREATE_FAILED = -1743716045
            , EC_PTS_SOCK_BIND_FAILED = -1743716044
            , EC_PTS_NOT_ENABLED = -1743716043
            , EC_PTS_LL_MODE_NOT_SUPPORTED = -1743716042
            , EC_VOE_NO_MBX_RECEIVED = -1743716041
            , EC_DC_REF_CLOCK_SYNC_OUT_UNIT_DISABLED = -1743716040
            , EC_DC_REF_CLOCK_NOT_FOUND = -1743716039
            , EC_MBX_CMD_WKC_ERROR = -1743716037
            , EC_NO_AOE_SUPPORT = -1743716036
            , EC_AOE_INV_RESPONSE_SIZE = -1743716035
            , EC_AOE_ERROR = -1743716034
            , EC_AOE_SRVNOTSUPP = -1743716033
            , EC_AOE_INVALIDGRP = -1743716032
            , EC_AOE_INVALIDOFFSET = -1743716031
            , EC_AOE_INVALIDACCESS = -1743716030
            , EC_AOE_INVALIDSIZE = -1743716029
            , EC_AOE_INVALIDDATA = -1743716028
            , EC_AOE_NOTREADY = -1743716027
            , EC_AOE_BUSY = -1743716026
            , EC_AOE_INVALIDCONTEXT = -1743716025
            , EC_AOE_NOMEMORY = -1743716024
            , EC_AOE_INVALIDPARM = -1743716023
            , EC_AOE_NOTFOUND = -1743716022
            , EC_AOE_SYNTAX = -1743716021
            , EC_AOE_INCOMPATIBLE = -1743716020
            , EC_AOE_EXISTS = -1743716019
            , EC_AOE_SYMBOLNOTFOUND = -1743716018
            , EC_AOE_SYMBOLVERSIONINVALID = -1743716017
            , EC_AOE_INVALIDSTATE = -1743716016
            , EC_AOE_TRANSMODENOTSUPP = -1743716015
            , EC_AOE_NOTIFYHNDINVALID = -1743716014
            , EC_AOE_CLIENTUNKNOWN = -1743716013
            , EC_AOE_NOMOREHDLS = -1743716012
            , EC_AOE_INVALIDWATCHSIZE = -1743716011
            , EC_AOE_NOTINIT = -1743716010
            , EC_AOE_TIMEOUT = -1743716009
            , EC_AOE_NOINTERFACE = -1743716008
            , EC_AOE_INVALIDINTERFACE = -1743716007
            , EC_AOE_INVALIDCLSID = -1743716006
            , EC_AOE_INVALIDOBJID = -1743716005
            , EC_AOE_PENDING = -1743716004
            , EC_AOE_ABORTED = -1743716003
            , EC_AOE_WARNING = -1743716002
            , EC_AOE_INVALIDARRAYIDX = -1743716001
            , EC_AOE_SYMBOLNOTACTIVE = -1743716000
            , EC_AOE_ACCESSDENIED = -1743715999
            , EC_AOE_INTERNAL = -1743715998
            , EC_AOE_TARGET_PORT_NOT_FOUND = -1743715997
            , EC_AOE_TARGET_MACHINE_NOT_FOUND = -1743715996
            , EC_AOE_UNKNOWN_CMD_ID = -1743715995
            , EC_AOE_PORT_NOT_CONNECTED = -1743715994
            , EC_AOE_INVALID_AMS_LENGTH = -1743715993
            , EC_AOE_INVALID_AMS_ID = -1743715992
            , EC_AOE_PORT_DISABLED = -1743715991
            , EC_AOE_PORT_CONNECTED = -1743715990
            , EC_AOE_INVALID_AMS_PORT = -1743715989
            , EC_AOE_NO_MEMORY = -1743715988
            , EC_AOE_VENDOR_SPECIFIC = -1743715987
            , EC_XML_AOE_NETID_INVALID = -1743715986
            , EC_MAX_BUS_SLAVES_EXCEEDED = -1743715985
            , EC_MBXERR_SYNTAX = -1743715984
            , EC_MBXERR_UNSUPPORTEDPROTOCOL = -1743715983
            , EC_MBXERR_INVALIDCHANNEL = -1743715982
            , EC_MBXERR_SERVICENOTSUPPORTED = -1743715981
            , EC_MBXERR_INVALIDHEADER = -1743715980
            , EC_MBXERR_SIZETOOSHORT = -1743715979
            , EC_MBXERR_NOMOREMEMORY = -1743715978
            , EC_MBXERR_INVALIDSIZE = -1743715977
            , EC_DC_SLAVES_BEFORE_REF_CLOCK = -1743715976
            , EC_DATA_TYPE_CONVERSION_FAILED = -1743715975
            , EC_FOE_ERRCODE_MAX_FILE_SIZE = -1743715974
            , EC_LINE_CROSSED = -1743715973
            , EC_LINE_CROSSED_SLAVE_INFO = -1743715972
            , EC_SOCKET_DISCONNECTED = -1743715971
            , EC_ERROR_LAST = -1743715971
            , EMRAS_ERROR = -1743715968
            , EMRAS_INVALIDCOOKIE = -1743715967
            , EMRAS_MULSRVDISMULCON = -1743715965
            , EMRAS_LOGONCANCELLED = -1743715964
            , EMRAS_INVALIDVERSION = -1743715962
            , EMRAS_INVALIDACCESSCONFIG = -1743715961
            , EMRAS_ACCESSLESS = -1743715960
            , EMRAS_INVALIDDATARECEIVED = -1743715959
            , EMRAS_SERVERSTOPPED = -1743715951
            , EMRAS_WDEXPIRED = -1743715950
            , EMRAS_RECONEXPIRED = -1743715949
            , EMRAS_CLIENTLOGON = -1743715948
            , EMRAS_RECONNECT = -1743715947
            , EMRAS_SOCKCHANGE = -1743715946
            , EMRAS_CLNTDISC = -1743715945
            , EMRAS_ERROR_LAST = -1743715905
            , EC_NOERROR = 0,
        }

        /// <summary>
        /// Master states, cast straight to the library's DN_EC_T_STATE and back, so the numbers
        /// have to stay equal to the library's: INIT 1, PREOP 2, BOOTSTRAP 3, SAFEOP 4 and OP 8.
        /// </summary>
        public enum eMASTER_STATE
        {
            BCppDummy = -1,
            UNKNOWN = 0,
            INIT = 1,
            PREOP = 2,
            BOOTSTRAP = 3,
            SAFEOP = 4,
            OP = 8
        }

        /// <summary>
        /// Builds the adapter list at construction time, so adapters that appear later are not
        /// listed. It sets Running first so the job loop will run once eCatMasterInit starts it.
        /// </summary>
        public WatloweCatMasterClass()
        {            
            EtherCATDevicesInfo = new List<EtherCATDeviceInfoClass>();
            PopulateNetworkDeviceList();
            Running = true;
        }

        ~WatloweCatMasterClass()
        {
        }

        /// <summary>
        /// Clears Running so the job loop exits at its next check, then aborts the thread if
        /// eCatMasterInit created it.
        /// </summary>
        public void Dispose()
        {
            Running = false;
            if (m_oJobTask != null)
                m_oJobTask.Abort();
        }

       /// <summary>
       /// Brings up the master in this order: link parameters, master configuration, InitMaster,
       /// job thread, ENI configuration, client registration. The first failing step's code is
       /// returned and later steps are skipped. Once InitMaster succeeds the job thread keeps
       /// running even if a later step fails, until Dispose is called.
       /// </summary>
       public eCatMasterRC eCatMasterInit()
        {
            // Setup driver specific params
            oDrvSpecificParam.szAdapterId = eCatNetworkAdapter;
            // Polling mode is set both here in the Pcap parameters and in the common link
            // parameters below.
            oDrvSpecificParam.eLinkMode = ELinkMode.POLLING;

            // Setup common link layer params (w. driver name, src mac addr. and driver specific params)
            oLinkDevParam.dwValidationPattern = CEcMasterDotNet.s_LINK_LAYER_DEV_PARAM_PATTERN;
            oLinkDevParam.dwDevParamVersion = CEcMasterDotNet.s_LINK_LAYER_DEV_PARAM_VERSION;
            // Selects the library's Pcap link-layer driver, which fills the adapter id from
            // eCatNetworkAdapter above.
            oLinkDevParam.szDriverIdent = "Pcap";
            oLinkDevParam.eLinkMode = ELinkMode.POLLING;
            oLinkDevParam.bForceAllocSendFrame = false;
            oLinkDevParam.pDrvSpecificParam = oDrvSpecificParam;

            // Setup master configuration
            initMasterParams.dwValPattern = CEcMasterDotNet.s_ATECAT_VALIDATION_PATTERN;
            // The validation pattern and version constants come from the library, so InitMaster
            // can check that these structures match it.
            initMasterParams.dwVersion = CEcMasterDotNet.s_ATECAT_VERSION;
            initMasterParams.dwVlanConfig = 0;
            initMasterParams.MasterConfig = oMasterConfig;
            initMasterParams.MasterConfig.dwValPattern = CEcMasterDotNet.s_ATECAT_VALIDATION_PATTERN;
            initMasterParams.MasterConfig.nSlaveMultiplier = 1;

            initMasterParams.MasterConfig.dwEcatCmdTimeout = 60;                    // timeout for EtherCAT commands
            // 20000 microseconds gives a 20 ms bus cycle.
            initMasterParams.MasterConfig.dwBusCycleTimeUsec = 20000;               // bus cycle in usecs
            initMasterParams.MasterConfig.dwEcatCmdMaxRetries = 5;                  // repeat EtherCAT commands X times
            initMasterParams.MasterConfig.dwFoeBusyTimeout = 250;                   // timeout for a File over EtherCAT write transfer (250 msec)
            initMasterParams.MasterConfig.dwEoeTimeout = 1000;                      // timeout for EoE
            initMasterParams.MasterConfig.dwMaxQueuedEthFrames = 32;                // internal queue length for ethernet frames in EC-Master
            initMasterParams.MasterConfig.dwMaxSlaveCmdPerFrame = 32;               // EtherCAT commands per frame at maximum
            initMasterParams.MasterConfig.dwMaxSentQueuedFramesPerCyc = 4;          // queued frames sent per cycle at most
            initMasterParams.MasterConfig.dwErrorMsgToLinkLayer = 0;
            initMasterParams.MasterConfig.dwStateChangeDebug = 0;
            // Upper limit on slaves the master accepts on the bus.
            initMasterParams.wMaxBusSlaves = 512;

            // Setup master-core parms (link layer, ethercat master and RAS client params)
            initMasterParams.oLinkParms = oLinkDevParam;
            // Only one link is configured, so redundancy is turned off.
            initMasterParams.bUseRedundancy = false;
        

            // Initialize EC-Master (start as single master)
            MasterRC = m_oEcMasterDotNet.InitMaster(0, initMasterParams, RasParams, false);
            // ECError is cast to eCatMasterRC by numeric value for the comparison and the return.
            if ((eCatMasterRC)MasterRC != eCatMasterRC.EC_NOERROR)
            {
                return (eCatMasterRC)MasterRC;
            }

            // create thread for eCAT job
            m_oJobTask = new Thread(tEcMasterJobTask, 16384);
            // The thread is created with a 16384-byte stack and the highest priority; as a
            // background thread it does not keep the process alive at exit.
            m_oJobTask.Priority = ThreadPriority.Highest;
            m_oJobTask.IsBackground = true;
            // The thread is started before ConfigureMaster and RegisterClient, so frames are
            // already being sent and received while those calls run.
            m_oJobTask.Start();

            // Load and parse ENI file
            if (!File.Exists(eCatEniFileName)) return (eCatMasterRC)1;
            // If the ENI file is missing, the line above returns code 1. That is not a member of
            // eCatMasterRC, so it never equals EC_NOERROR and callers see it as a failure.
            MasterRC = m_oEcMasterDotNet.ConfigureMaster(new FileInfo(eCatEniFileName));
            if ((eCatMasterRC)MasterRC != eCatMasterRC.EC_NOERROR)
            {
                return (eCatMasterRC)MasterRC;
            }

            // Register client
            REGISTERRESULTS RegRes;
            // The registration results are not kept; only the return code is used.
            MasterRC = m_oEcMasterDotNet.RegisterClient(out RegRes);

            // Returns EC_NOERROR only when InitMaster, ConfigureMaster and RegisterClient all
            // succeeded.
            return (eCatMasterRC)MasterRC;
        }

        /// <summary>
        /// Runs on m_oJobTask. Each pass processes received frames, sends cyclic frames, runs the
        /// master timer, sends queued acyclic frames and runs the minimal timer, in that order. Any
        /// exception is caught and dropped so that the loop keeps going until Running is false.
        /// </summary>
        private void tEcMasterJobTask()
        {
            bool bAllJobsSuccess;
            
            while (Running)
            {               
                try
                {
                    // While the library's pass-through server is running and enabled, each pass
                    // waits an extra 20 ms.
                    if (DN_EC_PTS_STATE.ePtsStateRunningEnabled == m_oEcMasterDotNet.PassThroughSrvGetStatus())
                    {
                        Thread.Sleep(20);
                    }

                    // Incoming frames are processed before anything new is sent in the same pass;
                    // bAllJobsSuccess is not checked.
                    m_oEcMasterDotNet.ExecJobProcessAllRxFrames(out bAllJobsSuccess);

                    m_oEcMasterDotNet.ExecJob(ECUserJob.SendAllCycFrames);

                    m_oEcMasterDotNet.ExecJob(ECUserJob.MasterTimer);

                    m_oEcMasterDotNet.ExecJob(ECUserJob.SendAcycFrames);

                    m_oEcMasterDotNet.ExecJob(DN_EC_T_USER_JOB.MasterTimerMinimal);

                    // When the auxiliary clock is off, a 2 ms sleep spaces the passes; with it on,
                    // the loop runs without this pause.
                    if (!m_oEcMasterDotNet.IsAuxClockEnabled())
                    {
                        Thread.Sleep(2);
                    }
                }
                        catch
                        {
                        
                        }
            }
        }

        /// <summary>
        /// Collects Ethernet and Wi-Fi interfaces that have at least one IPv4 unicast address.
        /// </summary>
        private void PopulateNetworkDeviceList()
        {
            NetworkIdList.Clear();
           

            foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Other interface types, such as loopback, are skipped.
                if (n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || n.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    foreach (UnicastIPAddressInformation ip in n.GetIPProperties().UnicastAddresses)
                    {
                        // An interface is added once for each of its IPv4 addresses, so an
                        // interface with two IPv4 addresses appears twice; one with only IPv6
                        // addresses does not appear.
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                           NetworkIdList.Add(n);
                        }
                    }
                }
            }

        }

        public void eCatSetEniFilename(string EniFilename)
        {
            eCatEniFileName = EniFilename;
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by the caller affect this object's
        /// list.
        /// </summary>
        public List<NetworkInterface> eCatGetNetworkDevices()
        {
            return NetworkIdList;
        }

        /// <summary>
        /// Only stores the adapter id; it takes effect at the next eCatMasterInit.
        /// </summary>
        public void eCatSetNetworkAdapter(string NetworkAdapter)
        {
            eCatNetworkAdapter = NetworkAdapter;
        }

        /// <summary>
        /// Requests the state change from the library with a timeout of 15000 and records the
        /// result in MasterRC.
        /// </summary>
        public eCatMasterRC eCatSetState(eMASTER_STATE MasterState)
        {
            // Setting state to MasterState     
            MasterRC = m_oEcMasterDotNet.SetMasterState(15000, (DN_EC_T_STATE)MasterState);
            return (eCatMasterRC)MasterRC;
        }

        /// <summary>
        /// Returns the library's current master state cast to eMASTER_STATE; a value with no
        /// matching member comes back as a bare number.
        /// </summary>
        public eMASTER_STATE eCatGetState()
        {
            uint nSlaves = m_oEcMasterDotNet.GetNumConnectedSlaves();
            return (eMASTER_STATE)m_oEcMasterDotNet.GetMasterState();
        }

        /// <summary>
        /// Complete-access read starting at subindex 0, of up to DataBuffer's length. A failure is
        /// retried once, and the second attempt's code is returned.
        /// </summary>
        public eCatMasterRC ReadCompleteObject(EtherCATDeviceInfoClass EtherCATDevice, ushort CoeObject, ref byte[] DataBuffer)
        {
            // The request always targets the slave's fixed station address, which eCatGetSDO
            // resolves to a slave id.
            eCatMasterRC ErrorCode;
            tSdoParams   SdoParams = new tSdoParams();
            SdoParams.ObjIndex = CoeObject;
            SdoParams.ObjSubIndex = 0;
            SdoParams.SdoData = DataBuffer;
            SdoParams.SdoDataLength = (uint)DataBuffer.Length;
            SdoParams.SdoTimeoutMs = 80;
            SdoParams.CompleteAccess = true;
            SdoParams.SlaveAddress = EtherCATDevice.FixedAddress;

            ErrorCode = eCatGetSDO(SdoParams);
            if (ErrorCode != eCatMasterRC.EC_NOERROR)
            {
                // The same parameters are sent a second time, so the retry reads into the same
                // buffer.
                ErrorCode = eCatGetSDO(SdoParams);
                if (ErrorCode != eCatMasterRC.EC_NOERROR)
                {
                    return ErrorCode;
                }
            }
            return ErrorCode;
        }

        /// <summary>
        /// Reads one subindex into DataBuffer and retries once on failure. The requested length is
        /// fixed at 8 bytes and is not taken from DataBuffer's length.
        /// </summary>
        public eCatMasterRC ReadSingle(EtherCATDeviceInfoClass EtherCATDevice, ushort CoeObject, byte SubIndex, ref byte[] DataBuffer)
        {
            eCatMasterRC ErrorCode;
            tSdoParams   SdoParams = new tSdoParams();
            SdoParams.ObjIndex = CoeObject;
            SdoParams.ObjSubIndex = SubIndex;
            SdoParams.SdoData = DataBuffer;
            SdoParams.SdoDataLength = 8;
            SdoParams.SdoTimeoutMs = 80;
            SdoParams.CompleteAccess = false;
            SdoParams.SlaveAddress = EtherCATDevice.FixedAddress;

            ErrorCode = eCatGetSDO(SdoParams);
            if (ErrorCode != eCatMasterRC.EC_NOERROR)
            {
                ErrorCode = eCatGetSDO(SdoParams);
                if (ErrorCode != eCatMasterRC.EC_NOERROR)
                {
                    return ErrorCode;
                }
            }
            return ErrorCode;
        }

        /// <summary>
        /// Complete-access write starting at subindex 0, laid out as ReadCompleteObject returns it.
        /// All of DataBuffer is sent, so it must hold exactly the object. A failure is retried
        /// once.
        /// </summary>
        public eCatMasterRC WriteCompleteObject(EtherCATDeviceInfoClass EtherCATDevice, ushort CoeObject, byte[] DataBuffer)
        {
            eCatMasterRC ErrorCode;
            tSdoParams   SdoParams = new tSdoParams();
            SdoParams.ObjIndex = CoeObject;
            SdoParams.ObjSubIndex = 0;
            SdoParams.SdoData = DataBuffer;
            SdoParams.SdoDataLength = (uint)DataBuffer.Length;
            SdoParams.SdoTimeoutMs = 80;
            SdoParams.CompleteAccess = true;
            SdoParams.SlaveAddress = EtherCATDevice.FixedAddress;

            ErrorCode = eCatSetSDO(SdoParams);
            if (ErrorCode != eCatMasterRC.EC_NOERROR)
            {
                ErrorCode = eCatSetSDO(SdoParams);
                if (ErrorCode != eCatMasterRC.EC_NOERROR)
                {
                    return ErrorCode;
                }
            }
            return ErrorCode;
        }

        /// <summary>
        /// Writes one subindex from DataBuffer and retries once on failure. The length is fixed at
        /// 4, so only the first four bytes of DataBuffer are sent.
        /// </summary>
        public eCatMasterRC WriteSingle(EtherCATDeviceInfoClass EtherCATDevice, ushort CoeObject, byte SubIndex, byte[] DataBuffer)
        {
            eCatMasterRC ErrorCode;
            tSdoParams   SdoParams = new tSdoParams();
            SdoParams.ObjIndex = CoeObject;
            SdoParams.ObjSubIndex = SubIndex;
            SdoParams.SdoData = DataBuffer;
            SdoParams.SdoDataLength = 4;
            SdoParams.SdoTimeoutMs = 80;
            SdoParams.CompleteAccess = false;
            SdoParams.SlaveAddress = EtherCATDevice.FixedAddress;

            ErrorCode = eCatSetSDO(SdoParams);
            if (ErrorCode != eCatMasterRC.EC_NOERROR)
            {
                ErrorCode = eCatSetSDO(SdoParams);
                if (ErrorCode != eCatMasterRC.EC_NOERROR)
                {
                    return ErrorCode;
                }
            }
            return ErrorCode;
        }

        /// <summary>
        /// Enumerates the connected slaves, reads their identity over SDO and appends one
        /// EtherCATDeviceInfoClass to EtherCATDevicesInfo and one DeviceClass to DeviceRef for
        /// each. Nothing is cleared first, and the return codes of the state change and the
        /// slave-info call are not checked.
        /// </summary>
        public void GetDevices()
        {
            // The 100 ms pause comes before the slave count is read.
            Thread.Sleep(100);
            eCatMasterRC ErrorCode;
            EtherCATDeviceInfoClass EtherCATDevice;
            // If no slaves are connected, the loop does not run and neither list changes.
            uint NumDevices = m_oEcMasterDotNet.GetNumConnectedSlaves();
            for (int x = 0; x < NumDevices; x++)
            {
                EtherCATDevice = new EtherCATDeviceInfoClass();
                // Bus positions are given as auto-increment addresses, which count down from zero:
                // position 0 gives 0, position 1 gives 0 - 1 = 65535 as a ushort, and position 2
                // gives 65534.
                EtherCATDevice.AutoIncAddress = (ushort)(0 - x);
                EtherCATDevice.SlaveId = m_oEcMasterDotNet.GetSlaveIdAtPosition(EtherCATDevice.AutoIncAddress);
                m_oEcMasterDotNet.GetSlaveFixedAddr(EtherCATDevice.SlaveId, out EtherCATDevice.FixedAddress);
                // The state is checked for each slave. If the master is in neither PREOP nor OP,
                // it is moved to PREOP before that slave's mailbox reads below.
                eMASTER_STATE eCatState = eCatGetState();
                if (eCatState != eMASTER_STATE.PREOP && eCatState != eMASTER_STATE.OP)
                    ErrorCode = eCatSetState(eMASTER_STATE.PREOP);

                DN_EC_T_GET_SLAVE_INFO SlaveInfo = new DN_EC_T_GET_SLAVE_INFO();
                // The first argument is true, so the slave is looked up by the fixed address just
                // read; the name and revision come from the returned record.
                m_oEcMasterDotNet.GetSlaveInfo(true, EtherCATDevice.FixedAddress, out SlaveInfo);
                EtherCATDevice.DeviceName = SlaveInfo.abyDeviceName;
                EtherCATDevice.EsiRevision = SlaveInfo.dwRevisionNumber;
                // A back-reference, so later code holding the device can reach this master.
                EtherCATDevice.MyEtherCatMaster = this;
                EtherCATDevicesInfo.Add(EtherCATDevice);

                DeviceClass TempDevice = new DeviceClass();
                TempDevice.ConnectionType = "EtherCAT";
                // Each of these three reads retries once and returns "---" if both attempts fail.
                TempDevice.DeviceInfo.ModelNumber = GetModelNumber(EtherCATDevice);
                TempDevice.DeviceInfo.SerialNumber = GetSerialNumber(EtherCATDevice);
                TempDevice.DeviceInfo.FirmwareVersion = GetFirmwareVersion(EtherCATDevice);
                TempDevice.DeviceInfo.Name = EtherCATDevice.DeviceName;
                TempDevice.DeviceInfo.Zone = 16;
                TempDevice.DeviceInfo.EtherCATAddress = EtherCATDevice.FixedAddress.ToString();
                // The type is the first three characters of the model string. Models starting with
                // ST or PM are grouped as STx and PMx; for example, a model starting "PM6" becomes
                // PMx. A failed read gives "---", which Substring still accepts.
                TempDevice.Type = TempDevice.DeviceInfo.ModelNumber.Substring(0, 3);
                if (TempDevice.Type[0] == 'S' && TempDevice.Type[1] == 'T') TempDevice.Type = "STx";
                if (TempDevice.Type[0] == 'P' && TempDevice.Type[1] == 'M') TempDevice.Type = "PMx";
                TempDevice.WatbusDevice = null;
                TempDevice.EtherCATDevice = EtherCATDevice;
                TempDevice.TransManagerRef = TransManagerRef;
                // Its classes are those of the dictionary that have CoE objects. Discovery then asks
                // the slave for their instances and members, as it asks a Watbus device.
                TempDevice.DiscoverClassList = TempDevice.WatbusDictionary.Classes.FindAll(C => C.CoeIndex != 0).ConvertAll(C => (int)C.ClassId);
                TempDevice.DiscoveryState = "Discovering";
                // Discovery starts only after all identity fields and references above are set on
                // the device.
                TempDevice.ProcessClassList();

                // The device is added to DeviceRef after ProcessClassList is called.
                DeviceRef.Add(TempDevice);
            }        
        }

        /// <summary>
        /// Reads the model string from object 0x1008 subindex 0 into a 20-byte zeroed buffer,
        /// asking for up to 15 bytes. It decodes the first 14 bytes as UTF-8, so any zero padding
        /// within them stays in the string as NUL characters.
        /// </summary>
        public string GetModelNumber(EtherCATDeviceInfoClass EtherCATDevice)
        {
            eCatMasterRC ErrorCode;
            byte[]       ModelNumber = new byte[20];
            string       Model;
            tSdoParams   SdoParams = new tSdoParams();
            SdoParams.ObjIndex = 0x1008;
            SdoParams.ObjSubIndex = 0x00;
            SdoParams.SdoData = ModelNumber;
            SdoParams.SdoDataLength = 15;
            SdoParams.SdoTimeoutMs = 80;
            SdoParams.CompleteAccess = false;
            SdoParams.SlaveAddress = EtherCATDevice.FixedAddress;

            ErrorCode = eCatGetSDO(SdoParams);
            if (ErrorCode != eCatMasterRC.EC_NOERROR)
            {
                ErrorCode = eCatGetSDO(SdoParams);
                if (ErrorCode != eCatMasterRC.EC_NOERROR)
                {
                    // "---" stands in for the model whenever both attempts fail.
                    return "---";
                }
            }
            Model = System.Text.Encoding.UTF8.GetString(ModelNumber, 0, 14);
            return Model;
        }

        /// <summary>
        /// Reads subindex 4 of object 0x1018, asking for up to 8 bytes, and returns the first four
        /// bytes as an unsigned decimal number.
        /// </summary>
        public string GetSerialNumber(EtherCATDeviceInfoClass EtherCATDevice)
        {
            eCatMasterRC ErrorCode;
            byte[] SerialNumber = new byte[20];
            string Serial;
            tSdoParams SdoParams = new tSdoParams();
            SdoParams.ObjIndex = 0x1018;
            SdoParams.ObjSubIndex = 0x04;
            SdoParams.SdoData = SerialNumber;
            SdoParams.SdoDataLength = 8;
            SdoParams.SdoTimeoutMs = 80;
            SdoParams.CompleteAccess = false;
            SdoParams.SlaveAddress = EtherCATDevice.FixedAddress;

            ErrorCode = eCatGetSDO(SdoParams);
            if (ErrorCode != eCatMasterRC.EC_NOERROR)
            {
                ErrorCode = eCatGetSDO(SdoParams);
                if (ErrorCode != eCatMasterRC.EC_NOERROR)
                {
                    return "---";
                }
            }
            // BitConverter uses the host's byte order. On a little-endian host, bytes 0x39 0x30
            // 0x00 0x00 give 12345.
            Serial = System.BitConverter.ToUInt32(SerialNumber,0).ToString();
            return Serial;
        }

        /// <summary>
        /// Reads object 0x100A, asking for up to 12 bytes into a 20-byte zeroed buffer, and returns
        /// the text before the first zero byte.
        /// </summary>
        public string GetFirmwareVersion(EtherCATDeviceInfoClass EtherCATDevice)
        {
            eCatMasterRC ErrorCode;
            byte[] FirmwareVer = new byte[20];
            string Firmware;
            tSdoParams SdoParams = new tSdoParams();
            SdoParams.ObjIndex = 0x100A;
            SdoParams.ObjSubIndex = 0x00;
            SdoParams.SdoData = FirmwareVer;
            SdoParams.SdoDataLength = 12;
            SdoParams.SdoTimeoutMs = 80;
            SdoParams.CompleteAccess = false;
            SdoParams.SlaveAddress = EtherCATDevice.FixedAddress;

            ErrorCode = eCatGetSDO(SdoParams);
            if (ErrorCode != eCatMasterRC.EC_NOERROR)
            {
                ErrorCode = eCatGetSDO(SdoParams);
                if (ErrorCode != eCatMasterRC.EC_NOERROR)
                {
                    return "---";
                }
            }

            // Counts the bytes before the first zero. For "1.2.3" followed by a zero, size goes
            // from 1 to 6 over the five non-zero bytes and the decrement below makes it 5. Because
            // at most 12 of the 20 bytes are requested, the bytes from index 12 onward stay zero,
            // so the count never exceeds 12.
            int                              size = 1;
            foreach (byte b in FirmwareVer)
            {
                if (b == 0x00)
                {
                    break;
                }
                ++size;
            }
            // The decrement removes the starting 1, leaving the count of non-zero bytes before the
            // terminator.
            --size;
            Firmware = System.Text.Encoding.UTF8.GetString(FirmwareVer, 0, size);
            return Firmware;
        }

        /// <summary>
        /// Shared upload path for every read in this class. It resolves the fixed address to a
        /// slave id, maps CompleteAccess to option 1 and returns the library code cast to
        /// eCatMasterRC. The number of bytes actually received is not passed back, so callers see
        /// only the filled buffer.
        /// </summary>
        public eCatMasterRC eCatGetSDO(tSdoParams SdoParams)
        {
            uint    nOutDataLen;
            eCatMasterRC RetVal;
            uint nOpt = 0;

            // 0xffff from GetSlaveId means no slave has that address. The method then returns
            // EC_SLAVE_NOT_ADDRESSABLE without touching the bus, and MasterRC is left unchanged.
            uint nSlaveId = m_oEcMasterDotNet.GetSlaveId(SdoParams.SlaveAddress);
            if (nSlaveId == 0xffff)
            {
                RetVal = eCatMasterRC.EC_SLAVE_NOT_ADDRESSABLE;
            }

            else
            {
                if (SdoParams.CompleteAccess) nOpt = 1; 
                // The library writes into SdoParams.SdoData, which is the caller's array even
                // though SdoParams is a copy.
                MasterRC = m_oEcMasterDotNet.CoeSdoUpload(nSlaveId, SdoParams.ObjIndex, SdoParams.ObjSubIndex, SdoParams.SdoData, SdoParams.SdoDataLength, out  nOutDataLen, SdoParams.SdoTimeoutMs, nOpt);
                RetVal = (eCatMasterRC)MasterRC;
            }
            return RetVal;
        }

        /// <summary>
        /// Shared download path for every write in this class. It works like eCatGetSDO: unknown
        /// addresses are rejected before any bus access, CompleteAccess maps to option 1, and
        /// SdoDataLength bytes of SdoData are sent.
        /// </summary>
        public eCatMasterRC eCatSetSDO(tSdoParams SdoParams)
        {
            eCatMasterRC RetVal;
            uint nOpt = 0;

            uint nSlaveId = m_oEcMasterDotNet.GetSlaveId(SdoParams.SlaveAddress);
            if (nSlaveId == 0xffff)
            {
                RetVal = eCatMasterRC.EC_SLAVE_NOT_ADDRESSABLE;
            }

            else
            {
                if (SdoParams.CompleteAccess) nOpt = 1; 
                // On this path the result is also stored in MasterRC, overwriting any earlier
                // value.
                MasterRC = m_oEcMasterDotNet.CoeSdoDownload(nSlaveId, SdoParams.ObjIndex, SdoParams.ObjSubIndex, SdoParams.SdoData, SdoParams.SdoDataLength, SdoParams.SdoTimeoutMs, nOpt);
                RetVal = (eCatMasterRC)MasterRC;
            }
            return RetVal;
        }

        /// <summary>
        /// Writes a fixed four-byte value to subindex 1 of object 0xFBF2 and retries once on
        /// failure.
        /// </summary>
        public eCatMasterRC SaveNvCommand(EtherCATDeviceInfoClass EtherCATDevice)
        {
            eCatMasterRC ErrorCode;
            byte[]       SaveNvData = { 0x65, 0x76, 0x61, 0x73 };
            tSdoParams   SdoParams = new tSdoParams();
            SdoParams.ObjIndex = 0xFBF2;
            SdoParams.ObjSubIndex = 0x01;
            SdoParams.SdoData = SaveNvData;
            SdoParams.SdoDataLength = 4;
            SdoParams.SdoTimeoutMs = 80;
            SdoParams.CompleteAccess = false;
            SdoParams.SlaveAddress = EtherCATDevice.FixedAddress;

            ErrorCode = eCatSetSDO(SdoParams);
            if (ErrorCode != eCatMasterRC.EC_NOERROR)
            {
                ErrorCode = eCatSetSDO(SdoParams);
                if (ErrorCode != eCatMasterRC.EC_NOERROR)
                {
                    return ErrorCode;
                }
            }
            return ErrorCode;
        }
    }
}
