// Stand-in helper: the smallest HTTP/1.1 server that the gateway stand-ins share. One listener a
// port, plain or TLS (the machine setup's certificate); a request goes to the route whose host
// (or any host, for null) and path prefix fit it. One request a connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace Gateways
{
    class Request
    {
        public string Method, Path, Query = "", Host = "", Body = "";
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    class Response
    {
        public int Status = 200;
        public string ContentType = "text/plain";
        public string Body = "";
        public Dictionary<string, string> Headers = new Dictionary<string, string>();

        public Response(string body, string contentType = "text/plain", int status = 200)
        {
            Body = body;
            ContentType = contentType;
            Status = status;
        }
    }

    static class HttpHost
    {
        public const string CertificatePath = "/usr/local/share/velsatro-gateways/gateways.pfx";

        class Route
        {
            public string Host, PathPrefix;
            public Func<Request, Response> Handle;
        }

        static readonly Dictionary<int, bool> tlsByPort = new Dictionary<int, bool>();
        static readonly Dictionary<int, List<Route>> routes = new Dictionary<int, List<Route>>();
        static X509Certificate2 certificate;

        public static void Add(int port, bool tls, string host, string pathPrefix, Func<Request, Response> handle)
        {
            if (!routes.ContainsKey(port))
            {
                routes[port] = new List<Route>();
                tlsByPort[port] = tls;
            }
            routes[port].Add(new Route { Host = host, PathPrefix = pathPrefix, Handle = handle });
        }

        public static void StartAll()
        {
            foreach (int port in routes.Keys)
            {
                if (tlsByPort[port] && certificate == null)
                {
                    certificate = new X509Certificate2(CertificatePath, "");
                }
                TcpListener listener = new TcpListener(IPAddress.Any, port);
                listener.Start();
                int p = port;
                new Thread(() => Accept(listener, p)) { IsBackground = true }.Start();
            }
        }

        static void Accept(TcpListener listener, int port)
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ => Serve(client, port));
            }
        }

        static void Serve(TcpClient client, int port)
        {
            try
            {
                using (client)
                {
                    Stream stream = client.GetStream();
                    if (tlsByPort[port])
                    {
                        SslStream ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                        stream = ssl;
                    }
                    Request request = Read(stream);
                    if (request == null)
                    {
                        return;
                    }
                    Response response = null;
                    foreach (Route route in routes[port])
                    {
                        if ((route.Host == null || string.Equals(route.Host, request.Host, StringComparison.OrdinalIgnoreCase))
                            && request.Path.StartsWith(route.PathPrefix, StringComparison.OrdinalIgnoreCase))
                        {
                            response = route.Handle(request);
                            break;
                        }
                    }
                    Write(stream, response ?? new Response("not found", "text/plain", 404));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Gateways: " + ex.Message);
            }
        }

        static string ReadLine(Stream stream)
        {
            List<byte> line = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                {
                    line.Add((byte)b);
                }
            }
            return b < 0 && line.Count == 0 ? null : Encoding.ASCII.GetString(line.ToArray());
        }

        static Request Read(Stream stream)
        {
            string first = ReadLine(stream);
            if (string.IsNullOrEmpty(first))
            {
                return null;
            }
            string[] parts = first.Split(' ');
            Request request = new Request { Method = parts[0] };
            string target = parts[1];
            int q = target.IndexOf('?');
            request.Path = q < 0 ? target : target.Substring(0, q);
            request.Query = q < 0 ? "" : target.Substring(q + 1);
            string line;
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                int colon = line.IndexOf(':');
                request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            string host;
            if (request.Headers.TryGetValue("Host", out host))
            {
                request.Host = host.Split(':')[0];
            }
            string expect;
            if (request.Headers.TryGetValue("Expect", out expect) && expect.StartsWith("100", StringComparison.Ordinal))
            {
                byte[] go = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(go, 0, go.Length);
            }
            // A body is read only through Content-Length, so a request body sent with chunked
            // transfer coding, which HTTP/1.1 allows, is left unread and Body stays empty.
            string length;
            if (request.Headers.TryGetValue("Content-Length", out length))
            {
                byte[] body = new byte[int.Parse(length)];
                int read = 0;
                while (read < body.Length)
                {
                    int n = stream.Read(body, read, body.Length - read);
                    if (n <= 0)
                    {
                        break;
                    }
                    read += n;
                }
                request.Body = new StreamReader(new MemoryStream(body, 0, read), Encoding.UTF8, true).ReadToEnd();
            }
            return request;
        }

        static void Write(Stream stream, Response response)
        {
            bool utf16 = response.ContentType.IndexOf("charset=utf-16", StringComparison.OrdinalIgnoreCase) >= 0;
            byte[] body = (utf16 ? Encoding.Unicode : Encoding.UTF8).GetBytes(response.Body);
            string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
                response.Status, response.Status == 200 ? "OK" : "Error", response.ContentType, body.Length);
            foreach (KeyValuePair<string, string> header in response.Headers)
            {
                head = head.Insert(head.Length - 2, header.Key + ": " + header.Value + "\r\n");
            }
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }
    }
}
