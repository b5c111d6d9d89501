using DORDEBEXWCS_Core;
using DORDEBEXWCS_QuartzJob.Service;
using FennoFen.Models;

namespace DORDEBEXWCS_Tasks
{
    public interface IGetStationService
    {
        WebResponseContent GetStationHasPallet(List<string> stations);
    }

    public class GetStationService : IGetStationService
    {
        private readonly IRepository<Dt_Stationinfo> _stationRepository;
        private readonly DeviceInfoService _deviceInfoService;

        public GetStationService(IRepository<Dt_Stationinfo> stationRepository, DeviceInfoService deviceInfoService)
        {
            _stationRepository = stationRepository;
            _deviceInfoService = deviceInfoService;
        }

        /// <summary>
        /// 站点的料数：服务该站点的设备中以站点编号命名的信号
        /// </summary>
        public WebResponseContent GetStationHasPallet(List<string> stations)
        {
            var list = new List<object>();
            foreach (string code in stations ?? new List<string>())
            {
                var station = _stationRepository.QueryFirst(x => x.StationCode == code);
                var device = station == null ? null : _deviceInfoService.GetDevice(station.DeviceCode);
                if (device == null)
                {
                    return WebResponseContent.Instance.Error($"未找到站点或其设备：{code}");
                }
                list.Add(new { StationCode = code, Count = device.Read(code) });
            }
            return WebResponseContent.Instance.OK("查询成功", list);
        }
    }
}
