/*
 * Builds the first room through Room(), adds the test's own objects in its callback, and drives
 * checkpoints, lever, moving walls, key and lock, chains and heart. Input goes in through Action,
 * Enter, Stay and Press, and results are read from component fields, transforms, PlayerPrefs and
 * GUI.labels. The helpers that build walls, locks and chains are placed where the room does not
 * reach them, or tied to the room's door and second checkpoint.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 5 to 9: checkpoints, level reset on respawn, lever and leverables, key and lock, chains
/// and heart.
/// </summary>
public class LevelTests : GameTest
{
	private static string Sprite(Checkpoint checkpoint)
	{
		// The checkpoint's sprite sits on its parent object, not on the checkpoint itself.
		return checkpoint.m_parent.GetComponent<Animation2D>().getCurrentAnimationName();
	}

	[Fact]
	public void ActionInACheckpointLightsItAndMakesItTheRespawnPoint()
	{
		Scenes.Room room = Room();
		Renderer marker = room.player.m_fxActionnable.renderer;
		Scenes.Enter(room.second, room.player);
		// Entering an actionnable's trigger shows the player's action marker; leaving it hides the
		// marker again.
		Assert.True(marker.enabled);
		Action(room.second, room.player);
		Assert.Same(room.second, room.player.m_linkedCheckpoint);
		// Only the checkpoint that was used changes; the other one stays on frame 0 of its sprite.
		Assert.Equal(0, room.first.m_parent.GetComponent<Animation2D>().getCurrentFrame());
		FramesUntil(() => Sprite(room.second) == "sarcophage_on");
		Scenes.Exit(room.second, room.player);
		Assert.False(marker.enabled);

		// Delete respawns at once, so the player must land on the newly linked checkpoint.
		Press(KeyCode.Delete);
		Assert.Equal(room.second.transform.position, room.player.transform.position);
	}

	[Fact]
	public void ACheckpointFiresOnceASecondAtMost()
	{
		Scenes.Room room = Room();
		Action(room.second, room.player);
		Action(room.first, room.player);
		Assert.Same(room.first, room.player.m_linkedCheckpoint);
		// This third action comes right after the one before, so it must be ignored and the first
		// checkpoint stays linked.
		Action(room.second, room.player);
		Assert.Same(room.first, room.player.m_linkedCheckpoint);

		// After this wait the same action is accepted again.
		Engine.Frames(60);
		Action(room.second, room.player);
		Assert.Same(room.second, room.player.m_linkedCheckpoint);
	}

	private static MovableWall Wall(Vector3 position, bool loop, params Vector3[] offsets)
	{
		// Wall and path sit on the same object. The offsets become the waypoints' m_position
		// values, and the last test shows they are taken from the wall's starting place.
		GameObject gameObject = Scenes.Make("Movable wall", position);
		MovableWall wall = gameObject.AddComponent<MovableWall>();
		PathWaypoint path = gameObject.AddComponent<PathWaypoint>();
		path.m_bloop = loop;
		path.m_fspeed = 5f;
		path.m_listWaypoint = System.Array.ConvertAll(offsets, offset => new Waypoint { m_position = offset });
		return wall;
	}

	[Fact]
	public void RespawnPutsBallsBackAndSwitchesReinitableLeverablesOff()
	{
		PikeBall pikeBall = null;
		IronPikeBall ironPikeBall = null;
		MovableWall wall = null;
		Scenes.Room room = Room(r => {
			pikeBall = Scenes.Make("Pike ball", new Vector3(5f, 5f, 0f)).AddComponent<PikeBall>();
			pikeBall.gameObject.AddComponent<Rigidbody>();
			ironPikeBall = Scenes.Make("Iron pike ball", new Vector3(6f, 5f, 0f)).AddComponent<IronPikeBall>();
			ironPikeBall.gameObject.AddComponent<Rigidbody>();
			// The wall heads for start + (4,0,0) = x 34 and then back to x 30, looping.
			wall = Wall(new Vector3(30f, 0f, 0f), true, new Vector3(4f, 0f, 0f), new Vector3(0f, 0f, 0f));
			r.door.m_bdoorReinitable = true;
			r.lever.m_linkedLeverable = new NinjaMomie.Leverable[] { r.door, wall };
		});
		Action(room.lever, room.player);
		Engine.Frames(60);
		// The balls are moved, pushed and turned by hand as if they had fallen, so that the
		// respawn has something to undo.
		pikeBall.transform.position = new Vector3(5f, 0f, 0f);
		pikeBall.rigidbody.velocity = new Vector3(0f, -3f, 0f);
		ironPikeBall.transform.position = new Vector3(6f, 0f, 0f);
		ironPikeBall.rigidbody.velocity = new Vector3(0f, -3f, 0f);
		pikeBall.transform.rotation = Quaternion.AngleAxis(90f, new Vector3(0f, 0f, 1f));
		Assert.True(room.door.transform.position.y > 1f);
		// The lever has raised the reinitable door and pushed the wall past x 31 before the
		// respawn.
		Assert.True(wall.transform.position.x > 31f);

		Press(KeyCode.Delete);
		// Respawn puts each ball back at its spawn point with no rotation and no speed, and turns
		// both leverables off.
		Assert.Equal(new Vector3(5f, 5f, 0f), pikeBall.transform.position);
		Assert.True(pikeBall.transform.rotation == Quaternion.identity);
		Assert.Equal(new Vector3(0f, 0f, 0f), pikeBall.rigidbody.velocity);
		Assert.Equal(new Vector3(6f, 5f, 0f), ironPikeBall.transform.position);
		Assert.Equal(new Vector3(0f, 0f, 0f), ironPikeBall.rigidbody.velocity);
		Assert.False(room.door.m_bactive);
		Assert.False(wall.m_bactive);
		Assert.Equal(new Vector3(30f, 0f, 0f), wall.transform.position);
		Engine.Frames(60);
		// Once switched off, the door goes back down to its closed place at (16,0,0).
		Assert.Equal(new Vector3(16f, 0f, 0f), room.door.transform.position);

		// Reset on its way back, the wall sets off again from its start.
		Action(room.lever, room.player);
		Engine.Frame();
		Assert.True(wall.transform.position.x < 31f);
	}

	[Fact]
	public void LeverFlipsItsHandleAndTogglesTheDoorWithShakeAndOneSound()
	{
		Scenes.Room room = Room();
		// The doors share one sound cooldown of 0.5 s, which runs down while a door updates.
		Engine.Frames(40);
		Action(room.lever, room.player);
		// Each pull turns the handle 180 degrees about the up axis and back.
		Assert.True(room.lever.m_lever.transform.rotation == Quaternion.AngleAxis(180f, Vector3.up));
		Engine.Frame();
		// The door's motion shakes the camera from the frame after the pull.
		Assert.NotEqual(0f, room.camera.transform.rotation.z);
		FramesUntil(() => room.door.transform.position == new Vector3(16f, 3f, 0f), 120);
		// Only one door sound is heard while the door rises.
		Assert.Equal("door", Assert.Single(room.camera.audio.played).name);

		// This wait lets the shared sound cooldown run out, so the closing plays a second sound.
		Engine.Frames(30);
		Action(room.lever, room.player);
		Assert.True(room.lever.m_lever.transform.rotation == Quaternion.identity);
		FramesUntil(() => room.door.transform.position == new Vector3(16f, 0f, 0f), 120);
		Assert.Equal(2, room.camera.audio.played.Count);
		Engine.Frames(10);
		// The shake is over within ten frames of the door reaching its place.
		Assert.Equal(0f, room.camera.transform.rotation.z);
	}

	[Fact]
	public void MovableWallFollowsItsWaypointsLoopingOrStopping()
	{
		MovableWall looping = null;
		MovableWall stopping = null;
		Scenes.Room room = Room(r => {
			looping = Wall(new Vector3(30f, 0f, 0f), true, new Vector3(0f, 1f, 0f), new Vector3(0f, 0f, 0f));
			stopping = Wall(new Vector3(40f, 0f, 0f), false, new Vector3(0f, 1f, 0f), new Vector3(1f, 1f, 0f));
			r.lever.m_linkedLeverable = new NinjaMomie.Leverable[] { looping, stopping };
		});
		Engine.Frames(30);
		// Linked walls stay still until the lever is pulled.
		Assert.Equal(new Vector3(30f, 0f, 0f), looping.transform.position);

		Action(room.lever, room.player);
		FramesUntil(() => looping.transform.position == new Vector3(30f, 1f, 0f), 60);
		FramesUntil(() => looping.transform.position == new Vector3(30f, 0f, 0f), 60);
		FramesUntil(() => looping.transform.position == new Vector3(30f, 1f, 0f), 60);
		Assert.True(stopping.GetComponent<PathWaypoint>().m_bworks == false);
		// The stopping wall ends on its last offset, (40,0,0) + (1,1,0) = (41,1,0), and its path
		// reports that it has stopped.
		Assert.Equal(new Vector3(41f, 1f, 0f), stopping.transform.position);
	}

	private class KeyAndLock
	{
		public Key key;
		public Lock theLock;
	}

	private static KeyAndLock Lock(Scenes.Room room)
	{
		// The key starts at (4,2,0) with no gravity. The lock trigger only takes objects tagged
		// "Key". m_iidChainUnlock 1 ties the lock to the PlayerPrefs key "Chain1", and the lock is
		// linked to the room's door and second checkpoint.
		KeyAndLock keyAndLock = new KeyAndLock();
		GameObject key = Scenes.Make("Key", new Vector3(4f, 2f, 0f));
		key.tag = "Key";
		key.AddComponent<Collider>();
		key.AddComponent<Rigidbody>().useGravity = false;
		keyAndLock.key = key.AddComponent<Key>();
		keyAndLock.key.m_plane = Scenes.Make("Key plane", key.transform.position, key.transform);
		keyAndLock.key.m_plane.AddComponent<Renderer>();
		keyAndLock.key.m_keyOn = new Texture2D(1, 1) { name = "key on" };
		keyAndLock.theLock = Scenes.Trigger<Lock>("Lock", "Key", new Vector3(8f, 0f, 0f));
		keyAndLock.theLock.m_plane = Scenes.Make("Lock plane", new Vector3(8f, 0f, 0f), keyAndLock.theLock.transform);
		keyAndLock.theLock.m_plane.AddComponent<Renderer>();
		keyAndLock.theLock.m_lockOn = new Texture2D(1, 1) { name = "lock on" };
		keyAndLock.theLock.m_linkedKey = keyAndLock.key;
		keyAndLock.theLock.m_iidChainUnlock = 1;
		keyAndLock.theLock.m_linkedLeverable = new NinjaMomie.Leverable[] { room.door };
		keyAndLock.theLock.m_linkedActionnable = new NinjaMomie.Actionnable[] { room.second };
		return keyAndLock;
	}

	[Fact]
	public void KeyInTheLockUnlocksTogglesItsLinksAndCountsOnTheCamera()
	{
		KeyAndLock keyAndLock = null;
		Scenes.Room room = Room(r => keyAndLock = Lock(r));
		Key key = keyAndLock.key;
		// Moved while nobody carries it, the key goes back to its place on the next frame.
		key.transform.position = new Vector3(4f, 0f, 0f);
		Engine.Frame();
		Assert.Equal(new Vector3(4f, 2f, 0f), key.transform.position);

		Scenes.Stay(key, room.player);
		// Touched by the player, the key is picked up: gravity turns on and the key stays where it
		// is moved.
		Assert.True(key.rigidbody.useGravity);
		key.transform.position = new Vector3(8f, 0f, 0f);
		Engine.Frame();
		Assert.Equal(new Vector3(8f, 0f, 0f), key.transform.position);
		// The camera shows the count label only once a chain has been unlocked.
		Assert.DoesNotContain("1/ 5", GUI.labels);

		Scenes.Enter(keyAndLock.theLock, key);
		Engine.Frame();
		Assert.True(keyAndLock.theLock.m_bunlock);
		Assert.Equal("key on", key.m_plane.renderer.material.mainTexture.name);
		Assert.Equal("lock on", keyAndLock.theLock.m_plane.renderer.material.mainTexture.name);
		Assert.True(room.door.m_bactive);
		Assert.Same(room.second, room.player.m_linkedCheckpoint);
		// Unlocking records chain 1 as 1 in PlayerPrefs and puts "1/ 5" in the camera's labels.
		Assert.Equal(1, PlayerPrefs.GetInt("Chain1"));
		Assert.Contains("1/ 5", GUI.labels);
	}

	[Fact]
	public void ASavedUnlockRestoresTheLockAtLoad()
	{
		PlayerPrefs.SetInt("Chain1", 1);
		KeyAndLock keyAndLock = null;
		Scenes.Room room = Room(r => keyAndLock = Lock(r));
		Assert.True(keyAndLock.theLock.m_bunlock);
		Assert.True(keyAndLock.key.m_bkeyInLock);
		Assert.Equal("lock on", keyAndLock.theLock.m_plane.renderer.material.mainTexture.name);
		Assert.True(room.door.m_bactive);

		// Entering the lock again must not toggle the door back off.
		Scenes.Enter(keyAndLock.theLock, keyAndLock.key);
		Engine.Frame();
		Assert.True(room.door.m_bactive);
	}

	private static ChainHeart Chain(string name, int links)
	{
		GameObject chain = Scenes.Make(name, new Vector3(50f, 0f, 0f));
		for (int i = 1; i <= links; i++)
		{
			// Links are child objects named "1" to n, stacked one unit apart above the chain;
			// Alpha finds them by that name.
			Scenes.Make(i.ToString(), new Vector3(50f, i, 0f), chain.transform).AddComponent<Renderer>();
		}
		return chain.AddComponent<ChainHeart>();
	}

	private static float Alpha(ChainHeart chain, int link)
	{
		return chain.transform.Find(link.ToString()).renderer.material.color.a;
	}

	private class Chains
	{
		public Scenes.Room room;
		public ChainHeart first;
		public ChainHeart second;
		public CheckerChainsHeart checker;
	}

	/// <summary>
	/// Chains "Chain1" and "Chain2" behind a checker, and a heart that opens the room's door.
	/// </summary>
	private static Chains ChainRoom(int firstLinks)
	{
		// The heart uses the checker's own chain array, so both see the same chains.
		Chains chains = new Chains();
		chains.room = Room(r => {
			chains.first = Chain("Chain1", firstLinks);
			chains.second = Chain("Chain2", 2);
			chains.checker = Scenes.Trigger<CheckerChainsHeart>("Checker", "Player", new Vector3(50f, 0f, 0f));
			chains.checker.m_listChain = new[] { chains.first, chains.second };
			Heart heart = Scenes.Make("Heart", new Vector3(50f, 5f, 0f)).AddComponent<Heart>();
			heart.m_listChain = chains.checker.m_listChain;
			heart.m_linkedLeverable = r.door;
		});
		return chains;
	}

	[Fact]
	public void EnteringTheCheckerUnlocksFoundChainsLinkByLinkThenTheHeartOpens()
	{
		PlayerPrefs.SetInt("Chain1", 1);
		PlayerPrefs.SetInt("Chain2", 1);
		Chains chains = ChainRoom(3);
		Engine.Frames(5);
		Assert.False(chains.room.door.m_bactive);

		Scenes.Enter(chains.checker, chains.room.player);
		// Entering the checker moves each chain saved as 1 to 2, before any frame has run.
		Assert.Equal(2, PlayerPrefs.GetInt("Chain1"));
		Assert.Equal(2, PlayerPrefs.GetInt("Chain2"));
		Engine.Frame();
		// Links fade one at a time, link 1 first, while the heart has already opened the door.
		Assert.Equal(0f, Alpha(chains.first, 1));
		Assert.Equal(1f, Alpha(chains.first, 2));
		Assert.True(chains.room.door.m_bactive);
		Engine.Frames(20);
		Assert.Equal(0f, Alpha(chains.first, 3));
		Assert.Equal(0f, Alpha(chains.second, 2));
	}

	[Fact]
	public void AChainWithoutItsKeyHoldsTheHeartAndARolledUpChainLoadsHidden()
	{
		// A chain saved as 2 loads already unlocked, with all its links hidden.
		PlayerPrefs.SetInt("Chain1", 2);
		Chains chains = ChainRoom(2);
		Assert.Equal(0f, Alpha(chains.first, 1));
		Assert.Equal(0f, Alpha(chains.first, 2));
		Assert.True(chains.first.m_bchainUnlock);

		Scenes.Enter(chains.checker, chains.room.player);
		Engine.Frames(10);
		// Chain2 has no saved value, so it stays locked and keeps its links shown, and the heart
		// keeps the door shut.
		Assert.False(chains.second.m_bchainUnlock);
		Assert.Equal(1f, Alpha(chains.second, 1));
		Assert.False(chains.room.door.m_bactive);
	}
}
