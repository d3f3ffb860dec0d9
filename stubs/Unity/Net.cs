// Stand-in for the Unity engine (UnityEngine): WWW, WWWForm, UnityWebRequest and AssetBundle over HttpClient and the file system; not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>One request on a background task: file:// (or a plain path) reads the file, http(s) goes through HttpClient.</summary>
	sealed class WebJob
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
		public volatile bool done;
		public volatile float progress;
		public byte[] data;
		public string error;
		public long code;
		public bool network, http;
		public Dictionary<string, string> headers = new Dictionary<string, string>();
		public event Action finished;

		/// <summary>
		/// No request leaves this machine: the scheme, host and port of an http(s) address are replaced by
		/// the setting GAME_WEB_HOST (a base such as http://127.0.0.1:8080), or by http://127.0.0.1 with the
		/// address's own port when it is unset.
		/// </summary>
		internal static Uri OnThisMachine(string url)
		{
			UriBuilder b = new UriBuilder(url);
			string setting = Environment.GetEnvironmentVariable("GAME_WEB_HOST");
			Uri to = string.IsNullOrEmpty(setting) ? new Uri("http://127.0.0.1:" + b.Port) : new Uri(setting);
			b.Scheme = to.Scheme;
			b.Host = to.Host;
			b.Port = to.Port;
			return b.Uri;
		}

		public static WebJob Start(string url, byte[] body, string contentType, IDictionary<string, string> reqHeaders, int timeoutSeconds)
		{
			WebJob job = new WebJob();
			Func<Task> work = async () =>
			{
				try
				{
					if (url == null) throw new IOException("URL is null");
					bool isHttp = url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
					if (!isHttp)
					{
						string path = url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
						job.data = File.ReadAllBytes(path);
						job.code = 200;
						return;
					}
					using (HttpRequestMessage req = new HttpRequestMessage(body != null ? HttpMethod.Post : HttpMethod.Get, OnThisMachine(url)))
					using (CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60)))
					{
						if (body != null)
						{
							req.Content = new ByteArrayContent(body);
							req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
						}
						if (reqHeaders != null)
							foreach (var h in reqHeaders) if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
						using (HttpResponseMessage resp = await s_Client.SendAsync(req, cts.Token))
						{
							job.code = (long)resp.StatusCode;
							job.data = await resp.Content.ReadAsByteArrayAsync();
							foreach (var h in resp.Headers.Concat(resp.Content.Headers)) job.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
							if (job.code >= 400)
							{
								job.http = true;
								job.error = "HTTP/1.1 " + job.code + " " + resp.ReasonPhrase;
							}
						}
					}
				}
				catch (Exception ex)
				{
					job.network = true;
					job.error = ex is FileNotFoundException || ex is DirectoryNotFoundException ? "Cannot connect to destination host: " + ex.Message
						: ex is OperationCanceledException ? "Request timeout" : "Cannot connect to destination host: " + ex.Message;
				}
				finally
				{
					job.progress = 1f;
					job.done = true;
					job.finished?.Invoke();
				}
			};
			// A file is read at once, so a local bundle is there on the next frame; http goes on in the background.
			if (url != null && url.StartsWith("http", StringComparison.OrdinalIgnoreCase)) Task.Run(work);
			else work();
			return job;
		}
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		readonly List<Tuple<string, byte[], string, string>> m_Files = new List<Tuple<string, byte[], string, string>>();
		readonly string m_Boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { m_Files.Add(Tuple.Create(fieldName, contents ?? new byte[0], fileName ?? "file.dat", mimeType ?? "application/octet-stream")); }

		/// <summary>As in the engine, a fresh copy each time: writing into it changes nothing.</summary>
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", contentType } }; } }
		internal string contentType { get { return m_Files.Count > 0 ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded"; } }
		public byte[] data
		{
			get
			{
				if (m_Files.Count == 0)
					return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
				MemoryStream ms = new MemoryStream();
				void W(string s) { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
				foreach (var f in m_Fields)
					W("--" + m_Boundary + "\r\nContent-Type: text/plain; charset=\"utf-8\"\r\nContent-disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
				foreach (var f in m_Files)
				{
					W("--" + m_Boundary + "\r\nContent-Type: " + f.Item4 + "\r\nContent-disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\n\r\n");
					ms.Write(f.Item2, 0, f.Item2.Length);
					W("\r\n");
				}
				W("--" + m_Boundary + "--\r\n");
				return ms.ToArray();
			}
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly WebJob m_Job;
		public string url { get; private set; }
		public WWW(string url) { this.url = url; m_Job = WebJob.Start(url, null, null, null, 0); }
		public WWW(string url, WWWForm form) { this.url = url; m_Job = WebJob.Start(url, form.data, form.contentType, null, 0); }
		public override bool keepWaiting { get { return !m_Job.done; } }
		public bool isDone { get { return m_Job.done; } }
		public string error { get { return m_Job.done ? m_Job.error : null; } }
		public byte[] bytes { get { return m_Job.done && m_Job.data != null ? m_Job.data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public void Dispose() { }
	}

	/// <summary>Keeps the bundle's bytes; the engine's asset format is not read, so it lists no assets.</summary>
	public sealed class AssetBundle : Object
	{
		internal readonly byte[] m_Bytes;
		internal AssetBundle(byte[] bytes) { m_Bytes = bytes ?? new byte[0]; }
		public Object[] LoadAllAssets() { return new Object[0]; }
		/// <summary>
		/// The argument is ignored and only the destroyed flag is set, whereas in Unity passing
		/// true also destroys the assets already loaded from the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		internal UnityWebRequest m_Request;
		public byte[] data { get { return m_Request?.m_Job != null && m_Request.m_Job.done ? m_Request.m_Job.data : null; } }
		public void Dispose() { }
	}
	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		public AssetBundle assetBundle { get { byte[] d = data; return d != null && m_Request.error == null ? new AssetBundle(d) : null; } }
		public static AssetBundle GetContent(UnityWebRequest www) { return (www?.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle; }
	}

	public sealed class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
		/// <summary>
		/// This value stays 0 until the job ends and then jumps to 1, since the job sets it only
		/// when finishing, while Unity reports the download's progress in between.
		/// </summary>
		public override float progress { get { return webRequest.m_Job != null ? webRequest.m_Job.progress : 0f; } }
	}

	public sealed class UnityWebRequest : IDisposable
	{
		internal WebJob m_Job;
		byte[] m_Body;
		string m_ContentType;
		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		DownloadHandler m_Handler;

		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public string url { get; set; }
		public string method { get; set; }
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get { return m_Handler; } set { m_Handler = value; if (value != null) value.m_Request = this; } }
		public bool isDone { get { return m_Job != null && m_Job.done; } }
		public bool isNetworkError { get { return isDone && m_Job.network; } }
		public string error { get { return isDone ? m_Job.error : null; } }

		public static UnityWebRequest GetAssetBundle(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAssetBundle() }; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { webRequest = this };
			// Only "POST" sends a body, and every other method goes out as GET, whereas Unity
			// sends the method set. A timeout of 0 becomes 60 seconds in WebJob, where Unity
			// treats 0 as no timeout.
			m_Job = WebJob.Start(url, method == "POST" ? (m_Body ?? new byte[0]) : null, m_ContentType, m_Headers, timeout);
			m_Job.finished += () => op.m_Done = true;
			if (m_Job.done) op.m_Done = true;
			return op;
		}
		/// <summary>
		/// This Dispose is empty and does not abort a running job, while Unity's releases the
		/// request and aborts it if it is still running.
		/// </summary>
		public void Dispose() { }
	}
}
