/*
 * Siemens S7 device link that wraps one PLC client, built from the IP address and port given to
 * the constructor.
 */
using System.ComponentModel;
using HslCommunication.Profinet.Siemens;

namespace DORDEBEXWCS_Communicator
{
    [Description("西门子S7")]
    public class SiemensS7Communicator : BaseCommunicator
    {
        private readonly SiemensS7Net _plc;

        public SiemensS7Communicator(string ipAddress, int port)
        {
            _plc = new SiemensS7Net(ipAddress, port);
        }

        /// <summary>
        /// Only success is reported; a false result is not retried here.
        /// </summary>
        public override bool Connect() => _plc.ConnectServer().IsSuccess;

        public override short Read(string address)
        {
            var result = _plc.ReadInt16(address);
            if (!result.IsSuccess)
            {
                // A failed read throws with the library's message, while Write reports failure as
                // false, so callers must catch read errors rather than test a return value.
                throw new InvalidOperationException(result.Message);
            }
            return result.Content;
        }

        public override bool Write(string address, short value) => _plc.Write(address, value).IsSuccess;
    }
}
