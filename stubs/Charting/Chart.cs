// Facade standing in for the System.Windows.Forms.DataVisualization.Charting assembly, which Mono
// cannot draw (it throws as soon as a series or chart area is added). The types keep the names
// and members Dashboard's code uses; the drawing is handed to ZedGraph: the Chart control holds
// a ZedGraphControl filling it, and before each paint the series, first chart area and titles
// are copied onto that control's GraphPane.

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using ZedGraph;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// The chart control. Add series to Series and points to their Points; any change (or
    /// Invalidate) redraws it. Changes may come from any thread: the drawing happens on the
    /// control's own thread at its next paint.
    /// </summary>
    public class Chart : Control, ISupportInitialize
    {
        // The real chart's default palette ("BrightPastel"), given in order to series that have
        // no Color of their own.
        private static readonly Color[] Palette =
        {
            Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10),
            Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105),
            Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221), Color.FromArgb(202, 107, 75),
            Color.FromArgb(0, 92, 219), Color.FromArgb(243, 210, 136), Color.FromArgb(80, 99, 129),
            Color.FromArgb(241, 185, 168), Color.FromArgb(224, 131, 10), Color.FromArgb(120, 147, 190)
        };

        // Lock order: Series first, then layoutLock. Changed takes neither, so code that holds
        // Series (as some callers do while adding points) never waits on a paint.
        private readonly object layoutLock = new object();
        private readonly ChartSurface surface;
        private volatile bool layoutStale = true;
        private int redrawPosted;
        private bool initializing;
        private bool labelsHooked;

        // While the X axis is drawn by point position, the texts to show under each position.
        private string[] positionLabels;

        public Chart()
        {
            Series = new SeriesCollection(this);
            ChartAreas = new ChartAreaCollection(this);
            Legends = new LegendCollection(this);
            Titles = new TitleCollection(this);
            BackColor = Color.White;

            surface = new ChartSurface(this);
            surface.Dock = DockStyle.Fill;
            surface.IsShowContextMenu = false;
            surface.IsEnableZoom = false;
            surface.IsEnableHPan = false;
            surface.IsEnableVPan = false;
            surface.IsEnableWheelZoom = false;
            surface.IsShowPointValues = false;
            surface.PointValueEvent += Surface_PointValueEvent;
            // The surface covers the whole chart at (0, 0), so its wheel events are the chart's,
            // at the same coordinates.
            surface.MouseWheel += (sender, e) => OnMouseWheel(e);
            SetUpPane(surface.GraphPane);
            Controls.Add(surface);
        }

        /// <summary>The series, drawn in this order.</summary>
        public SeriesCollection Series { get; }

        /// <summary>The areas; the first one is drawn, with every series in it.</summary>
        public ChartAreaCollection ChartAreas { get; }

        /// <summary>A legend is shown while this holds an enabled first legend.</summary>
        public LegendCollection Legends { get; }

        public TitleCollection Titles { get; }

        void ISupportInitialize.BeginInit()
        {
            initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            Changed();
        }

        /// <summary>Marks the drawing stale and asks for a repaint.</summary>
        internal void Changed()
        {
            layoutStale = true;
            if (initializing || !IsHandleCreated || IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                if (Interlocked.Exchange(ref redrawPosted, 1) == 1)
                {
                    return;
                }
                try
                {
                    BeginInvoke(new MethodInvoker(RedrawPosted));
                }
                catch (InvalidOperationException)
                {
                    // The handle went away meanwhile; nothing is left to draw on.
                    Interlocked.Exchange(ref redrawPosted, 0);
                }
            }
            else
            {
                surface.Invalidate();
            }
        }

        private void RedrawPosted()
        {
            Interlocked.Exchange(ref redrawPosted, 0);
            surface.Invalidate();
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            layoutStale = true;
            surface.Invalidate();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            Changed();
        }

        /// <summary>
        /// Copies the series, first area and titles onto the pane and lays its axes out, when
        /// something changed since the last time.
        /// </summary>
        internal void UpdateLayout()
        {
            if (!layoutStale)
            {
                return;
            }
            lock (Series)
            {
                lock (layoutLock)
                {
                    try
                    {
                        layoutStale = false;
                        BuildPane(surface.GraphPane);
                    }
                    catch (InvalidOperationException)
                    {
                        // A collection changed while being copied (points added on another
                        // thread); the next paint copies again.
                        layoutStale = true;
                    }
                    catch (ArgumentException)
                    {
                        // As above: a list shrank while being read.
                        layoutStale = true;
                    }
                }
            }
        }

        /// <summary>The value of <paramref name="axis"/> at a pixel position of the control.</summary>
        internal double PixelToValue(Axis axis, double position)
        {
            lock (layoutLock)
            {
                GraphPane pane = surface.GraphPane;
                ZedGraph.Axis target = axis.Name == AxisName.X ? (ZedGraph.Axis)pane.XAxis
                    : axis.Name == AxisName.Y ? (ZedGraph.Axis)pane.YAxis : pane.Y2Axis;
                return target.Scale.ReverseTransform((float)position);
            }
        }

        private void SetUpPane(GraphPane pane)
        {
            pane.IsFontsScaled = false;
            pane.Border.IsVisible = false;
            pane.Chart.Fill = new Fill(Color.White);
            pane.Title.FontSpec.Size = 11;
            pane.Legend.Position = LegendPos.Right;
            pane.Legend.FontSpec.Size = 8;
            pane.Legend.Border.IsVisible = false;
            // ZedGraph draws the first curve on top; curves are inserted at the front so later
            // series cover earlier ones, as with the real chart, and the legend is read backwards
            // to keep series order.
            pane.Legend.IsReverse = true;
            foreach (ZedGraph.Axis axis in new ZedGraph.Axis[] { pane.XAxis, pane.YAxis, pane.Y2Axis })
            {
                axis.Title.FontSpec.Size = 9;
                axis.Scale.FontSpec.Size = 8;
                axis.Scale.MagAuto = false;
                axis.Scale.Mag = 0;
                axis.MajorGrid.IsVisible = axis != pane.Y2Axis;
                axis.MajorGrid.Color = Color.LightGray;
                axis.MajorGrid.DashOff = 0;
                axis.MajorTic.IsOpposite = false;
                axis.MinorTic.IsOpposite = false;
            }
        }

        private void BuildPane(GraphPane pane)
        {
            ChartArea area = ChartAreas.Count > 0 ? ChartAreas[0] : null;
            pane.CurveList.Clear();
            pane.GraphObjList.Clear();
            pane.Fill = new Fill(BackColor);

            // Titles, one per line.
            string titleText = "";
            Color titleBack = Color.Empty;
            foreach (Title title in Titles)
            {
                if (title.Text == "")
                {
                    continue;
                }
                titleText = titleText == "" ? title.Text : titleText + "\n" + title.Text;
                if (titleBack.IsEmpty)
                {
                    titleBack = title.BackColor;
                }
            }
            pane.Title.Text = titleText;
            pane.Title.IsVisible = titleText != "";
            pane.Title.FontSpec.Fill = titleBack.IsEmpty ? new Fill() : new Fill(titleBack);
            pane.Title.FontSpec.Fill.IsVisible = !titleBack.IsEmpty;
            pane.Title.FontSpec.Border.IsVisible = false;

            pane.Legend.IsVisible = Legends.Count > 0 && Legends[0].Enabled;

            // A series is drawn by point position when all its X values are 0 (texts or no X).
            positionLabels = null;
            bool useY2 = false;
            bool showToolTips = false;
            for (int s = 0; s < Series.Count; s++)
            {
                Series series = Series[s];
                if (!series.Enabled)
                {
                    continue;
                }
                bool byPosition = IsDrawnByPosition(series);
                if (byPosition && positionLabels == null)
                {
                    positionLabels = new string[series.Points.Count];
                    for (int i = 0; i < positionLabels.Length; i++)
                    {
                        positionLabels[i] = series.Points[i].AxisLabel;
                    }
                }
                useY2 |= series.YAxisType == AxisType.Secondary;
                showToolTips |= AddCurve(pane, series, s, byPosition);
            }
            surface.IsShowPointValues = showToolTips;
            if ((positionLabels != null) != labelsHooked)
            {
                if (labelsHooked)
                {
                    pane.XAxis.ScaleFormatEvent -= XAxis_ScaleFormatEvent;
                }
                else
                {
                    pane.XAxis.ScaleFormatEvent += XAxis_ScaleFormatEvent;
                }
                labelsHooked = !labelsHooked;
            }

            ApplyAxis(pane.XAxis, area?.AxisX);
            ApplyAxis(pane.YAxis, area?.AxisY);
            ApplyAxis(pane.Y2Axis, area?.AxisY2);
            pane.Y2Axis.IsVisible = useY2;

            // Auto ranges are computed without any zoom, kept for Minimum/Maximum, and the zoomed
            // views applied afterwards.
            pane.AxisChange();
            bool zoomed = false;
            zoomed |= FinishAxis(pane.XAxis, area?.AxisX);
            zoomed |= FinishAxis(pane.YAxis, area?.AxisY);
            zoomed |= FinishAxis(pane.Y2Axis, area?.AxisY2);
            if (zoomed)
            {
                pane.AxisChange();
            }

            if (area != null)
            {
                AddStrips(pane, area.AxisX);
                AddStrips(pane, area.AxisY);
            }
        }

        private static bool IsDrawnByPosition(Series series)
        {
            if (series.Points.Count == 0)
            {
                return false;
            }
            foreach (DataPoint point in series.Points)
            {
                if (point.XValue != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Adds the curve for one series; true when some point has a tooltip.</summary>
        private bool AddCurve(GraphPane pane, Series series, int index, bool byPosition)
        {
            Color color = !series.Color.IsEmpty ? series.Color
                : !series.BorderColor.IsEmpty ? series.BorderColor
                : Palette[index % Palette.Length];
            string label = series.LegendText != "" ? series.LegendText : series.Name;
            bool anyToolTip = false;

            // Points drawn again with a marker of their own (see below) are left out of a point
            // series, so only their own marker shows.
            PointPairList list = new PointPairList();
            for (int i = 0; i < series.Points.Count; i++)
            {
                DataPoint point = series.Points[i];
                double x = byPosition ? i + 1 : point.XValue;
                double y = series.ChartType == SeriesChartType.Point && point.HasOwnMarker
                    ? PointPairBase.Missing : point.YValues[0];
                string tip = point.ToolTip != "" ? point.ToolTip : series.ToolTip;
                anyToolTip |= tip != "";
                list.Add(new PointPair(x, y, tip == "" ? null : tip));
            }

            CurveItem curve;
            if (series.ChartType == SeriesChartType.Column)
            {
                BarItem bar = new BarItem(label, list, color);
                bar.Bar.Fill = new Fill(color);
                curve = bar;
            }
            else
            {
                MarkerStyle marker = series.MarkerStyle;
                if (marker == MarkerStyle.None && series.ChartType == SeriesChartType.Point)
                {
                    marker = MarkerStyle.Circle;
                }
                LineItem line = new LineItem(label, list, color, ToSymbol(marker));
                line.Line.Width = Math.Max(series.BorderWidth, 1);
                line.Line.IsVisible = series.ChartType != SeriesChartType.Point;
                if (series.ChartType == SeriesChartType.Area)
                {
                    line.Line.Fill = new Fill(color);
                }
                StyleSymbol(line.Symbol, marker, series.MarkerSize,
                    series.MarkerColor.IsEmpty ? color : series.MarkerColor, color);
                curve = line;
            }
            curve.IsY2Axis = series.YAxisType == AxisType.Secondary;
            pane.CurveList.Insert(0, curve);

            // Points with a marker of their own are drawn again on top, one curve each, kept out
            // of the legend; labels are written just above their points.
            for (int i = 0; i < series.Points.Count; i++)
            {
                DataPoint point = series.Points[i];
                double x = list[i].X;
                double y = point.YValues[0];
                if (point.HasOwnMarker)
                {
                    MarkerStyle marker = point.MarkerStyle != MarkerStyle.None ? point.MarkerStyle
                        : series.MarkerStyle != MarkerStyle.None ? series.MarkerStyle : MarkerStyle.Circle;
                    Color pointColor = point.Color.IsEmpty ? color : point.Color;
                    PointPairList single = new PointPairList();
                    single.Add(x, y, list[i].Tag as string);
                    LineItem dot = new LineItem("", single, pointColor, ToSymbol(marker));
                    dot.Line.IsVisible = false;
                    dot.Label.IsVisible = false;
                    dot.IsY2Axis = curve.IsY2Axis;
                    StyleSymbol(dot.Symbol, marker, point.MarkerSize > 0 ? point.MarkerSize : series.MarkerSize,
                        pointColor, pointColor);
                    pane.CurveList.Insert(0, dot);
                }
                if (point.Label != "")
                {
                    TextObj text = new TextObj(point.Label, x, y,
                        curve.IsY2Axis ? CoordType.AxisXY2Scale : CoordType.AxisXYScale, AlignH.Center, AlignV.Bottom);
                    text.FontSpec.Size = 8;
                    text.FontSpec.Border.IsVisible = false;
                    text.FontSpec.Fill.IsVisible = false;
                    text.IsClippedToChartRect = true;
                    pane.GraphObjList.Add(text);
                }
            }
            return anyToolTip;
        }

        private static void StyleSymbol(Symbol symbol, MarkerStyle marker, int size, Color fill, Color border)
        {
            symbol.IsVisible = marker != MarkerStyle.None;
            symbol.Size = Math.Max(size, 1);
            symbol.Fill = new Fill(fill);
            symbol.Border.Color = border;
        }

        private static SymbolType ToSymbol(MarkerStyle marker)
        {
            switch (marker)
            {
                case MarkerStyle.Square:
                    return SymbolType.Square;
                case MarkerStyle.Circle:
                    return SymbolType.Circle;
                case MarkerStyle.Diamond:
                    return SymbolType.Diamond;
                case MarkerStyle.Triangle:
                    return SymbolType.Triangle;
                case MarkerStyle.Cross:
                    return SymbolType.XCross;
                case MarkerStyle.Star4:
                case MarkerStyle.Star5:
                case MarkerStyle.Star6:
                case MarkerStyle.Star10:
                    return SymbolType.Star;
                default:
                    return SymbolType.None;
            }
        }

        private static void ApplyAxis(ZedGraph.Axis target, Axis source)
        {
            double minimum = source == null ? double.NaN : source.SetMinimum;
            double maximum = source == null ? double.NaN : source.SetMaximum;
            double interval = source == null ? 0 : source.Interval;
            string title = source == null ? "" : source.Title;

            target.Scale.MinAuto = double.IsNaN(minimum);
            if (!target.Scale.MinAuto)
            {
                target.Scale.Min = minimum;
            }
            target.Scale.MaxAuto = double.IsNaN(maximum);
            if (!target.Scale.MaxAuto)
            {
                target.Scale.Max = maximum;
            }
            target.Scale.MajorStepAuto = !(interval > 0);
            target.Scale.MinorStepAuto = true;
            if (!target.Scale.MajorStepAuto)
            {
                target.Scale.MajorStep = interval;
            }
            target.Title.Text = title;
            target.Title.IsVisible = title != "";
        }

        /// <summary>Records the computed range and applies a zoom; true when zoomed.</summary>
        private static bool FinishAxis(ZedGraph.Axis target, Axis source)
        {
            if (source == null)
            {
                return false;
            }
            source.AutoMinimum = target.Scale.Min;
            source.AutoMaximum = target.Scale.Max;
            if (!source.ScaleView.IsZoomed)
            {
                return false;
            }
            target.Scale.MinAuto = false;
            target.Scale.MaxAuto = false;
            target.Scale.Min = source.ScaleView.ViewStart;
            target.Scale.Max = source.ScaleView.ViewEnd;
            if (!(source.Interval > 0))
            {
                target.Scale.MajorStepAuto = true;
            }
            return true;
        }

        private static void AddStrips(GraphPane pane, Axis axis)
        {
            foreach (StripLine strip in axis.StripLines)
            {
                BoxObj box = axis.Name == AxisName.X
                    ? new BoxObj(strip.IntervalOffset, 0, strip.StripWidth, 1)
                    : new BoxObj(0, strip.IntervalOffset + strip.StripWidth, 1, strip.StripWidth);
                box.Location.CoordinateFrame = axis.Name == AxisName.X
                    ? CoordType.XScaleYChartFraction : CoordType.XChartFractionYScale;
                box.Fill = new Fill(strip.BackColor);
                box.Border.IsVisible = false;
                box.ZOrder = ZOrder.E_BehindCurves;
                box.IsClippedToChartRect = true;
                pane.GraphObjList.Add(box);
            }
        }

        private string XAxis_ScaleFormatEvent(GraphPane pane, ZedGraph.Axis axis, double value, int index)
        {
            string[] labels = positionLabels;
            if (labels != null)
            {
                int position = (int)Math.Round(value);
                if (Math.Abs(value - position) < 1e-9 && position >= 1 && position <= labels.Length
                    && labels[position - 1] != "")
                {
                    return labels[position - 1];
                }
            }
            return value.ToString(axis.Scale.Format);
        }

        private string Surface_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int index)
        {
            return curve.Points[index].Tag as string ?? "";
        }

        /// <summary>The ZedGraph control that does the drawing, laid out afresh before each paint.</summary>
        private sealed class ChartSurface : ZedGraphControl
        {
            private readonly Chart owner;

            public ChartSurface(Chart owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Draws the panes itself: ZedGraphControl.OnPaint also sets its scroll bars, which
            /// the facade does not show, and under Mono a scroll bar that moves waits for an X
            /// event that another UI thread (the splash) may take first, so the window hangs.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                owner.UpdateLayout();
                lock (owner.layoutLock)
                {
                    MasterPane.Draw(e.Graphics);
                }
            }
        }
    }

    /// <summary>A part of one chart (series, area, title, legend) that asks it to redraw when it changes.</summary>
    public abstract class ChartElement
    {
        internal Chart Owner { get; set; }
    }

    /// <summary>
    /// A chart's list of parts: each part added belongs to the chart, and every change to the
    /// list asks the chart to redraw.
    /// </summary>
    public abstract class ChartElementCollection<T> : Collection<T> where T : ChartElement
    {
        private readonly Chart owner;

        internal ChartElementCollection(Chart owner)
        {
            this.owner = owner;
        }

        /// <summary>Gives a part added without a name its default name; titles have none.</summary>
        internal virtual void NameItem(T item)
        {
        }

        protected override void InsertItem(int index, T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            NameItem(item);
            base.InsertItem(index, item);
            item.Owner = owner;
            owner.Changed();
        }

        protected override void SetItem(int index, T item)
        {
            Items[index].Owner = null;
            base.SetItem(index, item);
            item.Owner = owner;
            owner.Changed();
        }

        protected override void RemoveItem(int index)
        {
            Items[index].Owner = null;
            base.RemoveItem(index);
            owner.Changed();
        }

        protected override void ClearItems()
        {
            foreach (T item in Items)
            {
                item.Owner = null;
            }
            base.ClearItems();
            owner.Changed();
        }
    }
}
