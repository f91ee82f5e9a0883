// Stand-in for the game's time server (not rebuilt): a small HttpListener on 127.0.0.1 that answers
// GET /ServerTime.php with this machine's clock, as [{"Year":..,"Month":..,"Day":..,"Hour":..,"Min":..,"Sec":..}].
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class TimeServer
{
	readonly HttpListener m_Listener = new HttpListener();
	public readonly string Url;

	public TimeServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		m_Listener.Start();
		Url = "http://127.0.0.1:" + port + "/ServerTime.php";
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (m_Listener.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = await m_Listener.GetContextAsync(); }
			catch (Exception) { return; }
			DateTime now = DateTime.Now;
			bool known = ctx.Request.Url.AbsolutePath == "/ServerTime.php";
			string body = known ? string.Format("[{{\"Year\":\"{0}\",\"Month\":\"{1}\",\"Day\":\"{2}\",\"Hour\":\"{3}\",\"Min\":\"{4}\",\"Sec\":\"{5}\"}}]",
				now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second) : "not found";
			byte[] data = Encoding.UTF8.GetBytes(body);
			ctx.Response.StatusCode = known ? 200 : 404;
			ctx.Response.ContentType = "application/json";
			ctx.Response.OutputStream.Write(data, 0, data.Length);
			ctx.Response.Close();
		}
	}

	public void Stop() { m_Listener.Stop(); }
}
