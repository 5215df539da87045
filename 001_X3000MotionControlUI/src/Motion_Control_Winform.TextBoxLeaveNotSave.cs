/*
 * Checks a numeric TextBox when it loses focus. Empty text falls back to the initial value, and
 * over-long text is replaced by the maximum or minimum. The result is then parsed and clamped into
 * [MinNum, MaxNum]. Each replacement shows a translated message through m_BNF.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ECATCfg;

namespace X3000_MotionControlUI
{
	public partial class Motion_Control_Winform : System.Windows.Forms.UserControl, IMotion_Control_Winform
    {
        /// <summary>
        /// TextBox失去光标并检查范围，若非检查范围内则复原初始值
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">发送数据</param>
        /// <param name="i_InitNum">TextBox初始值</param>
        /// <param name="i_MaxNum">TextBox最大值</param>
        /// <param name="i_MinNum">TextBox最小值</param>
        /// <param name="m_BNF">多语言都撰写当前页面资料</param>
        /// NumLenth 数值法定无条件进位的位数（小数点前进位）
        public void TextBox_Leave_NotSave(object sender, System.EventArgs e, double InitNum, double MaxNum, double MinNum, uint NumLenth, string path, dynamic m_BNF, string m_path)
        {
            // Empty text becomes InitNum, so the later parse and range check run on the initial
            // value rather than on 0.
            if (((TextBox)sender).Text == "")
            {
                ((TextBox)sender).Text = Convert.ToString(InitNum);
            }
            if (((TextBox)sender).Text.IndexOf('.') == -1)//檢查小數點"不存在"的狀況
            {
                // Length counts every character, so with NumLenth 3 the text "12345" is too long
                // and becomes MaxNum; text containing '-' goes to MinNum instead.
                if (((TextBox)sender).Text.Length > NumLenth && ((TextBox)sender).Text.IndexOf('-') == -1)
                {
                    ((TextBox)sender).Text = Convert.ToString(MaxNum);
                    m_BNF.MessageBox(TranslateCH_BNFrame("The maximum value is", m_BNF) + MaxNum + TranslateCH_BNFrame("Please standardize the input!", m_BNF));
                }
                else if (((TextBox)sender).Text.Length > NumLenth)
                {
                    ((TextBox)sender).Text = Convert.ToString(MinNum);
                    m_BNF.MessageBox(TranslateCH_BNFrame("The minimum value is", m_BNF) + MinNum + TranslateCH_BNFrame("Please standardize the input!", m_BNF));
                }
            }
            else//檢查小數點"存在"的狀況
            {
                // Length minus the dot's index counts the dot plus the digits after it: "1.234"
                // gives 5 - 1 = 4, which exceeds NumLenth 3 and becomes MaxNum.
                if (((TextBox)sender).Text.Length - ((TextBox)sender).Text.IndexOf('.') > NumLenth)
                {
                    ((TextBox)sender).Text = Convert.ToString(MaxNum);
                    m_BNF.MessageBox(TranslateCH_BNFrame("The maximum value is", m_BNF) + MaxNum + TranslateCH_BNFrame("Please standardize the input!", m_BNF));
                }
            }

            double value;
            // If parsing fails, value stays 0, so unparsable text is written back as "0" and then
            // range-checked; writing value.ToString() back also turns "007" into "7".
            double.TryParse(((TextBox)sender).Text, out value);
            ((TextBox)sender).Text = value.ToString();
            // After a length replacement the text already holds MaxNum or MinNum, so this check
            // passes with no second message.
            if (value >= MinNum && value <= MaxNum)
            {
                //無動作
            }
            else if (value < MinNum)
            {
                m_BNF.MessageBox(TranslateCH_BNFrame("The minimum value is", m_BNF) + MinNum + TranslateCH_BNFrame("Please standardize the input!", m_BNF));
                ((TextBox)sender).Text = Convert.ToString(MinNum);
            }
            else if (value > MinNum)
            {
                // Reached only when value is neither in range nor below MinNum, i.e. above MaxNum.
                m_BNF.MessageBox(TranslateCH_BNFrame("The maximum value is", m_BNF) + MaxNum + TranslateCH_BNFrame("Please standardize the input!", m_BNF));
                ((TextBox)sender).Text = Convert.ToString(MaxNum);
            }
        }
    }
}
