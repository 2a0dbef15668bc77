/*
 * The engine's part of the start: the three scenes as the editor would hold them, with only what
 * the game looks up or needs, six blank placeholder clips and one atlas of element names.
 */
using UnityEngine;

public static class Scenes
{
	private static AudioClip[] s_clips;
	private static exAtlas s_atlas;

	// A fresh run: the main menu loads at the end of the first frame and starts in the second.
	public static void Start()
	{
		Host.Reset();
		s_clips = new AudioClip[6];
		string[] t_names = { "bgm", "button", "hit", "inhole", "win", "lose" };
		for (int i = 0; i < t_names.Length; i++)
		{
			s_clips[i] = new AudioClip { name = t_names[i] };
			Host.Resource("Sounds/" + t_names[i], s_clips[i]);
		}
		s_atlas = new exAtlas();
		for (int i = 0; i <= 7; i++) s_atlas.elements.Add("num_" + i);
		s_atlas.elements.AddRange(new[] { "countdown1", "countdown2", "countdown3", "goal_ai", "goal_player" });
		Host.Scene("MainMenu", MainMenu);
		Host.Scene("SelectMenu", SelectMenu);
		Host.Scene("GamePlay", GamePlay);
		Application.LoadLevel("MainMenu");
		Host.Frame();
		Host.Frame();
	}

	private static void MainMenu()
	{
		Button("BtnPlay", 0);
		Button("BtnMore", -120);
		Button("BtnRate", -240);
		new GameObject("MainUI").AddComponent<MxMainUI>().clips = s_clips;
	}

	private static void SelectMenu()
	{
		Button("BtnEasyMode", 120);
		Button("BtnNormalMode", 0);
		Button("BtnHardMode", -120);
		new GameObject("SelectUI").AddComponent<MxSelectUI>();
	}

	private static void GamePlay()
	{
		GameObject t_camera = new GameObject("Main Camera");
		t_camera.transform.position = new Vector3(1.2f, 10, 2.45f);
		t_camera.AddComponent<Camera>().orthographicSize = 3.1f;
		MxGame t_game = t_camera.AddComponent<MxGame>();
		t_game.goPlayer = Host.Prefab("Player");
		t_game.goPlayer.AddComponent<MxPlayerController>();
		t_game.goAI = Host.Prefab("AI");
		t_game.goAI.AddComponent<MxAIController>();
		t_game.goStar = Host.Prefab("Star");
		new GameObject("GUI").AddComponent<MxGameUI>();
		Button("BtnPause", 560);
		Button("BtnMenu", -120);
		Button("BtnResume", 0);
		Button("BtnReplay", 0);
		foreach (string t_name in new[] { "TitlePause", "TitleWin", "TitleLose", "Back", "Container" })
		{
			new GameObject(t_name);
		}
		foreach (string t_name in new[] { "NumTime", "GameResult", "Num1", "Num2" })
		{
			new GameObject(t_name).AddComponent<exSprite>().atlas = s_atlas;
		}
		GameObject t_ball = new GameObject("Ball");
		t_ball.AddComponent<Rigidbody>();
		t_ball.AddComponent<SphereCollider>().radius = 0.15f;
		t_ball.AddComponent<MxBall>();
		foreach (string t_name in new[] { "BorderLU1Glow", "BorderLT1Glow", "BorderLB1Glow", "BorderLL1Glow", "BorderRU1Glow", "BorderRT1Glow", "BorderRB1Glow", "BorderRL1Glow", "BallSprite2", "PlayerSprite2", "AISprite2" })
		{
			GameObject t_glow = new GameObject(t_name);
			t_glow.AddComponent<exSprite>().color.a = 0;
			t_glow.AddComponent<MXBorderFade>();
		}
		new GameObject("CubeAI").AddComponent<BoxCollider>();
		new GameObject("CubePlayer").AddComponent<BoxCollider>();
		GameObject t_wall = new GameObject("Wall");
		t_wall.AddComponent<BoxCollider>();
		t_wall.AddComponent<MxBounce>();
	}

	// A button on the screen's UI plane: sprite, collider and MxButton.
	private static void Button(string p_name, float p_y)
	{
		GameObject t_button = new GameObject(p_name);
		t_button.transform.position = new Vector3(0, p_y, 0);
		t_button.AddComponent<exSprite>();
		t_button.AddComponent<BoxCollider>().size = new Vector3(240, 90, 1);
		t_button.AddComponent<MxButton>();
	}
}
