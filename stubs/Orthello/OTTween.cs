// Small working replacement for the Orthello 2D sprite library: OTTween, OTEase and OTEasing. A tween sets
// a float member of its owner each frame and ends exactly on its end value; pingPong goes there and back.
using System;
using System.Reflection;
using UnityEngine;

public class OTEase
{
	Func<float, float> f;

	public OTEase(Func<float, float> f)
	{
		this.f = f;
	}

	public float ease(float t)
	{
		return f(t);
	}
}

public static class OTEasing
{
	const float period = 0.3f;

	public static OTEase Linear = new OTEase(t => t);
	public static OTEase ElasticIn = new OTEase(t => t == 0 || t == 1 ? t :
		-(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1 - period / 4) * 2 * Math.PI / period)));
	public static OTEase ElasticOut = new OTEase(t => t == 0 || t == 1 ? t :
		(float)(Math.Pow(2, -10 * t) * Math.Sin((t - period / 4) * 2 * Math.PI / period)) + 1);
}

public class OTTween
{
	public bool pingPong;
	Component owner;
	float duration, elapsed, from, to;
	OTEase easing, back;
	MemberInfo member;

	public OTTween(Component owner, float duration)
	{
		this.owner = owner;
		this.duration = duration;
	}

	public OTTween Tween(string name, object from, object to, OTEase easing)
	{
		return Tween(name, from, to, easing, easing);
	}

	public OTTween Tween(string name, object from, object to, OTEase easing, OTEase pingPongEasing)
	{
		member = owner.GetType().GetMember(name)[0];
		this.from = Convert.ToSingle(from);
		this.to = Convert.ToSingle(to);
		this.easing = easing;
		back = pingPongEasing;
		OT.tweens.Add(this);
		return this;
	}

	// False once the tween has ended, or its owner has left the scene.
	internal bool step(float deltaTime)
	{
		if (owner.gameObject.destroyed) return false;
		elapsed += deltaTime;
		float t = Math.Min(elapsed / duration, 1);
		float value;
		if (!pingPong) {
			value = t == 1 ? to : from + (to - from) * easing.ease(t);
		} else if (t < 0.5f) {
			value = from + (to - from) * easing.ease(t * 2);
		} else {
			value = t == 1 ? from : to + (from - to) * back.ease(t * 2 - 1);
		}
		if (member is FieldInfo) ((FieldInfo)member).SetValue(owner, value);
		else ((PropertyInfo)member).SetValue(owner, value);
		return t < 1;
	}
}
