// Each level's objective flow to the clear, then the world's objects: enemy AI, tank, convoy, doors, drum, camera, touch, minimap, scenery, editor tools.
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Plays each level scene through a Play by standing the player at fixed points, firing, planting
/// bombs and walking into areas. It then checks the objective line, the short note, and whether the
/// popup reads LEVEL CLEAR or GAME OVER. The later tests load levels 1 and 4 to check single
/// objects: positions, animator parameters, health and printed sounds after timed waits. Every move
/// is followed by a Wait, because triggers, timers and AI act only as time passes. Touch input goes
/// through the pads' pointer handlers plus fake touches, both keyed by the same finger id.
/// </summary>
public class WorldTests
{
	/// <summary>
	/// KillAll visits these firing points in order, and the kill-all levels clear their enemies
	/// from these four.
	/// </summary>
	static readonly Vector3[] Posts = { new Vector3(0, 1, 0), new Vector3(60, 1, 140), new Vector3(-60, 1, 140), new Vector3(-60, 1, 200) };

	static void KillAll(Play p)
	{
		foreach (var v in Posts)
		{
			p.Move("Player", v.x, v.y, v.z);
			p.Call("Canvas", "FireBegin");
			// The player fires for one second at each point, then releases the trigger and reloads
			// before moving to the next.
			p.Wait(1);
			p.Call("Canvas", "FireEnd");
			p.Call("Canvas", "Reloading");
		}
		// Lets the objective react to the last death before the caller reads it.
		p.Wait(0.1f);
	}

	/// <summary>
	/// Moves the player at height 1, then waits so that area triggers fire.
	/// </summary>
	static void Go(Play p, float x, float z) { p.Move("Player", x, 1, z); p.Wait(0.1f); }
	/// <summary>
	/// Bomb sites lie along z = -50 unless another z is given; ActionButton plants the bomb where
	/// the player stands.
	/// </summary>
	static void Plant(Play p, float x, float z = -50) { p.Move("Player", x, 1, z); p.Call("Canvas", "ActionButton"); p.Wait(0.1f); }
	static string Shown(Play p) { return p.Text("ObjDisplayText"); }
	/// <summary>
	/// The same popup ends the level either way; Cleared and GameOver tell the two cases apart by
	/// its text.
	/// </summary>
	static bool Over(Play p) { return p["levelClearPopUp"].activeSelf; }
	static void Cleared(Play p) { Assert.Equal("LEVEL CLEAR", p.Text("levelClearPopUpText")); }
	static void GameOver(Play p) { Assert.Equal("GAME OVER", p.Text("levelClearPopUpText")); }
	/// <summary>
	/// Positions within 0.05 units count as equal, and the actual value goes into the failure
	/// message.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.05f, actual.ToString()); }
	static bool Aims(Play p, string enemy) { return p.Get<Animator>(enemy).GetBool("Aim"); }

	static void Note(Play p, string text)
	{
		p.Call("Objectives", "getText");
		Assert.Equal(text, p.Text("ObjectiveNote"));
		// The note must still be up at 1.9 seconds and gone by 2.
		p.Wait(1.9f);
		Assert.True(p["ObjectiveNote"].activeSelf);
		p.Wait(0.1f);
		Assert.False(p["ObjectiveNote"].activeSelf);
	}

	static void Drag(Play p, string pad, float dx, float dy, int finger = 0)
	{
		// The pointer events and the touches share one finger id, so a pad follows only that
		// finger.
		var d = new PointerEventData { pointerId = finger };
		foreach (var h in p[pad].GetComponents<IPointerDownHandler>()) h.OnPointerDown(d);
		// The touch begins at screen point (640, 360), moves by (dx, dy) and ends there, with 0.05
		// s per phase.
		foreach (var (phase, x, y) in new[] { (TouchPhase.Began, 640f, 360f), (TouchPhase.Moved, 640 + dx, 360 + dy), (TouchPhase.Ended, 640 + dx, 360 + dy) })
		{
			Input.SetTouch(finger, phase, new Vector2(x, y));
			p.Wait(0.05f);
		}
		foreach (var h in p[pad].GetComponents<IPointerUpHandler>()) h.OnPointerUp(d);
	}

