// The start: does the Unity editor's part on the stand-in engine. It builds the game's levels,
// runs frames from typed commands (see README.md) and shows what a player would see.
using System.Linq;
using UnityEngine;

// Levels are numbered by list position: 0 Title, 1 Field, 2 Sponza; the load command and
// Application.LoadLevel both use these numbers.
Engine.levels.AddRange(new System.Action[] { Title, Field, Sponza });
// Load builds the level without running a frame, so this first Show lists the objects before any
// Start has run.
Engine.Load(0);
Show();
// Testing hasQuit before reading ends the program right after a command whose frames quit, without
// waiting for more input.
for (string line; !Application.hasQuit && (line = System.Console.ReadLine()) != null; ) {
	string[] w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
	// A word that is not a number becomes 0, so "move a 2 3" goes to (0, 2, 3). In "hold Fire1 5",
	// n[0] is the name and n[1] the count. Every branch checks w.Length before it indexes n.
	float[] n = w.Skip(1).Select(s => float.TryParse(s, out float v) ? v : 0).ToArray();
	// This is Main Camera in Title and Player in Field and Sponza; with no camera, move and look
	// fall through to the usage line.
	Transform player = Camera.main?.transform;
	if (w.Length == 3 && w[0] == "click") {
		// Y counts from the top, as in GUI rects, but Input.mousePosition counts from the bottom,
		// so "click 512 400" stores y 368.
		Input.mousePosition = new Vector3(n[0], Screen.height - n[1], 0);
		Frames(1, "mouse 0");
	} else if (w.Length == 2 && w[0] == "key") Frames(1, w[1]);
	else if (w.Length == 3 && w[0] == "hold") Frames((int)n[1], w[1]);
	else if (w.Length == 4 && w[0] == "move" && player != null) player.position = new Vector3(n[0], n[1], n[2]);
	else if (w.Length == 4 && w[0] == "look" && player != null) player.LookAt(new Vector3(n[0], n[1], n[2]));
	else if (w.Length == 2 && w[0] == "load" && n[0] >= 0 && n[0] < Engine.levels.Count) Engine.Load((int)n[0]);
	else if (w.Length == 2 && w[0] == "frames") Frames((int)n[0]);
	else {
		System.Console.WriteLine("commands: click X Y, key NAME, hold BUTTON N, move X Y Z, look X Y Z, load N, frames N");
		// A rejected command runs no frame and skips Show.
		continue;
	}
	Show();
}
if (Application.hasQuit) System.Console.WriteLine("Application.Quit: the game has ended.");

// Stops early once a frame quits. GetButtonDown sees the held name only in the first frame,
// because Engine.Frame copies held into heldBefore at the end of each frame.
void Frames (int count, string held = null) {
	for (int i = 0; i < count && !Application.hasQuit; i++) {
		if (held != null) Input.held.Add(held);
		Engine.Frame();
	}
	// Releasing afterwards makes the next command's press a new one, even for the same button.
	Input.Release();
}

void Show () {
	System.Console.WriteLine($"level {Application.loadedLevel}, frame {Time.frameCount}, cursor {Cursor.lockState}, {(Cursor.visible ? "visible" : "hidden")}");
	foreach (GameObject g in Engine.scene) {
		string s = $"  {g.name} at {g.transform.position} scale {g.transform.localScale} facing {g.transform.forward.ToString("F3")}";
		if (g.GetComponent<Light>() is Light light) s += $", light {light.color}";
		if (g.GetComponent<AudioSource>() is AudioSource a) s += $", audio {a.state} pitch {a.pitch:F2} volume {a.volume:F2}";
		if (g.GetComponent<Collider>() is Collider c) s += $", collider {(c.enabled ? "on" : "off")}{(c.isTrigger ? " trigger" : "")}";
		if (g.GetComponent<Animator>() is Animator an) s += $", animator triggers [{string.Join(" ", an.triggers)}]";
		// Five decimals keep slow scrolling visible: 0.0002 prints as 0.00020, not 0.00.
		if (g.GetComponent<TextureScript>() is TextureScript t) s += string.Concat(t.materials.Select(m => $", {m.name} offset {m.GetTextureOffset("_MainTex").x:F5}"));
		System.Console.WriteLine(s);
	}
}

// A prefab stays out of Engine.scene and serves as the original for Instantiate; the scale is
// uniform.
GameObject Add (string name, float x, float y, float z, float scale = 1, bool prefab = false) {
	GameObject g = new GameObject(name, prefab);
	g.transform.position = new Vector3(x, y, z);
	g.transform.localScale = new Vector3(scale, scale, scale);
	return g;
}

