// Stand-in for the HslCommunication Siemens S7 client (not served here): the PLC's values live in a JSON file per PLC,
// plc_{ip}_{port}.json in the folder named by PLC_DATA_DIR (the working folder by default).
using System.Text.Json;

namespace HslCommunication
{
    public class OperateResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
    }

    public class OperateResult<T> : OperateResult
    {
        public T Content { get; set; }
    }
}

namespace HslCommunication.Profinet.Siemens
{
    public class SiemensS7Net
    {
        private static readonly object FileLock = new object();
        private readonly string _path;

        public SiemensS7Net(string ipAddress, int port)
        {
            string folder = Environment.GetEnvironmentVariable("PLC_DATA_DIR");
            _path = Path.Combine(string.IsNullOrEmpty(folder) ? Directory.GetCurrentDirectory() : folder, $"plc_{ipAddress}_{port}.json");
        }

        /// <summary>
        /// Always succeeds without any network contact, unlike HslCommunication, whose
        /// ConnectServer opens a connection to the PLC and can fail.
        /// </summary>
        public OperateResult ConnectServer() => new OperateResult { IsSuccess = true };

        public OperateResult<short> ReadInt16(string address)
        {
            lock (FileLock)
            {
                return new OperateResult<short> { IsSuccess = true, Content = (short)Load().GetValueOrDefault(address) };
            }
        }

        public OperateResult Write(string address, short value)
        {
            lock (FileLock)
            {
                var values = Load();
                values[address] = value;
                File.WriteAllText(_path, JsonSerializer.Serialize(values));
                return new OperateResult { IsSuccess = true };
            }
        }

        private Dictionary<string, int> Load() => File.Exists(_path)
            ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(_path))
            : new Dictionary<string, int>();
    }
}
