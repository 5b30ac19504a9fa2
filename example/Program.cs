// The start: plays Unity's part for the game's first scene and no more. The scene holds an object
// with AdloadPlistData reading the bundled ad settings; "AdController" is a prefab asset.
using System;
using System.IO;
using UnityEngine;

GameObject prefab = Host.Prefab("AdController");
prefab.tag = "UI";
prefab.AddComponent<AdController>();
prefab.AddComponent<AdManager>();

AdloadPlistData loader = new GameObject("AdloadPlistData").AddComponent<AdloadPlistData>();
loader.isLocalXML = true;
loader.androidXmlDataFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AdSettings.xml")));

// Frames until the next level has loaded, then one more, in which the ad controller starts.
while (Application.loadedLevel == 0)
	Host.Frame();
Host.Frame();
Console.WriteLine("Settings: more games " + AdConstants.moreGamesPreferenceItem + ", cross-promotion " + AdConstants.crossPromotionPreferenceItem + ", ads every " + AdConstants.timeToDelayAds + " s, developer " + AdConstants.developerAccountLink);
