/*
 * Tests the more-apps menu and the Game Center script against the test host. The first test builds
 * the item and menu prefabs by hand and instantiates the menu. It then runs a frame and checks the
 * listed items, an item's button, clearing the list, the confirm buttons and destroying the menu.
 * The second test reads the native state string before sign-in and after score and achievement
 * calls.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.MoreAppsPage;
using Xunit;

public class OtherTests : Scene
{
	[Fact]
	public void MoreAppsPageListsTheAppsAndItsButtonsWork()
	{
		GameObject item = Host.Prefab("Item");
		ItemView view = item.AddComponent<ItemView>();
		view.icon = item.AddComponent<Image>();
		view.appName = item.AddComponent<Text>();
		view.btn = item.AddComponent<Button>();
		GameObject menu = Host.Prefab("Menus/MoreGamesMenu");
		// Content is the menu's first child, so the clone's list is read as GetChild(0); after a
		// frame the extra "Old item" child is gone and only the two app items remain.
		ContentSizeFitter content = new GameObject("Content") { transform = { parent = menu.transform } }.AddComponent<ContentSizeFitter>();
		new GameObject("Old item").transform.parent = content.transform;
		MoreAppsScrollController scroll = menu.AddComponent<MoreAppsScrollController>();
		Set(scroll, "_itemPrefab", view.icon);
		Set(scroll, "_fitter", content);
		ItemLoader loader = menu.AddComponent<ItemLoader>();
		loader.AndroidApps = new[] { new ItemLoader.ItemElement { AppName = "App A", AppId = "com.a", AppIcon = new Sprite { name = "a" } },
			new ItemLoader.ItemElement { AppName = "App B", AppId = "com.b", AppIcon = new Sprite { name = "b" } } };
		loader.IosApps = new ItemLoader.ItemElement[0];
		MoreAppsHandler handler = menu.AddComponent<MoreAppsHandler>();
		Set(handler, "_itemLoader", loader);
		Set(handler, "_scrollController", scroll);

		// The checks run on the clone, so the scroll controller is fetched again from it.
		menu = UnityEngine.Object.Instantiate(menu);
		scroll = menu.GetComponent<MoreAppsScrollController>();
		Transform list = menu.transform.GetChild(0);
		// One frame lets the clone's components start and fill the list.
		Host.Frame();
		Assert.Equal(2, list.childCount);
		Assert.Equal(2, scroll.ItemCount);
		ItemView second = list.GetChild(1).GetComponent<ItemView>();
		Assert.Equal("App B", second.appName.text);
		Assert.Equal("b", second.icon.sprite.name);
		second.btn.onClick.Invoke();
		Assert.Contains("OpenURL: market://details?id=com.b", Printed);
		// Only the clicked item's link is opened.
		Assert.DoesNotContain("com.a", Printed);

		// ItemCount drops at once, but childCount is checked only after a frame runs.
		scroll.ClearList();
		Assert.Equal(0, scroll.ItemCount);
		Host.Frame();
		Assert.Equal(0, list.childCount);
		AdConstants.developerAccountLink = "market://dev";
		scroll.MoreButton();
		scroll.YesButton();
		// YesButton opens the developer link and then quits, printed as two consecutive lines.
		Assert.Contains("OpenURL: market://dev" + Environment.NewLine + "Application.Quit", Printed);
		scroll.NoButton();
		Host.Frame();
		// A destroyed UnityEngine.Object compares false, so this checks that NoButton removed the
		// menu once a frame ran.
		Assert.False(menu);
		menu = UnityEngine.Object.Instantiate(Resources.Load("Menus/MoreGamesMenu")) as GameObject;
		menu.GetComponent<MoreAppsScrollController>().MoreMenuDestroy();
		Host.Frame();
		Assert.False(menu);
	}

	[DllImport("__Internal")]
	static extern IntPtr _gameCenterState();

	[Fact]
	public void GameCenterSignsInKeepsTheBestScoreAndAchievements()
	{
		Make<GameCenterManagerScript>();
		// The state stays empty until a frame runs sign-in.
		Assert.Equal("", Marshal.PtrToStringUTF8(_gameCenterState()));
		Host.Frame();
		GameCenterManagerScript.SubmitScoreToLeaderBoard("leaderboard_levels", 120);
		GameCenterManagerScript.SubmitScoreToLeaderBoard("leaderboard_levels", 80);
		GameCenterManagerScript.UnlockAchievement("first_goal");
		GameCenterManagerScript.DisplayAchievements();
		GameCenterManagerScript.DisplayLeaderBoard("leaderboard_levels");
		// Of the two scores only the higher, 120, is kept, and the display calls add nothing to
		// the state.
		Assert.Equal("signed-in;leaderboard_levels=120;achievement:first_goal;", Marshal.PtrToStringUTF8(_gameCenterState()));
	}
}