	/// <summary>
	/// After the kills, level 7 shows no objective line, yet its note still reads the objective.
	/// </summary>
	[Theory]
	[InlineData(1, "Find the path to underground tunnels", "Find the path to underground tunnels")]
	[InlineData(2, "Find path to the hospital", "Find path to the hospital")]
	[InlineData(7, "", "Clear the City by Eliminating the Enemies")]
	[InlineData(9, "Reach the Gate", "Reach the Gate")]
	[InlineData(10, "Find General Shaka", "Find General Shaka")]
	[InlineData(12, "Find the Server Room", "Find the Server Room")]
	[InlineData(15, "Reach the Gate", "Reach the Gate")]
	public void KillAllThenArea(int level, string shown, string note)
	{
		using (var p = new Play(level))
		{
			KillAll(p);
			Assert.Equal(shown, Shown(p));
			Note(p, note);
			// Levels 1 and 10 also check that the right door, triggered at (-18, -80), has swung
			// to 270 degrees.
			if (level == 1 || level == 10)
			{
				Go(p, -18, -80);
				p.Wait(1);
				Assert.Equal(270, p["DoorR"].transform.eulerAngles.y, 1);
			}
			Assert.False(Over(p));
			// (40, -50) is the exit area in each of these levels.
			Go(p, 40, -50);
			Cleared(p);
		}
	}

	[Fact]
	public void Level9GateCountsOnlyAfterTheKills()
	{
		using (var p = new Play(9))
		{
			// Standing in the exit before the kills leaves the level running; once KillAll ends,
			// the level clears without a walk back.
			Go(p, 40, -50);
			Assert.False(Over(p));
			KillAll(p);
			Cleared(p);
		}
	}

	[Theory]
	[InlineData(4, "General Shaka is dealing in chemical weapons codenamed 'Nova-6'. Find 'Nova 6'")]
	[InlineData(5, "Find a way out")]
	[InlineData(13, "Infiltrate the Nuclear Reactor Zone")]
	[InlineData(20, null)]
	public void AreaOnly(int level, string note)
	{
		using (var p = new Play(level))
		{
			// Level 20 has no note to check and only needs the exit.
			if (note != null) Note(p, note);
			Assert.False(Over(p));
			Go(p, 40, -50);
			Cleared(p);
		}
	}

	[Theory]
	[InlineData(3, "Search for intel")]
	[InlineData(8, "Search for Intel")]
	public void KillAllIntelThenArea(int level, string shown)
	{
		using (var p = new Play(level))
		{
			// The intel appears only after every enemy is dead.
			Assert.False(p["Intel"].activeSelf);
			KillAll(p);
			Assert.Equal(shown, Shown(p));
			Note(p, shown);
			Assert.True(p["Intel"].activeSelf);
			// Entering the exit before the intel is taken does not clear the level.
			Go(p, 40, -50);
			Assert.False(Over(p));
			Go(p, 60, -80);
			// Taking the intel at (60, -80) hides it, and the next visit to the exit clears the
			// level.
			p.Call("IntelTrigger", "getIntel");
			Assert.False(p["Intel"].activeSelf);
			Go(p, 40, -50);
			Cleared(p);
		}
	}

	[Fact]
	public void Level6KillAllThenTwoBombs()
	{
		using (var p = new Play(6))
		{
			Note(p, "Eliminate the enemies");
			// Bomb1 stays hidden until the enemies are dead.
			Assert.False(p["Bomb1"].activeSelf);
			KillAll(p);
			Assert.Equal("Plant a bomb at each tank", Shown(p));
			Note(p, "Plant a bomb at each tank");
			// The sites are at x = -40 and x = -60; the first plant leaves one bomb.
			Plant(p, -40);
			Assert.Equal("Plant the remaining 1 Bomb", Shown(p));
			Plant(p, -60);
			Cleared(p);
		}
	}

