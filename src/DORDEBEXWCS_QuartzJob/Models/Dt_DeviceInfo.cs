/*
 * Table mapping for device configuration rows. The repository reads these attributes to name the
 * table and its columns, and CreateTables turns IsNullable and Length into NOT NULL and length
 * checks.
 */
using FennoFen.Models;
using SqlSugar;

namespace DORDEBEXWCS_QuartzJob.Models
{
    /// <summary>
    /// DeviceType and DevicePlcType must hold exact class names from the device and communicator
    /// namespaces, because DeviceInfoService loads types by those names; DeviceStatus uses 1 for
    /// enabled.
    /// </summary>
    [SugarTable("Dt_DeviceInfo", "设备信息")]
    public class Dt_DeviceInfo : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int Id { get; set; }
        /// <summary>设备编号</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string DeviceCode { get; set; }
        /// <summary>设备名称</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string DeviceName { get; set; }
        /// <summary>设备类型（设备类名）</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string DeviceType { get; set; }
        /// <summary>设备状态（DeviceStatusEnum）</summary>
        [SugarColumn(IsNullable = false)] public int DeviceStatus { get; set; }
        /// <summary>设备IP</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string DeviceIp { get; set; }
        /// <summary>设备端口</summary>
        [SugarColumn(IsNullable = false)] public int DevicePort { get; set; }
        /// <summary>通讯类型（通讯类名）</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string DevicePlcType { get; set; }
        /// <summary>备注</summary>
        [SugarColumn(IsNullable = true, Length = 255)] public string DeviceRemark { get; set; }
    }
}
