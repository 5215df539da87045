/*
 * Part of the ECamWinform user control, holding its text translation, chart axis alignment and
 * several event handlers. Tanslate_Control walks the control tree recursively and sends every
 * caption, tab title and combo item through TranslateCH, which passes it to the framework's
 * "ECAM.Translate_Csharp" function. Adjust_axes pads the left-axis label format of four charts
 * with leading spaces so their labels line up; panel scrolling reruns it. The four text-box
 * handlers instead overwrite one chart's format with whatever the user types.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using X3000_MotionControlUI;

namespace X3000_MotionControlUI
{
    public partial class ECamWinform : UserControl
    {
        /// <summary>
        /// The framework call returns a dynamic value, so assigning it to a string Text property is
        /// checked only at run time.
        /// </summary>
        private dynamic TranslateCH(string str)
        {
            return m_BNFrameworkIntf.CallFunction("ECAM.Translate_Csharp", str);
        }
        private void Tanslate_Control(Control control)
        {
            // The type checks below are separate ifs, not else-ifs, so a control is tested against
            // every type before its own children are visited.
            foreach (Control a in control.Controls)
            {
                if (a is Label)
                {
                    Label label = (Label)a;
                    label.Text = TranslateCH(label.Text);
                }
                if (a is comBoBoxEx)
                {
                    comBoBoxEx comBox = (comBoBoxEx)a;
                    // Each item is replaced by its translated display text, so the combo box ends
                    // up holding plain strings even if it held other objects before.
                    for (int i = 0; i < comBox.Items.Count; i++)
                    {
                        string strItem = comBox.GetItemText(comBox.Items[i]);
                        strItem = TranslateCH(strItem);
                        comBox.Items[i] = strItem;
                    }
                }
                if (a is TabControl)
                {
                    TabControl tab = (TabControl)a;
                    for (int i = 0; i < tab.TabPages.Count; i++)
                    {
                        System.Windows.Forms.TabPage tabPage = tab.TabPages[i];
                        tabPage.Text = TranslateCH(tab.TabPages[i].Text);
                    }
                }
                if (a is RadioButton)
                {
                    RadioButton radioButton = (RadioButton)a;
                    radioButton.Text = TranslateCH(a.Text);
                }

                if (a is CheckBox)
                {
                    CheckBox radioButton = (CheckBox)a;
                    radioButton.Text = TranslateCH(a.Text);
                }
                if (a is GroupBox)
                {
                    GroupBox groupBox = (GroupBox)a;
                    groupBox.Text = TranslateCH(a.Text);
                }
                if (a is Button)
                {
                    Button button = (Button)a;
                    button.Text = TranslateCH(a.Text);
                }
                // Recursion reaches nested containers, including the tab pages of a TabControl,
                // whose titles were already translated above.
                if (a.Controls.Count > 0)
                {
                    Tanslate_Control(a);
                }
            }

        }
       
        /// <summary>
        /// Measures the widest integer part shown on any chart's left axis, then pads the format
        /// strings so narrower charts line up with the widest one.
        /// </summary>
        private void Adjust_axes()
        {
            // Slots 0–3 hold the maximum and slots 4–6–7 the minimum of charts 1–4, so index i and
            // i+4 belong to the same chart.
            double[] maxYvalue = new double[8];
            string[] valueformate = new string[] { "", "", "", "", "", "", "", "" };
            maxYvalue[0] = tChart1.Axes.Left.MaxYValue;
            maxYvalue[1] = tChart2.Axes.Left.MaxYValue;
            maxYvalue[2] = tChart3.Axes.Left.MaxYValue;
            maxYvalue[3] = tChart4.Axes.Left.MaxYValue;
            maxYvalue[4] = tChart1.Axes.Left.MinYValue;
            maxYvalue[5] = tChart2.Axes.Left.MinYValue;
            maxYvalue[6] = tChart3.Axes.Left.MinYValue;
            maxYvalue[7] = tChart4.Axes.Left.MinYValue;
            for(int i=0;i<maxYvalue.Length;i++)
            {
                valueformate[i] = ((int)maxYvalue[i]).ToString();
                // Casting to int truncates -0.5 to 0, which drops the minus sign; appending a
                // character makes "0-" count as two characters, like "-0".
                if(maxYvalue[i]<0 && maxYvalue[i]>-1)
                {
                    valueformate[i] += "-";
                }
            }
            int m;
            int m1,m2, m3;
            // Each m value is the wider of that chart's max and min texts; on a tie the min's
            // length is used, which is the same number.
            if(valueformate[0].Length>valueformate[4].Length)
            {
                m = valueformate[0].Length;
            }
            else
            {
                m = valueformate[4].Length;
            }
            if (valueformate[1].Length > valueformate[5].Length)
            {
                m1 = valueformate[1].Length;
            }
            else
            {
                m1 = valueformate[5].Length;
            }
            if (valueformate[2].Length > valueformate[6].Length)
            {
                m2 = valueformate[2].Length;
            }
            else
            {
                m2 = valueformate[6].Length;
            }
            if (valueformate[3].Length > valueformate[7].Length)
            {
                m3 = valueformate[3].Length;
            }
            else
            {
                m3 = valueformate[7].Length;
            }
            // Despite its name, minimum ends as the largest width, and op records which chart owns
            // it; on a tie the earlier chart is kept.
            int minimum = m;
            int op = 1;
            if(m1>minimum)
            {
                minimum = m1;
                op = 2;
            }
            if (m2>minimum)
            {
                minimum = m2;
                op = 3;
            }
            if (m3 > minimum)
            {
                minimum = m3;
                op = 4;
            }
            int middleAxis = 0;
            switch (op)
            {
                case 1:
                    middleAxis = tChart1.Axes.Left.Position;
                    break;
                case 2:
                    middleAxis = tChart2.Axes.Left.Position;
                    break;
                case 3:
                    middleAxis = tChart3.Axes.Left.Position;
                    break;
                case 4:
                    middleAxis = tChart4.Axes.Left.Position;
                    break;
            }

            String format = "0.0000;-0.0000";
            // The position difference is divided by 4.5 and one space is added per step; for a
            // difference of 10, i runs 1 and 2 (both below 2.22), giving two spaces.
            for (int i = 1; i < ((middleAxis - tChart1.Axes.Left.Position) / 4.5); i++)
            {
                tChart1.Axes.Left.Labels.ValueFormat = tChart1.Axes.Left.Labels.ValueFormat.Insert(0, " ");
            }
            // When chart 1's axis sits to the right of the reference axis, leading spaces are
            // removed instead, and removal stops once no leading space is left.
            for (int i = 1; i < (tChart1.Axes.Left.Position - middleAxis) / 4.5; i++)
            {
                if (tChart1.Axes.Left.Labels.ValueFormat.Length > 0 && tChart1.Axes.Left.Labels.ValueFormat[0] == ' ')
                {
                    tChart1.Axes.Left.Labels.ValueFormat = tChart1.Axes.Left.Labels.ValueFormat.Remove(0, 1);
                }
            }

            // The blank ends with minimum - m1 + 2 spaces: for m1 = 2 and minimum = 4, m1 becomes
            // 1, the loop adds three spaces to the starting one, and the result has four.
            if (m1 < minimum)
            {
                m1 = m1 - 1;
                string blank = " ";
                for (; m1 < minimum; m1++)
                {
                    blank = blank.Insert(0, " ");
                }
                // "0.0000;-0.0000" gives positive and negative values their own format sections,
                // and the leading spaces are printed literally before each label.
                tChart2.Axes.Left.Labels.ValueFormat = blank+format;
            }
            if (m2 < minimum)
            {
                m2 = m2 - 1;
                string blank = " ";
                for (; m2 < minimum; m2++)
                {
                    blank = blank.Insert(0, " ");
                }
                tChart3.Axes.Left.Labels.ValueFormat = blank + format;

            }
            if (m3 < minimum)
            {
                m3 = m3 - 1;
                string blank = " ";
                for (; m3 < minimum; m3++)
                {
                    blank = blank.Insert(0, " ");
                }
                tChart4.Axes.Left.Labels.ValueFormat = blank + format;

            }
           
        }

        private void Lable1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each text box writes its text straight into one chart's label format, replacing any
        /// padding that Adjust_axes applied.
        /// </summary>
        private void TextBox1_TextChanged(object sender, EventArgs e)
        {
            tChart1.Axes.Left.Labels.ValueFormat = ((TextBox)sender).Text;
        }
        private void TextBox2_TextChanged(object sender, EventArgs e)
        {

            tChart2.Axes.Left.Labels.ValueFormat = ((TextBox)sender).Text;
        }

        private void TextBox3_TextChanged(object sender, EventArgs e)
        {

            tChart3.Axes.Left.Labels.ValueFormat = ((TextBox)sender).Text;
        }

        private void TextBox4_TextChanged(object sender, EventArgs e)
        {
            tChart4.Axes.Left.Labels.ValueFormat = ((TextBox)sender).Text;
        }
        private void ECAM_panel_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling can move the chart axes, so the padding is computed again after every
            // scroll event.
            this.Adjust_axes();
        }
        private void DataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 means the column header was clicked, so there is no row to select.
            if (e.RowIndex < 0) /* if row is < 0 */
                return;

            else if (e.ColumnIndex == 0)
            {
                // Only clicks in the first column select the whole row.
                dataGridView1.Rows[e.RowIndex].Selected = true;

            }
        }
        private void TChart1_MouseClick(object sender, MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not when called from
            // the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }

}
