// Small working replacement for the FingerGestures touch plugin, which no registry serves: written
// from how the game's scripts use it, with only the events they answer. One object with this
// script stands in each scene and turns Input.touches into gestures each frame.
using System;
using UnityEngine;

/// <summary>
/// Raises finger, drag, pinch and tap events from the touches of each frame. Hold times use real
/// time, so they are measured while the game is paused too.
/// </summary>
public class FingerGestures : MonoBehaviour
{
	/// <summary>
	/// A lift within this many seconds of the touch, with no move, is a tap.
	/// </summary>
	const float TapTime = 0.3f;
	/// <summary>
	/// A tap within this many seconds and pixels of the last one adds to its tap count.
	/// </summary>
	const float TapInterval = 0.3f;
	const float TapDistance = 20f;

	public static event Action<int, Vector2> OnFingerDown;
	public static event Action<int, Vector2, float> OnFingerStationary;
	public static event Action<int, Vector2, Vector2> OnFingerDragMove;
	public static event Action<int, Vector2> OnFingerDragEnd;
	public static event Action<Vector2, Vector2, float> OnPinchMove;
	public static event Action<int, Vector2, float> OnFingerUp;
	public static event Action<Vector2, int> OnTap;

	private float[] downTime = new float[10];
	private float[] restTime = new float[10];
	private bool[] moved = new bool[10];
	private float lastTapTime = float.NegativeInfinity;
	private Vector2 lastTapPosition;
	private int tapCount;

	public void Update()
	{
		Touch[] touches = Input.touches;
		float now = Time.realtimeSinceStartup;
		foreach (Touch touch in touches)
		{
			int finger = touch.fingerId;
			switch (touch.phase)
			{
				case TouchPhase.Began:
					downTime[finger] = now;
					restTime[finger] = now;
					moved[finger] = false;
					if (OnFingerDown != null)
						OnFingerDown(finger, touch.position);
					break;
				case TouchPhase.Stationary:
					if (OnFingerStationary != null)
						OnFingerStationary(finger, touch.position, now - restTime[finger]);
					break;
				case TouchPhase.Moved:
					moved[finger] = true;
					restTime[finger] = now;
					if (touches.Length == 1 && OnFingerDragMove != null)
						OnFingerDragMove(finger, touch.position, touch.deltaPosition);
					break;
				default:
					if (moved[finger] && OnFingerDragEnd != null)
						OnFingerDragEnd(finger, touch.position);
					if (OnFingerUp != null)
						OnFingerUp(finger, touch.position, now - downTime[finger]);
					if (!moved[finger] && now - downTime[finger] <= TapTime)
						Tap(touch.position, now);
					break;
			}
		}
		// The pinch delta is how much the distance between the two fingers grew this frame.
		if (touches.Length == 2 && (touches[0].phase == TouchPhase.Moved || touches[1].phase == TouchPhase.Moved))
		{
			float before = ((touches[0].position - touches[0].deltaPosition) - (touches[1].position - touches[1].deltaPosition)).magnitude;
			float after = (touches[0].position - touches[1].position).magnitude;
			if (OnPinchMove != null)
				OnPinchMove(touches[0].position, touches[1].position, after - before);
		}
	}

	private void Tap(Vector2 position, float now)
	{
		if (now - lastTapTime <= TapInterval && (position - lastTapPosition).magnitude <= TapDistance)
			tapCount++;
		else
			tapCount = 1;
		lastTapTime = now;
		lastTapPosition = position;
		if (OnTap != null)
			OnTap(position, tapCount);
	}
}
