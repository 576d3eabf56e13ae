// Facade standing in for the System.Windows.Forms.DataVisualization.Charting assembly, which Mono
// cannot draw (it throws as soon as a series or chart area is added). The types keep the names
// and members Dashboard's code uses; the drawing is handed to ZedGraph (see Chart.cs).

using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// The plotting area and its axes. The chart draws its first area, with every enabled series
    /// in it.
    /// </summary>
    public class ChartArea : ChartElement
    {
        private string name = "";

        public ChartArea()
        {
            AxisX = new Axis(this, AxisName.X);
            AxisY = new Axis(this, AxisName.Y);
            AxisY2 = new Axis(this, AxisName.Y2);
        }

        public ChartArea(string name)
            : this()
        {
            this.name = name ?? "";
        }

        /// <summary>The chart whose ChartAreas holds this area, or null.</summary>
        public string Name
        {
            get { return name; }
            set { name = value ?? ""; }
        }

        public Axis AxisX { get; }

        public Axis AxisY { get; }

        /// <summary>The right-hand Y axis, shown while a series uses AxisType.Secondary.</summary>
        public Axis AxisY2 { get; }
    }

    /// <summary>
    /// The chart's areas. Reading index 0 of an empty collection first adds an area named
    /// "ChartArea1", so code written for a designer-made chart also works on a bare one.
    /// </summary>
    public class ChartAreaCollection : ChartElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart owner)
            : base(owner)
        {
        }

        public new ChartArea this[int index]
        {
            get
            {
                if (index == 0 && Count == 0)
                {
                    Add(new ChartArea("ChartArea1"));
                }
                return base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        internal override void NameItem(ChartArea item)
        {
            if (item.Name == "")
            {
                item.Name = "ChartArea" + (Count + 1);
            }
        }
    }

    internal enum AxisName
    {
        X,
        Y,
        Y2
    }

    /// <summary>
    /// One axis of an area. Minimum and Maximum are NaN (automatic) until set; while automatic,
    /// reading them gives the range the chart last computed from its points. Interval 0 is
    /// automatic too.
    /// </summary>
    public class Axis
    {
        private double minimum = double.NaN;
        private double maximum = double.NaN;
        private double interval;
        private string title = "";

        internal Axis(ChartArea area, AxisName name)
        {
            Area = area;
            Name = name;
            ScaleView = new AxisScaleView(this);
            StripLines = new StripLinesCollection(this);
        }

        internal ChartArea Area { get; }

        internal AxisName Name { get; }

        /// <summary>The range computed by the last layout, used while Minimum/Maximum are automatic.</summary>
        internal double AutoMinimum { get; set; } = double.NaN;

        internal double AutoMaximum { get; set; } = double.NaN;

        internal double SetMinimum
        {
            get { return minimum; }
        }

        internal double SetMaximum
        {
            get { return maximum; }
        }

        public double Minimum
        {
            get
            {
                if (!double.IsNaN(minimum))
                {
                    return minimum;
                }
                Area.Owner?.UpdateLayout();
                return AutoMinimum;
            }
            set
            {
                minimum = value;
                Changed();
            }
        }

        public double Maximum
        {
            get
            {
                if (!double.IsNaN(maximum))
                {
                    return maximum;
                }
                Area.Owner?.UpdateLayout();
                return AutoMaximum;
            }
            set
            {
                maximum = value;
                Changed();
            }
        }

        /// <summary>Distance between labelled ticks; 0 lets the chart choose.</summary>
        public double Interval
        {
            get { return interval; }
            set { interval = value; Changed(); }
        }

        public string Title
        {
            get { return title; }
            set { title = value ?? ""; Changed(); }
        }

        /// <summary>The zoomed part of the axis, if any.</summary>
        public AxisScaleView ScaleView { get; }

        public StripLinesCollection StripLines { get; }

        /// <summary>
        /// The axis value at a pixel position within the chart control (X for AxisX, Y for the Y
        /// axes), as placed by the last drawing. NaN before the chart has been drawn.
        /// </summary>
        public double PixelPositionToValue(double position)
        {
            Chart chart = Area.Owner;
            if (chart == null)
            {
                return double.NaN;
            }
            return chart.PixelToValue(this, position);
        }

        internal void Changed()
        {
            Area.Owner?.Changed();
        }
    }

    /// <summary>
    /// A zoomed view of an axis: while zoomed, the axis shows only the range given to Zoom.
    /// </summary>
    public class AxisScaleView
    {
        private readonly Axis axis;

        internal AxisScaleView(Axis axis)
        {
            this.axis = axis;
        }

        internal bool IsZoomed { get; private set; }

        internal double ViewStart { get; private set; }

        internal double ViewEnd { get; private set; }

        /// <summary>The smallest value in view: the zoomed start, or the axis minimum.</summary>
        public double ViewMinimum
        {
            get { return IsZoomed ? ViewStart : axis.Minimum; }
        }

        /// <summary>The largest value in view: the zoomed end, or the axis maximum.</summary>
        public double ViewMaximum
        {
            get { return IsZoomed ? ViewEnd : axis.Maximum; }
        }

        /// <summary>Shows only <paramref name="viewStart"/> to <paramref name="viewEnd"/>.</summary>
        public void Zoom(double viewStart, double viewEnd)
        {
            if (double.IsNaN(viewStart) || double.IsNaN(viewEnd) || viewEnd <= viewStart)
            {
                throw new ArgumentOutOfRangeException(nameof(viewEnd), "The view end must be greater than the view start.");
            }
            ViewStart = viewStart;
            ViewEnd = viewEnd;
            IsZoomed = true;
            axis.Changed();
        }

        /// <summary>Shows the whole axis again.</summary>
        public void ZoomReset()
        {
            IsZoomed = false;
            axis.Changed();
        }
    }

    /// <summary>
    /// A band across the area behind the series, from IntervalOffset to IntervalOffset +
    /// StripWidth along its axis. Only a single band is drawn (Interval 0); a non-zero Interval
    /// is kept but does not repeat the band.
    /// </summary>
    public class StripLine
    {
        private double interval;
        private double intervalOffset;
        private double stripWidth;
        private Color backColor = Color.Empty;

        internal StripLinesCollection Owner { get; set; }

        public double Interval
        {
            get { return interval; }
            set { interval = value; Changed(); }
        }

        public double IntervalOffset
        {
            get { return intervalOffset; }
            set { intervalOffset = value; Changed(); }
        }

        public double StripWidth
        {
            get { return stripWidth; }
            set { stripWidth = value; Changed(); }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Changed(); }
        }

        private void Changed()
        {
            Owner?.Axis.Changed();
        }
    }

    /// <summary>The strip lines of one axis.</summary>
    public class StripLinesCollection : Collection<StripLine>
    {
        internal StripLinesCollection(Axis axis)
        {
            Axis = axis;
        }

        internal Axis Axis { get; }

        protected override void InsertItem(int index, StripLine item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            base.InsertItem(index, item);
            item.Owner = this;
            Axis.Changed();
        }

        protected override void SetItem(int index, StripLine item)
        {
            this[index].Owner = null;
            base.SetItem(index, item);
            item.Owner = this;
            Axis.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            Axis.Changed();
        }

        protected override void ClearItems()
        {
            foreach (StripLine strip in this)
            {
                strip.Owner = null;
            }
            base.ClearItems();
            Axis.Changed();
        }
    }
}
