// Stand-in for the commercial chart control used by the cam editor (ECamWinform) and the rotary-cut viewer
// (RotaryCutCamForm): the line and point series, whose value arrays the callers write into directly.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Steema.TeeChart.Styles
{
    /// <summary>Points (X, Y) in the order added, each with its own colour, drawn on the chart given at construction.</summary>
    public abstract class Series
    {
        internal readonly TChart chart;
        private readonly List<Color> colors = new List<Color>();

        protected Series(Chart chart)
        {
            this.chart = chart.Owner;
            this.chart.Series.Add(this);
            Repaint();
        }

        public Color Color { get; set; } = Color.Orange;
        public string Title { get; set; } = "";
        public bool ShowInLegend { get; set; } = true;
        public ValueList XValues { get; } = new ValueList();
        public ValueList YValues { get; } = new ValueList();
        public int Count => XValues.Count;

        public SeriesPoint this[int index] => new SeriesPoint(this, index);

        public void Add(double x, double y)
        {
            XValues.Add(x);
            YValues.Add(y);
            colors.Add(Color.Empty);
        }

        internal Color PointColor(int index)
        {
            return colors[index].IsEmpty ? Color : colors[index];
        }

        internal void SetPointColor(int index, Color color)
        {
            colors[index] = color;
            Repaint();
        }

        internal void Repaint()
        {
            chart.Invalidate();
        }

        internal bool IsFinite(int index)
        {
            double x = XValues[index], y = YValues[index];
            return !double.IsNaN(x) && !double.IsInfinity(x) && !double.IsNaN(y) && !double.IsInfinity(y);
        }

        internal PointF PixelOf(int index)
        {
            return new PointF(chart.Axes.Bottom.CalcPosValue(XValues[index]), chart.Axes.Left.CalcPosValue(YValues[index]));
        }

        /// <summary>Pixels from a point within which a mouse press hits it.</summary>
        internal virtual int HitRadius => 4;

        /// <summary>Index of the point nearest to the pixel (x, y) within HitRadius, or -1.</summary>
        internal int Clicked(int x, int y)
        {
            int found = -1;
            double best = HitRadius;
            for (int i = 0; i < Count; i++)
            {
                if (IsFinite(i))
                {
                    PointF p = PixelOf(i);
                    double d = Math.Max(Math.Abs(p.X - x), Math.Abs(p.Y - y));
                    if (d <= best)
                    {
                        best = d;
                        found = i;
                    }
                }
            }
            return found;
        }

        internal abstract void Draw(Graphics g);
    }

    /// <summary>
    /// The values of one coordinate. Value is the backing array itself, exactly Count long: what the caller writes
    /// into it is what the series holds and draws.
    /// </summary>
    public sealed class ValueList
    {
        private double[] items = new double[0];
        private int count;

        public int Count => count;

        public double[] Value
        {
            get
            {
                if (items.Length != count)
                {
                    Array.Resize(ref items, count);
                }
                return items;
            }
        }

        public double this[int index] => Value[index];

        internal void Add(double value)
        {
            if (count == items.Length)
            {
                Array.Resize(ref items, Math.Max(16, count * 2));
            }
            items[count++] = value;
        }

        internal void Extend(ref double lo, ref double hi)
        {
            for (int i = 0; i < count; i++)
            {
                double v = items[i];
                if (!double.IsNaN(v) && !double.IsInfinity(v))
                {
                    lo = Math.Min(lo, v);
                    hi = Math.Max(hi, v);
                }
            }
        }
    }

    /// <summary>One point of a series; reading and writing go straight to the series.</summary>
    public sealed class SeriesPoint
    {
        private readonly Series series;
        private readonly int index;

        internal SeriesPoint(Series series, int index)
        {
            this.series = series;
            this.index = index;
        }

        public double X
        {
            get { return series.XValues[index]; }
            set { series.XValues.Value[index] = value; series.Repaint(); }
        }

        public double Y
        {
            get { return series.YValues[index]; }
            set { series.YValues.Value[index] = value; series.Repaint(); }
        }

        public Color Color
        {
            get { return series.PointColor(index); }
            set { series.SetPointColor(index, value); }
        }
    }

    /// <summary>A series drawn as a pointer at each point; a mouse press on one raises ClickPointer.</summary>
    public abstract class CustomPoint : Series
    {
        public delegate void ClickPointerEventHandler(CustomPoint series, int valueIndex, int x, int y);

        public event ClickPointerEventHandler ClickPointer;

        protected CustomPoint(Chart chart) : base(chart)
        {
        }

        public SeriesPointer Pointer { get; } = new SeriesPointer();

        internal override int HitRadius => Math.Max(Pointer.HorizSize, Pointer.VertSize) + 2;

        internal void OnClickPointer(int index, int x, int y)
        {
            ClickPointer?.Invoke(this, index, x, y);
        }

        internal override void Draw(Graphics g)
        {
            for (int i = 0; i < Count; i++)
            {
                if (IsFinite(i))
                {
                    PointF p = PixelOf(i);
                    var box = new RectangleF(p.X - Pointer.HorizSize, p.Y - Pointer.VertSize, 2 * Pointer.HorizSize, 2 * Pointer.VertSize);
                    using (var fill = new SolidBrush(PointColor(i)))
                    {
                        g.FillEllipse(fill, box);
                    }
                    g.DrawEllipse(Pens.Black, box);
                }
            }
        }
    }

    public class Points : CustomPoint
    {
        public Points(Chart chart) : base(chart)
        {
        }
    }

    /// <summary>A series drawn as a line joining its points in order.</summary>
    public class Line : Series
    {
        public Line(Chart chart) : base(chart)
        {
        }

        internal override void Draw(Graphics g)
        {
            var pixels = new List<PointF>(Count);
            for (int i = 0; i < Count; i++)
            {
                if (IsFinite(i))
                {
                    pixels.Add(PixelOf(i));
                }
            }
            if (pixels.Count > 1)
            {
                using (var pen = new Pen(Color))
                {
                    g.DrawLines(pen, pixels.ToArray());
                }
            }
        }
    }

    /// <summary>Half width and half height of each pointer, in pixels, and its shape.</summary>
    public sealed class SeriesPointer
    {
        public int HorizSize { get; set; } = 4;
        public int VertSize { get; set; } = 4;
        public PointerStyles Style { get; set; }
    }

    public enum PointerStyles
    {
        Circle
    }
}
