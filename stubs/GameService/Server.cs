/*
 * Stand-in for the game's web service: an HTTP proxy on 127.0.0.1. A plain request (absolute or origin form) is
 * answered here; a CONNECT is accepted and the request inside it is served over TLS with a self-signed certificate
 * made at start. Every answer comes from Service; each connection carries one request (Connection: close).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace GameService
{
	public sealed class Server : IDisposable
	{
		readonly TcpListener listener;
		readonly X509Certificate2 certificate;
		readonly Service service = new Service();
		volatile bool stopped;

		Server(int port)
		{
			certificate = MakeCertificate();
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread accept = new Thread(AcceptLoop);
			accept.IsBackground = true;
			accept.Start();
		}

		public static Server Start(int port = 0)
		{
			return new Server(port);
		}

		public int Port
		{
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		public void Dispose()
		{
			stopped = true;
			listener.Stop();
			certificate.Dispose();
		}

		// On Linux SslStream needs a certificate whose key came from a PFX, hence the export and re-import.
		static X509Certificate2 MakeCertificate()
		{
			using (ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateRequest request = new CertificateRequest("CN=GameService stand-in", key, HashAlgorithmName.SHA256);
				using (X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1)))
				{
					return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
				}
			}
		}

		void AcceptLoop()
		{
			while (!stopped)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				Thread serve = new Thread(() => Serve(client));
				serve.IsBackground = true;
				serve.Start();
			}
		}

		void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					client.ReceiveTimeout = 10000;
					client.SendTimeout = 10000;
					Stream stream = client.GetStream();
					string scheme = "http";
					Dictionary<string, string> headers;
					string[] requestLine = ReadHead(stream, out headers);
					if (requestLine == null)
					{
						return;
					}
					if (requestLine[0] == "CONNECT")
					{
						Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
						SslStream tls = new SslStream(stream);
						tls.AuthenticateAsServer(certificate);
						stream = tls;
						scheme = "https";
						requestLine = ReadHead(stream, out headers);
						if (requestLine == null)
						{
							return;
						}
					}
					Uri url;
					string host;
					headers.TryGetValue("host", out host);
					if (!Uri.TryCreate(requestLine[1], UriKind.Absolute, out url) || !url.Scheme.StartsWith("http"))
					{
						url = new Uri(scheme + "://" + (host ?? "localhost") + requestLine[1]);
					}
					string clientIp = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
					string contentType;
					string body = service.Answer(url, clientIp, out contentType);
					byte[] bytes = Encoding.UTF8.GetBytes(body);
					Write(stream, "HTTP/1.1 200 OK\r\nContent-Type: " + contentType + "\r\nContent-Length: " + bytes.Length
						+ "\r\nConnection: close\r\n\r\n");
					stream.Write(bytes, 0, bytes.Length);
					stream.Flush();
				}
				catch (Exception e)
				{
					if (!(e is IOException || e is SocketException || e is System.Security.Authentication.AuthenticationException))
					{
						Console.WriteLine("[service] error " + e.Message);
					}
				}
			}
		}

		// Reads the request line and the headers (names lower case); null when the peer sent nothing usable.
		static string[] ReadHead(Stream stream, out Dictionary<string, string> headers)
		{
			headers = new Dictionary<string, string>();
			string line = ReadLine(stream);
			string[] parts = line == null ? null : line.Split(' ');
			if (parts == null || parts.Length < 3)
			{
				return null;
			}
			while (!string.IsNullOrEmpty(line = ReadLine(stream)))
			{
				int colon = line.IndexOf(':');
				if (colon > 0)
				{
					headers[line.Substring(0, colon).Trim().ToLowerInvariant()] = line.Substring(colon + 1).Trim();
				}
			}
			return parts;
		}

		// Byte by byte, so nothing after the head (such as a TLS handshake) is read away.
		static string ReadLine(Stream stream)
		{
			List<byte> bytes = new List<byte>();
			int b;
			while ((b = stream.ReadByte()) >= 0 && b != '\n')
			{
				if (b != '\r')
				{
					bytes.Add((byte)b);
				}
			}
			if (b < 0 && bytes.Count == 0)
			{
				return null;
			}
			return Encoding.UTF8.GetString(bytes.ToArray());
		}

		static void Write(Stream stream, string text)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}
	}
}
