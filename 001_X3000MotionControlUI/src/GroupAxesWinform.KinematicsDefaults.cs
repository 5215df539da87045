/*
 * Resets the kinematics sections of the current group's project node to defaults that depend on
 * the selected model name. The single method works from GroupNodePath[0], finds six child nodes by
 * path constants, clears each one with removeAllAttribute and, for the two gantry models, fills
 * them again with default basic, axis mapping, gantry, deviation and geometry attributes. The
 * three-axis gantry branch writes axes A1 to A3. The branch for names containing the KIN_GANTRY3_C
 * label adds axis A4 and a C-axis range, and any other name leaves all six nodes without
 * attributes. Nothing runs while LOADGROUPAXSE is set or GroupNodePath is null, and every branch
 * that runs marks the framework's project as modified.
 */
using ECATCfg;
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Linq;
using System.Runtime.InteropServices;

namespace X3000_MotionControlUI
{
    /// <summary>
    /// Group Axes
    /// </summary>
    public partial class GroupAxesWinform : UserControl, IGroupAxesWinform
    {
        /// <summary>
        /// name must be non-null, since Contains is called on it without a check, and GroupNodePath
        /// must hold at least one node because only element 0 is used.
        /// </summary>
        private void CreateData_to_PRJ(string name)
        {
            // While LOADGROUPAXSE is true, or no group node is available, the method returns
            // without touching any attribute or the modified flag.
            if (!LOADGROUPAXSE && GroupNodePath != null)
            {
                // root is only a working reference here; every branch points it at a section node
                // before writing to it.
                var root = GroupNodePath[0];
                // The model is matched by substring against the translated label, so the match
                // follows the current UI language; names with the KIN_GANTRY3_C label do not count.
                if ((name.Contains(logiclabInterface.Translate("KIN_GANTRY3"))
                        && !name.Contains(logiclabInterface.Translate("KIN_GANTRY3_C"))))
                {
                    root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_BasicParameters);
                    // Each section is cleared before it is filled, so keys from the previously
                    // chosen model do not linger; switching from the KIN_GANTRY3_C model to this
                    // one removes A4, Cmax and Cmin.
                    removeAllAttribute(root);

                    // name is written as the number 0, while the four basic fields start as empty
                    // strings.
                    root.setAttribute("name", 0);
                    root.setAttribute("TypeOfKinematics", "");
                    root.setAttribute("Position", "");
                    root.setAttribute("Velocity", "");
                    root.setAttribute("Angle", "");
                    root.setAttribute("AngularVelocity", "");

                    root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Interconnection_MappingMasterAxis);
                    removeAllAttribute(root);
                    // Each of the three axes starts with the literal text "<Undistributed>" as its
                    // master mapping.
                    root.setAttribute("A1", "<Undistributed>");
                    root.setAttribute("A2", "<Undistributed>");
                    root.setAttribute("A3", "<Undistributed>");

                    root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Interconnection_UseGantry);
                    removeAllAttribute(root);
                    // Gantry coupling starts switched off for all three axes, stored as the
                    // strings "false".
                    root.setAttribute("A1", "false");
                    root.setAttribute("A2", "false");
                    root.setAttribute("A3", "false");

                    root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Interconnection_GantrySlaveAxis);
                    removeAllAttribute(root);
                    // Slave axes use the same "<Undistributed>" text as the master mapping, so
                    // neither side has an assignment yet.
                    root.setAttribute("A1", "<Undistributed>");
                    root.setAttribute("A2", "<Undistributed>");
                    root.setAttribute("A3", "<Undistributed>");

