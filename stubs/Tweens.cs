// Small working replacement for the NGUI tweens that src/ calls: Begin gets or adds the tween,
// which moves localPosition or localScale from where it is to the target over the duration in
// game time, ends exactly on it and then disables itself. A disabled tween stands still.
using UnityEngine;

public abstract class Tween : MonoBehaviour
{
	public float duration;
	protected Vector3 from, to;
	float elapsed;

	protected static T Begin<T> (GameObject go, float duration, Vector3 from, Vector3 to) where T : Tween, new ()
	{
		T tween = go.GetComponent<T> () ?? go.AddComponent<T> ();
		tween.duration = duration;
		tween.from = from;
		tween.to = to;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		bool done = elapsed + 0.0001f >= duration;
		Apply (done ? to : Vector3.Lerp (from, to, elapsed / duration));
		if (done) {
			enabled = false;
		}
	}

	protected abstract void Apply (Vector3 value);
}

public class TweenPosition : Tween
{
	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		return Begin<TweenPosition> (go, duration, go.transform.localPosition, pos);
	}

	protected override void Apply (Vector3 value)
	{
		transform.localPosition = value;
	}
}

public class TweenScale : Tween
{
	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		return Begin<TweenScale> (go, duration, go.transform.localScale, scale);
	}

	protected override void Apply (Vector3 value)
	{
		transform.localScale = value;
	}
}

// src/ only looks this tween up and turns it on and off.
public class TweenRotation : MonoBehaviour
{
}
