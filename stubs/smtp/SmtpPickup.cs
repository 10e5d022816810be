// Stand-in for the mail server: a small SMTP server on 127.0.0.1 that accepts one
// message at a time and writes each one to a file in a folder (no relaying).
// run.sh and test.sh compile it with mcs and start it: mono SmtpPickup.exe <port> <folder>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

class SmtpPickup
{
    static void Main(string[] args)
    {
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Directory.CreateDirectory(args[1]);
        while (true)
        {
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 localhost SMTP stand-in");
                var message = new StringBuilder();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string verb = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                    if (verb == "DATA")
                    {
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        while ((line = reader.ReadLine()) != null && line != ".")
                            message.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                        string name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N") + ".eml";
                        File.WriteAllText(Path.Combine(args[1], name), message.ToString());
                        message.Clear();
                        writer.WriteLine("250 OK");
                    }
                    else if (verb == "QUIT")
                    {
                        writer.WriteLine("221 Bye");
                        break;
                    }
                    else
                    {
                        writer.WriteLine("250 OK");
                    }
                }
            }
        }
    }
}
