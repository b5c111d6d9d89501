/*
 * Looks up each requested station code in the station table, asks DeviceInfoService for that
 * station's count, and returns the codes with their counts. If the count comes back null for any
 * code, it instead returns an error naming the first such code.
 */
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

        public WebResponseContent GetStationHasPallet(List<string> stations)
        {
            var list = new List<object>();
            // A null list is treated as empty, which gives a success with an empty list. Codes are
            // answered in the order given, and a repeated code is looked up and listed again.
            foreach (string code in stations ?? new List<string>())
            {
                var count = _deviceInfoService.StationCount(_stationRepository.QueryFirst(x => x.StationCode == code));
                if (count == null)
                {
                    return WebResponseContent.Instance.Error($"未找到站点或其设备：{code}");
                }
                list.Add(new { StationCode = code, Count = count });
            }
            return WebResponseContent.Instance.OK("查询成功", list);
        }
    }
}
