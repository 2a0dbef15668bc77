/*
 * The start: loads MainMenu, then passes on the player's commands, one a line from standard input,
 * until the input ends or the game quits. The commands are listed in README.md.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each line is run as one command; an exception from a command, including one thrown inside a
	/// game method it reached, is printed and the next line is read.
	/// </summary>
	public static void Main()
	{
		Scenes.Start();
		string t_line;
		// quit is tested before reading, so once the game quits no further line is consumed.
		while (!Host.quit && (t_line = Console.ReadLine()) != null)
		{
			try
			{
				Command(t_line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	public static void Command(string p_line)
	{
		// Empty entries are dropped, so "wait   2" gives ["wait", "2"] and a blank line does
		// nothing.
		string[] t_words = p_line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (t_words.Length == 0) return;
		switch (t_words[0])
		{
			case "wait":
				// Run rounds the seconds to whole 1/60 s frames: "wait 0.5" runs 30 frames.
				Host.Run(Number(t_words, 1));
				break;
			case "down":
				// Only an active object can take a press; an inactive one makes Active throw.
				Active(Word(t_words, 1)).SendMessage("OnMouseDown");
				break;
			case "up":
				Active(Word(t_words, 1)).SendMessage("OnMouseUp");
				break;
			case "touch":
				// touch and lift only set the input state; no frame runs until a later wait.
				Host.Touch(Number(t_words, 1), Number(t_words, 2));
				break;
			case "lift":
				Host.Lift();
				break;
			case "back":
				// Frame clears the back flag at its end, so the one frame run here is the only one
				// in which the game sees the key.
				Host.Back();
				Host.Frame();
				break;
			case "trigger":
				// Only the ball receives the message, with the named object's collider as its
				// argument.
				Active("Ball").SendMessage("OnTriggerEnter", Active(Word(t_words, 1)).GetComponent<Collider>());
				break;
			case "collide":
				Collide(Active(Word(t_words, 1)), Number(t_words, 2), Number(t_words, 3));
				break;
			case "show":
				Console.WriteLine(Show(Word(t_words, 1)));
				break;
			default:
				throw new ArgumentException("unknown command '" + t_words[0] + "'");
		}
	}

	// The ball touches the object at (x, ball's y, z); each side gets the other's collider and a
	// normal that points from the other toward it.
	private static void Collide(GameObject p_other, float p_x, float p_z)
	{
		GameObject t_ball = Active("Ball");
		// Using the ball's own y keeps the normal flat: ball at (0, 0.5, 0) and "collide Wall 1 0"
		// give point (1, 0.5, 0), the wall normal (1, 0, 0) and the ball normal (-1, 0, 0).
		Vector3 t_point = new Vector3(p_x, t_ball.transform.position.y, p_z);
		Vector3 t_normal = (t_point - t_ball.transform.position).normalized;
		Collider t_ballCollider = t_ball.GetComponent<Collider>();
		Collider t_otherCollider = p_other.GetComponent<Collider>();
		t_ball.SendMessage("OnCollisionEnter", new Collision { collider = t_otherCollider, contacts = new[] { new ContactPoint { point = t_point, normal = -1 * t_normal, otherCollider = t_otherCollider } } });
		p_other.SendMessage("OnCollisionEnter", new Collision { collider = t_ballCollider, contacts = new[] { new ContactPoint { point = t_point, normal = t_normal, otherCollider = t_ballCollider } } });
	}

	private static string Show(string p_name)
	{
		// Named also finds inactive objects, unlike Active, so show can report them.
		GameObject t_go = Host.Named(p_name) ?? throw new ArgumentException("no object named '" + p_name + "'");
		string t_text = p_name + (t_go.activeSelf ? " active" : " inactive") + " at " + Format(t_go.transform.position);
		Rigidbody t_body = t_go.GetComponent<Rigidbody>();
		if (t_body) t_text += " velocity " + Format(t_body.velocity);
		exSprite t_sprite = t_go.GetComponent<exSprite>();
		if (t_sprite)
		{
			// "none" when the sprite has no atlas or its index is still -1.
			string t_element = t_sprite.atlas != null && t_sprite.index >= 0 ? t_sprite.atlas.elements[t_sprite.index] : "none";
			// The reported scale is the sprite's x scale times the transform's x scale.
			t_text += " sprite " + t_element + " scale " + Format(t_sprite.scale.x * t_go.transform.localScale.x) + " alpha " + Format(t_sprite.color.a);
		}
		return t_text;
	}

	private static GameObject Active(string p_name)
	{
		return GameObject.Find(p_name) ?? throw new ArgumentException("no active object named '" + p_name + "'");
	}

	private static string Word(string[] p_words, int p_index)
	{
		// p_index is also the count of arguments needed: "touch 5" asks for index 2 and fails with
		// "'touch' needs 2 argument(s)".
		if (p_index >= p_words.Length) throw new ArgumentException("'" + p_words[0] + "' needs " + p_index + " argument(s)");
		return p_words[p_index];
	}

	private static float Number(string[] p_words, int p_index)
	{
		// Invariant culture makes "0.5" parse the same on any machine; "0,5" throws a
		// FormatException that Main prints.
		return float.Parse(Word(p_words, p_index), CultureInfo.InvariantCulture);
	}

	private static string Format(float p_value)
	{
		// At most five decimals and no trailing zeros: 2 gives "2", 1.50 gives "1.5", 1/3 gives
		// "0.33333".
		return p_value.ToString("0.#####", CultureInfo.InvariantCulture);
	}

	private static string Format(Vector3 p_value)
	{
		return "(" + Format(p_value.x) + ", " + Format(p_value.y) + ", " + Format(p_value.z) + ")";
	}
}
