// Stand-in for the Android Native plug-in (GooglePlayManager): Google Play Games achievements and boards; reports count only while GooglePlayConnection is connected; they are logged and kept here for tests to read.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public class GooglePlayManager : SA_Singleton<GooglePlayManager>
	{
		public static Action<string> ActionOAuthTokenLoaded = delegate { };
		public static Action<List<string>> ActionAvailableDeviceAccountsLoaded = delegate { };

		// What the signed-in player has reported: steps per incremental achievement, and unlocked ids in order.
		public readonly Dictionary<string, int> AchievementSteps = new Dictionary<string, int>();
		public readonly List<string> UnlockedAchievements = new List<string>();

		private static bool IsConnected()
		{
			return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
		}

		public void RetrieveDeviceGoogleAccounts()
		{
			// No Google account is registered on this machine.
			ActionAvailableDeviceAccountsLoaded(new List<string>());
		}

		public void LoadToken()
		{
			Debug.Log("GooglePlayManager: no OAuth token, there is no Google account on this machine");
		}

		public void ShowLeaderBoardsUI()
		{
			Debug.Log(IsConnected() ? "GooglePlayManager: leaderboards UI" : "GooglePlayManager: leaderboards UI needs sign-in");
		}

		public void LoadLeaderBoards()
		{
			if (!IsConnected())
			{
				Debug.Log("GooglePlayManager: leaderboards not loaded, not signed in");
				return;
			}
			dispatch("leaderboards_loaded", null);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log(IsConnected() ? "GooglePlayManager: achievements UI, unlocked " + UnlockedAchievements.Count : "GooglePlayManager: achievements UI needs sign-in");
		}

		public void UnlockAchievementById(string achievementId)
		{
			if (!IsConnected())
			{
				Debug.Log("GooglePlayManager: unlock " + achievementId + " not sent, not signed in");
				return;
			}
			if (!UnlockedAchievements.Contains(achievementId))
			{
				UnlockedAchievements.Add(achievementId);
			}
			Debug.Log("GooglePlayManager: unlock " + achievementId);
			dispatch("achievement_updated", achievementId);
		}

		public void IncrementAchievementById(string achievementId, int numSteps)
		{
			if (!IsConnected())
			{
				Debug.Log("GooglePlayManager: increment " + achievementId + " not sent, not signed in");
				return;
			}
			int steps;
			AchievementSteps.TryGetValue(achievementId, out steps);
			AchievementSteps[achievementId] = steps + numSteps;
			Debug.Log("GooglePlayManager: increment " + achievementId + " by " + numSteps + ", " + (steps + numSteps) + " steps");
			dispatch("achievement_updated", achievementId);
		}

		public void ResetAllAchievements()
		{
			if (!IsConnected())
			{
				return;
			}
			AchievementSteps.Clear();
			UnlockedAchievements.Clear();
		}
	}
}
