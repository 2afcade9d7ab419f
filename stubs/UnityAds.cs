// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service, which is not rebuilt: no
// video ad is ever ready. Only a test's own call makes one ready (testready) and chooses how it
// ends (testresult).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool testready;
		public static ShowResult testresult;

		public static bool isSupported { get { return true; } }
		public static bool isShowing { get { return false; } }

		public static void Initialize(string appId, bool testMode) { }

		public static bool IsReady(string zoneId)
		{
			if (!testready) Debug.Log("unity ads: no video ready");
			return testready;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("unity ads: video " + testresult);
			options.resultCallback(testresult);
		}
	}
}
