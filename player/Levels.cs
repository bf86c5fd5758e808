// Builds each level's objects in code, as the Unity player would load them from the level's scene file (the scenes
// are not in the first commit and are not written): only the objects, components and values that the scripts use.
// Art and sound are blank placeholders with a name.
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Picks the builder by level name. The three race levels share Race and differ only in the
	/// game name, which is taken from the name's last character, so "pista2" gives "RallyPista2".
	/// Any other name builds nothing and adds "no level NAME" to the host log.
	/// </summary>
	public static void Build(string level)
	{
		if (level == "MainMenu")
			MainMenu();
		else if (level == "TrackSelect")
			TrackSelect();
		else if (level == "pista1" || level == "pista2" || level == "pista3")
			Race("RallyPista" + level[^1]);
		else
			Host.log.Add("no level " + level);
	}

	/// <summary>
	/// Every object made here is a root with a world position, turned only about the vertical axis
	/// by yaw degrees. The GameObject constructor already puts it in the scene.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, float yaw = 0)
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		g.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return g;
	}

	/// <summary>
	/// Inactive, so the frame loop sends its scripts no messages, and both rays and the commands'
	/// Find skip it. Clones made from it by Instantiate start active.
	/// </summary>
	static GameObject Prefab(string name)
	{
		var g = Make(name);
		g.active = false;
		return g;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };
	static Texture2D Art(string name) => new Texture2D { name = name };
	static GUISkin Skin(string name) => new GUISkin { name = name };
	static GUIText Text(string name) => Make(name).AddComponent<GUIText>();
	static Collider Box(GameObject g, float x, float y, float z) => Box(g, new Vector3(x, y, z));

	/// <summary>
	/// The collider is a box of this size centred on the object's position. It is solid unless
	/// isTrigger is set afterwards.
	/// </summary>
	static Collider Box(GameObject g, Vector3 size)
	{
		var box = g.AddComponent<Collider>();
		box.size = size;
		return box;
	}

	static void MainMenu()
	{
		var camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		var menu = camera.AddComponent<CameraPos>();
		menu.Cameras = new[]
		{
			Make("Title0", -4, 3, -12, 20).transform, Make("Title1", 4, 3, -12, -20).transform,
			Make("Car1", -3, 1, -6).transform, Make("Car2", 0, 1, -6).transform, Make("Car3", 3, 1, -6).transform,
			Make("Poster", 0, 1, 0).transform,
		};
		menu.PosterLight = Make("PosterLight").AddComponent<Light>();
		menu.Sounds = new[] { Clip("move"), Clip("select"), Clip("menuMusic"), Clip("start"), Clip("poster") };
		menu.Logo = Art("Logo");
		menu.SkinHH = Skin("SkinHH");
		menu.telas = new[] { Art("Instructions"), Art("Credits"), Art("ChooseCar"), Art("Poster") };
		// The 3D button, named after the level it loads, close in front of the poster pose.
		var button = Make("TrackSelect", 0, 1, 0.6f);
		// The box is solid, so Physics.Raycast, which skips triggers, can hit it from a ray
		// through the screen. It spans 0.6 by 0.3 around (0, 1, 0.6).
		button.tag = "Button";
		Box(button, 0.6f, 0.3f, 0.05f);
		button.AddComponent<Renderer>();
	}

	static void TrackSelect()
	{
		var loading = Make("LoadingSC").AddComponent<GUITexture>();
		Make("TrackSelect").AddComponent<TrackSelect>().LoadingSC = loading;
		var back = Make("ButtonCenter");
		back.AddComponent<AudioSource>();
		var center = back.AddComponent<ButtonCenter>();
		center.s1 = Skin("s1");
		center.BtSounds = Clip("button");
	}

	static void Race(string gameName)
	{
		// The ground: boxes side by side with their tops at y = 0; the car starts over the road.
		Box(Make("Road", 0, -0.5f), 20, 1, 200);
		Box(Make("Grass", 30, -0.5f), 20, 1, 200);
		// The water spans y 0..1, and the finish line spans z 94.5..95.5. Both are triggers, so
		// rays pass through them and only the touch command reaches them.
		Box(Make("Water", -30, 0.5f), 20, 1, 20).isTrigger = true;
		Box(Make("FinishTrigger", 0, 1, 95), 20, 2, 1).isTrigger = true;
		// The cone is solid, so touching it is sent to the car as a collision rather than a
		// trigger.
		Box(Make("Cone", 5, 0.5f, 50), 0.4f, 1, 0.4f);

		var car = Make("Car", 0, 0.5f);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>().clip = Clip("engine");
		var driver = car.AddComponent<PlayerCar_Script>();
		driver.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
		driver.waterSound = Clip("splash");
		driver.target = car.transform;
		var sound = car.AddComponent<ColliderSOUND>();
		sound.impact = Clip("cone");
		sound.BIGimpact = Clip("crash");
		sound.Penalty = Prefab("Penalty");
		sound.Penalty.AddComponent<Penalty>();
		car.AddComponent<CheckCreator>();
		// The body is made at the car's position, so its 2 by 1 by 4 box spans y 0..1 there. The
		// touch command finds it by the name Collider2 as the car's side of a contact.
		var body = Make("Collider2", 0, 0.5f);
		body.transform.parent = car.transform;
		Box(body, 2, 1, 4);
		// Three inactive bodies are placed under the car and handed to the HUD as Carros.
		var bodies = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			bodies[i] = Prefab("Body" + (i + 1));
			bodies[i].transform.parent = car.transform;
		}

		var skid = Prefab("SkidMark");
		// Side -0.8 makes WheelFL and the left collider; side 0.8 makes WheelFR and the right.
		// Each WheelCollider sits on the car object at (side, 0, 1.2). isGrounded casts down
		// suspensionDistance + radius = 0.6, so with the car at y = 0.5 over the road top at y = 0
		// the wheel counts as grounded.
		foreach (var side in new[] { -0.8f, 0.8f })
		{
			var collider = car.AddComponent<WheelCollider>();
			collider.center = new Vector3(side, 0, 1.2f);
			collider.radius = 0.4f;
			collider.suspensionDistance = 0.2f;
			var wheel = Make(side < 0 ? "WheelFL" : "WheelFR");
			var squeal = wheel.AddComponent<AudioSource>();
			squeal.clip = Clip("squeal");
			// The squeal starts silent. The volume setter clamps any later value to 0..1.
			squeal.volume = 0;
			var model = wheel.AddComponent<WheelSound>();
			model.CorrespondingCollider = collider;
			model.SlipPrefab = skid;
			if (side < 0)
				driver.FrontLeftWheel = collider;
			else
				driver.FrontRightWheel = collider;
		}
		var brakeLight = Make("BrakeLight");
		brakeLight.AddComponent<Light>();
		brakeLight.AddComponent<BrakeLightON>();

		var camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<GrayscaleEffect>().enabled = false;
		var follow = camera.AddComponent<SmoothFollow>();
		follow.target = car.transform;
		// SmoothFollow puts the camera 6 behind and 3 above the car. For the car at (0, 0.5, 0)
		// facing +z, that is (0, 3.5, -6).
		follow.distance = 6;
		follow.height = 3;
		var intro = camera.AddComponent<CameraStart>();
		intro.SCC = follow;
		// The intro poses go from high and far away (y 20, z 100) down to just ahead of the car (y
		// 2, z 8). Each faces back toward the start, with yaw from 135 to 225.
		intro.target = new[]
		{
			Make("Intro0", 0, 20, 100, 180).transform, Make("Intro1", 15, 5, 40, 225).transform,
			Make("Intro2", -15, 5, 20, 135).transform, Make("Intro3", 0, 2, 8, 180).transform,
		};

		var hud = Make("HUD");
		hud.AddComponent<AudioSource>().clip = Clip("music");
		var screen = hud.AddComponent<ScreenHUD>();
		screen.tx1 = Art("Speedometer");
		screen.tx2 = Art("TimeBoard");
		screen.tx3 = Art("BestBoard");
		screen.tx4 = Art("Needle");
		screen.tx5 = Art("Window");
		screen.setas = new[] { Art("ArrowUp"), Art("ArrowDown") };
		screen.HUDString = new int[10];
		screen.HUDGUI = Skin("HUDGUI");
		screen.GameName = gameName;
		screen.Carros = bodies;
		// The countdown starts as an inactive prefab, which the HUD reaches through Counter3.
		var counter = Prefab("Counter3");
		counter.AddComponent<AudioSource>();
		var count = counter.AddComponent<TimerCount>();
		count.textTime = Text("TimeText");
		count.textureGO = Art("Countdown");
		count.SoundsBip = new[] { Clip("beep"), Clip("go") };
		screen.Counter3 = counter.transform;

		// The older end screens, as their animations leave them: the menu at x = 0.5 and the submit panel shown.
		var end = Make("EndMenu", 0.5f);
		end.AddComponent<Animation>();
		var menu = end.AddComponent<ShowMenu>();
		menu.PPT1 = Text("PPT1");
		menu.PPT2 = Text("PPT2");
		menu.TimerMy = Text("TimerMy");
		var tela2 = Make("Tela2");
		tela2.AddComponent<Animation>();
		menu.Tela2 = tela2.AddComponent<GUITexture>();
		var submit = Make("SubmitPanel").AddComponent<TimerSubmit>();
		submit.SubmitVisible = true;
		submit.GameName = gameName;

		// A trigger cube of side 2 at (-5, 1, 30). ActivateTrigger gets the spawn point at (10, 1,
		// 40) and an inactive Mover prefab that carries DestroyOBJ.
		var trigger = Make("Trigger", -5, 1, 30);
		Box(trigger, 2, 2, 2).isTrigger = true;
		var spawn = trigger.AddComponent<ActivateTrigger>();
		spawn.positionOBJ = Make("SpawnPoint", 10, 1, 40).transform;
		spawn.objTr = Prefab("Mover").transform;
		spawn.objTr.gameObject.AddComponent<DestroyOBJ>();
	}
}
