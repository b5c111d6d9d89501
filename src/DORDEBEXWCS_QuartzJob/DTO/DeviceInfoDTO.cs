/*
 * Projection of a device information row that leaves out the id, communication type and remark.
 */
namespace DORDEBEXWCS_QuartzJob.DTO
{
    public class DeviceInfoDTO
    {
        public string DeviceCode { get; set; }
        public string DeviceName { get; set; }
        public string DeviceType { get; set; }
        public int DeviceStatus { get; set; }
        public string DeviceIp { get; set; }
        public int DevicePort { get; set; }
    }
}
