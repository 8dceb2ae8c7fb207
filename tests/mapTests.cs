/*
 * Exercises the map scene, scene 7. Tests seed the saved level and intro flag before loading, then
 * check the intro captions and where the camera sits among the markers named "1", "2" and so on.
 * They also check completion text and arrow browsing, the unlock step and how markers scale and
 * turn toward the camera.
 */
using UnityEngine;
using Xunit;

public class mapTests {
	static void open(int level, int playedIntro){
		// Prefs are written after fresh, which points PlayerPrefs at a new temp file, and before
		// the load, so the scene reads them as it starts.
		play.fresh();
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.SetInt("playedIntro", playedIntro);
		play.load(7);
	}

	static Vector3 camera { get { return GameObject.Find("Main Camera").transform.position; } }

	[Fact]
	public void introShowsItsCaptionsInTurnUntilSkip(){
		open(1, 0);
		Assert.False(play.shows("Far in"));
		Engine.Run(1.5f);
		Assert.True(play.shows("Far in"));
		Engine.Run(8);
		Assert.True(play.shows("Rumers"));
		Engine.Run(8);
		Assert.True(play.shows("Prove"));
		play.tap("Skip");
		Assert.True(play.shows("Play Level"));
		Assert.Equal(1, PlayerPrefs.GetInt("playedIntro"));
	}

	[Fact]
	public void laterVisitsStartAtTheSavedLevel(){
		open(3, 1);
		// On a later visit the camera starts exactly at the marker of the saved level.
		Assert.Equal(GameObject.Find("3").transform.position, camera);
	}

	[Fact]
	public void arrowsBrowseCompletedLevelsOnly(){
		open(1, 1);
		Assert.True(play.shows("Not Completed"));
		play.tap("lockTexture");
		Assert.True(play.shows("Not Completed"));
		PlayerPrefs.SetInt("level1", 1);
		PlayerPrefs.SetInt("coins1", 4);
		// One frame picks up the new prefs; the map then shows the 4 coins out of 5.
		Engine.Frame();
		Assert.True(play.shows("Completed  4/5 coins"));
		// The camera glides to marker 2 within a second. The left arrow brings back level 1's
		// text, and Play Level loads scene index 1 for level 1.
		play.tap("arrowRight");
		Engine.Run(1);
		Assert.True(Vector3.Distance(GameObject.Find("2").transform.position, camera) < 0.1f);
		Assert.True(play.shows("Not Completed"));
		play.tap("arrowLeft");
		Assert.True(play.shows("Completed  4/5 coins"));
		play.tap("Play Level");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void backReturnsToTheMenu(){
		open(1, 1);
		play.tap("arrowBack");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void aClearedLevelUnlocksTheNext(){
		open(2, 1);
		// A set unlock flag, followed by a reload, plays the unlock sound. It moves the saved
		// level from 2 to 3, clears the flag and sends the camera to marker 3.
		PlayerPrefs.SetInt("unlockedLevel", 1);
		play.load(7);
		Engine.Run(1.5f);
		Assert.Contains("sound unlockLevel", play.said);
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlockedLevel"));
		Assert.True(Vector3.Distance(GameObject.Find("3").transform.position, camera) < 0.1f);
	}

	[Fact]
	public void markersFaceTheCameraAndGrowWithDistance(){
		open(1, 1);
		Engine.Frame();
		// Scale is (distance + 500) / 400. The camera sits on marker 1, so its distance is 0 and
		// its scale is 500/400 = 1.25. A marker 300 away would get 2.
		Assert.Equal(1.25f, GameObject.Find("1").transform.localScale.x);
		Transform far = GameObject.Find("4").transform;
		Vector3 toCamera = camera - far.position;
		Assert.Equal((toCamera.magnitude + 500) / 400, far.localScale.x, 3);
		Assert.True(Vector3.Distance(far.forward, toCamera * (1 / toCamera.magnitude)) < 0.001f);
	}
}
