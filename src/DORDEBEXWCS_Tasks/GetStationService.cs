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

        public WebResponseContent GetStationHasPallet(List<string> stations) => throw new NotImplementedException();
    }
}
