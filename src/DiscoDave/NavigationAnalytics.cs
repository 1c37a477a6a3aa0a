/*
 * Counts how often selected screens are pushed onto the screen stack. It logs one analytics event
 * per tracked push, and LogSession sends all the counts together. Screens not listed are ignored.
 */
using System.Collections.Generic;
using FENBENOR;
using UnityEngine;

namespace DiscoDave
{
	public class NavigationAnalytics
	{
		private IAnalytics _analytics;
		private ScreenStack _screenStack;

		private Dictionary<ScreenId, int> _trackedScreens;

		public NavigationAnalytics (ScreenStack screenStack, IAnalytics analytics)
		{
			_screenStack = screenStack;
			_analytics = analytics;

			_trackedScreens = new Dictionary<ScreenId, int>{
				{Screens.MainMenu, 0},
				{Screens.Gameplay, 0},
				{Screens.Pause, 0},
				{Screens.GameOver, 0},
				{Screens.CharacterIAP, 0},
				{Screens.CharacterUnlock, 0},
				{Screens.Shop, 0},
				{Screens.Gift, 0},
				{Screens.RewardedVideo, 0}
			};

			// Plain assignment replaces any handler already held by OnPush.
			_screenStack.OnPush = OnScreenStackPush;
		}

		private void OnScreenStackPush(ScreenStack stack)
		{
			var top = stack.Top();
			if(_trackedScreens.ContainsKey(top.Id)){
				_trackedScreens[top.Id]++;
				LogScreenPush(top.Id);
			}
		}

		private void LogScreenPush(ScreenId id){
			var evnt = new AnalyticsEvent("ScreenNavigation");
			evnt.Add("screen", id.ToString());

			_analytics.Log(evnt);
		}
		
		public void LogSession()
		{
			var evnt = new AnalyticsEvent("ScreenNavigationStats");

			foreach(var entry in _trackedScreens){
				// Counts add up from construction and are never reset, so each LogSession reports
				// totals so far.
				evnt.Add(entry.Key.ToString(), entry.Value);
			}

			_analytics.Log(evnt);
		}
	}
}
