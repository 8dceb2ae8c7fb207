/*
 * Exercises the menu, scene 0: Play Game seeding prefs only on first launch, the settings arrows
 * for volume and music, Quit, and the menu music following the saved switch.
 */
using UnityEngine;
using Xunit;

public class menuTests {
	[Fact]
	public void playGameSeedsProgressOnFirstLaunchAndKeepsItLater(){
		play.start(0);
		play.tap("Play Game");
		Assert.Equal("map", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.True(PlayerPrefs.HasKey("playedIntro") && PlayerPrefs.HasKey("level6") && PlayerPrefs.HasKey("coins5"));
		// These changes must survive a second Play Game, so seeding happens only when keys are
		// absent.
		PlayerPrefs.SetInt("level", 3);
		PlayerPrefs.SetInt("level2", 1);
		// A restart reads the saved file again.
		PlayerPrefs.path = PlayerPrefs.path;
		play.load(0);
		play.tap("Play Game");
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.Equal(1, PlayerPrefs.GetInt("level2"));
	}

	[Fact]
	public void volumeArrowsStepByTenthsBetweenZeroAndTen(){
		play.start(0);
		play.tap("Settings");
		// fresh sets volume to 1, so a right tap stays at 1. Eleven left taps make ten steps of
		// 0.1 down to 0 and one more that holds at 0.
		play.tap("arrowRight");
		Assert.Equal(1f, AudioListener.volume);
		for (int i = 0; i < 11; i++){
			play.tap("arrowLeft");
		}
		Assert.Equal(0f, AudioListener.volume);
		play.tap("arrowRight");
		// One step up from 0 is drawn as " 1", so tenths are shown on a scale of 0 to 10.
		Assert.True(play.shows(" 1"));
		play.tap("arrowBack");
		Assert.True(play.shows("Play Game"));
	}

	[Fact]
	public void musicArrowsSwitchTheSettingAndTheMusic(){
		play.start(0);
		play.tap("Settings");
		// nth 1 picks the second arrow drawn, the one for the music row.
		play.tap("arrowLeft", 1);
		Assert.Equal("off", PlayerPrefs.GetString("music"));
		Assert.False(play.find<AudioSource>("music").enabled);
		play.tap("arrowRight", 1);
		Assert.Equal("on", PlayerPrefs.GetString("music"));
		Assert.True(play.find<AudioSource>("music").enabled);
	}

	[Fact]
	public void quitEndsTheRun(){
		play.start(0);
		play.tap("Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void musicPlaysAtHalfVolumeUnlessSwitchedOff(){
		play.start(0);
		// The music plays at 0.5 while on. The "off" setting disables its source on the next load.
		Assert.Equal(0.5f, play.find<AudioSource>("music").volume);
		Assert.True(play.find<AudioSource>("music").enabled);
		PlayerPrefs.SetString("music", "off");
		play.load(0);
		Assert.False(play.find<AudioSource>("music").enabled);
	}
}
