/*
 * Tests the logo and download scenes against a web side on this machine. Web binds a free loopback
 * port, points GAME_WEB_HOST at it, answers each request on a background task through Answer, and
 * records every path and body in Asked. The tests load a scene through GameTest, run frames with
 * Until while the http answers arrive on other threads, and then check the regions, the message
 * box, PlayerPrefs, the files written and the active scene. Each Web is disposed at the end of its
 * test, which restores GAME_WEB_HOST.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LogoTests : GameTest
{
	/// <summary>
	/// Two regions in the version check's answer; Europe is the region the first test saves, so the
	/// logo can start with it.
	/// </summary>
	const string c_Regions = "{\"result\":1,\"region_info\":[{\"region_name\":\"Asia\",\"server_ip\":\"10.0.0.1\",\"server_port\":9000},"
		+ "{\"region_name\":\"Europe\",\"server_ip\":\"10.0.0.2\",\"server_port\":9001}]}";

	/// <summary>The web side on this machine: GAME_WEB_HOST points at a free loopback port, served by Answer (path to bytes, null for 404) unless null.</summary>
	sealed class Web : IDisposable
	{
		/// <summary>
		/// Read when the Web is made, so Dispose can put back whatever GAME_WEB_HOST was before.
		/// </summary>
		readonly string m_Before = Environment.GetEnvironmentVariable("GAME_WEB_HOST");
		readonly HttpListener m_Listener;
		/// <summary>
		/// One (path, request body) pair per request, in the order they arrive; it is a concurrent
		/// queue because Serve fills it on a pool thread while the test reads it.
		/// </summary>
		public readonly ConcurrentQueue<Tuple<string, string>> Asked = new ConcurrentQueue<Tuple<string, string>>();
		/// <summary>
		/// Read again for each request, so a test can swap it partway through, as the
		/// outdated-version test does before its second check.
		/// </summary>
		public Func<string, byte[]> Answer;

		public Web(Func<string, byte[]> InAnswer)
		{
			// Binding port 0 lets the OS choose a free port, which is released again so that
			// HttpListener can take it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Environment.SetEnvironmentVariable("GAME_WEB_HOST", "http://127.0.0.1:" + port);
			// With no answer, nothing listens on the port, so the game's requests fail to connect;
			// the unreachable tests rely on this.
			if (null == InAnswer) return;
			Answer = InAnswer;
			m_Listener = new HttpListener();
			m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			m_Listener.Start();
			Task.Run(Serve);
		}

		async Task Serve()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext c;
				// GetContextAsync throws once Dispose closes the listener, and that ends the loop.
				try { c = await m_Listener.GetContextAsync(); } catch (Exception) { return; }
				string path = c.Request.Url.AbsolutePath;
				// The body is read before answering so a test can parse the posted form
				// afterwards.
				Asked.Enqueue(Tuple.Create(path, new StreamReader(c.Request.InputStream).ReadToEnd()));
				byte[] data = Answer(path);
				c.Response.StatusCode = null != data ? 200 : 404;
				if (null != data) c.Response.OutputStream.Write(data, 0, data.Length);
				c.Response.Close();
			}
		}

		public void Dispose()
		{
			if (null != m_Listener) m_Listener.Close();
			Environment.SetEnvironmentVariable("GAME_WEB_HOST", m_Before);
		}
	}

	[Fact]
	public void VersionCheckPostsTheVersionFillsTheRegionsAndStartsWithTheSavedOne()
	{
		using Web web = new Web(path => Encoding.UTF8.GetBytes(c_Regions));
		// Marks the terms as already agreed, so the version check runs at once; without it the
		// terms popup comes first, as NewbieAgrees shows.
		PlayerPrefs.SetInt(PlayerPrefsProp.AccessTerms, 1);
		PlayerPrefs.SetString(PlayerPrefsProp.Region, "Europe");
		LoadScene<SceneLogo>();

		Until(() => 2 == RegionManager.Instance.GetCount());
		Assert.Equal(9000, RegionManager.Instance.GetData("Asia").m_Port);
		Assert.Equal("10.0.0.2", RegionManager.Instance.GetData("Europe").m_IP);
		// Single also checks that exactly one request was made.
		Tuple<string, string> asked = web.Asked.Single();
		NameValueCollection form = HttpUtility.ParseQueryString(asked.Item2);
		Assert.Equal("/device/version_check", asked.Item1);
		Assert.Equal(((int)ShareType.E_MARKET_TYPE.E_GOOGLE_PLAY).ToString(), form["marketType"]);
		Assert.Equal(Application.version + ".1", form["currentVersion"]);

		// The saved region is in the list, so the logo moves on by itself after its countdown.
		PlayerLoop.RunUntil(() => "SceneDownload" == SceneManager.GetActiveScene().name, 600);
		// RunUntil's result is ignored, so this line is the real check that the scene changed.
		Assert.Equal("SceneDownload", SceneManager.GetActiveScene().name);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void UnreachableVersionAddressShowsItsFailure()
	{
		using Web web = new Web(null);
		PlayerPrefs.SetInt(PlayerPrefsProp.AccessTerms, 1);
		LoadScene<SceneLogo>();

		Until(() => "" != Shown());
		string format = Text(ETextCode.CF1_UDW_FAILED_WWW);
		// The format without its "{0}" must be a prefix, and the extra length shows that something
		// was put in for "{0}".
		Assert.StartsWith(format.Replace("{0}", ""), Shown());
		Assert.True(Shown().Length > format.Length);
		Assert.Equal(0, RegionManager.Instance.GetCount());
	}

	[Fact]
	public void OutdatedVersionOpensTheStoreAndMaintenanceShowsItsNotice()
	{
		using Web web = new Web(path => Encoding.UTF8.GetBytes("{\"result\":1000,\"market_url\":\"market://details?id=game\"}"));
		PlayerPrefs.SetInt(PlayerPrefsProp.AccessTerms, 1);
		LoadScene<SceneLogo>();

		Until(() => "" != Shown());
		Assert.Equal(Text(ETextCode.CN_LOGIN_INVALID_SERVER_VERSION), Shown());
		Click(Messagebox.Instance, "m_OKBtn");
		// OK on the outdated-version box opens the market_url from the answer.
		Assert.Equal("market://details?id=game", Application.openedURLs.Single());

		// 1001 is the maintenance answer; the C# literal gives the JSON a backslash-backslash-n,
		// which decodes to the two characters backslash and n, and the game shows these as a line
		// break.
		web.Answer = path => Encoding.UTF8.GetBytes("{\"result\":1001,\"maintenance_notice\":\"Closed\\\\nuntil 10:00\"}");
		// Runs the version check again without reloading the scene.
		UIManager.Instance.GetMenuLogoCenter().DoLogo();
		Until(() => "" != Shown());
		Assert.Equal("Closed\nuntil 10:00", Shown());
		Assert.Equal(0, RegionManager.Instance.GetCount());
		Assert.Equal("SceneLogo", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void NewbieAgreesToTheTermsBeforeTheVersionCheck()
	{
		using Web web = new Web(path => Encoding.UTF8.GetBytes(c_Regions));
		LoadScene<SceneLogo>();
		PopupAccessTerms terms = UIManager.Instance.GetPopupAccessTerms();
		// Frames plus a sleep give any request time to arrive, so an empty Asked shows nothing was
		// sent before the terms were agreed.
		Frames(10);
		Thread.Sleep(100);
		Frames();
		Assert.True(terms.IsVisible());
		Assert.Empty(web.Asked);

		Click(terms, "OkayBtn");
		Assert.False(terms.IsVisible());
		Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsProp.AccessTerms));
		Until(() => 2 == RegionManager.Instance.GetCount());

		// A region row chosen starts at once with that region.
		Click(UIManager.Instance.GetRegionListPanel(), "ListItem_Region(Clone)_1");
		Frames();
		// Row "_1" is the second in c_Regions order, Europe.
		Assert.Equal("Europe", PlayerPrefs.GetString(PlayerPrefsProp.Region));
		Assert.Equal("SceneDownload", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void RefusingTheTermsQuits()
	{
		LoadScene<SceneLogo>();
		Frames();
		Click(UIManager.Instance.GetPopupAccessTerms(), "CancelBtn");
		Assert.True(Application.quitRequested);
		// Refusing records no agreement, so the player still counts as new.
		Assert.True(ClassSingleton<AccessTermsManager>.Instance.IsNewbie());
	}

	[Fact]
	public void PatchDownloadStoresChangedBundlesAndGoesOnToLogin()
	{
		// A unique temp folder stands in for persistentDataPath; the finally block puts the old
		// path back and deletes the folder.
		string dir = Path.Combine(Path.GetTempPath(), "logo_tests_" + Guid.NewGuid().ToString("N"));
		string before = Application.persistentDataPath;
		Application.persistentDataPath = dir;
		try
		{
			byte[] changed = Encoding.UTF8.GetBytes("new bundle"), kept = Encoding.UTF8.GetBytes("kept bundle");
			string local = AssetBundleManager.GetLocalDir(string.Empty);
			Directory.CreateDirectory(local + "UI");
			File.WriteAllBytes(local + "UI/Kept.sol", kept);
			File.WriteAllBytes(local + "UI/Changed.sol", Encoding.UTF8.GetBytes("old bundle"));
			// Lines alternate between a path and its CRC; Kept's CRC matches its local copy so it
			// is not fetched, and "../Outside.sol" would land outside the local folder.
			string list = "UI/Changed.sol\n" + Crc(changed) + "\nUI/Kept.sol\n" + Crc(kept) + "\n../Outside.sol\n00000000\n";
			using Web web = new Web(path => path.EndsWith("PatchList.txt") ? Encoding.UTF8.GetBytes(list) : changed);

			LoadScene<SceneDownload>();
			Until(() => Text(ETextCode.CN_DOWNLOAD_COMPLETED) == Label(UIManager.Instance.GetMenuDownloadCenter(), "m_LabelPercent"));
			Until(() => "SceneLogin2" == SceneManager.GetActiveScene().name);

			// Only the list and the changed bundle are requested, both under "/android/".
			Assert.Equal(new[] { "/android/PatchList.txt", "/android/UI/Changed.sol" }, web.Asked.Select(a => a.Item1));
			Assert.Equal(changed, File.ReadAllBytes(local + "UI/Changed.sol"));
			Assert.Equal(kept, File.ReadAllBytes(local + "UI/Kept.sol"));
			Assert.False(File.Exists(Path.Combine(dir, "Outside.sol")));
			Assert.Empty(Exceptions);
		}
		finally
		{
			Application.persistentDataPath = before;
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void UnreachablePatchListOrBundleSendsBackToTheLogo()
	{
		// Two failures: no server at all, and a list naming a bundle that answers 404.
		foreach (Func<string, byte[]> answer in new Func<string, byte[]>[] { null, path => path.EndsWith("PatchList.txt") ? Encoding.UTF8.GetBytes("UI/Missing.sol\n00000000\n") : null })
		{
			using Web web = new Web(answer);
			LoadScene<SceneDownload>();

			Until(() => "" != Shown());
			Assert.Equal(Text(ETextCode.CM_DISABLE_DOWNLOAD_PATCHLIST), Shown());
			Click(Messagebox.Instance, "m_OKBtn");
			Frames();
			Assert.Equal("SceneLogo", SceneManager.GetActiveScene().name);
		}
	}

	static string Crc(byte[] InData)
	{
		// CRC-32 as eight lowercase hex digits, the form the patch list uses.
		return System.IO.Hashing.Crc32.HashToUInt32(InData).ToString("x8");
	}
}
