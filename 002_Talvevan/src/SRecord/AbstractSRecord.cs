using System;
using System.Linq;
using System.Text;

namespace Talvevan.SRecord
{
    #region Classes

    /// <summary>
    /// Abstract of all SRecords.  This class will be responsible for creating SRecords
    /// and a linked list of SRecords.
    /// </summary>
    public abstract class AbstractSRecord : ISRecord
    {
        #region Constants

        private const char cVALID_START_CODE = 'S';

        #endregion
        #region Enumerations
        enum eRecordType
        {
            eRECORD_TYPE_INVALID         = 0x00,
            eRECORD_TYPE_S0_BLOCK_HEADER = '0',
            eRECORD_TYPE_S1_DATA_SEQUENCE = '1',
            eRECORD_TYPE_S2_DATA_SEQUENCE = '2',
            eRECORD_TYPE_S3_DATA_SEQUENCE = '3',
            eRECORD_TYPE_S5_RECORD_COUNT = '5',
            eRECORD_TYPE_S7_END_OF_BLOCK = '7',
            eRECORD_TYPE_S8_END_OF_BLOCK = '8',
            eRECORD_TYPE_S9_END_OF_BLOCK = '9',
        }
        #endregion
        #region Factory Methods
        /// <summary>
        /// Factory method to construct SRecord type specific object.
        /// </summary>
        /// <param name="Record">Line read from S Record text file.</param>
        /// <returns>SRecord type specific object.</returns>
        /// 
        public static AbstractSRecord ConstructSRecord(string Record, UInt32 StartOfMetaData)
        {
            // The type character is read before any parsing, so a line shorter than two characters
            // throws here instead of landing in ExceptionStatus.
            const int cINDEX_OF_RECORD_TYPE = 1;
            char RecordType = Record[cINDEX_OF_RECORD_TYPE];

            switch (RecordType)
            {
                case (char)eRecordType.eRECORD_TYPE_S0_BLOCK_HEADER:
                    return new SRecordBlockHeader(Record);
                case (char)eRecordType.eRECORD_TYPE_S1_DATA_SEQUENCE:
                case (char)eRecordType.eRECORD_TYPE_S2_DATA_SEQUENCE:
                case (char)eRecordType.eRECORD_TYPE_S3_DATA_SEQUENCE:
                    SRecordDataSequence SRecord = new SRecordDataSequence(Record);
                    // The meta data record replaces the plain one through the copy constructor,
                    // which counts nothing, so RecordCount and DataCount still count this line
                    // once.
                    if (SRecord.Address == StartOfMetaData)
                        SRecord = new SRecordDeviceInformation(SRecord);
                    return SRecord;
                case (char)eRecordType.eRECORD_TYPE_S5_RECORD_COUNT:
                    return new SRecordCount(Record);
                case (char)eRecordType.eRECORD_TYPE_S7_END_OF_BLOCK:
                case (char)eRecordType.eRECORD_TYPE_S8_END_OF_BLOCK:
                case (char)eRecordType.eRECORD_TYPE_S9_END_OF_BLOCK:
                    return new SRecordEndOfBlock(Record);
                default:
                    // An unknown type character throws from the factory; only errors inside Parse
                    // are caught into ExceptionStatus.
                    throw new Exception("Invalid record type: " + RecordType);
            }
        }

        //-----------------------------------------------------------  
        //  Methid to reset the count.  Used by the update to validate
        //  a clean transfer.
        //-----------------------------------------------------------
        public static void ResetCount()
        {
           // Reset record counter
            RecordCount = 0;

           //Reset data count
            DataCount = 0;
        }

        //--------------------------------------------------------
        //  Methods to support clean transfer validation
        //--------------------------------------------------------
        public static UInt32 RecordCount
        {
            get;
            private set;
        }
        /// <summary>
        /// Protected set lets SRecordDataSequence increment it. It counts every S1 to S3 line built
        /// from text, whether or not that line parsed cleanly.
        /// </summary>
        public static UInt32 DataCount
        {
            get;
            protected set;
        }

        #endregion
        #region Constructors

