/*
 * Reads a comma-separated file into a header line and raw data lines, then splits both on commas
 * so callers can pick fields by header name. Load must run before Parse, and Parse must run before
 * IndexOfToken or ParsedContents are used. The split is a plain comma split with no quote
 * handling.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using System.Net.Sockets;

namespace Talvevan.Services {
    /// <summary>
    /// One data line's fields in file order, addressed by the positions that IndexOfToken returns.
    /// </summary>
    class ParsedLineClass { 
       public List<string> TokenValue;

        public ParsedLineClass(){
            TokenValue = new List<string>();
        }

    }



    class GatewayFileClass {
        public List<string> RawCsvContents;
        public string CsvHeader;
        public List<string> HeaderTokens;
        public List<ParsedLineClass> ParsedContents;


        public GatewayFileClass() {
            RawCsvContents = new List<string>();
            HeaderTokens = new List<string>();
            ParsedContents = new List<ParsedLineClass>();
 
        }

        public void Load(string FileName) {      
            StreamReader Reader;

            Reader = new StreamReader(FileName);
            RawCsvContents.Clear();            
            // The first line becomes the header; an empty file leaves it null, and ParseHeader
            // then throws.
            CsvHeader = Reader.ReadLine();

            while (!Reader.EndOfStream) {
                RawCsvContents.Add(Reader.ReadLine());
            }               
            Reader.Close();
        }


        public void Parse() { 
            ParseHeader();
            ParseContents(); 
        }


        public void ParseHeader() {
            char[] CommaDelims = { ',' };

            HeaderTokens = CsvHeader.Split(CommaDelims).ToList();            
        }


        public int IndexOfToken(string Token) {
            // Exact, case-sensitive match that returns -1 when the name is absent; the header
            // "Register,Bus" gives 1 for "Bus".
            return HeaderTokens.IndexOf(Token);
        }


        public void ParseLineToTokens(string Line) {
            char[] CommaDelims = { ',' };
            ParsedLineClass ParsedLine = new ParsedLineClass(); 

            // Empty fields are kept, so "1,,3" yields three tokens.
            List<string> Tokens = Line.Split(CommaDelims).ToList();

            foreach(string Tok in Tokens) {
                ParsedLine.TokenValue.Add(Tok);
            }
            ParsedContents.Add(ParsedLine);
        }


        public void ParseContents() { 
            // Cleared here because ParseLineToTokens only appends.
            ParsedContents.Clear();

            foreach (string s in RawCsvContents) { 
                ParseLineToTokens(s);            
            }         
        }

    }
}
