/*
 * Checks string lookup by system language, the level digits that FDProgressManager writes, the ad
 * settings FDAdManager passes to the Android preferences, and keyboard turning with the gravity
 * that follows it.
 */
using System;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void Strings_follow_the_system_language_and_fall_back_to_the_default_file()
	{
		Assert.Equal("Rate the game", FDResources.GetString("label_rate_title"));
		Application.systemLanguage = SystemLanguage.Russian;
		Assert.Equal("Оцените игру", FDResources.GetString("label_rate_title"));
		Assert.Equal("OK", FDResources.GetString("btn_rate_ok"));
		Host.Start(1024, 768);
		Do("click Authors");
		Assert.Equal("Сделано авторами", Text("AuthorsText"));
	}

	[Fact]
	public void Finishing_saves_progress_keeps_stars_and_opens_the_next_locked_level()
	{
		var progress = new GameObject("GameController").AddComponent<FDProgressManager>();
		// From 1203: level 1 without the star becomes 2, and level 2 is already open; level 2 with
		// the star becomes 3 and opens level 3; level 4 keeps its 3 and, being last, opens
		// nothing.
		PlayerPrefs.SetString("Pack1_levels", "1203");
		progress.SaveProgress("Pack1", 1, false);
		Assert.Equal("2203", PlayerPrefs.GetString("Pack1_levels"));
		progress.SaveProgress("Pack1", 2, true);
		Assert.Equal("2313", PlayerPrefs.GetString("Pack1_levels"));
		progress.SaveProgress("Pack1", 4, false);
		Assert.Equal("2313", PlayerPrefs.GetString("Pack1_levels"));
	}

	[Fact]
	public void Banner_visibility_and_gravity_reach_the_android_preferences()
	{
		var preferences = Android.InMemorySharedPreference.getStaticInstance();
		FDAdManager.get().SetBannerAdsEnabled(false);
		Assert.False(preferences.getBoolean("__adsVisible", true));
		FDAdManager.get().SetBannerAdsEnabled(true);
		Assert.True(preferences.getBoolean("__adsVisible", false));
		FDAdManager.get().SetAdsGravity(FDAdManager.Gravity.TOP);
		Assert.Equal(48, preferences.getInt("__adsGravity", 0));
		FDAdManager.get().SetAdsGravity(FDAdManager.Gravity.BOTTOM);
		Assert.Equal(80, preferences.getInt("__adsGravity", 0));
	}

	[Fact]
	public void Held_keys_turn_the_direction_and_gravity_follows()
	{
		Host.Start(1024, 768);
		GameObject controller = Find("GameController");
		UnityEngine.Object.Destroy(controller.GetComponent<FDControl>());
		var keyboard = controller.AddComponent<FDKeyboard>();
		// The control field is pointed at the keyboard so the controller drives it instead of the
		// destroyed control.
		controller.GetComponent<FDGameController>().control = keyboard;
		// Each command runs five frames more: held 1.1 s at 60 degrees a second.
		Input.SetKey(KeyCode.A, true);
		Do("wait 1");
		Input.SetKey(KeyCode.A, false);
		// From 270, A held for 1.1 s adds 66 to give 336, and RightArrow held for 0.6 s takes away
		// 36 to give 300.
		Assert.Equal(336, keyboard.direction, 0.5);
		Assert.Equal(9.8 * Math.Cos(336 * Math.PI / 180), Physics.gravity.x, 0.05);
		Assert.Equal(9.8 * Math.Sin(336 * Math.PI / 180), Physics.gravity.y, 0.05);
		Input.SetKey(KeyCode.RightArrow, true);
		Do("wait 0.5");
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.Equal(300, keyboard.direction, 0.5);
	}
}