	[Fact]
	public void Level14ThreeBombs()
	{
		using (var p = new Play(14))
		{
			Assert.Equal("Plant 3 Bombs at Each Reactor", Shown(p));
			Note(p, "Plant 3 Bombs at Each Reactor");
			// Walking onto a site without pressing the action button plants nothing.
			Go(p, -40, -50);
			Assert.Equal("Plant 3 Bombs at Each Reactor", Shown(p));
			Plant(p, -40);
			Assert.Equal("Plant Remaining 2 Bombs", Shown(p));
			Plant(p, -60);
			Assert.Equal("Plant Remaining 1 Bomb", Shown(p));
			Plant(p, -80);
			Cleared(p);
		}
	}

	[Fact]
	public void Level18FiveBombsThenAreaWithin90Seconds()
	{
		using (var p = new Play(18))
		{
			Note(p, "Plant the bombs in 90 seconds");
			// The note took 2 seconds, so the 90-second timer reads 88.
			Assert.Equal("88", p.Text("Timer"));
			string[] remaining = { "Plant the remaining 4 Bombs", "Plant the remaining 3 Bombs", "Plant the remaining 2 Bombs", "Plant the remaining 1 Bomb", "Find a way out" };
			for (int i = 0; i < 5; i++)
			{
				// The sites are at x = -40, -60, -80, -100 and -120; the fifth plant switches the
				// objective to the way out.
				Plant(p, -40 - 20 * i);
				Assert.Equal(remaining[i], Shown(p));
			}
			// The timer panel closes once all five bombs are down.
			Assert.False(p["TimerPanel"].activeSelf);
			Go(p, 40, -50);
			Cleared(p);
			// the note's click, then one prompt's a bomb and one for the way out
			Assert.Equal(7, p.Count("sound: ButtonClickSound"));
		}
	}

	[Fact]
	public void Level11KillAllThenGeneral()
	{
		using (var p = new Play(11))
		{
			Assert.False(p["General"].activeSelf);
			KillAll(p);
			Assert.Equal("Eliminate General Shaka", Shown(p));
			Note(p, "Eliminate General Shaka");
			Assert.False(Over(p));
			// Firing for one second from (0, 1, 230) clears the level, so the general's death ends
			// it.
			p.Move("Player", 0, 1, 230);
			p.Call("Canvas", "FireBegin");
			p.Wait(1);
			Cleared(p);
		}
	}

	[Fact]
	public void Level16ThreeAreasInTurn()
	{
		using (var p = new Play(16))
		{
			Assert.Equal("Find WarHeads", Shown(p));
			// The areas count only in turn: entering x = 80 before x = 60 changes nothing.
			Go(p, 80, -50);
			Assert.Equal("Find WarHeads", Shown(p));
			Go(p, 60, -50);
			Assert.Equal("WarHeads are missing. Access Server room to find its location", Shown(p));
			Note(p, Shown(p));
			Go(p, 80, -50);
			Assert.Equal("WarHeads on its way to another location. Escape the Place", Shown(p));
			Assert.False(Over(p));
			Go(p, 100, -50);
			Cleared(p);
		}
	}

	[Fact]
	public void Level17GrenadesOnly()
	{
		using (var p = new Play(17, ("AimXSensitivity", 75), ("AimYSensitivity", 75)))
		{
			Note(p, "Eliminate the enemies using Grenades.");
			// In this level the magazine label reads 0/0.
			Assert.Equal("0/0", p.Text("MagazineAmountText"));
			Input.PressKey(KeyCode.H);
			p.Call("Canvas", "AimToggle");
			// With aiming on, a 7-pixel downward drag pitches the camera down before the throws.
			Drag(p, "AimPad", 0, -7);
			foreach (var v in Posts)
			{
				p.Move("Player", v.x, v.y, v.z);
				p.Wait(0.05f);
				// The player throws from each point, then steps back to (0, 1, -100) and waits 2 s
				// before the next point.
				p.Call("Canvas", "GrenadeUse");
				p.Wait(0.1f);
				p.Move("Player", 0, 1, -100);
				p.Wait(2);
			}
			Cleared(p);
		}
	}

