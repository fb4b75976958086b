using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the scroll view's position in PlayerPrefs, so the player finds the text where it was left.
/// </summary>
public class ScrollBarHelper : MonoBehaviour {

	private Scrollbar scrollbar;
	private float lastPosition;

	void Awake () {
		scrollbar = gameObject.GetComponentInChildren<Scrollbar> ();
		lastPosition = scrollbar.value;
	}

	// Update is called once per frame
	void Update () {
		//save the position while the player scrolls
		if (scrollbar.value != lastPosition) {
			lastPosition = scrollbar.value;
			PlayerPrefsHelper.setScrollBarPosition (lastPosition);
		}
	}

	public void RefreshScrollBarPosition ()
	{
		scrollbar.value = lastPosition = PlayerPrefsHelper.getScrollBarPosition ();
	}

	//1 is the top
	public void ResetScrollBarPosition ()
	{
		PlayerPrefsHelper.setScrollBarPosition (1f);
		RefreshScrollBarPosition ();
	}
}
