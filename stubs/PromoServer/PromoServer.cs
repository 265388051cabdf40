// Stand-in for the promotion (ad) server that the cross-promotion client (src/Crosspromo) asks:
// not the real service, a minimal HTTP server on 127.0.0.1 answering from a folder of files.
//   CrossPromotionXMLOut.php, BannerXMLOut.php, PushCampaignXMLOut.php   <FOLDER>/<name>.xml
//   ReportReceiver.php                                                   a plain OK
//   any other path (icons, banner images)                                the file of that path in FOLDER
// A missing file is a 404. In the XML documents "{server}" stands for this server's own address
// (http://127.0.0.1:PORT/), so image links point back here. Every request line is printed.
// Usage: dotnet run --project stubs/PromoServer -- FOLDER [PORT]   (default 8080; 0 takes a free port)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class PromoServer
{
	readonly TcpListener listener;
	readonly string folder;

	/// <summary>Every request line received, in order.</summary>
	public readonly List<string> Requests = new List<string>();

	public PromoServer(string folder, int port)
	{
		this.folder = folder;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(Serve);
	}

	public string Url
	{
		get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"; }
	}

	public void Stop()
	{
		listener.Stop();
	}

	async Task Serve()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await listener.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return;
			}
			_ = Task.Run(() => Answer(client));
		}
	}

	void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string line = reader.ReadLine();
			if (line == null)
			{
				return;
			}
			while (!string.IsNullOrEmpty(reader.ReadLine()))
			{
			}
			Console.WriteLine(line);
			lock (Requests)
			{
				Requests.Add(line);
			}
			string[] words = line.Split(' ');
			string name = Uri.UnescapeDataString(words.Length > 1 ? words[1].Split('?')[0].TrimStart('/') : "");
			string file = Path.Combine(folder, name.EndsWith(".php") ? Path.ChangeExtension(name, ".xml") : name);
			string status = "200 OK";
			byte[] body;
			if (name == "ReportReceiver.php")
			{
				body = Encoding.ASCII.GetBytes("OK");
			}
			else if (name.Contains("..") || !File.Exists(file))
			{
				status = "404 Not Found";
				body = Encoding.ASCII.GetBytes("Not found");
			}
			else if (file.EndsWith(".xml"))
			{
				body = Encoding.UTF8.GetBytes(File.ReadAllText(file).Replace("{server}", Url));
			}
			else
			{
				body = File.ReadAllBytes(file);
			}
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}

	public static int Main(string[] args)
	{
		if (args.Length < 1 || !Directory.Exists(args[0]))
		{
			Console.Error.WriteLine("usage: PromoServer FOLDER [PORT]");
			return 2;
		}
		PromoServer server = new PromoServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 8080);
		Console.WriteLine("Promotion server stand-in at " + server.Url + " serving " + Path.GetFullPath(args[0]));
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
