using System;
using UnityEngine;
using Xunit;

// The engine's state is global, as the engine's is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and builds its scene with the example's Scenes.
/// </summary>
public abstract class GameTest
{
	protected static readonly Vector3 origin = new Vector3(0f, 0f, 0f);

	protected GameTest()
	{
		Engine.Clear();
	}

	/// <summary>
	/// The first room, with what the test adds before its first frame; the player stands on the
	/// floor.
	/// </summary>
	protected static Scenes.Room Room(Action<Scenes.Room> add = null)
	{
		Scenes.Room room = Scenes.Room1();
		add?.Invoke(room);
		Engine.Frame();
		Scenes.Enter(room.player.TriggerD, room.floor);
		return room;
	}

	/// <summary>
	/// Holds the axis for the frames given, then lets it go.
	/// </summary>
	protected static void Hold(string axis, float value, int frames = 1)
	{
		Input.SetAxis(axis, value);
		Engine.Frames(frames);
		Input.SetAxis(axis, 0f);
	}

	/// <summary>
	/// Stands in the actionnable's trigger and presses Action for one frame.
	/// </summary>
	protected static void Action(Component actionnable, Component player)
	{
		Input.SetAxis("Action", -1f);
		Scenes.Stay(actionnable, player);
		Engine.Frame();
		Input.SetAxis("Action", 0f);
	}

	protected static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Engine.Frame();
		Input.SetKey(key, false);
		Engine.Frame();
	}

	protected static int FramesUntil(Func<bool> condition, int maxFrames = 600)
	{
		for (int frames = 0; frames < maxFrames; frames++)
		{
			if (condition())
			{
				return frames;
			}
			Engine.Frame();
		}
		throw new Exception("not reached in " + maxFrames + " frames");
	}

	protected static string Animation(Character_Controller player)
	{
		return player.m_animation.getCurrentAnimationName();
	}
}
