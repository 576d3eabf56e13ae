// Facade standing in for the System.Windows.Forms.DataVisualization.Charting assembly, which Mono
// cannot draw (it throws as soon as a series or chart area is added). The types keep the names
// and members Dashboard's code uses; the drawing is handed to ZedGraph (see Chart.cs).

using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>How a series is drawn.</summary>
    public enum SeriesChartType
    {
        Point,
        Line,
        FastLine,
        Column,
        Area
    }

    /// <summary>The symbol drawn at each point.</summary>
    public enum MarkerStyle
    {
        None,
        Square,
        Circle,
        Diamond,
        Triangle,
        Cross,
        Star4,
        Star5,
        Star6,
        Star10
    }

    /// <summary>Which axis of a pair a series is plotted against.</summary>
    public enum AxisType
    {
        Primary,
        Secondary
    }

    /// <summary>
    /// A named list of points with its look. Nothing is drawn until it is added to a chart's
    /// Series. An empty Color, BorderWidth 1 and no marker are the defaults; a series without a
    /// color takes the next palette color when drawn.
    /// </summary>
    public class Series : ChartElement
    {
        private string name = "";
        private SeriesChartType chartType = SeriesChartType.Column;
        private Color color = Color.Empty;
        private Color borderColor = Color.Empty;
        private int borderWidth = 1;
        private MarkerStyle markerStyle = MarkerStyle.None;
        private Color markerColor = Color.Empty;
        private int markerSize = 5;
        private string legendText = "";
        private string toolTip = "";
        private bool enabled = true;
        private AxisType yAxisType = AxisType.Primary;

        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public Series(string name)
            : this()
        {
            this.name = name ?? "";
        }

        /// <summary>The chart whose Series holds this series, or null.</summary>
        public DataPointCollection Points { get; }

        public string Name
        {
            get { return name; }
            set { name = value ?? ""; Changed(); }
        }

        public SeriesChartType ChartType
        {
            get { return chartType; }
            set { chartType = value; Changed(); }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; Changed(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Changed(); }
        }

        /// <summary>Line width in pixels.</summary>
        public int BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; Changed(); }
        }

        public MarkerStyle MarkerStyle
        {
            get { return markerStyle; }
            set { markerStyle = value; Changed(); }
        }

        public Color MarkerColor
        {
            get { return markerColor; }
            set { markerColor = value; Changed(); }
        }

        public int MarkerSize
        {
            get { return markerSize; }
            set { markerSize = value; Changed(); }
        }

        /// <summary>Text shown in the legend; Name is shown while it is empty.</summary>
        public string LegendText
        {
            get { return legendText; }
            set { legendText = value ?? ""; Changed(); }
        }

        /// <summary>Shown when the mouse rests on a point that has no ToolTip of its own.</summary>
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value ?? ""; Changed(); }
        }

        /// <summary>A disabled series is neither drawn nor listed in the legend.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Changed(); }
        }

        /// <summary>Secondary plots the series against the area's AxisY2.</summary>
        public AxisType YAxisType
        {
            get { return yAxisType; }
            set { yAxisType = value; Changed(); }
        }

        /// <summary>The area the series belongs to, as designer code sets it. Kept only: the
        /// chart draws every series in its first area.</summary>
        public string ChartArea { get; set; } = "";

        /// <summary>The legend listing the series, as designer code sets it. Kept only: the
        /// chart's first legend lists every series.</summary>
        public string Legend { get; set; } = "";

        internal void Changed()
        {
            Owner?.Changed();
        }

        public override string ToString()
        {
            return "Series-" + name;
        }
    }

    /// <summary>
    /// The chart's series, in drawing order. Indexed by position or by Name; a series added
    /// without a name is given the first free "SeriesN".
    /// </summary>
    public class SeriesCollection : ChartElementCollection<Series>
    {
        internal SeriesCollection(Chart owner)
            : base(owner)
        {
        }

        /// <summary>The series named <paramref name="name"/>; throws when there is none.</summary>
        public Series this[string name]
        {
            get
            {
                Series found = FindByName(name);
                if (found == null)
                {
                    throw new ArgumentException("A chart element with the name '" + name + "' could not be found in the 'SeriesCollection'.");
                }
                return found;
            }
        }

        /// <summary>Creates a series named <paramref name="name"/>, adds it and returns it.</summary>
        public Series Add(string name)
        {
            Series series = new Series(name);
            Add(series);
            return series;
        }

        /// <summary>The series named <paramref name="name"/>, or null.</summary>
        public Series FindByName(string name)
        {
            foreach (Series series in this)
            {
                if (series.Name == name)
                {
                    return series;
                }
            }
            return null;
        }

        internal override void NameItem(Series item)
        {
            if (item.Name == "")
            {
                int number = Count + 1;
                while (FindByName("Series" + number) != null)
                {
                    number++;
                }
                item.Name = "Series" + number;
            }
        }
    }
}
