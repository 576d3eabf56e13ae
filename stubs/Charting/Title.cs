// Facade standing in for the System.Windows.Forms.DataVisualization.Charting assembly, which Mono
// cannot draw (it throws as soon as a series or chart area is added). The types keep the names
// and members Dashboard's code uses; the drawing is handed to ZedGraph (see Chart.cs).

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A line of text above the area. The chart's titles are drawn one per line.</summary>
    public class Title : ChartElement
    {
        private string text = "";
        private Color backColor = Color.Empty;

        public Title()
        {
        }

        public Title(string text)
        {
            this.text = text ?? "";
        }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; Owner?.Changed(); }
        }

        /// <summary>Fill behind the text; empty means none.</summary>
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Owner?.Changed(); }
        }
    }

    /// <summary>The chart's titles.</summary>
    public class TitleCollection : ChartElementCollection<Title>
    {
        internal TitleCollection(Chart owner)
            : base(owner)
        {
        }

        /// <summary>Creates a title showing <paramref name="text"/>, adds it and returns it.</summary>
        public Title Add(string text)
        {
            Title title = new Title(text);
            Add(title);
            return title;
        }
    }

    /// <summary>
    /// The list of series names at the right of the area. As with the real chart, a chart shows
    /// a legend only while its Legends holds one.
    /// </summary>
    public class Legend : ChartElement
    {
        private bool enabled = true;

        public Legend()
        {
        }

        public Legend(string name)
        {
            Name = name ?? "";
        }

        public string Name { get; set; } = "";

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Owner?.Changed(); }
        }
    }

    /// <summary>The chart's legends; the first one decides whether a legend is shown.</summary>
    public class LegendCollection : ChartElementCollection<Legend>
    {
        internal LegendCollection(Chart owner)
            : base(owner)
        {
        }

        internal override void NameItem(Legend item)
        {
            if (item.Name == "")
            {
                item.Name = "Legend" + (Count + 1);
            }
        }
    }
}
