/*
 * Reflection-based SQLite data access. Each entity type's table name, columns and key are read
 * once from its SugarTable and SugarColumn attributes and kept in static fields. Every operation
 * opens its own connection, builds SQL from those names and binds values as parameters. SqliteDb
 * supplies the connections, the metadata lookups and table creation, while ToDb and Query convert
 * values to and from the stored formats. Predicate filtering runs in memory after the whole table
 * has been loaded.
 */
using System.Reflection;
using DORDEBEXWCS_Core.Helper;
using Microsoft.Data.Sqlite;
using SqlSugar;

namespace DORDEBEXWCS_Core
{
    public interface IRepository<TEntity> where TEntity : class, new()
    {
        List<TEntity> QueryData(Func<TEntity, bool> where = null);
        TEntity QueryFirst(Func<TEntity, bool> where);
        TEntity QueryById(object key);
        PageGridData<TEntity> QueryPage(int page, int rows);
        int AddData(TEntity entity);
        bool UpdateData(TEntity entity);
        bool DeleteData(object key);
    }

    /// <summary>
    /// 通用SQLite仓储：表名与列取自实体的SugarTable与SugarColumn，值一律以参数传入
    /// </summary>
    public class Repository<TEntity> : IRepository<TEntity> where TEntity : class, new()
    {
        private static readonly string Table = SqliteDb.TableName(typeof(TEntity));
        private static readonly PropertyInfo[] Columns = SqliteDb.ColumnsOf(typeof(TEntity));
        /// <summary>
        /// The key is the first property marked IsPrimaryKey, or else the first column. Because
        /// ColumnsOf sorts key properties first, Columns[0] is the marked key whenever one exists.
        /// A type with no writable columns fails here on first use.
        /// </summary>
        private static readonly PropertyInfo Key = Columns.FirstOrDefault(p => p.GetCustomAttribute<SugarColumn>()?.IsPrimaryKey == true) ?? Columns[0];
        /// <summary>
        /// Decides whether AddData leaves the key out of the insert and writes the generated id
        /// back to the entity.
        /// </summary>
        private static readonly bool Identity = Key.GetCustomAttribute<SugarColumn>()?.IsIdentity == true;

