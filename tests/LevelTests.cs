/*
 * Plays a sniper level frame by frame: Level() boots the ads object, then loads Theme1Level1
 * through a Host.SceneLoader hook that builds the scene by hand in BuildLevel and keeps handles to
 * the game, level manager, aiming camera and enemies in fields. Tests act only through taps,
 * touches, tilts and Host.Run time steps, then check timeScale, gun states, HUD texts, drawn
 * strings and saved progress. Most tests call Play, Zoom and Shoot in that order, shooting through
 * the zoomed scope.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : World
{
	/// <summary>
	/// Set by BuildLevel each time the level loads; tests read them after actions to check the
	/// outcome.
	/// </summary>
	GameManager game;
	LevelManager levels;
	CameraRotationController aim;
	EnemyScript target;
	GameObject walker, guard;

	/// <summary>
	/// Box colliders stand in for meshes; size sets what a ray or bullet can hit.
	/// </summary>
	static GameObject Box(string name, GameObject parent, Vector3 at, Vector3 size, string tag = "Untagged")
	{
		GameObject go = Obj(name, parent, tag);
		go.transform.localPosition = at;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	/// <summary>
	/// The Model child must come first, since TargetAnimator and the guard assertions read the
	/// Animator from GetChild(0).
	/// </summary>
	static EnemyScript Enemy(string name, GameObject parent, Vector3 at)
	{
		GameObject enemy = Obj(name, parent);
		enemy.transform.position = at;
		Obj("Model", enemy).AddComponent<Animator>();
		EnemyScript script = enemy.AddComponent<EnemyScript>();
		script.BloodEffect = Host.MakePrefab(Obj("BloodFx"));
		return script;
	}

	/// <summary>
	/// Theme1Level1 as Unity would load it: the level manager, the HUD, the player camera, a target
	/// with head and body colliders straight ahead, a guard beside it and a walker on patrol.
	/// </summary>
	void BuildLevel(int targets, int bullets)
	{
		// The root stays inactive until every field is set, so no component wakes on a half-built
		// scene, as with a loaded scene.
		GameObject root = Inactive("Level");
		root.AddComponent<ClickEventManager>();
		GameObject managerObject = Obj("GameManager", root);
		game = managerObject.AddComponent<GameManager>();
		levels = managerObject.AddComponent<LevelManager>();
		levels.targetedCount = targets;
		levels._text = "Shoot the target";
		GameObject level = Obj("Level1", root);
		// The level and player position start inactive; LevelManager gets one of each, and the
		// start test expects the player camera moved to (0, 2.35, 0).
		level.SetActive(false);
		levels._levels = new[] { level };
		GameObject playerPosition = Obj("PlayerPos", root);
		playerPosition.transform.position = new Vector3(0, 2.35f, 0);
		playerPosition.SetActive(false);
		levels._playerPos = new[] { playerPosition };

		game._levelDetailsUI = Obj("Details", root);
		Button("PLAYMISSION", game._levelDetailsUI);
		game._levelPause = Obj("PausePanel", root);
		Button("PAUSE", game._levelPause);
		game._levelFail = Obj("Fail", root);
		Button("RETRY", game._levelFail);
		Text("FailReason", game._levelFail).gameObject.AddComponent<SetTheText>();
		game._levelComplete = Obj("Complete", root).AddComponent<ButtonAnims>();
		game._nextMission = Button("NEXT MISSION", game._levelComplete.gameObject);
		game._levelComplete._buttons = new[] { game._nextMission.gameObject, Button("HOME", game._levelComplete.gameObject).gameObject };
		game._levelComplete.gameObject.SetActive(false);
		game._shootButton = Button("SHOOT", root);
		game._pause = Button("PAUSE", root);
		game._targetBG = Button("TargetBG", root);
		game._slider = Button("Slider", root);
		Button("ACCEL", root);
		game._sliderBar = Obj("SliderBar", root).AddComponent<GUITexture>();
		game._sliderBar.transform.position = new Vector3(0.95f, 0, 0);
		game._sliderBar.pixelInset = new Rect(-40, 0, 80, 100);
		Button("TRANSPERENT", root);
		Button("SCOPE", root);
		game._details = Text("DetailsText", root);
		game._details.gameObject.AddComponent<SetFontSize>().scaleValue = 0.05f;
		game._description = Text("Description", root);
		game._description1 = Text("Description1", root);
		game._levelNumber = Text("LevelNumber", root);
		game._totalScore = Text("Total", root);
		game._headShots = Text("HeadShots", root);
		game._missionReward = Text("Reward", root);
		game._scopeValText = Text("ScopeValue", root);
		game._targetVal = Text("Targets", root);
		game._reload = Text("Reload", root);
		// All five guns share the magazine size and a reload of 2 s, so any gun chosen behaves the
		// same.
		game._GunsPropertie = Enumerable.Range(0, 5).Select(i => new Gunproperties { _bulletsCount = bullets, _reloadTIme = 2, _maxScopeVal = 1, _range = 10 }).ToArray();
		game._scope1 = game._scope2 = new Texture2D(1, 1);
		game._shoot = Obj("ShootSound", root).AddComponent<AudioSource>();
		game._shellFall = Obj("ShellSound", root).AddComponent<AudioSource>();
		game.Tex_Health = new[] { new Texture2D(1, 1) { name = "frame" }, new Texture2D(1, 1) { name = "bar" } };
		game.scoreStyle = new GUIStyle();
		GameObject bullet = Obj("Bullet", null, "Bullet");
		bullet.AddComponent<Bullet>();
		bullet.AddComponent<BoxCollider>().isTrigger = true;
		game._bulletPrefabs = Enumerable.Repeat(Host.MakePrefab(bullet), 5).ToArray();
		// Two bullet cameras; the head-shot test expects the first one to follow the bullet.
		game._camerasForBulltes = Enumerable.Range(0, 2).Select(i => Obj("BulletCamera" + i, root)).Select(c =>
		{
			c.AddComponent<Camera>();
			return c.AddComponent<BulletCamera>();
		}).ToArray();
		Obj("Blood", root);
		Obj("BloodBox", root);
		PointController coins = Obj("coinEffect", root).AddComponent<PointController>();
		coins.style = new GUIStyle();
		GameObject sound = Obj("SoundManager", root);
		sound.AddComponent<AudioSource>();
		SoundManager sounds = sound.AddComponent<SoundManager>();
		sounds._levelWin = new AudioClip { name = "win" };
		sounds._levelFail = new AudioClip { name = "fail" };
		Obj("Health", root).AddComponent<HealthController>().Tex_Health = game.Tex_Health;

		GameObject player = Obj("Player", root, "Player");
		GameObject eye = Obj("PlayerCamera", player, "MainCamera");
		aim = eye.AddComponent<CameraRotationController>();
		aim._targetCamera = eye.AddComponent<Camera>();
		(aim._minXAngle, aim._maxXAngle, aim._minYAngle, aim._maxYAngle) = (-60, 60, -30, 30);
		aim._secondCam = Obj("ScopePoint", player).transform;
		aim._secondCam.localPosition = new Vector3(0, 0, 0.5f);
		aim._gunEndPos = Obj("GunEnd", eye).transform;
		aim._gunEndPos2 = Obj("GunEnd2", eye).transform;
		aim._gun = Obj("Gun", eye);
		aim._gunAnim = aim._gun.AddComponent<Animator>();
		aim.fireEffect = Obj("Fire", eye);
		aim._guns = Enumerable.Range(0, 5).Select(i => Obj("GunModel" + i, aim._gun)).ToArray();
		// Each gun model gets an End point one unit ahead of it.
		foreach (GameObject gun in aim._guns)
			Obj("End", gun).transform.localPosition = new Vector3(0, 0, 1);

		// Ground and a far wall catch missed shots.
		Box("Ground", root, new Vector3(0, -0.5f, 50), new Vector3(200, 1, 200));
		Box("Wall", root, new Vector3(0, 0, 100), new Vector3(200, 200, 1));
		// The target stands 50 units straight ahead; after Play the tests expect it settled at y =
		// 0.15.
		target = Enemy("Target", level, new Vector3(0, 5, 50));
		GameObject model = target.transform.GetChild(0).gameObject;
		// Head and body are separate tagged colliders so a shot can tell a head shot from a body
		// shot; their Rigidbodies go limp when the target dies.
		foreach (GameObject part in new[] { Box("head", model, new Vector3(0, 2.2f, 0), new Vector3(0.4f, 0.4f, 0.4f), "Enemy"), Box("body", model, new Vector3(0, 1, 0), new Vector3(1, 1.6f, 1), "Enemy") })
		{
			part.AddComponent<Rigidbody>();
			part.AddComponent<EnemyChild>();
		}
		// The guard is 10 units to the target's right, and a shot moved there misses; the walker
		// patrols from z = 50 toward its end point at z = 80.
		guard = Enemy("Guard", level, new Vector3(10, 5, 50)).gameObject;
		EnemyScript patrol = Enemy("Walker", level, new Vector3(-30, 5, 50));
		patrol.walk = true;
		patrol._endPoint = Obj("End", root).transform;
		patrol._endPoint.position = new Vector3(-30, 0, 80);
		walker = patrol.gameObject;
		root.SetActive(true);
	}

	/// <summary>The persistent ads object first, then the level, loaded and started.</summary>
	void Level(int targets = 1, int bullets = 5)
	{
		Boot();
		// The hook builds the level only for Theme1Level1; the two frames after loading let it
		// start before the test acts.
		Host.SceneLoader = name =>
		{
			if (name == "Theme1Level1")
				BuildLevel(targets, bullets);
		};
		Application.LoadLevel("Theme1Level1");
		Host.Frame();
		Host.Frame();
	}

	void Play()
	{
		Tap("PLAYMISSION");
	}

	/// <summary>
	/// Drags the slider column at x = 1216 from y = 100 to 600, then waits 1.5 s; the aim test
	/// expects a field of view of 6.5 and "10 X".
	/// </summary>
	void Zoom()
	{
		Host.Touch(new Vector2(1216, 100), TouchPhase.Began);
		Host.Frame();
		Host.Touch(new Vector2(1216, 600), TouchPhase.Moved);
		Host.Frame();
		Host.Touch(new Vector2(1216, 600), TouchPhase.Ended);
		Host.Run(1.5f);
	}

	void Shoot()
	{
		Tap("SHOOT");
	}

	Animator TargetAnimator => target.transform.GetChild(0).GetComponent<Animator>();

	[Fact]
	public void LevelStart_WaitsFrozenBehindTheDetailsThenPlaysWithTheHealthBar()
	{
		Level();
		// The level waits with time frozen until PLAYMISSION is tapped.
		Assert.Equal(0, Time.timeScale);
		Assert.True(game._levelDetailsUI.activeSelf);
		Assert.False(game._shootButton.gameObject.activeSelf);
		Assert.Equal(("Shoot the target", "1          15", 64), (game._description.text, game._levelNumber.text, game._details.fontSize));
		Assert.Equal(new Vector3(0, 2.35f, 0).ToString(), aim.transform.position.ToString());

		Play();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GunStateProp.idle, game._state);
		Assert.False(game._levelDetailsUI.activeSelf);
		Assert.True(game._shootButton.gameObject.activeSelf);
		Assert.Equal("1", game._targetVal.text);
		Assert.Contains("100 / 100", Host.Drawn);
	}

	[Fact]
	public void Aim_ADragTurnsTheCameraTheSliderZoomsAndAccelTilts()
	{
		Level();
		Play();
		// A 160-pixel drag held for 3 s turns the camera 22.5 degrees.
		Host.Touch(new Vector2(640, 400), TouchPhase.Began);
		Host.Frame();
		Host.Touch(new Vector2(800, 400), TouchPhase.Moved);
		Host.Run(3);
		Assert.Equal(22.5f, aim.rotationX, 3);
		Assert.InRange(aim.transform.localEulerAngles.y, 20, 23);

		Zoom();
		Assert.True(game.zoomMode);
		Assert.True(aim._pointerTexture.enabled);
		Assert.Equal(6.5f, aim._targetFieldOfView, 3);
		Host.Run(3);
		Assert.Equal(6.5f, aim._targetCamera.fieldOfView, 3);
		Assert.Equal("10 X", game._scopeValText.text);

		// ACCEL switches to tilt control, and repeated tilts keep turning the camera.
		Tap("ACCEL");
		float yaw = aim.rotationX;
		for (int i = 0; i < 10; i++)
		{
			Host.Tilt(new Vector3(0.5f, -0.35f, 0));
			Host.Frame();
		}
		Assert.True(aim.rotationX > yaw);
	}

	/// <summary>
	/// A full-width drag should leave yaw at 348 degrees, that is -12.
	/// </summary>
	[Fact]
	public void TestControlles_ClampsEachAxisWithItsOwnLimits()
	{
		TestControlles controls = Obj("Controls").AddComponent<TestControlles>();
		(controls._minXAngle, controls._maxXAngle, controls._minYAngle, controls._maxYAngle, controls._targetFieldOfView) = (-10, 10, -80, 80, 60);
		Host.Touch(new Vector2(0, 400), TouchPhase.Began);
		Host.Frame();
		Host.Touch(new Vector2(1280, 400), TouchPhase.Moved);
		Host.Frame();
		Assert.Equal(360 - 12, controls.transform.localEulerAngles.y, 0);
	}

	[Fact]
	public void Shooting_AHeadShotFollowsTheBulletKillsAndRewards()
	{
		// With one bullet, the shot empties the magazine and starts the reload.
		Level(bullets: 1);
		Play();
		Zoom();
		foreach (BulletCamera camera in game._camerasForBulltes)
			(camera._cameraEffect, camera.normalEffect) = (CameraFollowEffects.Effect6, true);
		Shoot();
		Assert.Equal(GunStateProp.shooting, game._state);
		Assert.True(game._camerasForBulltes[0].gameObject.activeSelf);
		Assert.Equal(game._currentBullet.transform, game._camerasForBulltes[0].target);
		Assert.True(aim._gun.GetComponent<Animator>().GetBool("Shoot"));
		// A kill disables the target's animator, makes its Rigidbodies non-kinematic and lowers
		// the count of targets to 0.
		Assert.False(TargetAnimator.enabled);
		Assert.All(target.GetComponentsInChildren<Rigidbody>(), r => Assert.False(r.isKinematic));
		Assert.Equal(0, levels.targetedCount);

		// Effect6 plays the flight at 1/20 speed; the bullet lands, and the last round's reload starts.
		Host.Run(6);
		Assert.Equal(game._currentBullet.target, game._currentBullet.transform.position);
		Assert.False(game._camerasForBulltes[0].gameObject.activeSelf);
		Assert.Equal(GunStateProp.reloading, game._state);

		// The camera's After, 2.5 scaled seconds after the shot, still finds the landed bullet.
		Host.Run(45);
		// By now the slow motion is over, and 4 s later the coin reward, between 1 and 10, is
		// drawn.
		Assert.Equal(1, Time.timeScale);
		Host.Run(4);
		PointController coins = UnityEngine.Object.FindObjectOfType<PointController>();
		Assert.InRange(coins.reward, 1, 10);
		Assert.Contains("+" + coins.reward, Host.Drawn);
	}

	[Fact]
	public void Shooting_BodyShotsAndMissesUseBulletsAndAnEmptyGunReloads()
	{
		Level(targets: 2, bullets: 2);
		Play();
		Zoom();
		// Moved down so the shot at y = 2.35 hits the body: the body box spans 1.55 to 3.15, while
		// the head spans 3.35 to 3.75.
		target.transform.position = new Vector3(0, 1.35f, 50);
		Shoot();
		// A body shot counts the target but doesn't start the bullet camera.
		Assert.True(levels.targetedCount == 1 && !game._camerasForBulltes[0].gameObject.activeSelf);
		Host.Run(0.5f);
		Assert.Equal(GunStateProp.idle, game._state);

		// Moved 10 units aside, the target is missed, and this second shot empties the two-round
		// magazine.
		target.transform.position = new Vector3(10, 1.35f, 50);
		Shoot();
		Host.Run(0.7f);
		Assert.Equal(GunStateProp.reloading, game._state);
		Assert.StartsWith("Rel", game._reload.text);
		Assert.Equal(game.sliderMinHeight, StaticVariables._sliderValue);

		// The miss's After, 1 s after the shot, leaves the reload running.
		Host.Run(0.5f);
		Assert.Equal(GunStateProp.reloading, game._state);
		Host.Run(1.5f);
		Assert.Equal(GunStateProp.idle, game._state);
		// After the 2 s reload the text clears and the slider returns to 600.
		Assert.Equal(("", 600f), (game._reload.text, StaticVariables._sliderValue));
		// The magazine is full again: two more shots empty it.
		Shoot();
		Host.Run(1.2f);
		Shoot();
		Host.Run(0.7f);
		Assert.Equal(GunStateProp.reloading, game._state);
	}

	[Fact]
	public void Enemies_PatrolAndAnAlertedGuardShootsWhenTheTargetFalls()
	{
		Level(targets: 2);
		Play();
		// Once Play starts, the target has settled at 0.15 and the walker heads along its path.
		Assert.Equal(0.15f, target.transform.position.y, 3);
		Host.Run(5);
		float far = walker.transform.position.z;
		// About 70 units out after 5 s the walker turns back, so its z then shrinks.
		Assert.InRange(far, 69, 71);
		Host.Run(4);
		Assert.True(walker.transform.position.z < far);

		Zoom();
		// The shot alerts the guard, which starts shooting by 3.5 s; the remaining enemies are the
		// guard and the walker, and one of two targets is left.
		Shoot();
		Assert.True(guard.transform.GetChild(0).GetComponent<Animator>().GetBool("Alert"));
		Host.Run(3.5f);
		Assert.True(guard.transform.GetChild(0).GetComponent<Animator>().GetBool("Shoot"));
		Assert.Equal(new[] { guard.GetComponent<EnemyScript>(), walker.GetComponent<EnemyScript>() }, game._enemys);
		Assert.Equal("1", game._targetVal.text);
	}

	/// <summary>
	/// Winning unlocks a level only when the level played is the highest unlocked: 1 goes to 2,
	/// while 3 stays 3.
	/// </summary>
	[Theory]
	[InlineData(1, 2)]
	[InlineData(3, 3)]
	public void LevelWin_ShowsThePanelTalliesTheScoreAndUnlocksOnlyFromTheHighestLevel(int unlocked, int unlockedAfter)
	{
		StaticVariables._unlockedLevels = unlocked;
		Level();
		Play();
		Zoom();
		Shoot();
		// The complete panel appears between 2.5 and 3.5 s after the shot, with the win sound
		// playing and 10000 saved as ScoreVal.
		Host.Run(2.5f);
		Assert.False(game._levelComplete.gameObject.activeSelf);
		Host.Run(1);
		Assert.True(game._levelComplete.gameObject.activeSelf);
		Assert.Equal(("win", true), (SoundManager._soundManager.audio.clip.name, SoundManager._soundManager.audio.isPlaying));
		Assert.Equal(unlockedAfter, StaticVariables._unlockedLevels);
		Assert.Equal(10000, PlayerPrefs.GetInt("ScoreVal"));

		Host.Run(6);
		// After 6 more seconds the tally shows reward 500 plus head shots 600, a total of 1100.
		Assert.Equal(("500", "600", "1100"), (game._missionReward.text, game._headShots.text, game._totalScore.text));
		Tap("NEXT MISSION");
		Assert.Equal((2, "GunSelection"), (StaticVariables._levelNumber, LoadingGame.levelname));
		Assert.Equal("LoadingScene", Host.LoadedScenes.Last());
	}

	/// <summary>
	/// Killing one of two targets lets the other enemies shoot; health is half gone after 29 s and
	/// empty within 36 more, which fails the level.
	/// </summary>
	[Fact]
	public void LevelFail_HealthDrainsOnceEnemiesShootAndRetryReloadsTheLevel()
	{
		Level(targets: 2);
		Play();
		Zoom();
		Shoot();
		Host.Run(29, 0.25f);
		Assert.Equal(0.5f, StaticVariables._playerHealth, 3);
		Assert.Contains(Host.Drawn, d => d.EndsWith(" / 100"));
		Assert.False(game._levelFail.activeSelf);

		Host.Run(36, 0.25f);
		Assert.True(game._levelFail.activeSelf);
		Assert.Equal(("fail", true), (SoundManager._soundManager.audio.clip.name, SoundManager._soundManager.audio.isPlaying));
		// Once the level fails, the health bar is no longer drawn.
		Assert.DoesNotContain(Host.Drawn, d => d.Contains("/ 100"));

		// RETRY goes through LoadingScene with this level's name.
		Tap("RETRY");
		Assert.Equal("Theme1Level1", LoadingGame.levelname);
		Assert.Equal("LoadingScene", Host.LoadedScenes.Last());
	}

	[Fact]
	public void LevelFailTrigger_FailsTheLevelWhenAnEnemyEntersIt()
	{
		Level();
		Play();
		// The trigger encloses the target, so it fires on the next frame and fails with "You miss
		// the shot".
		Box("Trigger", null, new Vector3(0, 1, 50), new Vector3(4, 4, 4)).AddComponent<LevelFailTrigger>().GetComponent<BoxCollider>().isTrigger = true;
		Host.Frame();
		Assert.True(game.levelFail);
		Assert.Equal("You miss the shot", game._levelFail.GetComponentsInChildren<GUIText>().Single().text);
	}

	[Fact]
	public void Pause_FreezesAndShowsThePanelAndResumesAtFullSpeed()
	{
		Level();
		Play();
		Tap("PAUSE");
		Assert.Equal(0, Time.timeScale);
		Assert.True(game._levelPause.activeSelf);
		Assert.False(game._shootButton.gameObject.activeSelf);
		Assert.Empty(Host.Drawn.Where(d => d.Contains("/ 100")));

		Tap("PAUSE");
		Assert.Equal(1, Time.timeScale);
		Assert.False(game._levelPause.activeSelf);
		Assert.True(game._shootButton.gameObject.activeSelf);

		// A resume sets full speed even when time was slowed before the pause.
		Time.timeScale = 0.05f;
		Tap("PAUSE");
		Tap("PAUSE");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Props_CarsTurnAndStopForBulletsBobbingAndRandomLooks()
	{
		Level();
		Play();
		Zoom();
		Carmove1 car = Box("Car", null, Vector3.zero, Vector3.one).AddComponent<Carmove1>();
		(car.speed, car.distance) = (10, 5);
		// The bullet's path crosses this car 20 units ahead, which stops it at once and removes it
		// within about 1.1 s.
		Carmove1 shotCar = Box("ShotCar", null, new Vector3(0, 2.35f, 20), new Vector3(4, 1, 1)).AddComponent<Carmove1>();
		(shotCar.speed, shotCar.distance) = (10, 50);
		// A car that starts off z = 0 turns once at its distance and drives back.
		Carmove1 offsetCar = Box("OffsetCar", null, new Vector3(0, 0, 3), Vector3.one).AddComponent<Carmove1>();
		(offsetCar.speed, offsetCar.distance) = (10, 5);
		GameObject bob = Obj("Bob");
		bob.AddComponent<UpDown>();
		GameObject look = Inactive("Look");
		RandomizeCharacter randomize = look.AddComponent<RandomizeCharacter>();
		look.AddComponent<Animator>();
		randomize._mat = look.AddComponent<SkinnedMeshRenderer>();
		randomize._textures = new Texture[] { new Texture2D(1, 1) { name = "a" }, new Texture2D(1, 1) { name = "b" } };
		randomize.nogun = true;
		look.SetActive(true);
		Shoot();
		Host.Frame();
		Assert.Equal(0, shotCar.speed);

		// At speed 10 with distance 5 the car turns after 0.5 s and drives back toward x below 5.
		Host.Run(0.6f);
		Assert.True(car.transform.localEulerAngles.y > 179);
		Host.Run(0.2f);
		Assert.True(car.transform.position.x < 5);
		Assert.InRange(offsetCar.transform.position.x, 0, 3);
		Assert.NotEqual(0, bob.transform.position.y);
		// RandomizeCharacter picks one of its textures, and nogun sets the NoGun animator flag.
		Assert.Contains(randomize._mat.material.mainTexture, randomize._textures);
		Assert.True(look.GetComponent<Animator>().GetBool("NoGun"));

		Host.Run(0.3f);
		Assert.Null(GameObject.Find("ShotCar"));
	}
}
