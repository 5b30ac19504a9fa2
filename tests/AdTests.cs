using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AdTests : Scene
{
	static AdloadPlistData Loader()
	{
		GameObject prefab = Host.Prefab("AdController");
		prefab.tag = "UI";
		prefab.AddComponent<AdController>();
		prefab.AddComponent<AdManager>();
		AdloadPlistData loader = Make<AdloadPlistData>();
		loader.androidXmlDataFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AdSettings.xml")));
		return loader;
	}

	[Fact]
	public void BundledSettingsFillAdConstantsAndLoadTheNextLevel()
	{
		Loader().isLocalXML = true;
		Frames(0.1f);
		Assert.Equal(5, AdConstants.crossPromotionPreferenceItem);
		Assert.Equal(30, AdConstants.timeToDelayAds);
		Assert.Equal("ca-app-pub-0000000000000000/1000000002", AdConstants.interstitalUnitId);
		Assert.Equal("com.example.game", AdConstants.packageName);
		Assert.Equal("2", AdConstants.fOnGameoverInterstitalVideo);
		Assert.Equal("0", AdConstants.fOnPlayingBanner);
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		Assert.NotNull(ui.GetComponent<AdController>());
		Assert.NotNull(ui.GetComponent<AdManager>());
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("Ad loaded: ca-app-pub-0000000000000000/1000000001", Printed);
	}
}