	[Fact]
	public void Level19BombStopsConvoyThenKillAllThenRetrieve()
	{
		using (var p = new Play(19))
		{
			Note(p, "Plant the Bomb at Designated Position");
			// The designated bomb site here is at (-200, 100).
			Plant(p, -200, 100);
			Assert.Equal("Detonate the Tank to Stop the Convoy from Reaching Destination", Shown(p));
			p.Move("Player", 0, 1, 0);
			// Within 64 s the bomb has stopped the convoy near z = 95 with one explosion, and the
			// objective has moved on to the kills.
			p.Wait(64);
			Assert.Equal("Kill all Enemies", Shown(p));
			Assert.Equal(95, p["Convoy"].transform.position.z, 0);
			Assert.Equal(1, p.Count("sound: bombExplosion"));
			KillAll(p);
			Assert.Equal("Retrieve WarHeads", Shown(p));
			Note(p, "Retrieve WarHeads");
			// The warheads are retrieved at (120, -50).
			Go(p, 120, -50);
			Cleared(p);
		}
	}

	[Fact]
	public void Level18TimerRunsOut()
	{
		using (var p = new Play(18))
		{
			// At 89 s the level is still running; by 91 s the timer has ended it.
			p.Wait(89);
			Assert.False(Over(p));
			p.Wait(2);
			GameOver(p);
		}
	}

	[Fact]
	public void Level19ConvoyReachesGate()
	{
		using (var p = new Play(19))
		{
			// Between 195 and 201 s the convoy reaches the gate, the gate animation opens and the
			// game ends.
			p.Wait(195);
			Assert.False(Over(p));
			p.Wait(6);
			Assert.Equal(1, p.Get<Animator>("Gate").GetFloat("Animation1"));
			GameOver(p);
		}
	}

	/// <summary>
	/// Enemy1 and Enemy4 are tested while the player fires, Enemy4 with the player raised to height
	/// 1.75; Enemy3 notices the player at (-60, 1, 130) without a shot.
	/// </summary>
	[Theory]
	[InlineData("Enemy1", 0, 1, 0, true)]
	[InlineData("Enemy3", -60, 1, 130, false)]
	[InlineData("Enemy4", 0, 1.75f, 0, true)]
	public void EnemyDetectsByHitAreaOrDeaths(string enemy, float x, float y, float z, bool fire)
	{
		using (var p = new Play(1))
		{
			// The first wait confirms that the enemy is not aiming before the player acts.
			p.Wait(0.3f);
			Assert.False(Aims(p, enemy));
			p.Move("Player", x, y, z);
			if (fire) p.Call("Canvas", "FireBegin");
			p.Wait(0.3f);
			Assert.True(Aims(p, enemy));
		}
	}

	[Fact]
	public void EnemyDetectsByDistanceOnlyInRangeWithLineOfSight()
	{
		using (var p = new Play(1))
		{
			// At (60, 40) Enemy2 does not react.
			Go(p, 60, 40);
			p.Wait(0.3f);
			Assert.False(Aims(p, "Enemy2"));
			// The drum at (60, 1, 120) blocks the line of sight from (60, 80), so Enemy2 still
			// ignores the player.
			p.Move("OilDrum", 60, 1, 120);
			Go(p, 60, 80);
			p.Wait(0.3f);
			Assert.False(Aims(p, "Enemy2"));
			// Moving only the drum aside is enough for Enemy2 to aim, since the player has not
			// moved.
			p.Move("OilDrum", -40, 1, 40);
			p.Wait(0.3f);
			Assert.True(Aims(p, "Enemy2"));
		}
	}

	[Fact]
	public void EnemyTurnsFiresAndTogglesStandingPoints()
	{
		using (var p = new Play(1))
		{
			Go(p, 60, 80);
			// After 10.5 s Enemy2 faces yaw 180 and has moved past z = 161.
			p.Wait(10.5f);
			var e = p["Enemy2"].transform;
			var s = p.Get<SoldierBehaviour>("Enemy2");
			Assert.Equal(180, e.eulerAngles.y, 1);
			Assert.True(e.position.z > 161);
			// it faces the player also while it walks away from it: every shot hits
			Assert.Equal(s.TotalShotsFired, s.OnTargetShots);
			// Each hit takes 3 health from the player's 100.
			Assert.Equal(100 - 3 * s.TotalShotsFired, p.Get<SoldierBehaviour>("Player").Health);
			Assert.Contains("sound: ak47GunShot", p.Output);
		}
	}

