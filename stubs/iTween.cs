/*
 * Stand-in for the iTween tween library, with ValueTo, ScaleTo and FadeTo and the keys and easings
 * that the game passes. A tween is an iTween component on its target: after its delay it moves its
 * value over its time, sending onupdate, then sets the end value and sends oncomplete.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutExpo, easeOutExpo, easeOutQuart }

	private Hashtable m_args;
	private Func<Action<float>> m_begin;	///< reads the start value, gives what sets a fraction of the way
	private Action<float> m_apply;
	private float m_elapsed;

	public static Hashtable Hash(params object[] p_args)
	{
		Hashtable t_hash = new Hashtable();
		for (int i = 0; i + 1 < p_args.Length; i += 2)
		{
			t_hash[p_args[i]] = p_args[i + 1];
		}
		return t_hash;
	}

	public static void ValueTo(GameObject p_target, Hashtable p_args)
	{
		float t_from = Convert.ToSingle(p_args["from"]);
		float t_to = Convert.ToSingle(p_args["to"]);
		Launch(p_target, p_args, () => p_f => p_target.SendMessage((string)p_args["onupdate"], t_from + (t_to - t_from) * p_f));
	}

	public static void ScaleTo(GameObject p_target, Hashtable p_args)
	{
		Vector3 t_to = (Vector3)p_args["scale"];
		Launch(p_target, p_args, () =>
		{
			Vector3 t_from = p_target.transform.localScale;
			return p_f => p_target.transform.localScale = Vector3.Lerp(t_from, t_to, p_f);
		});
	}

	public static void FadeTo(GameObject p_target, Hashtable p_args)
	{
		float t_to = Convert.ToSingle(p_args["alpha"]);
		exSprite t_sprite = p_target.GetComponent<exSprite>();
		Launch(p_target, p_args, () =>
		{
			float t_from = t_sprite.color.a;
			return p_f => t_sprite.color.a = t_from + (t_to - t_from) * p_f;
		});
	}

	private static void Launch(GameObject p_target, Hashtable p_args, Func<Action<float>> p_begin)
	{
		iTween t_tween = p_target.AddComponent<iTween>();
		t_tween.m_args = p_args;
		t_tween.m_begin = p_begin;
	}

	private void Update()
	{
		m_elapsed += (bool)(m_args["ignoretimescale"] ?? false) ? Time.unscaledDeltaTime : Time.deltaTime;
		float t_delay = Convert.ToSingle(m_args["delay"] ?? 0);
		if (m_elapsed < t_delay) return;
		if (m_apply == null) m_apply = m_begin();
		float t_fraction = (m_elapsed - t_delay) / Convert.ToSingle(m_args["time"] ?? 1);
		if (t_fraction < 1)
		{
			m_apply(Ease(t_fraction));
			return;
		}
		m_apply(1);
		Destroy(this);
		if (m_args["oncomplete"] != null)
		{
			((GameObject)(m_args["oncompletetarget"] ?? gameObject)).SendMessage((string)m_args["oncomplete"]);
		}
	}

	private float Ease(float p_t)
	{
		object t_ease = m_args["easetype"] ?? EaseType.easeOutExpo;
		switch (t_ease is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)t_ease, true) : (EaseType)t_ease)
		{
			case EaseType.easeOutQuart:
				return 1 - (float)Math.Pow(1 - p_t, 4);
			case EaseType.easeOutExpo:
				return 1 - (float)Math.Pow(2, -10 * p_t);
			default:
				return p_t < 0.5f ? (float)Math.Pow(2, 20 * p_t - 10) / 2 : 1 - (float)Math.Pow(2, 10 - 20 * p_t) / 2;
		}
	}
}
