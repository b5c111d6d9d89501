/*
 * Device model: each device pairs a code and a name with a communicator, and Read and Write pass a
 * signal name unchanged as the communicator address. RGV, StackerCrane and ConveyorLine add
 * nothing but a distinct type. DeviceInfoService finds these classes by name and builds them
 * through the three-argument constructor, so that signature must stay.
 */
using System.ComponentModel;
using DORDEBEXWCS_Communicator;

namespace DORDEBEXWCS_QuartzJob
{
    public interface IDevice
    {
        string DeviceCode { get; }
        string DeviceName { get; }
        BaseCommunicator Communicator { get; }
    }

    /// <summary>
    /// 设备的信号按名称寻址：信号名即交给通讯的地址
    /// </summary>
    public abstract class DeviceBase : IDevice
    {
        protected DeviceBase(string deviceCode, string deviceName, BaseCommunicator communicator)
        {
            DeviceCode = deviceCode;
            DeviceName = deviceName;
            Communicator = communicator;
        }

        public string DeviceCode { get; }
        public string DeviceName { get; }
        public BaseCommunicator Communicator { get; }

        /// <summary>
        /// Exceptions from the communicator, such as a failed S7 read, pass through to the caller.
        /// </summary>
        public short Read(string signal) => Communicator.Read(signal);

        public bool Write(string signal, short value) => Communicator.Write(signal, value);
    }

    [Description("RGV")]
    public class RGV : DeviceBase
    {
        public RGV(string deviceCode, string deviceName, BaseCommunicator communicator) : base(deviceCode, deviceName, communicator) { }
    }

    [Description("堆垛机")]
    public class StackerCrane : DeviceBase
    {
        public StackerCrane(string deviceCode, string deviceName, BaseCommunicator communicator) : base(deviceCode, deviceName, communicator) { }
    }

    [Description("输送线")]
    public class ConveyorLine : DeviceBase
    {
        public ConveyorLine(string deviceCode, string deviceName, BaseCommunicator communicator) : base(deviceCode, deviceName, communicator) { }
    }

    public class DeviceEnum
    {
        /// <summary>
        /// Stored as an int in device rows; only 1 counts as enabled when devices are looked up.
        /// </summary>
        public enum DeviceStatusEnum
        {
            [Description("停用")] Disable = 0,
            [Description("启用")] Enable = 1
        }
    }
}
