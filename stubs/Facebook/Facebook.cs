// Stand-in for the Facebook SDK for Unity (Facebook.Unity, Facebook.MiniJSON): signs the local player in (its device id, with a token of its own) and answers that it has no friends; Json.Deserialize parses for real through System.Text.Json. Not the real SDK.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
	}

	public class AccessToken
	{
		public string TokenString { get; set; }
		public string UserId { get; set; }
	}

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IAccessTokenRefreshResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	public interface IAppRequestResult : IResult
	{
	}

	// Every answer of the stand-in: no error, the local player's token, and for a friends list an empty one.
	class Result : ILoginResult, IAccessTokenRefreshResult, IGraphResult, IAppRequestResult
	{
		public string Error { get { return null; } }
		public string RawResult { get; set; }
		public AccessToken AccessToken { get; set; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		// The local player's token from LogInWithReadPermissions until LogOut.
		static AccessToken s_Token;

		public static bool IsLoggedIn { get { return null != s_Token; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			if (null != onInitComplete)
				onInitComplete();
		}

		public static void ActivateApp()
		{
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			s_Token = new AccessToken { UserId = UnityEngine.SystemInfo.deviceUniqueIdentifier, TokenString = Guid.NewGuid().ToString("N") };
			if (null != callback)
				callback(new Result { AccessToken = s_Token });
		}

		public static void LogOut()
		{
			s_Token = null;
		}

		// The player has no friends: a list is empty.
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			if (null != callback)
				callback(new Result { RawResult = "{\"data\":[]}" });
		}

		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
			int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			// With no friends the request goes to no one: an empty answer, as a closed dialog gives.
			if (null != callback)
				callback(new Result());
		}

		public static class Mobile
		{
			public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
			{
				if (null != callback)
					callback(new Result { AccessToken = s_Token });
			}
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, integers long, other numbers double;
		/// invalid JSON gives null.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (null == json)
				return null;

			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return ToObject(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dic = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						dic[p.Name] = ToObject(p.Value);
					return dic;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(ToObject(item));
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l))
						return l;
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
