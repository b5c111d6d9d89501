/*
 * Small enums for in/out direction, RGV task kinds and which RGV is meant, each with a Description
 * label. Numbering starts at 1, so 0 is not a defined member of any of them.
 */
using System.ComponentModel;

namespace DORDEBEXWCS_Core.Enums
{
    /// <summary>
    /// 出入库类型
    /// </summary>
    public enum RouterInOutType
    {
        [Description("入库")] In = 1,
        [Description("出库")] Out = 2
    }
}

namespace DORDEBEXWCS_DTO.Enum
{
    /// <summary>
    /// RGV任务类型
    /// </summary>
    public enum RGVTaskTypeEnum
    {
        [Description("取货")] PickUp = 1,
        [Description("放货")] PutDown = 2,
        [Description("移动")] Move = 3
    }

    /// <summary>
    /// RGV设备
    /// </summary>
    public enum RGVEquipment
    {
        [Description("入库RGV")] InRGV = 1,
        [Description("出库RGV")] OutRGV = 2
    }
}
