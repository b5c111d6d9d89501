// Stand-in for the SqlSugar package (not served here): only the attributes the entities use.
namespace SqlSugar
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SugarTable : Attribute
    {
        public SugarTable(string tableName)
        {
            TableName = tableName;
        }
        public SugarTable(string tableName, string tableDescription)
        {
            TableName = tableName;
            TableDescription = tableDescription;
        }
        public string TableName { get; set; }
        public string TableDescription { get; set; }
    }

    /// <summary>
    /// Carries only the properties these entities use; SqlSugar's own SugarColumn also offers
    /// others, such as ColumnName.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SugarColumn : Attribute
    {
        public bool IsPrimaryKey { get; set; }
        public bool IsIdentity { get; set; }
        public bool IsNullable { get; set; }
        public int Length { get; set; }
        public string ColumnDescription { get; set; }
        public bool IsIgnore { get; set; }
    }
}
