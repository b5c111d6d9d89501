using DORDEBEXWCS_Core;
using DORDEBEXWCS_ISystemServices;
using DORDEBEXWCS_QuartzJob.Service;
using FennoFen.Models;

namespace DORDEBEXWCS_SystemServices
{
    public class RgvOperationService : ServiceBase<Dt_Task_hty>, IRgvOperationService
    {
        private readonly DeviceInfoService _deviceInfoService;

        public RgvOperationService(IRepository<Dt_Task_hty> baseDal, DeviceInfoService deviceInfoService) : base(baseDal)
        {
            _deviceInfoService = deviceInfoService;
        }

        public WebResponseContent WriteInitialization(SaveModel saveModel) => throw new NotImplementedException();
        public WebResponseContent WriteRGVmokuai(SaveModel saveModel) => throw new NotImplementedException();
        public WebResponseContent ManualmovementRGV(SaveModel saveModel) => throw new NotImplementedException();
        public WebResponseContent WriteInReset(SaveModel saveModel) => throw new NotImplementedException();
        public WebResponseContent WriteOutReset(SaveModel saveModel) => throw new NotImplementedException();
        public WebResponseContent WriteOutbuttonpause(SaveModel saveModel) => throw new NotImplementedException();
        public WebResponseContent WriteOuttouchstart(SaveModel saveModel) => throw new NotImplementedException();
        public WebResponseContent ReadAlarminformation(SaveModel saveModel) => throw new NotImplementedException();
        public WebResponseContent WriteInNormal(SaveModel saveModel) => throw new NotImplementedException();
        public WebResponseContent WriteInAbnormal(SaveModel saveModel) => throw new NotImplementedException();
    }
}
