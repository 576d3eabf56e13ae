/*
 * Reads a comma-separated file into memory and splits it into tokens. Load keeps the first line as
 * CsvHeader and every later line as raw text. Parse then turns the header into HeaderTokens and
 * each raw line into one ParsedLineClass, so a column position from IndexOfToken indexes into each
 * TokenValue list. Splitting happens at every comma, and quotes get no special treatment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Talvevan.Services
{
    class ParsedLineClass
    {
        public List<String> TokenValue;
        public ParsedLineClass()
        {
            TokenValue = new List<string>();
        }
    }
    class GatewayFileClass
    {

        public List<String> RawCsvContents;
        public String CsvHeader;
        public List<String> HeaderTokens;
        public List<ParsedLineClass> ParsedContents;

        public GatewayFileClass()
        {
            RawCsvContents = new List<String>();
            HeaderTokens = new List<string>();
            ParsedContents = new List<ParsedLineClass>();
        }

        /// <summary>
        /// An empty file leaves CsvHeader null, and Parse then throws in ParseHeader.
        /// ParsedContents is not cleared here; ParseContents does that.
        /// </summary>
        public void Load(String FileName)
        {
            StreamReader Reader = new StreamReader(FileName);
            RawCsvContents.Clear();
            CsvHeader = Reader.ReadLine();
            while (!Reader.EndOfStream)
            {
                RawCsvContents.Add(Reader.ReadLine());
            }
            Reader.Close();
        }

        /// <summary>
        /// Load must run first, because ParseHeader reads CsvHeader.
        /// </summary>
        public void Parse()
        {
            ParseHeader();
            ParseContents();
        }

        public void ParseHeader()
        {
            char[] delimeters = { ',' };
            HeaderTokens = CsvHeader.Split(delimeters).ToList();
        }

        /// <summary>
        /// Returns -1 when the header has no such column; matching is exact and case-sensitive.
        /// </summary>
        public int IndexOfToken(String Token)
        {
            return HeaderTokens.IndexOf(Token);
        }

        /// <summary>
        /// Appends rather than replaces, so calling it outside ParseContents adds rows after any
        /// existing ones.
        /// </summary>
        public void ParseLineToTokens(String Line)
        {
            char[] delimeters = { ',' };
            ParsedLineClass ParsedLine = new ParsedLineClass();
            foreach (String i in Line.Split(delimeters).ToList())
            {
                ParsedLine.TokenValue.Add(i);
            }
            ParsedContents.Add(ParsedLine);

        }

        public void ParseContents()
        {
            ParsedContents.Clear();
            foreach (String i in RawCsvContents)
            {
                ParseLineToTokens(i);
            }
        }
    }
}
