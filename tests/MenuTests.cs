/*
 * Tests the menu listeners. The constructor registers both purchase dialogs, each with its
 * listener and a UILabel as coinsLabel, and nine Car-tagged car prefabs. Each test opens a menu
 * with Menu, presses buttons by calling their handlers, and checks balances and unlocks through
 * ControllerScript and clones found by name. A purchase opens ConfirmPurchaseDialogue when the
 * coins cover it and GetCoinsDialogue when they fall short. updateCoins sets the balance: 7000
 * less a 6000 purchase leaves 1000.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with these prefabs
	/// registered; the episode test registers them again after Host.Reset.
	/// </summary>
	public MenuTests() => Prefabs();

	static void Prefabs()
	{
		// The dialog's own UILabel is the one Dialog later reads.
		GameObject confirm = Host.Prefab("Dialogues/ConfirmPurchaseDialogue");
		confirm.AddComponent<ConfirmPurchaseDialogueListener>().coinsLabel = confirm.AddComponent<UILabel>();
		GameObject getCoins = Host.Prefab("Dialogues/GetCoinsDialogue");
		getCoins.AddComponent<GetCoinsDIalogScript>().coinsLabel = getCoins.AddComponent<UILabel>();
		// Car1 to Car9 are tagged Car so a test can count how many cars are in the scene.
		for (int i = 1; i <= 9; i++)
			Host.Prefab("Cars/Car" + i).tag = "Car";
	}

	/// <summary>The open dialog's label after its first frame, or null with none open.</summary>
	static string Dialog(string name)
	{
		Host.Frame();
		// Found gives null when no clone is open, and ?. turns that into a null result rather than
		// an exception.
		return Found(name + "(Clone)")?.GetComponent<UILabel>().text;
	}

	static void Confirm()
	{
		// Throws if no purchase dialog is open, and requires the dialog to be gone one frame after
		// confirming.
		Found("ConfirmPurchaseDialogue(Clone)").GetComponent<ConfirmPurchaseDialogueListener>().ConfirmButtonClicked();
		Host.Frame();
		Assert.Null(Found("ConfirmPurchaseDialogue(Clone)"));
	}

	[Fact]
	public void CarPickerLocksSelectsAndBuys()
	{
		ControllerScript.updateCoins(1000);
		CarSelectionListner cars = Menu<CarSelectionListner>();
		Host.Frame();
		Assert.Equal("1000", cars.TotalCoinsLable.text);
		Assert.Equal("Car1(Clone)", cars.CarName.name);
		cars.fwdBtnClick();
		Assert.True(cars.Lock.activeSelf);
		// With 1000 coins car 1 shows first; the next car is locked for 5 levels or 300 coins.
		Assert.Equal("It will be unlock in 5 Levels", cars.LockLable.text);
		Assert.Equal("Or Required 300 Coins", cars.CoinsLable.text);
		// Selecting the locked car opens the confirm dialog at 300; confirming leaves 1000 − 300 =
		// 700 coins and makes car 2 the chosen one.
		cars.SelectCar();
		Assert.Equal("300", Dialog("ConfirmPurchaseDialogue"));
		Confirm();
		Assert.Equal(700, ControllerScript.getCoins());
		Assert.Equal(2, ControllerScript.GetCarNumber());
		// Going back and forward again shows car 2 unlocked, and a frame later a single Car-tagged
		// object remains, so switching replaces the shown car.
		cars.backBtnClick();
		Host.Frame();
		cars.fwdBtnClick();
		Assert.False(cars.Lock.activeSelf);
		Host.Frame();
		Assert.Single(Host.Scene, g => g.tag == "Car");

		cars.backBtnClick();
		// The owned car 1 is selected at once, with the SelectedMsg clone and no dialog.
		cars.SelectCar();
		Assert.Equal(1, ControllerScript.GetCarNumber());
		Assert.NotNull(Found("SelectedMsg(Clone)"));

		// With 100 coins, car 3 opens the get-coins dialog and no confirm dialog.
		ControllerScript.updateCoins(100);
		cars.fwdBtnClick();
		cars.fwdBtnClick();
		cars.SelectCar();
		Assert.Equal("300", Dialog("GetCoinsDialogue"));
		Assert.Null(Found("ConfirmPurchaseDialogue(Clone)"));
		// Nine presses each way stop at x 9 and x 1, so the picker halts at its ends.
		for (int i = 0; i < 9; i++)
			cars.fwdBtnClick();
		Assert.Equal(9, cars.x);
		for (int i = 0; i < 9; i++)
			cars.backBtnClick();
		Assert.Equal(1, cars.x);
	}

	[Fact]
	public void TeamPickerWrapsAndBuys()
	{
		ControllerScript.updateCoins(400);
		ChangePlayerMenuListener teams = Menu<ChangePlayerMenuListener>();
		Host.Frame();
		Assert.Equal("UNLOCKED", teams.requiredCoinsLabel.text);
		// Down shows ESP at 500 coins and Up returns to BRA, the unlocked team shown first.
		teams.DownButtonClicked();
		Assert.Equal("ESP", teams.teamLogoSprite.spriteName);
		Assert.Equal("500 Coins", teams.requiredCoinsLabel.text);
		teams.UpButtonClicked();
		Assert.Equal("BRA", teams.teamLogoSprite.spriteName);
		// One step up from BRA reaches COL at 350: confirming leaves 400 − 350 = 50, unlocks and
		// selects COL, opens the main menu and removes the team menu.
		teams.UpButtonClicked();
		teams.ConfirmButtonClicked();
		Assert.Equal("350", Dialog("ConfirmPurchaseDialogue"));
		Confirm();
		Assert.Equal(50, ControllerScript.getCoins());
		Assert.True(ControllerScript.isItemUnlocked("COL"));
		Assert.Equal("COL", ControllerScript.getSelectedTeam());
		Assert.NotNull(Found("MainMenu(Clone)"));
		Assert.Null(Found("ChangePlayerMenuListener"));

		teams = Menu<ChangePlayerMenuListener>();
		Host.Frame();
		// After one unlocked team, two more steps up reach a team the remaining 50 coins cannot
		// buy, so the get-coins dialog opens and COL stays selected.
		teams.UpButtonClicked();
		Assert.Equal("UNLOCKED", teams.requiredCoinsLabel.text);
		teams.UpButtonClicked();
		teams.UpButtonClicked();
		teams.ConfirmButtonClicked();
		Assert.Equal("400", Dialog("GetCoinsDialogue"));
		Assert.Equal("COL", ControllerScript.getSelectedTeam());
	}

	[Fact]
	public void CoinShopCreditsOnlyOnTheStoresSuccess()
	{
		ControllerScript.updateCoins(20);
		CoinsShopMenuListener shop = Menu<CoinsShopMenuListener>();
		Host.Frame();
		// The button alone changes nothing; only the store's success callback for the 500-coin
		// product adds 500, giving 20 + 500 = 520, and it also updates the counter label.
		shop.Coins500ButtonClicked();
		Assert.Equal(20, ControllerScript.getCoins());
		shop.insappPurcahseSuccessfull("com.realfootball.coins500");
		Assert.Equal(520, ControllerScript.getCoins());
		Assert.Equal("520", shop.coinsCounter.text);
	}

	[Fact]
	public void EpisodeMenuOpensUnlockedAndSellsLockedEpisodes()
	{
		// With episode 2 the highest unlocked and 200 coins, two frames pass before the lock flags
		// are read: episode 2 is open and episode 3 is locked.
		ControllerScript.setMaximumUnlockEpisode(2);
		ControllerScript.updateCoins(200);
		EpisodeMenuListener episodes = Menu<EpisodeMenuListener>();
		Host.Frame();
		Host.Frame();
		Assert.False(episodes.episodeTwoLock);
		Assert.True(episodes.episodeThreeLock);
		// Locked episode 3 opens the get-coins dialog. Unlocked episode 2 opens level selection in
		// level-play mode, and the episode menu is gone a frame later.
		episodes.EpisodeThreeButtonClicked();
		Assert.Equal("800", Dialog("GetCoinsDialogue"));
		episodes.EpisodeTwoButtonClicked();
		Assert.NotNull(Found("LevelSelectionMenu(Clone)"));
		Assert.Equal(GameConstants.GAME_MODE_PLAY_LEVELS, ControllerScript.GAME_MODE);
		Host.Frame();
		Assert.Null(Found("EpisodeMenuListener"));

		Host.Reset();
		Prefabs();
		// From a fresh host with 1500 coins, episode 3 costs 1000: confirming leaves 500, raises
		// the highest episode to 3 with its first level unlocked, and opens level selection.
		ControllerScript.updateCoins(1500);
		episodes = Menu<EpisodeMenuListener>();
		Host.Frame();
		episodes.EpisodeThreeButtonClicked();
		Assert.Equal("1000", Dialog("ConfirmPurchaseDialogue"));
		Confirm();
		Assert.Equal(500, ControllerScript.getCoins());
		Assert.Equal(3, ControllerScript.getMaximumUnlockEpisode());
		Assert.Equal(1, ControllerScript.getMaximumUnlockLevel(3));
		Assert.NotNull(Found("LevelSelectionMenu(Clone)"));
	}

	[Fact]
	public void EpisodeCompleteUnlocksOnlyTheNextOfTheHighestEpisode()
	{
		// Each row gives the episode played, the highest unlocked episode, the expected highest
		// afterwards and the expected coins. Finishing episode 2 while 2 is the highest unlocks 3
		// and leaves 300 of 500 coins; finishing episode 1 or 3 with 3 already highest changes
		// nothing. The main menu button must also restore a time scale of 1 and load MenuScene
		// last.
		foreach ((int playing, int highest, int unlocked, float coins) in new[] { (2, 2, 3, 300f), (1, 3, 3, 500f), (3, 3, 3, 500f) })
		{
			Host.Reset();
			ControllerScript.updateCoins(500);
			ControllerScript.setMaximumUnlockEpisode(highest);
			ControllerScript.CURRENT_PLAYING_EPISODE = playing;
			Time.timeScale = 0f;
			Menu<EpisodeCompleteMenuListener>().mainMenuButtonCLicked();
			Host.Frame();
			Assert.Equal(unlocked, ControllerScript.getMaximumUnlockEpisode());
			Assert.Equal(coins, ControllerScript.getCoins());
			Assert.Equal(1f, Time.timeScale);
			Assert.EndsWith("Level loaded: MenuScene" + Environment.NewLine, Printed);
		}
		// Cancel removes the menu object within a frame.
		Menu<EpisodeCompleteMenuListener>().Cancel();
		Host.Frame();
		Assert.Null(Found("EpisodeCompleteMenuListener"));
	}

	[Fact]
	public void GameModesSetTheirLeaderboardAndEasyCoinsIsBought()
	{
		// Each row gives a button, the mode it sets, the leaderboard it sets and the menu it
		// opens. Each press removes the menu, so every row opens a fresh one.
		var modes = new (Action<GameModeSelectionMenuListener> press, string mode, string board, string next)[]
		{
			(m => m.FreeKicksButtonClicked(), GameConstants.GAME_MODE_PLAY_LEVELS, "leaderboard_levels", "LevelSelectionMenu"),
			(m => m.AgainstClockButtonClicked(), GameConstants.GAME_MODE_AGAINST_CLOCK, "leaderboard_time", "StadiumSelectionMenu"),
			(m => m.KnockOutButtonClicked(), GameConstants.GAME_MODE_KNOCK_OUT, "leaderboard_ko", "StadiumSelectionMenu"),
			(m => m.secButtonClicked(), GameConstants.GAME_MODE_SECS, "leaderboard_secs", "StadiumSelectionMenu"),
		};
		foreach (var m in modes)
		{
			m.press(Menu<GameModeSelectionMenuListener>());
			Host.Frame();
			Assert.Equal(m.mode, ControllerScript.GAME_MODE);
			Assert.Equal(m.board, GameConstants.LEADERBOARD_NAME);
			Assert.NotNull(Found(m.next + "(Clone)"));
			Assert.Null(Found("GameModeSelectionMenuListener"));
		}

		// At 5999 coins, one short of the 6000 price, the get-coins dialog opens; OK closes it, so
		// the next Dialog call finds none and returns null.
		ControllerScript.updateCoins(5999);
		GameModeSelectionMenuListener menu = Menu<GameModeSelectionMenuListener>();
		menu.EasyCoinsButtonClicked();
		Assert.Equal("6000", Dialog("GetCoinsDialogue"));
		Found("GetCoinsDialogue(Clone)").GetComponent<GetCoinsDIalogScript>().OkButtonClicked();
		Assert.Null(Dialog("GetCoinsDialogue"));
		ControllerScript.updateCoins(7000);
		// At 7000 coins the confirm dialog opens at 6000; confirming leaves 1000 and sets the
		// coins leaderboard.
		menu.EasyCoinsButtonClicked();
		Assert.Equal("6000", Dialog("ConfirmPurchaseDialogue"));
		Confirm();
		Assert.Equal(1000, ControllerScript.getCoins());
		Assert.Equal("leaderboard_coins", GameConstants.LEADERBOARD_NAME);

		Host.Reset();
		// Once easy coins is unlocked on a fresh host, the lock flag is off after two frames and
		// the button goes straight to stadium selection.
		ControllerScript.unlockItem(GameConstants.GAME_MODE_EASY_COINS);
		menu = Menu<GameModeSelectionMenuListener>();
		Host.Frame();
		Host.Frame();
		Assert.False(menu.easyCoinsModeLock);
		menu.EasyCoinsButtonClicked();
		Assert.NotNull(Found("StadiumSelectionMenu(Clone)"));
	}

	[Fact]
	public void LevelPagesSlideAndLevelButtonsOpenUnlockedLevels()
	{
		LevelSelectionDragScript pages = Menu<LevelSelectionDragScript>();
		Host.Frame();
		// Each row gives a press, then the page and panel x expected 1.1 s later, to one decimal.
		// Right arrows step through pages 1, 2 and 3, a third press stays on 3, and two left
		// presses half a second apart return to page 1 at −385.
		foreach ((Action press, int page, float x) in new (Action, int, float)[] { (pages.rightArrowButtonClicked, 2, -1957.4f),
			(pages.rightArrowButtonClicked, 3, -3416.8f), (pages.rightArrowButtonClicked, 3, -3416.8f),
			(() => { pages.leftArrowButtonClicked(); Frames(0.5f); pages.leftArrowButtonClicked(); }, 1, -385f) })
		{
			press();
			Frames(1.1f);
			Assert.Equal(page, ControllerScript.currentLevelScreen);
			Assert.Equal(x, pages.panel.transform.localPosition.x, 1);
		}
		pages.backButtonClicked();
		Assert.NotNull(Found("EpisodeSelectionMenu(Clone)"));

		// Episode 2 is played with level 2 its highest unlocked level. The ad clock is set to now
		// with a 30 s delay, so the ad on starting play is refused.
		ControllerScript.CURRENT_PLAYING_EPISODE = 2;
		ControllerScript.setMaximumUnlockLevel(2);
		new GameObject("UI") { tag = "UI" }.AddComponent<AdManager>();
		AdConstants.timeToDelayAds = 30;
		AdConstants.timeWhenLastAdShowed = Time.time;
		// Builds the level menu by hand: buttons "2" and "3", each with unlocked and locked
		// children and a LevelSelectionListener. After instancing and a frame, button 2 starts
		// with its unlocked child and button 3 keeps only its locked one.
		GameObject menu = Host.Prefab("Menus/LevelSelectionMenu");
		foreach (string level in new[] { "2", "3" })
		{
			GameObject button = new GameObject(level) { transform = { parent = menu.transform } };
			new GameObject("unlocked").transform.parent = button.transform;
			new GameObject("locked").transform.parent = button.transform;
			button.AddComponent<LevelSelectionListener>();
		}
		menu = UnityEngine.Object.Instantiate(menu);
		Host.Frame();
		Assert.Equal("unlocked", menu.transform.GetChild(0).GetChild(0).name);
		Assert.Equal("locked", menu.transform.GetChild(1).GetChild(0).name);
		Assert.Equal(1, menu.transform.GetChild(1).childCount);
		// The locked level only prints LOCKED. Level 2 becomes the level being played, moves the
		// ad state to OnPlaying and loads GamePlayScene.
		menu.transform.GetChild(1).gameObject.SendMessage("OnClick");
		Host.Frame();
		Assert.EndsWith("LOCKED" + Environment.NewLine, Printed);
		menu.transform.GetChild(0).gameObject.SendMessage("OnClick");
		Host.Frame();
		Assert.Equal(2, ControllerScript.CURRENT_PLAYING_LEVEL);
		Assert.Equal(AdConstants.States.OnPlaying, AdConstants.currentState);
		Assert.Contains("did not show the ad.OnPlaying", Printed);
		Assert.EndsWith("Level loaded: GamePlayScene" + Environment.NewLine, Printed);
	}

	[Fact]
	public void CountingLabelAndSoundEffects()
	{
		// Runs once with sound on and once with it off. Each run, the label reads 1, 2, 3 over
		// three frames, then keeps 3 and has scaled to between 1.2 and 1.8 half a second later.
		// The count sound is printed exactly once over both runs.
		foreach (bool sound in new[] { true, false })
		{
			PlayerPrefs.SetInt("SoundOn", sound ? 1 : 0);
			NGUICountingLabelScript counter = Make<UILabel>().gameObject.AddComponent<NGUICountingLabelScript>();
			counter.gameObject.AddComponent<AudioSource>();
			counter.endingValue = 3;
			counter.endingAnimation = counter.endingSound = true;
			counter.soundClip = new AudioClip { name = "count" };
			for (int frame = 1; frame <= 3; frame++)
			{
				Host.Frame();
				Assert.Equal("" + frame, counter.GetComponent<UILabel>().text);
			}
			Frames(0.5f);
			Assert.Equal("3", counter.GetComponent<UILabel>().text);
			Assert.InRange(counter.transform.localScale.x, 1.2f, 1.8f);
			Assert.Equal(2, Printed.Split("Sound: count").Length);
		}

		// Of two managers, the first one made becomes instance and the second compares false after
		// a frame. The death sound prints only for the call made with sound on.
		SoundEffectManager first = Make<AudioSource>().gameObject.AddComponent<SoundEffectManager>();
		first.DeathSound = new AudioClip { name = "death" };
		SoundEffectManager second = Make<SoundEffectManager>();
		Host.Frame();
		Assert.Same(first, SoundEffectManager.instance);
		Assert.False(second);
		PlayerPrefs.SetInt("SoundOn", 1);
		SoundEffectManager.instance.PlayDeathSound();
		PlayerPrefs.SetInt("SoundOn", 0);
		SoundEffectManager.instance.PlayDeathSound();
		Assert.Equal(2, Printed.Split("Sound: death").Length);
	}
}
