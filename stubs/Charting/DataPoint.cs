// Facade standing in for the System.Windows.Forms.DataVisualization.Charting assembly, which Mono
// cannot draw (it throws as soon as a series or chart area is added). The types keep the names
// and members Dashboard's code uses; the drawing is handed to ZedGraph (see Chart.cs).

using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// One point of a series: an X value and one Y value. Color, MarkerStyle, MarkerSize and
    /// Label override the series' look for this point only; empty or unset means "as the series".
    /// </summary>
    public class DataPoint
    {
        private double xValue;
        private Color color = Color.Empty;
        private MarkerStyle markerStyle = MarkerStyle.None;
        private int markerSize;
        private string label = "";
        private string toolTip = "";
        private string axisLabel = "";

        public DataPoint()
        {
            YValues = new double[1];
        }

        internal DataPoint(double xValue, double yValue)
        {
            this.xValue = xValue;
            YValues = new double[] { yValue };
        }

        /// <summary>The collection holding this point, or null.</summary>
        internal DataPointCollection Owner { get; set; }

        /// <summary>
        /// The X value. A point added with a text X value keeps 0 here and the text in AxisLabel;
        /// a series whose X values are all 0 is drawn at positions 1, 2, 3... as the real chart does.
        /// </summary>
        public double XValue
        {
            get { return xValue; }
            set { xValue = value; Changed(); }
        }

        /// <summary>The Y values; element 0 is the one drawn. Writing an element does not redraw
        /// by itself: the next change to the chart or Invalidate does.</summary>
        public double[] YValues { get; }

        public Color Color
        {
            get { return color; }
            set { color = value; Changed(); }
        }

        public MarkerStyle MarkerStyle
        {
            get { return markerStyle; }
            set { markerStyle = value; Changed(); }
        }

        /// <summary>Marker size in pixels; 0 means the series' size.</summary>
        public int MarkerSize
        {
            get { return markerSize; }
            set { markerSize = value; Changed(); }
        }

        /// <summary>Text drawn above the point.</summary>
        public string Label
        {
            get { return label; }
            set { label = value ?? ""; Changed(); }
        }

        /// <summary>Shown when the mouse rests on the point.</summary>
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value ?? ""; Changed(); }
        }

        /// <summary>Text shown under the point on the X axis of a series drawn by position.</summary>
        internal string AxisLabel
        {
            get { return axisLabel; }
            set { axisLabel = value ?? ""; Changed(); }
        }

        /// <summary>True when the point's marker looks other than the series says.</summary>
        internal bool HasOwnMarker
        {
            get { return !color.IsEmpty || markerStyle != MarkerStyle.None || markerSize > 0; }
        }

        private void Changed()
        {
            Owner?.Series.Changed();
        }
    }

    /// <summary>The points of one series, in the order they are drawn.</summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        internal DataPointCollection(Series series)
        {
            Series = series;
        }

        internal Series Series { get; }

        /// <summary>
        /// Adds a point and returns its index. X may be a number, a DateTime (stored as an OLE
        /// date) or text (stored as the point's AxisLabel, with X 0); only the first Y is kept.
        /// </summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            DataPoint point = new DataPoint();
            if (xValue is string text)
            {
                point.AxisLabel = text;
            }
            else if (xValue is DateTime when)
            {
                point.XValue = when.ToOADate();
            }
            else if (xValue != null)
            {
                point.XValue = Convert.ToDouble(xValue, CultureInfo.InvariantCulture);
            }
            if (yValue != null && yValue.Length > 0 && yValue[0] != null)
            {
                point.YValues[0] = Convert.ToDouble(yValue[0], CultureInfo.InvariantCulture);
            }
            Add(point);
            return Count - 1;
        }

        /// <summary>Adds a point and returns its index.</summary>
        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }

        /// <summary>
        /// The first point with the largest value named <paramref name="valueName"/> ("X", "Y" or
        /// "Y1") from <paramref name="startIndex"/> on, or null when there is none.
        /// </summary>
        public DataPoint FindMaxByValue(string valueName = "Y", int startIndex = 0)
        {
            return FindExtreme(valueName, startIndex, 1);
        }

        /// <summary>As FindMaxByValue, for the smallest value.</summary>
        public DataPoint FindMinByValue(string valueName = "Y", int startIndex = 0)
        {
            return FindExtreme(valueName, startIndex, -1);
        }

        private DataPoint FindExtreme(string valueName, int startIndex, int sign)
        {
            bool useX = string.Equals(valueName, "X", StringComparison.OrdinalIgnoreCase);
            if (!useX && !string.Equals(valueName, "Y", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(valueName, "Y1", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Value name '" + valueName + "' is not supported.", nameof(valueName));
            }
            DataPoint best = null;
            for (int i = Math.Max(startIndex, 0); i < Count; i++)
            {
                DataPoint point = this[i];
                double value = useX ? point.XValue : point.YValues[0];
                if (best == null || sign * value > sign * (useX ? best.XValue : best.YValues[0]))
                {
                    best = point;
                }
            }
            return best;
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            base.InsertItem(index, item);
            item.Owner = this;
            Series.Changed();
        }

        protected override void SetItem(int index, DataPoint item)
        {
            this[index].Owner = null;
            base.SetItem(index, item);
            item.Owner = this;
            Series.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            Series.Changed();
        }

        protected override void ClearItems()
        {
            foreach (DataPoint point in this)
            {
                point.Owner = null;
            }
            base.ClearItems();
            Series.Changed();
        }
    }
}
