/*
 * Drives the character creation screen, where the player gives a rank to some of the listed
 * abilities and then sees the resulting stats. Start restores stored ranks onto the "Label_" texts
 * and, if a speciality is already stored, goes straight to the stats panel. The arrow buttons call
 * SkillClick, which moves a label through the rank list and stores the rank. CalculateBonus then
 * checks that all three ranks are taken, stores the chosen abilities and base stats, and swaps to
 * the stats panel. StartGame starts episode 1 at page 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class RulesController : MonoBehaviour, IPointerClickHandler {

	ModalHelper modalHelper;
	/// <summary>
	/// Ability names as stored through PlayerPrefsHelper; a label's object name is "Label_" plus
	/// the name with spaces turned into underscores.
	/// </summary>
	List<string> abilities = new List<string>()
	{
		"Sword Mastery", "Bow Mastery", "Reflex", "Luck", "Shamanism", "Charisma", "Self-control", "Poison Immunity" 
	};
	SoundManager sh;
	public GameObject scrollView;
	static Dictionary<string, int> bo;

	//Go back to the Player Menu Panel if the player is still there
	void IPointerClickHandler.OnPointerClick (PointerEventData eventData) {		
		GameObject panel = GameObject.Find("Player_Menu");
		PanelController p = panel.GetComponent<PanelController>();
		p.OnTapScreen();
	}

	void Awake () {
		//NEVER fall asleep
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		sh = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}
	
	void OnDestroy() {
		// Stores this scene's name as it unloads, so the last visited scene can be looked up
		// later.
		PlayerPrefsHelper.setLastActiveScene(SceneManager.GetActiveScene().name);
	}

	// Use this for initialization
	void Start () {
		modalHelper = gameObject.GetComponent<ModalHelper>();
		PreSetupSkills();
		AdjustFonts();
		StartCoroutine(AnimationHelper.FadeIn(25.0f, GameObject.Find("Content").GetComponent<CanvasGroup>()));
		// A stored speciality means creation was already done, so the stats panel is shown at
		// once.
		if(!PlayerPrefsHelper.getSpeciality().Equals(string.Empty))
		{
			ModifyPagingAlpha();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void AdjustFonts()
	{
		GameObject[] texts = GameObject.FindGameObjectsWithTag("Character_Creation_Texts");
		GameObject[] abilityLabels = GameObject.FindGameObjectsWithTag("Ability_Labels");
		GameObject[] abilityNames = GameObject.FindGameObjectsWithTag("Ability_Names");
		foreach (GameObject g in texts)
		{
			// A TextMeshPro component takes priority over a legacy Text on the same object;
			// ability names below get only their style adjusted, not their size.
			if(g.GetComponent<TMPro.TextMeshProUGUI>() != null)
			{
				FontHelper.AdjustTMPFontSize(g.GetComponent<TMPro.TextMeshProUGUI>());
				FontHelper.AdjustTMPFontStyle(g.GetComponent<TMPro.TextMeshProUGUI>());
			}
			else if(g.GetComponent<Text>() != null)
			{
				FontHelper.AdjustFontSize(g.GetComponent<Text>());
				FontHelper.AdjustFontStyle(g.GetComponent<Text>());
			}
		}
		foreach (GameObject g1 in abilityLabels)
		{
			FontHelper.AdjustFontSize(g1.GetComponent<Text>());
			FontHelper.AdjustFontStyle(g1.GetComponent<Text>());
		}
		foreach (GameObject g2 in abilityNames)
		{
			FontHelper.AdjustFontStyle(g2.GetComponent<Text>());
		}
	}
	
	public void PreSetupSkills()
	{
		foreach(string s in abilities)
		{
			if(PlayerPrefsHelper.HasAbilityStored(s))
			{
				// For example, "Sword Mastery" is shown by the object "Label_Sword_Mastery".
				string abilityName = s.Replace(" ", "_");
				GameObject label = GameObject.Find("Label_" + abilityName);
				Text skillLabel = label.GetComponent<Text>();
				skillLabel.text = PlayerPrefsHelper.GetAbilitySkillLevel(s);
			}
		}
	}

	public void SkillClick(string skillName)
	{
		sh.PlayButtonClickSound();
		string abilityName = skillName.Replace(" ", "_");
		GameObject label = GameObject.Find("Label_" + abilityName);
		Text skillLabel = label.GetComponent<Text>();
		List<string> ranks = new List<string>(new string[]{ "None", "Speciality", "Mastery", "Legendary" });
		// The pressed arrow is read from the selected object's name; any name other than "Right"
		// steps down.
		string direction = EventSystem.current.currentSelectedGameObject.name;
		int position = findPosition(skillLabel.text, ranks);

		if(direction.Equals("Right"))
		{
			// Going up, ranks already shown on any ability label are skipped, so each rank is held
			// by at most one ability. For example, if Speciality is taken, "Right" on a None label
			// jumps to Mastery. If every higher rank is taken, nothing changes.
			for(int i = position + 1; i < ranks.Count; i++)
			{
				if(isSelected(ranks[i]))
				{
					continue;
				}
				else
				{
					skillLabel.text = ranks[i];
					PlayerPrefsHelper.SetAbilityAtLevel(skillName, ranks[i]);
					break;
				}
			}
		}
		else
		{
			// Going down starts at the current rank, which is itself on a label and so is skipped.
			// The first free lower rank, or else "None", is taken. For example, with Mastery on
			// this label and Speciality on another, the label drops to None.
			for(int i = position; i >= 0; i--)
			{
				if(isSelected(ranks[i]) && !ranks[i].Equals("None"))
				{
					continue;
				}
				else
				{
					skillLabel.text = ranks[i];
					PlayerPrefsHelper.SetAbilityAtLevel(skillName, ranks[i]);
					break;
				}
			}
		}

	}

	public int findPosition(string abilityRank, List<string> ranks)
	{
		for(int i = 0; i < ranks.Count; i++)
		{
			if(abilityRank.Equals(ranks[i]))
			{
				return i;
			}
		}
		// Text not in the list counts as "None".
		return 0;
	}
	
	public bool isSelected(string rankName)
	{
		GameObject[] labels = GameObject.FindGameObjectsWithTag("Ability_Labels");
		for(int i = 0; i < labels.Length; i++)
		{
			if(labels[i].GetComponent<Text>().text.Equals(rankName))
				return true;
		}	
		return false;
	}

	public bool ValidateChoice()
	{
		List<string> ranks = new List<string>(new string[]{ "None", "Speciality", "Mastery", "Legendary" });
		int checkCount = 0;
		// Starts at 1 so "None" is not counted. The result is true only when Speciality, Mastery
		// and Legendary are each on some label.
		for(int i = 1; i < ranks.Count; i++)
		{
			if(isSelected(ranks[i]))
			{
				checkCount++;
			}
		}
		if(checkCount < 3)
		{	
			return false;
		}
		return true;
	}

	public void StartGame()
	{
		sh.PlayButtonClickSound();
		scrollView.GetComponent<ScrollBarHelper>().ResetScrollBarPosition();
		PlayerPrefsHelper.setActiveEpisode("1");
		PlayerPrefsHelper.setActivePage(0);
		GameManager.LoadGamebook();
	}
	

	public void CalculateBonus()
	{
		// An open modal blocks the whole action, so repeated taps cannot stack error dialogs.
		if(GameObject.Find("Modal_Panel") != null)
		{
			return;
		}
		if(!ValidateChoice())
		{
			if(GameObject.Find("Modal_Panel") == null)
			{
				modalHelper.ModalEventTrigger(gameObject, "Error", "You have to slide to the top and select 1 mastery, 1 speciality and 1 legendary ability to proceed.", 
					new UnityEngine.Events.UnityAction(GameManager.NoAction));
			}
			return;
		}

		sh.PlayButtonClickSound();
		ModifyPagingAlpha();
		string bonus = string.Empty;
		// Base stats, raised only by the Legendary ability's bonus below.
		int ki = 5;
		int en = 5;
		int kn = 0;
		int mi = 2;
		foreach(string s in abilities)
		{
			if(PlayerPrefsHelper.GetAbilitySkillLevel(s).Equals("Speciality"))
			{
				PlayerPrefsHelper.setSpeciality(s);
			}
			
			if(PlayerPrefsHelper.GetAbilitySkillLevel(s).Equals("Mastery"))
			{
				PlayerPrefsHelper.setMastery(s);
			}
			
			if(PlayerPrefsHelper.GetAbilitySkillLevel(s).Equals("Legendary"))
			{
				// Stats are stored only in this branch. For example, a Legendary Shamanism gives
				// Knowledge 1 and Mind 2, and the text "Shamanism", a blank line, then "+1 point
				// Knowledge". Reflex, Luck and Charisma take the default case and add nothing.
				PlayerPrefsHelper.setLegendary(s);
				GameObject bonusText = GameObject.Find("Txt_Bonus");
				Text text = bonusText.GetComponent<Text>();
				switch(s)
				{
					case "Poison Immunity":
						bonus = "+1 point Knowledge";
						kn += 1;
						break;
					case "Bow Mastery":
						bonus = "+1 point Mind";
						mi += 1;
						break;
					case "Sword Mastery":
						bonus = "+1 point Mind";
						mi += 1;
						break;
					case "Self-control":
						bonus = "+1 point Mind";
						mi += 1;
						break;
					case "Shamanism":
						bonus = "+1 point Knowledge";
						kn += 1;
						break;
					default:
						bonus = "No bonus points.";
						break;
				}
				text.text = s + "\n\n" + bonus;
				PlayerPrefsHelper.setKiEnergy(ki);
				PlayerPrefsHelper.setEndurance(en);
				PlayerPrefsHelper.setKnowledge(kn);
				PlayerPrefsHelper.setMind(mi);
			}			
		}
	}

	private void ModifyPagingAlpha()
	{
		GameObject bonusPanel = GameObject.Find("Panel_Stats_Adjustment");
		Transform scrollViewTransfrom = scrollView.GetComponent<Transform>();
		Transform statsTransform = bonusPanel.GetComponent<Transform>();
		CanvasGroup scrollViewCanvas = scrollView.GetComponent<CanvasGroup>();
		CanvasGroup statsCanvas = bonusPanel.GetComponent<CanvasGroup>();
		
		// Later siblings draw on top in the UI, so the stats panel ends up above the scroll view.
		// The scroll view is also made invisible and stops taking input.
		scrollViewTransfrom.SetSiblingIndex(5);
		statsTransform.SetSiblingIndex(6);

		scrollViewCanvas.alpha = 0f;
		scrollViewCanvas.interactable = false;
		
		statsCanvas.alpha = 1f;
		statsCanvas.interactable = true;
	}
}
