// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is shown; Show answers ShowResult.Skipped unless a test sets Advertisement.TestResult. Not the real ad service.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>
		/// Test hook: the result Show answers with.
		/// </summary>
		public static ShowResult TestResult = ShowResult.Skipped;

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId)
		{
			isInitialized = true;
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			if (null != showOptions && null != showOptions.resultCallback)
				showOptions.resultCallback(TestResult);
		}
	}
}
