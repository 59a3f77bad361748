/*
 * Tests that build trap and adventurer scenes from components, step the engine frame by frame, and
 * assert timing, colliders, lights, sounds, animations and deaths. Most tests build their objects
 * in a Room setup callback, then advance with Engine.Frames or FramesUntil. Contacts are faked
 * with Scenes.Enter, Stay and Exit instead of physics. The Flames and Adventurer helpers are
 * shared builders, and the last test depends on a PlayerPrefs entry keyed by the adventurer's
 * name.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 10 and 11: traps and the adventurer.
/// </summary>
public class TrapTests : GameTest
{
	/// <summary>
	/// Builds a flames launcher at x = 20 with child objects for the fire sprite, the kill zone
	/// (with its collider) and the light. linkToLever switches between free-running flames and
	/// lever-driven flames, as the first two tests show.
	/// </summary>
	private static FlamesLauncher Flames(bool linkToLever)
	{
		GameObject gameObject = Scenes.Make("Flames", new Vector3(20f, 0f, 0f));
		FlamesLauncher flames = gameObject.AddComponent<FlamesLauncher>();
		flames.m_animation = Scenes.Sprite(Scenes.Make("Fire", new Vector3(20f, 0f, 0f), gameObject.transform), Scenes.Anim("flames", false));
		GameObject zone = Scenes.Make("Fire zone", new Vector3(20f, 0f, 0f), gameObject.transform);
		zone.AddComponent<Collider>();
		flames.m_killzone = zone.AddComponent<KillZone>();
		flames.m_killzone.m_itypeDeath = 3;
		flames.m_light = Scenes.Make("Fire light", new Vector3(20f, 0f, 0f), gameObject.transform).AddComponent<Light>();
		flames.m_ffrequency = 0.5f;
		flames.m_blinkToLever = linkToLever;
		return flames;
	}

	[Fact]
	public void FlamesWaitThenBurnWithKillZoneAndLightThenPlayBackAndRepeat()
	{
		FlamesLauncher flames = null;
		Scenes.Room room = Room(r => flames = Flames(false));
		// Before the first burn the zone is harmless, so a player standing in it survives.
		Scenes.Stay(flames.m_killzone, room.player);
		Assert.False(room.player.m_bkill);
		Assert.False(flames.m_light.enabled);

		// The burn enables the light and the kill zone's collider together.
		FramesUntil(() => flames.m_light.enabled, 40);
		Assert.True(flames.m_killzone.collider.enabled);
		// The collider switches off before the light does, so the light stays on while the flames
		// play back.
		FramesUntil(() => !flames.m_killzone.collider.enabled, 20);
		Assert.True(flames.m_light.enabled);
		// After the light goes off, a second burn follows, so the cycle repeats.
		FramesUntil(() => !flames.m_light.enabled, 20);
		FramesUntil(() => flames.m_light.enabled, 40);
		// Standing in the zone during a burn kills the player with the burning-mummy animation.
		Scenes.Stay(flames.m_killzone, room.player);
		Assert.True(room.player.m_bkill);
		Assert.Equal("Momie_flambee", Animation(room.player));
	}

	[Fact]
	public void LeverLinkedFlamesBurnOneCycleAToggle()
	{
		FlamesLauncher flames = null;
		Scenes.Room room = Room(r => {
			flames = Flames(true);
			r.lever.m_linkedLeverable = new NinjaMomie.Leverable[] { flames };
		});
		// Lever-linked flames never fire on their own.
		Engine.Frames(60);
		Assert.False(flames.m_light.enabled);

		// One lever action gives exactly one burn: the light comes on quickly, goes off, then
		// stays off.
		Action(room.lever, room.player);
		FramesUntil(() => flames.m_light.enabled, 5);
		FramesUntil(() => !flames.m_light.enabled, 40);
		Engine.Frames(60);
		Assert.False(flames.m_light.enabled);
	}

	[Fact]
	public void StoneFistDropsKillsAndPushesThePlayerBelowThenRises()
	{
		PoingDePierre fist = null;
		NinjaMomie.Trigger shake = null;
		Scenes.Room room = Room(r => {
			GameObject gameObject = Scenes.Make("Fist", new Vector3(0f, 6f, 0f));
			gameObject.AddComponent<AudioSource>();
			fist = gameObject.AddComponent<PoingDePierre>();
			fist.m_ftimerLaunchCrunshing = 0.5f;
			fist.m_v3positionCrushing = new Vector3(0f, -4f, 0f);
			fist.m_soundCrushing = new AudioClip { name = "crush" };
			fist.m_killZone = Scenes.Make("Fist zone", new Vector3(0f, 5f, 0f), gameObject.transform);
			fist.m_killZone.AddComponent<Collider>();
			fist.m_killZone.AddComponent<KillZone>();
			shake = fist.m_triggerShake = Scenes.Trigger<NinjaMomie.Trigger>("Fist shake", "Player", new Vector3(0f, 0f, 0f));
		});
		// Entering the shake trigger starts the fist's 0.5 s countdown. The kill zone is still
		// inactive, so standing under it is harmless.
		Scenes.Enter(shake, room.player);
		Scenes.Stay(fist.m_killZone.transform, room.player);
		Assert.False(room.player.m_bkill);

		// When the countdown ends, the kill zone activates and the crush clip plays exactly once.
		FramesUntil(() => fist.m_killZone.activeSelf, 40);
		Assert.Equal("crush", Assert.Single(fist.audio.played).name);
		Scenes.Stay(fist.m_killZone.transform, room.player);
		Assert.Equal("momie_death_crush", Animation(room.player));
		Engine.Frame();
		// The player ends up below the crushed fist: starting height 6, crushing offset -4, then 2
		// more, so y = 0.
		Assert.Equal(6f - 4f - 2f, room.player.transform.position.y);
		// The fist rises back to y = 6 and its kill zone is deactivated again.
		FramesUntil(() => fist.transform.position.y == 6f, 40);
		Assert.False(fist.m_killZone.activeSelf);
	}

	[Fact]
	public void LauncherFiresAfterItsOffsetAndAHitProjectileStopsAndGoes()
	{
		ProjectileLauncher launcher = null;
		Room(r => {
			// The prefab root carries the Rigidbody. The child head carries the collider and a
			// Projectile that points back to the root, so velocity is read from
			// shot.transform.parent.
			GameObject projectile = Engine.Prefab("Arrow");
			projectile.AddComponent<Rigidbody>();
			GameObject head = Scenes.Make("Arrow head", new Vector3(0f, 0f, 0f), projectile.transform);
			head.AddComponent<Collider>();
			head.AddComponent<Projectile>().m_parent = projectile;
			launcher = Scenes.Make("Launcher", new Vector3(30f, 1f, 0f)).AddComponent<ProjectileLauncher>();
			launcher.m_projectile = projectile;
			launcher.m_ftimerLaunched = 1f;
			launcher.m_ftimerOffset = 0.25f;
			launcher.m_v3forceLaunched = new Vector3(-6f, 0f, 0f);
		});
		// The 0.25 s offset delays the first shot past these 10 frames. It appears within the next
		// 10.
		Engine.Frames(10);
		Assert.Empty(Object.FindObjectsOfType<Projectile>());
		FramesUntil(() => Object.FindObjectsOfType<Projectile>().Length == 1, 10);
		Projectile shot = Object.FindObjectsOfType<Projectile>()[0];
		// The launch force becomes the velocity directly, and the shot starts at the launcher's
		// position.
		Assert.Equal(new Vector3(-6f, 0f, 0f), shot.transform.parent.rigidbody.velocity);
		Assert.Equal(new Vector3(30f, 1f, 0f), shot.transform.position);

		Engine.Frame();
		// Passing the shot as its own contact simulates a hit. On the next frame it has stopped.
		Scenes.Enter(shot, shot);
		Engine.Frame();
		Assert.Equal(new Vector3(0f, 0f, 0f), shot.transform.parent.rigidbody.velocity);
		// A stopped shot survives 30 frames but is gone by 70, together with its parent.
		Engine.Frames(30);
		Assert.True(shot);
		Engine.Frames(40);
		Assert.False(shot);
		Assert.False(shot.m_parent);
	}

	[Fact]
	public void BladeSpinsAndTorchFlickersWithinItsBounds()
	{
		// No Room is built here; both objects sit at the origin.
		LameCirculaire blade = Scenes.Make("Blade", origin).AddComponent<LameCirculaire>();
		Torch torch = Scenes.Make("Torch", origin).AddComponent<Torch>();
		torch.m_light = torch.gameObject.AddComponent<Light>();
		torch.m_fminIntensity = 0.5f;
		torch.m_fmaxIntensity = 0.8f;
		torch.m_fminRange = 3f;
		torch.m_fmaxRange = 4f;
		Engine.Frames(9);
		// After 9 frames the blade has turned 90 degrees about z.
		Assert.True(blade.transform.rotation == Quaternion.Euler(0f, 0f, 90f));
		Engine.Frames(60);
		// The random flicker stays within the configured intensity and range bounds.
		Assert.InRange(torch.m_light.intensity, 0.5f, 0.8f);
		Assert.InRange(torch.m_light.range, 3f, 4f);
	}

	/// <summary>
	/// Builds an adventurer at x = 40. The front and void triggers react to "Wall", the save-zone
	/// trigger reacts to "SaveZone", and a single blood sprite starts hidden.
	/// </summary>
	private static Adventurer Adventurer(string name)
	{
		GameObject gameObject = Scenes.Make("Adventurer", new Vector3(40f, 0f, 0f));
		gameObject.AddComponent<Rigidbody>();
		gameObject.AddComponent<Collider>();
		Adventurer adventurer = gameObject.AddComponent<Adventurer>();
		adventurer.m_szname = name;
		adventurer.m_animation = Scenes.Sprite(Scenes.Make("Sprite", new Vector3(40f, 0f, 0f), gameObject.transform),
			Scenes.Anim("adventurer_stand"), Scenes.Anim("adventurer_run"), Scenes.Anim("adventurer_death", false));
		adventurer.m_trigerFront = Scenes.Trigger<NinjaMomie.Trigger>("Front", "Wall", new Vector3(39f, 0f, 0f), gameObject.transform);
		adventurer.m_trigerVoidInFront = Scenes.Trigger<NinjaMomie.Trigger>("Void", "Wall", new Vector3(39f, -1f, 0f), gameObject.transform);
		adventurer.m_trigerSaveZone = Scenes.Trigger<NinjaMomie.Trigger>("Save zone", "SaveZone", new Vector3(40f, 0f, 0f), gameObject.transform);
		adventurer.m_blood = new[] { Scenes.Sprite(Scenes.Make("Blood", new Vector3(40f, 0f, 0f), gameObject.transform), Scenes.Anim("blood", false)) };
		return adventurer;
	}

	[Fact]
	public void AdventurerWalksTurnsStandsAndDiesWithRevengeTheFirstTime()
	{
		Adventurer adventurer = null;
		Scenes.Room room = Room(r => adventurer = Adventurer("Explorer"));
		Engine.Frames(20);
		// A fresh adventurer runs left at 5 units per frame step.
		Assert.Equal(-5f, adventurer.rigidbody.velocity.x);
		Assert.Equal("adventurer_run", adventurer.m_animation.getCurrentAnimationName());

		// Touching a wall ahead makes it turn to 180 degrees yaw, and its velocity flips to +5.
		Scenes.Enter(adventurer.m_trigerFront, room.wall);
		Engine.Frame();
		Scenes.Exit(adventurer.m_trigerFront, room.wall);
		Assert.True(adventurer.transform.rotation == Quaternion.Euler(0f, 180f, 0f));
		Engine.Frames(20);
		Assert.Equal(5f, adventurer.rigidbody.velocity.x);

		// Reaching a save zone switches it to standing, and it stops within 50 frames.
		Collider zone = Scenes.Solid("Save zone", "SaveZone", new Vector3(40f, 0f, 0f));
		Scenes.Enter(adventurer.m_trigerSaveZone, zone);
		Engine.Frames(2);
		Assert.Equal("adventurer_stand", adventurer.m_animation.getCurrentAnimationName());
		Engine.Frames(50);
		Assert.Equal(0f, adventurer.rigidbody.velocity.x);

		Assert.False(adventurer.m_blood[0].renderer.enabled);
		// The first death shows blood, the "Revenge !!!" label and a camera tilt, and plays the
		// revenge clip once.
		Scenes.Stay(room.killZone, adventurer);
		Engine.Frame();
		Assert.Equal("adventurer_death", adventurer.m_animation.getCurrentAnimationName());
		Assert.True(adventurer.m_blood[0].renderer.enabled && adventurer.m_blood[0].enabled);
		Assert.Contains("Revenge !!!", GUI.labels);
		Assert.Equal("revenge", Assert.Single(room.camera.audio.played).name);
		Assert.NotEqual(0f, room.camera.transform.rotation.z);
	}

	[Fact]
	public void AKilledAdventurerLoadsDeadWithoutRevenge()
	{
		// Storing 1 under the adventurer's name makes it load already dead: no revenge label and
		// no camera sound.
		PlayerPrefs.SetInt("Explorer", 1);
		Adventurer adventurer = null;
		Scenes.Room room = Room(r => adventurer = Adventurer("Explorer"));
		Engine.Frames(10);
		Assert.True(adventurer.m_bkill);
		Assert.Equal("adventurer_death", adventurer.m_animation.getCurrentAnimationName());
		Assert.Equal(0f, adventurer.rigidbody.velocity.x);
		Assert.DoesNotContain("Revenge !!!", GUI.labels);
		Assert.Empty(room.camera.audio.played);
	}
}
