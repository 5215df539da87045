/*
 * Holds XPath-style path strings for the kinematics settings under a group node, plus a small
 * helper for editing a node's attributes. KinematicsNodeString lists element paths only.
 * KinematicsXPathString repeats several of them and adds attribute paths, marked with "@", for the
 * name, dynamics limits, object coordinate system and tool offsets. Node holds a group node
 * reference and uses late binding to set, remove or clear attributes on whatever node object it is
 * given.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DataTable = System.Data.DataTable;

namespace X3000_MotionControlUI
{
    public partial class GroupAxesWinform : UserControl, IGroupAxesWinform
    {
        /// <summary>
        /// Element paths below the group node. Dynamics, ObjectCoordinateSystem and Tool appear
        /// here as whole elements; KinematicsXPathString reaches into their attributes instead.
        /// These are mutable static fields, not constants, so any code can reassign them.
        /// </summary>
        public struct KinematicsNodeString
        {
            public static string Kinematics = "Kinematics";
            public static string Kinematics_BasicParameters = "Kinematics/BasicParameters";
            public static string Kinematics_Interconnection = "Kinematics/Interconnection";
            public static string Kinematics_Interconnection_MappingMasterAxis = "Kinematics/Interconnection/MappingMasterAxis";
            public static string Kinematics_Interconnection_GantrySlaveAxis = "Kinematics/Interconnection/GantrySlaveAxis";
            public static string Kinematics_Interconnection_Deviation = "Kinematics/Interconnection/Deviation";
            public static string Kinematics_Interconnection_UseGantry = "Kinematics/Interconnection/UseGantry";
            public static string Kinematics_Geometry = "Kinematics/Geometry";
            public static string Kinematics_ConveyorBeltTracking = "Kinematics/ConveyorBeltTracking";
            public static string Kinematics_Dynamics = "Kinematics/Dynamics";
            public static string Kinematics_CoordinateSystemOfTheKinematics = "Kinematics/CoordinateSystemOfTheKinematics";
            public static string Kinematics_ObjectCoordinateSystem = "Kinematics/ObjectCoordinateSystem";
            public static string Kinematics_Tool = "Kinematics/Tool";

        }

        public struct KinematicsXPathString
        {
            /// <summary>
            /// Unlike Kinematics in KinematicsNodeString, this value ends with a slash, so the two
            /// are not interchangeable strings.
            /// </summary>
            public static string Kinematics = "Kinematics/";
            public static string Kinematics_name = "Kinematics/@name";
            public static string Kinematics_BasicParameters = "Kinematics/BasicParameters";
            public static string Kinematics_Interconnection = "Kinematics/Interconnection";
            public static string Kinematics_Interconnection_MappingMasterAxis = "Kinematics/Interconnection/MappingMasterAxis";
            public static string Kinematics_Interconnection_UseGantry = "Kinematics/Interconnection/UseGantry";
            public static string Kinematics_Interconnection_GantrySlaveAxis = "Kinematics/Interconnection/GantrySlaveAxis";
            public static string Kinematics_Interconnection_Deviation = "Kinematics/Interconnection/Deviation";
            public static string Kinematics_Geometry = "Kinematics/Geometry";
            public static string Kinematics_ConveyorBeltTracking = "Kinematics/ConveyorBeltTracking";
            /// <summary>
            /// DynamicsSelect sits alongside the numeric motion values and the Max* limits as
            /// attributes of one Dynamics element.
            /// </summary>
            public static string Kinematics_Dynamics_DynamicsSelect = "Kinematics/Dynamics/@DynamicsSelect";
            public static string Kinematics_Dynamics_Vel = "Kinematics/Dynamics/@Vel";
            public static string Kinematics_Dynamics_AccDec = "Kinematics/Dynamics/@AccDec";
            public static string Kinematics_Dynamics_Dec = "Kinematics/Dynamics/@Dec";
            public static string Kinematics_Dynamics_Jerk = "Kinematics/Dynamics/@Jerk";
            public static string Kinematics_Dynamics_MaxVel = "Kinematics/Dynamics/@MaxVel";
            public static string Kinematics_Dynamics_MaxAcc = "Kinematics/Dynamics/@MaxAcc";
            public static string Kinematics_Dynamics_MaxAccDec = "Kinematics/Dynamics/@MaxAccDec";
            public static string Kinematics_Dynamics_MaxDec = "Kinematics/Dynamics/@MaxDec";
            public static string Kinematics_Dynamics_MaxJerk = "Kinematics/Dynamics/@MaxJerk";
            public static string Kinematics_CoordinateSystemOfTheKinematics = "Kinematics/CoordinateSystemOfTheKinematics";
            /// <summary>
            /// The six position and turn attributes for X, Y, Z and A, B, C here are repeated below
            /// for Tool. Only the parent element differs.
            /// </summary>
            public static string Kinematics_ObjectCoordinateSystem_Pos_X = "Kinematics/ObjectCoordinateSystem/@Pos_X";
            public static string Kinematics_ObjectCoordinateSystem_Pos_Y = "Kinematics/ObjectCoordinateSystem/@Pos_Y";
            public static string Kinematics_ObjectCoordinateSystem_Pos_Z = "Kinematics/ObjectCoordinateSystem/@Pos_Z";
            public static string Kinematics_ObjectCoordinateSystem_Turn_A = "Kinematics/ObjectCoordinateSystem/@Turn_A";
            public static string Kinematics_ObjectCoordinateSystem_Turn_B = "Kinematics/ObjectCoordinateSystem/@Turn_B";
            public static string Kinematics_ObjectCoordinateSystem_Turn_C = "Kinematics/ObjectCoordinateSystem/@Turn_C";
            public static string Kinematics_Tool_Pos_X = "Kinematics/Tool/@Pos_X";
            public static string Kinematics_Tool_Pos_Y = "Kinematics/Tool/@Pos_Y";
            public static string Kinematics_Tool_Pos_Z = "Kinematics/Tool/@Pos_Z";
            public static string Kinematics_Tool_Turn_A = "Kinematics/Tool/@Turn_A";
            public static string Kinematics_Tool_Turn_B = "Kinematics/Tool/@Turn_B";
            public static string Kinematics_Tool_Turn_C = "Kinematics/Tool/@Turn_C";

        }

        private partial class Node
        {
            /// <summary>
            /// Typed as object, so callers need a cast or dynamic access before reaching node
            /// members.
            /// </summary>
            public object groupNode;

            /// <summary>
            /// The node is dynamic, so attributes, length and removeAttribute are resolved at run
            /// time. A node without those members fails with a binder exception, not a compile
            /// error.
            /// </summary>
            public void removeAllAttribute(dynamic node)
            {
                // Always removes whatever is at index 0, because removing an attribute shifts the
                // rest down. For attributes a, b, c this removes a, then b, then c. A rising index
                // would skip every second attribute. With no attributes, the loop does nothing.
                while (node.attributes.length > 0)
                {
                    node.removeAttribute(node.attributes[0].name);
                }
            }

            /// <summary>
            /// setAttribute adds the attribute if it is absent and overwrites its value if it
            /// already exists.
            /// </summary>
            public void addAttribute(dynamic node, string attributeName, string attributeValue)
            {
                node.setAttribute(attributeName, attributeValue);
            }

            /// <summary>
            /// Returns true only if an attribute with that exact name was found and removed, and
            /// false otherwise, including when the node has no attributes.
            /// </summary>
            public bool removeAttribute(dynamic node, string attributeName)
            {
                for (int index = 0; index < node.attributes.length; index++)
                {
                    // When name yields a string, == compares it as an exact, case-sensitive string
                    // match.
                    if (node.attributes[index].name == attributeName)
                    {
                        // Returning right after the removal keeps the loop from reading the
                        // collection after it has changed.
                        node.removeAttribute(attributeName);
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
