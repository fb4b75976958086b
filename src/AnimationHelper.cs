/*
 * Coroutines that step a CanvasGroup's alpha by 1/time once per frame, so time counts frames, not
 * seconds; the shared static isFinished stays false while either fade runs.
 */
using UnityEngine;
using System.Collections;

public class AnimationHelper : MonoBehaviour {

	//avoid multiple triggers
	public static bool isFinished = true;

	public static IEnumerator FadeOut(float time, CanvasGroup cg) {
		isFinished = false;
		float index = 1f;
		// For example, time 25 gives a rate of 0.04, so alpha reaches zero after about 25 frames.
		float rate = 1f / time;  // less than 1 second   
		while (index > 0) {
			index -= rate;
			cg.alpha = index;
			yield return null;
		}

		isFinished = true;
	}

	public static IEnumerator FadeIn(float time, CanvasGroup cg) {
		isFinished = false;
		float index = 0f;
		float rate = 1f / time;  // less than 1 second   
		while (index < 1) {
			index += rate;
			cg.alpha = index;
			yield return null;
		}

		isFinished = true;
	}
}
