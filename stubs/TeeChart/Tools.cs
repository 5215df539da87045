// Stand-in for the commercial chart control used by the cam editor (ECamWinform) and the rotary-cut viewer
// (RotaryCutCamForm): the chart tools those callers use (point dragging, cursor, text annotation).
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart.Tools
{
    public abstract class Tool
    {
        private bool active = true;
        internal TChart chart;

        public bool Active
        {
            get { return active; }
            set { active = value; chart?.Invalidate(); }
        }
    }

    /// <summary>
    /// How a dragged point follows the mouse. Both: X and Y. X: the point keeps its X (the master position) and
    /// only its Y follows, as the cam editor's velocity, acceleration and jerk charts need: their Drag handlers
    /// take the new value from Y, and only the position chart's handler moves the master position.
    /// </summary>
    public enum DragPointStyles
    {
        Both,
        X
    }

    public delegate void DragPointEventHandler(DragPoint sender, int index);

    /// <summary>
    /// Once in a chart's Tools, active and given one of that chart's series, a mouse press on a point of the series
    /// and a move of the mouse move that point, raising Drag after each move with the point's index.
    /// </summary>
    public class DragPoint : Tool
    {
        public Series Series { get; set; }
        public Cursor Cursor { get; set; } = Cursors.Default;
        public DragPointStyles Style { get; set; }

        public event DragPointEventHandler Drag;

        internal void MoveTo(int index, double x, double y)
        {
            if (Style != DragPointStyles.X)
            {
                Series.XValues.Value[index] = x;
            }
            Series.YValues.Value[index] = y;
            Drag?.Invoke(this, index);
        }
    }

    /// <summary>Reads values under the mouse through the axes of the chart of its Series.</summary>
    public class CursorTool : Tool
    {
        public bool FollowMouse { get; set; }
        public Series Series { get; set; }
        public ChartPen Pen { get; } = new ChartPen();
        public Axis GetHorizAxis => Series.chart.Axes.Bottom;
        public Axis GetVertAxis => Series.chart.Axes.Left;
    }

    /// <summary>A text box drawn on the chart at (Left, Top) while active.</summary>
    public class Annotation : Tool
    {
        private string text = "";
        private int left;
        private int top;

        public Annotation(Chart chart)
        {
            chart.Owner.Tools.Add(this);
        }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; chart.Invalidate(); }
        }

        public int Left
        {
            get { return left; }
            set { left = value; chart.Invalidate(); }
        }

        public int Top
        {
            get { return top; }
            set { top = value; chart.Invalidate(); }
        }

        /// <summary>Width of the box, from its text.</summary>
        public int Width => TextRenderer.MeasureText(text.TrimEnd(), chart.Font).Width + 6;

        internal void Draw(Graphics g, Font font)
        {
            if (Active && text.Trim().Length > 0)
            {
                var box = new Rectangle(left, top, Width, TextRenderer.MeasureText(text.TrimEnd(), font).Height + 4);
                g.FillRectangle(SystemBrushes.Info, box);
                g.DrawRectangle(Pens.Gray, box);
                TextRenderer.DrawText(g, text.TrimEnd(), font, new Point(left + 3, top + 2), SystemColors.InfoText);
            }
        }
    }
}
