// In-level HUD, shooting, items, menus, game over, level clear and its tally, revive, pickups, intel and weapons (jobs 10-18, 20-24).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds a Play for a numbered scene, optionally seeded with saved PlayerPrefs pairs,
/// drives it with calls on named objects, Input.PressKey and Wait, then checks UI texts, object
/// activity, soldier Health, PlayerPrefs and the printed Output. Fire, Hp and Gun wrap the common
/// steps, and Cleared plays scene 4 up to its level-clear menu for the tally tests.
/// </summary>
public class LevelTests
{
	/// <summary>
	/// Holds fire for s seconds of play, so the rounds spent depend on the wait; a 0.1 s burst
	/// costs one round, taking the text from "30/60" to "29/60".
	/// </summary>
	static void Fire(Play p, float s) { p.Call("Canvas", "FireBegin"); p.Wait(s); p.Call("Canvas", "FireEnd"); }
	static float Hp(Play p, string name) { return p.Get<SoldierBehaviour>(name).Health; }
	/// <summary>
	/// Single throws unless exactly one gun in Guns is active, so every call also checks that only
	/// one gun is shown.
	/// </summary>
	static string Gun(Play p) { return p.Get<WeaponsPlayer>("Player").Guns.Single(g => g.activeSelf).name; }

	/// <summary>
	/// Starting texts per scene: scene 1 has 3 grenades, 1 medic and "30/60"; scene 17 has no ammo
	/// and scene 18 has 20 grenades and 5 medics.
	/// </summary>
	[Theory]
	[InlineData(1, "3", "1", "30/60")]
	[InlineData(17, "0", "1", "0/0")]
	[InlineData(18, "20", "5", "0/0")]
	public void HudShowsCountsHealthAimAndCrouch(int scene, string grenades, string medics, string ammo)
	{
		using (var p = new Play(scene))
		{
			p.Wait(0.05f);
			Assert.Equal(grenades, p.Text("GrenadeAmountText"));
			Assert.Equal(medics, p.Text("MedicAmountText"));
			Assert.Equal(ammo, p.Text("MagazineAmountText"));
			Assert.False(p["FireButton"].activeSelf || p["GrenadeThrowButton"].activeSelf);
			p.Get<SoldierBehaviour>("Player").Health = 60;
			p.Call("Canvas", "AimToggle");
			p.Call("Canvas", "CrouchToggle");
			// Whatever each scene started with, the H key must leave both counts at 4 and the
			// saved GrenadeAmount at 4.
			Input.PressKey(KeyCode.H);
			p.Wait(0.05f);
			// Health 60 out of 100 must show as a fill of 0.6, compared to three decimals.
			Assert.Equal(0.6f, p.Get<Image>("Health").fillAmount, 3);
			Assert.True(p["FireButton"].activeSelf && p["GrenadeThrowButton"].activeSelf);
			Assert.Equal("Crouching", p.Get<Image>("toggleCrouch").sprite.name);
			Assert.Equal("4", p.Text("GrenadeAmountText"));
			Assert.Equal("4", p.Text("MedicAmountText"));
			Assert.Equal(4, PlayerPrefs.GetInt("GrenadeAmount"));
		}
	}

	[Fact]
	public void ShootingHitsKillsAndCountsHeadshots()
	{
		using (var p = new Play(1))
		{
			Fire(p, 0.1f);
			// The first burst from the start position leaves Enemy1 at 77.5 and plays the smg shot
			// sound.
			Assert.Equal(77.5f, Hp(p, "Enemy1"));
			Assert.Equal("29/60", p.Text("MagazineAmountText"));
			Assert.Contains("sound: smgGunShot", p.Output);
			// Raising the player to y 1.75 makes the next burst a killing headshot: one headshot,
			// 5 kill XP, and two on-target shots counted over both bursts.
			p.Move("Player", 0, 1.75f, 0);
			p.Wait(0.05f);
			Fire(p, 0.1f);
			var m = p.Get<InGameCanvasMenuManager>("Canvas");
			Assert.Equal(0, Hp(p, "Enemy1"));
			Assert.Equal(1, m.totalHeadShots);
			Assert.Equal(5, m.TotalKillXp);
			Assert.Equal(2, p.Get<SoldierBehaviour>("Player").OnTargetShots);
		}
	}

