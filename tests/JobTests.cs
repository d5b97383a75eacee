// One test a job: a scene of the game's scripts, frames run through the stand-in engine.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Engine, Application, Cursor and Random state is static, so the constructor resets it before each
/// test, and the assembly attribute keeps tests from running in parallel.
/// </summary>
public class JobTests {
	public JobTests () {
		// Loading one empty level clears the scene, coroutines and contacts. Seed 1 makes Random's
		// draws repeat from run to run.
		Engine.levels = new List<System.Action> { () => { } };
		Engine.Load(0);
		Application.hasQuit = false;
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		Random.InitState(1);
	}

	/// <summary>
	/// The default "" is added to held but matches no button name, so a plain Frames(n) presses
	/// nothing.
	/// </summary>
	static void Frames (int count, string held = "") {
		for (int i = 0; i < count; i++) {
			Input.held.Add(held);
			Engine.Frame();
		}
		Input.Release();
	}

	/// <summary>
	/// Y counts from the top: Click(512, 439) sets mousePosition y to 329, which GUI.Button turns
	/// back into 439.
	/// </summary>
	static void Click (float x, float y) {
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Frames(1, "mouse 0");
	}

	static T Add<T> (float x = 0, float y = 0, float z = 0) where T : Component, new() {
		GameObject g = new GameObject(typeof(T).Name);
		g.transform.position = new Vector3(x, y, z);
		return g.AddComponent<T>();
	}

	static List<GameObject> Clones () => Engine.scene.Where(g => g.name.EndsWith("(Clone)")).ToList();

	[Fact]
	public void TitleButtonsPlayOrQuit () {
		Engine.levels.Add(() => { });
		Add<TitleScreenButtonScript>();
		Click(100, 100);
		Assert.False(Application.hasQuit);
		Assert.Equal(0, Application.loadedLevel);
		// Frames here ignores hasQuit, so the test goes on clicking after Quit, and a click at y
		// 399 must still load level 1 and lock the cursor.
		Click(512, 439);
		Assert.True(Application.hasQuit);
		Click(512, 399);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.False(Cursor.visible);
	}

	[Fact]
	public void ClickLocksCursorAndEscapeFreesIt () {
		Add<LockCursorScript>();
		Frames(1, "mouse 0");
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.False(Cursor.visible);
		Frames(1, "escape");
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		// Escape frees the lock but keeps the cursor hidden. Once LockCursorEscScript is added,
		// escape must also show the cursor and load level 0.
		Assert.False(Cursor.visible);

		bool titleLoaded = false;
		Engine.levels[0] = () => titleLoaded = true;
		Add<LockCursorEscScript>();
		Frames(1, "escape");
		Assert.True(Cursor.visible);
		Assert.True(titleLoaded);
	}

	[Fact]
	public void LightDriftsWithinRange () {
		Light light = Add<Light>();
		light.gameObject.AddComponent<LightScript>().noiseTimeSpeed = 0.1f;
		for (int i = 0; i < 20; i++) {
			Color before = light.color;
			Frames(1);
			Assert.NotEqual(before, light.color);
			Assert.All(new[] { light.color.r, light.color.g, light.color.b }, c => Assert.InRange(c, 0.4f, 0.6f));
		}
	}

