/*
 * Drives the axis-group control through its real UI as a user would, then checks what it writes
 * into the project data held by the Framework and what it shows when opened again. Each test
 * builds the control with Open and finishes with Close. Open hosts the control in a shown form
 * before Init and SetData. Close calls OnClose while the form still exists. Stored reads the
 * group's Kinematics subtree by relative path. Choose, Click and TypeOnItsTab go through the cell
 * editor, window messages and tab pages, so the control's own handlers run. Xunit builds a new
 * class instance for every fact, so each test starts from a fresh project.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using X3000_MotionControlUI;
using Xunit;
using static Tests.Motion.Ui;

namespace Tests.GroupAxes
{
    /// <summary>
    /// The axis-group window as the host opens it: GroupAxesWinform on the sample project's axis group,
    /// through the framework stand-in.
    /// </summary>
    public class GroupAxesTests
    {
        /// <summary>
        /// The sample project's first axis group. SetData and OnClose both get this path, and
        /// Stored prefixes it, so reads and writes meet at the same node.
        /// </summary>
        private const string Group = "/X3000[1]/GroupAxes_D[1]";
        /// <summary>
        /// Both sessions within a test share this instance, which is what lets the reopening checks
        /// see what the first session wrote.
        /// </summary>
        private readonly Framework framework = new Framework();

        private GroupAxesWinform Open()
        {
            GroupAxesWinform control = new GroupAxesWinform();
            // The control sits in a shown form before it loads the group, so it is created and
            // visible when SetData runs, as it is in the host.
            Form form = new Form();
            form.Controls.Add(control);
            form.Show();
            // Init hands over the framework that SetData then loads the group from, so Init comes
            // first.
            control.Init(framework);
            control.SetData(Group);
            return control;
        }

        private void Close(GroupAxesWinform control)
        {
            // The form is looked up before OnClose, while the control is still parented to it.
            Form form = control.FindForm();
            control.OnClose(Group);
            form.Close();
        }

        private string Stored(string path)
        {
            // Yields null for an attribute that isn't there; the kinematics-type test relies on
            // this to prove that nodes were removed.
            return framework.DataGet(Group + "/Kinematics/" + path, 0);
        }

        /// <summary>
        /// Chooses an axis in a mapping or gantry slave cell the way the user does: through the cell's
        /// editing combo box.
        /// </summary>
        private static void Choose(DataGridView grid, int column, int row, string axis)
        {
            // BeginEdit acts on the current cell, so the cell is made current first; the combo box
            // editor then exists as EditingControl.
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(true);
            ((ComboBox)grid.EditingControl).SelectedItem = axis;
            // EndEdit commits the editor's selection into the cell; without it the choice would
            // stay in the editing control and never reach the grid's value handlers.
            grid.EndEdit();
        }

        /// <summary>
        /// Clicks a cell the way the user does: the grid's own left-button messages at the cell's middle,
        /// with the cell's column scrolled into view.
        /// </summary>
        private static void Click(DataGridView grid, int column, int row)
        {
            // For a cell outside the visible area, GetCellDisplayRectangle returns an empty
            // rectangle, so the column is scrolled into view first.
            grid.FirstDisplayedScrollingColumnIndex = column;
            Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            // The packed point is y in the high 16 bits and x in the low: a cell at X 100, Y 40,
            // 60 by 20 gives x 130, y 50, so 50 << 16 | 130 = 3276930.
            IntPtr at = (IntPtr)((cell.Y + cell.Height / 2) << 16 | (cell.X + cell.Width / 2));
            // WndProc is protected on Control, hence reflection; invoking it on the grid runs the
            // grid's override, so its own hit testing and check box toggling take place.
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            // Press, then release, at the same point; the press carries the left-button-down flag
            // of 1 in wParam, and the release carries no buttons.
            wndProc.Invoke(grid, new object[] { Message.Create(grid.Handle, 0x201, (IntPtr)1, at) });
            wndProc.Invoke(grid, new object[] { Message.Create(grid.Handle, 0x202, IntPtr.Zero, at) });
        }

        private static TextBox Box(Control parent, string name)
        {
            // The search covers every descendant, and Single throws on no match or on several, so
            // a name that is used twice fails the test instead of picking one.
            return (TextBox)parent.Controls.Find(name, true).Single();
        }

        private static void TypeOnItsTab(GroupAxesWinform control, string box, string text)
        {
            TabControl tabs = control.group_axis_tabControl;
            // The page holding the box is selected before typing, as a user must do; Single fails
            // if no page holds the box, or more than one does.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Controls.Find(box, true).Length > 0);
            Box(control, box).Text = text;
        }

        [Fact]
        public void AxisGroupConfiguration_IsWrittenBackAndShownAgainOnReopening()
        {
            GroupAxesWinform control = Open();
            // KIN_GANTRY3_C gives four axis rows and is stored as type "4", both checked below.
            Get<ComboBox>(control, "TypeOfKinematics_comBoBoxEx1").SelectedItem = "KIN_GANTRY3_C";
            DataGridView grid = Get<DataGridView>(control, "KinAxesName_dataGridView");
            Assert.Equal(4, grid.RowCount);
            Choose(grid, 1, 0, "Axis_1");
            // With Axis_1 as master of row 0, row 1's master list no longer offers it, so one axis
            // can't be mapped twice.
            Assert.DoesNotContain("Axis_1", ((DataGridViewComboBoxCell)grid[1, 1]).Items.Cast<object>());
            // Column 4 is UseGantry, set to a bool; it is ticked before the slave in column 2 is
            // chosen.
            grid[4, 0].Value = true;
            Choose(grid, 2, 0, "Axis_2");
            // The deviation in column 3 goes in as text and is read back as the string "0.5".
            grid[3, 0].Value = "0.5";
            Box(Get<Panel>(control, "Geometry_joinUserControl_panel"), "Cmax_textBox").Text = "180";
            Get<ComboBox>(control, "DynamicsSelect_comBoBoxEx").SelectedIndex = 1;
            Box(Get<Panel>(control, "DynamicJoin_panel"), "MaxVel_textBox").Text = "500";
            // The two boxes sit on different tab pages, so each is reached through its own page.
            TypeOnItsTab(control, "ObjectCoordinateSystemPos_X_textBox", "11");
            TypeOnItsTab(control, "ToolTurn_C_textBox", "22");
            // Stored values are checked only after Close, so they hold whether the control writes
            // on each change or on closing.
            Close(control);

            Assert.Equal("KIN_GANTRY3_C", Stored("@name"));
            // The type's name goes under @name and its number under @TypeOfKinematics.
            Assert.Equal("4", Stored("@TypeOfKinematics"));
            Assert.Equal("Axis_1", Stored("Interconnection/MappingMasterAxis/@A1"));
            // An untouched fourth master keeps the text "<Undistributed>" rather than being left
            // empty.
            Assert.Equal("<Undistributed>", Stored("Interconnection/MappingMasterAxis/@A4"));
            // UseGantry is stored as lowercase "true".
            Assert.Equal("true", Stored("Interconnection/UseGantry/@A1"));
            Assert.Equal("Axis_2", Stored("Interconnection/GantrySlaveAxis/@A1"));
            Assert.Equal("0.5", Stored("Interconnection/Deviation/@A1"));
            Assert.Equal("180", Stored("Geometry/@Cmax"));
            Assert.Equal("1", Stored("Dynamics/@DynamicsSelect"));
            Assert.Equal("500", Stored("Dynamics/@MaxVel"));
            Assert.Equal("11", Stored("ObjectCoordinateSystem/@Pos_X"));
            Assert.Equal("22", Stored("Tool/@Turn_C"));

            // Reopening on the same framework shows that every value written above is loaded
            // again.
            control = Open();
            Assert.Equal("KIN_GANTRY3_C", Get<ComboBox>(control, "TypeOfKinematics_comBoBoxEx1").Text);
            grid = Get<DataGridView>(control, "KinAxesName_dataGridView");
            control.group_axis_tabControl.SelectedTab = Get<TabPage>(control, "Interconnection");
            // Row 0 in column order: the row name A1, master, slave, deviation as text, and
            // UseGantry as a bool rebuilt from the stored "true".
            Assert.Equal(new object[] { "A1", "Axis_1", "Axis_2", "0.5", true }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
            Assert.Equal("180", Box(Get<Panel>(control, "Geometry_joinUserControl_panel"), "Cmax_textBox").Text);
            Assert.Equal(1, Get<ComboBox>(control, "DynamicsSelect_comBoBoxEx").SelectedIndex);
            Assert.Equal("500", Box(Get<Panel>(control, "DynamicJoin_panel"), "MaxVel_textBox").Text);
            Assert.Equal("11", Box(control, "ObjectCoordinateSystemPos_X_textBox").Text);
            Assert.Equal("22", Box(control, "ToolTurn_C_textBox").Text);
            Close(control);
        }

        [Fact]
        public void Opening_LeavesTheProjectUnchanged()
        {
            // Snapshot of the whole project as XML text, compared after an open and close with no
            // input.
            string before = framework.Document.OuterXml;
            Close(Open());
            Assert.Equal(before, framework.Document.OuterXml);
            // Together with the identical XML, a clear modified flag shows that loading and
            // closing write nothing.
            Assert.False(framework.ModifiedFlag);
        }

        [Fact]
        public void ChangingTheKinematicsType_ResetsTheGroupToThatTypesAxesAndGeometry()
        {
            GroupAxesWinform control = Open();
            ComboBox type = Get<ComboBox>(control, "TypeOfKinematics_comBoBoxEx1");
            DataGridView grid = Get<DataGridView>(control, "KinAxesName_dataGridView");
            Panel geometry = Get<Panel>(control, "Geometry_joinUserControl_panel");

            // Passing through KIN_GANTRY3_C first creates the fourth mapping and Cmax, so the null
            // checks after switching prove they are removed.
            type.SelectedItem = "KIN_GANTRY3_C";
            type.SelectedItem = "KIN_GANTRY3";
            Assert.Equal(3, grid.RowCount);
            Assert.Null(Stored("Interconnection/MappingMasterAxis/@A4"));
            Assert.Null(Stored("Geometry/@Cmax"));
            // The new type's geometry arrives with its own values: Ymin is "-350" both in the data
            // and in its box.
            Assert.Equal("-350", Stored("Geometry/@Ymin"));
            Assert.Empty(geometry.Controls.Find("Cmax_textBox", true));
            Assert.Equal("-350", Box(geometry, "Ymin_textBox").Text);

            // KIN_NONE leaves no rows, no mappings, no geometry boxes, and type number "0".
            type.SelectedItem = "KIN_NONE";
            Assert.Equal(0, grid.RowCount);
            Assert.Null(Stored("Interconnection/MappingMasterAxis/@A1"));
            Assert.Null(Stored("Geometry/@L1"));
            Assert.Empty(geometry.Controls);
            Assert.Equal("0", Stored("@TypeOfKinematics"));
            Close(control);
        }

        [Fact]
        public void TurningGantryOff_ReleasesTheSlaveAxisAndLocksItsCells()
        {
            GroupAxesWinform control = Open();
            DataGridView grid = Get<DataGridView>(control, "KinAxesName_dataGridView");
            // Row 1 (A2) gets gantry on, then its slave Axis_2.
            grid[4, 1].Value = true;
            Choose(grid, 2, 1, "Axis_2");
            Assert.Equal("Axis_2", Stored("Interconnection/GantrySlaveAxis/@A2"));
            // A gantry slave is withheld from the other rows' master lists, just as a master is.
            Assert.DoesNotContain("Axis_2", ((DataGridViewComboBoxCell)grid[1, 2]).Items.Cast<object>());

            // Unticking stores "false", resets the slave to "<Undistributed>", offers Axis_2 again
            // and locks the deviation cell.
            grid[4, 1].Value = false;
            Assert.Equal("false", Stored("Interconnection/UseGantry/@A2"));
            Assert.Equal("<Undistributed>", Stored("Interconnection/GantrySlaveAxis/@A2"));
            Assert.Contains("Axis_2", ((DataGridViewComboBoxCell)grid[1, 2]).Items.Cast<object>());
            Assert.True(grid[3, 1].ReadOnly);
            // Setting Value from code gets past ReadOnly, which only blocks the user, so the
            // unchanged "0.1" shows that the control itself doesn't store this cell while gantry
            // is off.
            grid[3, 1].Value = "9";
            Assert.Equal("0.1", Stored("Interconnection/Deviation/@A2"));
            Close(control);
        }

        [Fact]
        public void TickingUseGantryInTheGrid_IsStoredAndShownOnReopening()
        {
            GroupAxesWinform control = Open();
            control.group_axis_tabControl.SelectedTab = Get<TabPage>(control, "Interconnection");
            // A real click on the check box, unlike setting Value, goes through the grid's own
            // toggle and commit path.
            Click(Get<DataGridView>(control, "KinAxesName_dataGridView"), 4, 0);
            Close(control);
            Assert.Equal("true", Stored("Interconnection/UseGantry/@A1"));

            control = Open();
            control.group_axis_tabControl.SelectedTab = Get<TabPage>(control, "Interconnection");
            // The check box cell draws and toggles a bool value; the stored text would show an empty box.
            Assert.Equal(true, Get<DataGridView>(control, "KinAxesName_dataGridView")[4, 0].Value);
            Close(control);
        }
    }
}