	[Fact]
	public void ReloadingFillsTheClipFromMagazines()
	{
		using (var p = new Play(1))
		{
			Fire(p, 0.1f);
			// One shot leaves 29 in the clip; reloading tops it back to 30 and the magazine count
			// drops from 60 to 59 in both the text and the saved MagzineAmount.
			p.Call("Canvas", "Reloading");
			p.Wait(0.05f);
			Assert.Equal("30/59", p.Text("MagazineAmountText"));
			Assert.Equal(59, PlayerPrefs.GetInt("MagzineAmount"));
		}
	}

	[Fact]
	public void ReloadWithNoMagazinesShowsNoAmmoForTwoSeconds()
	{
		using (var p = new Play(1, ("MagzineAmount", 0)))
		{
			// With no magazines, reloading a full clip shows nothing; once the clip is emptied
			// noAmmo must appear, still shown at 1.9 s and gone by 2.1 s.
			p.Call("Canvas", "Reloading");
			Assert.False(p["noAmmo"].activeSelf);
			p.Get<SoldierBehaviour>("Player").bulletsInClip = 0;
			p.Call("Canvas", "Reloading");
			p.Wait(1.9f);
			Assert.True(p["noAmmo"].activeSelf);
			Assert.Equal("0/0", p.Text("MagazineAmountText"));
			p.Wait(0.2f);
			Assert.False(p["noAmmo"].activeSelf);
		}
	}

	[Fact]
	public void MedkitHealsUpTo100AndSavesTheCount()
	{
		using (var p = new Play(1, ("MedicAmount", 2)))
		{
			p.Get<SoldierBehaviour>("Player").Health = 30;
			// From 30 one use must give 75 and a second 100 rather than 120, so healing stops at
			// 100, and the count falls from 2 to 0 in the text and PlayerPrefs.
			p.Call("Canvas", "MedicUse");
			Assert.Equal(75, Hp(p, "Player"));
			p.Call("Canvas", "MedicUse");
			p.Wait(0.05f);
			Assert.Equal(100, Hp(p, "Player"));
			Assert.Equal("0", p.Text("MedicAmountText"));
			Assert.Equal(0, PlayerPrefs.GetInt("MedicAmount"));
		}
	}

	/// <summary>
	/// At full health with one medic, or at 50 with none, neither Health nor the shown count may
	/// change.
	/// </summary>
	[Theory]
	[InlineData(1, 100)]
	[InlineData(0, 50)]
	public void MedkitDoesNothingAtFullHealthOrWithNone(int medics, float health)
	{
		using (var p = new Play(1, ("MedicAmount", medics)))
		{
			p.Get<SoldierBehaviour>("Player").Health = health;
			p.Call("Canvas", "MedicUse");
			p.Wait(0.05f);
			Assert.Equal(health, Hp(p, "Player"));
			Assert.Equal("" + medics, p.Text("MedicAmountText"));
		}
	}

	[Fact]
	public void GrenadeFliesToTheAimPointInTheAirAndExplodes()
	{
		using (var p = new Play(1))
		{
			// From the start position the aim point is in the air at z about 33.3, and the saved
			// count drops from 3 to 2 at once; the label, the explosion sound and Enemy1 at 75
			// follow within 2 s.
			p.Call("Canvas", "GrenadeUse");
			var m = p.Get<InGameCanvasMenuManager>("Canvas");
			Assert.True(m.targetinAir);
			Assert.Equal(33.3f, m.Target.z, 1);
			Assert.Equal(2, PlayerPrefs.GetInt("GrenadeAmount"));
			p.Wait(2);
			Assert.Equal("2", p.Text("GrenadeAmountText"));
			Assert.Contains("sound: grenadeExplosion", p.Output);
			Assert.Equal(75, Hp(p, "Enemy1"));
		}
	}

