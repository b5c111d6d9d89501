/*
 * Task type and status codes, grouped by hundreds: 1xx outbound, 2xx inbound, 3xx relocation. Each
 * member's Description holds its display label.
 */
using System.ComponentModel;

namespace DORDEBEXWCS_Common.TaskEnum
{
    /// <summary>
    /// 入库任务类型
    /// </summary>
    public enum TaskInboundTypeEnum
    {
        [Description("入库")] Inbound = 200,
        [Description("空托盘入库")] InEmpty = 201
    }

    /// <summary>
    /// 出库任务类型
    /// </summary>
    public enum TaskOutboundTypeEnum
    {
        [Description("出库")] Outbound = 100,
        [Description("空托盘出库")] OutEmpty = 101
    }

    /// <summary>
    /// 移库任务类型，按出库状态流转
    /// </summary>
    public enum TaskRelocationTypeEnum
    {
        /// <summary>
        /// There is no relocation status enum; relocation tasks use the outbound statuses.
        /// </summary>
        [Description("移库")] Relocation = 300
    }

    /// <summary>
    /// 入库任务状态：新建、执行中、完成依次流转，异常在流转之外
    /// </summary>
    public enum TaskInStatusEnum
    {
        [Description("入库新建")] InNew = 210,
        [Description("入库执行中")] InExecuting = 220,
        [Description("入库完成")] InFinish = 230,
        /// <summary>
        /// 290 sits outside the 210, 220, 230 sequence, just as 190 does for outbound.
        /// </summary>
        [Description("入库异常")] InException = 290
    }

    /// <summary>
    /// 出库（及移库）任务状态
    /// </summary>
    public enum TaskOutStatusEnum
    {
        [Description("出库新建")] OutNew = 110,
        [Description("出库执行中")] OutExecuting = 120,
        [Description("出库完成")] OutFinish = 130,
        [Description("出库异常")] OutException = 190
    }
}
