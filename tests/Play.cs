using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as example/ does and passes commands on, keeping what it prints.
public static class Play
{
	private static StringWriter s_out;

	public static void Start(params string[] p_commands)
	{
		// A new process starts with the game's statics as they are declared.
		MxGlobalVar.isSoundLoad = false;
		ButtonInfo.ClickAble = true;
		ButtonInfo.CurrentButton = null;
		s_out = new StringWriter();
		Console.SetOut(s_out);
		Scenes.Start();
		Run(p_commands);
	}

	// Into a match on that difficulty, up to the first frames of its countdown.
	public static void Match(string p_button = "BtnHardMode")
	{
		Start("down BtnPlay", "up BtnPlay", "wait 1", "down " + p_button, "up " + p_button, "wait 0.3");
	}

	public static void Run(params string[] p_commands)
	{
		foreach (string t_command in p_commands) Program.Command(t_command);
	}

	public static string[] Lines { get { return s_out.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries); } }
	public static int Count(string p_line) { return Lines.Count(p_l => p_l == p_line); }

	public static MxGame Game { get { return GameObject.Find("Main Camera").GetComponent<MxGame>(); } }
	public static GameObject Ball { get { return GameObject.Find("Ball"); } }
	public static bool Active(string p_name) { return Host.Named(p_name).activeSelf; }
	public static float Alpha(string p_name) { return Host.Named(p_name).GetComponent<exSprite>().color.a; }

	public static string Sprite(string p_name)
	{
		exSprite t_sprite = Host.Named(p_name).GetComponent<exSprite>();
		return t_sprite.atlas.elements[t_sprite.index];
	}

	public static T Field<T>(object p_target, string p_name)
	{
		return (T)p_target.GetType().GetField(p_name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p_target);
	}
}
