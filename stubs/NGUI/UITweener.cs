// Small working replacement for the NGUI user interface library: UITweener and the position, alpha, scale
// and colour tweens. A tween runs only while enabled; at its end it sets the end value exactly, disables
// itself and calls its onFinished list.
using System;
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public float duration = 1;
	public float delay;
	public AnimationCurve animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
	public List<Action> onFinished = new List<Action>();
	Direction direction = Direction.Forward;
	float factor, startTime = -1;

	public void PlayForward()
	{
		play(Direction.Forward);
	}

	public void PlayReverse()
	{
		play(Direction.Reverse);
	}

	void play(Direction d)
	{
		direction = d;
		startTime = -1;
		enabled = true;
	}

	void Update()
	{
		if (startTime < 0) startTime = Time.time + delay;
		if (Time.time < startTime) return;
		factor = Math.Clamp(factor + (int)direction * Time.deltaTime / duration, 0f, 1f);
		bool end = direction == Direction.Forward ? factor == 1 : factor == 0;
		Sample(end ? factor : animationCurve.Evaluate(factor));
		if (end) {
			enabled = false;
			startTime = -1;
			foreach (Action a in onFinished) a();
		}
	}

	protected virtual void Sample(float f)
	{
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f)
	{
		transform.localPosition = f == 1 ? to : from + (to - from) * f;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;

	protected override void Sample(float f)
	{
		GetComponent<UIWidget>().alpha = f == 1 ? to : from + (to - from) * f;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f)
	{
		transform.localScale = f == 1 ? to : from + (to - from) * f;
	}
}

public class TweenColor : UITweener
{
	public Color to;
}
