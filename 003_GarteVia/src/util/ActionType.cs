/*
 * Names the kinds of tag action; Type_A is 0, each later member is one higher, and OTHER is last.
 */
namespace GarteVia.util
{
    /// <summary>
    /// 枚举，用于参数设置区分tag的操作,
    /// Type_A:用于启机停机等MVC和LVC的操作,Type_A1,平滑对应指令FF
    /// Type_C2:F170 运行监控
    /// </summary>
    public enum ActionType
    {
        Type_A = 0,Type_A1,
        Type_C2,
        Type_C2_new,
        Type_C2_U,
        Type_C2_M,
        Type_C3,
        Type_F1,Type_F2,Type_F3,

        OTHER
    }
}
