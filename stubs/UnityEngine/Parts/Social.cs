// Stand-in for the engine's Social API (sign-in and achievements service; there is no server): the local user signs in when asked, reported progress is kept per achievement id.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}

	public interface IAchievementDescription
	{
		string id { get; }
		string title { get; }
		string achievedDescription { get; }
		Texture2D image { get; }
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser
	{
		public bool authenticated { get; private set; }
		public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		// Signs the user in or out (the game's sign-out goes through this).
		public void SetAuthenticated(bool value) { authenticated = value; }
	}

	// One reported achievement: answers both as an achievement and as its description.
	public class Achievement : IAchievement, IAchievementDescription
	{
		public Achievement(string id, double percent)
		{
			this.id = id;
			percentCompleted = percent;
			image = new Texture2D { name = id };
		}
		public string id { get; private set; }
		public double percentCompleted { get; private set; }
		public bool completed { get { return percentCompleted >= 100.0; } }
		public string title { get { return id; } }
		public string achievedDescription { get { return id; } }
		public Texture2D image { get; private set; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static List<string> ids = new List<string>();
		static Dictionary<string, double> progress = new Dictionary<string, double>();

		public static LocalUser localUser { get; } = new LocalUser();

		// Progress only rises (100 = completed); nothing is recorded for a user who is not signed in.
		public static void ReportProgress(string achievementID, double value, Action<bool> callback)
		{
			if (localUser.authenticated)
			{
				double old;
				if (!progress.TryGetValue(achievementID, out old)) ids.Add(achievementID);
				progress[achievementID] = Math.Max(old, value);
			}
			if (callback != null) callback(localUser.authenticated);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(Load()); }
		public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { callback(Load()); }

		static Achievement[] Load()
		{
			if (!localUser.authenticated) return new Achievement[0];
			return ids.ConvertAll(i => new Achievement(i, progress[i])).ToArray();
		}
	}
}
