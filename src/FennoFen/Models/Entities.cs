/*
 * Table mappings for the SqlSugar ORM. Each class names its table and a Chinese description
 * through SugarTable. Per property, the attributes mark the identity primary key, whether the
 * column may be null and how long its text may be. All classes but Dt_Task derive directly from
 * BaseEntity and so carry its audit columns. Links between tables are plain integer or code
 * columns, such as a line's CZTaskId or a station's DeviceCode, with no navigation properties. The
 * second namespace holds the role and platform-station tables.
 */
using SqlSugar;

namespace FennoFen.Models
{
    /// <summary>
    /// Adds no columns of its own: everything comes from Dt_Task_hty, mapped here onto the Dt_Task
    /// table. Its assembly is one of the two whose types Program passes to SqliteDb.CreateTables.
    /// </summary>
    [SugarTable("Dt_Task", "任务信息")]
    public class Dt_Task : Dt_Task_hty
    {
    }

    /// <summary>
    /// One row per step of a task. A row ties back to its task through TaskId and also carries
    /// TaskNum. Both addresses may be null and hold at most 20 characters. The two flags are
    /// non-null bools, so a row built without setting them stores false.
    /// </summary>
    [SugarTable("Dt_TaskExecuteDetail", "任务执行详情")]
    public class Dt_TaskExecuteDetail : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int TaskDetailId { get; set; }
        /// <summary>任务主键</summary>
        [SugarColumn(IsNullable = false)] public int TaskId { get; set; }
        /// <summary>任务号</summary>
        [SugarColumn(IsNullable = false)] public int TaskNum { get; set; }
        /// <summary>任务状态</summary>
        [SugarColumn(IsNullable = false)] public int TaskState { get; set; }
        /// <summary>当前位置</summary>
        [SugarColumn(IsNullable = true, Length = 20)] public string CurrentAddress { get; set; }
        /// <summary>下一地址</summary>
        [SugarColumn(IsNullable = true, Length = 20)] public string NextAddress { get; set; }
        /// <summary>是否人工操作</summary>
        [SugarColumn(IsNullable = false)] public bool IsManual { get; set; }
        /// <summary>是否正常</summary>
        [SugarColumn(IsNullable = false)] public bool IsNormal { get; set; }
        /// <summary>说明</summary>
        [SugarColumn(IsNullable = true, Length = 500)] public string Description { get; set; }
    }

    /// <summary>
    /// Order header whose lines are DtCZTaskDetails rows pointing back through CZTaskId. A new
    /// object starts with Status 0, the int default, which the column describes as new.
    /// </summary>
    [SugarTable("DtCZTask", "出库单")]
    public class DtCZTask : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int Id { get; set; }
        /// <summary>单号</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string OrderNo { get; set; }
        /// <summary>目标地址</summary>
        [SugarColumn(IsNullable = false, Length = 20)] public string TargetAddress { get; set; }
        /// <summary>状态：0新建，1已生成任务</summary>
        [SugarColumn(IsNullable = false)] public int Status { get; set; }
    }

    /// <summary>
    /// Order line: CZTaskId holds the Id of its DtCZTask row, and Number is an int quantity with no
    /// fractional part.
    /// </summary>
    [SugarTable("DtCZTaskDetails", "出库单明细")]
    public class DtCZTaskDetails : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int Id { get; set; }
        /// <summary>出库单主键</summary>
        [SugarColumn(IsNullable = false)] public int CZTaskId { get; set; }
        /// <summary>物料编码</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string ProductCode { get; set; }
        /// <summary>数量</summary>
        [SugarColumn(IsNullable = false)] public int Number { get; set; }
    }

    /// <summary>
    /// Station table kept apart from Dt_Stationinfo and Dt_PlatformStation, with the same
    /// 50-character StationCode. No attribute here makes StationCode unique.
    /// </summary>
    [SugarTable("AGVStation", "AGV站点")]
    public class AGVStation : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int Id { get; set; }
        /// <summary>站点编号</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string StationCode { get; set; }
        /// <summary>站点名称</summary>
        [SugarColumn(IsNullable = true, Length = 50)] public string StationName { get; set; }
        /// <summary>状态</summary>
        [SugarColumn(IsNullable = false)] public int Status { get; set; }
        /// <summary>备注</summary>
        [SugarColumn(IsNullable = true, Length = 255)] public string Remark { get; set; }
    }

    /// <summary>
    /// Status row for one device by DeviceCode. The error code, message, address, warehouse and
    /// remark may all be null, so a row can hold just a code and a status.
    /// </summary>
    [SugarTable("EquipmentStatus", "设备状态")]
    public class EquipmentStatus : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int Id { get; set; }
        /// <summary>设备编号</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string DeviceCode { get; set; }
        /// <summary>设备名称</summary>
        [SugarColumn(IsNullable = true, Length = 50)] public string DeviceName { get; set; }
        /// <summary>状态</summary>
        [SugarColumn(IsNullable = false)] public int Status { get; set; }
        /// <summary>错误码</summary>
        [SugarColumn(IsNullable = true, Length = 50)] public string ErrorCode { get; set; }
        /// <summary>错误信息</summary>
        [SugarColumn(IsNullable = true, Length = 500)] public string ErrorInfo { get; set; }
        /// <summary>错误地址</summary>
        [SugarColumn(IsNullable = true, Length = 50)] public string ErrorAddress { get; set; }
        /// <summary>仓库</summary>
        [SugarColumn(IsNullable = true, Length = 50)] public string Warehouse { get; set; }
        /// <summary>备注</summary>
        [SugarColumn(IsNullable = true, Length = 255)] public string Remark { get; set; }
    }

    /// <summary>
    /// Links a station to a device through DeviceCode. GetStationService finds a row by StationCode
    /// and passes the match to DeviceInfoService. The device tests expect SetStationEnable to turn
    /// Enable from 1 to 0 for an existing station and to fail for an unknown code.
    /// </summary>
    [SugarTable("Dt_Stationinfo", "站点信息")]
    public class Dt_Stationinfo : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int Id { get; set; }
        /// <summary>站点编号</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string StationCode { get; set; }
        /// <summary>站点名称</summary>
        [SugarColumn(IsNullable = true, Length = 50)] public string StationName { get; set; }
        /// <summary>所属设备编号</summary>
        [SugarColumn(IsNullable = true, Length = 50)] public string DeviceCode { get; set; }
        /// <summary>是否启用：1启用，0停用</summary>
        [SugarColumn(IsNullable = false)] public int Enable { get; set; }
        /// <summary>备注</summary>
        [SugarColumn(IsNullable = true, Length = 255)] public string Remark { get; set; }
    }

    /// <summary>
    /// Barcodes kept one per row, up to 100 characters each, with an optional remark.
    /// </summary>
    [SugarTable("dt_needBarcode", "需要的条码")]
    public class dt_needBarcode : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int Id { get; set; }
        /// <summary>条码</summary>
        [SugarColumn(IsNullable = false, Length = 100)] public string Barcode { get; set; }
        /// <summary>备注</summary>
        [SugarColumn(IsNullable = true, Length = 255)] public string Remark { get; set; }
    }

    /// <summary>
    /// Dictionary header: DicNo and DicName are both required, up to 100 characters each. Its
    /// entries are the Sys_DictionaryList rows whose DicId equals this DicId.
    /// </summary>
    [SugarTable("Sys_Dictionary", "字典")]
    public class Sys_Dictionary : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int DicId { get; set; }
        /// <summary>字典编号</summary>
        [SugarColumn(IsNullable = false, Length = 100)] public string DicNo { get; set; }
        /// <summary>字典名称</summary>
        [SugarColumn(IsNullable = false, Length = 100)] public string DicName { get; set; }
        /// <summary>配置</summary>
        [SugarColumn(IsNullable = true, Length = 500)] public string Config { get; set; }
        /// <summary>是否启用</summary>
        [SugarColumn(IsNullable = false)] public int Enable { get; set; }
        /// <summary>备注</summary>
        [SugarColumn(IsNullable = true, Length = 255)] public string Remark { get; set; }
    }

    /// <summary>
    /// One entry of a dictionary, with a required name and value of up to 100 characters each.
    /// OrderNo is an int sort position.
    /// </summary>
    [SugarTable("Sys_DictionaryList", "字典项")]
    public class Sys_DictionaryList : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int DicListId { get; set; }
        /// <summary>字典主键</summary>
        [SugarColumn(IsNullable = false)] public int DicId { get; set; }
        /// <summary>项名称</summary>
        [SugarColumn(IsNullable = false, Length = 100)] public string DicName { get; set; }
        /// <summary>项值</summary>
        [SugarColumn(IsNullable = false, Length = 100)] public string DicValue { get; set; }
        /// <summary>排序</summary>
        [SugarColumn(IsNullable = false)] public int OrderNo { get; set; }
        /// <summary>是否启用</summary>
        [SugarColumn(IsNullable = false)] public int Enable { get; set; }
        /// <summary>备注</summary>
        [SugarColumn(IsNullable = true, Length = 255)] public string Remark { get; set; }
    }

    /// <summary>
    /// Grants a role rights on one menu through the RoleId and MenuId pair. AuthValue has room for
    /// 1000 characters, so two buttons stored as "Add,Update" use 10 of them.
    /// </summary>
    [SugarTable("Sys_RoleAuth", "角色权限")]
    public class Sys_RoleAuth : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int AuthId { get; set; }
        /// <summary>角色主键</summary>
        [SugarColumn(IsNullable = false)] public int RoleId { get; set; }
        /// <summary>菜单主键</summary>
        [SugarColumn(IsNullable = false)] public int MenuId { get; set; }
        /// <summary>权限（按钮名，逗号分隔）</summary>
        [SugarColumn(IsNullable = true, Length = 1000)] public string AuthValue { get; set; }
    }
}

