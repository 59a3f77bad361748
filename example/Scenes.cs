using UnityEngine;

/// <summary>
/// The engine's part that a scene file holds: the game's objects made from its scripts, their
/// fields wired as the inspector would, and the contacts that physics would report.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The position is set before the parent.
	/// </summary>
	public static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = position;
		gameObject.transform.parent = parent;
		return gameObject;
	}

	public static Anim Anim(string path, bool loop = true)
	{
		return new Anim { m_szpath = path, m_bloop = loop };
	}

	public static Animation2D Sprite(GameObject gameObject, params Anim[] anims)
	{
		// The renderer goes on first, because Animation2D shows its frames through this renderer's
		// material.
		gameObject.AddComponent<Renderer>();
		Animation2D animation = gameObject.AddComponent<Animation2D>();
		animation.m_anim = anims;
		return animation;
	}

	/// <summary>
	/// tag is the only tag of collider this trigger reacts to.
	/// </summary>
	public static T Trigger<T>(string name, string tag, Vector3 position, Transform parent = null) where T : NinjaMomie.Trigger, new()
	{
		T trigger = Make(name, position, parent).AddComponent<T>();
		trigger.m_sztagTriggered = tag;
		return trigger;
	}

	/// <summary>
	/// Something that the triggers meet: a collider with a tag.
	/// </summary>
	public static Collider Solid(string name, string tag, Vector3 position)
	{
		GameObject gameObject = Make(name, position);
		gameObject.tag = tag;
		return gameObject.AddComponent<Collider>();
	}

	/// <summary>
	/// Delivers a contact as physics would. receiver gets the message, and other must carry a
	/// collider. The order matters: Enter(checkpoint, player) tells the checkpoint about the
	/// player.
	/// </summary>
	public static void Enter(Component receiver, Component other)
	{
		receiver.gameObject.SendMessage("OnTriggerEnter", other.collider);
	}

	public static void Stay(Component receiver, Component other)
	{
		receiver.gameObject.SendMessage("OnTriggerStay", other.collider);
	}

	public static void Exit(Component receiver, Component other)
	{
		receiver.gameObject.SendMessage("OnTriggerExit", other.collider);
	}

	public static CameraController Camera(string sceneName)
	{
		GameObject gameObject = Make("Main Camera", new Vector3(0f, 0f, -10f));
		gameObject.tag = "MainCamera";
		// The player's death sound and the door's sound are recorded in this source's played list.
		gameObject.AddComponent<AudioSource>();
		CameraController camera = gameObject.AddComponent<CameraController>();
		camera.m_sznameScene = sceneName;
		camera.m_fade = new Texture2D(1, 1);
		camera.m_soundRevenge = new AudioClip { name = "revenge" };
		return camera;
	}

	public static Checkpoint Checkpoint(string name, Vector3 position)
	{
		GameObject gameObject = Make(name, position);
		gameObject.AddComponent<Collider>();
		Checkpoint checkpoint = gameObject.AddComponent<Checkpoint>();
		checkpoint.m_parent = Make(name + " sarcophage", position, gameObject.transform);
		// The activation plays once and then gives way to the looping lit sprite.
		Sprite(checkpoint.m_parent, Anim("sarcophage_activation", false), Anim("sarcophage_on"));
		return checkpoint;
	}

	/// <summary>
	/// The player, linked to its checkpoint, with its sprite, its four side triggers and the
	/// prefabs of its dust and afterimage.
	/// </summary>
	public static Character_Controller Player(Checkpoint checkpoint)
	{
		Vector3 position = checkpoint.transform.position;
		GameObject gameObject = Make("Player", position);
		gameObject.tag = "Player";
		gameObject.AddComponent<Rigidbody>();
		gameObject.AddComponent<Collider>();
		Character_Controller player = gameObject.AddComponent<Character_Controller>();
		player.m_linkedCheckpoint = checkpoint;
		// kill(type) shows the death animations in this order: 0 crush, 2 pikes, 3 flames. A type
		// with no animation, such as 9, keeps the current one.
		player.m_animation = Sprite(Make("Momie", position, gameObject.transform),
			Anim("momie_stand"), Anim("momie_run"), Anim("momie_saut_V2"), Anim("momie_dash"),
			Anim("momie_supermomie"), Anim("momie_slide"), Anim("momie_death_crush", false),
			Anim("momie_death_cut", false), Anim("momie_death_empalee_sol", false), Anim("Momie_flambee", false));
		string[] sides = { "TriggerU", "TriggerD", "TriggerR", "TriggerL" };
		TriggerController[] triggers = new TriggerController[4];
		// m_idirection must follow the order of sides: 0 up, 1 down, 2 right, 3 left.
		for (int i = 0; i < 4; i++)
		{
			// Every side reacts to "Wall", so the floor and the walls carry that tag.
			triggers[i] = Trigger<TriggerController>(sides[i], "Wall", position, gameObject.transform);
			triggers[i].m_idirection = i;
		}
		player.TriggerU = triggers[0];
		player.TriggerD = triggers[1];
		player.TriggerR = triggers[2];
		player.TriggerL = triggers[3];
		player.m_fxActionnable = Make("action", position, gameObject.transform);
		// The action marker stays hidden until the player stands in something it can act on.
		player.m_fxActionnable.AddComponent<Renderer>().enabled = false;

		GameObject dust = Engine.Prefab("Dust");
		dust.AddComponent<Fx>().m_animation = Sprite(dust, Anim("dust", false));
		player.m_fxDustDash = dust.transform;
		// Dash and slide use the same dust prefab.
		player.m_fxDustSlide = dust.transform;
		GameObject shadow = Engine.Prefab("ShadowPlayer");
		shadow.AddComponent<Renderer>();
		shadow.AddComponent<ShadowPlayer>();
		player.m_fxShadowPlayer = shadow.transform;
		// Each afterimage gets its own copy of this material, so its fading leaves the prefab as
		// it is.
		player.m_materialShadowPlayer = new Material(Shader.Find("Transparent/Diffuse"));
		player.m_deathSound = new AudioClip { name = "death" };
		return player;
	}

	public static Door Door(string name, Vector3 position, Vector3 offsetOpening)
	{
		GameObject gameObject = Make(name, position);
		gameObject.AddComponent<AudioSource>();
		Door door = gameObject.AddComponent<Door>();
		door.m_v3offsetOpening = offsetOpening;
		door.m_soundActivation = new AudioClip { name = "door" };
		return door;
	}

	public static Lever Lever(string name, Vector3 position, params NinjaMomie.Leverable[] leverables)
	{
		GameObject gameObject = Make(name, position);
		Lever lever = gameObject.AddComponent<Lever>();
		lever.m_lever = Make(name + " handle", position, gameObject.transform);
		lever.m_linkedLeverable = leverables;
		return lever;
	}

	/// <summary>
	/// The level of the first room: two checkpoints, a lever and its door, a kill zone and a warp
	/// zone to the end.
	/// </summary>
	public class Room
	{
		public Checkpoint first;
		public Checkpoint second;
		public CameraController camera;
		public Character_Controller player;
		public Collider floor;
		public Collider wall;
		public Door door;
		public Lever lever;
		public KillZone killZone;
		public WarpZone warpZone;
	}

	public static Room Room1()
	{
		Room room = new Room();
		room.first = Checkpoint("Checkpoint 1", new Vector3(0f, 0f, 0f));
		room.second = Checkpoint("Checkpoint 2", new Vector3(12f, 0f, 0f));
		room.camera = Camera("NM_Room_1");
		room.player = Player(room.first);
		// The floor is tagged "Wall" so the lower trigger counts it as a contact.
		room.floor = Solid("Floor", "Wall", new Vector3(0f, -1f, 0f));
		// Layout: wall at x 10, second checkpoint at 12, lever at 14, door at 16 opening 3 up to
		// (16, 3, 0), pikes at 18 and warp at 24.
		room.wall = Solid("Wall", "Wall", new Vector3(10f, 0f, 0f));
		room.door = Door("Door", new Vector3(16f, 0f, 0f), new Vector3(0f, 3f, 0f));
		room.lever = Lever("Lever", new Vector3(14f, 0f, 0f), room.door);
		GameObject pikes = Make("Pikes", new Vector3(18f, -1f, 0f));
		pikes.AddComponent<Collider>();
		room.killZone = pikes.AddComponent<KillZone>();
		// Death type 2 shows momie_death_empalee_sol.
		room.killZone.m_itypeDeath = 2;
		GameObject warp = Make("Warp", new Vector3(24f, 0f, 0f));
		warp.AddComponent<Collider>();
		room.warpZone = warp.AddComponent<WarpZone>();
		room.warpZone.m_sznameScene = "End";
		room.warpZone.m_v3targetPosition = new Vector3(2f, 1f, 0f);
		return room;
	}

	public static PressAnyKey Title()
	{
		GameObject gameObject = Make("Title", new Vector3(0f, 0f, 0f));
		gameObject.AddComponent<AudioSource>();
		PressAnyKey title = gameObject.AddComponent<PressAnyKey>();
		title.m_szlinkedScene = "Menu";
		title.m_szpress = "Press any key";
		title.m_fade = new Texture2D(1, 1);
		title.m_background = new Texture2D(Screen.width, Screen.height);
		title.m_stylePressAnyKey.normal.textColor = Color.white;
		return title;
	}

	public static Menu Menu()
	{
		Menu menu = Make("Menu", new Vector3(0f, 0f, 0f)).AddComponent<Menu>();
		menu.m_background = new Texture2D(Screen.width, Screen.height);
		menu.m_foreground = new Texture2D(Screen.width, Screen.height);
		return menu;
	}

	public static End End()
	{
		GameObject gameObject = Make("End", new Vector3(0f, 0f, 0f));
		End end = gameObject.AddComponent<End>();
		end.m_background = new Texture2D(Screen.width, Screen.height);
		gameObject.AddComponent<NumberDeathText>().m_textMesh = Make("Deaths", new Vector3(0f, 1f, 0f), gameObject.transform).AddComponent<TextMesh>();
		gameObject.AddComponent<TimeGameText>().m_textMesh = Make("Time", new Vector3(0f, -1f, 0f), gameObject.transform).AddComponent<TextMesh>();
		return end;
	}

	/// <summary>
	/// Runs frames until the scripts load a level, at most maxFrames; the name of the level, or
	/// null when none was loaded.
	/// </summary>
	public static string RunUntilLoad(int maxFrames)
	{
		string before = Application.loadedLevelName;
		// Compares names, so loading the level that is already loaded counts as no load. A
		// maxFrames of zero or less runs no frame and gives null.
		for (int i = 0; i < maxFrames && Application.loadedLevelName == before; i++)
		{
			Engine.Frame();
		}
		return Application.loadedLevelName == before ? null : Application.loadedLevelName;
	}
}
