// Stand-in for Google Play Games for Unity (GooglePlayGames, GooglePlayGames.BasicApi): signs the local player in (through Social.localUser), answering its device id and the sign-in's server code. Not the real plugin.
using System;
using UnityEngine;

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

		// The code of the local player's sign-in (Social.localUser.Authenticate); null while signed out.
		public string GetServerAuthCode()
		{
			return Social.authCode;
		}

		public void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback)
		{
			if (null != callback)
				callback(Social.authCode);
		}

		public string GetUserId()
		{
			return Social.localUser.authenticated ? SystemInfo.deviceUniqueIdentifier : null;
		}

		public void SignOut()
		{
			Social.authCode = null;
		}
	}
}
