/*
 * Numbers the columns one after another from 1: Zones slots in Value, then Units, Zones slots in
 * NewValue, then Show.
 */
using System.Collections.Generic;

namespace Talvevan
{
    public class ColumnsClass
    {
        public List<int> Value;
        public int Units;
        public List<int> NewValue;
        public int Show;
        public int Item = 0;

        /// <summary>
        /// With Zones 3, Value is 1,2,3, Units 4, NewValue 5,6,7 and Show 8.
        /// </summary>
        public ColumnsClass(int Zones)
        {
            Item = 0;
            int J = Item + 1;
            Value = new List<int>();
            for (int I = 0; I < Zones; I++)
                Value.Add(J++);

            Units = J++;

            NewValue = new List<int>();
            for (int I = 0; I < Zones; I++)
                NewValue.Add(J++);

            Show = J++;
        }
    }
}
