using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Shows the current episode's text, image and links, and moves between episodes. The Help scene
/// reuses it without saving progress.
/// </summary>
public class GameBookController : MonoBehaviour, IPointerClickHandler {

	private TextMeshProUGUI textUIComp;
	public GameObject scrollView, episodeLinkPrefab;
	private GamebookManager gbManager;
	private Episode currentEpisode;
	private GameObject canvas;
	private ModalHelper modalHelper;
	private SoundManager sh;
	private CanvasGroup episodePanelCanvas;
	public ImageHelper imageHelper;
	public PaginationController paginationController;

	void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
	{
		GameObject optPanel = GameObject.Find ("Player_Menu");
		PanelController panelCont = optPanel.GetComponent<PanelController> ();
		panelCont.OnTapScreen ();
	}
	
	// Use this for initialization
	void Awake () {
		sh = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		episodePanelCanvas = GameObject.Find ("Content").GetComponent<CanvasGroup> ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// The Help scene is never stored, so Resume cannot return to it.
	/// </summary>
	void OnDestroy ()
	{
		//store active scene in memory
		if (!SceneManager.GetActiveScene ().name.Equals ("Help")) {
			PlayerPrefsHelper.setLastActiveScene (SceneManager.GetActiveScene ().name);
		}
	}
	
	// Use this for initialization
	void Start () {
		gbManager = GameObject.Find("GamebookManagerScript").GetComponent<GamebookManager>();
		// Help shows its own "Help" episode instead of the saved active one.
		if(SceneManager.GetActiveScene ().name.Equals("Help")) {
			InitEpisode("Help");
		} else {
			InitEpisode(PlayerPrefsHelper.getActiveEpisode());
		}
	}

	//display Game Over window message
	public void GameOver()
	{
		//only one instance of character death message allowed
		if (GameObject.Find ("Modal_Panel") != null) {
			// Update calls this every frame while the hero is dead; this guard stops a new modal
			// opening on each frame.
			return;
		}

		canvas = GameObject.Find ("Canvas");
		modalHelper = canvas.GetComponent<ModalHelper> ();
		modalHelper.ModalEventTrigger (canvas, "Game Over", "Our hero is dead! You must start all over...", GameManager.NewGame);
	}

	/*****************************************
	 * Initializes the current episode - Start
	 *****************************************/
	public void InitEpisode (string episodeNumber)
	{
		// The episode must be set first, because the event, image and link steps all read
		// currentEpisode.
		currentEpisode = gbManager.getEpisode (episodeNumber);
		
		//trigger chapter enhancers, modal confirmation and other updates
		InitEpisodeEvents();

		//Render episode number
		Text episodeNumberTxt = GameObject.FindGameObjectWithTag ("Episode_Number").GetComponent<Text> ();
		
		// The episode numbers 1000, 2000 and 3000 are shown as "- Intro -" instead of their
		// number.
		if (episodeNumber.Equals("1000") || episodeNumber.Equals("2000") || episodeNumber.Equals("3000")) {
			episodeNumberTxt.text = "- Intro -";
		} else {
			episodeNumberTxt.text = "-"+episodeNumber+"-";
		}

		//Render episode content
		textUIComp = GameObject.FindGameObjectWithTag ("Episode_Text").GetComponent<TextMeshProUGUI> ();
		textUIComp.text = gbManager.getEpisodeText (currentEpisode);
		FontHelper.AdjustTMPFontSize (textUIComp);
		FontHelper.AdjustTMPFontStyle (textUIComp);
		//simple animation
		StartCoroutine(AnimationHelper.FadeIn (25f,episodePanelCanvas));

		//update background image if available
		InitEpisodeImage ();
		//split the text into pages, after the image if any
		paginationController.SetUpPages (textUIComp, currentEpisode);

		//Render episode links
		InitEpisodeLinks ();
		
		//Initializations on gamebook only
		if (!SceneManager.GetActiveScene ().name.Equals ("Help")) {
			//Save current episode on PlayerPrefs
			PlayerPrefsHelper.setActiveEpisode (episodeNumber);
			//Refresh every time we display a new episode
			scrollView.GetComponent<ScrollBarHelper>().RefreshScrollBarPosition();
		}
	}

	//render episode image if any
	private void InitEpisodeImage ()
	{
		//hide image panel area until image availability is resolved
		imageHelper.ShowPanelImage (false);
		imageHelper.setEpisodeNumber (currentEpisode.number);

		if (imageHelper.chapterContainsImage ()) {
			imageHelper.ShowPanelImage (true);
		}
	}

	//render episode links
	private void InitEpisodeLinks ()
	{
		//episode menu links renderer
		GameObject content = GameObject.Find ("Content");
		// Index 2 of this sprite sheet is used as the locked-link bullet, so the sheet must
		// contain at least three sprites.
		Sprite [] confBullets  = Resources.LoadAll<Sprite>("Sprites/gamebook-bullets-sprite");
		//remove old links
		GameObject[] oldLinks = GameObject.FindGameObjectsWithTag ("Episode_Link");
		foreach(GameObject o in oldLinks) {
			// Destroy takes effect at the end of the frame, so the old links still exist while the
			// new ones are added.
			Destroy(o, 0.0f);
		}
		
		List<GameObject> episodeLinks = new List<GameObject> ();
		
		for (int i=0; i<currentEpisode.links.Count; i++) {
			episodeLinks.Add (Instantiate (episodeLinkPrefab));
			//need a temp var to avoid closure: https://stackoverflow.com/a/9792929 
			int tmp = i;
			//closure: https://stackoverflow.com/a/5287728
			EpisodeLink epLink = currentEpisode.links [tmp];
			// epLink is captured so that each button loads its own target instead of the last one
			// in the loop.
			episodeLinks [tmp].GetComponent<Button> ().onClick.AddListener (   () => LoadEpisode (epLink.goTo, epLink.id)     );
			
			//adjust font configs
			Text linkLbl = episodeLinks [tmp].GetComponentInChildren<Text> ();
			// Index 1 assumes the prefab's second Image is the bullet icon; index 0 is the
			// button's own Image.
			Image linkIcon = episodeLinks [tmp].GetComponentsInChildren<Image> () [1];
			linkLbl.text = epLink.text;
			
			FontHelper.AdjustFontSize (linkLbl);
			FontHelper.AdjustFontStyle (linkLbl);
			
			// VERIFY IF EPISODE REQUIREMENTS ARE MET - START
			if (!gbManager.isRequirementMet (currentEpisode.links [tmp])) {
				// A link whose requirement is not met gets the locked bullet and cannot be
				// clicked.
				linkIcon.overrideSprite = confBullets [2];
				episodeLinks [tmp].GetComponent<Button> ().interactable = false;
			}
			// VERIFY IF EPISODE REQUIREMENTS ARE MET - END
			
			episodeLinks [tmp].GetComponent<Transform> ().SetParent (content.transform, false);
		}
	}

	/**
	 * Triggered events only when episode is loaded for the first time
	 **/
	private void InitEpisodeEvents ()
	{
		//verify if chapter has been visited prior
		if (PlayerPrefsHelper.IsEpisodeVisited (currentEpisode.number)) {
			// Events fire only on the first visit, so reloading or revisiting an episode cannot
			// apply its effects twice.
			return;
		}

		//mark chapter as visited
		PlayerPrefsHelper.setEpisodeVisited (currentEpisode.number);
		
		canvas = GameObject.Find ("Canvas");
		// A null link id marks these as entry events, not events tied to a chosen link.
		gbManager.ManageEvents(canvas, currentEpisode, null);
	}
	/*****************************************
	 * Initializes the current episode - End
	 *****************************************/
	
	// Update is called once per frame
	void Update () {
		if (CharacterSheet.isHwarangDead ()) {
			GameOver ();
		}
	}

	public void LoadEpisode (string newEpNumber, string linkid)
	{
		sh.PlayButtonClickSound ();

		//jump to CharacterCreation screen
		if (newEpNumber.Equals("Character Creation")) {
			// Resets the saved scroll position before leaving.
			PlayerPrefsHelper.setScrollBarPosition (1f);
			GameManager.LoadCharacterCreation ();
			return;
		}

		//jump to Main Menu screen
		if (newEpNumber.Equals("Main Menu")) {
			GameManager.LoadMenu ();
			return;
		}

		canvas = GameObject.Find ("Canvas");
		// Events for the chosen link are run before the next episode is drawn.
		gbManager.ManageEvents(canvas, currentEpisode, linkid);

		//When changing episode, move scrollbar to its origin position
		if (!SceneManager.GetActiveScene ().name.Equals ("Help")) {
			scrollView.GetComponent<ScrollBarHelper> ().ResetScrollBarPosition ();
			PlayerPrefsHelper.setActivePage (0);
		}

		InitEpisode (newEpNumber);
	}
}
