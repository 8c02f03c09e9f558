/*
 * Runs analytics calls with the host's output sent to a string writer and a new temporary folder
 * as Host.SaveDir, then checks the lines they printed.
 */
using System;
using System.IO;
using System.Threading;
using analytics;
using kairo.unity;
using kairo.unity.io;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public class AnalyticsTests
	{
		private static string Capture(Action action)
		{
			StringWriter output = new StringWriter();
			Host.Out = output;
			Host.SaveDir = Directory.CreateTempSubdirectory().FullName;
			try
			{
				action();
			}
			finally
			{
				// Restored even when the action throws, so later tests do not write into this
				// writer.
				Host.Out = Console.Out;
			}
			return output.ToString();
		}

		[Fact]
		public void TrackPageViewJoinsItsPartsIntoOnePath()
		{
			string output = Capture(() => AnalyticsTracker.TrackPageView(false, "shop", "open"));
			Assert.Contains("analytics: shop/open", output);
		}

		[Fact]
		public void AReferrerThatFailedToSendIsKeptAndSentLater()
		{
			string output = Capture(() =>
			{
				Http.Offline = true;
				AnalyticsSender.OnReceiveReferrer("campaign");
				// Polls up to 500 times, 10 ms apart (about five seconds), until the failed
				// referrer appears in PlayerPrefs.
				for (int i = 0; i < 500 && UnityEngine.PlayerPrefs.GetString("_InstallReferrer") == ""; i++)
					Thread.Sleep(10);
				Assert.Equal("campaign", UnityEngine.PlayerPrefs.GetString("_InstallReferrer"));
				Http.Offline = false;
				// Back online, the retry sends the kept referrer and empties the stored key.
				Assert.True(AnalyticsSender.RetrySendInstallReferrer());
				Assert.Equal("", UnityEngine.PlayerPrefs.GetString("_InstallReferrer"));
			});
			Assert.Contains("http: https://ssl.google-analytics.com/collect?&v=1&tid=UA-00000000-1", output);
			Assert.Contains("referrer%2Fcampaign", output);
		}
	}
}
