/*
 * Setting ModelNumber recomputes NumberOfLoops and NumberOfOpticalInputs from the string. Both
 * counts are reset to zero, then the first three characters select a case. Some cases read decimal
 * digits at fixed positions 5 to 8, and the rest assign fixed counts. A null string, a string of
 * nine characters or fewer, or an unmatched prefix leaves both counts at zero.
 */
namespace Talvevan
{
    public class ModelNumberDecoderClass
    {
        private string _ModelNumber;
        public int NumberOfLoops = 0;
        public int NumberOfOpticalInputs = 0;
        public string ModelNumber
        {
            get
            {
                return _ModelNumber;
            }
            set
            {
                _ModelNumber = value;
                try
                {
                    // Resetting first means counts from a previous model number never survive a
                    // string that matches no case.
                    NumberOfLoops = 0;
                    NumberOfOpticalInputs = 0;
                    if (_ModelNumber != null)
                        if (_ModelNumber.Length > 9)
                        {
                            string SubMod = _ModelNumber.Substring(0, 3);
                            // Only the first two characters decide here, so "STQ" and "ST9" both
                            // become "STx".
                            if (SubMod[0] == 'S' && SubMod[1] == 'T') SubMod = "STx";
                            if (SubMod[0] == 'P' && SubMod[1] == 'M') SubMod = "PMx";
                            switch (SubMod)
                            {
                                case "RMF":
                                    {
                                        // The count is the single digit at index 5: for
                                        // "RMF-x3...." it is 3, and the optical input count is set
                                        // equal.
                                        NumberOfLoops = int.Parse(_ModelNumber[5].ToString());
                                        NumberOfOpticalInputs = NumberOfLoops;
                                        break;
                                    }
                                case "RMZ":
                                    {
                                        // Two digits at indexes 5 and 6 are joined before parsing,
                                        // so '1' and '2' give 12 loops.
                                        NumberOfLoops = int.Parse(_ModelNumber[5].ToString() + _ModelNumber[6].ToString());
                                        // An 'A' at index 7 or 8 means no optical inputs;
                                        // otherwise both characters are parsed as a two-digit
                                        // count.
                                        if (_ModelNumber[7].ToString() == "A" || _ModelNumber[8].ToString() == "A")
                                        {
                                            NumberOfOpticalInputs = 0;
                                        }
                                        else
                                        {
                                            // If this parse throws, the empty catch keeps the loop
                                            // count already set and leaves optical inputs at zero.
                                            NumberOfOpticalInputs = int.Parse(_ModelNumber[7].ToString() + _ModelNumber[8].ToString());
                                        }
                                        break;
                                    }
                                case "RMC":
                                    {
                                        NumberOfLoops = int.Parse(_ModelNumber[5].ToString());
                                        NumberOfOpticalInputs = 0;
                                        break;
                                    }
                                case "RMH":
                                case  "RMU":
                                    {
                                        NumberOfLoops = int.Parse(_ModelNumber[5].ToString());
                                        // Only the loop count comes from the string here; optical
                                        // inputs are always 16.
                                        NumberOfOpticalInputs = 16;
                                        break;
                                    }
                                // The prefixes from here down take fixed counts and read nothing
                                // past the first three characters.
                                case "RMG": { NumberOfLoops = 4;  NumberOfOpticalInputs = 0; break; }
                                case "PED": { NumberOfLoops = 1;  NumberOfOpticalInputs = 0; break; }
                                case "PGL": { NumberOfLoops = 2;  NumberOfOpticalInputs = 0; break; }
                                case "ATS": { NumberOfLoops = 1;  NumberOfOpticalInputs = 0; break; }
                                case "AC4": { NumberOfLoops = 4;  NumberOfOpticalInputs = 0; break; }
                                case "BRK":
                                case "RMT": { NumberOfLoops = 6;  NumberOfOpticalInputs = 0; break; }
                                case "RME": { NumberOfLoops = 4;  NumberOfOpticalInputs = 0; break; }
                                case "RMB": { NumberOfLoops = 0;  NumberOfOpticalInputs = 0; break; }
                                case "RMA": { NumberOfLoops = 0;  NumberOfOpticalInputs = 0; break; }
                                case "STx": { NumberOfLoops = 1; NumberOfOpticalInputs = 0; break; }
                                case "PMx": { NumberOfLoops = 1; NumberOfOpticalInputs = 0; break; }
                            }
                        }
                }
                catch { }
            }
        }
    }
}
