// Stand-in for the iTween tweening library: a small working tween of position, scale and alpha
// over "time" seconds (default 1) after "delay", linear whatever the ease type. The From calls
// jump to the given values and tween back to where the object was.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each static call computes its endpoints, applies the start value at once through step(0), then
/// adds an iTween component whose Update counts the delay down, moves the interpolation forward and
/// removes the component when it reaches 1.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	float delay, time, elapsed;
	Action<float> step;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	static float Get(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

	static Vector3 Get(Hashtable args, Vector3 fallback) => new Vector3(Get(args, "x", fallback.x), Get(args, "y", fallback.y), Get(args, "z", fallback.z));

	static void Launch(GameObject target, Hashtable args, Action<float> step)
	{
		step(0);
		iTween tween = target.AddComponent<iTween>();
		tween.time = Get(args, "time", 1);
		tween.delay = Get(args, "delay", 0);
		tween.step = step;
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		bool local = args["local"] is bool b && b;
		Vector3 to = local ? t.localPosition : t.position, from = Get(args, to);
		Launch(target, args, k =>
		{
			if (local)
				t.localPosition = Vector3.Lerp(from, to, k);
			else
				t.position = Vector3.Lerp(from, to, k);
		});
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 to = target.transform.localScale, from = Get(args, to);
		Launch(target, args, k => target.transform.localScale = Vector3.Lerp(from, to, k));
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		float from = Alpha(target), to = Get(args, "alpha", Get(args, "a", from));
		Launch(target, args, k => SetAlpha(target, Mathf.Lerp(from, to, k)));
	}

	public static void FadeFrom(GameObject target, Hashtable args)
	{
		float to = Alpha(target), from = Get(args, "alpha", Get(args, "a", to));
		Launch(target, args, k => SetAlpha(target, Mathf.Lerp(from, to, k)));
	}

	static float Alpha(GameObject target) => target.guiTexture != null ? target.guiTexture.color.a : target.renderer != null ? target.renderer.material.color.a : 1;

	static void SetAlpha(GameObject target, float alpha)
	{
		if (target.guiTexture != null)
			target.guiTexture.color.a = alpha;
		else if (target.renderer != null)
			target.renderer.material.color.a = alpha;
	}

	void Update()
	{
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		elapsed += Time.deltaTime;
		float k = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		step(k);
		if (k >= 1)
			Destroy(this);
	}
}
