/*
 * Describes one row of the Dt_Task_hty task table, both for SqlSugar and for spreadsheet import
 * and export through Magicodes. SugarColumn attributes set each column's nullability, length,
 * description and identity key, and ImporterHeader and ExporterHeader give the captions used in
 * files. The four audit properties are marked to be ignored on import, so an imported file never
 * fills them. CreateDate takes the local time when the object is constructed unless it is assigned
 * later.
 */
using System;
using SqlSugar;
using Magicodes.ExporterAndImporter.Core;

namespace FennoFen.Models
{
    /// <summary>
    /// Binds the class to the Dt_Task_hty table and gives the table its description.
    /// </summary>
    [SugarTable("Dt_Task_hty", "任务信息")]
    public class Dt_Task_hty
    {
        /// <summary>
        /// 主键
        /// </summary>
        [ImporterHeader(Name = "主键")]
        [ExporterHeader(DisplayName = "主键")]
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true, ColumnDescription = "主键")]
        public int TaskId
        {
            // This is an identity primary key, so the database generates its value on insert.
            get;
            set;
        }

        /// <summary>
        /// 任务号
        /// </summary>

        [ImporterHeader(Name = "任务号")]
        [ExporterHeader(DisplayName = "任务号")]
        [SugarColumn(IsNullable = false, ColumnDescription = "任务号")]
        public int TaskNum
        {
            // This column is NOT NULL, and an int always holds a value, so an unset task number is
            // stored as 0.
            get;
            set;
        }

        /// <summary>
        /// 托盘编号
        /// </summary>

        [ImporterHeader(Name = "托盘编号")]
        [ExporterHeader(DisplayName = "托盘编号")]
        [SugarColumn(IsNullable = false, Length = 50, ColumnDescription = "托盘编号")]
        public string PalletCode
        {
            // Limited to 50 characters. The column is NOT NULL, so saving a null pallet code makes
            // the database reject the row.
            get;
            set;
        }

        /// <summary>
        /// 巷道号
        /// </summary>

        [ImporterHeader(Name = "巷道号")]
        [ExporterHeader(DisplayName = "巷道号")]
        [SugarColumn(IsNullable = false, Length = 10, ColumnDescription = "巷道号")]
        public string Roadway
        {
            // Limited to 10 characters and NOT NULL.
            get;
            set;
        }

        /// <summary>
        /// 任务类型
        /// </summary>

        [ImporterHeader(Name = "任务类型")]
        [ExporterHeader(DisplayName = "任务类型")]
        [SugarColumn(IsNullable = false, ColumnDescription = "任务类型")]
        public int TaskType
        {
            // A plain int with no mapping in this class. An unset value is stored as 0.
            get;
            set;
        }

        /// <summary>
        /// 任务状态
        /// </summary>

        [ImporterHeader(Name = "任务状态")]
        [ExporterHeader(DisplayName = "任务状态")]
        [SugarColumn(IsNullable = false, ColumnDescription = "任务状态")]
        public int TaskState
        {
            get;
            set;
        }

        /// <summary>
        /// 起始地址
        /// </summary>

        [ImporterHeader(Name = "起始地址")]
        [ExporterHeader(DisplayName = "起始地址")]
        [SugarColumn(IsNullable = false, Length = 20, ColumnDescription = "起始地址")]
        public string SourceAddress
        {
            // The four address columns share a limit of 20 characters and must not be null.
            get;
            set;
        }

        /// <summary>
        /// 目标地址
        /// </summary>

        [ImporterHeader(Name = "目标地址")]
        [ExporterHeader(DisplayName = "目标地址")]
        [SugarColumn(IsNullable = false, Length = 20, ColumnDescription = "目标地址")]
        public string TargetAddress
        {
            get;
            set;
        }

        /// <summary>
        /// 当前位置
        /// </summary>

        [ImporterHeader(Name = "当前位置")]
        [ExporterHeader(DisplayName = "当前位置")]
        [SugarColumn(IsNullable = false, Length = 20, ColumnDescription = "当前位置")]
        public string CurrentAddress
        {
            get;
            set;
        }

        /// <summary>
        /// 下一地址
        /// </summary>

        [ImporterHeader(Name = "下一地址")]
        [ExporterHeader(DisplayName = "下一地址")]
        [SugarColumn(IsNullable = false, Length = 20, ColumnDescription = "下一地址")]
        public string NextAddress
        {
            get;
            set;
        }

        /// <summary>
        /// 异常信息
        /// </summary>

        [ImporterHeader(Name = "异常信息")]
        [ExporterHeader(DisplayName = "异常信息")]
        [SugarColumn(IsNullable = true, Length = 500, ColumnDescription = "异常信息")]
        public string? ExceptionMessage
        {
            // This is the only string column with a 500-character limit, and it may be null.
            get;
            set;
        }

        /// <summary>
        /// 优先级
        /// </summary>

        [ImporterHeader(Name = "优先级")]
        [ExporterHeader(DisplayName = "优先级")]
        [SugarColumn(IsNullable = false, ColumnDescription = "优先级")]
        public int Grade
        {
            // NOT NULL, so an unset priority is stored as 0.
            get;
            set;
        }

        /// <summary>
        /// WMS任务主键
        /// </summary>

        [ImporterHeader(Name = "WMS任务主键")]
        [ExporterHeader(DisplayName = "WMS任务主键")]
        [SugarColumn(IsNullable = false, ColumnDescription = "WMS任务主键")]
        public int WMSId
        {
            // The WMS key is stored as an int here. The separate upstream task number below is a
            // string.
            get;
            set;
        }

        /// <summary>
        /// 任务下发时间
        /// </summary>

        [ImporterHeader(Name = "任务下发时间")]
        [ExporterHeader(DisplayName = "任务下发时间")]
        [SugarColumn(IsNullable = true, ColumnDescription = "任务下发时间")]

        public DateTime? Dispatchertime
        {
            // Nullable, so a row can be stored before any dispatch time exists.
            get;
            set;
        }

        /// <summary>
        /// 备注
        /// </summary>

        [ImporterHeader(Name = "备注")]
        [ExporterHeader(DisplayName = "备注")]
        [SugarColumn(IsNullable = true, Length = 255, ColumnDescription = "备注")]
        public string Remark
        {
            // The column allows null and holds at most 255 characters.
            get;
            set;
        }

        /// <summary>
        /// 备用
        /// </summary>

        [ImporterHeader(Name = "备用字段")]
        [ExporterHeader(DisplayName = "备用")]
        [SugarColumn(IsNullable = true, ColumnDescription = "备用")]
        public string? PalletCodequantity
        {
            // The column is nullable and sets no Length, so its size comes from SqlSugar's
            // default.
            get;
            set;
        }


        /// <summary>
        /// 上游任务编号
        /// </summary>
        [ExporterHeader(DisplayName = "上游任务编号")]
        [SugarColumn(IsNullable = false, ColumnDescription = "上游任务编号")]
        public string WMStaskid
        {
            // This property has an export header but no ImporterHeader attribute, unlike the
            // properties above it.
            get;
            set;
        }
        /// <summary>
        /// 设备标签
        /// </summary>

        [ImporterHeader(Name = "设备uid")]
        [ExporterHeader(DisplayName = "设备uid")]
        [SugarColumn(IsNullable = false, ColumnDescription = "设备uid")]
        public string deviceuuid
        {
            // NOT NULL with no Length set. The import and export caption is 设备uid.
            get;
            set;
        }

        /// <summary>
        /// 创建者
        /// </summary>

        [ImporterHeader(IsIgnore = true)]
        [SugarColumn(IsNullable = false, Length = 50, ColumnDescription = "创建者")]
        public string Creater
        {
            // Ignored on import. The column is NOT NULL, so this value must be set before the row
            // is saved.
            get;
            set;
        }

        /// <summary>
        /// 修改人
        /// </summary>

        [ImporterHeader(IsIgnore = true)]
        [SugarColumn(IsNullable = true, Length = 50, ColumnDescription = "修改人")]
        public string? Modifier
        {
            // The modifier and modify date columns are nullable, so a row that was never modified
            // can keep both null.
            get;
            set;
        }

        /// <summary>
        /// 修改日期
        /// </summary>

        [ImporterHeader(IsIgnore = true)]
        [SugarColumn(IsNullable = true, ColumnDescription = "修改日期")]
        public DateTime? ModifyDate
        {
            get;
            set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>

        [ImporterHeader(IsIgnore = true)]
        [SugarColumn(IsNullable = false, ColumnDescription = "创建时间")]
        public DateTime CreateDate { get; set; } = DateTime.Now;
    }
}