	[Fact]
	public void TankFiresOnLAndKillsThePlayerInRange()
	{
		using (var p = new Play(1))
		{
			// The L key fires the tank: its muzzle flash appears within 0.05 s and is gone before
			// 0.65 s, and no firing sound is printed at the start position.
			Input.PressKey(KeyCode.L);
			p.Wait(0.05f);
			Assert.NotNull(p["TankMuzzleFlash(Clone)"]);
			Assert.DoesNotContain("sound: tankFiring", p.Output);
			p.Wait(0.6f);
			Assert.Null(p["TankMuzzleFlash(Clone)"]);
			// At (0, -150) the tank's shot prints the firing sound and takes all of the player's
			// health.
			Go(p, 0, -150);
			p.Wait(0.5f);
			Assert.Contains("sound: tankFiring", p.Output);
			Assert.True(p.Get<SoldierBehaviour>("Player").Health <= 0);
		}
	}

	[Fact]
	public void ConvoyDrivesAndGateOpensForPlayer()
	{
		using (var p = new Play(1))
		{
			// After 10 s the convoy has reached (-200, 2, 15), and the gate is still shut.
			p.Wait(10);
			Near(new Vector3(-200, 2, 15), p["Convoy"].transform.position);
			Assert.Equal(0, p.Get<Animator>("Gate").GetFloat("Animation1"));
			// With GateR's value set to 2, entering at x = -202 opens the gate.
			p.Get<MainGateBehavior>("GateR").value = 2;
			Go(p, -202, 300);
			Assert.Equal(1, p.Get<Animator>("Gate").GetFloat("Animation1"));
			// the other side's trigger is spent with the first
			Go(p, -196, 300);
			Assert.Equal(1, p.Get<Animator>("Gate").GetFloat("Animation1"));
		}
	}

	[Fact]
	public void DoorsSwingOnceAndTunnelDoorOpensWhileInside()
	{
		using (var p = new Play(4))
		{
			// Of the two door triggers, at x = -18 and x = -22, only the right door swings, and
			// the door sound plays once.
			Go(p, -18, -80);
			p.Wait(1);
			Go(p, -22, -80);
			p.Wait(1);
			Assert.Equal(270, p["DoorR"].transform.eulerAngles.y, 1);
			Assert.Equal(0, p["DoorL"].transform.eulerAngles.y, 1);
			Assert.Equal(1, p.Count("sound: normalDoorOpen"));
			var tunnel = p.Get<Animator>("TunnelDoor");
			// Standing at (0, -80) opens the tunnel door, and stepping out to (0, -60) closes it.
			Go(p, 0, -80);
			p.Wait(1);
			Assert.True(tunnel.GetBool("Open/Close"));
			Assert.Contains("sound: SlidingDoorBegin", p.Output);
			Go(p, 0, -60);
			Assert.False(tunnel.GetBool("Open/Close"));
			Assert.Contains("sound: SlidingDoorEnd", p.Output);
		}
	}

	[Fact]
	public void OilDrumExplodesAtHealthZero()
	{
		using (var p = new Play(4))
		{
			// One second of fire from (-40, 1, 20) destroys the drum, and the player ends with 35
			// health.
			p.Move("Player", -40, 1, 20);
			p.Call("Canvas", "FireBegin");
			p.Wait(1);
			Assert.Null(p["OilDrum"]);
			Assert.Contains("sound: oilTankExplosion", p.Output);
			Assert.Equal(35, p.Get<SoldierBehaviour>("Player").Health);
		}
	}

	[Fact]
	public void CameraFramesTheHeadAndMovesInsideBuildings()
	{
		using (var p = new Play(4))
		{
			var cam = Camera.main;
			Go(p, 20, -80);
			// At (20, -80) the camera sits 2 above and 3 behind the player; at (40, -80) it is 3
			// above and 7 behind.
			Near(new Vector3(20, 3, -83), cam.transform.position);
			Assert.Equal(48, cam.fieldOfView);
			Assert.Equal(0.3f, cam.nearClipPlane);
			Go(p, 40, -80);
			Near(new Vector3(40, 4, -87), cam.transform.position);
		}
	}

