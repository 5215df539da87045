using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using X3000_MotionControlUI;
using Xunit;

namespace Tests.Ecam
{
    /// <summary>
    /// The cam editor, its properties dialog and the rotary-cut viewer, opened as the host opens them on the
    /// sample project's cam and driven through their controls' events.
    /// </summary>
    public class EcamTests
    {
        private const string Cam = "/X3000[1]/ECAM_D[1]";
        private const string Points = Cam + "/ECAM_Points";
        private readonly Framework framework = new Framework();

        /// <summary>
        /// Replaces the cam's points by rows of X, Y, V, A, J and type.
        /// </summary>
        private void SetPoints(params object[][] rows)
        {
            framework.Select(Points).RemoveAll();
            framework.DataSet(Points + "/@nElements", 0, rows.Length);
            for (int i = 0; i < rows.Length; i++)
            {
                string point = Points + "/point[" + (i + 1) + "]/@";
                framework.DataSet(point + "ordinal", 0, i);
                string[] names = { "dX", "dY", "dV", "dA", "dJ", "type" };
                for (int k = 0; k < names.Length; k++)
                {
                    framework.DataSet(point + names[k], 0, rows[i][k]);
                }
            }
        }

        /// <summary>
        /// The cam editor in a shown window, as the host opens it.
        /// </summary>
        private ECamWinform OpenEditor()
        {
            ECamWinform editor = new ECamWinform();
            editor.Init(framework);
            Form window = new Form { ClientSize = editor.Size };
            window.Controls.Add(editor);
            window.Show();
            editor.SetData(Cam);
            return editor;
        }

        private string Point(int position, string attribute)
        {
            return framework.DataGet(Points + "/point[" + position + "]/@" + attribute, 0);
        }

        /// <summary>
        /// Types a value into a cell as a user does: the edit begins, the value changes, the edit ends.
        /// </summary>
        private static void Edit(DataGridView grid, int row, int column, object value)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(false);
            grid.EditingControl.Text = Convert.ToString(value);
            grid.EndEdit();
        }

