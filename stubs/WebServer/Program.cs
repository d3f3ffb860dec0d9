// Stand-in for the game's web side (the version check and the patch CDN): serves the files of its own folder; not the real server.
using System;
using System.IO;
using System.Net;

/// <summary>
/// Answers every request, whatever its method, with the file of this program's folder at the request's path, and 404
/// where there is none. Usage: dotnet run --project stubs/WebServer [address] (default http://127.0.0.1:8080).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string address = (0 < args.Length ? args[0] : "http://127.0.0.1:8080").TrimEnd('/') + "/";
		string root = Path.GetFullPath(AppContext.BaseDirectory);
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(address);
		listener.Start();
		Console.WriteLine("[WebServer] " + address + " serves " + root);
		while (true)
		{
			HttpListenerContext c = listener.GetContext();
			string path = Uri.UnescapeDataString(c.Request.Url.AbsolutePath);
			string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
			bool found = file.StartsWith(root) && File.Exists(file);
			Console.WriteLine("[WebServer] " + c.Request.HttpMethod + " " + path + (found ? " 200" : " 404"));
			try
			{
				c.Response.StatusCode = found ? 200 : 404;
				if (found)
				{
					byte[] data = File.ReadAllBytes(file);
					c.Response.OutputStream.Write(data, 0, data.Length);
				}
				c.Response.Close();
			}
			catch (Exception e)
			{
				// A request the listener already answered itself (e.g. 411 for a body-less POST).
				Console.WriteLine("[WebServer] " + e.Message);
			}
		}
	}
}