	[Fact]
	public void GrenadeDamageFallsWithRadiusAndCountsASoldierOnce()
	{
		using (var p = new Play(1))
		{
			// Enemies at x 0, 20 and 30 on one line put the aim point on the ground, and after the
			// blast their health must fall off with distance as 0, 35 and 75, while Enemy4, left
			// in place, stays at 100.
			p.Move("Enemy1", 0, 4, 20);
			p.Move("Enemy2", 20, 4, 20);
			p.Move("Enemy3", 30, 4, 20);
			p.Wait(0.05f);
			p.Call("Canvas", "GrenadeUse");
			Assert.False(p.Get<InGameCanvasMenuManager>("Canvas").targetinAir);
			p.Wait(1.2f);
			Assert.Equal(new float[] { 0, 35, 75, 100 }, new[] { "Enemy1", "Enemy2", "Enemy3", "Enemy4" }.Select(n => Hp(p, n)));
		}
	}

	[Fact]
	public void PauseResumeRestartNextLevelAndQuit()
	{
		using (var p = new Play(18))
		{
			// Pausing must stop time, swap hud for pauseMenu and show the video ad; resuming sets
			// timeScale back to 1.
			p.Call("Canvas", "PauseButton");
			p.Wait(0.05f);
			Assert.Equal(0, Time.timeScale);
			Assert.True(p["pauseMenu"].activeSelf);
			Assert.False(p["hud"].activeSelf);
			Assert.Contains("ad: shown video", p.Output);
			p.Call("Canvas", "ResumeButton");
			Assert.Equal(1, Time.timeScale);
			Assert.True(p["hud"].activeSelf && !p["pauseMenu"].activeSelf);
			// The Canvas call named timeScale must leave Time.timeScale at 0; QuitButton later
			// must set it back to 1 before loading scene 0.
			p.Call("Canvas", "timeScale");
			Assert.Equal(0, Time.timeScale);
			p.Call("Canvas", "NextLevelPanel", p["levelClearMenu"]);
			Assert.True(p["levelClearMenu"].activeSelf);
			// Restart reloads scene 18, so with the first load its line is printed twice; the two
			// NextLevelButton presses give two scene 19 lines.
			p.Call("Canvas", "RestartButton");
			p.Wait(0.05f);
			Assert.Equal(2, p.Count("scene: Level18 (18)"));
			p.Call("Canvas", "NextLevelButton");
			p.Wait(0.05f);
			p.Call("Canvas", "NextLevelButton");
			p.Wait(0.05f);
			Assert.Equal(2, p.Count("scene: Level19 (19)"));
			p.Call("Canvas", "timeScale");
			p.Call("Canvas", "QuitButton");
			p.Wait(0.05f);
			Assert.Equal(1, Time.timeScale);
			Assert.Contains("scene: MainMenu (0)", p.Output);
		}
	}

	[Fact]
	public void GameOverShowsPopupThenMenuAndSavesXpButNoCoins()
	{
		using (var p = new Play(1, ("Coins", 70)))
		{
			// The burst comes first so a shot is counted; Health 0 must then show GAME OVER, hide
			// hud and set the Canvas animator's change trigger.
			Fire(p, 0.1f);
			p.Get<SoldierBehaviour>("Player").Health = 0;
			p.Wait(0.05f);
			Assert.Equal("GAME OVER", p.Text("levelClearPopUpText"));
			Assert.False(p["hud"].activeSelf);
			Assert.True(p.Get<Animator>("Canvas").GetTrigger("change"));
			p.Call("Canvas", "OnLevelClearGameOverMenu");
			p.Wait(0.05f);
			Assert.True(p["gameOverMenu"].activeSelf);
			Assert.False(p["levelClearMenu"].activeSelf);
			Assert.Contains("sound: GameOverSound", p.Output);
			// Game over saves 100 XP but leaves the seeded 70 coins; after a key and 2 s the tally
			// shows 100 XP, an empty coin label, and only the XP multiplier animator is triggered.
			Assert.Equal(100, PlayerPrefs.GetInt("XPLevel"));
			Assert.Equal(70, PlayerPrefs.GetInt("Coins"));
			Input.PressKey(KeyCode.I);
			p.Wait(2);
			Assert.Equal("100 XP", p.Text("TotalXP"));
			Assert.Equal("", p.Text("Coins"));
			Assert.True(p.Get<Animator>("accuracyXpXPMultiplier").GetTrigger("on"));
			Assert.False(p.Get<Animator>("accuracyXpDollarMultiplier").GetTrigger("on"));
		}
	}

