// The build's scenes, made as Unity's scene files would hold them: objects, the game's own components and the fields
// that the inspector sets. No game logic here; the scripts do the rest once the engine stand-in runs them.
// Layout: the player at (0,1,0) faces +z; Enemy1 stands 20 ahead; the other enemies are far off to the sides;
// the triggers that a user walks onto ("set Player position ...") lie apart in two rows, z=-50 and z=-80.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Builds each scene's objects when the engine loads a build index; builders share the static sound
/// field, so within a scene Common must run before Enemy.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The SoundManager of the scene built last; set by Common, read by Enemy.
	/// </summary>
	static SoundManager sound;

	// The build: its player settings and its scenes.
	public static void Register()
	{
		Application.companyName = "ExampleStudio";
		Application.bundleIdentifier = "com.example.shooter";
		Engine.RegisterScene(0, "MainMenu", MainMenu);
		// Copies i into n so each lambda keeps its own index; all of them would otherwise see the
		// loop variable's final value, 20.
		for (int i = 1; i <= 19; i++) { int n = i; Engine.RegisterScene(n, "Level" + n, () => Level(n)); }
		// Build index 20 reuses the level builder; objectiveTypes[20] gives it
		// HospitalSceneObjectives.
		Engine.RegisterScene(20, "Hospital", () => Level(20));
	}

	// --- small helpers ---
	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

	static GameObject Obj(string name, Transform parent = null, Vector3 local = default(Vector3), bool active = true)
	{
		var go = new GameObject(name);
		// SetParent with false so the next line's local position is relative to the parent.
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = local;
		go.SetActive(active);
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false, Vector3 center = default(Vector3))
	{
		var b = go.AddComponent<BoxCollider>();
		b.size = size;
		b.center = center;
		b.isTrigger = trigger;
		return b;
	}

	// A trigger that the player walks onto: 4x4 wide, clear of the ground (y 0.1..1.9 at y=1).
	static GameObject Trigger(string name, Vector3 local, Transform parent = null, bool active = true)
	{
		var go = Obj(name, parent, local, active);
		Box(go, V(4, 1.8f, 4), true);
		return go;
	}

	/// <summary>
	/// Its AreaReachedScript latches once a Player-tagged collider enters.
	/// </summary>
	static AreaReachedScript Area(string name, Vector3 p, bool active) { return Trigger(name, p, null, active).AddComponent<AreaReachedScript>(); }

	static GameObject Ui(string name, Transform parent, bool active = true)
	{
		// UI objects get a RectTransform from the start.
		var go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	static Text UiText(string name, Transform parent, string text = "", bool active = true)
	{
		var t = Ui(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image UiImage(string name, Transform parent, bool active = true) { return Ui(name, parent, active).AddComponent<Image>(); }

	static GameObject UiButton(string name, Transform parent, bool active = true)
	{
		// A button is an Image and a Button on one object.
		var go = UiImage(name, parent, active).gameObject;
		go.AddComponent<Button>();
		return go;
	}

	static Slider UiSlider(string name, Transform parent, float min, float max)
	{
		var s = Ui(name, parent).AddComponent<Slider>();
		s.minValue = min;
		s.maxValue = max;
		return s;
	}

	static GameObject Explosion(string name)
	{
		var go = Obj(name);
		go.AddComponent<AudioSource>();
		// Hands the object to Engine.Prefab and returns what that gives back, the value the
		// scripts' explosion fields hold.
		return Engine.Prefab(go);
	}

	// A wall piece or corner: child 0 is where the next piece attaches.
	static GameObject Piece(string name)
	{
		var go = Obj(name);
		// The attach point, 4 ahead along local z.
		Obj(name + "End", go.transform, V(0, 0, 4));
		return Engine.Prefab(go);
	}

	// The object "SoundManager" (music, sounds, ads) and the camera: in every scene.
	static Camera Common(Vector3 cameraPosition)
	{
		var s = Obj("SoundManager");
		s.AddComponent<AudioSource>();
		sound = s.AddComponent<SoundManager>();
		// Every public AudioClip field of SoundManager gets a clip named after the field, so none
		// is left null.
		foreach (var f in typeof(SoundManager).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, new AudioClip(f.Name));
		s.AddComponent<AdsCaller>().gameId = "1000001";
		var cam = Obj("Main Camera", null, cameraPosition);
		// Tagged MainCamera, the tag Unity's Camera.main looks for.
		cam.tag = "MainCamera";
		return cam.AddComponent<Camera>();
	}

	// --- build index 0 ---
	static void MainMenu()
	{
		Common(V(0, 1, -10));
		var canvas = Ui("Canvas", null);
		var mm = canvas.AddComponent<MainMenuCanvasManager>();
		Transform c = canvas.transform;

		var main = Ui("MainMenu", c).transform;
		mm.MainMenu = main.gameObject;
		mm.cashText = UiText("cashText", main);
		mm.Rank = UiText("Rank", main);
		// Slider range 0..500, the same as the level's XPSlider in the tally.
		mm.XP = UiSlider("XP", main, 0, 500);

		mm.MissionMenu = Ui("MissionMenu", c);
		Sprite locked = new Sprite("MissionLocked"), unlocked = new Sprite("MissionUnlocked"), current = new Sprite("MissionCurrent");
		// One button per level scene 1..19, each with an Animator, the three shared sprites and a
		// child text showing its number.
		for (int i = 1; i <= 19; i++)
		{
			var b = UiButton("Mission" + i, mm.MissionMenu.transform);
			b.AddComponent<Animator>();
			var l = b.AddComponent<MissionLockUnlock>();
			l.Locked = locked;
			l.unLocked = unlocked;
			l.Current = current;
			UiText("Mission" + i + "Number", b.transform, "" + i);
		}
		mm.LoadingScreen = Ui("LoadingScreen", c);

		var settings = Ui("SettingMenu", c).transform;
		mm.SettingMenu = settings.gameObject;
		mm.VolumeSlider = UiSlider("VolumeSlider", settings, 0, 100);
		mm.AimXSlider = UiSlider("AimXSlider", settings, 0, 100);
		mm.AimYSlider = UiSlider("AimYSlider", settings, 0, 100);

		var store = Ui("StorePanel", c).transform;
		mm.StorePanel = store.gameObject;
		mm.itemTypePanel = Ui("itemTypePanel", store);
		// The store's subpanels start inactive; the gun detail panel sits inside GunsPanel.
		var gunsPanel = Ui("GunsPanel", store, false).transform;
		mm.GunsPanel = gunsPanel.gameObject;
		var detail = Ui("gunStorePanel", gunsPanel, false).transform;
		mm.gunStorePanel = detail.gameObject;
		var grenades = Ui("grenadeStorePanel", store, false).transform;
		mm.grenadeStorePanel = grenades.gameObject;
		var medics = Ui("medicStorePanel", store, false).transform;
		mm.medicStorePanel = medics.gameObject;

		string[] gunNames = { "AK-74u", "Ak-47", "M4A1 Sopmod", "UMP-45" };
		// Six slots, matched by index in guns and gunsDescription: 0..3 the guns in gunNames
		// order, 4 the grenade, 5 the medic kit.
		mm.guns = new GameObject[6];
		mm.gunsDescription = new GameObject[6];
		for (int i = 0; i < 4; i++)
		{
			mm.guns[i] = UiImage("StoreGun" + (i + 1), detail).gameObject;
			mm.gunsDescription[i] = UiText("StoreGun" + (i + 1) + "Description", detail, gunNames[i]).gameObject;
		}
		mm.guns[4] = mm.grenade = UiImage("grenade", grenades).gameObject;
		mm.gunsDescription[4] = UiText("grenadeDescription", grenades, "Frag grenade").gameObject;
		mm.guns[5] = mm.MedicKit = UiImage("MedicKit", medics).gameObject;
		mm.gunsDescription[5] = UiText("MedicKitDescription", medics, "Medic kit: +45 health").gameObject;
		mm.Grenade = UiText("Grenade", grenades);
		mm.Medic = UiText("Medic", medics);

		// Prices for three bundle sizes per item; the price tag texts below share these indices
		// 0..2.
		mm.pricesGrenades = new[] { 100, 190, 270 };
		mm.pricesMedics = new[] { 150, 280, 400 };
		mm.pricesMagazines = new[] { 50, 95, 135 };
		mm.priceTagsGrenades = new Text[3];
		mm.priceTagsMedics = new Text[3];
		mm.priceTagsMagazines = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			mm.priceTagsGrenades[i] = UiText("GrenadePrice" + (i + 1), grenades);
			mm.priceTagsMedics[i] = UiText("MedicPrice" + (i + 1), medics);
			// Magazine price tags sit in GunsPanel, not in a panel of their own.
			mm.priceTagsMagazines[i] = UiText("MagazinePrice" + (i + 1), gunsPanel);
		}
		mm.RateUsPanel = Ui("RateUsPanel", c, false);

		Obj("TestMainMenu").AddComponent<TestMainMenu>();
		Obj("Gamelinks").AddComponent<Gamelinks>();
		var menuPlayer = Obj("MenuPlayer", null, V(0, 0, 0));
		menuPlayer.AddComponent<Animator>();
		var idle = menuPlayer.AddComponent<PlayerMainMenuIdle>();
		idle.guns = new GameObject[4];
		// Four menu guns at (0,1,0.5), all starting inactive.
		for (int i = 0; i < 4; i++) idle.guns[i] = Obj("MenuGun" + (i + 1), menuPlayer.transform, V(0, 1, 0.5f), false);
	}

	// --- soldiers: the player and the enemies share the body layout ---
	static SoldierBehaviour Soldier(string name, string tag, Vector3 p, float yaw, string[] guns, float[] multipliers, bool active = true)
	{
		var go = Obj(name, null, p, active);
		go.tag = tag;
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		// Body box 1x2x1 centred on the object: y -1 to 1 relative to it.
		Box(go, V(1, 2, 1));
		// Head cube 0.5 at 1.25 spans 1 to 1.5, just above the body box, as a separate collider
		// from it.
		Box(Obj("Head", go.transform, V(0, 1.25f, 0)), V(0.5f, 0.5f, 0.5f));
		go.AddComponent<Animator>();
		var audio = go.AddComponent<AudioSource>();
		var s = go.AddComponent<SoldierBehaviour>();
		var w = go.AddComponent<WeaponsPlayer>();
		w.source = audio;
		// The player passes four multipliers for its four guns, each enemy one for one.
		w.DamageMultiplier = multipliers;
		w.Guns = new GameObject[guns.Length];
		w.RifleBulletFiringPositions = new GameObject[guns.Length];
		for (int i = 0; i < guns.Length; i++)
		{
			// Each gun starts inactive at the body's centre.
			w.Guns[i] = Obj(guns[i], go.transform, default(Vector3), false);
			// in front of the body: a ray that starts inside a box never hits it
			w.RifleBulletFiringPositions[i] = Obj(guns[i] + "Muzzle", w.Guns[i].transform, V(0, 0.5f, 0.8f));
		}
		return s;
	}

	static EnemyDetectionScript Enemy(string name, Vector3 p, Image icon, bool active = true)
	{
		// facing the start
		var s = Soldier(name, "Enemy", p, Mathf.Atan2(-p.x, -p.z) * Mathf.Rad2Deg, new[] { "Ak-47" }, new[] { 1f }, active);
		s.bulletDamage = 3;
		s.fireInterval = 0.6f;
		var w = s.GetComponent<WeaponsPlayer>();
		// Enemies get the scene's SoundManager, so Common must have run first.
		w.soundManager = sound;
		s.gameObject.AddComponent<AISoldierTargetAquiring>();
		var d = s.gameObject.AddComponent<EnemyDetectionScript>();
		// RangeOfDetection 100; for scale, Enemy1 stands 20 from the start and Enemy2 about 171.
		d.RangeOfDetection = 100;
		s.gameObject.AddComponent<makeMapObject>().image = icon;
		// A health bar 2.8 above the soldier's origin, with FacingPlayer and a Health image child.
		var bar = Ui(name + "HealthBar", s.transform);
		bar.transform.localPosition = V(0, 2.8f, 0);
		bar.AddComponent<FacingPlayer>();
		UiImage(name + "Health", bar.transform);
		return d;
	}

	/// <summary>
	/// Indexed by build index: 0, the menu, has none; 1..19 the levels and 20 the Hospital.
	/// </summary>
	static readonly Type[] objectiveTypes = { null,
		typeof(Level1Objectives), typeof(Level2Objectives), typeof(Level3Objectives), typeof(Level4Objectives),
		typeof(Level5Objectives), typeof(Level6Objectives), typeof(Level7Objectives), typeof(Level8Objectives),
		typeof(Level9Objectives), typeof(Level10Objectives), typeof(Level11Objectives), typeof(Level12Objectives),
		typeof(Level13Objectives), typeof(Level14Objectives), typeof(Level15Objectives), typeof(Level16Objectives),
		typeof(Level17Objectives), typeof(Level18Objectives), typeof(Level19Objectives), typeof(HospitalSceneObjectives) };

	/// <summary>
	/// Sets a public field by name only when the object's type declares one, so Level can assign
	/// objDisplay, anim, objText and area to every objective class alike.
	/// </summary>
	static void Set(object o, string field, object value)
	{
		var f = o.GetType().GetField(field);
		if (f != null) f.SetValue(o, value);
	}

	// --- build indices 1..20 ---
	static void Level(int n)
	{
		// The camera starts at (0,4,-7), 4 above and 7 behind the player.
		var cam = Common(V(0, 4, -7));
		// Ground 2000 wide, centred 5 down with height 10, so its top is y=0.
		Box(Obj("Ground", null, V(0, -5, 0)), V(2000, 10, 2000));

		// The player
		var player = Soldier("Player", "Player", V(0, 1, 0), 0, new[] { "AK-74u", "Ak-47", "M4A1 Sopmod", "UMP-45" }, new[] { 1f, 1.2f, 1.1f, 0.9f });
		// the body's box also holds the head, so that the camera's rays to the head (NearPlaneClipingCamera) meet the player
		player.GetComponent<BoxCollider>().size = V(1, 2.5f, 1);
		// Size 2.5 centred 0.25 up spans y -1 to 1.5, the top of the head box.
		player.GetComponent<BoxCollider>().center = V(0, 0.25f, 0);
		player.gameObject.AddComponent<Rigidbody>().useGravity = false;
		player.bulletDamage = 25;
		var grenade = Obj("Grenade");
		grenade.AddComponent<Rigidbody>();
		Box(grenade, V(0.3f, 0.3f, 0.3f));
		grenade.AddComponent<GrenadeBehavior>().ExplosionPrefab = Explosion("GrenadeExplosion");
		// The grenade object itself, with its own Rigidbody, box and explosion prefab, is what
		// becomes the player's grenade prefab.
		player.grenadePrefab = Engine.Prefab(grenade);
		cam.gameObject.AddComponent<NearPlaneClipingCamera>().HeadPlayer = player.transform.Find("Head").gameObject;

		// The objective script first, so that it updates before the canvas's scripts (a clear is tallied that frame)
		var objectives = Obj("Objectives");
		// n is 1..20 from Register, so objectiveTypes[n] is never the null menu entry; the cast
		// lets Set and the switch below use it.
		var objective = (MonoBehaviour)objectives.AddComponent(objectiveTypes[n]);
		var reward = objectives.AddComponent<RewardVideoAds>();

		// The canvas: HUD, menus, popups and the end-of-level tally
		var canvas = Ui("Canvas", null);
		Transform c = canvas.transform;
		canvas.AddComponent<Animator>();
		var m = canvas.AddComponent<InGameCanvasMenuManager>();
		var tally = canvas.AddComponent<LevelClearGameOverScript>();
		var hud = Ui("hud", c).transform;
		m.hud = hud.gameObject;
		m.GrenadeAmountText = UiText("GrenadeAmountText", hud);
		m.MedicAmountText = UiText("MedicAmountText", hud);
		m.MagazineAmountText = UiText("MagazineAmountText", hud);
		m.XP = UiText("XP", hud);
		m.XP.gameObject.AddComponent<Animator>();
		m.GunAim = UiImage("GunAim", hud);
		// Integer halves of the screen size put the aim image at its centre.
		m.GunAim.transform.position = V(Screen.width / 2, Screen.height / 2, 0);
		m.Health = UiImage("Health", hud);
		m.FireButton = UiButton("FireButton", hud);
		m.GrenadeThrowButton = UiButton("GrenadeThrowButton", hud);
		m.DamageDirection = UiImage("DamageDirection", hud);
		m.toggleCrouch = UiImage("toggleCrouch", hud);
		m.Standing = new Sprite("Standing");
		m.Crouching = new Sprite("Crouching");
		// The pickup button and note go to PlayerHelp below, not to the menu manager.
		var pickupButton = UiButton("MedicButton", hud);
		var pickupNote = Ui("PickupNote", hud, false);
		UiText("PickupNoteText", pickupNote.transform);
		var intelButton = UiButton("IntelButton", hud, false);
		UiText("IntelButtonText", intelButton.transform, "Gather Intel");
		var panel = Ui("ObjectivePanel", hud);
		var panelAnim = panel.AddComponent<Animator>();
		var display = UiText("ObjDisplayText", panel.transform);
		// Tagged ObjDisplayText as well as given to the objective through Set.
		display.gameObject.tag = "ObjDisplayText";
		var objText = UiText("ObjectiveNote", hud, "", false);
		var timer = UiText("Timer", Ui("TimerPanel", hud).transform, "", false);
		m.noAmmo = UiText("noAmmo", hud, "No Ammo", false).gameObject;
		var map = Ui("MiniMap", hud);
		var mapController = map.AddComponent<MiniMapController>();
		mapController.scale = 0.5f;
		map.AddComponent<XPShowController>().controller = mapController;
		var look = Ui("LookPad", hud);
		var touch = look.AddComponent<TouchHandler>();
		touch.sensX = touch.sensY = 50;
		touch.touch = look.AddComponent<TouchScreenVal>();
		var aim = Ui("AimPad", hud);
		aim.AddComponent<TouchPad>();
		aim.AddComponent<GunAimRotationTouchControl>().touch = aim.AddComponent<TouchScreenVal>();

		m.pauseMenu = Ui("pauseMenu", c, false);
		m.gameOverMenu = Ui("gameOverMenu", c, false);
		var clear = Ui("levelClearMenu", c, false).transform;
		m.levelClearMenu = clear.gameObject;
		m.nextLevelLastScene = UiButton("nextLevelLastScene", clear);
		m.levelClearPopUp = Ui("levelClearPopUp", c, false);
		UiText("levelClearPopUpText", m.levelClearPopUp.transform);
		// Each tally row has the child layout XpRow builds.
		tally.killXp = XpRow("killXp", clear);
		tally.headShotXp = XpRow("headShotXp", clear);
		tally.accuracyXp = XpRow("accuracyXp", clear);
		tally.TotalXP = UiText("TotalXP", clear);
		tally.XP = UiSlider("XPSlider", clear, 0, 500);
		var badge = Ui("RankBadge", clear);
		badge.AddComponent<Animator>();
		tally.Rank = UiText("Rank", badge.transform);
		tally.Coins = UiText("Coins", clear);
		reward.rewardBut = UiButton("RewardButton", c, false);
		// The reward button starts inactive directly under the canvas.
		reward.manager = m;

		var help = player.gameObject.AddComponent<PlayerHelp>();
		help.getHealthText = pickupNote;
		help.MedicButton = pickupButton;
		// MedicCountText is given the menu manager itself, which owns the HUD amount texts.
		help.MedicCountText = m;
		help.medic = new Sprite("medic");
		help.magazine = new Sprite("magazine");
		help.grenades = new Sprite("grenades");
		player.gameObject.AddComponent<DamageDirectionPlayer>();

		// Enemies: none attacks before the user acts
		var icon = Engine.Prefab(UiImage("EnemyMapIcon", null).gameObject).GetComponent<Image>();
		// AlertArea at (-60,1,130) lies 30 before Enemy3 on the same x; reaching it is Enemy3's
		// trigger.
		var alert = Area("AlertArea", V(-60, 1, 130), true);
		// Each enemy has one trigger flag set: hit for Enemy1, distance for Enemy2, the alert area
		// for Enemy3 and Enemy1's death for Enemy4.
		var e1 = Enemy("Enemy1", V(0, 1, 20), icon);
		e1.hitBasedTrigger = true;
		var e2 = Enemy("Enemy2", V(60, 1, 160), icon);
		e2.distanceBasedTrigger = true;
		var e3 = Enemy("Enemy3", V(-60, 1, 160), icon);
		e3.AreaReachedBasedTrigger = true;
		e3.AreaForReachedBasedTrigger = alert.gameObject;
		var e4 = Enemy("Enemy4", V(-60, 1, 220), icon);
		e4.SoldiersDeathBasedTrigger = true;
		e4.SoldiersForDeathBasedTrigger = new[] { e1.GetComponent<SoldierBehaviour>() };
		// Two standing points at Enemy2's spot and 10 beyond it in z; targetPositionToggling
		// drives Enemy2 through a NavMeshAgent added here at speed 3.
		var points = Obj("StandingPoints", null, V(60, 1, 160));
		Obj("StandingPoint1", points.transform);
		Obj("StandingPoint2", points.transform, V(0, 0, 10));
		var toggling = points.AddComponent<targetPositionToggling>();
		toggling.soldier = e2.GetComponent<AISoldierTargetAquiring>();
		toggling.ag = e2.gameObject.AddComponent<NavMeshAgent>();
		toggling.ag.speed = 3;

		// Pickups, doors, camera triggers: the rows at z=-50 and z=-80
		Trigger("MedicPickup", V(-20, 1, -50)).tag = "Medic";
		Trigger("AmmoPickup", V(0, 1, -50)).tag = "Ammo";
		Trigger("GrenadePickup", V(20, 1, -50)).tag = "Grenades";
		var doors = new NormalDoorOpen[2];
		for (int i = 0; i < 2; i++)
		{
			// The two door halves stand at x -22 and -18 on z=-80, each with a trigger at its own
			// position; the right one has InverseDirection set and each knows the other.
			var door = Obj(i == 0 ? "DoorL" : "DoorR", null, V(-22 + 4 * i, 1, -80));
			door.AddComponent<AudioSource>();
			doors[i] = Trigger(door.name + "Trigger", default(Vector3), door.transform).AddComponent<NormalDoorOpen>();
			doors[i].InverseDirection = i == 1;
		}
		doors[0].otherDoor = doors[1];
		doors[1].otherDoor = doors[0];
		// Tunnel door, inside and outside camera triggers continue the z=-80 row at x 0, 20 and
		// 40.
		var tunnel = Trigger("TunnelDoor", V(0, 1, -80));
		var tunnelAnim = tunnel.AddComponent<Animator>();
		tunnel.AddComponent<AudioSource>();
		tunnel.AddComponent<TunnelDoor>().tunnelDoorAnimator = tunnelAnim;
		Trigger("InsideTrigger", V(20, 1, -80)).AddComponent<InsideBuildingCamerPos>().enter = true;
		Trigger("OutsideTrigger", V(40, 1, -80)).AddComponent<InsideBuildingCamerPos>().enter = false;

		// Oil drum at (-40,1,40) with its own explosion prefab.
		var drum = Obj("OilDrum", null, V(-40, 1, 40));
		Box(drum, V(1.5f, 2, 1.5f));
		drum.AddComponent<FlammableOilDrumBehaviour>().ExplosionPrefab = Explosion("OilDrumExplosion");

		// The hostile tank, 300 away, facing the start; its turret recoils along a curve from its pivot
		var tank = Obj("Tank", null, V(0, 0, -300));
		// Tank box centre raised 1 so it spans y 0 to 2 from the tank's base at y=0.
		Box(tank, V(4, 2, 6), false, V(0, 1, 0));
		// Pivot and turret share the point 2.5 above the tank; the firing position is 4 ahead of
		// the turret.
		var pivot = Obj("TurretPivot", tank.transform, V(0, 2.5f, 0));
		var turret = Obj("Turret", tank.transform, V(0, 2.5f, 0));
		var firing = turret.AddComponent<TankFiringScript>();
		turret.AddComponent<TargetPlayerTank>();
		firing.FiringPosition = Obj("TankFiringPosition", turret.transform, V(0, 0, 4)).transform;
		firing.vPivot = pivot.transform;
		// Recoil keys: 0 at 0, -0.3 at 0.05, back to 0 at 0.3.
		firing.movement = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.05f, -0.3f), new Keyframe(0.3f, 0));
		var flash = Obj("TankMuzzleFlash");
		Obj("TankMuzzleFlashParticles", flash.transform).AddComponent<ParticleSystem>().startLifetime = 0.5f;
		firing.TankMuzzleFlash = Engine.Prefab(flash);
		var mortar = Obj("Mortar");
		mortar.AddComponent<Rigidbody>();
		firing.mortarPrefab = Engine.Prefab(mortar);
		firing.Explosion = Explosion("TankExplosion");

		// The convoy drives slowly (1.5/s) along x=-200: past the Level19 bomb at z=100 (~60 s) to the gate at z=300
		var ways = Obj("ConvoyWays", null, V(-200, 2, 0));
		// Waypoints are local to ConvoyWays at z=0, so world z 50, 150, 250 and 330; the gate at
		// z=300 lies between the third and fourth.
		float[] wayZ = { 50, 150, 250, 330 };
		for (int i = 0; i < wayZ.Length; i++) Obj("Waypoint" + (i + 1), ways.transform, V(0, 0, wayZ[i]));
		var convoy = Obj("Convoy", null, V(-200, 2, 0));
		convoy.tag = "Vehicle";
		Box(convoy, V(3, 3, 6));
		convoy.AddComponent<Rigidbody>().useGravity = false;
		convoy.AddComponent<NavMeshAgent>();
		var steer = convoy.AddComponent<SeekSteer>();
		steer.Ways = ways.transform;
		steer.speed = 1.5f;
		steer.driving = true;
		var gate = Obj("Gate", null, V(-200, 1, 300));
		gate.AddComponent<Animator>();
		// Two gate halves 2.5 either side of the gate's centre, each pointing at the other, both
		// value 1.
		var gateL = Trigger("GateL", V(-2.5f, 0, 0), gate.transform).AddComponent<MainGateBehavior>();
		var gateR = Trigger("GateR", V(2.5f, 0, 0), gate.transform).AddComponent<MainGateBehavior>();
		gateL.value = gateR.value = 1;
		gateL.otherColl = gateR;
		gateR.otherColl = gateL;

		// Scenery and editor tools
		var ocean = Obj("Ocean", null, V(0, -1, 600));
		ocean.AddComponent<MeshRenderer>().material = new Material { name = "OceanMaterial" };
		ocean.AddComponent<OceanMovement>().oceanAnim = new[] { new Texture("Ocean1"), new Texture("Ocean2"), new Texture("Ocean3"), new Texture("Ocean4") };
		var circle = Obj("Circle", null, V(0, 0.1f, -30));
		circle.AddComponent<MeshRenderer>().material = new Material { name = "CircleMaterial" };
		circle.AddComponent<materialOffsetCircle>();
		// Wall tool at (300,0,300) with the three Piece prefabs.
		var wall = Obj("Wall", null, V(300, 0, 300)).AddComponent<WallCreator>();
		wall.WallPiece = Piece("WallPiece");
		wall.CornerClockWise = Piece("CornerClockWise");
		wall.CornerCounterClockWise = Piece("CornerCounterClockWise");
		var marker = Obj("Marker", null, V(10, 0, -30));
		var position = marker.AddComponent<Position>();
		// The marker's Position holds its own world position (10,0,-30) and identity rotation.
		position.position = marker.transform.position;
		position.rotation = Quaternion.identity;
		marker.AddComponent<ShowGizmos>();

		// What the level's objective uses
		AreaReachedScript area = null;
		// Levels 6, 11, 14, 16, 17 and 19 get no Area; for example Level3 gets an active one at
		// (40,1,-50) and Level4 an inactive one.
		if (Array.IndexOf(new[] { 6, 11, 14, 16, 17, 19 }, n) < 0)
			area = Area("Area", V(40, 1, -50), Array.IndexOf(new[] { 4, 5, 9, 13, 20 }, n) >= 0); // inactive where the script shows it
		// Bomb counts: 2 for Level6, 3 for Level14, 5 for Level18, 1 for Level19, none elsewhere;
		// the switch below reads exactly these indices.
		int bombCount = n == 6 ? 2 : n == 14 ? 3 : n == 18 ? 5 : n == 19 ? 1 : 0;
		var bombs = new BombPlanting[bombCount];
		for (int i = 0; i < bombCount; i++)
			bombs[i] = Trigger("Bomb" + (i + 1), n == 19 ? V(-200, 1, 100) : V(-40 - 20 * i, 1, -50)).AddComponent<BombPlanting>();
		var bombObjects = Array.ConvertAll(bombs, b => b.gameObject);
		if (n == 3 || n == 8)
		{
			// Levels 3 and 8 get an intel trigger at (60,1,-80) and an inactive Intel object
			// beside it.
			var intel = Trigger("IntelTrigger", V(60, 1, -80)).AddComponent<GatherIntel>();
			intel.intelGatherButton = intelButton;
			intel.intel = Obj("Intel", null, V(60, 0.5f, -82), false);
		}

		// These four go only to objective classes that declare the field; area gets null where
		// none was made.
		Set(objective, "objDisplay", display);
		Set(objective, "anim", panelAnim);
		Set(objective, "objText", objText);
		Set(objective, "area", area);
		switch (n)
		{
			case 1: ((Level1Objectives)objective).doors = doors; break;
			// Level2's objective door sits on the z=-80 row at x=80.
			case 2: { var o = (Level2Objectives)objective; o.objectiveDoor = Obj("ObjectiveDoor", null, V(80, 1, -80)); o.objectiveDoor.AddComponent<Animator>(); break; }
			case 6: { var o = (Level6Objectives)objective; o.b1 = bombs[0]; o.b2 = bombs[1]; o.theBombs = bombObjects; break; }
			case 10: ((Level10Objectives)objective).doors = doors; break;
			// Level11's General starts inactive at (0,1,250).
			case 11: ((Level11Objectives)objective).General = Enemy("General", V(0, 1, 250), icon, false).gameObject; break;
			case 14: { var o = (Level14Objectives)objective; o.b1 = bombs[0]; o.b2 = bombs[1]; o.b3 = bombs[2]; break; }
			case 16:
			{
				var o = (Level16Objectives)objective;
				// Level16's three areas sit on the z=-50 row at x 60, 80 and 100, only the first
				// active.
				o.area1 = Area("Area1", V(60, 1, -50), true);
				o.area2 = Area("Area2", V(80, 1, -50), false);
				o.area3 = Area("Area3", V(100, 1, -50), false);
				break;
			}
			case 18:
			{
				var o = (Level18Objectives)objective;
				o.b1 = bombs[0]; o.b2 = bombs[1]; o.b3 = bombs[2]; o.b4 = bombs[3]; o.b5 = bombs[4];
				o.theBombs = bombObjects;
				o.timer = timer;
				break;
			}
			case 19:
			{
				var o = (Level19Objectives)objective;
				// Level19 gets the convoy's SeekSteer as its tank, an inactive destination area
				// and the left gate half.
				o.tank = steer;
				o.destReach = Area("DestReach", V(120, 1, -50), false).gameObject;
				o.GateScript = gateL;
				break;
			}
		}
	}

	// A tally row: child 0 heading, 1 the amount (Text), 2 the XP multiplier, 3 an icon, 4 the dollar multiplier.
	static GameObject XpRow(string name, Transform parent)
	{
		var row = Ui(name, parent);
		// The heading text is the row's own name.
		UiText(name + "Heading", row.transform, name);
		UiText(name + "Amount", row.transform);
		Ui(name + "XPMultiplier", row.transform).AddComponent<Animator>();
		UiImage(name + "Icon", row.transform);
		Ui(name + "DollarMultiplier", row.transform).AddComponent<Animator>();
		return row;
	}
}
