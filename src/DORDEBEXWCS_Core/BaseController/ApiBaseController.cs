/*
 * Generic MVC controller that gives derived controllers four POST routes: page query, add, update
 * and delete. Each route passes the JSON body straight to the injected service and returns the
 * service's result serialized as JSON.
 */
using Microsoft.AspNetCore.Mvc;

namespace DORDEBEXWCS_Core.BaseController
{
    /// <summary>
    /// 各控制器共用的增删改查路由
    /// </summary>
    public class ApiBaseController<TService, TEntity> : Controller
        where TService : IService<TEntity>
        where TEntity : class, new()
    {
        protected TService Service { get; }

        public ApiBaseController(TService service)
        {
            Service = service;
        }

        /// <summary>
        /// These route templates carry no prefix of their own.
        /// </summary>
        [HttpPost, Route("GetPageData")]
        public virtual ActionResult GetPageData([FromBody] PageDataOptions options)
        {
            return Json(Service.GetPageData(options));
        }

        [HttpPost, Route("AddData")]
        public virtual ActionResult AddData([FromBody] SaveModel saveModel)
        {
            return Json(Service.AddData(saveModel));
        }

        [HttpPost, Route("UpdateData")]
        public virtual ActionResult UpdateData([FromBody] SaveModel saveModel)
        {
            return Json(Service.UpdateData(saveModel));
        }

        [HttpPost, Route("DelData")]
        public virtual ActionResult DelData([FromBody] object[] keys)
        {
            // The key array is handed on exactly as deserialized from the body; any unwrapping of
            // JSON values is left to the service.
            return Json(Service.DeleteData(keys));
        }
    }
}