	[Fact]
	public void LevelClearShowsPopupThenMenuAndSavesXpCoinsAndUnlock()
	{
		using (var p = new Play(4))
		{
			// After one burst, walking to (40, 1, -50) clears scene 4: saved XP, coins and
			// unlocked levels must become 100, 1000 and 5, with the clear sound, the banner
			// removed and the video ad shown.
			Fire(p, 0.1f);
			p.Move("Player", 40, 1, -50);
			p.Wait(0.1f);
			Assert.Equal("LEVEL CLEAR", p.Text("levelClearPopUpText"));
			Assert.False(p["hud"].activeSelf);
			p.Call("Canvas", "OnLevelClearGameOverMenu");
			Assert.True(p["levelClearMenu"].activeSelf);
			Assert.Equal(new[] { 100, 1000, 5 }, new[] { "XPLevel", "Coins", "LevelsUnlocked" }.Select(k => PlayerPrefs.GetInt(k)));
			Assert.Contains("sound: LevelClearSound", p.Output);
			Assert.Contains("ad: banner destroyed", p.Output);
			Assert.Contains("ad: shown video", p.Output);
		}
	}

	/// <summary>
	/// Plays scene 4 to its level-clear menu with the raised burst first, so the tally has one kill
	/// and one headshot, and returns right after the menu call so callers can time the tally.
	/// </summary>
	static Play Cleared(params (string, int)[] saved)
	{
		var p = new Play(4, saved);
		p.Move("Player", 0, 1.75f, 0);
		p.Wait(0.05f);
		Fire(p, 0.1f);
		p.Move("Player", 40, 1, -50);
		p.Wait(0.1f);
		p.Call("Canvas", "OnLevelClearGameOverMenu");
		return p;
	}

	[Fact]
	public void TallyCountsKillsHeadshotsAccuracyXpAndCoinsInTurn()
	{
		using (var p = Cleared())
		{
			// Rows fill in turn: kills by 0.1 s, headshots by 0.3 s, accuracy by 0.5 s.
			p.Wait(0.1f);
			Assert.Equal("1 / 4", p.Text("killXpAmount"));
			Assert.Equal("", p.Text("headShotXpAmount"));
			p.Wait(0.2f);
			Assert.Equal("1", p.Text("headShotXpAmount"));
			Assert.Equal("", p.Text("accuracyXpAmount"));
			p.Wait(0.2f);
			Assert.Equal("100%", p.Text("accuracyXpAmount"));
			Assert.Equal("", p.Text("TotalXP"));
			p.Wait(0.5f);
			// At 1.0 s the total XP is still climbing in steps of three below 120; at 2.5 s it
			// reads 120 while coins are mid-count, and coins reach 1200 only by 7 s.
			int xp = int.Parse(p.Text("TotalXP").Replace(" XP", ""));
			Assert.True(xp > 0 && xp < 120 && xp % 3 == 0);
			Assert.Equal("", p.Text("Coins"));
			p.Wait(1.5f);
			Assert.Equal("120 XP", p.Text("TotalXP"));
			Assert.Matches(@"^\d+ \$$", p.Text("Coins"));
			Assert.NotEqual("1200 $", p.Text("Coins"));
			p.Wait(4.5f);
			Assert.Equal("1200 $", p.Text("Coins"));
		}
	}

	[Fact]
	public void TallyEndsOnATotalXpThatIsNoStepOfThree()
	{
		using (var p = new Play(4))
		{
			// A 1 s burst, then the exit: after 12 s the total must read 76, which is no multiple
			// of three, so the count has to stop on the exact total; the XP slider holds the same
			// 76.
			Fire(p, 1);
			p.Move("Player", 40, 1, -50);
			p.Wait(12);
			Assert.Equal("76 XP", p.Text("TotalXP"));
			Assert.Equal(76, p.Get<Slider>("XPSlider").value);
		}
	}

