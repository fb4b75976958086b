using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/*************
	 * Action Area
	 * *********/
	public static void NewGame ()
	{
		//Reset char data and tutorial progress
		PlayerPrefsHelper.ResetGameState ();
		//Set active episode to the first
		PlayerPrefsHelper.setActiveEpisode ("1000");
		
		// GameBook then reads the active episode, "1000", in its Start.
		SceneManager.LoadScene("GameBook");
	}

	public static void ResetGamebook ()
	{
		//Reset char data and tutorial progress
		PlayerPrefsHelper.ResetGameState ();

		Debug.Log ("storage cleared successfully!");
		SceneManager.LoadScene("GameMenu");
	}

	public static void Resume ()
	{
		// Depends on the scene name that OnDestroy of the gamebook or character sheet stored.
		SceneManager.LoadScene (PlayerPrefsHelper.getLastActiveScene());
	}

	public static void LoadCharacterCreation ()
	{
		SceneManager.LoadScene("GameCreation");
	}

	public static void LoadGamebook ()
	{
		SceneManager.LoadScene("GameBook");
	}
	
	public static void LoadCharSheet ()
	{
		SceneManager.LoadScene("GameSheet");
	}

	public static void LoadHelp ()
	{
		SceneManager.LoadScene("Help");
	}

	public static void LoadMenu ()
	{
		SceneManager.LoadScene("GameMenu");
	}

	public static void LoadSettings ()
	{
		SceneManager.LoadScene("GameSettings");
	}

	/// <summary>
	/// Passed as a modal action when the button only needs to close the panel.
	/// </summary>
	public static void NoAction ()
	{
		//Empty block to keep modals where it's not necessary to fire repeated modal panels
	}
}
