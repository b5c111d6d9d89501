/*
 * Serves one POST endpoint, api/DeviceInfo/GetDeviceProInfos, that needs no login. It awaits the
 * device service's query for the pre-inbound and pre-outbound view rows. It returns that list as
 * it comes, with no WebResponseContent wrapper around it, unlike the other controllers here that
 * wrap their results.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_QuartzJob.DTO;
using DORDEBEXWCS_QuartzJob.Models;
using DORDEBEXWCS_QuartzJob.Service;

namespace AlleVel.Controllers.QuartzJob
{
    [Route("api/DeviceInfo")]
    [ApiController]
    public class DeviceInfoController : ApiBaseController<DeviceInfoService, Dt_DeviceInfo>
    {
        private readonly IHttpContextAccessor _httpContextAccessor;
        public DeviceInfoController(DeviceInfoService service, IHttpContextAccessor httpContextAccessor) : base(service)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        /// <summary>
        /// WMS取WCS需更新的设备预出入库视图数据
        /// </summary>
        /// <returns></returns>
        [HttpPost, Route("GetDeviceProInfos"), AllowAnonymous]
        public async Task<List<DeviceInfoDTO>> GetDeviceProInfos()
        {
            // The rows come back as a bare JSON array, so a caller reads the list itself rather
            // than a data field inside an envelope.
            var list = await Service.QueryDeviceProInfos();
            return list;
        }
    }
}
