using UnityEngine;
using System;
using TMPro;
using UnityEngine.UI;

public class FontHelper : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/*
	 * Sets font size of TextMesh Pro element to a given value on SettingsScene
	 */
	public static void AdjustTMPFontSize (TextMeshProUGUI textComp)
	{
		// Uses the size chosen on the settings screen for every call.
		int fontSize = PlayerPrefsHelper.getFontSizeOption ();
		
		textComp.fontSize = fontSize;
	}

	/*
	 * Sets font style of TMP element to fancy or standard
	 */
	public static void AdjustTMPFontStyle (TextMeshProUGUI textComp)
	{
		string fontStyle = PlayerPrefsHelper.getFontStyle ();
		// Any style other than "fancy" leaves the component's current font unchanged.
		if (fontStyle.Equals("fancy")) {
			// The TMP asset and the legacy Font must both exist under Resources/Fonts, with these
			// exact names.
			TMP_FontAsset fancyFont = Resources.Load<TMP_FontAsset> ("Fonts/Korean_Calligraphy SDF");
			textComp.font = fancyFont;
		}
	}

	/*
	 * Sets font size of UI.text element to a given value on SettingsScene
	 */
	public static void AdjustFontSize (Text textComp)
	{
		int fontSize = PlayerPrefsHelper.getFontSizeOption ();
		textComp.fontSize = fontSize;
	}

	/*
	 * Sets font style of UI.text element to fancy or standard
	 */
	public static void AdjustFontStyle (Text textComp)
	{
		string fontStyle = PlayerPrefsHelper.getFontStyle ();
		if (fontStyle.Equals("fancy")) {
			Font fancyFont = Resources.Load<Font> ("Fonts/Korean_Calligraphy");
			textComp.font = fancyFont;
		}
	}
}
