using DORDEBEXWCS_Core;
using DORDEBEXWCS_ITaskInfoService;
using DORDEBEXWCS_QuartzJob.Models;
using DORDEBEXWCS_QuartzJob.Service;
using FennoFen.Models;

namespace DORDEBEXWCS_TaskInfoService
{
    public class RgvoperainformService : ServiceBase<Dt_Task_hty>, IRgvoperainformService
    {
        private readonly IRepository<Dt_DeviceInfo> _deviceInfoRepository;
        private readonly DeviceInfoService _deviceInfoService;

        public RgvoperainformService(IRepository<Dt_Task_hty> baseDal, IRepository<Dt_DeviceInfo> deviceInfoRepository, DeviceInfoService deviceInfoService) : base(baseDal)
        {
            _deviceInfoRepository = deviceInfoRepository;
            _deviceInfoService = deviceInfoService;
        }

        public WebResponseContent GetDeviceStatusDto(int off, string monitorType) => throw new NotImplementedException();
        public WebResponseContent DeviceOperation(string operation, string deviceCode, int taskNum) => throw new NotImplementedException();
        public WebResponseContent OneClickOperation(string monitorType, string operationType) => throw new NotImplementedException();
    }
}
