/*
 * Declares data types used by the motion-control user control: a private error-code enum with
 * explicitly numbered groups that leave gaps, a public axis-state enum, and a public struct
 * holding one axis's commanded and actual motion values, gains and limit flags. None of these
 * types has behaviour; they only give names to numbers and a layout to fields.
 */
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        /// <summary>
        /// Private, so only code inside Motion_Control_Winform can name it. Every member has an
        /// explicit value, so an integer code cast to this type maps directly to its member.
        /// Numbers between the groups (for example 10 to 15 or 23 to 255) are still valid casts but
        /// are undefined: Enum.IsDefined returns false for them and ToString yields the bare
        /// number.
        /// </summary>
        private enum AxisErrorCode
        {
            /// <summary>
            /// Zero is the only success value, and it is also what an uninitialised AxisErrorCode
            /// field holds.
            /// </summary>
            MC_ERRORCODE_GOOD = 0,

            // Parameter Check  1-15: EtherCAT  Error code
            MC_ERRORCODE_AXISNOTEXIST = 1,
            MC_ERRORCODE_AXISTYPRNOTMATCH = 2,
            MC_ERRORCODE_AXISQUEUEFULL = 3,
            MC_ERRORCODE_AXISENCODEROVERFLOW = 4,  ///< 24b encoder overflow
            MC_ERRORCODE_AXISPOWEROFF = 5,
            MC_ERRORCODE_AXISPOWERON = 6,
            MC_ERRORCODE_FREQUENCYILLEGAL = 7,
            MC_ERRORCODE_AXISBUSY = 8,  ///< Axis is in busy
            MC_ERRORCODE_FAILEDTOBUFFER = 9,



            /// <summary>
            /// Codes 16 to 22 report an option value that is not allowed, such as the buffer mode,
            /// direction, execution mode, source, override, shifting mode or control mode.
            /// </summary>
            MC_ERRORCODE_BUFFERMODEILLEGAL = 16,
            MC_ERRORCODE_DIRECTIONEILLEGAL = 17,
            MC_ERRORCODE_EXCUTIONMODEILLEGAL = 18,
            MC_ERRORCODE_SOURCEILLEGAL = 19,
            MC_ERRORCODE_OVERRIDEILLEGAL = 20,
            MC_ERRORCODE_SHIFTINGMODEILLEGAL = 21,
            MC_ERRORCODE_CONTROLMODEILLEGAL = 22,





            //% 轴参数错误 %//
            MC_ERRORCODE_POSILLEGAL = 256,           ///< Position not allowed
            MC_ERRORCODE_ACCILLEGAL = 257,       ///< Acceleration not allowed
            MC_ERRORCODE_VELILLEGAL = 258,		///< Velocity not allowed
            /// <summary>
            /// Codes 259 to 262 split limit faults by direction. The P codes concern the positive
            /// limit and the N codes the negative one: first for a move that would exceed the
            /// limit, then for a blocked move toward it.
            /// </summary>
            MC_ERRORCODE_CMDPPOSOVERLIMIT = 259,	///< Moving exceeds PosLimit+
            MC_ERRORCODE_CMDNPOSOVERLIMIT = 260,	///< Moving exceeds PosLimit-
            MC_ERRORCODE_FORBIDDENPPOSMOVE = 261,	///< Moving toward PosLimit+ is forbidden
            MC_ERRORCODE_FORBIDDENNPOSMOVE = 262,	///< Moving toward PosLimit- is forbidden
            MC_ERRORCODE_POSLAGOVERLIMIT = 263,	///< Position lag exceeds limit
            MC_ERRORCODE_VELLAGOVERLIMIT = 264,	///< Velocity lag exceeds limit
            MC_ERRORCODE_CMDVELOVERLIMIT = 265,	///< Cmd-Velocity exceeds limit
            MC_ERRORCODE_CMDACCOVERLIMIT = 266,	///< Cmd-Accel exceeds limit
            MC_ERRORCODE_POSINFINITY = 267,		///< Cmd-Position is infinity

            //% 常用错误 %//
            MC_ERRORCODE_SOFTWAREEMGS = 494,	///< PLC Emergency stop
            MC_ERRORCODE_SYSTEMEMGS = 495,		///< EtherCAT Emergency stop
            MC_ERRORCODE_COMMUNICATION = 496,	///< 通讯错误

            //回零参数错误
            MC_ERRORCODE_HOMINGVELILLEGAL = 608,       //回零速度参数错误
            MC_ERRORCODE_HOMINGACCILLEGAL = 609,       //回零加速度错误
            MC_ERRORCODE_HOMINGAPPRILLEGAL = 610,       //回零爬行速度参数错误
            MC_ERRORCODE_HOMINGMETHODILLEGAL = 611,       //回零模式参数错误
            MC_ERRORCODE_HOMEPOSITIONILLEGAL = 612,       //设定回零位置错误

            /// <summary>
            /// Codes 613 to 617 report failures during or at the end of a homing run. Codes 618 to
            /// 622 report a failed write to the servo while the homing motion still ran, so those
            /// five do not mean homing was skipped.
            /// </summary>
            MC_ERRORCODE_HOMING_INTERRUP_OR_NSTART = 613, //执行回零动作过程,伺服不在引擎态或被外部强行修改OpMode
            MC_ERRORCODE_HOMING_TARGET_NOT_REACH = 614,  //执行回零动作结束但未到达指定位置
            MC_ERRORCODE_HOMING_ERR = 615,   //回零失败
            MC_ERRORCODE_HOMING_ERR_V0 = 616,   //回零失败
            MC_ERRORCODE_HOMING_TIMEOUT = 617,   //回零超时失败
            MC_ERRORCODE_HOMINGMODE_CFG_FAILED = 618,   //写入回零模式参数到伺服错误但回零动作执行
            MC_ERRORCODE_HOMINGVEL_CFG_FAILED = 619,   //写入速度参数到伺服错误但回零动作执行
            MC_ERRORCODE_HOMINGACC_CFG_FAILED = 620,   //写入加速度参数到伺服错误但回零动作执行
            MC_ERRORCODE_HOMINGAPPR_CFG_FAILED = 621,   //写入回零爬行速度参数到伺服错误但回零动作执行
            MC_ERRORCODE_HOMING_OPMODE_CFG_FAILED = 622,   //设置伺服工作模式失败但回零动作执行

            //操作错误
            MC_ERRORCODE_AXISDISABLED = 1280,	///< 轴未建立
            /// <summary>
            /// Codes 1280 to 1287 line up with MC_AxisStatus: each equals 1280 plus the status
            /// value. For example, standstill (1) gives 1281 and errorstop (7) gives 1287.
            /// </summary>
            MC_ERRORCODE_AXISSTANDSTILL = 1281,
            MC_ERRORCODE_AXISHOMING = 1282,
            MC_ERRORCODE_AXISDISCRETEMOTION = 1283,
            MC_ERRORCODE_AXISCONTINUOUSMOTION = 1284,
            MC_ERRORCODE_AXISSYNCHRONIZEDMOTION = 1285,
            MC_ERRORCODE_AXISSTOPPING = 1286,
            MC_ERRORCODE_AXISERRORSTOP = 1287,

            //跟随错误
            MC_ERRORCODE_FBPARAILLEGAL = 1536,
            MC_ERRORCODE_CURRENTNOTSUPPORTED = 1537,

            //凸轮表错误
            MC_ERRORCODE_CAMSWITCHMODEILLEGAL = 1616,   ///< 离合模式错误
            MC_ERRORCODE_CAMSWITCHDIRECTIONILLEGAL = 1617,   ///< 离合方向错误
            /// <summary>
            /// Values jump from 1617 to 1621, so 1618 to 1620 have no member.
            /// </summary>
            MC_ERRORCODE_TRIGGERINPUTUSED = 1621,	///< 输入被使用
            MC_ERRORCODE_TRIGGEREVENTFULL = 1622,	///< 条件空间满
            MC_ERRORCODE_TRIGGEREVENTBUSY = 1623,   ///< 存在未完成开关动作

            //凸轮表登入-从轴引用主轴两次且参数相同错误
            MC_ERRORCODE_USEDUPLICATEAXIS = 1632,
            MC_ERRORCODE_DENOMINATOR0 = 1633,	///< 分母为零
            MC_ERRORCODE_MASTERVALUESOURCEILLEGAL = 1634,   ///< 主轴相位获取模式有误
            MC_ERRORCODE_NOCAMSELECTED = 1637,   ///< 未选择凸轮表
            MC_ERRORCODE_NOCAMREFTYPE = 1638,   ///< 无凸轮引用
            MC_ERRORCODE_CAMTABLEEMPTYMASTERRANGE = 1639,   ///< 主轴范围未登录
            MC_ERRORCODE_CAMNOPOINTER = 1640,   ///< 无凸轮指针
            MC_ERRORCODE_MASTERSTARTDISTANCEILLEGAL = 1641,	///< 主轴起始距离超过范围

            //EtherCAT报错
            MC_ERRORCODE_ECTREADSDO = 2048,	///< 驱动器读SDO数据异常
            MC_ERRORCODE_ECTWRITESDO = 2049,   ///< 驱动器写SDO数据异常
            MC_ERRORCODE_UNASSOCIATED_SERVO = 4096,	///< 未关联驱动器
            MC_ERRORCODE_DRIVERNOTREADY = 4097,	///< 驱动器未就绪
            MC_ERRORCODE_DRIVERERROR = 4098,	///< 驱动器错误
            MC_ERRORCODE_SEVO_ARRAY_FULL = 4099,   ///< 伺服号列表已达上限
            MC_ERRORCODE_SEVO_INDEX_OUTRANGE = 4100,   ///< 伺服号超出上限
            MC_ERRORCODE_SEVO_INDEX_USED = 4101,   ///< 想要分配的伺服号已经被使用
            MC_ERRORCODE_CONTROLMODE_UNSPPORTED = 4102,	///< 不支持的控制模式

            //伺服驱动器的状态集
            MC_ERRORCODE_FSM_NOT_READY_TO_SWITCH_ON = 4368,//不可合闸
            /// <summary>
            /// Codes 4368 to 4376 name drive state-machine states rather than fault causes. Several
            /// of them, such as operation enabled (4372), are ordinary running states.
            /// </summary>
            MC_ERRORCODE_FSM_SWITCH_ON_DISABLE = 4369, //合闸不使能
            MC_ERRORCODE_FSM_READY_TO_SWITCH_ON = 4370,//合闸就绪
            MC_ERRORCODE_FSM_SWITCH_ON = 4371, //合闸
            MC_ERRORCODE_FSM_OPERATION_ENABLE = 4372, //运行使能
            MC_ERRORCODE_FSM_QUICK_STOP_ACTIVE = 4373, //快速停止启动
            MC_ERRORCODE_FSM_FAUT_REACTION_ACTIVE = 4374, //故障反应启动
            MC_ERRORCODE_FSM_FAUT = 4375, //故障
            MC_ERRORCODE_FSM_UNKNOW = 4376 //状态机未知
        }

        /// <summary>
        /// Public axis-state values run from 0 to 7. Because disabled is 0, a default MC_AxisStatus
        /// reads as disabled.
        /// </summary>
        public enum MC_AxisStatus
        {
            disabled = 0, //禁止态
            standstill = 1, //停止态
            homing = 2, //回原点态
            discretemotion = 3, //离散运动态
            continuousmotion = 4, //连续运动态
            synchronizedmotion = 5, //同步运动态
            stopping = 6, //停止中
            errorstop = 7//错误态
        }



        /// <summary>
        /// Being a struct, every assignment or parameter pass copies all fields, so changing a copy
        /// leaves the source untouched. A default instance has all flags false and all numbers
        /// zero, including a gear ratio of zero.
        /// </summary>
        public struct _STRU_AXIS_REF
        {
            //轴底层调试使用的结构体
            public bool mPowerStatus;                            // 轴电源开关
            public bool mDebugState;                               // 调试使能
            /// <summary>
            /// The command fields (mCmdPos to mCmdTor) and the actual fields (mActPos to mActTor)
            /// follow the same order, so each commanded value can be compared field by field with
            /// its measured counterpart.
            /// </summary>
            public double mCmdPos;                                     // 轴命令位置
            public double mCmdVel;                                   // 轴命令速度
            public double mCmdAcc;                                   // 轴命令加速度
            public double mCmdTor;                                   // 轴命令转矩
            public double mActPos;                                     // 轴实际位置
            public double mActVel;                                    // 轴实际速度
            public double mActAcc;                                    // 轴实际加速度
            public double mActTor;                                    // 轴实际转矩
            public int mAxisId;
            public double mGearRatio;                                 // 齿轮比
            public double mPKp;                                      //位置环增益系数
            public double mFF;                                     //速度前馈系数
            public double mKd;
            public bool mMotionState;
            public bool mPhLimit;                                // 正硬限位
            public bool mNhLimit;                                // 负硬限位
            public bool mHomeState;                              // 回零状态
            public bool mPsLimit;                                // 正软限位
            public bool mNsLimit;                                // 负软限位
            public bool mTarDir;                                   // 目标方向

            //轴层高级功能使用的结构体
            public double mLocalAxisSetPos;                  ///< 设置轴本地位置
            public double mFollowPos;                                  // 跟随误差
        }
    }
}
