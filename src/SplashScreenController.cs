using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class SplashScreenController : MonoBehaviour {

	public GameObject logo;

	public Animation logoAnimation;
	// Use this for initialization
	void Start () {
		logoAnimation = logo.GetComponent<Animation>();
		Splash();
	}

	//While the animation is running, the next scene will be loaded asynchronously in the background
	//once it is loaded, then the Scene is set active and the SplashScreen will no longer appear.
	IEnumerator LoadNewScene()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync("GameMenu");
		// Holding activation lets the menu load in the background while the logo animates. The
		// operation waits short of completion until activation is allowed.
		async.allowSceneActivation = false;

		// Polled once per frame. If the animation has not started, the menu activates at once.
		while(logoAnimation.isPlaying)
		{
			yield return null;
		}
		async.allowSceneActivation = true;
	}

	//Start the playback of the SplashScreenAnimation
	public void Splash()
	{
		// Play must come before the coroutine starts, or isPlaying is already false.
		logoAnimation.Play("Splash");
		StartCoroutine( LoadNewScene() );
	}

	//Wait for the animation to end
	IEnumerator WaitForAnimation (Animation animation)
	{
		// Do-while always yields at least one frame, even when nothing is playing.
		do
		{
			yield return null;
		} while (animation.isPlaying);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
