/*
 * Drives the menu screens through Host.Start and the click, key and answer commands, then reads
 * the result back through FDApp, PlayerPrefs, named objects, text meshes and the captured console.
 * Saved preferences outlive a Host.Start within one test. A value written before a start-up, or
 * between two of them, is what that start-up reads, and the tests that check restoring depend on
 * that order.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void Start_up_picks_the_sprite_set_loads_the_game_and_shows_the_banner()
	{
		// The flag is cleared first, so the later true can only come from start-up showing the
		// banner.
		Ads.putBoolean("__adsVisible", false);
		Host.Start(1024, 768);
		Assert.Equal("1x", tk2dSystem.CurrentPlatform);
		Assert.NotNull(Find("GameController"));
		Assert.True(Ads.getBoolean("__adsVisible", false));
		Host.Start(2048, 1536);
		Assert.Equal("2x", tk2dSystem.CurrentPlatform);
	}

	[Fact]
	public void A_first_start_records_the_packs_and_the_next_start_restores_the_settings()
	{
		Host.Start(1024, 768);
		// Pack1 is stored ending in 1 and Pack2 in 0, and the pack browser test finds that Pack2
		// cannot be entered; the level string holds one digit for each of the twenty levels, with
		// only the first level open.
		Assert.Equal("20_1", PlayerPrefs.GetString("Pack1"));
		Assert.Equal("20_0", PlayerPrefs.GetString("Pack2"));
		Assert.Equal("1" + new string('0', 19), PlayerPrefs.GetString("Pack1_levels"));
		Assert.True(Controller<FDSoundManager>().music.isPlaying);
		Assert.IsType<FDTouch>(Controller<FDGameController>().control);

		// Settings are the strings "0" and "1"; writing them between the two start-ups checks that
		// the second start-up reads them back rather than keeping the first run's state.
		PlayerPrefs.SetString("Music", "0");
		PlayerPrefs.SetString("Sound", "0");
		PlayerPrefs.SetString("Accel", "1");
		PlayerPrefs.SetString("LastPack", "Pack2");
		Host.Start(1024, 768);
		Assert.False(Controller<FDSoundManager>().music.isPlaying);
		Assert.False(FDApp.sound);
		Assert.IsType<FDAcceleration>(Controller<FDGameController>().control);
		Assert.Equal("Pack2", FDApp.CurrentPack.Name);
	}

	[Fact]
	public void Screens_open_and_close_and_escape_goes_back_from_each()
	{
		Host.Start(1024, 768);
		Do("click Play");
		Assert.Equal(FDApp.Status.Packs, FDApp.ScreenStatus);
		Do("key Escape", "click Options", "click Play");
		Assert.Equal(FDApp.Status.Options, FDApp.ScreenStatus);
		Do("key Escape", "click Authors");
		Assert.Equal("Made by the authors", Text("AuthorsText"));
		Do("click CloseAuthors");
		Assert.Equal(FDApp.Status.InMenu, FDApp.ScreenStatus);
		Do("click Play", "click PackIcon", "key Escape");
		Assert.Equal(FDApp.Status.Packs, FDApp.ScreenStatus);
		Do("click PackIcon", "click 1");
		Assert.Equal(FDApp.Status.InGame, FDApp.ScreenStatus);
		// The banner is hidden while a level is played and shown again once Escape returns to the
		// level list.
		Assert.False(Ads.getBoolean("__adsVisible", true));
		Do("key Escape");
		Assert.Equal(FDApp.Status.Levels, FDApp.ScreenStatus);
		Assert.True(Ads.getBoolean("__adsVisible", false));
	}

	[Fact]
	public void Options_save_their_toggles_and_the_next_start_restores_them()
	{
		Host.Start(1024, 768);
		Do("click Options", "click Music");
		Assert.Equal("0", PlayerPrefs.GetString("Music"));
		Assert.False(Controller<FDSoundManager>().music.isPlaying);
		// The MusicOn marker disappears when music is turned off, and a fresh start-up shows it
		// again when the saved value says music is on.
		Assert.Null(Find("MusicOn"));
		Do("click Music", "click Sound", "click Controls");
		Assert.True(Controller<FDSoundManager>().music.isPlaying);
		Assert.Equal("0", PlayerPrefs.GetString("Sound"));
		Assert.Equal("1", PlayerPrefs.GetString("Accel"));
		Assert.IsType<FDAcceleration>(Controller<FDGameController>().control);
		Assert.Null(Controller<FDTouch>());

		Host.Start(1024, 768);
		Do("click Options");
		Assert.NotNull(Find("MusicOn"));
		Assert.NotNull(Find("SoundOff"));
		Assert.NotNull(Find("AccelOn"));
	}

	[Fact]
	public void The_pack_browser_moves_between_packs_and_a_locked_pack_cannot_be_entered()
	{
		Host.Start(1024, 768);
		Do("click Play");
		Assert.Equal("0/20", Text("PackStars"));
		Assert.Equal("Pack1", Text("PackName"));
		// The first pack has no Left arrow and the last has no Right; each icon name holds the
		// pack number and the digit after the underscore in that pack's saved value.
		Assert.Null(Find("Left"));
		Assert.NotNull(Find("Icon1_1"));
		Do("click Right", "click PackIcon");
		Assert.Equal(FDApp.Status.Packs, FDApp.ScreenStatus);
		Assert.Equal("Pack2", Text("PackName"));
		Assert.Null(Find("Right"));
		Assert.Null(Find("Icon1_1"));
		Assert.NotNull(Find("Icon2_0"));
		Assert.Equal("Pack2", PlayerPrefs.GetString("LastPack"));
		Do("click Left");
		Assert.Equal("Pack1", Text("PackName"));
	}

	[Fact]
	public void The_level_list_shows_saved_progress_and_only_open_levels_start()
	{
		// Trace by digit: level 1 is 3 and shows Star1, level 2 is 2 and shows NoStar2, level 3 is
		// 1 and has neither a lock nor a star marker, level 4 is 0 and shows Lock4; LevelStars
		// counts only the 3s, giving 1/20.
		PlayerPrefs.SetString("Pack1_levels", "3210" + new string('0', 16));
		Host.Start(1024, 768);
		Do("click Play", "click PackIcon");
		Assert.Equal("1/20", Text("LevelStars"));
		Assert.NotNull(Find("Star1"));
		Assert.NotNull(Find("NoStar2"));
		Assert.Null(Find("Lock3"));
		Assert.Null(Find("NoStar3"));
		Assert.NotNull(Find("Lock4"));
		Do("click 4");
		Assert.Equal(FDApp.Status.Levels, FDApp.ScreenStatus);
		Do("click 3");
		Assert.Equal(FDApp.Status.InGame, FDApp.ScreenStatus);
		Assert.Equal(3, FDApp.CurrentPack.CurrentLevel);

		Do("key Escape");
		var tapped = new GameObject("2");
		tapped.transform.position = new Vector3(400, -300, 0);
		tapped.AddComponent<Collider>().size = new Vector3(50, 50, 1);
		tapped.AddComponent<TapListener>();
		UnityEngine.Object.Instantiate(tapped);
		// A drag that starts and ends at one point acts as a tap; (912, 84) on the 1024×768 screen
		// lies 400 right of and 300 below the centre, where the collider of the object named 2
		// sits, so level 2 starts.
		Do("drag 912 84 912 84");
		Assert.Equal(FDApp.Status.InGame, FDApp.ScreenStatus);
		Assert.Equal(2, FDApp.CurrentPack.CurrentLevel);
	}

	[Fact]
	public void Exit_shows_the_localized_rate_dialog_and_its_answer_quits()
	{
		Host.Start(1024, 768);
		Do("key Escape");
		Assert.Contains("dialog: Rate the game", output.ToString());
		Assert.Contains("Do you enjoy ", output.ToString());
		Assert.DoesNotContain("{0}", output.ToString());
		Assert.Contains("[OK] [Later]", output.ToString());
		Assert.False(Application.quitRequested);
		Do("answer yes");
		Assert.True(Application.quitRequested);

		Application.systemLanguage = SystemLanguage.Russian;
		Host.Start(1024, 768);
		Do("click Exit");
		Assert.Contains("dialog: Оцените игру", output.ToString());
	}

	[Fact]
	public void Holding_space_logs_the_heap_and_the_atlas_textures()
	{
		Host.Start(1024, 768);
		Do("key Space");
		Assert.Matches(@"(?m)^\d+\r?$", output.ToString());
		Assert.Contains("Texture used: ", output.ToString());
		Assert.Contains("Atlas@1x (UnityEngine.Texture)", output.ToString());
	}
}
