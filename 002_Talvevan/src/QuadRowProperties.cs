/*
 * Holds fixed column indexes 0 to 6 for a quad grid, plus per-row settings: data type, access,
 * class and member ids, chart series and values.
 */
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan
{
    public class QuadColumnsClass
    {
        public int Item=0;
        public int Units=1;
        public int Inner13=2;
        public int Outer13 = 3;
        public int Inner24 = 4;
        public int Outer24 = 5;
        public int Show = 6;

    }
    public class RowPropertiesClass
    {
        public string DataType;//float
        public int Access;
        public byte ClassId;
        public byte MemberId;
        /// <summary>
        /// The 4 sets only the initial capacity; both lists start empty.
        /// </summary>
        public List<Series> Series = new List<Series>(4);
        public List<float> Values = new List<float>(4);
        public RowPropertiesClass()
        {
            for (int i = 0; i < 4;i++ )
            {
            }
        }   //End of constructor
    }
}
