// Stand-in for the AdvancedSharpAdbClient package, which the registry does not serve. It holds
// only the members AutoAndroid calls and talks to the adb server of Debian's adb package over
// adb's host protocol: a request is its length in four hex digits and its text; the answer is
// OKAY or FAIL, then, for most requests, a length in four hex digits and the text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace AdvancedSharpAdbClient
{
    public enum StartServerResult { Started, Failed }

    public class AdbServerStatus
    {
        public bool IsRunning { get; internal set; }
    }

    public class AdbServer
    {
        public static AdbServer Instance { get; } = new AdbServer();

        public AdbServerStatus GetStatus()
        {
            try
            {
                using (var socket = AdbSocket.Open())
                {
                    socket.Send("host:version");
                    socket.ReadString();
                    return new AdbServerStatus { IsRunning = true };
                }
            }
            catch (Exception e) when (e is SocketException || e is IOException || e is AdbException)
            {
                return new AdbServerStatus();
            }
        }

        /// <summary>
        /// Runs "adbPath start-server" and waits for it; Started when a server answers then.
        /// </summary>
        public StartServerResult StartServer(string adbPath, bool restartServerIfNewer)
        {
            try
            {
                using (var adb = Process.Start(new ProcessStartInfo(adbPath, "start-server") { UseShellExecute = false, CreateNoWindow = true }))
                {
                    adb.WaitForExit();
                }
            }
            catch (Win32Exception)
            {
                return StartServerResult.Failed;
            }
            return GetStatus().IsRunning ? StartServerResult.Started : StartServerResult.Failed;
        }
    }

    public class DeviceData
    {
        public string Serial { get; set; } = "";
        public string Model { get; set; } = "";
        public string Product { get; set; } = "";

        /// <summary>
        /// Reads one line of host:devices-l, such as
        /// "127.0.0.1:40001 device product:phone model:Pixel_5 device:redfin transport_id:1".
        /// </summary>
        public static DeviceData Parse(string line)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            var data = new DeviceData { Serial = words[0] };
            foreach (string word in words)
            {
                if (word.StartsWith("product:")) data.Product = word.Substring(8);
                if (word.StartsWith("model:")) data.Model = word.Substring(6);
            }
            return data;
        }
    }

    /// <summary>
    /// Collects what a shell command prints.
    /// </summary>
    public class ConsoleOutputReceiver
    {
        private readonly StringBuilder output = new StringBuilder();

        internal void AddOutput(string text) => output.Append(text);

        public override string ToString() => output.ToString();
    }

    public class AdvancedAdbClient
    {
        public List<DeviceData> GetDevices()
        {
            using (var socket = AdbSocket.Open())
            {
                socket.Send("host:devices-l");
                var devices = new List<DeviceData>();
                foreach (string line in socket.ReadString().Split('\n'))
                {
                    if (line.Trim() != "")
                    {
                        devices.Add(DeviceData.Parse(line));
                    }
                }
                return devices;
            }
        }

        /// <summary>
        /// Switches the connection to the device, runs the command in its shell and hands all it
        /// prints to the receiver.
        /// </summary>
        public void ExecuteRemoteCommand(string command, DeviceData device, ConsoleOutputReceiver receiver)
        {
            using (var socket = AdbSocket.Open())
            {
                socket.Send("host:transport:" + device.Serial);
                socket.Send("shell:" + command);
                receiver.AddOutput(socket.ReadToEnd());
            }
        }
    }

    public class AdbException : Exception
    {
        public AdbException(string message) : base(message) { }
    }

    /// <summary>
    /// One connection to the adb server.
    /// </summary>
    internal class AdbSocket : IDisposable
    {
        public const int ServerPort = 5037;

        private readonly TcpClient client;
        private readonly Stream stream;

        private AdbSocket(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();
        }

        public static AdbSocket Open() => new AdbSocket(new TcpClient(IPAddress.Loopback.ToString(), ServerPort));

        /// <summary>
        /// Sends a request and reads the server's OKAY, or throws with the reason of a FAIL.
        /// </summary>
        public void Send(string request)
        {
            byte[] body = Encoding.UTF8.GetBytes(request);
            byte[] length = Encoding.ASCII.GetBytes(body.Length.ToString("X4"));
            stream.Write(length, 0, length.Length);
            stream.Write(body, 0, body.Length);
            string status = Encoding.ASCII.GetString(Read(4));
            if (status != "OKAY")
            {
                throw new AdbException(status == "FAIL" ? ReadString() : "Unexpected answer " + status);
            }
        }

        public string ReadString()
        {
            int length = Convert.ToInt32(Encoding.ASCII.GetString(Read(4)), 16);
            return Encoding.UTF8.GetString(Read(length));
        }

        public string ReadToEnd()
        {
            using (var text = new StreamReader(stream, Encoding.UTF8))
            {
                return text.ReadToEnd();
            }
        }

        private byte[] Read(int count)
        {
            byte[] buffer = new byte[count];
            for (int done = 0; done < count;)
            {
                int read = stream.Read(buffer, done, count - done);
                if (read == 0)
                {
                    throw new AdbException("The adb server closed the connection.");
                }
                done += read;
            }
            return buffer;
        }

        public void Dispose() => client.Close();
    }
}