	[Fact]
	public void MusicPausesAndResumesByChance () {
		AudioSource music = Add<AudioSource>();
		music.Play();
		MusicScript script = music.gameObject.AddComponent<MusicScript>();
		Frames(3);
		Assert.True(music.isPlaying);
		script.chanceToPause = 1;
		Frames(1);
		Assert.Equal("paused", music.state);
		script.chanceToPause = 0;
		Frames(3);
		Assert.Equal("paused", music.state);
		script.chanceToUnpause = 1;
		Frames(1);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void CandyCornFieldSizesCornsAndSings () {
		GameObject corn = new GameObject("Corn", true);
		// The test expects chanceNotToCollide 2 to leave every collider on, and 0, set later on
		// corns[1], to turn that corn's collider off.
		corn.AddComponent<CandyCornScript>().chanceNotToCollide = 2;
		corn.AddComponent<AudioSource>();
		corn.AddComponent<MeshCollider>();
		CandyCornArrayScript array = Add<CandyCornArrayScript>();
		array.candyCorn = corn;
		array.myFloor = new GameObject("Floor");
		array.arraySizeX = 3;
		array.arraySizeY = 2;
		array.distanceApart = 2;
		array.minimumSize = 1;
		array.maximumSize = 3;
		array.noiseTimeSpeed = 0.1f;
		array.noiseOffsetSpeed = 0.3f;
		Frames(2);

		List<GameObject> corns = Clones();
		// 0.60 and 0.40 equal arraySizeX and arraySizeY times distanceApart over 10: 3 × 2 / 10
		// and 2 × 2 / 10.
		Assert.Equal("(0.60, 1.00, 0.40)", array.myFloor.transform.localScale.ToString());
		// Corns are centred on the array and spaced 2 apart: x -2, 0, 2 by z -1, 1, in x-major
		// order.
		Assert.Equal("-2 -1,-2 1,0 -1,0 1,2 -1,2 1", string.Join(",", corns.Select(c => c.transform.localPosition.x + " " + c.transform.localPosition.z)));
		foreach (GameObject c in corns) {
			// Height maps the noise from 0..1 to 1..3, and y is 0.7 times that height; for
			// example, noise 0.5 gives height 2 at y 1.4.
			float size = MyMath.Map(c.GetComponent<CandyCornScript>().noisedValue, 0, 1, 1, 3);
			Assert.Same(array.transform, c.transform.parent);
			Assert.Equal(size, c.transform.localScale.y, 4);
			Assert.Equal(0.7f * size, c.transform.localPosition.y, 4);
			Assert.True(c.GetComponent<MeshCollider>().enabled);
		}

		corns[1].GetComponent<CandyCornScript>().chanceNotToCollide = 0;
		corns[3].GetComponent<CandyCornScript>().chanceNotToPlayAudio = 2;
		Frames(1);
		Assert.False(corns[1].GetComponent<MeshCollider>().enabled);
		float noise = corns[2].GetComponent<CandyCornScript>().noisedValue;
		Vector3 between = corns[2].transform.position;
		// A Rigidbody box 3 long in z at corns[2]'s spot makes Physics.Step report a contact.
		// corns[3], 2 away along z, can touch it too, but with chanceNotToPlayAudio 2 it must stay
		// silent.
		Add<Rigidbody>(between.x, between.y, between.z).gameObject.AddComponent<BoxCollider>().transform.localScale = new Vector3(1, 1, 3);
		Frames(1);
		Assert.True(corns[2].GetComponent<AudioSource>().isPlaying);
		Assert.Equal(MyMath.Map(noise, 0, 1, -3, 3), corns[2].GetComponent<AudioSource>().pitch);
		Assert.False(corns[3].GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void FountainSpawnsByFrameRate () {
		GameObject corn = new GameObject("Corn", true);
		corn.AddComponent<Rigidbody>();
		corn.AddComponent<MeshCollider>();
		FountainScript fountain = Add<FountainScript>();
		fountain.candyCorn = corn;
		fountain.forceMultiplier = 100;
		fountain.timeToLive = 0.1f;
		fountain.targetFrameRate = 10;
		fountain.noiseTimeSpeed = 0.05f;
		Frames(60);
		for (int i = 0; i < 10; i++) {
			List<GameObject> before = Clones();
			Vector3 moving = before[0].transform.position;
			Frames(1);
			Assert.InRange(fountain.transform.localPosition.x, -5, 5);
			Assert.NotEqual(moving, before[0].transform.position);
			Assert.Single(Clones().Except(before));
		}
		GameObject last = Clones().Last();
		// 0.1 s is five frames at deltaTime 0.02; after six frames the newest clone is expected
		// gone.
		Frames(6);
		Assert.DoesNotContain(last, Engine.scene);

		fountain.targetFrameRate = 100;
		Frames(30);
		var spawned = new HashSet<GameObject>();
		for (int i = 0; i < 100; i++) {
			Frames(1);
			spawned.UnionWith(Clones());
		}
		Assert.InRange(spawned.Count, 1, 3);
	}

	[Fact]
	public void BillboardTurnsToFaceCamera () {
		Add<Camera>(3, 5, 4);
		Transform board = Add<BillboardScript>().transform;
		Frames(1);
		// With the board at the origin and the camera at (3, 5, 4), the expected forward drops the
		// height and normalizes (3, 0, 4) to (0.6, 0, 0.8).
		Assert.Equal("(0.60, 0.00, 0.80)", board.forward.ToString());
	}

	[Fact]
	public void ShootSpawnsShotsHalfWayToWall () {
		// The wall's box spans z 9.5..10.5, ahead of the gun, whose 90° turn about x points its up
		// along +z.
		Add<BoxCollider>(0, 0, 10).transform.localScale = new Vector3(10, 10, 1);
		ShootScript gun = Add<ShootScript>();
		gun.transform.localEulerAngles = new Vector3(90, 0, 0);
		gun.zangAudio = gun.gameObject.AddComponent<AudioSource>();
		gun.zangyShot = new GameObject("Shot", true);
		gun.shotDelay = 0.1f;
		Frames(2, "Fire1");
		Assert.Empty(Clones());
		Assert.Equal(0, gun.zangAudio.volume);
		// Ten idle frames (0.2 s, past shotDelay 0.1) come before three held frames. Those must
		// yield three shots at z 4.75, half of the 9.5 to the wall's face.
		Frames(10);
		Frames(3, "Fire1");
		Assert.Equal(1, gun.zangAudio.volume);
		Assert.Equal(3, Clones().Count);
		Assert.All(Clones(), s => Assert.Equal("(0.00, 0.00, 4.75)", s.transform.position.ToString()));
		Frames(1);
		Assert.Equal(0, gun.zangAudio.volume);
	}

	[Fact]
	public void SkyboxTurnsEveryRotationSpeedFrames () {
		SkyboxScript sky = Add<SkyboxScript>();
		sky.skybox = sky.gameObject;
		sky.rotationSpeed = 3;
		for (int i = 0; i < 6; i++) {
			Quaternion before = sky.transform.rotation;
			Frames(1);
			// Frame counts carry over between tests, so the rotation must change only on frames
			// whose count divides by 3, two of any six in a row.
			Assert.Equal(Time.frameCount % 3 == 0, !before.Equals(sky.transform.rotation));
		}
	}

	[Fact]
	public void TexturesScrollOnEveryMaterial () {
		TextureScript textures = Add<TextureScript>();
		textures.materials = new[] { new Material(), new Material() };
		Frames(4);
		// Four frames must scroll each offset to 0.0002. Map(5, 0, 10, -1, 1.5) is -1 + 0.5 × 2.5
		// = 0.25.
		Assert.All(textures.materials, m => Assert.Equal(0.0002f, m.GetTextureOffset("_MainTex").x, 6));
		Assert.Equal(0.25f, MyMath.Map(5, 0, 10, -1, 1.5f));
	}

	[Fact]
	public void DoorKnocksWhenLookedAtFromInsideTrigger () {
		// The player at (0, 1, 0) has a Rigidbody and a box, so it touches the 4-wide trigger
		// around it. The door box spans z 1.3..2.3.
		Add<Camera>(0, 1, 0).gameObject.AddComponent<Rigidbody>().gameObject.AddComponent<BoxCollider>();
		Transform player = Camera.main.transform;
		BoxCollider trigger = Add<BoxCollider>(0, 1, 0);
		trigger.isTrigger = true;
		trigger.transform.localScale = new Vector3(4, 4, 4);
		DoorScript door = trigger.gameObject.AddComponent<DoorScript>();
		door.myCollider = Add<BoxCollider>(0, 1, 1.8f);
		door.myAnimator = door.myCollider.gameObject.AddComponent<Animator>();
		player.LookAt(new Vector3(5, 1, 0));
		Frames(1, "Fire1");
		Assert.Empty(door.myAnimator.triggers);
		player.LookAt(door.myCollider.transform.position);
		Frames(1, "Fire1");
		Assert.Equal(new[] { "Knock" }, door.myAnimator.triggers);
		// At z -5 the player's box (z -5.5..-4.5) is clear of the trigger (z -2..2), so Fire1 must
		// add no knock.
		player.position = new Vector3(0, 1, -5);
		Frames(1, "Fire1");
		Assert.Single(door.myAnimator.triggers);
	}
}
