using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace X3000_MotionControlUI
{
    /// <summary>
    /// This Motion_Control_Winform class is user-defined Windows Form Control.
    /// This class is a event or function for Winform Control to use.
    /// </summary>
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        /// <summary>
        /// This is a event or function for Winform Control to use.
        /// </summary>
        /// <param name="sender">Acceess main WPF object.</param>
        /// <param name="e">Acceess event.</param>
        /// <param name="InitNum">The initial number of parameters.</param>
        /// <param name="MaxNum">Set the maximum value of the parameter.</param>
        /// <param name="MinNum">Set the minimum value of the parameter.</param>
        /// <param name="NumLenth">Set the length of the parameter.</param>
        /// <param name="path">Set the path of the parameter to be stored.</param>
        /// <param name="m_BNF">Access WPF object.</param>
        /// <param name="m_path">Acceess main XmlNode object.</param>
        public void TextBox_Leave(Object sender, EventArgs e
            , double InitNum, double MaxNum, double MinNum, uint NumLenth
            , string path, dynamic m_BNF, String m_path)
        {
            // An empty field takes InitNum and still passes through the length and range checks.
            if (((TextBox)sender).Text == "")
            {
                ((TextBox)sender).Text = Convert.ToString(InitNum);
            }
            if (((TextBox)sender).Text.IndexOf('.') == -1)//Exclude case with decimal point
            {
                // An overlong integer with no minus sign becomes MaxNum, and one with a minus sign
                // becomes MinNum.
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
            else//Include case with decimal point
            {
                // The count includes the point itself: "1.234" gives 5 - 1 = 4, so with NumLenth 3
                // it is replaced by MaxNum.
                if ((((TextBox)sender).Text.Length - ((TextBox)sender).Text.IndexOf('.')) > NumLenth && ((TextBox)sender).Text.IndexOf('-') == -1)
                {//If the input has too many decimal places, reset to the maximum value
                    ((TextBox)sender).Text = Convert.ToString(MaxNum);
                    m_BNF.MessageBox(TranslateCH_BNFrame("The maximum value is", m_BNF) + MaxNum + TranslateCH_BNFrame("Please standardize the input!", m_BNF));
                }
                else if ((((TextBox)sender).Text.Length - ((TextBox)sender).Text.IndexOf('.')) > NumLenth)
                {//A negative input with too many decimal places resets to the minimum value
                    ((TextBox)sender).Text = Convert.ToString(MinNum);
                    m_BNF.MessageBox(TranslateCH_BNFrame("The minimum value is", m_BNF) + MinNum + TranslateCH_BNFrame("Please standardize the input!", m_BNF));
                }
            }
            double num;
            // If the text does not parse, TryParse leaves num at 0, and that 0 then goes through
            // the range checks below.
            double.TryParse(((TextBox)sender).Text, out num);
            ((TextBox)sender).Text = num.ToString();
            if (num >= MinNum && num <= MaxNum)
            {
                // The stored key is m_path followed by path, and the value is the normalized text.
                m_BNF.DataSet(m_path + path, 0, ((TextBox)sender).Text);
            }
            else if (num < MinNum)
            {
                // The warning comes before the field is clamped, so the user sees the limit before
                // the text changes.
                m_BNF.MessageBox(TranslateCH_BNFrame("The minimum value is", m_BNF) + MinNum + TranslateCH_BNFrame("Please standardize the input!", m_BNF));
                ((TextBox)sender).Text = Convert.ToString(MinNum);
                m_BNF.DataSet(m_path + path, 0, ((TextBox)sender).Text);
            }
            else if (num > MinNum)
            {
                // This branch is reached when num is above MaxNum. The field is clamped and the
                // stored value matches the text shown.
                m_BNF.MessageBox(TranslateCH_BNFrame("The maximum value is", m_BNF) + MaxNum + TranslateCH_BNFrame("Please standardize the input!", m_BNF));
                ((TextBox)sender).Text = Convert.ToString(MaxNum);
                m_BNF.DataSet(m_path + path, 0, ((TextBox)sender).Text);
            }
        }
    }//Motion_Control_Winform class 
}//namespace 
