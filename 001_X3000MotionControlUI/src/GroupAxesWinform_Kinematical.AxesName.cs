/*
 * Collects the attribute name and value pairs of the first group node's master-axis mapping and
 * gantry-slave-axis mapping into one two-row table.
 */
using System.Windows.Forms;
using System.Xml.XPath;
using ECATCfg;

namespace X3000_MotionControlUI
{
public partial class GroupAxesWinform : UserControl, IGroupAxesWinform
{
        private string[,] getAllAxseNameDistribute()
        {
            int n_Count = 0;
            int m_Count = 0;
            // Row 0 holds attribute values and row 1 the matching attribute names; there are twice
            // as many columns as grid rows, and unused columns stay null.
            string[,] allAxseNameDistribute = new string[2, KinAxesName_dataGridView.RowCount * 2];

            var mac_Node = GroupNodePath[0].selectSingleNode(KinematicsNodeString.Kinematics_Interconnection_MappingMasterAxis);
            while (mac_Node.attributes.length > n_Count)
            {
                allAxseNameDistribute[0, n_Count] = mac_Node.getAttribute(mac_Node.attributes[n_Count].name);
                allAxseNameDistribute[1, n_Count] = mac_Node.attributes[n_Count].name;
                n_Count++;
            }
            var ax_Node = GroupNodePath[0].selectSingleNode(KinematicsNodeString.Kinematics_Interconnection_GantrySlaveAxis);
            while (ax_Node.attributes.length > m_Count)
            {
                // Slave-axis pairs continue after the master-axis ones, so with three master
                // attributes the first slave attribute lands in column 3.
                allAxseNameDistribute[0, n_Count + m_Count] = ax_Node.getAttribute(ax_Node.attributes[m_Count].name);
                allAxseNameDistribute[1, n_Count + m_Count] = ax_Node.attributes[m_Count].name;
                m_Count++;
            }
            return allAxseNameDistribute;
        }
    }
}
