/*
 * Loads an ECAM_From settings record into this control: SetData takes a base data path, reads each
 * attribute under ECAM_From through m_BNFrameworkIntf.DataGet and copies it into the matching text
 * box, check box, radio button or combo box. The compile type picks one of three radio buttons and
 * whether element_comBoBoxEx is enabled. SetData then copies the four range texts into fields,
 * disables Apply and OK, and passes panel1 to Tanslate_Control.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.CSharp.RuntimeBinder;

namespace X3000_MotionControlUI
{
	public partial class EcamCaption : UserControl, IEcamCaption
    {
        public void SetData(object data)
        {
            // data must be a string; any other value makes m_datapath null, and the EndsWith call
            // below then throws.
            m_datapath = data as string;
            // A trailing slash is added so paths join correctly, e.g. "Axis1" becomes "Axis1/",
            // giving "Axis1/ECAM_From/@MasterStart".
            if (!m_datapath.EndsWith("/"))
            {
                m_datapath += "/";
            }
            MasterStart_textBox.Text = (string)m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@MasterStart", 0);
            MasterEnd_textBox.Text = (string)m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@MasterEnd", 0);
            SlaveStart_textBox.Text = (string)m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SlaveStart", 0);
            SlaveEnd_textBox.Text = (string)m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SlaveEnd", 0);
            SmoothOver_checkBox.Checked = Convert.ToBoolean(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SmoothOver", 0));
            SlaveCycle_textBox5.Text = (string)m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SlaveCycle", 0);
            Position_checkBox.Checked = Convert.ToBoolean(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@Position", 0));
            Velocity_checkBox.Checked = Convert.ToBoolean(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@Velocity", 0));
            Acc_checkBox.Checked = Convert.ToBoolean(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@Acc", 0));
            Jerk_checkBox.Checked = Convert.ToBoolean(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@Jerk", 0));

            // The three compile-type checks are independent; a value matching none leaves the
            // radio buttons and the combo box's enabled state as they were.
            if ((bool)(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@CompileType", 0) == "polynomial"))
            {
                CompileType_radioButton1.Checked = true;
                element_comBoBoxEx.Enabled = false;
            }
            if ((bool)(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@CompileType", 0) == "array1"))
            {
                CompileType_radioButton2.Checked = true;
                element_comBoBoxEx.Enabled = true;
            }
            if ((bool)(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@CompileType", 0) == "array2"))
            {
                CompileType_radioButton3.Checked = true;
                element_comBoBoxEx.Enabled = true;
            }
            element_comBoBoxEx.Text = (string)m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@element", 0);

            // These fields take the range texts as they stand after loading.
            MasterStartValue = MasterStart_textBox.Text;
            MasterEndValue = MasterEnd_textBox.Text;
            SlaveStartValue = SlaveStart_textBox.Text;
            SlaveEndValue = SlaveEnd_textBox.Text;

            Apply_button.Enabled = false;
            OK_button.Enabled = false;

            Tanslate_Control(panel1);
        }
    }
}
