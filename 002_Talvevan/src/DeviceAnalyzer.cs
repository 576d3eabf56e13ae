/*
 * Turns a device model string into a small count chosen by its first three characters; two
 * families read it from digits at fixed positions instead. Null, empty and unrecognized prefixes
 * give 0, and prefixes match exactly, so "PMx" and "STx" need that literal lowercase x.
 */
namespace Talvevan
{
    public static class DeviceAnalyzer
    {
        public static byte ModelNumberToLoops(string ModelNumber)
        {
            if (ModelNumber == null) return 0;
            if (ModelNumber == "") return 0;

            // Needs at least three characters, and the RMZ and RMF branches need characters at
            // index 5 and 6, or indexing throws.
            string DeviceNumberCode = ModelNumber.Substring(0, 3);         //take the first 3 characters as the family identifier
            string DeviceCode;
            switch (DeviceNumberCode)
            {
                case "RMZ":
                    // Characters 5 and 6 are parsed as a decimal number, e.g. "12" gives 12; "AA"
                    // gives 16 and other non-digits throw FormatException.
                    DeviceCode = ModelNumber[5].ToString() + ModelNumber[6].ToString();    //take the 6/7th characters as the device code for RMZ
                    if (DeviceCode == "AA") return 16;
                    else return byte.Parse(DeviceCode);

                case "RMF":
                    DeviceCode = ModelNumber[5].ToString();         //take the 6th characters as the device code for RMF
                    if (DeviceCode == "AA") return 0;
                    else return byte.Parse(DeviceCode);

                case "RMU":
                case "RMH":
                case "RMS":
                    DeviceCode = ModelNumber[5].ToString();
                    return 16;

                case "RMC":
                case "RME":
                case "RMG":
                    DeviceCode = ModelNumber[5].ToString();
                    return 4;

                case "RMB":
                    DeviceCode = ModelNumber[5].ToString();
                    return 0;

                case "RMA":
                    return 0;

                case "PED":
                    return 1;

                case "PGL":
                    return 2;

                case "BRK":
                case "RMT":
                    return 6;

                case "PMx":
                    return 1;

                case "STx":
                    return 1;

            }
            return 0;
        }

    }
}
