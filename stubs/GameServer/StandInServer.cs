// Stand-in for the game's servers (passport, game server, online config, pay centre, log upload): listens on a
// loopback port, takes requests named to it directly or through it as an HTTP proxy (absolute URL in the request
// line; an https URL through its CONNECT tunnel, with a certificate it makes for the host), logs each request with
// its form fields, and answers the JSON file data/<script>/<do>.json (data/<script>.json where there is no do),
// else a JSON error. Not the game's server code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public sealed class StandInServer : IDisposable
    {
        private readonly TcpListener m_pListener;
        private readonly List<string> m_listLog = new List<string>();
        private static readonly ConcurrentDictionary<string, X509Certificate2> s_dicCerts = new ConcurrentDictionary<string, X509Certificate2>();

        public string DataDir { get; }
        public int Port { get { return ((IPEndPoint)m_pListener.LocalEndpoint).Port; } }
        public string Url { get { return "http://127.0.0.1:" + Port; } }

        /// <summary>Each request as "METHOD url | field=value&amp;...".</summary>
        public string[] Requests { get { lock (m_listLog) return m_listLog.ToArray(); } }

        public StandInServer(string dataDir, int port)
        {
            DataDir = dataDir;
            m_pListener = new TcpListener(IPAddress.Loopback, port);
            m_pListener.Start();
            Task.Run(AcceptLoop);
        }

        public static void Main(string[] args)
        {
            int port = 8077;
            string data = Environment.GetEnvironmentVariable("GAMESERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "data");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--data") data = args[i + 1];
            }
            using (StandInServer server = new StandInServer(data, port))
            {
                Console.WriteLine("stand-in server on " + server.Url + ", data " + Path.GetFullPath(data));
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose() { m_pListener.Stop(); }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await m_pListener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                Stream stream = client.GetStream();
                try
                {
                    string requestLine = ReadLine(stream);
                    string origin = string.Empty;
                    if (requestLine.StartsWith("CONNECT "))
                    {
                        while (!string.IsNullOrEmpty(ReadLine(stream))) { }
                        string host = requestLine.Split(' ')[1].Split(':')[0];
                        byte[] established = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection Established\r\n\r\n");
                        stream.Write(established, 0, established.Length);
                        SslStream ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(s_dicCerts.GetOrAdd(host, Certificate));
                        stream = ssl;
                        origin = "https://" + host;
                        requestLine = ReadLine(stream);
                    }
                    if (string.IsNullOrEmpty(requestLine)) return;
                    int length = 0;
                    string line;
                    while (!string.IsNullOrEmpty(line = ReadLine(stream)))
                    {
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
                    }
                    byte[] body = new byte[length];
                    for (int read = 0; read < length;)
                    {
                        int n = stream.Read(body, read, length - read);
                        if (n <= 0) break;
                        read += n;
                    }
                    string[] parts = requestLine.Split(' ');
                    string form = Encoding.UTF8.GetString(body);
                    parts[1] = origin + parts[1];
                    string entry = parts[0] + " " + parts[1] + (form.Length > 0 ? " | " + Uri.UnescapeDataString(form.Replace('+', ' ')) : string.Empty);
                    lock (m_listLog) m_listLog.Add(entry);
                    Console.WriteLine("[server] " + entry);

                    int status = Answer(parts[1], out string json);
                    byte[] payload = Encoding.UTF8.GetBytes(json);
                    string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: application/json; charset=utf-8\r\n"
                        + "Content-Length: " + payload.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(payload, 0, payload.Length);
                }
                catch (IOException) { }
                catch (System.Security.Authentication.AuthenticationException) { }
                finally { stream.Dispose(); }
            }
        }

        // A self-signed certificate that names the host (no trusted root: the client's WWW stand-in takes it).
        private static X509Certificate2 Certificate(string host)
        {
            using (RSA key = RSA.Create(2048))
            {
                CertificateRequest request = new CertificateRequest("CN=" + host, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
                names.AddDnsName(host);
                request.CertificateExtensions.Add(names.Build());
                using (X509Certificate2 cert = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30)))
                    return X509CertificateLoader.LoadPkcs12(cert.Export(X509ContentType.Pkcs12), null);
            }
        }

        private int Answer(string target, out string json)
        {
            Uri uri = target.StartsWith("/") ? new Uri("http://localhost" + target) : new Uri(target);
            string script = uri.AbsolutePath.Split('/').Last();
            string doName = uri.Query.TrimStart('?').Split('&').Select(p => p.Split('='))
                .Where(p => p[0] == "do" && p.Length > 1).Select(p => Uri.UnescapeDataString(p[1])).FirstOrDefault();
            string file = doName == null ? Path.Combine(DataDir, script + ".json") : Path.Combine(DataDir, script, doName + ".json");
            if (script.Length > 0 && File.Exists(file))
            {
                json = File.ReadAllText(file);
                return 200;
            }
            json = "{\"status\":0,\"message\":\"no data for " + script + (doName == null ? string.Empty : "?do=" + doName) + "\",\"type\":\"404\"}";
            return 404;
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r') sb.Append((char)b);
            }
            return sb.ToString();
        }
    }
}
