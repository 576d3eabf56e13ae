/*
 * Decodes a model number into a loop count and an optical input count whenever ModelNumber is
 * assigned. The setter first resets both counts to zero, then takes the first three characters as
 * the family. It folds any ST or PM prefix into one family each, then either reads digits at fixed
 * positions or applies fixed counts. Null, short or unknown strings leave both counts at zero.
 */
namespace Talvevan
{
    public class ModelNumberDecoderClass
    {
        /// <summary>
        /// Keeps the raw string as assigned, even when it cannot be decoded.
        /// </summary>
        string _ModelNumber;
        public int NumberOfLoops;
        public int NumberOfOpticalInputs;
        public string ModelNumber
        {
            get { return _ModelNumber; }
            set
            {
                // Stored before decoding, so the getter returns the value even if a parse below
                // throws.
                _ModelNumber = value;
                // Reset numbers as if error
                try
                {
                    // Exceptions from int.Parse are swallowed by the empty catch, so a count keeps
                    // whatever was assigned before the failure.
                    NumberOfLoops = 0;
                    NumberOfOpticalInputs = 0;
                    // At least ten characters are needed, which keeps indexes 5 to 8 in range for
                    // every case below.
                    if (_ModelNumber != null && _ModelNumber.Length > 9)
                    {
                        // Lib doc section 6.84 A4.0
                        string ModelName = _ModelNumber.Substring(0, 3);
                        // Only the first two characters matter here, so "STQ" and "STR" both
                        // become "STx".
                        if (ModelName[0] == 'S' && ModelName[1] == 'T') ModelName = "STx";
                        if (ModelName[0] == 'P' && ModelName[1] == 'M') ModelName = "PMx";
                        switch (ModelName)
                        {
                            case "RMF":
                                // A single digit at index 5 gives the count; a non-digit makes the
                                // parse throw, leaving both counts at zero.
                                NumberOfLoops = int.Parse(_ModelNumber[5] + ""); //Pos 6
                                NumberOfOpticalInputs = NumberOfLoops; break;
                            case "RMZ":
                                // Two digits at indexes 5 and 6, so "07" gives 7.
                                NumberOfLoops = int.Parse(_ModelNumber[5] + "" + _ModelNumber[6]); //Pos 6-7
                                // An 'A' at index 7 or 8 means no optical inputs. Otherwise those
                                // two characters are parsed, so "12" gives 12. If that parse
                                // fails, the loop count is already set and the optical count stays
                                // 0.
                                if (_ModelNumber[7] + "" == "A" || _ModelNumber[8] + "" == "A")
                                { //PosA, PosB
                                    NumberOfOpticalInputs = 0;
                                }
                                else
                                {
                                    NumberOfOpticalInputs = int.Parse(_ModelNumber[7] + "" + _ModelNumber[8]);
                                }
                                break;
                            case "RMC":
                                NumberOfLoops = int.Parse(_ModelNumber[5] + ""); //Pos 6
                                NumberOfOpticalInputs = 0; break;
                            case "RMH":
                                NumberOfLoops = int.Parse(_ModelNumber[5] + ""); //Pos 6
                                NumberOfOpticalInputs = 16; break;
                            case "RMU":
                                NumberOfLoops = int.Parse(_ModelNumber[5] + ""); //Pos 6
                                NumberOfOpticalInputs = 16; break;
                            case "RMG":
                                // Fixed-count families ignore the digits in the string entirely.
                                NumberOfLoops = 4;
                                NumberOfOpticalInputs = 0; break;
                            case "PED":
                                NumberOfLoops = 1;
                                NumberOfOpticalInputs = 0; break;
                            case "PGL":
                                NumberOfLoops = 2;
                                NumberOfOpticalInputs = 0; break;
                            case "ATS":
                                NumberOfLoops = 1;
                                NumberOfOpticalInputs = 0; break;
                            case "AC4":
                                NumberOfLoops = 4;
                                NumberOfOpticalInputs = 0; break;
                            case "RMT":
                                NumberOfLoops = 6;
                                NumberOfOpticalInputs = 0; break;
                            case "BRK":
                                NumberOfLoops = 6;
                                NumberOfOpticalInputs = 0; break;
                            case "RME":
                                NumberOfLoops = 4;
                                NumberOfOpticalInputs = 0; break;
                            case "RMB":
                                // RMB and RMA give the same zero counts as an unrecognised family.
                                NumberOfLoops = 0;
                                NumberOfOpticalInputs = 0; break;
                            case "RMA":
                                NumberOfLoops = 0;
                                NumberOfOpticalInputs = 0; break;
                            case "STx":
                                NumberOfLoops = 1;
                                NumberOfOpticalInputs = 0; break;
                            case "PMx":
                                NumberOfLoops = 1;
                                NumberOfOpticalInputs = 0; break;
                        }
                    }
                }
                catch
                {

                }
            }
        }
    }
}
