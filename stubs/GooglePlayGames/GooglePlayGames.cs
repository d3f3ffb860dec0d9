// Stand-in for Google Play Games for Unity (GooglePlayGames, GooglePlayGames.BasicApi): no one is signed in, so no auth code or user id is ever answered. Not the real plugin.
using System;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder RequestServerAuthCode(bool forceRefresh)
			{
				return this;
			}

			public Builder RequestIdToken()
			{
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform
	{
		static PlayGamesPlatform s_Instance;

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (null == s_Instance)
					s_Instance = new PlayGamesPlatform();
				return s_Instance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
		}

		public static PlayGamesPlatform Activate()
		{
			return Instance;
		}

		// Not signed in: no code.
		public string GetServerAuthCode()
		{
			return null;
		}

		public void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback)
		{
			if (null != callback)
				callback(null);
		}

		public string GetUserId()
		{
			return null;
		}

		public void SignOut()
		{
		}
	}
}
