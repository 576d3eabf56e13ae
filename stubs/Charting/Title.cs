// Facade standing in for the System.Windows.Forms.DataVisualization.Charting assembly, which Mono
// cannot draw (it throws as soon as a series or chart area is added). The types keep the names
// and members Dashboard's code uses; the drawing is handed to ZedGraph (see Chart.cs).

using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A line of text above the area. The chart's titles are drawn one per line.</summary>
    public class Title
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

        internal Chart Owner { get; set; }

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
    public class TitleCollection : Collection<Title>
    {
        private readonly Chart owner;

        internal TitleCollection(Chart owner)
        {
            this.owner = owner;
        }

        /// <summary>Creates a title showing <paramref name="text"/>, adds it and returns it.</summary>
        public Title Add(string text)
        {
            Title title = new Title(text);
            Add(title);
            return title;
        }

        protected override void InsertItem(int index, Title item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            base.InsertItem(index, item);
            item.Owner = owner;
            owner.Changed();
        }

        protected override void SetItem(int index, Title item)
        {
            this[index].Owner = null;
            base.SetItem(index, item);
            item.Owner = owner;
            owner.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            owner.Changed();
        }

        protected override void ClearItems()
        {
            foreach (Title title in this)
            {
                title.Owner = null;
            }
            base.ClearItems();
            owner.Changed();
        }
    }

    /// <summary>
    /// The list of series names at the right of the area. As with the real chart, a chart shows
    /// a legend only while its Legends holds one.
    /// </summary>
    public class Legend
    {
        private bool enabled = true;

        public Legend()
        {
        }

        public Legend(string name)
        {
            Name = name ?? "";
        }

        internal Chart Owner { get; set; }

        public string Name { get; set; } = "";

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Owner?.Changed(); }
        }
    }

    /// <summary>The chart's legends; the first one decides whether a legend is shown.</summary>
    public class LegendCollection : Collection<Legend>
    {
        private readonly Chart owner;

        internal LegendCollection(Chart owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Legend item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            if (item.Name == "")
            {
                item.Name = "Legend" + (Count + 1);
            }
            base.InsertItem(index, item);
            item.Owner = owner;
            owner.Changed();
        }

        protected override void SetItem(int index, Legend item)
        {
            this[index].Owner = null;
            base.SetItem(index, item);
            item.Owner = owner;
            owner.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            owner.Changed();
        }

        protected override void ClearItems()
        {
            foreach (Legend legend in this)
            {
                legend.Owner = null;
            }
            base.ClearItems();
            owner.Changed();
        }
    }
}
