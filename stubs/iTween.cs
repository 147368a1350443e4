// Stand-in for iTween (the animation asset): Hash, ValueTo, MoveTo, MoveFrom, RotateTo, ScaleTo and
// ScaleFrom. Each tween really runs over its "time" after its "delay", with every ease linear, as a
// coroutine of an iTween component on its target, so it ends with its object. ValueTo calls
// "onupdate" on the target with each value and "oncomplete" on "oncompletetarget" at the end.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCirc }

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
		string onupdate = (string)args["onupdate"];
		Run(target, args, t =>
		{
			if (onupdate != null) Send(target, onupdate, from + (to - from) * t);
		});
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var t0 = target.transform.position;
		var to = (Vector3)args["position"];
		Run(target, args, t => target.transform.position = Vector3.Lerp(t0, to, t));
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		var to = target.transform.position;
		var from = (Vector3)args["position"];
		target.transform.position = from;
		Run(target, args, t => target.transform.position = Vector3.Lerp(from, to, t));
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		var t0 = target.transform.localEulerAngles;
		var to = (Vector3)args["rotation"];
		Run(target, args, t => target.transform.localEulerAngles = Vector3.Lerp(t0, to, t));
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		var t0 = target.transform.localScale;
		var to = (Vector3)args["scale"];
		Run(target, args, t => target.transform.localScale = Vector3.Lerp(t0, to, t));
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { ScaleFrom(target, Hash("scale", scale, "time", time)); }

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		var to = target.transform.localScale;
		var from = (Vector3)args["scale"];
		target.transform.localScale = from;
		Run(target, args, t => target.transform.localScale = Vector3.Lerp(from, to, t));
	}

	static void Run(GameObject target, Hashtable args, Action<float> apply)
	{
		target.AddComponent<iTween>().StartCoroutine(Tween(target, args, apply));
	}

	static IEnumerator Tween(GameObject target, Hashtable args, Action<float> apply)
	{
		float delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		if (delay > 0f) yield return new WaitForSeconds(delay);
		float start = Time.time;
		while (true)
		{
			float t = time <= 0f ? 1f : Mathf.Clamp01((Time.time - start) / time);
			apply(t);
			if (t >= 1f) break;
			yield return null;
		}
		if (args.ContainsKey("oncomplete"))
		{
			var to = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
			Send(to, (string)args["oncomplete"], args["oncompleteparams"]);
		}
	}

	// Calls the named method on every component of the object that has it, public or not.
	static void Send(GameObject target, string method, object value)
	{
		foreach (var c in target.components.ToList())
		{
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) continue;
			var p = m.GetParameters();
			m.Invoke(c, p.Length == 0 ? null : new[] { p[0].ParameterType == typeof(float) ? Convert.ToSingle(value) : value });
		}
	}
}
