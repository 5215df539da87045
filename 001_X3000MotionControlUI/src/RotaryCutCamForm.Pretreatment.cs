/*
 * Builds a Real_para holding the first, second and third derivative columns of the cam grid, one
 * entry per point, with the point count taken from DataToStruct.
 */
using System;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class RotaryCutCamForm : Form
    {
        public Real_para Pre_treatment_for_profile(Byte CurveType)
        {
            Real_para UserCamdata = new Real_para();
            Input_varibles Rt = new Input_varibles();
            Rt = DataToStruct();
            Rt.Weight = new double[Rt.n];
            UserCamdata.DSDM = new double[Rt.n];
            UserCamdata.DDSDM = new double[Rt.n];
            UserCamdata.DDDSDM = new double[Rt.n];
            int Index = 0;
            // The grid must hold at least n rows, since each row from 0 to n-1 is read.
            while (Index < Rt.n)
            {
                UserCamdata.DSDM[Index] = Convert.ToDouble(dataGridView1.Rows[Index].Cells[3].Value);
                UserCamdata.DDSDM[Index] = Convert.ToDouble(dataGridView1.Rows[Index].Cells[4].Value);
                UserCamdata.DDDSDM[Index] = Convert.ToDouble(dataGridView1.Rows[Index].Cells[5].Value);
                Index++;
            }
            return UserCamdata;
        }
    }
}
