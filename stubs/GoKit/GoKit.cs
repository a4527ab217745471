// Stand-in for GoKit, the tween library: Go.to moves Vector3 properties of a target over a
// duration as the host runs frames, ends on the exact value, then calls onComplete.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoEaseType { Linear, BackOut }

public abstract class AbstractGoTween { }

public class GoTween : AbstractGoTween
{
	public readonly object target;
	internal readonly GoTweenConfig config;
	private readonly float duration;
	private readonly List<Vector3> starts = new List<Vector3>();
	private float elapsed;

	public GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		this.config = config;
		foreach (var p in config.properties) starts.Add((Vector3)Property(p.Key).GetValue(target));
	}

	private PropertyInfo Property(string name) { return target.GetType().GetProperty(name); }

	// Moves the properties on; true once they stand on their end values.
	internal bool Advance(float deltaTime)
	{
		elapsed += deltaTime;
		float t = Math.Min(1, elapsed / duration), u = t - 1;
		if (config.easeType == GoEaseType.BackOut) t = 1 + u * u * (2.70158f * u + 1.70158f);
		for (int i = 0; i < starts.Count; i++) {
			var end = config.properties[i].Value;
			Property(config.properties[i].Key).SetValue(target, u == 0 ? end : starts[i] + (end - starts[i]) * t);
		}
		return u == 0;
	}
}

public class GoTweenConfig
{
	internal readonly List<KeyValuePair<string, Vector3>> properties = new List<KeyValuePair<string, Vector3>>();
	internal GoEaseType easeType;
	internal Action<AbstractGoTween> onCompleteHandler;

	public GoTweenConfig position(Vector3 end) { return vector3Prop("position", end); }
	public GoTweenConfig localPosition(Vector3 end) { return vector3Prop("localPosition", end); }

	public GoTweenConfig vector3Prop(string propertyName, Vector3 end)
	{
		properties.Add(new KeyValuePair<string, Vector3>(propertyName, end));
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler = onComplete;
		return this;
	}
}

public static class Go
{
	internal static readonly List<GoTween> tweens = new List<GoTween>();

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		var tween = new GoTween(target, duration, config);
		tweens.Add(tween);
		return tween;
	}

	public static void killAllTweensWithTarget(object target) { tweens.RemoveAll(t => t.target == target); }

	internal static void Update(float deltaTime)
	{
		foreach (var t in tweens.ToArray()) {
			if (tweens.Contains(t) && t.Advance(deltaTime)) {
				tweens.Remove(t);
				t.config.onCompleteHandler?.Invoke(t);
			}
		}
	}
}
