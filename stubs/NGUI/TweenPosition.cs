// Stand-in for NGUI's TweenPosition: moves its object's local position from `from` to `to` and
// back again, one way per `duration` seconds, while enabled.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	private float _time;

	void Update()
	{
		_time += Time.deltaTime;
		float f = _time / duration % 2f;
		if (f > 1f) f = 2f - f;
		transform.localPosition = Vector3.Lerp(from, to, f);
	}
}
