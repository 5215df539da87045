/*
 * COM-visible contract listing the ECam panel commands that ECamWinform exposes to outside
 * callers.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace X3000_MotionControlUI
{
    /// <summary>
    /// Each member maps to a public method of ECamWinform with the same name.
    /// </summary>
    [ComVisible(true)]
    public interface IECamWinform
    {
        void ECamControl_Btn_Config();

        void textBox_DisplayUpdate();
        void Btn_ECam_UseVirtualMaster_Check();
        void Btn_ECam_Connect();
        void Btn_ECam_Start();
        void Btn_ECam_Stop();
        void Btn_ECam_Suspend();
        void Btn_ECam_Reconfig();
        void Btn_ECam_Recovery();
        void Btn_ECam_SelfMotion_Check();
        void Btn_ECam_PSO_Check();
        void PSO_Start();
    }
}
