using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace Talvevan
{
    //This class describes a single monitored or controlled item (for instance zone 2 of device at watbid 4).
    public class ZoneEntryClass
    {
        public byte ZoneNumber;
        public string Name;
        public string NameWithInstance;
        public string ZoneName;         //In case of uic, for example, this is "Inner" or "Outer"
        public int ValueColumn;         //Column number in Main Data Grid (0:Name, 1:Zn1, 2:Zn2, 3:Zn3, 4:Zn4, 5:Zn5, 6:Zn6, 7:Units) of this zone.
        public int NewValueColumn;      //For Zone 3-6 Column number of set value for zones controlled by a recipe in the Recipe dialog for field where the new value is entered.
        public Series ChartLine;
        public MemberDataClass MemberData;
        public DataGridViewRow Row; //This is the row in the data grid view that contains the data from this member

        /// <summary>
        /// Each entry owns one series added to the given chart. It starts disabled, so nothing is
        /// drawn until it is enabled.
        /// </summary>
        public ZoneEntryClass(Chart OwningChart)
        {
            ChartLine = new Series();
            ChartLine.ChartType = SeriesChartType.FastLine;
            ChartLine.Enabled = false;
            OwningChart.Series.Add(ChartLine);
        }

    }
    /// <summary>
    /// Fixed column indices of the main data grid. Zone 3 to 6 value columns come after Units, and
    /// their entered-value columns come after Show.
    /// </summary>
    public static class ColDef
    {
        public static int Name = 0;
        public static int InnerZone = 1;
        public static int OuterZone = 2;
        public static int Units = 3;
        public static int Zone3 = 4;
        public static int Zone4 = 5;
        public static int Zone5 = 6;
        public static int Zone6 = 7;
        public static int NewInnerZone = 8;
        public static int NewOuterZone = 9;
        public static int Show = 10;
        public static int NewZone3 = 11;
        public static int NewZone4 = 12;
        public static int NewZone5 = 13;
        public static int NewZone6 = 14;
    }
    //This class describes what should go in the columns of each monitored/control item.
    public class ColumnsClass
    {
        public List<int> Value = null;
        public int Units = 0;
        public List<int> NewValue = null;
        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public List<ZoneEntryClass> Zone;
        public int Show = 0;
        public int Item = 0;
        //Zone count determines how many columns of data are in a single row
        public ColumnsClass(int Zones)
        {
            Item = 0;
            // Column 0 is left for the name, then value columns, Units, new-value columns and
            // Show. With Zones = 2 this gives Value [1,2], Units 3, NewValue [4,5], Show 6. Zones
            // of 0 or less gives empty lists, Units 1, Show 2.
            int Index = 1;
            Value = new List<int>();
            for (int i = 0; i < Zones; i++)
                Value.Add(Index++);
            Units = Index++;

            NewValue = new List<int>();
            for (int j = 0; j < Zones; j++)
                NewValue.Add(Index++);
            Show = Index++;
        }
    }
}