        private static void Mouse(Control control, string what, PointF at)
        {
            MethodInfo raise = typeof(Control).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic);
            raise.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(at.X), (int)Math.Round(at.Y), 0) });
        }

        /// <summary>
        /// Presses the mouse on a point of a chart's series, moves it to (x, y) in the chart's values and releases it.
        /// </summary>
        private static void Drag(TChart chart, Series series, int index, double x, double y)
        {
            chart.Axes.Left.CalcPosPoint(0);
            MethodInfo pixelOf = typeof(Series).GetMethod("PixelOf", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo pixel = typeof(Axis).GetMethod("CalcPosValue", BindingFlags.Instance | BindingFlags.NonPublic);
            PointF to = new PointF((float)pixel.Invoke(chart.Axes.Bottom, new object[] { x }), (float)pixel.Invoke(chart.Axes.Left, new object[] { y }));
            Mouse(chart, "Down", (PointF)pixelOf.Invoke(series, new object[] { index }));
            Mouse(chart, "Move", to);
            Mouse(chart, "Up", to);
        }

        /// <summary>
        /// The index of the sample nearest to a master position.
        /// </summary>
        private static int Sample(Series curve, double x)
        {
            double[] xs = curve.XValues.Value;
            return Enumerable.Range(0, xs.Length).OrderBy(i => Math.Abs(xs[i] - x)).First();
        }

        [Fact]
        public void CamTableIsLoadedEditedAndItsPointsAddedAndDeleted()
        {
            ECamWinform editor = OpenEditor();
            DataGridView grid = editor.dataGridView1;
            Assert.Equal(4, grid.RowCount);
            Assert.Equal(new[] { "0", "90", "270", "360" }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[1].Value)));
            Assert.Equal("LINE", grid.Rows[2].Cells[6].Value);

            // Also with the last point's master position selected beside the cell typed in.
            grid.CurrentCell = grid.Rows[1].Cells[1];
            grid.Rows[3].Cells[1].Selected = true;
            grid.BeginEdit(false);
            grid.EditingControl.Text = "110";
            grid.EndEdit();
            Assert.Equal("110", Point(2, "dX"));
            Edit(grid, 1, 1, "100");
            Assert.Equal("100", Point(2, "dX"));
            // A master position must stay between its neighbours', a slave position within the slave range.
            Edit(grid, 1, 1, "300");
            Assert.Equal(100.0, grid.Rows[1].Cells[1].Value);
            Edit(grid, 1, 2, "400");
            Assert.Equal("60", Point(2, "dY"));
            // The point before a LINE segment takes its slope.
            Assert.Equal(180.0 / 170, (double)grid.Rows[1].Cells[3].Value, 6);
            Assert.Equal(Framework.Text(grid.Rows[2].Cells[3].Value), Point(3, "dV"));

            grid.CurrentCell = grid.Rows[1].Cells[2];
            ((Button)editor.Controls.Find("ADD2", true)[0]).PerformClick();
            Assert.Equal(5, grid.RowCount);
            Assert.Equal("5", framework.DataGet(Points + "/@nElements", 0));
            string[] added = { "2", "185", "150", "LINE" };
            Assert.Equal(added, new[] { Point(3, "ordinal"), Point(3, "dX"), Point(3, "dY"), Point(3, "type") });
            Assert.Equal("270", Point(4, "dX"));
            Assert.Equal("4", Point(5, "ordinal"));
            Assert.Equal(5, editor.points[0].Count);

            grid.CurrentCell = grid.Rows[1].Cells[2];
            ((Button)editor.Controls.Find("DEL2", true)[0]).PerformClick();
            Assert.Equal(4, grid.RowCount);
            Assert.Equal("4", framework.DataGet(Points + "/@nElements", 0));
            Assert.Equal(new[] { "0", "185", "270", "360" }, Enumerable.Range(1, 4).Select(i => Point(i, "dX")));
            Assert.Equal(new object[] { 0, 1, 2, 3 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            // The LINE segment now starts at the point before the deleted one.
            Assert.Equal(150.0 / 185, double.Parse(Point(1, "dV")), 6);
        }

        /// <summary>
        /// Each segment's curve meets its end points with the position and the derivatives the table gives
        /// them: the velocity for POLY3, also the acceleration for POLY5, also the jerk for POLY7. A LINE
        /// segment moves at its slope.
        /// </summary>
        [Theory]
        [InlineData("LINE", 1)]
        [InlineData("POLY3", 3)]
        [InlineData("POLY5", 5)]
        [InlineData("POLY7", 7)]
        public void CurvesMeetTheTableAtEachPoint(string type, int order)
        {
            double[] y = { 10, 60, 80 }, v = { 0, 0.4, 0 }, a = { 0, -0.01, 0 }, j = { 0, 0.0005, 0 };
            SetPoints(new object[] { 20, y[0], v[0], a[0], j[0], type }, new object[] { 120, y[1], v[1], a[1], j[1], type }, new object[] { 220, y[2], v[2], a[2], j[2], type });
            ECamWinform editor = OpenEditor();
            for (int p = 0; p < 3; p++)
            {
                int at = Sample(editor.linen[0], 20 + 100 * p);
                Assert.Equal(y[p], editor.linen[0].YValues[at], 6);
                if (order > 1)
                {
                    Assert.Equal(v[p], editor.linen[1].YValues[at], 6);
                }
                if (order > 3)
                {
                    Assert.Equal(a[p], editor.linen[2].YValues[at], 6);
                }
                if (order > 5)
                {
                    Assert.Equal(j[p], editor.linen[3].YValues[at], 6);
                }
            }
            int middle = Sample(editor.linen[0], 70);
            if (order == 1)
            {
                Assert.Equal(35, editor.linen[0].YValues[middle], 3);
                Assert.Equal(0.5, editor.linen[1].YValues[middle], 6);
                Assert.Equal(0, editor.linen[2].YValues[middle]);
            }
            else
            {
                Assert.NotEqual(35, editor.linen[0].YValues[middle], 3);
            }
        }

        /// <summary>
        /// Dragging a point on the position chart moves it in the table and the document, keeps the LINE
        /// segment after it straight, and redraws the curve as a full reload draws it, also when the master
        /// range does not start at 0. A jerk dragged on the jerk chart goes to the table and the curve.
        /// </summary>
        [Fact]
        public void DraggedPointMovesTheTableAndTheCurve()
        {
            SetPoints(new object[] { 30, 0, 0, 0, 0, "POLY5" }, new object[] { 90, 60, 1, 0, 0, "POLY5" }, new object[] { 270, 240, 1, 0, 0, "LINE" }, new object[] { 360, 300, 0, 0, 0, "POLY7" });
            ECamWinform editor = OpenEditor();
            DataGridView grid = editor.dataGridView1;

            Drag(editor.tChart1, editor.points[0], 1, 120, 90);
            double x = editor.points[0].XValues[1], y = editor.points[0].YValues[1];
            Assert.Equal(120, x, 0);
            Assert.Equal(90, y, 0);
            Assert.Equal(x, (double)grid.Rows[1].Cells[1].Value, 5);
            Assert.Equal(y, (double)grid.Rows[1].Cells[2].Value, 5);
            Assert.Equal(new[] { Framework.Text(grid.Rows[1].Cells[1].Value), Framework.Text(grid.Rows[1].Cells[2].Value) }, new[] { Point(2, "dX"), Point(2, "dY") });
            Assert.Equal((240 - y) / (270 - x), Convert.ToDouble(grid.Rows[2].Cells[3].Value), 6);

            double[] position = (double[])editor.linen[0].YValues.Value.Clone();
            double[] velocity = (double[])editor.linen[1].YValues.Value.Clone();
            editor.RefreshWindow(Cam, 1);
            for (int i = 0; i < position.Length; i++)
            {
                Assert.Equal(editor.linen[0].YValues[i], position[i], 6);
                Assert.Equal(editor.linen[1].YValues[i], velocity[i], 6);
            }

            // The jerk of a POLY7 point, after the redraw.
            Drag(editor.tChart4, editor.points[3], 3, 360, 0.001);
            Assert.Equal(0.001, Convert.ToDouble(grid.Rows[3].Cells[5].Value), 4);
            Assert.Equal(Framework.Text(grid.Rows[3].Cells[5].Value), Point(4, "dJ"));
            Assert.Equal(Convert.ToDouble(grid.Rows[3].Cells[5].Value), editor.linen[3].YValues[Sample(editor.linen[3], 359.95)], 5);

            // The curve is redrawn through a point dragged next to the first point or the last one, before a LINE
            // segment or after it.
            SetPoints(new object[] { 30, 0, 0, 0, 0, "POLY5" }, new object[] { 90, 60, 1, 0, 0, "LINE" }, new object[] { 270, 240, 1, 0, 0, "POLY5" }, new object[] { 360, 300, 1, 0, 0, "LINE" });
            editor.RefreshWindow(Cam, 1);
            Drag(editor.tChart1, editor.points[0], 1, 120, 100);
            Assert.Equal(editor.points[0].YValues[1], editor.linen[0].YValues[Sample(editor.linen[0], editor.points[0].XValues[1])], 0.05);
            Drag(editor.tChart1, editor.points[0], 2, 250, 230);
            Assert.Equal(editor.points[0].YValues[2], editor.linen[0].YValues[Sample(editor.linen[0], editor.points[0].XValues[2])], 0.05);
        }

        /// <summary>
        /// A curve type picked in the table's drop-down, as a user picks it, is stored and redraws the segment
        /// before the point: POLY3 from (0, 0) at rest to (90, 60) at speed 1 has a constant jerk.
        /// </summary>
        [Fact]
        public void CurveTypePickedInTheTableIsStoredAndRedrawn()
        {
            ECamWinform editor = OpenEditor();
            DataGridView grid = editor.dataGridView1;
            grid.CurrentCell = grid.Rows[1].Cells[6];
            grid.BeginEdit(false);
            ((ComboBox)grid.EditingControl).SelectedItem = "POLY3";
            grid.EndEdit();
            Assert.Equal("POLY3", grid.Rows[1].Cells[6].Value);
            Assert.Equal("POLY3", Point(2, "type"));
            Assert.Equal(1.0 / 45, Convert.ToDouble(grid.Rows[0].Cells[4].Value), 6);
            Assert.Equal(-1.0 / 4050, Convert.ToDouble(grid.Rows[1].Cells[5].Value), 6);
            Assert.Equal(1.0 / 90, editor.linen[2].YValues[Sample(editor.linen[2], 45)], 4);
            Assert.Equal(-1.0 / 4050, editor.linen[3].YValues[Sample(editor.linen[3], 45)], 6);
        }

        /// <summary>
        /// The rotary-cut viewer opened on the cam editor's grid draws the cam's points and the curves the editor draws.
        /// </summary>
        [Fact]
        public void RotaryCutViewerDrawsTheCamCurves()
        {
            ECamWinform editor = OpenEditor();
            RotaryCutCamForm viewer = new RotaryCutCamForm(editor.dataGridView1, framework, Cam + "/");
            Assert.Equal(new[] { "0", "90", "270", "360" }, viewer.points[0].XValues.Value.Select(v => Framework.Text(v)));
            Assert.Equal(new[] { "0", "60", "240", "300" }, viewer.points[0].YValues.Value.Select(v => Framework.Text(v)));
            for (int k = 0; k < 3; k++)
            {
                Assert.Equal(editor.linen[k].Count, viewer.linen[k].Count);
                for (int i = 0; i < editor.linen[k].Count; i++)
                {
                    Assert.Equal(editor.linen[k].YValues[i], viewer.linen[k].YValues[i], 6);
                }
            }

            // A cam of two points opens too.
            SetPoints(new object[] { 0, 0, 0, 0, 0, "POLY5" }, new object[] { 360, 300, 0, 0, 0, "LINE" });
            editor.RefreshWindow(Cam, 1);
            viewer = new RotaryCutCamForm(editor.dataGridView1, framework, Cam + "/");
            Assert.Equal(new[] { "0", "360" }, viewer.points[0].XValues.Value.Select(v => Framework.Text(v)));
        }

        private static void Leave(Control dialog, string box, string text)
        {
            Control control = dialog.Controls.Find(box, true)[0];
            control.Text = text;
            typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The properties dialog refuses a master end not above the master start with its message, writes a
        /// good one and trims the points past it, saves each flag under its own name, and on closing has the
        /// open cam editor reload the changed points.
        /// </summary>
        [Fact]
        public void PropertiesDialogChecksAndWritesTheRanges()
        {
            framework.DataSet(Cam + "/ECAM_From/@Jerk", 0, true);
            ECamWinform editor = OpenEditor();
            framework.Windows[Cam] = editor;
            framework.CurrentWindow = Cam;
            EcamCaption dialog = new EcamCaption();
            dialog.Init(framework);
            dialog.SetData(Cam);
            Assert.Equal("False", framework.DataGet(Cam + "/ECAM_From/@SmoothOver", 0));
            ((CheckBox)dialog.Controls.Find("Jerk_checkBox", true)[0]).Checked = false;
            Assert.Equal("False", framework.DataGet(Cam + "/ECAM_From/@Jerk", 0));

            Leave(dialog, "MasterEnd_textBox", "-5");
            Assert.Equal("360", dialog.Controls.Find("MasterEnd_textBox", true)[0].Text);
            Assert.Equal("360", framework.DataGet(Cam + "/ECAM_From/@MasterEnd", 0));
            Assert.Contains("must be greater than the start value", framework.Messages.Last());

            // An emptied field gets its last accepted value back.
            Leave(dialog, "MasterStart_textBox", "");
            Leave(dialog, "MasterEnd_textBox", "");
            Assert.Equal(new[] { "0", "360" }, new[] { "MasterStart_textBox", "MasterEnd_textBox" }.Select(box => dialog.Controls.Find(box, true)[0].Text));

            Leave(dialog, "MasterEnd_textBox", "200");
            Assert.Equal("200", framework.DataGet(Cam + "/ECAM_From/@MasterEnd", 0));
            Assert.Equal("3", framework.DataGet(Points + "/@nElements", 0));
            Assert.Equal("200", Point(3, "dX"));
            Leave(dialog, "SlaveStart_textBox", "100");
            Assert.Equal(new[] { "100", "100", "240" }, Enumerable.Range(1, 3).Select(i => Point(i, "dY")));
            Assert.True(dialog.Controls.Find("OK_button", true)[0].Enabled);

            dialog.OnClose("Cam_1 properties");
            Assert.Equal(3, editor.dataGridView1.RowCount);
            Assert.Equal("200", editor.dataGridView1.Rows[2].Cells[1].Value);
        }
    }
}
