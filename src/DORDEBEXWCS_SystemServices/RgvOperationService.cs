/*
 * Manual RGV control service. Each public call maps to one fixed signal name and goes through
 * Operate, which finds an enabled RGV by the DeviceCode in MainData and writes or reads that
 * signal. The CRUD members inherited from the base service work on the task history table and are
 * separate from these signal calls.
 */
using DORDEBEXWCS_Core;
using DORDEBEXWCS_Core.Helper;
using DORDEBEXWCS_ISystemServices;
using DORDEBEXWCS_QuartzJob;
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

        public WebResponseContent WriteInitialization(SaveModel saveModel) => Operate(saveModel, "Initialization");
        public WebResponseContent WriteRGVmokuai(SaveModel saveModel) => Operate(saveModel, "RGVmokuai");
        public WebResponseContent ManualmovementRGV(SaveModel saveModel) => Operate(saveModel, "ManualmovementRGV");
        public WebResponseContent WriteInReset(SaveModel saveModel) => Operate(saveModel, "InReset");
        public WebResponseContent WriteOutReset(SaveModel saveModel) => Operate(saveModel, "OutReset");
        public WebResponseContent WriteOutbuttonpause(SaveModel saveModel) => Operate(saveModel, "Outbuttonpause");
        public WebResponseContent WriteOuttouchstart(SaveModel saveModel) => Operate(saveModel, "Outtouchstart");
        /// <summary>
        /// The only reading call; Data holds the signal's 16-bit value.
        /// </summary>
        public WebResponseContent ReadAlarminformation(SaveModel saveModel) => Operate(saveModel, "Alarminformation", true);
        public WebResponseContent WriteInNormal(SaveModel saveModel) => Operate(saveModel, "InNormal");
        public WebResponseContent WriteInAbnormal(SaveModel saveModel) => Operate(saveModel, "InAbnormal");

        /// <summary>
        /// 按MainData的DeviceCode找启用的RGV，读信号或写入Value（未给时写1）
        /// </summary>
        private WebResponseContent Operate(SaveModel saveModel, string signal, bool read = false)
        {
            var data = saveModel?.MainData ?? new Dictionary<string, object>();
            // Fails when DeviceCode is missing, the device is not enabled, or the device is not an
            // RGV, such as a stacker crane code; the message then shows the code, which is empty
            // when it is absent.
            if (!data.TryGetValue("DeviceCode", out object code) || _deviceInfoService.GetDevice(code?.ToString()) is not RGV rgv)
            {
                return WebResponseContent.Instance.Error($"未找到启用的RGV：{code}");
            }
            if (read)
            {
                // A failed read throws from the communicator; nothing catches it here, so the
                // exception reaches the caller.
                return WebResponseContent.Instance.OK("读取成功", rgv.Read(signal));
            }
            // The cast truncates to 16 bits: 5 writes 5, "abc" writes 0, and 70000 wraps to 4464.
            short value = data.TryGetValue("Value", out object v) ? (short)v.ObjToInt() : (short)1;
            return rgv.Write(signal, value) ? WebResponseContent.Instance.OK("写入成功") : WebResponseContent.Instance.Error("写入失败");
        }
    }
}
