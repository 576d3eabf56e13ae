/*
 * Describes one option column set: a type name, a column count, a read-only flag, and header texts
 * and column indexes, both starting as empty lists.
 */
using System;
using System.Collections.Generic;


namespace Talvevan
    {
    internal class OptionColumnClass
        {
        public string ColumnType;
        public Byte NumberOfColumns;
        public Boolean ReadOnly;
        public List<String> HeaderText;
        public List<Int32> ColumnIndex;
        public OptionColumnClass()
            {
            HeaderText = new List<String>();
            ColumnIndex = new List<Int32>();
            ReadOnly = false;
            }
        }
    }