        //----------------------------------------------------
        // Static constructor
        //----------------------------------------------------
        static AbstractSRecord()
        {
            // These counters are static and shared by every record, so ResetCount must run before
            // each new file or identifiers and counts carry on from the last one.
            ResetCount();
        }
        //---------------------------------------------------
        // Constructor
        //---------------------------------------------------
        protected AbstractSRecord(AbstractSRecord SRecord)
        {
            // Copies every field, Identifier included, and shares the same Data array, so the new
            // object stands for the same line rather than a new one.
            Identifier = SRecord.Identifier;
            Record = SRecord.Record;
            StartCode = SRecord.StartCode;
            RecordType = SRecord.RecordType;
            ByteCount = SRecord.ByteCount;
            Address = SRecord.Address;
            Checksum = SRecord.Checksum;
            Data = SRecord.Data;
            ExceptionStatus = SRecord.ExceptionStatus;
            Next = SRecord.Next;
        }

        //---------------------------------------------------
        // Constructor  for main parent
        //---------------------------------------------------
        protected AbstractSRecord(String Record)
        {
            // Pre-increment gives the first line after ResetCount the identifier 1. The number is
            // taken before parsing, so a line that fails still uses one.
            Identifier = ++RecordCount;
            this.Record = Record;

            // These defaults remain for any field Parse does not reach before an error.
            StartCode = '\0';
            RecordType = eRecordType.eRECORD_TYPE_INVALID;
            ByteCount = 0;
            Address = 0;
            Checksum = 0;
            Data = null;

            ExceptionStatus = null;

            Next = null;

            // Parse never throws, so callers must check ExceptionStatus before trusting the parsed
            // fields.
            Parse(Record);
        }
        #endregion
        #region Properties

        /// <summary>
        /// Identifer of this S Record.  The SRecord identifier will correspond to the
        /// one based index into the S Record text file.
        /// </summary>
        public UInt32 Identifier
        {
            get;
            private set;
        }

        /// <summary>
        /// Raw S Record text from S Record text file.
        /// </summary>
        public string Record
        {
            get;
            private set;
        }

        /// <summary>
        /// S Record start code ('S').
        /// Must be 'S'.
        /// </summary>
        public char StartCode
        {
            get;
            private set;
        }

        /// <summary>
        /// S Record AbstractSRecord type.
        /// </summary>
        private eRecordType RecordType
        {
            get;
            set;
        }

        /// <summary>
        /// String representation of S Record type.
        /// </summary>
        public string RecordTypeString
        {
            get
            {
                // Shows the subclass type name, e.g. "Block Header"; a class that does not
                // override ToString shows the raw line.
                return ToString();
            }
        }

        /// <summary>
        /// Byte count following this field.
        /// </summary>
        public byte ByteCount
        {
            get;
            private set;
        }

        /// <summary>
        /// Data section starting address.
        /// </summary>
        public UInt32 Address
        {
            get;
            private set;
        }

        /// <summary>
        /// String representation of Address.
        /// </summary>
        public string AddressString
        {
            get
            {
                // Pads to the record's address width, e.g. address 0x1234 in an S2 record gives
                // "0x001234".
                return "0x" + Address.ToString(string.Format("X{0}", AddressSizeChars));
            }
        }

