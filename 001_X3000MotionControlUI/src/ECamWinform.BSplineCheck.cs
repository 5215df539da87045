/*
 * Keeps the curve types in column 6 of the key grid consistent around B_SPLINE after a user edits
 * one row's curve type. Two flags carry the state. Act_B_SPLINE_type records that the grid is in
 * B_SPLINE mode, and CHANGE_ELSE_B_SPLINE_FLAGE is raised while the rows are rewritten in bulk.
 * Entering or leaving B_SPLINE mode needs an OK in a message box, and a cancel puts back
 * last_cell_data.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace X3000_MotionControlUI
{
    public partial class ECamWinform : UserControl
    {
/// <summary>
/// Returns false only when the user cancels a prompt, after the edited cell has been restored, and
/// returns true in every other case.
/// </summary>
private bool Detect_B_SPLINE_Selected (int row_index){
                gentypes = m_BNFrameworkIntf.CallFunction("ECAM.MessageBox_Tr");
                genfuncs = m_BNFrameworkIntf.CallFunction("common.GetGeneralFunctions");
                
                // The prompt appears only when B_SPLINE is chosen while the grid is not yet in
                // B_SPLINE mode and no bulk rewrite is running.
                if (dataGridView1.Rows[row_index].Cells[6].Value.ToString()=="B_SPLINE" && gentypes!=null && !CHANGE_ELSE_B_SPLINE_FLAGE && !Act_B_SPLINE_type) {
                        if( gentypes.MessageBox(m_BNFrameworkIntf,
                            TranslateCH("Make sure you want to change it to B_SPLINE?, and if you change it to B_SPLINE the curve type of the remaining keys will be set to B_SPLINE"),
                             TranslateCH("Modified to B_SPLINE"),gentypes.MSGBOX.MB_ICONQUESTION|gentypes.MSGBOX.MB_OKCANCEL)!=gentypes.MSGBOX.IDCANCEL) {
                            Act_B_SPLINE_type = true;
                            // The loop writes to rows from index 1 onward and leaves row 0 as it
                            // is. While the flag is raised, a call made for any row skips both
                            // branches and returns true.
                            CHANGE_ELSE_B_SPLINE_FLAGE = true;
                            //if need, change else to B_SPLINE
                            for (int idx=1;idx<dataGridView1.RowCount;idx+=1) {
                                dataGridView1.Rows[idx].Cells[6].Value = "B_SPLINE";
                            }
                            CHANGE_ELSE_B_SPLINE_FLAGE= false;
                            return true;
                        } else {
                            // Cancel puts back the value the cell held before the edit.
                            dataGridView1.Rows[row_index].Cells[6].Value = last_cell_data;
                            return false;
                        }
                } else if (Act_B_SPLINE_type && !CHANGE_ELSE_B_SPLINE_FLAGE) {
                    string curve_type = dataGridView1.Rows[row_index].Cells[6].Value.ToString();
                    // In B_SPLINE mode, choosing LINE or B_SPLINE needs no prompt and reaches the
                    // final return true.
                    if (curve_type!="LINE" && curve_type!="B_SPLINE") {
                        // The chosen type fills both %1 and %2.
                        var msg = genfuncs.FormatMsg(TranslateCH("Are you sure you want to change to '%1'? If modified, the curve type for the remaining keys will be set to '%2'"),curve_type,curve_type);
                        var msg2 = genfuncs.FormatMsg(TranslateCH("Modified to '%1'"),curve_type);
                        if( gentypes.MessageBox(m_BNFrameworkIntf,
                        msg,msg2,
                            gentypes.MSGBOX.MB_ICONQUESTION|gentypes.MSGBOX.MB_OKCANCEL)!=gentypes.MSGBOX.IDCANCEL) {
                                    // Confirming leaves B_SPLINE mode and gives the chosen type to
                                    // every row from index 1 on.
                                    Act_B_SPLINE_type = false;
                                    CHANGE_ELSE_B_SPLINE_FLAGE=true;
                                    //if need, reset to curve_type
                                    for (int idx=1;idx<dataGridView1.RowCount;idx+=1) {
                                        dataGridView1.Rows[idx].Cells[6].Value = curve_type;
                                    }
                                    CHANGE_ELSE_B_SPLINE_FLAGE= false;
                                    return true;
                                } else {
                                    dataGridView1.Rows[row_index].Cells[6].Value = last_cell_data;
                                    return false;
                                }
                    }
                } else {
                    return true;
                }
                return true;
        }
    }
}