                    root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Interconnection_Deviation);
                    removeAllAttribute(root);
                    // Each axis gets a default deviation of 0.1, stored as text.
                    root.setAttribute("A1", "0.1");
                    root.setAttribute("A2", "0.1");
                    root.setAttribute("A3", "0.1");

                    root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Geometry);
                    removeAllAttribute(root);
                    
                    // The four lengths L1, L2, L3 and LF all default to 1000.
                    root.setAttribute("L1", 1000);
                    root.setAttribute("L2", 1000);
                    root.setAttribute("L3", 1000);
                    root.setAttribute("LF", 1000);

                    // The workspace limits are symmetric around zero: X from -200 to 200 (span
                    // 400), Y from -350 to 350 (span 700) and Z from -250 to 250 (span 500).
                    root.setAttribute("Xmax", 200);
                    root.setAttribute("Xmin", -200);
                    root.setAttribute("Ymax", 350);
                    root.setAttribute("Ymin", -350);
                    root.setAttribute("Zmax", 250);
                    root.setAttribute("Zmin", -250);

                    // Setting ModifiedFlag tells the framework that the project changed after the
                    // rewrite.
                    m_BNFrameworkIntf.ModifiedFlag = true;
                }
                else
                {
                    // This branch is reached for names containing the KIN_GANTRY3_C label, which
                    // the first test excludes, and it repeats the three-axis defaults with a
                    // fourth axis added.
                    if (name.Contains(logiclabInterface.Translate("KIN_GANTRY3_C")))
                    {

                        root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_BasicParameters);
                        removeAllAttribute(root);
                        root.setAttribute("name", 0);
                        root.setAttribute("TypeOfKinematics", "");
                        root.setAttribute("Position", "");
                        root.setAttribute("Velocity", "");
                        root.setAttribute("Angle", "");
                        root.setAttribute("AngularVelocity", "");

                        root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Interconnection_MappingMasterAxis);
                        removeAllAttribute(root);
                        root.setAttribute("A1", "<Undistributed>");
                        root.setAttribute("A2", "<Undistributed>");
                        root.setAttribute("A3", "<Undistributed>");
                        // A4 is the extra axis this model has over the three-axis variant, with
                        // the same unassigned default.
                        root.setAttribute("A4", "<Undistributed>");

                        root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Interconnection_UseGantry);
                        removeAllAttribute(root);
                        root.setAttribute("A1", "false");
                        root.setAttribute("A2", "false");
                        root.setAttribute("A3", "false");
                        root.setAttribute("A4", "false");

                        root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Interconnection_GantrySlaveAxis);
                        removeAllAttribute(root);
                        root.setAttribute("A1", "<Undistributed>");
                        root.setAttribute("A2", "<Undistributed>");
                        root.setAttribute("A3", "<Undistributed>");
                        root.setAttribute("A4", "<Undistributed>");

                        root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Interconnection_Deviation);
                        removeAllAttribute(root);
                        root.setAttribute("A1", "0.1");
                        root.setAttribute("A2", "0.1");
                        root.setAttribute("A3", "0.1");
                        // Unlike A1 to A3, A4 gets the text " /" instead of a numeric deviation
                        // value.
                        root.setAttribute("A4", " /");

                        root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Geometry);
                        removeAllAttribute(root);

                        root.setAttribute("L1", 1000);
                        root.setAttribute("L2", 1000);
                        root.setAttribute("L3", 1000);
                        root.setAttribute("LF", 1000);

                        root.setAttribute("Xmax", 200);
                        root.setAttribute("Xmin", -200);
                        root.setAttribute("Ymax", 350);
                        root.setAttribute("Ymin", -350);
                        root.setAttribute("Zmax", 250);
                        root.setAttribute("Zmin", -250);
                        // The C range runs from -360 to 360, a span of 720, on top of the same X,
                        // Y and Z limits as the three-axis model.
                        root.setAttribute("Cmax", 360);
                        root.setAttribute("Cmin", -360);

                        m_BNFrameworkIntf.ModifiedFlag = true;
                    }
                    else
                    {
                        // For any model name that matches neither gantry label, each of the six
                        // sections is only cleared and no defaults are written.
                        root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_BasicParameters);
                        removeAllAttribute(root);

                        root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Interconnection_MappingMasterAxis);
                        removeAllAttribute(root);

                        root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Interconnection_UseGantry);
                        removeAllAttribute(root);

                        root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Interconnection_GantrySlaveAxis);
                        removeAllAttribute(root);

                        root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Interconnection_Deviation);
                        removeAllAttribute(root);

                        root = GroupNodePath[0].selectSingleNode(GroupAxesWinform.KinematicsNodeString.Kinematics_Geometry);
                        removeAllAttribute(root);

                        // The project is still flagged as modified, because the clearing itself
                        // changed the stored data.
                        m_BNFrameworkIntf.ModifiedFlag = true;
                    }

                }
            }
        }
    }
}
