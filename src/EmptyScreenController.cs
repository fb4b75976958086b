using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Waits until Unity's splash screen has finished, then loads the SplashScreen scene.
/// </summary>
public class EmptyScreenController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame; the scene loads on the first frame after the splash screen ends.
		if (Application.isShowingSplashScreen) {
			return;
		}
		
		//finished showing splash screen
		SceneManager.LoadScene ("SplashScreen");
	}
}
