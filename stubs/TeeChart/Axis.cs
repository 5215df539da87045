// Stand-in for the commercial chart control used by the cam editor (ECamWinform) and the rotary-cut viewer
// (RotaryCutCamForm): one axis of a chart, mapping values to pixels and back.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Steema.TeeChart
{
    public sealed class Axis
    {
        private readonly TChart chart;
        private readonly bool horizontal;
        private double min, max;
        private int position, start, end;

        internal Axis(TChart chart, bool horizontal)
        {
            this.chart = chart;
            this.horizontal = horizontal;
        }

        public AxisLabels Labels { get; } = new AxisLabels();
        public Title Title { get; } = new Title();
        public AxisTicks Ticks { get; } = new AxisTicks { Length = 4 };
        public AxisTicks MinorTicks { get; } = new AxisTicks { Length = 2 };
        public int MinorTickCount { get; set; } = 3;
        /// <summary>Pixels left free between the highest value and the end of the axis.</summary>
        public int MaximumOffset { get; set; }
        /// <summary>Pixels left free between the start of the axis and the lowest value.</summary>
        public int MinimumOffset { get; set; }
        public bool Visible { get; set; } = true;

        /// <summary>Highest Y value of the chart's series (0 when there is none).</summary>
        public double MaxYValue
        {
            get
            {
                chart.DataRange(true, out double lo, out double hi);
                return hi >= lo ? hi : 0;
            }
        }

        /// <summary>Lowest Y value of the chart's series (0 when there is none).</summary>
        public double MinYValue
        {
            get
            {
                chart.DataRange(true, out double lo, out double hi);
                return hi >= lo ? lo : 0;
            }
        }

        /// <summary>Pixel where the axis line is drawn: its X for a vertical axis, its Y for a horizontal one.</summary>
        public int Position
        {
            get
            {
                chart.ComputeLayout();
                return position;
            }
        }

        /// <summary>The value at a pixel of this axis (an X pixel for a horizontal axis, a Y pixel for a vertical one).</summary>
        public double CalcPosPoint(int pixel)
        {
            chart.ComputeLayout();
            return end == start ? min : min + (pixel - start) * (max - min) / (end - start);
        }

        internal float CalcPosValue(double value)
        {
            double p = start + (value - min) * (end - start) / (max - min);
            return (float)Math.Max(-1e5, Math.Min(1e5, p));
        }

        internal void SetRange(double lo, double hi)
        {
            if (lo > hi)
            {
                lo = hi = 0;
            }
            if (lo == hi)
            {
                lo -= 1;
                hi += 1;
            }
            min = lo;
            max = hi;
        }

        /// <summary>from and to are the pixels of the lowest and highest end, before the offsets.</summary>
        internal void Place(int position, int from, int to)
        {
            int direction = Math.Sign(to - from);
            this.position = position;
            start = from + direction * MinimumOffset;
            end = to - direction * MaximumOffset;
        }

        internal string LabelText(double value)
        {
            return value.ToString(Labels.ValueFormat);
        }

        /// <summary>Round values (steps of 1, 2 or 5 times a power of ten) across the range, about five of them.</summary>
        internal IEnumerable<double> TickValues()
        {
            double raw = (max - min) / 5;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / magnitude;
            double step = (n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10) * magnitude;
            double first = Math.Ceiling(min / step) * step;
            for (int i = 0; first + i * step <= max + step * 1e-9; i++)
            {
                double v = first + i * step;
                yield return Math.Abs(v) < step * 1e-9 ? 0 : v;
            }
        }

        internal void Draw(Graphics g, Font font, Rectangle plot)
        {
            if (!Visible)
            {
                return;
            }
            foreach (double v in TickValues())
            {
                float p = CalcPosValue(v);
                string text = LabelText(v);
                Size size = TextRenderer.MeasureText(text, font);
                if (horizontal)
                {
                    g.DrawLine(Pens.Gainsboro, p, plot.Top, p, plot.Bottom);
                    g.DrawLine(Pens.Black, p, plot.Bottom, p, plot.Bottom + Ticks.Length);
                    TextRenderer.DrawText(g, text, font, new Point((int)p - size.Width / 2, plot.Bottom + Ticks.Length + 1), Color.Black);
                }
                else
                {
                    g.DrawLine(Pens.Gainsboro, plot.Left, p, plot.Right, p);
                    g.DrawLine(Pens.Black, plot.Left - Ticks.Length, p, plot.Left, p);
                    TextRenderer.DrawText(g, text, font, new Point(plot.Left - Ticks.Length - 1 - size.Width, (int)p - size.Height / 2), Color.Black);
                }
            }
            if (horizontal)
            {
                g.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            }
            else
            {
                g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
            }
        }
    }

    public sealed class AxisLabels
    {
        /// <summary>A .NET numeric format; leading spaces in it widen the labels and so move the axis right.</summary>
        public string ValueFormat { get; set; } = "0.###";
    }

    public sealed class AxisTicks
    {
        public int Length { get; set; }
    }
}
