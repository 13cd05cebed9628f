using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Serves fixed files on 127.0.0.1, on a free port, as the game's XML and image servers would.
/// </summary>
sealed class LocalServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";

	public LocalServer(Dictionary<string, string> files)
	{
		listener.Prefixes.Add(Url);
		listener.Start();
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				string path = context.Request.Url.AbsolutePath.TrimStart('/');
				context.Response.StatusCode = files.ContainsKey(path) ? 200 : 404;
				if (files.TryGetValue(path, out string body))
					context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
				context.Response.Close();
			}
		});
	}

	/// <summary>A port nothing listens on, so a request to it is refused at once.</summary>
	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	public static string Refused => "http://127.0.0.1:" + FreePort() + "/allcomman.xml";

	public static string BundledXml => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "allcomman.xml"));

	public void Dispose() => listener.Stop();
}
