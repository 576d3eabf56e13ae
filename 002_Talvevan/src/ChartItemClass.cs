/*
 * Holds one chart line: the device and parameter it reads, a value to write, its grid row, a
 * logging flag and the chart series it is drawn in.
 */
using Talvevan.EZZone.Watbus;
using CommonTools;
using System.Windows.Forms.DataVisualization.Charting;


namespace Talvevan
{
    public class ChartItemClass
    {
        public string Decription;
        public DeviceClass Device;
        public Node ParamNode;
        public MemberDataClass MemberData;
        public FileDataClass FileData;
        public ComplexValue WriteValue;
        public int RowIndex;
        public bool Log;
        public Series ChartSeries;

        /// <summary>
        /// Only WriteValue and FileData are created here; every other field starts null, zero or
        /// false until the caller sets it.
        /// </summary>
        public ChartItemClass()
        {
            WriteValue = new ComplexValue();
            FileData = new FileDataClass();
        }
    }
}
