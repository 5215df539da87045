// Stand-in for the commercial chart control used by the cam editor (ECamWinform) and the rotary-cut viewer
// (RotaryCutCamForm): only the members they touch, written from those callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Steema.TeeChart
{
    /// <summary>
    /// A chart that draws its series on a left and a bottom axis whose ranges follow the data. A click on a point
    /// raises that series' ClickPointer; pressing an active DragPoint tool's point and moving the mouse moves the
    /// point and raises the tool's Drag event.
    /// </summary>
    public class TChart : Control
    {
        private Rectangle plot;
        private bool rangeFrozen;
        private DragPoint dragTool;
        private int dragIndex;
        private Cursor cursorBeforeDrag;

        public TChart()
        {
            Chart = new Chart(this);
            Axes = new Axes(this);
            Tools = new ToolsCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Chart Chart { get; }
        public List<Series> Series { get; } = new List<Series>();
        public Axes Axes { get; }
        public ToolsCollection Tools { get; }
        /// <summary>
        /// Legend, Header, Walls and Aspect only store their settings in this stub: OnPaint never
        /// draws a legend, header or wall, and View3D is ignored, unlike TeeChart, which draws
        /// these when they are visible or set.
        /// </summary>
        public Legend Legend { get; } = new Legend();
        public Title Header { get; } = new Title();
        public Aspect Aspect { get; } = new Aspect();
        public ChartPanel Panel { get; } = new ChartPanel();
        public Walls Walls { get; } = new Walls();

        /// <summary>Lowest and highest finite X (or Y) value of all series; lo > hi when there is none.</summary>
        internal void DataRange(bool y, out double lo, out double hi)
        {
            lo = double.PositiveInfinity;
            hi = double.NegativeInfinity;
            foreach (Series s in Series)
            {
                (y ? s.YValues : s.XValues).Extend(ref lo, ref hi);
            }
        }

        /// <summary>
        /// Sets the axis ranges from the data (kept while a point is dragged, so the point stays under the mouse),
        /// then the plot rectangle: panel margins are percent of the size, the left axis leaves room for its labels.
        /// </summary>
        internal void ComputeLayout()
        {
            if (!rangeFrozen)
            {
                DataRange(false, out double lo, out double hi);
                Axes.Bottom.SetRange(lo, hi);
                DataRange(true, out lo, out hi);
                Axes.Left.SetRange(lo, hi);
            }
            Rectangle r = ClientRectangle;
            int left = r.Left + (int)(r.Width * Panel.MarginLeft / 100);
            int right = r.Right - 1 - (int)(r.Width * Panel.MarginRight / 100);
            int top = r.Top + (int)(r.Height * Panel.MarginTop / 100) + Font.Height / 2;
            int bottom = r.Bottom - 1 - (int)(r.Height * Panel.MarginBottom / 100);
            if (Axes.Left.Visible)
            {
                left += Axes.Left.TickValues().Max(v => TextRenderer.MeasureText(Axes.Left.LabelText(v), Font).Width) + Axes.Left.Ticks.Length + 2;
            }
            if (Axes.Bottom.Visible)
            {
                bottom -= Font.Height + Axes.Bottom.Ticks.Length + 2;
                right -= TextRenderer.MeasureText(Axes.Bottom.LabelText(Axes.Bottom.TickValues().Last()), Font).Width / 2;
            }
            plot = Rectangle.FromLTRB(left, top, Math.Max(right, left + 1), Math.Max(bottom, top + 1));
            Axes.Left.Place(plot.Left, plot.Bottom, plot.Top);
            Axes.Bottom.Place(plot.Bottom, plot.Left, plot.Right);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            ComputeLayout();
            Graphics g = e.Graphics;
            using (var back = new SolidBrush(Panel.Brush.Color))
            {
                g.FillRectangle(back, ClientRectangle);
            }
            Axes.Left.Draw(g, Font, plot);
            Axes.Bottom.Draw(g, Font, plot);
            g.SetClip(Rectangle.Inflate(plot, 6, 6));
            foreach (Series s in Series)
            {
                s.Draw(g);
            }
            g.ResetClip();
            foreach (Annotation a in Tools.OfType<Annotation>())
            {
                a.Draw(g, Font);
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            ComputeLayout();
            foreach (DragPoint tool in Tools.OfType<DragPoint>())
            {
                int index = tool.Active && Series.Contains(tool.Series) ? tool.Series.Clicked(e.X, e.Y) : -1;
                if (index >= 0)
                {
                    dragTool = tool;
                    dragIndex = index;
                    rangeFrozen = true;
                    cursorBeforeDrag = Cursor;
                    Cursor = tool.Cursor;
                    break;
                }
            }
            foreach (CustomPoint series in Series.OfType<CustomPoint>().ToList())
            {
                int index = series.Clicked(e.X, e.Y);
                if (index >= 0)
                {
                    series.OnClickPointer(index, e.X, e.Y);
                    break;
                }
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragTool != null && dragTool.Series != null && dragIndex < dragTool.Series.Count)
            {
                dragTool.MoveTo(dragIndex, Axes.Bottom.CalcPosPoint(e.X), Axes.Left.CalcPosPoint(e.Y));
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragTool != null)
            {
                dragTool = null;
                rangeFrozen = false;
                Cursor = cursorBeforeDrag;
                Invalidate();
            }
        }
    }

    /// <summary>The chart as handed to series and tool constructors.</summary>
    public sealed class Chart
    {
        internal readonly TChart Owner;

        internal Chart(TChart owner)
        {
            Owner = owner;
        }
    }

    /// <summary>The chart's tools; adding one attaches it to the chart.</summary>
    public sealed class ToolsCollection : Collection<Tool>
    {
        private readonly TChart owner;

        internal ToolsCollection(TChart owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Tool item)
        {
            item.chart = owner;
            base.InsertItem(index, item);
        }
    }

    public sealed class Axes
    {
        internal Axes(TChart chart)
        {
            Left = new Axis(chart, false);
            Right = new Axis(chart, false);
            Top = new Axis(chart, true);
            Bottom = new Axis(chart, true);
        }

        public Axis Left { get; }
        /// <summary>
        /// Right and Top are never placed or drawn in this stub, and no series is plotted against
        /// them, unlike TeeChart, which draws these axes when a series uses them.
        /// </summary>
        public Axis Right { get; }
        public Axis Top { get; }
        public Axis Bottom { get; }
    }

    public sealed class Legend
    {
        public bool Visible { get; set; } = true;
        public Title Title { get; } = new Title();
    }

    public sealed class Title
    {
        public bool Visible { get; set; } = true;
        public ChartPen Pen { get; } = new ChartPen();
    }

    public sealed class Aspect
    {
        public bool View3D { get; set; }
    }

    public sealed class ChartPanel
    {
        public ChartBrush Brush { get; } = new ChartBrush();
        public double MarginBottom { get; set; }
        public double MarginLeft { get; set; }
        public double MarginRight { get; set; }
        public double MarginTop { get; set; }
    }

    public sealed class Walls
    {
        public Wall Left { get; } = new Wall();
    }

    public sealed class Wall
    {
        public ChartBrush Brush { get; } = new ChartBrush();
        public ChartPen Pen { get; } = new ChartPen();
    }

    public sealed class ChartPen
    {
        public Color Color { get; set; } = Color.Black;
        public DashStyle Style { get; set; }
        public int Width { get; set; } = 1;
        public bool Visible { get; set; } = true;
    }

    public sealed class ChartBrush
    {
        public Color Color { get; set; } = Color.White;
        public bool Solid { get; set; } = true;
        public bool Visible { get; set; } = true;
    }
}
