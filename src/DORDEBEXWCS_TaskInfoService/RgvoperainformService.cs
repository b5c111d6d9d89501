/*
 * Serves device signals to a monitoring screen. It lists the Status and Alarm readings for every
 * device of one type, writes one signal to a named device, and writes the value 1 to a signal on
 * every device of a type. Device objects come from DeviceInfoService, either built from repository
 * rows with CreateDevice or fetched by code or type.
 */
using DORDEBEXWCS_Core;
using DORDEBEXWCS_ITaskInfoService;
using DORDEBEXWCS_QuartzJob;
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

        /// <summary>
        /// 某类设备的状态信号；off为1时也列出停用的设备
        /// </summary>
        public WebResponseContent GetDeviceStatusDto(int off, string monitorType)
        {
            // Rows are turned into device objects directly, so this filter alone decides which
            // devices appear. Each device is read twice, once for Status and once for Alarm.
            var list = _deviceInfoRepository.QueryData(x => x.DeviceType == monitorType && (off == 1 || x.DeviceStatus == (int)DeviceEnum.DeviceStatusEnum.Enable))
                .Select(DeviceInfoService.CreateDevice)
                .Select(d => new { d.DeviceCode, d.DeviceName, Status = d.Read("Status"), Alarm = d.Read("Alarm") }).ToList();
            return WebResponseContent.Instance.OK("查询成功", list);
        }

        public WebResponseContent DeviceOperation(string operation, string deviceCode, int taskNum)
        {
            var device = _deviceInfoService.GetDevice(deviceCode);
            if (device == null)
            {
                return WebResponseContent.Instance.Error($"未找到启用的设备：{deviceCode}");
            }
            // taskNum is cast to short, so values above 32767 wrap around; 40000 is written as
            // -25536. The response only reports whether Write succeeded.
            return device.Write(operation, (short)taskNum) ? WebResponseContent.Instance.OK("写入成功") : WebResponseContent.Instance.Error("写入失败");
        }

        public WebResponseContent OneClickOperation(string monitorType, string operationType)
        {
            // Count calls Write on every device, even after a failure, and counts the successes.
            // The response is OK even when the count is 0.
            int count = _deviceInfoService.GetDevices(monitorType).Count(d => d.Write(operationType, 1));
            return WebResponseContent.Instance.OK($"已写入{count}台设备", count);
        }
    }
}
