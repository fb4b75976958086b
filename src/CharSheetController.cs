/*
 * Shows the character sheet by reading saved stats, abilities and code words through
 * PlayerPrefsHelper and writing them into UI elements found by name. Start looks up the elements,
 * applies the saved font style and then calls UpdateCharSheetUI, which must not run before Start
 * has filled the fields. A tap anywhere is passed on to the Player_Menu panel, and on destroy the
 * scene name is saved so GameManager.Resume can reload it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class CharSheetController : MonoBehaviour, IPointerClickHandler {

	public  GameObject charSheet;
	/// <summary>
	/// Value labels and ability texts that UpdateCharSheetUI rewrites; all are assigned in Start.
	/// </summary>
	private Text kiText, enduranceText,mindText,knowledgeText,legendary,mastery,speciality, codeWordsText;
	private Image kiBar,enduranceBar,mindBar, knowledgeBar, legenday_icon, mastery_icon, speciality_icon;

	/// <summary>
	/// Forwards the tap to the PanelController on the Player_Menu object, which must exist in the
	/// scene.
	/// </summary>
	void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
	{
		GameObject optPanel = GameObject.Find ("Player_Menu");
		PanelController panelCont = optPanel.GetComponent<PanelController> ();
		panelCont.OnTapScreen ();
	}

	// Use this for initialization
	void Awake () {
		// Stops the device screen from dimming while the sheet is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void OnDestroy () {
		//store active scene in memory
		PlayerPrefsHelper.setLastActiveScene (SceneManager.GetActiveScene ().name);
	}
	
	// Use this for initialization
	void Start () {
		//Get UI elements
		Text kiTextUI = GameObject.Find ("Txt_Kinet").GetComponent<Text> ();
		// Title labels such as kiTextUI are only restyled, so they stay local; value labels and
		// bars are kept in fields for later updates.
		kiText = GameObject.Find ("Value_Kinet").GetComponent<Text> ();
		kiBar = GameObject.Find ("Kinet_Bar_Fill").GetComponent<Image> ();
		
		Text enduranceTextUI = GameObject.Find ("Txt_Endurance").GetComponent<Text> ();
		enduranceText = GameObject.Find ("Value_Endurance").GetComponent<Text> ();
		enduranceBar = GameObject.Find ("Endurance_Bar_Fill").GetComponent<Image> ();
		
		Text mindTextUI = GameObject.Find ("Txt_Mind").GetComponent<Text> ();
		mindText = GameObject.Find ("Value_Mind").GetComponent<Text> ();
		mindBar = GameObject.Find ("Mind_Bar_Fill").GetComponent<Image> ();
		
		Text knowledgeTextUI = GameObject.Find ("Txt_Knowledge").GetComponent<Text> ();
		knowledgeText = GameObject.Find ("Value_Knowledge").GetComponent<Text> ();
		knowledgeBar = GameObject.Find ("Knowledge_Bar_Fill").GetComponent<Image> ();
		
		legendary = GameObject.Find ("Txt_Ability_1").GetComponent<Text> ();
		legenday_icon = GameObject.Find ("Icon_Ability_1").GetComponent<Image> ();
		
		mastery = GameObject.Find ("Txt_Ability_2").GetComponent<Text> ();
		mastery_icon = GameObject.Find ("Icon_Ability_2").GetComponent<Image> ();
		
		speciality = GameObject.Find ("Txt_Ability_3").GetComponent<Text> ();
		speciality_icon = GameObject.Find ("Icon_Ability_3").GetComponent<Image> ();
		
		codeWordsText = GameObject.Find ("Txt_CodeWords_Label").GetComponent<Text> ();
		
		Text statsTextUI = GameObject.Find ("Txt_Stats").GetComponent<Text> ();
		Text abilitiesTextUI = GameObject.Find ("Txt_Abilities").GetComponent<Text> ();
		Text codeWordsTextUI = GameObject.Find ("Txt_CodeWords").GetComponent<Text> ();
		
		//Adjust font size/style
		FontHelper.AdjustFontStyle (kiTextUI);
		FontHelper.AdjustFontStyle (enduranceTextUI);
		FontHelper.AdjustFontStyle (mindTextUI);
		FontHelper.AdjustFontStyle (knowledgeTextUI);
		FontHelper.AdjustFontStyle (legendary);
		FontHelper.AdjustFontStyle (mastery);
		FontHelper.AdjustFontStyle (speciality);
		FontHelper.AdjustFontStyle (codeWordsText);
		FontHelper.AdjustFontStyle (statsTextUI);
		FontHelper.AdjustFontStyle (abilitiesTextUI);
		FontHelper.AdjustFontStyle (codeWordsTextUI);
		
		UpdateCharSheetUI ();
	}
	
	public void UpdateCharSheetUI()
	{
		//Get data from char sheet
		CharacterSheet charSheet = GameObject.Find ("CharSheet").GetComponent<CharacterSheet> ();
		// Width in pixels of a full bar, reached when a stat equals its maximum.
		int barWidth = 121;
		int maxKinet = PlayerPrefsHelper.getMaxKiEnergy ();
		int maxEndurance = PlayerPrefsHelper.getMaxEndurance ();
		int maxMind = PlayerPrefsHelper.getMaxMind ();
		int maxKnowledge = PlayerPrefsHelper.getMaxKnowledge ();
		
		//Render kinet data
		kiText.text = PlayerPrefsHelper.getKiEnergy ().ToString ();
		// The bar width comes from the same saved stat as the number shown.
		kiBar.rectTransform.sizeDelta = new Vector2 (PlayerPrefsHelper.getKiEnergy ()*barWidth/maxKinet,6f);
		
		//Render endurance data
		enduranceText.text = PlayerPrefsHelper.getEndurance ().ToString ();
		// Integer math multiplies before dividing, so endurance 15 of max 20 gives 15*121/20 = 90
		// (truncated from 90.75); a saved maximum of zero throws DivideByZeroException. Bar height
		// is fixed at 6.
		enduranceBar.rectTransform.sizeDelta = new Vector2 (PlayerPrefsHelper.getEndurance ()*barWidth/maxEndurance,6f);
		
		//Render mind data
		mindText.text = PlayerPrefsHelper.getMind ().ToString ();
		mindBar.rectTransform.sizeDelta = new Vector2 (PlayerPrefsHelper.getMind ()*barWidth/maxMind,6f);
		
		//Render knowledge data
		knowledgeText.text = PlayerPrefsHelper.getKnowledge ().ToString ();
		knowledgeBar.rectTransform.sizeDelta = new Vector2 (PlayerPrefsHelper.getKnowledge ()*barWidth/maxKnowledge,6f);
		
		//Render abilities data
		legendary.text = PlayerPrefsHelper.getLegendary ();
		// The icon name comes from the ability text, so "Iron Fist" loads
		// Sprites/ability_iron_fist; if no sprite matches, Load returns null and the image falls
		// back to its base sprite.
		string legendaryFormattedTxt = "ability_"+PlayerPrefsHelper.getLegendary ().Replace(' ','_').ToLower ();
		legenday_icon.overrideSprite = Resources.Load<Sprite> ("Sprites/"+legendaryFormattedTxt);
		
		mastery.text = PlayerPrefsHelper.getMastery ();
		string masteryFormattedTxt = "ability_"+PlayerPrefsHelper.getMastery ().Replace(' ','_').ToLower ();
		mastery_icon.overrideSprite = Resources.Load<Sprite> ("Sprites/"+masteryFormattedTxt);
		
		speciality.text = PlayerPrefsHelper.getSpeciality ();
		string specialityFormattedTxt = "ability_"+PlayerPrefsHelper.getSpeciality ().Replace(' ','_').ToLower ();
		speciality_icon.overrideSprite = Resources.Load<Sprite> ("Sprites/"+specialityFormattedTxt);
		
		//Render code words data
		string tmpCodewords = string.Empty;
		string[] codewords = CharacterSheet.getCodeWords ();
		
		// Joins the words with ", " between them, so ["A", "B"] becomes "A, B".
		for (int i = 0; i < codewords.Length; i++) {
			if (i != 0) {
				tmpCodewords+=", ";
			}
			tmpCodewords+=codewords[i];
		}
		
		// An empty array would leave an empty string, so a placeholder message is shown instead.
		if (codewords.Length == 0) {
			codeWordsText.text = "No code words found yet.";
		} else {
			codeWordsText.text = tmpCodewords;
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
