/*
 * Abstract device link: connect, then read or write one 16-bit value per address string.
 */
namespace DORDEBEXWCS_Communicator
{
    /// <summary>
    /// 设备通讯：连接，按地址读写16位的值
    /// </summary>
    public abstract class BaseCommunicator
    {
        public abstract bool Connect();

        public abstract short Read(string address);

        public abstract bool Write(string address, short value);
    }
}
