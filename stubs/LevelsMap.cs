// Stand-in for the Smart Levels Map plugin: a level is locked until it is reached. The level
// reached is kept in PlayerPrefs under "LevelsMapReached", level 1 to start with.
using UnityEngine;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
	public static class LevelsMap
	{
		public static bool IsLevelLocked(int number) => number > PlayerPrefs.GetInt("LevelsMapReached", 1);
	}
}
