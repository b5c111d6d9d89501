/*
 * Generic CRUD service behind the base controller. Request models are turned into entities through
 * JSON, audit fields are stamped by property name, and all storage goes through the injected
 * repository. AddData and UpdateData catch errors and return them as a failed WebResponseContent;
 * GetPageData and DeleteData have no catch and let exceptions propagate.
 */
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SqlSugar;

namespace DORDEBEXWCS_Core
{
    public interface IService<TEntity> where TEntity : class, new()
    {
        PageGridData<TEntity> GetPageData(PageDataOptions options);
        WebResponseContent AddData(SaveModel saveModel);
        WebResponseContent UpdateData(SaveModel saveModel);
        WebResponseContent DeleteData(object[] keys);
    }

    /// <summary>
    /// 增删改查的基础服务，经仓储读写
    /// </summary>
    public class ServiceBase<TEntity> : IService<TEntity> where TEntity : class, new()
    {
        protected IRepository<TEntity> BaseDal { get; }

        public ServiceBase(IRepository<TEntity> baseDal)
        {
            BaseDal = baseDal;
        }

        /// <summary>
        /// 记入创建者、修改人的用户：登录用户，无人登录时为System
        /// </summary>
        protected static string Operator => App.User.UserName ?? "System";

        public virtual PageGridData<TEntity> GetPageData(PageDataOptions options)
        {
            // A null body falls back to page 1 with 30 rows, and the repository corrects
            // out-of-range values.
            options ??= new PageDataOptions();
            return BaseDal.QueryPage(options.Page, options.Rows);
        }

        public virtual WebResponseContent AddData(SaveModel saveModel)
        {
            if (saveModel?.MainData == null)
            {
                return WebResponseContent.Instance.Error("传入参数不能为空");
            }
            try
            {
                // Json.NET matches MainData keys to entity properties, so unknown keys are
                // ignored, and a value that cannot convert throws into the catch below.
                return AddData(JObject.FromObject(saveModel.MainData).ToObject<TEntity>());
            }
            catch (Exception ex)
            {
                return WebResponseContent.Instance.Error(ex.Message);
            }
        }

        public virtual WebResponseContent AddData(TEntity entity)
        {
            try
            {
                // These are set only when the entity has a property with exactly this name;
                // otherwise SetValue skips them.
                SetValue(entity, "Creater", Operator);
                SetValue(entity, "CreateDate", DateTime.Now);
                // The returned id is not used here; for identity keys the repository has already
                // written it into the entity, which goes back to the caller.
                BaseDal.AddData(entity);
                return WebResponseContent.Instance.OK("添加成功", entity);
            }
            catch (Exception ex)
            {
                return WebResponseContent.Instance.Error(ex.Message);
            }
        }

        public virtual WebResponseContent UpdateData(SaveModel saveModel)
        {
            if (saveModel?.MainData == null)
            {
                return WebResponseContent.Instance.Error("传入参数不能为空");
            }
            try
            {
                var entity = JObject.FromObject(saveModel.MainData).ToObject<TEntity>();
                // Requires a property marked IsPrimaryKey; First throws otherwise, and the catch
                // turns that into an error response.
                var key = typeof(TEntity).GetProperties().First(p => p.GetCustomAttribute<SugarColumn>()?.IsPrimaryKey == true);
                var old = BaseDal.QueryById(key.GetValue(entity));
                if (old == null)
                {
                    return WebResponseContent.Instance.Error("未找到要修改的数据");
                }
                // The stored row is loaded and only the fields present in MainData are copied onto
                // it, because the repository update writes every column. For example, sending just
                // Id and Enable keeps all other stored values.
                JsonConvert.PopulateObject(JsonConvert.SerializeObject(saveModel.MainData), old);
                return UpdateData(old);
            }
            catch (Exception ex)
            {
                return WebResponseContent.Instance.Error(ex.Message);
            }
        }

        public virtual WebResponseContent UpdateData(TEntity entity)
        {
            try
            {
                // Stamps Modifier and ModifyDate when the entity has those properties.
                SetValue(entity, "Modifier", Operator);
                SetValue(entity, "ModifyDate", DateTime.Now);
                return BaseDal.UpdateData(entity) ? WebResponseContent.Instance.OK("修改成功", entity) : WebResponseContent.Instance.Error("修改失败");
            }
            catch (Exception ex)
            {
                return WebResponseContent.Instance.Error(ex.Message);
            }
        }

        public virtual WebResponseContent DeleteData(object[] keys)
        {
            if (keys == null || keys.Length == 0)
            {
                return WebResponseContent.Instance.Error("请选择要删除的数据");
            }
            // Elements from a JSON body arrive as JValue and are unwrapped to their raw value, and
            // anything else is passed as its string. The count covers only rows actually deleted,
            // so keys that match nothing add 0 and raise no error.
            int count = keys.Count(key => BaseDal.DeleteData(key is JValue value ? value.Value : key?.ToString()));
            return WebResponseContent.Instance.OK($"已删除{count}条", count);
        }

        private static void SetValue(TEntity entity, string name, object value)
        {
            // Looks up a public property by exact name. A missing property is ignored, but a value
            // of the wrong type throws.
            typeof(TEntity).GetProperty(name)?.SetValue(entity, value);
        }
    }
}