// Physics.Step checks a pair of colliders only when one side has a Rigidbody, so this Rigidbody is
// what lets contacts between the player and the wall or door trigger be reported.
GameObject Player (float z) {
	GameObject player = Add("Player", 0, 1, z);
	player.AddComponent<Camera>();
	player.AddComponent<BoxCollider>();
	player.AddComponent<Rigidbody>();
	return player;
}

void Title () {
	GameObject camera = Add("Main Camera", 0, 1, -10);
	camera.AddComponent<Camera>();
	camera.AddComponent<TitleScreenButtonScript>();
}

void Field () {
	GameObject player = Player(-8);
	player.AddComponent<PlayerScript>();
	player.AddComponent<LockCursorEscScript>();

	GameObject corn = Add("CandyCorn", 0, 0, 0, 1, true);
	CandyCornScript ccs = corn.AddComponent<CandyCornScript>();
	ccs.chanceNotToCollide = 0.95f;
	ccs.chanceNotToPlayAudio = 0.2f;
	corn.AddComponent<AudioSource>();
	corn.AddComponent<MeshCollider>();

	CandyCornArrayScript array = Add("CandyCornArray", 0, 0, 0).AddComponent<CandyCornArrayScript>();
	array.candyCorn = corn;
	array.myFloor = Add("Floor", 0, 0, 0);
	array.arraySizeX = 4;
	array.arraySizeY = 4;
	array.distanceApart = 2;
	array.minimumSize = 0.5f;
	array.maximumSize = 1.5f;
	array.noiseTimeSpeed = 0.02f;
	array.noiseOffsetSpeed = 0.3f;

	GameObject light = Add("Light", 0, 10, 0);
	light.AddComponent<Light>();
	light.AddComponent<LightScript>().noiseTimeSpeed = 0.05f;

	GameObject music = Add("Music", 0, 0, 0);
	music.AddComponent<AudioSource>().Play();
	MusicScript ms = music.AddComponent<MusicScript>();
	ms.chanceToPause = 0.05f;
	ms.chanceToUnpause = 0.2f;
}

void Sponza () {
	GameObject player = Player(-4);
	player.AddComponent<LockCursorScript>();

	// The gun points its up along the player's forward.
	GameObject gun = Add("Gun", 0, 0, 0);
	// Transform.parent is a plain field, so the local (0, 0, 0) set earlier stays local and keeps
	// the gun at the player's position.
	gun.transform.parent = player.transform;
	// A 90° turn about x takes local up (0, 1, 0) to (0, 0, 1).
	gun.transform.localEulerAngles = new Vector3(90, 0, 0);
	ShootScript shoot = gun.AddComponent<ShootScript>();
	shoot.zangAudio = gun.AddComponent<AudioSource>();
	shoot.zangAudio.Play();
	shoot.zangyShot = Add("Shot", 0, 0, 0, 0.5f, true);
	shoot.shotDelay = 0.1f;
	Add("Wall", 0, 5, 15, 10).AddComponent<BoxCollider>();

	// Scale 3 makes the trigger span x 4.5..7.5 and z -1.5..1.5, which holds the door (z 1.3..1.5)
	// and stays clear of the player's start.
	GameObject trigger = Add("DoorTrigger", 6, 1, 0, 3);
	trigger.AddComponent<BoxCollider>().isTrigger = true;
	DoorScript door = trigger.AddComponent<DoorScript>();
	GameObject doorObject = Add("Door", 6, 1, 1.4f);
	doorObject.transform.localScale = new Vector3(2, 2, 0.2f);
	door.myCollider = doorObject.AddComponent<BoxCollider>();
	door.myAnimator = doorObject.AddComponent<Animator>();

	Add("Billboard", -6, 2, 4).AddComponent<BillboardScript>();

	GameObject fountainCorn = Add("FountainCorn", 0, 0, 0, 0.3f, true);
	fountainCorn.AddComponent<Rigidbody>();
	fountainCorn.AddComponent<MeshCollider>();
	// The fountain wanders about its base, away from the gun's line.
	FountainScript fountain = Add("Fountain", 0, 0, 0).AddComponent<FountainScript>();
	// Parenting after positioning keeps local (0, 0, 0), so the fountain starts at the base's
	// (-15, 0, 0).
	fountain.transform.parent = Add("FountainBase", -15, 0, 0).transform;
	fountain.candyCorn = fountainCorn;
	fountain.forceMultiplier = 1000;
	fountain.timeToLive = 0.2f;
	fountain.targetFrameRate = 30;
	fountain.noiseTimeSpeed = 0.01f;

	SkyboxScript sky = Add("Skybox", 0, 0, 0, 100).AddComponent<SkyboxScript>();
	sky.skybox = sky.gameObject;
	sky.rotationSpeed = 1;

	TextureScript textures = Add("Textures", 0, 0, 0).AddComponent<TextureScript>();
	textures.materials = new[] { new Material { name = "Water" }, new Material { name = "Banner" } };
}
