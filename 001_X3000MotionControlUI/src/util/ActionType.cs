/*
 * Names kinds of actions as a plain enum with no explicit values, so each member is an int counted
 * from zero in declaration order.
 */
namespace X3000_MotionControlUI.util
{
    public enum ActionType
    {
        /// <summary>
        /// TypeA is zero, so it is the value of any unset ActionType; adding or reordering members
        /// shifts every later number wherever these values are stored or cast to int.
        /// </summary>
        TypeA,
        TypeA1,
        TypeA2,
        TypeB1_M,
        TypeB2_M,
        TypeB3_M,
        TypeB4,
        TypeB5,
        TypeB6,
        TypeC2,
        TypeC2_Bit,
        TypeC2_C,
        TypeC2_D,
        TypeC2_Guide,
        TypeC2_C_List,
        TypeC2_M,
        TypeC3,
        TypeC3_Bit,
        TypeC3_Ch,
        TypeC3_Control,
        TypeC3_D,
        TypeC3_De,
        TypeC3_In,
        TypeC5,
        TypeC5_ComboBox,
        TypeC5_M,
        TypeC6,
        TypeC6_Ch,
        TypeC6_De,
        TypeC6_In,
        TypeC6_S,
        TypeC6_TextBox,
        Type_ComboBox,
        Type_ComboBox_encoder,
        Type_ComboBox_Setup,
        Type_ComboBox_motor,
        Type_ComboBox_TextBox,
        TypeE3,
        Type_Level,
        Type_TextBox,
        Type_TextBox_Setup,
        Type_TextBox_Setup_encoder,
        Type_TextBox_Setup_motor,
        Type_TextBoxs1,
        Type_TextBoxs1_motor,
        Type_TextBoxs2,
        Type_Trace,
        Type_Trace_Control,
        Type_Trace_Define,
        Type_Trace2,
        TypeE4,
        TypeE5,
        Type_A5,
        OTHER
    }
}
