/*
 * Tests gameplay components by building bare objects, sending trigger messages or calling
 * handlers, advancing frames and then checking positions, facing, enabled flags, clones found by
 * name and lines in Printed. The tag of the collider passed in decides whether a trigger reacts.
 * Timed effects are checked just before and just after their deadline, and tweened motion is
 * checked against positions worked out from linear progress.
 */
using System;
using UnityEngine;
using Xunit;

public class GameplayTests : Scene
{
	static Collider Body(string tag, Vector3 at = default)
	{
		BoxCollider body = Make<BoxCollider>(tag);
		body.gameObject.tag = tag;
		body.transform.position = at;
		return body;
	}

	/// <summary>
	/// Passes when the two vectors lie within the given distance, 0.05 by default, and prints both
	/// vectors when they do not.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float within = 0.05f) => Assert.True(Vector3.Distance(expected, actual) < within, expected + " != " + actual);

	[Fact]
	public void DangerSkullKillsThePlayerAndOpensTheLoseMenuASecondLater()
	{
		Collider player = Body("Player", new Vector3(1f, 2f, 3f));
		new GameObject("Boat").transform.parent = player.transform;
		Make<AudioSource>().gameObject.AddComponent<SoundEffectManager>().DeathSound = new AudioClip { name = "death" };
		DangerSkull[] skulls = new DangerSkull[2];
		for (int i = 0; i < 2; i++)
		{
			skulls[i] = Make<MeshRenderer>("Skull").gameObject.AddComponent<DangerSkull>();
			skulls[i].gameObject.AddComponent<BoxCollider>();
			new GameObject("Bones").transform.parent = skulls[i].transform;
		}
		// A ball hitting the second skull must leave that skull untouched.
		skulls[1].gameObject.SendMessage("OnTriggerEnter", Body("Ball"));
		skulls[0].gameObject.SendMessage("OnTriggerEnter", player);
		// By 0.9 s the explosion sits on the player, the hit skull is hidden and emptied of
		// children, the death sound has played and the boat is deactivated; the lose menu appears
		// only between 0.9 and 1.1 s.
		Frames(0.9f);
		Near(player.transform.position, Found("GroundExplosion(Clone)").transform.position);
		Assert.False(skulls[0].GetComponent<MeshRenderer>().enabled || skulls[0].GetComponent<BoxCollider>().enabled);
		Assert.Equal(0, skulls[0].transform.childCount);
		Assert.Contains("Sound: death", Printed);
		Assert.False(player.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(skulls[1].GetComponent<MeshRenderer>().enabled);
		Assert.Equal(1, skulls[1].transform.childCount);
		Assert.Null(Found("LoseMenu(Clone)"));
		Frames(0.2f);
		Assert.NotNull(Found("LoseMenu(Clone)"));
	}

	[Fact]
	public void FoulEnemiesAndPlayerTriggersByTag()
	{
		FoulScript foul = Make<FoulScript>();
		// Only the player's touch counts: exactly one lose menu appears between 1.9 and 2.1 s, and
		// the ball adds none.
		foul.gameObject.SendMessage("OnTriggerEnter", Body("Player"));
		foul.gameObject.SendMessage("OnTriggerEnter", Body("Ball"));
		Frames(1.9f);
		Assert.Null(Found("LoseMenu(Clone)"));
		Frames(0.2f);
		Assert.Single(Host.Scene, g => g.name == "LoseMenu(Clone)");

		Enimies enemy = Make<Enimies>();
		// An enemy survives a ball but is destroyed a frame after the player touches it; a
		// destroyed component compares false.
		enemy.gameObject.SendMessage("OnTriggerEnter", Body("Ball"));
		Host.Frame();
		Assert.True(enemy);
		enemy.gameObject.SendMessage("OnTriggerEnter", Body("Player"));
		Host.Frame();
		Assert.False(enemy);

		PlayerScript boat = Make<PlayerScript>();
		int before = Printed.Length;
		boat.gameObject.SendMessage("OnTriggerEnter", Body("Ball"));
		Assert.Equal(before, Printed.Length);
		boat.gameObject.SendMessage("OnTriggerEnter", Body("EnemyCar"));
		Assert.Contains("Collision", Printed.Substring(before));
	}

	[Fact]
	public void PickupsPopUpPointsCountDiamondsAndFollowTheMagnet()
	{
		GameConstants.magnet = false;
		Collider player = Body("Player", new Vector3(0f, 0f, 0f));
		GameObject panel = new GameObject("Panel") { tag = "panel" };
		victTrigger[] pickups = new victTrigger[6];
		for (int i = 0; i < pickups.Length; i++)
		{
			pickups[i] = Make<SpriteRenderer>("Diamond").gameObject.AddComponent<victTrigger>();
			pickups[i].gameObject.AddComponent<BoxCollider>();
			pickups[i].transform.position = new Vector3(i < 4 ? 5f : 10f, 0f, 0f);
		}
		Host.Frame();
		int picked = GameConstants.Diamondspick;
		for (int i = 0; i < 4; i++)
		{
			pickups[i].OnTriggerEnter(player);
			// Each pickup adds a child to the panel; the pop-up heights go 300, 400, 500, and the
			// fourth is back at 300.
			Assert.Equal(new[] { 300f, 400f, 500f, 300f }[i], panel.transform.GetChild(i).localPosition.y);
		}
		Assert.False(pickups[0].GetComponent<BoxCollider>().enabled || pickups[0].GetComponent<SpriteRenderer>().enabled);
		// The pickup effect appears 2 above and 0.2 ahead of the player at the origin.
		Near(new Vector3(0f, 2f, 0.2f), Found("PickupDiamond(Clone)").transform.position);
		// All four diamonds are counted together only between 0.9 and 1.1 s, and the first pickup
		// is destroyed by then.
		Frames(0.9f);
		Assert.Equal(picked, GameConstants.Diamondspick);
		Frames(0.2f);
		Assert.Equal(picked + 4, GameConstants.Diamondspick);
		Assert.False(pickups[0]);

		GameConstants.magnet = true;
		// With the magnet on for 0.1 s, the diamond at x 6 ends at x 1, one unit from the player,
		// while the one at x 10 does not move.
		pickups[5].transform.position = new Vector3(6f, 0f, 0f);
		Frames(0.1f);
		GameConstants.magnet = false;
		Near(new Vector3(1f, 0f, 0f), pickups[5].transform.position);
		Near(new Vector3(10f, 0f, 0f), pickups[4].transform.position);
	}

	[Fact]
	public void BoatFollowerTimedDestroyAndPointerAtTheChosenLevel()
	{
		// A BoatPosition that started before any PlayerPosition object existed keeps its place;
		// one made afterwards moves onto it within a frame.
		BoatPosition stays = Make<BoatPosition>();
		stays.transform.position = new Vector3(1f, 1f, 1f);
		Host.Frame();
		Body("PlayerPosition", new Vector3(5f, 0f, 2f));
		BoatPosition boat = Make<BoatPosition>();
		Host.Frame();
		Near(new Vector3(5f, 0f, 2f), boat.transform.position);
		Near(new Vector3(1f, 1f, 1f), stays.transform.position);

		FollowTarget follower = Make<FollowTarget>();
		follower.target = boat.transform;
		boat.transform.position = new Vector3(7f, 3f, 0f);
		Host.Frame();
		Near(boat.transform.position, follower.transform.position);

		Destroy timed = Make<Destroy>();
		// Time 2 destroys the object between 1.9 and 2.1 s.
		timed.Time = 2;
		Frames(1.9f);
		Assert.True(timed);
		Frames(0.2f);
		Assert.False(timed);

		// Initialization instances the prefab of the level being played, and the pointer at the
		// origin turns toward that level's Start/Hole at x 10, so it faces +x.
		ControllerScript.CURRENT_PLAYING_LEVEL = 2;
		GameObject level = Host.Prefab("Levels/Level2");
		GameObject start = new GameObject("Start") { transform = { parent = level.transform } };
		new GameObject("Hole") { transform = { parent = start.transform, position = new Vector3(10f, 0f, 0f) } };
		Make<Initialization>();
		Pointer pointer = Make<Pointer>();
		Host.Frame();
		Assert.Equal("Level2(Clone)", Initialization.Share.Level.name);
		Near(new Vector3(1f, 0f, 0f), pointer.transform.rotation * Vector3.forward);
	}

	[Fact]
	public void HandRocksFillsThePowerMeterAndPushesTheBall()
	{
		handRotation hand = Make<handRotation>();
		hand.button = Make<UISprite>("Button").gameObject;
		hand.hole = new GameObject("Hole") { transform = { position = new Vector3(0f, 0f, 10f) } };
		hand.ball = Make<Rigidbody>("Ball");
		// Checks fall at 3.9, 4.1, 5.1, 24.6 and 25.6 s. The yellow bar appears near 4 s, and at
		// 5.1 s the hand is turned 18° (π/10) off +z. Only after 24.6 s does the button change and
		// the ball get pushed straight along +z.
		hand.move();
		Frames(3.9f);
		Assert.False(hand.yellow_bar);
		Frames(0.2f);
		Assert.True(hand.yellow_bar);
		Frames(1f);
		Near(new Vector3(MathF.Sin(MathF.PI / 10f), 0f, MathF.Cos(MathF.PI / 10f)), hand.transform.rotation * Vector3.forward);
		Assert.Equal("Play", hand.button.GetComponent<UISprite>().spriteName);
		Frames(19.5f);
		Assert.Equal("Play", hand.button.GetComponent<UISprite>().spriteName);
		Assert.Equal(0f, hand.ball.velocity.z);
		Frames(1f);
		Assert.Equal("Btnsettings", hand.button.GetComponent<UISprite>().spriteName);
		Assert.True(hand.ball.velocity.z > 0f && hand.ball.velocity.x == 0f);
	}

	static Vector3 Facing(Component c) => c.transform.rotation * Vector3.forward;

	[Fact]
	public void TweenedComponentsMoveThereAndBack()
	{
		Enimieszaxis enemy = Make<Enimieszaxis>();
		enemy.ZaxisDistance = 10f;
		enemy.CompletionTime = 2;
		FishMove fish = Make<FishMove>();
		fish.AxisDirection = "x";
		fish.XaxisDistance = 6f;
		fish.CompletionTime = 2;
		fish.LightRotation = 20f;
		FishWavingMove waving = Make<FishWavingMove>();
		waving.Direction = new Vector3(0f, 0f, 1f);
		waving.TurningTime = 3;
		HurdleRotation hurdle = Make<HurdleRotation>();
		ToAndFro toAndFro = Make<ToAndFro>();
		TrailRotate trail = Make<TrailRotate>();
		iTweenPath path = Make<iTweenPath>();
		path.pathName = "path1";
		path.nodes.AddRange(new[] { new Vector3(10f, 0f, 0f), new Vector3(10f, 0f, 10f) });
		RandomePath follower = Make<RandomePath>();
		LoadingMenuManager loading = Make<LoadingMenuManager>();

		// The first frame starts them; the tweens count from there.
		Host.Frame();
		// From that frame the checks fall at 0.5, 1.2, 2.0, 2.4, 3.2, 4.0, 5.0, 10.0 and 11.1 s.
		Frames(0.5f);
		Near(new Vector3(0f, 0f, -1f), Facing(hurdle));
		Near(new Vector3(1f, 0f, 0f), Facing(trail));
		Frames(0.7f);
		Near(new Vector3(200f, 0f, 0f), loading.transform.localPosition);
		// The enemy tweens 10 units over 2 s, so at 1.2 s it is at 10 × 1.2 / 2 = 6.
		Near(new Vector3(0f, 0f, 6f), enemy.transform.position);
		Near(new Vector3(0f, 0f, 1.2f), waving.transform.position);
		Near(new Vector3(3.2f, 0f, 0f), toAndFro.transform.position);
		Near(new Vector3(0f, 0f, -0.81f), Facing(trail).z * Vector3.forward);
		Frames(0.8f);
		Near(new Vector3(0f, 0f, 10f), enemy.transform.position);
		Near(new Vector3(6f, 0f, 0f), fish.transform.position);
		Near(new Vector3(0f, 0f, 1f), Facing(fish), 0.2f);
		Frames(0.4f);
		// At 2.4 s the enemy is 0.4 s into its return leg, 10 × 0.4 / 2 = 2 back from z 10, and it
		// faces −z.
		Near(new Vector3(0f, 0f, 8f), enemy.transform.position);
		Near(new Vector3(0f, 0f, -1f), Facing(enemy));
		Near(new Vector3(0f, 0f, -1f), Facing(fish), 0.2f);
		Frames(0.8f);
		Near(new Vector3(200f, 10f, 0f), loading.transform.localPosition, 4f);
		Frames(0.8f);
		Near(new Vector3(0f, 0f, 0f), enemy.transform.position);
		Near(new Vector3(0f, 0f, 2.15f), waving.transform.position, 0.2f);
		Frames(1f);
		// The follower reaches path1's last node at 5 s and is back at the origin by 10 s.
		Near(new Vector3(10f, 0f, 10f), follower.transform.position);
		Frames(5f);
		Near(new Vector3(0f, 0f, 0f), follower.transform.position);
		// After five legs the fish still sways by one LightRotation.
		Frames(1.1f);
		// This is −z turned a further 20°: sin 20° ≈ 0.34 and cos 20° ≈ 0.94.
		Near(new Vector3(-0.34f, 0f, -0.94f), Facing(fish));
	}

	[Fact]
	public void RotatorTurnsEachFrameAndShowFpsReportsEachInterval()
	{
		ObjectRotator rotator = Make<ObjectRotator>();
		// One frame at a Y speed of 90 turns the facing from +z to +x.
		rotator.mySpeed = new Vector3(0f, 90f, 0f);
		Host.Frame();
		Near(new Vector3(1f, 0f, 0f), Facing(rotator));

		ShowFps fps = Make<ShowFps>();
		// No display exists after 1.25 s of 0.25 s frames; the next frame creates it. Each text
		// pairs a frame time with its reciprocal, 1000 / 4.80 ≈ 208.3 ms. The text stays the same
		// for the next second, changes within the following half second, and disabling the
		// component removes the display.
		Frames(1.25f, 0.25f);
		Assert.Null(Found("FPS Display"));
		Host.Frame(0.25f);
		GUIText display = Found("FPS Display").GetComponent<GUIText>();
		Assert.Equal("208.3ms 4.80FPS", display.text);
		Frames(1f, 0.25f);
		Assert.Equal("208.3ms 4.80FPS", display.text);
		Frames(0.5f, 0.5f);
		Assert.Equal("300.0ms 3.33FPS", display.text);
		fps.enabled = false;
		Assert.Null(Found("FPS Display"));
	}
}
