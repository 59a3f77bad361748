using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for a short run of the game, title to end, and prints what
/// the scripts produced after each step.
/// </summary>
public static class Program
{
	private static Scenes.Room room;

	public static void Main()
	{
		// Starts from an empty world, so no objects are left over from an earlier run.
		Engine.Clear();

		Scenes.Title();
		Engine.Frames(30);
		Input.SetKey(KeyCode.Space, true);
		// RunUntilLoad gives null when no level loads within 600 frames, and the line then ends
		// after "loads ".
		Console.WriteLine("title: a key is pressed -> loads " + Scenes.RunUntilLoad(600));
		Input.SetKey(KeyCode.Space, false);

		Scenes.Menu();
		Engine.Frame();
		// Aims 10 px inside the corner at 32.5% of the width and 30% of the height, where the New
		// choice is expected to react. On a 1024 by 768 screen that is (342.8, 240.4).
		GUI.Click(Screen.width * 0.325f + 10f, Screen.height * 0.3f + 10f);
		Console.WriteLine("menu: New is clicked -> loads " + Scenes.RunUntilLoad(2));

		room = Scenes.Room1();
		Engine.Frame();
		// The player starts without contacts and counts as standing only once its lower trigger is
		// told it meets the floor.
		Scenes.Enter(room.player.TriggerD, room.floor);
		Engine.Frame();
		Show("room NM_Room_1, on the floor");

		Input.SetAxis("Horizontal", 1f);
		Engine.Frames(20);
		Show("walks right");

		Input.SetAxis("Horizontal", 0f);
		Input.SetAxis("Vertical", -1f);
		Engine.Frame();
		// The floor contact has to end, or the player still counts as standing after the jump.
		Scenes.Exit(room.player.TriggerD, room.floor);
		Engine.Frames(10);
		Show("jumps");
		Input.SetAxis("Vertical", 0f);
		// Lands first, because a dash needs a contact.
		Scenes.Enter(room.player.TriggerD, room.floor);
		Input.SetAxis("DashHorizontal", 1f);
		Engine.Frames(3);
		Show("lands and dashes right");
		Input.SetAxis("DashHorizontal", 0f);
		Scenes.Enter(room.player.TriggerR, room.wall);
		Engine.Frame();
		Show("dash ends against the wall");
		Engine.Frames(70);
		// 70 frames cover the hang at the wall before the contact ends.
		Scenes.Exit(room.player.TriggerR, room.wall);

		Scenes.Enter(room.second, room.player);
		// Action is held only while the checkpoint sees the player stay, and is released before
		// the exit.
		Input.SetAxis("Action", -1f);
		Scenes.Stay(room.second, room.player);
		Engine.Frame();
		Input.SetAxis("Action", 0f);
		Scenes.Exit(room.second, room.player);
		Engine.Frame();
		Console.WriteLine("checkpoint: linked to " + room.player.m_linkedCheckpoint.name
			+ ", its sprite " + room.second.m_parent.GetComponent<Animation2D>().getCurrentAnimationName());

		Input.SetAxis("Action", -1f);
		Scenes.Stay(room.lever, room.player);
		Input.SetAxis("Action", 0f);
		Engine.Frames(90);
		Console.WriteLine("lever: pulled; door at " + room.door.transform.position
			+ ", camera played " + string.Join(", ", room.camera.audio.played.ConvertAll(c => c.name)));

		Scenes.Stay(room.killZone, room.player);
		Engine.Frame();
		Show("dies in the pikes (deaths: " + PlayerPrefs.GetInt("PlayerDeath") + ")");
		// Stops at 300 frames if the player never comes back.
		for (int i = 0; i < 300 && !room.player.m_bresurect; i++)
		{
			Engine.Frame();
		}
		Show("comes back at its checkpoint");

		Engine.Frames(10);
		Scenes.Enter(room.warpZone, room.player);
		Input.SetAxis("Action", -1f);
		Scenes.Stay(room.warpZone, room.player);
		Input.SetAxis("Action", 0f);
		Console.WriteLine("warp: Action -> loads " + Scenes.RunUntilLoad(600)
			+ " (saved PosX " + PlayerPrefs.GetFloat("PosX") + ", PosY " + PlayerPrefs.GetFloat("PosY") + ")");

		End end = Scenes.End();
		Engine.Frame();
		Console.WriteLine("end: " + string.Join(" | ", GUI.labels) + " | "
			+ end.GetComponent<NumberDeathText>().m_textMesh.text + " | "
			+ end.GetComponent<TimeGameText>().m_textMesh.text);
	}

	private static void Show(string step)
	{
		Character_Controller player = room.player;
		Console.WriteLine(step + ": position " + player.transform.position + ", velocity "
			+ player.rigidbody.velocity + ", animation " + player.m_animation.getCurrentAnimationName()
			+ ", HUD " + string.Join(" | ", GUI.labels));
	}
}
