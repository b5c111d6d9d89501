/*
 * Audit columns shared by the entities: creator and creation time must be set, and the time
 * defaults to local now when the object is built. Modifier and modification time may stay null.
 */
using SqlSugar;

namespace FennoFen.Models
{
    public class BaseEntity
    {
        /// <summary>创建者</summary>
        [SugarColumn(IsNullable = false, Length = 50)] public string Creater { get; set; }
        /// <summary>创建时间</summary>
        [SugarColumn(IsNullable = false)] public DateTime CreateDate { get; set; } = DateTime.Now;
        /// <summary>修改人</summary>
        [SugarColumn(IsNullable = true, Length = 50)] public string Modifier { get; set; }
        /// <summary>修改日期</summary>
        [SugarColumn(IsNullable = true)] public DateTime? ModifyDate { get; set; }
    }
}