        public List<TEntity> QueryData(Func<TEntity, bool> where = null)
        {
            // Every row is loaded in key order and the predicate is applied in memory, so the work
            // grows with table size rather than with the number of matches.
            var list = Query($"SELECT * FROM [{Table}] ORDER BY [{Key.Name}]");
            return where == null ? list : list.Where(where).ToList();
        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public TEntity QueryFirst(Func<TEntity, bool> where) => QueryData(where).FirstOrDefault();

        public TEntity QueryById(object key) => Query($"SELECT * FROM [{Table}] WHERE [{Key.Name}] = @p0", key).FirstOrDefault();

        public PageGridData<TEntity> QueryPage(int page, int rows)
        {
            using var connection = SqliteDb.Open();
            using var command = connection.CreateCommand();
            // The count runs on this connection and the page rows are read by Query on its own
            // connection, as two separate reads.
            command.CommandText = $"SELECT COUNT(*) FROM [{Table}]";
            int total = Convert.ToInt32(command.ExecuteScalar());
            // A page below 1 becomes 1 and a non-positive row count becomes 30. For example, page
            // 3 with 20 rows gives LIMIT 20 OFFSET 40.
            page = Math.Max(page, 1);
            rows = rows > 0 ? rows : 30;
            return new PageGridData<TEntity>
            {
                Total = total,
                Rows = Query($"SELECT * FROM [{Table}] ORDER BY [{Key.Name}] LIMIT @p0 OFFSET @p1", rows, (page - 1) * rows)
            };
        }

        public int AddData(TEntity entity)
        {
            // With an identity key, the key column is left out so that SQLite assigns it;
            // otherwise the entity's key value is inserted as given.
            var columns = Columns.Where(p => !(Identity && p == Key)).ToArray();
            using var connection = SqliteDb.Open();
            using var command = connection.CreateCommand();
            // last_insert_rowid() runs in the same command on the same connection, so it returns
            // this insert's rowid.
            command.CommandText = $"INSERT INTO [{Table}] ({string.Join(",", columns.Select(p => $"[{p.Name}]"))}) VALUES ({string.Join(",", columns.Select(p => "@" + p.Name))}); SELECT last_insert_rowid();";
            foreach (var p in columns)
            {
                command.Parameters.AddWithValue("@" + p.Name, ToDb(p.GetValue(entity)));
            }
            // For a table without an identity key, the value returned is still the rowid, which is
            // not necessarily the key value.
            int id = Convert.ToInt32(command.ExecuteScalar());
            if (Identity)
            {
                // ChangeType lets the generated id fill an int, a long or another numeric key
                // property.
                Key.SetValue(entity, Convert.ChangeType(id, Key.PropertyType));
            }
            return id;
        }

        public bool UpdateData(TEntity entity)
        {
            // Every non-key column is written, so properties left null or at their default on the
            // entity overwrite the stored values.
            var columns = Columns.Where(p => p != Key).ToArray();
            using var connection = SqliteDb.Open();
            using var command = connection.CreateCommand();
            command.CommandText = $"UPDATE [{Table}] SET {string.Join(",", columns.Select(p => $"[{p.Name}] = @{p.Name}"))} WHERE [{Key.Name}] = @key";
            foreach (var p in columns)
            {
                command.Parameters.AddWithValue("@" + p.Name, ToDb(p.GetValue(entity)));
            }
            command.Parameters.AddWithValue("@key", ToDb(Key.GetValue(entity)));
            // Returns false when no row has this key.
            return command.ExecuteNonQuery() > 0;
        }

        public bool DeleteData(object key)
        {
            using var connection = SqliteDb.Open();
            using var command = connection.CreateCommand();
            command.CommandText = $"DELETE FROM [{Table}] WHERE [{Key.Name}] = @key";
            command.Parameters.AddWithValue("@key", ToDb(key));
            return command.ExecuteNonQuery() > 0;
        }

        private static List<TEntity> Query(string sql, params object[] values)
        {
            using var connection = SqliteDb.Open();
            using var command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, ToDb(values[i]));
            }
            var list = new List<TEntity>();
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var entity = new TEntity();
                foreach (var p in Columns)
                {
                    // Each mapped property is read by column name from the SELECT * result.
                    object value = reader[p.Name];
                    if (value is DBNull)
                    {
                        // A NULL column leaves the property at the default set by new TEntity().
                        continue;
                    }
                    var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    // Stored integers become enum members through Enum.ToObject; everything else
                    // goes through ChangeType, for example a long to an int or stored text to a
                    // DateTime.
                    p.SetValue(entity, type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type));
                }
                list.Add(entity);
            }
            return list;
        }

        /// <summary>
        /// Mirrors the read conversion: null becomes DBNull, enums their int value, and DateTime
        /// text with milliseconds that sorts in time order.
        /// </summary>
        private static object ToDb(object value) => value switch
        {
            null => DBNull.Value,
            Enum e => Convert.ToInt32(e),
            DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff"),
            _ => value
        };
    }

    public static class SqliteDb
    {
        public static SqliteConnection Open()
        {
            // Each call opens a new connection from the ConnectionString setting, and the caller
            // disposes it.
            var connection = new SqliteConnection(AppSettings.Get("ConnectionString"));
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Falls back to the class name when SugarTable is absent; attributes inherited from base
        /// classes are not considered.
        /// </summary>
        public static string TableName(Type type) => type.GetCustomAttribute<SugarTable>(false)?.TableName ?? type.Name;

        /// <summary>
        /// Keeps writable properties not marked IsIgnore and sorts primary-key properties first;
        /// OrderBy is stable, so the other properties keep their GetProperties order.
        /// </summary>
        public static PropertyInfo[] ColumnsOf(Type type) => type.GetProperties()
            .Where(p => p.CanWrite && p.GetCustomAttribute<SugarColumn>()?.IsIgnore != true)
            .OrderBy(p => p.GetCustomAttribute<SugarColumn>()?.IsPrimaryKey == true ? 0 : 1)
            .ToArray();

        /// <summary>
        /// 按实体建出缺少的表：主键、自增、是否可空、长度（以检查约束限制文本长度）
        /// </summary>
        public static void CreateTables(IEnumerable<Type> types)
        {
            using var connection = SqliteDb.Open();
            // Only types carrying SugarTable get a table. IF NOT EXISTS leaves existing tables
            // unchanged, so columns added to an entity later are not created.
            foreach (var type in types.Where(t => t.GetCustomAttribute<SugarTable>(false) != null))
            {
                var columns = ColumnsOf(type).Select(p =>
                {
                    // A property without SugarColumn is treated as nullable with no length limit.
                    var column = p.GetCustomAttribute<SugarColumn>() ?? new SugarColumn { IsNullable = true };
                    var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    // string and DateTime map to TEXT and decimal, double and float to REAL;
                    // everything else, including bool and enums, maps to INTEGER.
                    string sqlType = t == typeof(string) || t == typeof(DateTime) ? "TEXT"
                        : t == typeof(decimal) || t == typeof(double) || t == typeof(float) ? "REAL" : "INTEGER";
                    if (column.IsPrimaryKey)
                    {
                        // The key column gets neither NOT NULL nor a length check.
                        return $"[{p.Name}] {sqlType} PRIMARY KEY{(column.IsIdentity ? " AUTOINCREMENT" : "")}";
                    }
                    string sql = $"[{p.Name}] {sqlType}{(column.IsNullable ? "" : " NOT NULL")}";
                    // Length becomes a CHECK on length(); for example, Length = 50 rejects a
                    // 51-character value at insert or update.
                    return column.Length > 0 ? $"{sql} CHECK(length([{p.Name}]) <= {column.Length})" : sql;
                });
                using var command = connection.CreateCommand();
                command.CommandText = $"CREATE TABLE IF NOT EXISTS [{TableName(type)}] ({string.Join(", ", columns)})";
                command.ExecuteNonQuery();
            }
        }
    }
}
