// Stand-in for an Android phone, since none is attached here. It listens on the loopback port it
// is given and speaks the device side of adb's transport: after "adb connect 127.0.0.1:<port>"
// it is a phone with that serial, listed with the model it is given. Every shell command it gets
// is printed, and echoed back as the command's output.
// Usage: Phone.exe <port> <model> <product>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Phone
{
    internal static class Program
    {
        private const uint CNXN = 0x4e584e43, OPEN = 0x4e45504f, OKAY = 0x59414b4f, CLSE = 0x45534c43, WRTE = 0x45545257;

        private static string banner = "";

        private static void Main(string[] args)
        {
            banner = $"device::ro.product.name={args[2]};ro.product.model={args[1]};ro.product.device={args[2]};";
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("Phone " + args[1] + " listening on port " + args[0]);
            while (true)
            {
                TcpClient host = listener.AcceptTcpClient();
                new Thread(() => Serve(host)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient host)
        {
            using (host)
            {
                Stream stream = host.GetStream();
                uint nextId = 1;
                try
                {
                    while (true)
                    {
                        byte[] header = Read(stream, 24);
                        uint command = BitConverter.ToUInt32(header, 0), remoteId = BitConverter.ToUInt32(header, 4);
                        byte[] data = Read(stream, BitConverter.ToInt32(header, 12));
                        if (command == CNXN)
                        {
                            Send(stream, CNXN, 0x01000000, 4096, banner);
                        }
                        else if (command == OPEN)
                        {
                            string service = Encoding.UTF8.GetString(data).TrimEnd('\0');
                            Console.WriteLine(service);
                            uint localId = nextId++;
                            if (service.StartsWith("shell:"))
                            {
                                Send(stream, OKAY, localId, remoteId, "");
                                Send(stream, WRTE, localId, remoteId, service.Substring(6) + "\n");
                            }
                            Send(stream, CLSE, localId, remoteId, "");
                        }
                    }
                }
                catch (IOException)
                {
                    // The adb server went away; it connects again when it needs the phone.
                }
            }
        }

        /// <summary>
        /// An adb message: six little-endian words (command, two arguments, data length, the sum
        /// of the data's bytes, command xor 0xffffffff), then the data.
        /// </summary>
        private static void Send(Stream stream, uint command, uint arg0, uint arg1, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            uint sum = 0;
            foreach (byte b in data)
            {
                sum += b;
            }
            var message = new MemoryStream();
            foreach (uint word in new[] { command, arg0, arg1, (uint)data.Length, sum, command ^ 0xffffffff })
            {
                message.Write(BitConverter.GetBytes(word), 0, 4);
            }
            message.Write(data, 0, data.Length);
            message.WriteTo(stream);
        }

        private static byte[] Read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int done = 0; done < count;)
            {
                int read = stream.Read(buffer, done, count - done);
                if (read == 0)
                {
                    throw new IOException("closed");
                }
                done += read;
            }
            return buffer;
        }
    }
}
