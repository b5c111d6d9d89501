/*
 * Device configuration service that turns stored device rows into device objects. It loads the
 * communicator and device classes by name through reflection, connects, and wraps the result. Each
 * GetDevice or GetDevices call creates new communicators and calls Connect on them, and no
 * instance is kept between calls.
 */
using DORDEBEXWCS_Communicator;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_QuartzJob.DTO;
using DORDEBEXWCS_QuartzJob.Models;
using FennoFen.Models;

namespace DORDEBEXWCS_QuartzJob.Service
{
    public class DeviceInfoService : ServiceBase<Dt_DeviceInfo>
    {
        public DeviceInfoService(IRepository<Dt_DeviceInfo> baseDal) : base(baseDal)
        {
        }

        public Task<List<DeviceInfoDTO>> QueryDeviceProInfos()
        {
            // Wraps a synchronous full-table read in an already completed task.
            return Task.FromResult(BaseDal.QueryData().Select(x => new DeviceInfoDTO { DeviceCode = x.DeviceCode, DeviceName = x.DeviceName, DeviceType = x.DeviceType, DeviceStatus = x.DeviceStatus, DeviceIp = x.DeviceIp, DevicePort = x.DevicePort }).ToList());
        }

        /// <summary>
        /// 由启用的设备信息行生成设备：DeviceType为设备类名，DevicePlcType为通讯类名；无此设备时返回null
        /// </summary>
        public DeviceBase GetDevice(string deviceCode)
        {
            // The filter runs in memory over all rows; if codes repeat, the row with the lowest Id
            // wins.
            var info = BaseDal.QueryFirst(x => x.DeviceCode == deviceCode && x.DeviceStatus == (int)DeviceEnum.DeviceStatusEnum.Enable);
            return info == null ? null : CreateDevice(info);
        }

        /// <summary>
        /// 某一设备类型的全部启用设备
        /// </summary>
        public List<DeviceBase> GetDevices(string deviceType)
        {
            // Matches DeviceType exactly against the class name, for example StackerCrane, not its
            // Description label.
            return BaseDal.QueryData(x => x.DeviceType == deviceType && x.DeviceStatus == (int)DeviceEnum.DeviceStatusEnum.Enable)
                .Select(CreateDevice).ToList();
        }

        /// <summary>
        /// 站点的料数：服务该站点的设备中以站点编号命名的信号；站点或其设备不存在时为null
        /// </summary>
        public short? StationCount(Dt_Stationinfo station)
        {
            // A null station or an unknown device yields null through ?., but a failed read on a
            // found device throws.
            return station == null ? null : GetDevice(station.DeviceCode)?.Read(station.StationCode);
        }

        public static DeviceBase CreateDevice(Dt_DeviceInfo info)
        {
            // With throwOnError set, this throws when DevicePlcType names no class in the
            // communicator namespace; that class must have a (string, int) constructor.
            var communicatorType = typeof(BaseCommunicator).Assembly.GetType($"{typeof(BaseCommunicator).Namespace}.{info.DevicePlcType}", true);
            var communicator = (BaseCommunicator)Activator.CreateInstance(communicatorType, info.DeviceIp, info.DevicePort);
            // The result of Connect is not checked here, so a failed connection shows up only on a
            // later read or write.
            communicator.Connect();
            var deviceType = typeof(IDevice).Assembly.GetType($"{typeof(IDevice).Namespace}.{info.DeviceType}", true);
            // The device class must live in the IDevice namespace and take (string, string,
            // BaseCommunicator).
            return (DeviceBase)Activator.CreateInstance(deviceType, info.DeviceCode, info.DeviceName, communicator);
        }
    }
}
