/*
 * The library services the game rests on, as Main joins them: ad mediation, the main-thread
 * dispatcher that ad callbacks from other threads go through, and achievements reported through
 * the sign-in.
 */
using System.Linq;
using System.Threading;
using Atlas;
using FENBENOR;
using UnityEngine;
using Xunit;

namespace DiscoDave.Tests
{
	public class LibraryTests : HostTest
	{
		[Fact]
		public void MediationPicksOnlyANetworkWithAnAdReady()
		{
			Start();
			var ads = AtlasExtensions.Resolve<IAds>();
			for (var frame = 0; frame < 3; frame++)
			{
				// Main's three interstitial networks each serve one ad a frame.
				for (var shown = 0; shown < 3; shown++)
				{
					Assert.True(ads.HasInterstitial());
					ads.ShowInterstitial();
				}
				Assert.False(ads.HasInterstitial());
				Run("frames 1");
			}
		}

		[Fact]
		public void ActionsDispatchedFromOtherThreadsAllRunOnTheMainThread()
		{
			Start();
			var dispatcher = Object.FindObjectOfType<MainThreadDispatcher>();
			int ran = 0;
			var together = new Barrier(4);
			var threads = Enumerable.Range(0, 4).Select(_ => new Thread(() =>
			{
				together.SignalAndWait();
				for (var i = 0; i < 5000; i++)
				{
					dispatcher.Dispatch(() => ran++);
					Thread.SpinWait(100);
				}
			})).ToList();
			threads.ForEach(thread => thread.Start());
			for (var frame = 0; frame < 20100 && ran < 20000; frame++)
			{
				Run("frames 1");
			}
			Assert.Equal(20000, ran);
		}

		[Fact]
		public void AGameOverReportsAComboAchievementOnce()
		{
			Start();
			int Reports() => Social.Achievements.Count(id => id == Achievements.ComboX5.AndroidId);
			int before = Reports();
			Run("tap Canvas/MainMenu/Play");
			for (var round = 0; round < 2; round++)
			{
				PlayUntil(() => Game.Status.Combo >= 5);
				Assert.Equal(before + 1, Reports());
				Run("tap Canvas/GameOver/Replay");
			}
		}
	}
}
