/*
 * Holds shared settings for the motion control form as public static fields: a row height, an
 * EtherCAT count limit, a placeholder label, and XPath-style path strings that name elements and
 * attributes in an axis configuration document. The paths are grouped by section: base axis setup,
 * encoder process data, unit conversion, mode parameters, origin return and debug settings. Every
 * field is static and none is readonly, so an assignment anywhere changes the value for every user
 * of the class in the process.
 */
using System;
using System.Windows.Forms;



namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform
    {
        #region 变量定义
        public static int tableLayoutPaneListHeight = 36;
        /// <summary>
        /// Holds the limit of 64 as a plain int rather than a constant, so code that sizes arrays
        /// or loops from it picks up any reassignment.
        /// </summary>
        public static int MAX_EtherCAT_NUM = 64;
        /// <summary>
        /// Placeholder text for a channel with no assignment; code that checks for it should
        /// compare against this field rather than a copied literal, so both stay in step.
        /// </summary>
        public static String UNASSIGNED_CH_EN = "<未分配>";

        /// <summary>
        /// These paths have no leading slash, so in XPath terms they resolve relative to whatever
        /// node they are evaluated against, not from the document root.
        /// </summary>
        public static String InputDevice_Path = @"AxisBaseSetUp/InputDevice";
        public static String OutputDevice_Path = @"AxisBaseSetUp/OutputDevice";
        public static String AutoIncrAddr_Path = @"AxisBaseSetUp/AutoIncrAddr";
        public static String AxisType_Path = @"AxisBaseSetUp/AxisType";
        public static String VirtualAxisMode_Path = @"AxisBaseSetUp/VirtualAxisMode";
        public static String AutomaticMapping_Path = @"AxisBaseSetUp/AutomaticMapping";


        /* EncoderPDO */
        public static String EncoderEnable_Path = @"AxisBaseSetUp/ProcessDataMapping/EncoderPDO/Input/@Enable";
        public static String EncoderDirection_Path = @"AxisBaseSetUp/ProcessDataMapping/EncoderPDO/Input/@Direction";
        public static String EncoderPresetValue_Path = @"AxisBaseSetUp/ProcessDataMapping/EncoderPDO/Input/@PresetValue";
        /// <summary>
        /// Unlike the encoder paths above it, this one addresses an attribute under the Output
        /// element.
        /// </summary>
        public static String EncoderCurrentCountValue_Path = @"AxisBaseSetUp/ProcessDataMapping/EncoderPDO/Output/@CurrentCountValue";


        //单位换算设置

        public static String Reverse_Path = @"UnitConversionSet/Reverse";
        public static String MotorPulsePerCyc_Path = @"UnitConversionSet/MotorPulsePerCyc";
        public static String WorkbenchMoveCyc_Path = @"UnitConversionSet/WorkbenchMoveCyc";
        public static String WorkbenchMoveCyc2_Path = @"UnitConversionSet/WorkbenchMoveCyc2";
        public static String GearRatioNumerator_Path = @"UnitConversionSet/GearRatioNumerator";
        public static String GearRatioDenominator_Path = @"UnitConversionSet/GearRatioDenominator";
        /// <summary>
        /// This field and the next have no _Path suffix and point into
        /// ModeParameterSet/SoftwareLimit even though they are declared among the unit conversion
        /// paths, so they must be looked up by these exact names.
        /// </summary>
        public static String NegativeEnable = "ModeParameterSet/SoftwareLimit/NegativeEnable";
        public static String PositiveEnable = "ModeParameterSet/SoftwareLimit/PositiveEnable";
        public static string NUseGearbox_Path = @"UnitConversionSet/NUseGearbox";

        //模式参数设置
        public static string ModeSetting_Path = @"ModeParameterSet/ModeSetting";
        public static string EncoderModeSelection_Path = @"ModeParameterSet/EncoderModeSelection";
        /// <summary>
        /// Several mode paths go three levels deep, grouping values under sub-elements such as
        /// SoftwareErrorResponse, ThresholdSetting and AxisSpeedSetting.
        /// </summary>
        public static string LimitDeceleration_Path = @"ModeParameterSet/SoftwareErrorResponse/LimitDeceleration";
        public static string AxisErrorDeceleration_Path = @"ModeParameterSet/SoftwareErrorResponse/AxisErrorDeceleration";
        public static string FollowTheErrorThreshold_Path = @"ModeParameterSet/ThresholdSetting/FollowTheErrorThreshold";
        public static string VelocityEndThreshold_Path = @"ModeParameterSet/ThresholdSetting/VelocityEndThreshold";
        public static string MaximumVelocity_Path = @"ModeParameterSet/AxisSpeedSetting/MaximumVelocity";
        public static string MaximumAcceleration_Path = @"ModeParameterSet/AxisSpeedSetting/MaximumAcceleration";
        public static string JogMaximumVelocity_Path = @"ModeParameterSet/AxisSpeedSetting/JogMaximumVelocity";
        public static string PositiveTorqueMaximum_Path = @"ModeParameterSet/TorqueSetting/PositiveTorqueMaximum";
        public static string NegativeTorqueMaximum_Path = @"ModeParameterSet/TorqueSetting/NegativeTorqueMaximum";
        public static string CollisionLimitsErrorStopState_Path = @"ModeParameterSet/CollisionLimitsErrorStopState";
        /// <summary>
        /// These HardwareLimitLogic paths are separate from the OriginReturnSetting PositiveLimit
        /// and NegativeLimit paths below, and the two pairs address different elements.
        /// </summary>
        public static string HardwarePositiveLimit_Path = @"ModeParameterSet/HardwareLimitLogic/HardwarePositiveLimit";
        public static string HardwareNegativeLimit_Path = @"ModeParameterSet/HardwareLimitLogic/HardwareNegativeLimit";


        //原点复位设置
        public static String OriginSignal_Path = @"OriginReturnSetting/OriginSignal";
        public static String Zsignal_Path = @"OriginReturnSetting/Zsignal";
        public static String PositiveLimit_Path = @"OriginReturnSetting/PositiveLimit";
        public static String NegativeLimit_Path = @"OriginReturnSetting/NegativeLimit";
        public static String OriginReturnDirection_Path = @"OriginReturnSetting/OriginReturnDirection";
        public static String OriginInputDetection_Path = @"OriginReturnSetting/OriginInputDetection";
        public static String OriginReturnsList_Path = @"OriginReturnSetting/OriginReturnsList";

        public static String HomingMode_Path = @"OriginReturnSetting/HomingMode";
        public static String OriginReturnVelocity_Path = @"OriginReturnSetting/OriginReturnVelocity";
        public static String OriginReturnAcceleration_Path = @"OriginReturnSetting/OriginReturnAcceleration";
        public static String ReturnOForiginApproachVelocity_Path = @"OriginReturnSetting/ReturnOForiginApproachVelocity";
        public static String TimeoutOForiginReturn_Path = @"OriginReturnSetting/TimeoutOForiginReturn";
        //调试设置
        public static string PresetPosition_Path = @"DebugSet/PresetPosition";
        /// <summary>
        /// The debug paths sit under DebugSet, a top-level section separate from the origin return
        /// settings.
        /// </summary>
        public static string OriginMigration_Path = @"DebugSet/OriginMigration";
        public static string PositiveJog_Path = @"DebugSet/PositiveJog";
        public static string NegativeJog_Path = @"DebugSet/NegativeJog";
        public static string ControlMode_Path = @"DebugSet/ControlMode";
        #endregion



    }
}