        /// <summary>
        /// Address size in bytes.
        /// </summary>
        public byte AddressSizeBytes
        {
            get
            {
                // The type character fixes the width at 2, 3 or 4 address bytes. Zero marks an
                // unknown type, which Validate rejects. Parse must set RecordType before reading
                // this.
                switch (RecordType)
                {
                    case eRecordType.eRECORD_TYPE_S0_BLOCK_HEADER:
                    case eRecordType.eRECORD_TYPE_S1_DATA_SEQUENCE:
                    case eRecordType.eRECORD_TYPE_S5_RECORD_COUNT:
                    case eRecordType.eRECORD_TYPE_S9_END_OF_BLOCK:
                        return 2;
                    case eRecordType.eRECORD_TYPE_S2_DATA_SEQUENCE:
                    case eRecordType.eRECORD_TYPE_S8_END_OF_BLOCK:
                        return 3;
                    case eRecordType.eRECORD_TYPE_S3_DATA_SEQUENCE:
                    case eRecordType.eRECORD_TYPE_S7_END_OF_BLOCK:
                        return 4;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Address size in characters.
        /// </summary>
        protected byte AddressSizeChars
        {
            get
            {
                // Two hex characters per byte, so the 3 bytes of an S2 address give 6.
                return (byte)(AddressSizeBytes * 2);
            }
        }

        /// <summary>
        /// S Record data portion bytes.
        /// </summary>
        public byte[] Data
        {
            get;
            private set;
        }

        /// <summary>
        /// String representation of Data bytes.
        /// </summary>
        public virtual string DataString
        {
            get
            {
                string DataString = String.Empty;

                // Data is null if Parse failed before the data field. The result ends with a
                // trailing space, e.g. {0x0A, 0xFF} gives "0A FF ".
                foreach (byte b in Data)
                    DataString += b.ToString("X2") + " ";

                return DataString;
            }
        }

        /// <summary>
        /// S Record 1's complement checksum.
        /// </summary>
        public byte Checksum
        {
            get;
            private set;
        }

        /// <summary>
        /// String representation of Checksum.
        /// </summary>
        public string ChecksumString
        {
            get
            {
                return "0x" + Checksum.ToString("X2");
            }
        }

        /// <summary>
        /// S Record creation exception status.
        /// </summary>
        public Exception ExceptionStatus
        {
            get;
            private set;
        }

        /// <summary>
        /// S Record linked list next item.
        /// </summary>
        public AbstractSRecord Next
        {
            get;
            set;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Parses the S Record and populates properties with their respective values.
        /// </summary>
        /// <param name="Record">S Record text.</param>
        private void Parse(string Record)
        {
            try
            {
                // Layout: 'S', type character, two hex digits of byte count, address, data, then
                // two hex digits of checksum. The byte count covers address, data and checksum.
                int SrecordIndex = 0;

                // Parse Start Code
                StartCode = Record[SrecordIndex++];

                // Parse AbstractSRecord Type
                RecordType = (eRecordType)Record[SrecordIndex++];
                
                // Parse Byte Count
                ByteCount = byte.Parse(Record.Substring(SrecordIndex, 2), System.Globalization.NumberStyles.HexNumber);
                //Based on the number of characters in the record...
                byte Checksum = ByteCount;
                // The local Checksum shadows the property: it holds the running sum, while
                // this.Checksum below takes the value stored in the line. Byte additions wrap
                // modulo 256.
                SrecordIndex += 2;

                //Parse Address
                Address = uint.Parse(Record.Substring(SrecordIndex, AddressSizeChars), System.Globalization.NumberStyles.HexNumber);
                //Based on the number of characters in the address (2, 3, or 4)
                for (int i = 0; i < AddressSizeBytes; ++i, SrecordIndex += 2)
                    Checksum += byte.Parse(Record.Substring(SrecordIndex, 2), System.Globalization.NumberStyles.HexNumber);

                //Parse Data
                Data = new byte[ByteCount - AddressSizeBytes - 1];
                // Data length is the byte count less the address bytes and the checksum byte, e.g.
                // an S1 line with count 0x13 carries 19 - 2 - 1 = 16 bytes. A count too small for
                // its address gives a negative length, and creating the array throws.
                for (int i = 0; i < Data.Length; ++i, SrecordIndex += 2)
                {
                    Data[i] = byte.Parse(Record.Substring(SrecordIndex, 2), System.Globalization.NumberStyles.HexNumber);
                    // The sum covers byte count, address and data bytes. Worked example:
                    // "S1030000FC" sums to 3, and ~3 is 0xFC, matching the stored checksum.
                    Checksum += Data[i];
                }

                //Get the Checksum
                this.Checksum = byte.Parse(Record.Substring(SrecordIndex, 2), System.Globalization.NumberStyles.HexNumber);

                //Calculate the checksum
                Checksum = (byte)~Checksum;

                // Validate Sequence
                Validate(Checksum);
            }
            catch (Exception e)
            {
                //If there is a/n exception, populate the exception status
                ExceptionStatus = e;
            }
        }

        /// <summary>
        /// Validate S Record after parsing.
        /// </summary>
        /// <param name="CalculatedChecksum">Calculated CheckSum.</param>
        /// <exception cref="System.Exception">If S Record is improperly formed.</exception>
        private void Validate(byte CalculatedChecksum)
        {
            // The checks run in this order, and only the first failure is reported.
            if (StartCode != cVALID_START_CODE)
                throw new Exception("Invalid start code: " + StartCode);

            if (AddressSizeBytes == 0)
                throw new Exception("Invalid record type: " + (char)RecordType);

            // Three is the smallest count that holds a 2-byte address plus the checksum byte.
            if (ByteCount < 3)
                throw new Exception("Invalid byte count: " + ByteCount);

            // Both values appear in decimal in the message.
            if (CalculatedChecksum != Checksum)
                throw new Exception("Invalid checksum: " + Checksum + " != " + CalculatedChecksum);
        }
        #endregion

        #region Overloads
        public override string ToString()
        {
            return Record;
        }
        #endregion
    }

    /// <summary>
    /// S Record class for type S0 (Block Header) S type Records.
    /// </summary>
    public class SRecordBlockHeader : AbstractSRecord
    {
        #region Constructors
        public SRecordBlockHeader(string Record)
            : base(Record)
        {
        }
        #endregion
        #region Properties

        /// <summary>
        /// S Record block header reserved for file name.
        /// </summary>
        public string FileName
        {
            get
            {
                // ASCIIEncoding turns each byte above 0x7F into '?'. Data must be non-null, so
                // this needs a record that parsed past the data field.
                return new System.Text.ASCIIEncoding().GetString(Data);
            }
        }
        #endregion

        #region Overloads

        /// <summary>
        /// String representation of block header data.
        /// </summary>
        public override string DataString
        {
            get
            {
                return "File Name: " + FileName;
            }
        }

        /// <summary>
        /// String representation of AbstractSRecord.
        /// </summary>
        public override string ToString()
        {
            return "Block Header";
        }
        #endregion
    }

    /// <summary>
    /// S Record class for type S5 (Record Count) S type Records.
    /// </summary>
    public class SRecordCount : AbstractSRecord
    {
        #region Constructors
        public SRecordCount(string Record)
            : base(Record)
        {
        }
        #endregion
        #region Properties

        /// <summary>
        /// Count of S1, S2, and S3 Data Sequence records in S Record text file.
        /// </summary>
        public UInt16 RecordCount
        {
            get
            {
                // S5 records carry the count in the 2-byte address field, so the cast keeps the
                // whole value.
                return (UInt16)(Address);
            }
        }
        #endregion
        #region Overloads

        public override string DataString
        {
            get
            {
                return RecordCount + " Data Sequence Records";
            }
        }

        /// <summary>
        /// String representation of AbstractSRecord.
        /// </summary>
        public override string ToString()
        {
            return "Record Count";
        }
        #endregion
    }

    /// <summary>
    /// S Record class for types S1, S2, and S3, Data Sequence S type Records.
    /// </summary>
    public class SRecordDataSequence : AbstractSRecord
    {
        #region Constructors
        public SRecordDataSequence(string Record)
            : base(Record)
        {
            // Counted after the base constructor returns. Because Parse catches its own errors,
            // lines with bad checksums are counted too.
            ++DataCount;
        }

        /// <summary>
        /// Used to rewrap a parsed record; it leaves DataCount unchanged.
        /// </summary>
        protected SRecordDataSequence(SRecordDataSequence DataSequence)
            : base(DataSequence)
        {
        }
        #endregion
        #region Overloads

        public override string ToString()
        {
            return "Data Sequence";
        }
        #endregion
    }

    /// <summary>
    /// S Record class for types S1, S2, and S3, Data Sequence S type Records that contain
    /// application image meta data.
    /// </summary>
    public class SRecordDeviceInformation : SRecordDataSequence
    {
        #region Constructors
        /// <summary>
        /// Wraps an already parsed data record. The meta data fields are read from Data at fixed
        /// offsets, and each getter throws if Data is shorter than the offset it reads.
        /// </summary>
        public SRecordDeviceInformation(SRecordDataSequence DataSequence)
            : base(DataSequence)
        {
        }
        #endregion
        #region Properties

        /// <summary>[System.UInt16]
        /// Application Image CheckSum.
        /// </summary>
        public UInt16 ApplicationImageChecksum
        {
            get
            {
                //Copy the data into a byte array
                byte[] Copy = new byte[2];
                // Reads bytes 0-1. BitConverter uses machine byte order, which is little-endian on
                // x86 and x64.
                System.Array.Copy(Data, 0, Copy, 0, Copy.Length);
                //Convert the value to an integer
                UInt16 eAppCheckSum = BitConverter.ToUInt16(Copy, 0);
                //Return the value of the conversion
                return eAppCheckSum;
            }
        }

        /// <summary>
        /// Last address of application image.
        /// </summary>
        public UInt32 EndAddress
        {
            get
            {
                //Copy the data into a byte array
                byte[] Copy = new byte[4];
                // Reads bytes 2-5, in the same byte order as the checksum.
                System.Array.Copy(Data, 2, Copy, 0, Copy.Length);
                //Convert the value to an integer
                UInt32 eEndAdr = BitConverter.ToUInt32(Copy, 0);
                //Return the value of the conversion.
                return eEndAdr;
            }
        }

        /// <summary>
        /// Hardware identifier the application image correlates to.
        /// </summary>
        public Byte HardwareId
        {
            get
            {
                // Single-byte fields follow at offsets 6 to 12.
                return Data[6];
            }
        }

        /// <summary>
        /// Application software release version.
        /// </summary>
        public Byte ReleaseVersion
        {
            get
            {
                return Data[7];
            }
        }

        /// <summary>
        /// Application software prototype version.
        /// </summary>
        public Byte PrototypeVersion
        {
            get
            {
                return Data[8];
            }
        }

        /// <summary>
        /// Application software build version.
        /// </summary>
        public Byte BuildVersion
        {
            get
            {
                return Data[9];
            }
        }

        /// <summary>
        /// Applicatino software identifier.
        /// </summary>
        public Byte SoftwareId
        {
            get
            {
                return Data[10];
            }
        }

        /// <summary>
        /// Application software branch version.
        /// </summary>
        public Byte BranchVersion
        {
            get
            {
                return Data[11];
            }
        }

        /// <summary>
        /// Size of default model number.
        /// </summary>
        public Byte DefaultModelNumberSizeBytes
        {
            get
            {
                return Data[12];
            }
        }

        /// <summary>
        /// Default model number the application image correlates to.
        /// </summary>
        public string DefaultModelNumber
        {
            get
            {
                // Model text starts at offset 13 and takes one byte less than the stated size,
                // e.g. size 8 reads 7 characters from bytes 13-19. A size of 0 gives a negative
                // length and throws.
                return new System.Text.ASCIIEncoding().GetString(Data, 13, DefaultModelNumberSizeBytes-1);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// The base here is SRecordDataSequence, so this returns "Data Sequence".
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
        #endregion
    }

    /// <summary>
    /// S Record class for types S7, S8, and S9 End of Block (Starting Address) S type Records.
    /// </summary>
    public class SRecordEndOfBlock : AbstractSRecord
    {
        #region Constructors
        public SRecordEndOfBlock(string Record)
            : base(Record)
        {
        }
        #endregion
        #region Properties

        /// <summary>
        /// Application image starting address.
        /// </summary>
        public UInt32 StartAddress
        {
            get
            {
                return Address;
            }
        }
        #endregion
        #region Overloads

        public override string DataString
        {
            get
            {
                // Uses the same width padding as AddressString, e.g. an S9 address 0x0100 shows as
                // "0x0100".
                return "Starting Address: 0x" + Address.ToString(string.Format("X{0}", AddressSizeChars));
            }
        }

        /// <summary>
        /// String representation of AbstractSRecord.
        /// </summary>
        public override string ToString()
        {
            return "End of Block";
        }
        #endregion
    }
    #endregion
}
