/*
 * Drives the level scenes through the `play` helper as a player would. Each test starts a fresh
 * scene, then steers with tilt, screen taps or direct writes to game state, and advances engine
 * time. It then checks the hero's transform, the HUD, the printed sound and load lines, and the
 * saved prefs. The hero, hud and controller properties look up "viking_base" on every read, so
 * they find the live object even after a scene reload.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class levelTests {
	/// <summary>
	/// GameObject.Find runs on every access, with no cached transform, so a test that reloads the
	/// scene still reaches the current hero.
	/// </summary>
	static Transform hero { get { return GameObject.Find("viking_base").transform; } }
	static playerGUI hud { get { return play.find<playerGUI>("viking_base"); } }
	static rigidbodyController controller { get { return play.find<rigidbodyController>("viking_base"); } }

	static void tilt(float x){
		// Only the x axis steers. The value persists across frames until changed, and play.fresh
		// zeroes it.
		Input.acceleration = new Vector3(x, 0, 0);
	}

	// Puts the hero on the ground at z and lets him settle.
	static void place(float z){
		hero.position = new Vector3(0, 0, z);
		Engine.Run(0.2f);
	}

	[Fact]
	public void tiltRunsTheHeroAndTurnsHimOutsideTheDeadZone(){
		play.start(2);
		// 0.02 lies inside the dead zone, so the hero must stay at his start z of -70 to two
		// decimals. A tilt of 0.3 then runs him toward +z facing +z, and -0.3 turns him around.
		tilt(0.02f);
		Engine.Run(1);
		Assert.Equal(-70, hero.position.z, 2);
		tilt(0.3f);
		Engine.Run(1);
		Assert.True(hero.position.z > -62);
		Assert.True(hero.forward.z > 0.99f);
		tilt(-0.3f);
		Engine.Run(1);
		Assert.True(hero.position.z < -65);
		Assert.True(hero.forward.z < -0.99f);
	}

	[Fact]
	public void aLeftTapJumpsOnceAndAHoldTwice(){
		play.start(2);
		Engine.Run(0.2f);
		// x=200 is on the left half, the jump side.
		Engine.Tap(200, 240);
		Assert.True(play.until(() => hero.position.y > 1.9f, 1));
		Engine.Run(2);
		// Splitting on the sound line and skipping the first piece leaves one piece per
		// occurrence, so exactly one jump sound was printed.
		Assert.Single(play.said.Split("sound jumpSound").Skip(1));
		// A 0.6 s hold climbs above y 3. The total of three jump sounds means the hold added two
		// to the tap's one.
		Engine.Hold(200, 240, 0.6f);
		Assert.True(play.until(() => hero.position.y > 3, 1));
		Engine.Run(2);
		Assert.Equal(3, play.said.Split("sound jumpSound").Length - 1);
	}

	[Fact]
	public void aRightTapHitsTheEnemyOrBarrelAhead(){
		play.start(2);
		place(18);
		// x=600 is on the right half, the attack side. From z 18 the enemy is in reach; it must
		// keep 2 lives, be flagged as hit and be knocked toward +z.
		Engine.Tap(600, 240);
		Engine.Run(0.5f);
		badViking enemy = play.find<badViking>("badViking1");
		Assert.Equal(2, enemy.lives);
		Assert.True(enemy.isHit && enemy.rigidbody.velocity.z > 0);
		Assert.Contains("sound hitSound", play.said);
		place(2);
		Engine.Tap(600, 240);
		Engine.Run(0.5f);
		// At z 2 the barrel is in reach. A destroyed object makes Find return null, which
		// UnityEngine.Object converts to false.
		Assert.False(GameObject.Find("barrel"));
	}

	[Fact]
	public void surfacesChangeTheFootsteps(){
		play.start(2);
		tilt(0.3f);
		// 2.5 s of running forward reaches a stone surface. Moving the enemy to z 26 puts it on
		// grass, so each character tracks its own step sound.
		Engine.Run(2.5f);
		Assert.Equal("stone", controller.stepSound);
		Assert.Contains("sound stoneStep", play.said);
		GameObject.Find("badViking1").transform.position = new Vector3(0, 0, 26);
		Engine.Run(0.1f);
		Assert.Equal("grass", play.find<badViking>("badViking1").stepSound);
	}

	[Fact]
	public void fallingInTheWaterCostsAHeartAndReturnsTheHero(){
		play.start(2);
		// Settling at z 8 first gives the place the hero must come back to after dropping into the
		// water at z 12. He loses one of his three hearts.
		place(8);
		hero.position = new Vector3(0, 0, 12);
		Engine.Run(3.5f);
		Assert.Equal(2, hud.hearts);
		Assert.Equal(8, hero.position.z, 1);
		Assert.Equal(0, hero.position.y, 1);
	}

	[Fact]
	public void noHeartsLeftShowsYouDiedAndReloads(){
		play.start(2);
		// Writing zero hearts directly is enough; one frame later the death text is drawn.
		hud.hearts = 0;
		Engine.Frame();
		Assert.True(play.shows("YOU DIED"));
		// Two "loaded scene 2" lines give three split pieces: the initial load plus one reload
		// within 3 s.
		Assert.True(play.until(() => play.said.Split("loaded scene 2").Length == 3, 3));
	}

	[Fact]
	public void aHardFireballHitsOnceAndASlowOneDoesNothing(){
		play.start(2);
		Engine.Run(0.2f);
		// A fireball spawned at the hero's start point costs nothing while he walks on an ordinary
		// surface, so three hearts remain.
		Object.Instantiate(controller.fire, new Vector3(0, 2, -70), hero.rotation);
		Engine.Run(0.5f);
		Assert.Equal(3, hud.hearts);
		// Forcing the lava surface and jumping makes the fireball hit: one heart goes, the hero is
		// flagged as hit and thrown upward, and an explosion clone appears.
		controller.stepSound = "lava";
		Engine.Tap(200, 240);
		Assert.True(play.until(() => hud.hearts == 2, 3));
		Assert.True(controller.isHit && hero.rigidbody.velocity.y > 0);
		Engine.Run(0.3f);
		Assert.True(GameObject.Find("explosion(Clone)"));
		Assert.Equal(3, hero.childCount);
	}

	[Fact]
	public void aFlameCostsOneHeartAHitAndPushesBack(){
		play.start(2);
		place(44);
		tilt(0.3f);
		// Running forward from z 44 meets a flame. The hero is pushed toward -z, and after 0.3 s
		// more he has still lost only one heart.
		Assert.True(play.until(() => hud.hearts < 3, 2));
		Assert.True(hero.rigidbody.velocity.z < 0);
		Engine.Run(0.3f);
		Assert.Equal(2, hud.hearts);
	}

	[Fact]
	public void hudCountsCoinsAndHeartsAndPauses(){
		play.start(2);
		tilt(0.3f);
		Engine.Run(2);
		Assert.True(hud.coins > 0);
		Assert.Contains("sound coinSound", play.said);
		// The HUD draws the coin count over the quota of 10 and the heart count 3.
		Assert.True(play.shows(hud.coins + "/10") && play.shows("3"));
		// arrowBack pauses: the hero's z must not change over a whole second until Resume Game.
		play.tap("arrowBack");
		float z = hero.position.z;
		Engine.Run(1);
		Assert.Equal(z, hero.position.z);
		play.tap("Resume Game");
		Engine.Run(0.2f);
		Assert.True(hero.position.z > z);
		play.tap("arrowBack");
		play.tap("Quit Level");
		Assert.Equal("map", Application.loadedLevelName);
	}

	[Fact]
	public void theEndNeedsTheCoinQuota(){
		play.start(2);
		hud.coins = 3;
		// z 58 is the level's end. With 3 coins the quota message appears and time stops until OK
		// restores timeScale 1.
		place(58);
		Assert.True(play.shows("You must have at least 10 coins"));
		Assert.Equal(0, Time.timeScale);
		play.tap("OK");
		Assert.Equal(1, Time.timeScale);
		hud.coins = 10;
		// Going back to z 40 first makes the hero arrive at z 58 anew. With 10 coins the level
		// ends, saves completion and coins for level 2, flags an unlock and returns to the map.
		place(40);
		place(58);
		Assert.Equal("map", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("level2"));
		Assert.Equal(10, PlayerPrefs.GetInt("coins2"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevel"));
	}

	[Fact]
	public void slayingTheDragonWinsTheGame(){
		play.start(6);
		place(50);
		Engine.Tap(600, 240);
		Engine.Run(0.5f);
		Assert.Equal(7, play.find<dragon>("dragon").lives);
		// With 7 dragon lives left, the single red bar is drawn 560 wide.
		Assert.Equal(560, GUI.record.Single(c => c.Item3 == "red").Item2.width);
		// Setting one life left makes the next right tap the killing blow.
		play.find<dragon>("dragon").lives = 1;
		Engine.Tap(600, 240);
		Engine.Run(2);
		Assert.Contains("sound victorySound", play.said);
		Assert.False(GameObject.Find("music"));
		Assert.True(play.shows("YOU WON"));
		Assert.True(play.until(() => play.shows("You are victorious"), 10));
		Assert.True(play.find<Light>("Directional light").intensity > 4.9f);
		Assert.Equal(1, PlayerPrefs.GetInt("level6"));
		play.tap("OK");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void theSpotlightFollowsTheHero(){
		play.start(2);
		tilt(0.3f);
		Engine.Run(1);
		tilt(0);
		Engine.Run(0.2f);
		Transform light = GameObject.Find("Spotlight").transform;
		// After the hero stops, the spotlight sits at x 5 with the hero's y and z.
		Assert.True(Vector3.Distance(new Vector3(5, hero.position.y, hero.position.z), light.position) < 0.01f);
	}

	[Fact]
	public void theTutorialFreezesTheGameAtEachPromptUntilOK(){
		play.start(1);
		// Scene 1 shows these prompts in this order. While a prompt is up, the hero cannot move.
		// After OK and a tilt, the same prompt must not come back frozen within 0.1 s.
		foreach (string prompt in new[]{"Tilt your screen", "Tap the left side", "You need to collect", "Tap the right side"}){
			Assert.True(play.until(() => play.shows(prompt), 8));
			float z = hero.position.z;
			Engine.Run(0.5f);
			Assert.Equal(z, hero.position.z);
			play.tap("OK");
			tilt(0.3f);
			Assert.False(play.until(() => Time.timeScale == 0 && play.shows(prompt), 0.1f));
		}
	}
}
