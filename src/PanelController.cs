using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PanelController : MonoBehaviour {
  
    public Button characterSheetBtn;
    public Button bookBtn;
    public Button settingsBtn;
    public Button helpBtn;

    private SoundManager sh;
    private Animator anim;
    private bool isMenuShown;
    private string currentSceneName;

    // Use this for initialization 
    void Awake() {
        sh = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }

    void Start () 
    { 
        //get current scene name
        currentSceneName = SceneManager.GetActiveScene().name;

        //hide navigation panel until menu button is pressed
        anim = gameObject.GetComponent<Animator>();
        // The Animator stays disabled until the first tap, so the open position set below is not
        // overwritten by the animator on load.
        anim.enabled = false;
        
        //should window stay open?
        isMenuShown = PlayerPrefsHelper.isMenuOpened();
        if (isMenuShown)
        {
            //turn menu closed animation off by changing the position of the menu
            Vector2 p = gameObject.GetComponent<RectTransform>().anchoredPosition;
            // Moving the panel down 123 units places it where the slide-in animation ends, so an
            // already-open menu appears open without replaying the animation.
            gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(p.x, p.y-123);
        }
    }
  
	private void ToggleCharacterSheetButton(){
		Scene currentScene = SceneManager.GetActiveScene();
		bool isGameCreation = (currentScene.name.Equals("GameCreation")) ? true : false;
		// Do not show the button if hero has no speciality
		CanvasGroup cg = characterSheetBtn. GetComponent<CanvasGroup>();
		// A hero with no speciality has no character sheet yet. The button is also hidden during
		// game creation.
		if(PlayerPrefsHelper.getSpeciality().Equals(string.Empty) || isGameCreation)
		{
			cg.alpha = 0f;
			cg.interactable = false;
		}
		else
		{
			cg.alpha = 1f;
			cg.interactable = true;
		}
					
	}

    // Update is called once per frame
    void Update() {
		// Both run every frame, so button states follow the current prefs and scene without
		// needing events.
		ToggleCharacterSheetButton();
        setButtonsVisibility();   
    }
  
    public void OnTapScreen() {
        // The menu state is saved after toggling, so the next scene's Start can restore the menu
        // open or closed.
        if (!isMenuShown) {
            SlideIn();
        } else if (isMenuShown) {
            SlideOut();
        }
        //Set menu-status on PlayerPrefs
        PlayerPrefsHelper.setMenuOpened(isMenuShown);
    }
  
  
    private void SlideIn()
    {
        anim.enabled = true;
        anim.speed = 2.5f;
        anim.Play("Player_Menu_Animation");

        isMenuShown = true;
    }
  
    private void SlideOut()
    {
        anim.enabled = true;
        isMenuShown = false;
        anim.speed = 2.5f;
        anim.Play("Player_Menu_Animation_Slide_Out");
    }
  
    private void setButtonsVisibility()
    {
        //make buttons visible by default
        helpBtn.interactable = true;
        bookBtn.interactable = true;
        settingsBtn.interactable = true;
        characterSheetBtn.interactable = true;

        //hide button for current location on menu panel (cant open it twice)
        switch(currentSceneName)
        {
            case "GameBook": 
            bookBtn.interactable = false;
            break;
            
            case "Help": 
            helpBtn.interactable = false; 
            break;

            case "GameSheet": 
            characterSheetBtn.interactable = false; 
            break;
        }
    }

	public void onControlBarClick(string btnAction)
	{
        //ignore if no button is pressed
        if (EventSystem.current.currentSelectedGameObject == null)
            return;

        sh.PlayPageFlipSound();
        switch (btnAction)
        {
            case "Menu":
                GameManager.LoadMenu();
                break;
            case "Char":
                GameManager.LoadCharSheet();
                break;
            case "Book":
                GameManager.LoadGamebook();
                break;
            case "Help":
                GameManager.LoadHelp();
                break;
            default: break;
        }
	}
}