	[Fact]
	public void TouchTurnsThePlayerAndAimsOnlyWhileAiming()
	{
		using (var p = new Play(4, ("AimXSensitivity", 75), ("AimYSensitivity", 75)))
		{
			// At sensitivity 75, a 90-pixel drag turns the player 90 degrees.
			Drag(p, "LookPad", 90, 0);
			Assert.Equal(90, p["Player"].transform.eulerAngles.y, 1);
			// Without aiming, the aim pad leaves the camera at (0, 90, 0).
			Drag(p, "AimPad", 20, -7);
			Near(new Vector3(0, 90, 0), Camera.main.transform.eulerAngles);
			p.Call("Canvas", "AimToggle");
			// While aiming, each pixel turns the camera 1.5 degrees: 7 px down gives pitch 10.5,
			// and 20 px right turns the yaw from 90 to 120.
			Drag(p, "AimPad", 20, -7);
			Assert.Equal(10.5f, Camera.main.transform.eulerAngles.x, 1);
			Assert.Equal(120, Camera.main.transform.eulerAngles.y, 1);
			// the second finger alone: its id is not its index among the touches
			Drag(p, "LookPad", 90, 0, 1);
			// The second finger adds 90 + 30 to the yaw, reaching 240, and doubles the pitch to
			// 21.
			Drag(p, "AimPad", 20, -7, 1);
			Assert.Equal(21, Camera.main.transform.eulerAngles.x, 1);
			Assert.Equal(240, Camera.main.transform.eulerAngles.y, 1);
		}
	}

	[Fact]
	public void MinimapPlacesEnemyIconsAndDropsDisabledOnes()
	{
		using (var p = new Play(1))
		{
			var map = p["MiniMap"].transform;
			Go(p, 10, 0);
			// The minimap holds one icon for each active enemy, four here.
			Assert.Equal(4, map.childCount);
			Near(new Vector3(-5, 10, 0), map.GetChild(0).localPosition);
			p["Enemy1"].SetActive(false);
			// Disabling an enemy removes its icon after one short wait.
			p.Wait(0.05f);
			Assert.Equal(3, map.childCount);
		}
	}

	[Fact]
	public void OceanAndCircleAnimate()
	{
		using (var p = new Play(4))
		{
			// After 0.1 s the ocean shows its Ocean3 texture, and the circle's offset has scrolled
			// to 0.0035.
			p.Wait(0.1f);
			Assert.Equal("Ocean3", p.Get<MeshRenderer>("Ocean").material.mainTexture.name);
			Assert.Equal(0.0035f, p.Get<MeshRenderer>("Circle").material.mainTextureOffset.x, 5);
		}
	}

	[Fact]
	public void EditorToolsNotePositionAddWallsAndDrawGizmo()
	{
		using (var p = new Play(4))
		{
			var marker = p.Get<Position>("Marker");
			p.Move("Marker", 1, 2, 3);
			// positionNoted stores the marker's position (1, 2, 3), and positionApplied after a
			// move puts the marker back there.
			marker.positionNoted = true;
			p.Wait(0.05f);
			p.Move("Marker", 7, 7, 7);
			marker.positionApplied = true;
			p.Wait(0.05f);
			Near(new Vector3(1, 2, 3), marker.transform.position);
			var wall = p.Get<WallCreator>("Wall");
			// A wall followed by a clockwise corner leaves three children and an angle of 90.
			wall.createWall = true;
			p.Wait(0.05f);
			wall.createClockWiseCorner = true;
			p.Wait(0.05f);
			Assert.Equal(3, wall.transform.childCount);
			Near(new Vector3(300, 0, 304), p["WallPiece(Clone)"].transform.position);
			Assert.Equal(90, wall.angle);
			// The gizmo cube is drawn at the noted position.
			p.Call("Marker", "OnDrawGizmos");
			Assert.Contains("gizmo: cube at (1.00, 2.00, 3.00)", p.Output);
		}
	}
}
