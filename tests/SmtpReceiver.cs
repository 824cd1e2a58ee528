/*
 * A loopback SMTP server for the tests. The constructor binds an OS-chosen port and starts a
 * background accept thread, which starts a background thread for each connection. Each connection
 * runs a line-based command loop that requires a successful AUTH before MAIL. On DATA it stores
 * the envelope sender, the recipients and the parsed message in one list, which all connection
 * threads share under a lock. Dispose stops the listener, which ends the accept loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Enterprise.Tests
{
    /// <summary>
    /// A tiny SMTP server on 127.0.0.1 for the mail tests: EHLO, AUTH PLAIN/LOGIN against one
    /// user and password, MAIL, RCPT, DATA; keeps each message that arrived.
    /// </summary>
    internal sealed class SmtpReceiver : IDisposable
    {
        /// <summary>
        /// With ISO-8859-1, each byte reads as one char, so GetBytes on the collected DATA text
        /// gives back the bytes received.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private readonly TcpListener listener;
        private readonly string user;
        private readonly string password;
        private readonly List<ReceivedMail> messages = new List<ReceivedMail>();

        public SmtpReceiver(string user, string password)
        {
            this.user = user;
            this.password = password;
            // Port 0 lets the OS choose a free port, which is read from LocalEndpoint after Start.
            this.listener = new TcpListener(IPAddress.Loopback, 0);
            this.listener.Start();
            this.Port = ((IPEndPoint)this.listener.LocalEndpoint).Port;
            new Thread(this.Accept) { IsBackground = true }.Start();
        }

        public int Port { get; }

        public IReadOnlyList<ReceivedMail> Messages
        {
            // The copy is taken under the same lock the connection threads use, so callers can
            // enumerate it while mail arrives.
            get { lock (this.messages) return this.messages.ToList(); }
        }

        /// <summary>A loopback port that nothing listens on.</summary>
        public static int ClosedPort()
        {
            // A free port is found and released; a connection to it is refused as long as nothing
            // else has taken it since.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            this.listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    // AcceptTcpClient throws once Dispose stops the listener, and the empty catch
                    // ends the loop quietly.
                    TcpClient client = this.listener.AcceptTcpClient();
                    new Thread(() => this.Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader r = new StreamReader(stream, Latin1);
                    // AutoFlush sends each reply at once, and NewLine gives the CRLF line ends
                    // SMTP uses; the usings on client and stream close the socket.
                    StreamWriter w = new StreamWriter(stream, Latin1) { NewLine = "\r\n", AutoFlush = true };
                    w.WriteLine("220 localhost test SMTP");
                    string from = null;
                    List<string> to = new List<string>();
                    bool loggedIn = false;
                    string line;
                    while ((line = r.ReadLine()) != null)
                    {
                        // The verb is the first space-separated word, upper-cased, so "MAIL
                        // FROM:<x>" gives MAIL; loggedIn gates only MAIL, while RCPT and DATA are
                        // answered whatever came before.
                        string verb = line.Split(' ')[0].ToUpperInvariant();
                        if (verb == "EHLO")
                        {
                            w.WriteLine("250-localhost");
                            w.WriteLine("250 AUTH PLAIN LOGIN");
                        }
                        else if (verb == "AUTH")
                            loggedIn = this.Login(line, r, w);
                        else if (verb == "MAIL" && !loggedIn)
                            w.WriteLine("530 5.7.0 Authentication required");
                        else if (verb == "MAIL")
                        {
                            // MAIL starts a new message, so recipients from an earlier message on
                            // the connection are cleared.
                            from = Address(line);
                            to.Clear();
                            w.WriteLine("250 OK");
                        }
                        else if (verb == "RCPT")
                        {
                            to.Add(Address(line));
                            w.WriteLine("250 OK");
                        }
                        else if (verb == "DATA")
                        {
                            w.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                            StringBuilder data = new StringBuilder();
                            // Lines are read up to one holding only "."; a dot-stuffed line loses
                            // one leading dot (for example, "..x" is stored as ".x"), and each
                            // line gets its CRLF back.
                            while ((line = r.ReadLine()) != null && line != ".")
                                data.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                            lock (this.messages)
                                this.messages.Add(new ReceivedMail(from, to.ToList(), Latin1.GetBytes(data.ToString())));
                            w.WriteLine("250 OK queued");
                        }
                        else if (verb == "RSET" || verb == "NOOP")
                            w.WriteLine("250 OK");
                        else if (verb == "QUIT")
                        {
                            w.WriteLine("221 Bye");
                            // Returning leaves both usings and closes the connection.
                            return;
                        }
                        else
                            w.WriteLine("502 5.5.2 Command not recognized");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private bool Login(string line, StreamReader r, StreamWriter w)
        {
            string[] parts = line.Split(' ');
            string mechanism = parts.Length > 1 ? parts[1].ToUpperInvariant() : "";
            string u, p;
            if (mechanism == "PLAIN")
            {
                // A PLAIN response decodes to three NUL-separated fields, and the second and third
                // are the user and password; without an initial response, an empty 334 challenge
                // is sent and the next line is read. Bad base64 or fewer fields throw, which drops
                // the connection.
                string[] fields = Decode(parts.Length > 2 ? parts[2] : Ask(w, r, "")).Split('\0');
                u = fields[1];
                p = fields[2];
            }
            else if (mechanism == "LOGIN")
            {
                // LOGIN asks for the user only when the command did not carry it, then always asks
                // for the password with the fixed challenge.
                u = Decode(parts.Length > 2 ? parts[2] : Ask(w, r, "VXNlcm5hbWU6"));
                p = Decode(Ask(w, r, "UGFzc3dvcmQ6"));
            }
            else
            {
                w.WriteLine("504 5.5.4 Unrecognized authentication type");
                return false;
            }
            // Both values are compared exactly and case-sensitively.
            if (u == this.user && p == this.password)
            {
                w.WriteLine("235 2.7.0 Authentication successful");
                return true;
            }
            w.WriteLine("535 5.7.8 Authentication credentials invalid");
            return false;
        }

        private static string Ask(StreamWriter w, StreamReader r, string challenge)
        {
            w.WriteLine("334 " + challenge);
            return r.ReadLine();
        }

        private static string Decode(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        private static string Address(string line)
        {
            int start = line.IndexOf('<');
            int end = line.IndexOf('>');
            // Returns the text between the first '<' and the first '>': "RCPT TO:<x>" gives "x"; a
            // line without brackets makes Substring throw.
            return line.Substring(start + 1, end - start - 1);
        }
    }

    /// <summary>
    /// Holds the envelope sender and recipients as the client sent them, beside the message parsed
    /// by MimeKit when the object is built.
    /// </summary>
    internal sealed class ReceivedMail
    {
        public ReceivedMail(string from, List<string> to, byte[] data)
        {
            this.From = from;
            this.To = to;
            this.Message = MimeKit.MimeMessage.Load(new MemoryStream(data));
        }

        public string From { get; }
        public List<string> To { get; }
        public MimeKit.MimeMessage Message { get; }
    }
}
