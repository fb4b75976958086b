using UnityEngine;

/// <summary>
/// Tells a horizontal swipe from a tap, from where the mouse went down to where it came up.
/// </summary>
public static class SwipeHelper {

	//a shorter move is a tap
	private const float minSwipeDistance = 100f;
	private static Vector3 startPosition;

	//-1 for a swipe to the left, 1 for one to the right, else 0
	public static int SwipeDirection ()
	{
		if (Input.GetMouseButtonDown (0)) {
			startPosition = Input.mousePosition;
		}
		if (!Input.GetMouseButtonUp (0)) {
			return 0;
		}
		float distance = Input.mousePosition.x - startPosition.x;
		if (System.Math.Abs (distance) < minSwipeDistance) {
			return 0;
		}
		return distance < 0 ? -1 : 1;
	}
}
