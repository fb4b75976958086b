using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsController : MonoBehaviour {

	ModalHelper modalHelper;
	public Toggle musicToggle;
	public Toggle soundToggle;
	SoundManager sh;
	public GameObject credits;
	public Transform creditsTransform;
	public RectTransform creditsRect;
	private float speed = 100f;
	private bool crawling;
	private bool haveCreditsEnded;
	private Vector3 startPosition;
	public Text fontSize;
	public Text fontStyle;
	private int defaultFontSize = 30;
	private string defaultFontStyle = "normal";

	// Use this for initialization
	void Awake () {
		sh = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		modalHelper = gameObject.GetComponent<ModalHelper>();
	}

	void Start()
	{
		if(!PlayerPrefsHelper.getSoundOption())
		{
			soundToggle.isOn = false;
		}
		else
		{
			soundToggle.isOn = true;
		}

		if(!PlayerPrefsHelper.getMusicOption())
		{
			musicToggle.isOn = false;
		}
		else
		{
			musicToggle.isOn = true;
		}

		//If user has changed font style before, use that as default font
		fontStyle.text = PlayerPrefsHelper.getFontStyle();
		defaultFontStyle = PlayerPrefsHelper.getFontStyle();

		//If user has changed font size before, use it as default
		fontSize.text = PlayerPrefsHelper.getFontSizeOption().ToString();
		defaultFontSize = PlayerPrefsHelper.getFontSizeOption();

		creditsTransform = GameObject.Find("TextCredits").GetComponent<Transform>();
		creditsRect = GameObject.Find("TextCredits").GetComponent<RectTransform>();
		// The start position is captured before the credits are deactivated, and
		// ResetCreditsPosition restores it.
		startPosition = creditsRect.position;
		credits.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		//If for some reason the user has not deactivated the credits panel, the touch screen has to do the job
		if(credits.activeSelf && Input.GetMouseButtonDown(0))
		{
			credits.SetActive(false);
			crawling = false;
			ResetCreditsPosition();
		}


		if(!crawling)
		{
			return;
		}
		
		creditsTransform.Translate(Vector3.up * Time.deltaTime * speed);
		// Crawling stops once the credits pass y = 1900. The ended flag makes the next ShowCredits
		// restart from the top.
		if(creditsTransform.position.y > 1900f)
		{
			crawling = false;
			haveCreditsEnded = true;
		}
	}

	public void ChangeFontSize(bool increase)
	{
		sh.PlayButtonClickSound();
		if(increase)
		{
			// Each click changes the size by one point. Increases stop at 36, and each change is
			// saved at once.
			if(defaultFontSize >= 36)
			{
				return;
			}
			else
			{
				defaultFontSize += 1;
			}
		}
		else
		{
			if(defaultFontSize <= 24)
			{
				return;
			}
			else
			{
				defaultFontSize -= 1;
			}
		}
		fontSize.text = defaultFontSize.ToString();
		PlayerPrefsHelper.setFontSizeOption(defaultFontSize);
	}

	public void ChangeFontStyle()
	{
		sh.PlayButtonClickSound();
		// Any text other than "normal" switches back to "normal".
		if(fontStyle.text.Equals("normal"))
		{
			defaultFontStyle = "fancy";
		}
		else
		{
			defaultFontStyle = "normal";
		}
		fontStyle.text = defaultFontStyle;
		PlayerPrefsHelper.setFontStyle(defaultFontStyle);
	}

	public void ToggleMusic()
	{
		if(musicToggle.isOn)
		{
			// The click sound plays only when turning the option on. The choice is saved as 1 or
			// 0.
			sh.PlayButtonClickSound();
			sh.musicSource.mute = false;
			PlayerPrefsHelper.setMusicOption(1);
		}
		else
		{
			sh.musicSource.mute = true;
			PlayerPrefsHelper.setMusicOption(0);
		}
	}

	public void ToggleSound()
	{
		if(soundToggle.isOn)
		{
			sh.PlayButtonClickSound();
			sh.MuteSounds(false);
			PlayerPrefsHelper.setSoundOption(1);
		}
		else
		{
			sh.MuteSounds(true);
			PlayerPrefsHelper.setSoundOption(0);
		}
	}

	public void ResetGamebook()
	{
		sh.PlayButtonClickSound();
		// The reset only runs after the player confirms in the modal.
		modalHelper.ModalConfirmWindow(gameObject, "Warning!", "You will lose all game data including your character sheet and gamebook progress. Do you really want to proceed?", 
			new UnityEngine.Events.UnityAction(GameManager.ResetGamebook));
	}

	public void LoadMenuScene()
	{
		sh.PlayButtonClickSound();
		SceneManager.LoadScene("GameMenu");
	}

	public void ShowCredits()
	{
		sh.PlayButtonClickSound();
		crawling = true;
		credits.SetActive(true);
		// A tap that hides the credits puts them back at the top; if they finished, showing them
		// again also restarts them from the top.
		if(haveCreditsEnded)
		{
			haveCreditsEnded = false;
			ResetCreditsPosition();
		}
	}

	public void ResetCreditsPosition()
	{
		creditsRect.position = startPosition;
	}


}
