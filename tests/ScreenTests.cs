/*
 * Builds the camera, title, menu, movie, end screen and props scenes through Scenes, then reads
 * what the frame left behind. Labels and textures come from GUI, fade colours from
 * Graphics.colors, opened pages from Application.openedURL, and level loads from
 * Scenes.RunUntilLoad, which gives the loaded name or null. Clicks go in through GUI.Click and are
 * seen by a single frame only, because the end of each frame clears them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 12 to 18: camera and HUD, warp and portal, title, menu, cinematic, end screen and props.
/// </summary>
public class ScreenTests : GameTest
{
	[Fact]
	public void CameraFollowsShakesFadesAndDrawsTimerKeysAndSceneName()
	{
		PlayerPrefs.SetFloat("TimerGame", 125.37f);
		PlayerPrefs.SetInt("Chain2", 1);
		Scenes.Room room = Room();
		// 125.37 s plus one frame of 1/60 s is about 125.387 s, which shows as 02, 05 and 38.
		Assert.Contains("02'' 05' 38", GUI.labels);
		Assert.Equal(125.37f + 1f / 60f, PlayerPrefs.GetFloat("TimerGame"), 3);
		Assert.Contains("1/ 5", GUI.labels);
		Assert.Contains("NM_Room_1", GUI.labels);
		// The only fade colour drawn is still partly see-through while the scene fades in after
		// loading.
		Assert.True(Graphics.colors.Single().a < 1f);

		room.player.transform.position = new Vector3(7f, 3f, 0f);
		room.camera.launchShake(0.2f, 2f);
		Engine.Frame();
		// The camera centres on the player and stays 10 units back on z.
		Assert.Equal(new Vector3(7f, 3f, -10f), room.camera.transform.position);
		Assert.NotEqual(0f, room.camera.transform.rotation.z);
		Engine.Frames(12);
		// A shake lasting 0.2 s is over within twelve frames.
		Assert.Equal(0f, room.camera.transform.rotation.z);

		// Once the opening fade is done nothing is drawn, so the fade in starts from a clean
		// state.
		FramesUntil(() => Graphics.colors.Count == 0, 70);
		room.camera.launchFadeIn();
		Engine.Frame();
		float alpha = Graphics.colors.Single().a;
		Engine.Frame();
		Assert.True(Graphics.colors.Single().a > alpha);
		Assert.False(room.camera.isFadeTerminated());
		FramesUntil(() => room.camera.isFadeTerminated(), 70);

		Engine.Frames(60);
		Assert.True(room.camera.m_styleNameScene.normal.textColor.a < 1f);
		// The scene name fades and is then no longer drawn.
		FramesUntil(() => !GUI.labels.Contains("NM_Room_1"), 70);
	}

	[Fact]
	public void PortalMovesThePlayerAndWarpZoneSavesFadesThenLoads()
	{
		Portal portal = null;
		Scenes.Room room = Room(r => {
			portal = Scenes.Make("Portal", new Vector3(2f, 0f, 0f)).AddComponent<Portal>();
			portal.m_portal = Scenes.Make("Portal target", new Vector3(30f, 5f, 0f));
			r.warpZone.m_linkedCheckpoint = r.second;
		});
		Action(portal, room.player);
		Assert.Equal(new Vector3(30f, 5f, 0f), room.player.transform.position);

		Scenes.Enter(room.warpZone, room.second);
		// Entering the warp zone gives the player the warp zone's linked checkpoint.
		Assert.Same(room.second, room.player.m_linkedCheckpoint);
		Engine.Frames(60);
		Action(room.warpZone, room.player);
		// The warp saves the player's place, at x 2 and y 1 here, and stops the game clock.
		Assert.Equal(2f, PlayerPrefs.GetFloat("PosX"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("PosY"));
		Assert.False(room.camera.m_bgameTime);
		Engine.Frames(30);
		Assert.True(room.camera.audio.volume < 1f);
		// The music fades first, and the level only loads after that.
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Assert.Equal("End", Scenes.RunUntilLoad(60));

		Character_Controller player = Room().player;
		// Rebuilding the room puts the player at the saved place and then deletes the saved keys.
		Assert.Equal(new Vector3(2f, 1f, 0f), player.transform.position);
		Assert.False(PlayerPrefs.HasKey("PosX"));
	}

	[Fact]
	public void TitlePromptBlinksAndAnyKeyFadesToTheLinkedScene()
	{
		PressAnyKey title = Scenes.Title();
		Engine.Frames(30);
		Assert.True(title.m_stylePressAnyKey.normal.textColor.a < 1f);
		Assert.Contains("Press any key", GUI.labels);
		Assert.Null(Scenes.RunUntilLoad(90));
		// With no key the title never loads, and the prompt blinks back to above half alpha.
		Assert.True(title.m_stylePressAnyKey.normal.textColor.a > 0.5f);

		Input.SetKey(KeyCode.Space, true);
		Engine.Frames(30);
		// About half way through the fade, the fade alpha and the music volume have moved
		// together.
		Assert.InRange(Graphics.colors.Single().a, 0.4f, 0.6f);
		Assert.True(title.audio.volume < 0.6f);
		Assert.Equal("Menu", Scenes.RunUntilLoad(40));
	}

	[Fact]
	public void MenuNewWipesSavesAndLoadsTheFirstRoomAndTheOtherButtonsOpenPages()
	{
		Scenes.Menu();
		Engine.Frame();
		float[][] buttons = {
			new[] { 0.325f, 0.55f }, new[] { 0.7f, 0.35f }, new[] { 0.79f, 0.35f }, new[] { 0.7f, 0.5f }, new[] { 0.79f, 0.5f }
		};
		string[] pages = buttons.Select(button => {
			// The click lands 10 pixels inside each button's top left corner, given as fractions
			// of the screen.
			GUI.Click(Screen.width * button[0] + 10f, Screen.height * button[1] + 10f);
			Engine.Frame();
			return Application.openedURL;
		}).ToArray();
		Assert.Equal(new[] { "https://social.example/pages/game", "https://social.example/pages/game",
			"http://gameblog.news.example/", "http://www.news.example/", "https://social.example/pages/studio" }, pages);
		Assert.Equal(string.Empty, Application.loadedLevelName);

		PlayerPrefs.SetInt("PlayerDeath", 4);
		// The new game button wipes the saves and loads the first room within one frame.
		GUI.Click(Screen.width * 0.325f + 10f, Screen.height * 0.3f + 10f);
		Assert.Equal("NM_Room_1", Scenes.RunUntilLoad(1));
		Assert.False(PlayerPrefs.HasKey("PlayerDeath"));
	}

	private static MoviePlay Movie()
	{
		MoviePlay movie = Scenes.Make("Movie", origin).AddComponent<MoviePlay>();
		movie.m_szlinkedScene = "Title";
		// A half second movie ends well within the 40 frames allowed.
		movie.movie = new MovieTexture { duration = 0.5f };
		return movie;
	}

	[Fact]
	public void MoviePlaysFullScreenUntilEscapeSpaceOrItsEnd()
	{
		MoviePlay movie = Movie();
		// The movie object adds its own AudioSource and AudioListener when it is created.
		Assert.NotNull(movie.GetComponent<AudioSource>());
		Assert.NotNull(movie.GetComponent<AudioListener>());
		Engine.Frame();
		Assert.True(movie.movie.isPlaying);
		Assert.Same(movie.movie, GUI.textures.Single());
		Assert.Equal("Title", Scenes.RunUntilLoad(40));
		Assert.False(movie.movie.isPlaying);

		foreach (KeyCode key in new[] { KeyCode.Escape, KeyCode.Space })
		{
			Engine.Clear();
			Movie();
			Input.SetKey(key, true);
			// Holding the key does nothing; the scene only loads on the frame after the key is let
			// go.
			Engine.Frames(5);
			Assert.Equal(string.Empty, Application.loadedLevelName);
			Input.SetKey(key, false);
			Assert.Equal("Title", Scenes.RunUntilLoad(1));
		}
	}

	[Fact]
	public void EndScreenShowsGameOverTheDeathCountAndTheSavedTime()
	{
		PlayerPrefs.SetInt("PlayerDeath", 3);
		PlayerPrefs.SetFloat("TimerGame", 125.37f);
		End end = Scenes.End();
		Engine.Frame();
		Assert.Contains("Game Over !", GUI.labels);
		Assert.Equal("Mort : 3", end.GetComponent<NumberDeathText>().m_textMesh.text);
		// The end screen shows 125.37 s as 2, 5 and 37, with no leading zeros, unlike the camera
		// timer.
		Assert.Equal("2'' 5' 37", end.GetComponent<TimeGameText>().m_textMesh.text);

		GUI.Click(Screen.width * 0.5f, Screen.height * 0.6f + 10f);
		Engine.Frame();
		Assert.Equal("https://social.example/pages/game", Application.openedURL);
	}

	[Fact]
	public void PropsOpenTheirLinkShowTheBubbleSwitchTheDoorAndPlayMusic()
	{
		InteractiveWebButton button = null;
		TriggerManji manji = null;
		PlayDoor door = null;
		RandomMusic music = null;
		Scenes.Room room = Room(r => {
			button = Scenes.Make("Web button", origin).AddComponent<InteractiveWebButton>();
			button.m_szlink = "http://www.news.example/";
			manji = Scenes.Trigger<TriggerManji>("Manji", "Player", origin);
			manji.m_bubbleBox = Scenes.Make("Bubble", origin, manji.transform);
			manji.m_bubbleBox.AddComponent<Renderer>();
			GameObject frame = Scenes.Make("Door frame", origin);
			frame.AddComponent<Renderer>();
			door = Scenes.Trigger<PlayDoor>("Door trigger", "Player", origin, frame.transform);
			door.m_textureDoorOn = new Texture2D(1, 1) { name = "on" };
			door.m_textureDoorOff = new Texture2D(1, 1) { name = "off" };
			music = Scenes.Make("Music", origin).AddComponent<RandomMusic>();
			// A single half second track: one play at the start, and a second once it has ended.
			music.m_listMusic = new[] { new AudioClip { name = "track", length = 0.5f } };
			music.m_inumberMusic = 1;
		});
		Action(button, room.player);
		Assert.Equal("http://www.news.example/", Application.openedURL);

		Assert.False(manji.m_bubbleBox.renderer.enabled);
		Scenes.Enter(manji, room.player);
		Scenes.Enter(door, room.player);
		Assert.True(manji.m_bubbleBox.renderer.enabled);
		Assert.Equal("on", door.transform.parent.renderer.material.mainTexture.name);
		Scenes.Exit(manji, room.player);
		Scenes.Exit(door, room.player);
		Assert.False(manji.m_bubbleBox.renderer.enabled);
		Assert.Equal("off", door.transform.parent.renderer.material.mainTexture.name);

		Assert.Single(room.camera.audio.played);
		Engine.Frames(40);
		Assert.Equal(new[] { "track", "track" }, room.camera.audio.played.Select(clip => clip.name));

		PlayerPrefs.SetInt("PlayerDeath", 4);
		// A Reset object wipes the saves on its first frame.
		Scenes.Make("Reset", origin).AddComponent<Reset>();
		Engine.Frame();
		Assert.False(PlayerPrefs.HasKey("PlayerDeath"));
	}
}
