/*
 * Plays levels through EnterLevel and the drag, tilt, touch, bump and wait commands, checking the
 * ball, wheels, gravity, HUD and saved progress. Level reads the first child of Wheel, so
 * comparing it before and after an action shows whether the level was reloaded. Only level 1 is
 * open unless a test writes Pack1_levels before EnterLevel.
 */
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	static GameObject Level => Find("Wheel").transform.GetChild(0).gameObject;

	[Fact]
	public void A_tapped_level_loads_under_the_wheel_with_the_ball_on_its_spawn()
	{
		EnterLevel(1);
		Assert.Equal("1", Level.name);
		GameObject spawn = Level.transform.GetChild(0).gameObject;
		GameObject ball = Find("PlayerBall");
		Assert.Equal(spawn.transform.position, ball.transform.position);
		Assert.Equal(spawn.transform.GetChild(0).position, ball.transform.GetChild(0).position);
		Assert.True(ball.renderer.enabled && ball.collider.enabled);
		Assert.False(spawn.active);
		Assert.Equal("1", Text("LevelText"));
		Assert.Equal(4, Find("HudStar").GetComponent<tk2dSprite>().spriteId);
		Assert.All(Controller<FDGameController>().control.wheels, Assert.NotNull);
		Assert.Null(Find("Secret"));

		GameObject finger = Find("Finger");
		Assert.True(finger.renderer.enabled && finger.GetComponent<Animation>().isPlaying);
		Do("drag 10 10 10 10");
		Assert.Null(Find("Finger"));
	}

	[Fact]
	public void A_drag_from_the_back_wheel_turns_the_world_by_the_swept_angle()
	{
		EnterLevel(1);
		FDControl control = Controller<FDGameController>().control;
		// At 1024×768 both points lie 150 px from (512, 384) and are a quarter turn apart, so
		// direction goes from its starting 270 to 360 and gravity points along +x at 9.8.
		Do("drag 512 534 662 384");
		Assert.Equal(360, control.direction, 0.1);
		Assert.Equal(9.8, Physics.gravity.x, 0.05);
		Assert.Equal(0, Physics.gravity.y, 0.05);
		Assert.Equal(90, Find("OtherCamera").transform.eulerAngles.z, 0.1);
		// The wheel turns 4.1666665 times the world angle: 90 × 4.1666665 = 375, which is 15
		// modulo 360.
		Assert.Equal(90 * 4.1666665 % 360, control.wheels[0].transform.eulerAngles.z, 0.1);
		// A drag that starts in the screen corner leaves the direction unchanged.
		Do("drag 10 10 100 100");
		Assert.Equal(360, control.direction, 0.1);
	}

	[Fact]
	public void Tilt_turns_the_world_from_one_second_after_the_load_and_not_while_paused()
	{
		PlayerPrefs.SetString("Accel", "1");
		EnterLevel(1);
		Assert.Null(Find("Finger"));
		FDControl control = Controller<FDGameController>().control;
		Do("tilt -0.5");
		// Tilt is ignored during the first second after the load, so direction still holds its
		// starting 270.
		Assert.Equal(270, control.direction);
		Do("wait 1");
		Assert.NotEqual(270, control.direction);
		Time.timeScale = 0;
		float direction = control.direction;
		Do("wait 0.2");
		Assert.Equal(direction, control.direction);
	}

	[Fact]
	public void Switches_toggle_their_gates_start_their_event_and_a_one_use_switch_acts_once()
	{
		EnterLevel(1);
		var gates = Find("Gates").GetComponent<FDGates>();
		Do("touch Switch");
		Assert.True(gates.isOpen());
		Assert.False(Find("DownGate").collider.enabled);
		Assert.True(gates.animation.isPlaying);
		Assert.Contains("sound: button", output.ToString());
		GameObject hiddenStar = Find("HiddenStar");
		Assert.NotNull(hiddenStar);
		Do("touch Switch");
		Assert.False(gates.isOpen());
		Assert.True(Find("UpGate").collider.enabled);

		Do("touch HiddenStar");
		Assert.True(gates.isOpen());
		Do("touch OneUseSwitch");
		Assert.False(gates.isOpen());
		Do("touch OneUseSwitch");
		Assert.False(gates.isOpen());

		// An extra event on another object, the switch having none of its own.
		var toggle = Find("Switch").GetComponent<FDSwitch>();
		// Removing the switch's own event means the star found afterwards is shown through
		// additionalEvent alone.
		UnityEngine.Object.Destroy(toggle.GetComponent<FDEvent>());
		var reveal = new GameObject("Reveal").AddComponent<FDActiveStar>();
		reveal.star = new[] { hiddenStar };
		toggle.additionalEvent = reveal;
		Do("touch Switch");
		Assert.NotNull(Find("HiddenStar"));
	}

	[Fact]
	public void A_star_is_collected_and_arms_the_candle_which_kills_only_while_lit()
	{
		EnterLevel(1);
		// Touching the candle before the star is taken plays no boom.
		Do("touch Candle", "touch Star");
		Assert.DoesNotContain("sound: boom", output.ToString());
		Assert.Contains("sound: star", output.ToString());
		Assert.Equal(3, Find("HudStar").GetComponent<tk2dSprite>().spriteId);
		Assert.Null(Find("Star"));
		Assert.True(Find("Candle").renderer.enabled);

		// Timeline from taking the star: the candle is still harmless at 2.6 s and is lit by 4.6
		// s, when touching it plays boom.
		Do("wait 2.6", "touch Candle");
		Assert.DoesNotContain("sound: boom", output.ToString());
		Do("wait 2", "touch Candle");
		Assert.Contains("sound: boom", output.ToString());

		// Without a particle the flame still goes down and comes back.
		Find("Candle").GetComponent<FDCandle>().particle = null;
		// Clearing the output means the next check can only match a boom from the candle with no
		// particle.
		output.GetStringBuilder().Clear();
		Do("touch Star", "wait 4.6", "touch Candle");
		Assert.Contains("sound: boom", output.ToString());
	}

	[Fact]
	public void Knives_and_a_water_ball_restart_the_level_with_the_ball_frozen_at_once()
	{
		EnterLevel(1);
		GameObject first = Level;
		GameObject ball = Find("PlayerBall");
		// The trigger message is sent directly, so the freeze and the disabled collider happen
		// within that call, before any frame runs.
		ball.SendMessage("OnTriggerStay", Find("Knives").collider);
		Assert.True(ball.GetComponent<Rigidbody>().isKinematic);
		Assert.False(ball.collider.enabled);
		Assert.Contains("sound: boom", output.ToString());
		// The reload happens within 0.1 s, and the same ball object is reused with its collider
		// turned back on.
		Do("wait 0.1");
		Assert.NotSame(first, Level);
		Assert.True(ball.collider.enabled);

		GameObject second = Level;
		Do("bump WaterBall");
		Assert.NotSame(second, Level);
	}

	[Fact]
	public void Finishing_saves_progress_and_the_end_screen_offers_next_replay_and_menu()
	{
		EnterLevel(1);
		Do("wait 2", "touch Finish");
		Assert.Equal(FDApp.Status.EndLevelScreen, FDApp.ScreenStatus);
		// Level 1's digit goes from 1 to 2, finished without the star, and level 2's goes from 0
		// to 1, opened; after level 2 is finished with the star, it becomes 3 and level 3 opens.
		Assert.Equal("21" + new string('0', 18), PlayerPrefs.GetString("Pack1_levels"));
		Assert.Matches("^00:0[12]$", Text("Time"));
		Assert.Equal(4, Find("EndStar").GetComponent<tk2dSprite>().spriteId);
		Assert.Null(Find("NextLocked"));

		Do("click Next", "touch Star", "touch Finish");
		Assert.Equal("231" + new string('0', 17), PlayerPrefs.GetString("Pack1_levels"));
		Assert.Equal(3, Find("EndStar").GetComponent<tk2dSprite>().spriteId);
		Do("click Replay");
		Assert.Equal(FDApp.Status.InGame, FDApp.ScreenStatus);
		GameObject replayed = Level;
		Do("click Restart");
		Assert.NotSame(replayed, Level);
		Assert.Equal("2", Level.name);
		Do("touch Finish", "key Escape");
		Assert.Equal(FDApp.Status.Levels, FDApp.ScreenStatus);
	}

	[Fact]
	public void The_last_level_of_a_pack_shows_a_lock_instead_of_next()
	{
		// Levels 1 to 19 are finished and level 20 is open, so EnterLevel(20) can start it.
		PlayerPrefs.SetString("Pack1_levels", new string('2', 19) + "1");
		EnterLevel(20);
		Do("touch Finish");
		Assert.Null(Find("Next"));
		Assert.NotNull(Find("Lock"));
		Do("click Menu");
		Assert.Equal(FDApp.Status.Levels, FDApp.ScreenStatus);
	}
}
