/*
 * Runs a minimal SMTP server on loopback that parses each delivered mail with MimeKit and adds it
 * to Messages. A background task accepts clients one after another and serves each connection to
 * the end before accepting the next. Dispose stops the listener, which makes the blocked accept
 * throw SocketException and ends that loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MimeKit;

namespace RenteTo.SDK.Tests
{
    /// <summary>
    /// A local SMTP server that keeps every mail it is sent (netDumbster can't read Mono's
    /// multipart mails).
    /// </summary>
    public sealed class SmtpSink : IDisposable
    {
        /// <summary>
        /// A fixed port, so only one sink can listen at a time.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 2525);
        public readonly List<MimeMessage> Messages = new List<MimeMessage>();

        public SmtpSink()
        {
            listener.Start();
            Task.Run(() => { try { while (true) Serve(listener.AcceptTcpClient()); } catch (SocketException) { } });
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                var reader = new StreamReader(client.GetStream());
                var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                writer.WriteLine("220 sink");
                // Every command, including DATA, gets "250 OK"; the session ends on QUIT or when
                // the client closes the stream.
                for (var line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
                {
                    if (line.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 go on");
                        var data = new StringBuilder();
                        // Message lines are collected until a line holding only ".", with CRLF
                        // line ends restored before parsing.
                        for (line = reader.ReadLine(); line != "."; line = reader.ReadLine()) data.Append(line).Append("\r\n");
                        Messages.Add(MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(data.ToString()))));
                    }
                    writer.WriteLine("250 OK");
                }
                writer.WriteLine("221 bye");
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
