// Stand-in for a running Steam client and its API: the user is the OS user, and achievements are
// kept in memory, each printed the first time it is stored.
using System;
using System.Collections.Generic;

public static class SteamManager {
	public static bool Initialized { get { return true; } }
}

namespace Steamworks {
	public static class SteamFriends {
		public static string GetPersonaName () {
			return Environment.UserName;
		}
	}

	public static class SteamUserStats {
		static HashSet<string> set = new HashSet<string> ();
		static HashSet<string> stored = new HashSet<string> ();
		public static bool SetAchievement (string name) {
			set.Add (name);
			return true;
		}
		public static bool StoreStats () {
			foreach (string name in set) {
				if (stored.Add (name)) {
					Console.WriteLine ("Achievement unlocked: " + name);
				}
			}
			return true;
		}
	}
}
