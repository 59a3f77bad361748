/*
 * Plays sprite animations on a bare "Sprite" object and reads back the texture name on its
 * renderer after each frame. Each test builds the sprite with a looping "momie_run" and a
 * non-looping "momie_death_cut" and then switches animations, direction or loop flags between
 * frames. The tests check frame order, looping, the end flag and the log lines written to standard
 * error.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 19: sprite animation.
/// </summary>
public class AnimationTests : GameTest
{
	/// <summary>
	/// The frame time is global and changed for the whole test. The first animation given is the
	/// looping run and becomes m_anim[0]; the death animation is built with looping off.
	/// </summary>
	private static Animation2D Sprite(float speed = 1f)
	{
		// A longer frame time keeps the counts exact: the first frame lasts 0.1 s, then 0.025 s.
		Time.deltaTime = 0.05f;
		Anim run = Scenes.Anim("momie_run");
		run.m_fspeed = speed;
		return Scenes.Sprite(Scenes.Make("Sprite", origin), run, Scenes.Anim("momie_death_cut", false));
	}

	private static string Shown(Animation2D animation)
	{
		// Resources.Load names each texture after its file, so this name tells which frame is on
		// screen.
		return animation.renderer.material.mainTexture.name;
	}

	[Fact]
	public void FramesLoadFromResourcesAndAdvanceByTheirSpeedLooping()
	{
		Animation2D normal = Sprite();
		Animation2D slow = Sprite(0.5f);
		Engine.Frame();
		Assert.Equal("momie_run_0", Shown(normal));
		Assert.Equal("Transparent/Cutout/Soft Edge Unlit", normal.renderer.material.shader.name);

		// At half speed the slow sprite has not moved on yet when the normal one shows frame 1.
		// Three more frames bring the normal one back to frame 0 because it loops, so m_bend stays
		// false.
		Engine.Frames(2);
		Assert.Equal("momie_run_1", Shown(normal));
		Assert.Equal("momie_run_0", Shown(slow));
		Engine.Frames(3);
		Assert.Equal("momie_run_0", Shown(normal));
		Assert.Equal("momie_run_1", Shown(slow));
		Assert.False(normal.m_bend);
	}

	[Fact]
	public void AnimationStopsAtItsEndPlaysReversedHoldsOneFrameAndIgnoresUnknownNames()
	{
		Animation2D animation = Sprite();
		Engine.Frame();
		animation.setAnimation("momie_death_cut");
		Engine.Frames(3);
		Assert.True(animation.m_bend);
		Engine.Frames(5);
		Assert.True(animation.m_bend);
		Assert.Equal("momie_death_cut", animation.getCurrentAnimationName());

		// m_anim[0] is the run, so this stops it from looping and lets the reversed play reach an
		// end.
		animation.m_anim[0].m_bloop = false;
		animation.setReversedAnimation("momie_run");
		Engine.Frame();
		// Played in reverse, the run starts on its last frame and steps down to frame 0.
		Assert.Equal("momie_run_1", Shown(animation));
		Engine.Frames(2);
		Assert.Equal("momie_run_0", Shown(animation));
		Engine.Frames(2);
		Assert.True(animation.m_bend);

		animation.setOneFrameAnimation("momie_run", 1);
		Engine.Frames(10);
		Assert.Equal("momie_run_1", Shown(animation));
		Assert.Equal(1, animation.getCurrentFrame());

		// Debug.Log writes to standard error, so swapping Console.Error captures both
		// "introuvable" lines; the finally block puts the real writer back even if a call throws.
		StringWriter log = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			animation.setAnimation("momie_nowhere");
			animation.setAnimation(7);
		}
		finally
		{
			Console.SetError(error);
		}
		Assert.Contains("momie_nowhere" + "introuvable !!!", log.ToString());
		Assert.Contains("animation id : 7 introuvable !!!", log.ToString());
		// Both lookups fail, so the held one-frame run and its frame 1 are left as they were.
		Assert.Equal("momie_run", animation.getCurrentAnimationName());
		Assert.Equal(1, animation.getCurrentFrame());
	}

	[Fact]
	public void AReversedLoopWrapsToItsLastFrameAndTheNextAnimationPlaysForward()
	{
		Animation2D animation = Sprite();
		Engine.Frame();
		animation.setReversedAnimation("momie_run");
		// With looping on, a reversed play goes from frame 0 back to the last frame instead of
		// stopping.
		FramesUntil(() => Shown(animation) == "momie_run_1", 4);
		FramesUntil(() => Shown(animation) == "momie_run_0", 4);
		FramesUntil(() => Shown(animation) == "momie_run_1", 4);

		animation.m_anim[0].m_bloop = false;
		animation.setAnimation("momie_run");
		// Looping is off, yet a forward play must start from frame 0 and step up to frame 1
		// without being marked ended.
		FramesUntil(() => animation.getCurrentFrame() != 0, 4);
		Assert.Equal(1, animation.getCurrentFrame());
		Assert.False(animation.m_bend);
	}
}