	[Fact]
	public void TallySkipsOnAnyKeyAndNeverLowersLevelsUnlocked()
	{
		using (var p = Cleared(("LevelsUnlocked", 10)))
		{
			Input.PressKey(KeyCode.I);
			p.Wait(1.2f);
			Assert.Equal("120 XP", p.Text("TotalXP"));
			Assert.Equal("1200 $", p.Text("Coins"));
			Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));
		}
	}

	[Fact]
	public void SecondReviveHidesTheButtonAndThereIsNoThird()
	{
		using (var p = new Play(1))
		{
			// Each of two deaths must show RewardButton, and watchRewardVideo on Objectives must
			// restore Health to 40 and the hud; after the second the button stays hidden and a
			// third call leaves the player at 0 with GAME OVER.
			for (int i = 0; i < 2; i++)
			{
				p.Get<SoldierBehaviour>("Player").Health = 0;
				p.Wait(0.05f);
				Assert.True(p["RewardButton"].activeSelf);
				p.Call("Objectives", "watchRewardVideo");
				p.Wait(0.05f);
				Assert.Equal(40, Hp(p, "Player"));
				Assert.True(p["hud"].activeSelf);
				Assert.False(p["levelClearPopUp"].activeSelf);
			}
			Assert.Contains("ad: shown rewardedVideo", p.Output);
			Assert.False(p["RewardButton"].activeSelf);
			p.Get<SoldierBehaviour>("Player").Health = 0;
			p.Wait(0.05f);
			Assert.False(p["RewardButton"].activeSelf);
			p.Call("Objectives", "watchRewardVideo");
			p.Wait(0.1f);
			Assert.Equal(0, Hp(p, "Player"));
			Assert.Equal("GAME OVER", p.Text("levelClearPopUpText"));
		}
	}

	/// <summary>
	/// Pickups at x -20, 0 and 20 along z -50 each show MedicButton with their own icon; giveMedic
	/// must raise the starting 1 medic, 60 magazines or 3 grenades to 2, 90 or 6, show the note and
	/// hide the button, and the note clears within 2 s.
	/// </summary>
	[Theory]
	[InlineData(-20, "medic", "MedicAmount", 2, "Medic Collected")]
	[InlineData(0, "magazine", "MagzineAmount", 90, "Ammo Collected")]
	[InlineData(20, "grenades", "GrenadeAmount", 6, "Grenades Collected")]
	public void PickupShowsItsButtonAndGivesItsItem(float x, string icon, string key, int amount, string note)
	{
		using (var p = new Play(1))
		{
			p.Move("Player", x, 1, -50);
			p.Wait(0.1f);
			Assert.True(p["MedicButton"].activeSelf);
			Assert.Equal(icon, p.Get<Image>("MedicButton").sprite.name);
			p.Call("Player", "giveMedic");
			Assert.Equal(amount, PlayerPrefs.GetInt(key));
			Assert.Equal(note, p.Text("PickupNoteText"));
			Assert.False(p["MedicButton"].activeSelf);
			p.Wait(2);
			Assert.False(p["PickupNote"].activeSelf);
			Assert.Equal("", p.Text("PickupNoteText"));
		}
	}

	[Fact]
	public void IntelTriggerOffersTheButtonAndGetIntelSecuresIt()
	{
		using (var p = new Play(3))
		{
			// All four enemies are killed before the player walks to the intel trigger; getIntel
			// must change the button text and hide Intel, and the button stays shown at 1.9 s and
			// is gone by 2.1 s.
			foreach (var e in new[] { "Enemy1", "Enemy2", "Enemy3", "Enemy4" }) p.Get<SoldierBehaviour>(e).Health = 0;
			p.Wait(0.05f);
			p.Move("Player", 60, 1, -80);
			p.Wait(0.1f);
			Assert.True(p["IntelButton"].activeSelf);
			p.Call("IntelTrigger", "getIntel");
			Assert.Equal("Intel Secured Find a Way out", p.Text("IntelButtonText"));
			Assert.False(p["Intel"].activeSelf);
			p.Wait(1.9f);
			Assert.True(p["IntelButton"].activeSelf);
			p.Wait(0.2f);
			Assert.False(p["IntelButton"].activeSelf);
		}
	}

	[Fact]
	public void DamageIndicatorTurnsTowardTheShooterAndFades()
	{
		using (var p = new Play(1))
		{
			Assert.Equal(0, p.Get<Image>("DamageDirection").color.a);
			// Moving the player to z 160 puts it under fire: within 0.3 s it loses health, the
			// indicator is over 0.6 opaque and turned 90 degrees about z, and with Enemy2 dead it
			// fades below 0.5 within a second.
			p.Move("Player", 0, 1, 160);
			p.Wait(0.3f);
			Assert.True(Hp(p, "Player") < 100);
			Assert.True(p.Get<Image>("DamageDirection").color.a > 0.6f);
			Assert.Equal(90, p["DamageDirection"].transform.eulerAngles.z, 1);
			p.Get<SoldierBehaviour>("Enemy2").Health = 0;
			p.Wait(1);
			Assert.True(p.Get<Image>("DamageDirection").color.a < 0.5f);
		}
	}

	[Fact]
	public void EnemyHealthBarShowsHealthAndFacesThePlayer()
	{
		using (var p = new Play(1))
		{
			// Health 40 must show as a 0.4 fill, and with the player at (-30, 1, 160) the bar's
			// forward must point almost along +x.
			p.Get<SoldierBehaviour>("Enemy3").Health = 40;
			p.Move("Player", -30, 1, 160);
			p.Wait(0.05f);
			Assert.Equal(0.4f, p.Get<Image>("Enemy3Health").fillAmount, 3);
			var f = p["Enemy3HealthBar"].transform.forward;
			Assert.True(f.x > 0.9f && Mathf.Abs(f.z) < 0.01f);
		}
	}

	[Fact]
	public void WeaponFromSavedGunWithItsSoundsAndAnimationEventSounds()
	{
		// Saved GunSelected 1 selects the Ak-47, whose 0.1 s burst leaves Enemy1 at 70, against
		// 77.5 for the default gun, with its own shot sound.
		using (var p = new Play(1, ("GunSelected", 1)))
		{
			Assert.Equal("Ak-47", Gun(p));
			Fire(p, 0.1f);
			Assert.Equal(70, Hp(p, "Enemy1"));
			Assert.Contains("sound: ak47GunShot", p.Output);
			// The clip and cocking events on Player must print their sounds in this order, while
			// HeyThere on Player prints nothing and only Enemy3's does; carriage returns are
			// removed so the match does not depend on line endings.
			foreach (var m in new[] { "ClipDetaching", "ClipAttaching", "Cocking", "HeyThere" }) p.Call("Player", m);
			Assert.DoesNotContain("heyThereSound", p.Output);
			p.Call("Enemy3", "HeyThere");
			Assert.Contains("sound: ClipRemoving\nsound: ClipAttaching\nsound: GunCocking\nsound: heyThereSound", p.Output.Replace("\r", ""));
		}
	}

	[Fact]
	public void GunsCycleFromThreeAndAnUnknownGunNameIsSilent()
	{
		using (var p = new Play(1))
		{
			Assert.Equal(3, PlayerPrefs.GetInt("GunSelected"));
			var order = new System.Collections.Generic.List<string> { Gun(p) };
			for (int i = 0; i < 3; i++) { Input.PressKey(KeyCode.I); p.Wait(0.05f); order.Add(Gun(p)); }
			Assert.Equal(new[] { "UMP-45", "AK-74u", "Ak-47", "M4A1 Sopmod" }, order);
			// After renaming UMP-45, the next press comes back to it; it still fires one round but
			// plays no smg sound, so an unmatched gun name stays silent.
			p["UMP-45"].name = "UMP 45";
			Input.PressKey(KeyCode.I);
			p.Wait(0.05f);
			Fire(p, 0.1f);
			Assert.Equal("29/60", p.Text("MagazineAmountText"));
			Assert.DoesNotContain("smgGunShot", p.Output);
		}
	}
}
