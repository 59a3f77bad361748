/*
 * Puts the player of the first room through running, jumping, dashing, wall sliding, death and
 * respawn. Movement comes from axes held for a number of frames through Hold, and contacts come
 * from entering or leaving the player's TriggerD, TriggerL and TriggerR with the floor or the
 * wall. The tests check velocity, gravity, the animation name, effect objects, PlayerPrefs and the
 * sounds the camera plays. The expected speeds assume frames of 1/60 s.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 4: run and jump, dash, wall slide, death and respawn.
/// </summary>
public class PlayerTests : GameTest
{
	[Fact]
	public void RunsToMaxSpeedStopsOnReleaseAndJumpsWithHeldLift()
	{
		Character_Controller player = Room().player;
		Hold("Horizontal", 1f, 30);
		// Thirty frames of holding right reach the top run speed of 5.
		Assert.Equal(5f, player.rigidbody.velocity.x, 2);
		Assert.Equal("momie_run", Animation(player));

		Engine.Frame();
		// Letting go on the ground stops the player at once, and the animation goes back to
		// standing.
		Assert.Equal(0f, player.rigidbody.velocity.x);
		Assert.Equal("momie_stand", Animation(player));

		// Vertical -1 is the jump. It stays held from here on, so later frames keep lifting and
		// the speed goes above 9.
		Input.SetAxis("Vertical", -1f);
		Engine.Frame();
		Assert.Equal(8f, player.rigidbody.velocity.y, 2);
		Assert.Equal("momie_saut_V2", Animation(player));
		Engine.Frames(5);
		Assert.True(player.rigidbody.velocity.y > 9f);
	}

	[Fact]
	public void AccelerationIsHalvedInTheAirAndNeverTowardATouchedWall()
	{
		Scenes.Room room = Room();
		Hold("Horizontal", 1f);
		// One frame on the ground adds 30 × 1/60 = 0.5 to the speed; in the air the same frame
		// adds half, 15 × 1/60 = 0.25.
		Assert.Equal(30f / 60f, room.player.rigidbody.velocity.x, 3);

		// This frame with no input stops the player on the ground, so the air test starts from
		// zero.
		Engine.Frame();
		Scenes.Exit(room.player.TriggerD, room.floor);
		Hold("Horizontal", 1f);
		Assert.Equal(15f / 60f, room.player.rigidbody.velocity.x, 3);

		Scenes.Enter(room.player.TriggerL, room.wall);
		Hold("Horizontal", -1f, 10);
		// Holding left for ten frames while touching the left wall adds nothing, so the speed
		// stays at 0.25.
		Assert.Equal(15f / 60f, room.player.rigidbody.velocity.x, 3);
	}

	[Fact]
	public void DashRunsWithoutGravitySpawnsAfterimageAndDustThenHangsAtTheWall()
	{
		Scenes.Room room = Room();
		Hold("DashHorizontal", 1f, 2);
		Character_Controller player = room.player;
		Assert.Equal(20f, player.rigidbody.velocity.x);
		Assert.False(player.rigidbody.useGravity);
		Assert.Equal("momie_dash", Animation(player));

		ShadowPlayer shadow = Assert.Single(Object.FindObjectsOfType<ShadowPlayer>());
		Assert.NotEmpty(Object.FindObjectsOfType<Fx>());
		// The afterimage gets its own material, so fading it leaves the player's afterimage
		// template as it was.
		Assert.NotSame(player.m_fxShadowPlayer.renderer.material, shadow.renderer.material);
		float alpha = shadow.renderer.material.color.a;
		Engine.Frame();
		Assert.True(shadow.renderer.material.color.a < alpha);

		Scenes.Enter(player.TriggerR, room.wall);
		Engine.Frame();
		Assert.Equal(0f, player.rigidbody.velocity.x);
		Assert.False(player.rigidbody.useGravity);
		Assert.Equal("momie_stand", Animation(player));
		// The player hangs at the wall with no gravity until gravity comes back, within 70 frames.
		FramesUntil(() => player.rigidbody.useGravity, 70);

		Engine.Frames(60);
		// Afterimages and dust remove themselves within the next 60 frames.
		Assert.Empty(Object.FindObjectsOfType<ShadowPlayer>());
		Assert.Empty(Object.FindObjectsOfType<Fx>());
	}

	[Fact]
	public void DashNeedsAContactAndTurnsOnlyOnce()
	{
		Scenes.Room room = Room();
		Scenes.Exit(room.player.TriggerD, room.floor);
		Hold("DashHorizontal", 1f);
		// With no floor or wall touched, a dash does not start.
		Assert.NotEqual(20f, room.player.rigidbody.velocity.x);

		Scenes.Enter(room.player.TriggerD, room.floor);
		Hold("DashHorizontal", 1f, 3);
		Hold("DashVertical", -1f);
		// Vertical -1 turns the dash straight up at 20; the second turn, back to horizontal, is
		// ignored.
		Assert.Equal(new Vector3(0f, 20f, 0f), room.player.rigidbody.velocity);
		Hold("DashHorizontal", -1f);
		Assert.Equal(new Vector3(0f, 20f, 0f), room.player.rigidbody.velocity);
	}

	/// <summary>
	/// In the air against the left wall, a dash to the right ends against the right wall.
	/// </summary>
	private static Character_Controller SlideOnTheRightWall(Scenes.Room room)
	{
		Character_Controller player = room.player;
		// The left wall is the contact that allows the dash in the air. The 70 frames let the hang
		// at the right wall run out.
		Scenes.Exit(player.TriggerD, room.floor);
		Scenes.Enter(player.TriggerL, room.wall);
		Hold("DashHorizontal", 1f);
		Scenes.Exit(player.TriggerL, room.wall);
		Scenes.Enter(player.TriggerR, room.wall);
		Engine.Frames(70);
		return player;
	}

	[Fact]
	public void DashEndingOnASideWallSlidesDownPinnedAndCanJump()
	{
		Character_Controller player = SlideOnTheRightWall(Room());
		Assert.Equal("momie_slide", Animation(player));
		// Sliding falls at 1, and dust is left against the wall.
		Assert.Equal(-1f, player.rigidbody.velocity.y);
		Assert.Contains(Object.FindObjectsOfType<Fx>(), fx => fx.transform.position.x == 0.5f);

		player.transform.position = new Vector3(3f, 0f, 0f);
		Hold("Vertical", 1f);
		// Holding down makes the slide fall at 5. The player moved to x 3 is pulled back to the
		// wall at x 0.
		Assert.Equal(-5f, player.rigidbody.velocity.y);
		Assert.Equal(0f, player.transform.position.x);

		Hold("Vertical", -1f);
		// A jump from the slide adds m_fjump to the current fall speed of -5.
		Assert.Equal(-5f + player.m_fjump, player.rigidbody.velocity.y);
		Assert.Equal("momie_saut_V2", Animation(player));
	}

	[Fact]
	public void SlideEndsOnLeavingTheWallOrTouchingTheFloor()
	{
		Scenes.Room room = Room();
		Character_Controller player = SlideOnTheRightWall(room);
		Scenes.Exit(player.TriggerR, room.wall);
		Engine.Frames(2);
		Assert.True(player.rigidbody.useGravity);
		Assert.Equal("momie_saut_V2", Animation(player));

		// Clearing the engine and building the room again gives a fresh slide for the floor case.
		Engine.Clear();
		room = Room();
		player = SlideOnTheRightWall(room);
		Scenes.Enter(player.TriggerD, room.floor);
		Engine.Frame();
		player.transform.position = new Vector3(3f, 0f, 0f);
		Engine.Frame();
		// After touching the floor the player is no longer pinned, so x 3 is kept.
		Assert.Equal(3f, player.transform.position.x);
	}

	[Fact]
	public void KillZoneKillsThenTheFadeBringsThePlayerBackAtItsCheckpoint()
	{
		Scenes.Room room = Room();
		Character_Controller player = room.player;
		player.transform.position = new Vector3(18f, 0f, 0f);
		Scenes.Stay(room.killZone, player);
		// One Stay in the kill zone kills at once, counts one death in PlayerPrefs and plays the
		// death sound once.
		Assert.True(player.m_bkill);
		Assert.Equal("momie_death_empalee_sol", Animation(player));
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerDeath"));
		Assert.Equal("death", Assert.Single(room.camera.audio.played).name);

		FramesUntil(() => room.camera.m_bmaintainfade);
		Engine.Frames(30);
		// The player stays dead while the fade holds the screen dark.
		Assert.True(player.m_bkill);
		FramesUntil(() => !player.m_bkill);
		Assert.Equal(room.first.transform.position, player.transform.position);
		Assert.Equal("momie_stand", Animation(player));
		Assert.False(room.camera.m_bmaintainfade);

		Scenes.Stay(room.killZone, player);
		// Straight after a respawn the kill zone does not kill; seven frames later it does again.
		Assert.False(player.m_bkill);
		Engine.Frames(7);
		Scenes.Stay(room.killZone, player);
		Assert.True(player.m_bkill);
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerDeath"));
	}

	[Fact]
	public void DeathAnimationFollowsTheTypeAndDeleteRespawnsAtOnce()
	{
		Scenes.Room room = Room();
		Character_Controller player = room.player;
		player.kill(3);
		Assert.Equal("Momie_flambee", Animation(player));
		Press(KeyCode.Delete);
		Assert.False(player.m_bkill);
		// This wait lets the short protection after the respawn run out before the next kill.
		Engine.Frames(7);

		player.kill(0);
		Assert.Equal("momie_death_crush", Animation(player));
		Press(KeyCode.Delete);
		Engine.Frames(7);
		player.kill(9);
		// Type 9 still kills and counts, but the animation stays on standing.
		Assert.Equal("momie_stand", Animation(player));
		Assert.True(player.m_bkill);
		// Three kills in this test, so the count in PlayerPrefs is 3.
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerDeath"));
	}

	[Fact]
	public void ControlIToggleInvulnerabilityWithARedTint()
	{
		Scenes.Room room = Room();
		Character_Controller player = room.player;
		Input.SetKey(KeyCode.LeftControl, true);
		Input.SetKey(KeyCode.I, true);
		Engine.Frames(4);
		Assert.Equal(Color.red, player.m_animation.renderer.material.color);
		Scenes.Stay(room.killZone, player);
		Assert.False(player.m_bkill);

		Input.SetKey(KeyCode.I, false);
		Engine.Frame();
		Input.SetKey(KeyCode.I, true);
		Engine.Frames(4);
		Assert.Equal(Color.white, player.m_animation.renderer.material.color);
		Scenes.Stay(room.killZone, player);
		Assert.True(player.m_bkill);
	}
}