namespace FennoFen.Models.System
{
    /// <summary>
    /// Roles form a tree through ParentId, which is non-null, so a top role still needs an int
    /// value there. Sys_RoleAuth.RoleId points at RoleId.
    /// </summary>
    [SugarTable("Sys_Role", "角色")]
    public class Sys_Role : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int RoleId { get; set; }
        /// <summary>角色名称</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string RoleName { get; set; }
        /// <summary>上级角色</summary>
        [SugarColumn(IsNullable = false)] public int ParentId { get; set; }
        /// <summary>是否启用</summary>
        [SugarColumn(IsNullable = false)] public int Enable { get; set; }
    }

    /// <summary>
    /// Platform stations with a Roadway of at most 10 characters. The framework tests expect adding
    /// a row with no StationCode, or with an 11-character Roadway, to be refused. They also expect
    /// page 2 at one row per page to return the second row added.
    /// </summary>
    [SugarTable("Dt_PlatformStation", "平台站点")]
    public class Dt_PlatformStation : BaseEntity
    {
        /// <summary>主键</summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)] public int Id { get; set; }
        /// <summary>站点编号</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string StationCode { get; set; }
        /// <summary>站点名称</summary>
        [SugarColumn(IsNullable = true, Length = 50)] public string StationName { get; set; }
        /// <summary>巷道</summary>
        [SugarColumn(IsNullable = true, Length = 10)] public string Roadway { get; set; }
        /// <summary>备注</summary>
        [SugarColumn(IsNullable = true, Length = 255)] public string Remark { get; set; }
    }
}
