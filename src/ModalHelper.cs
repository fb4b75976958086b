using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the single confirm modal and the single event modal from one prefab; each is found again
/// by its fixed name.
/// </summary>
public class ModalHelper : MonoBehaviour {

	public GameObject modalPrefab;
	private GameObject modalPanel;
	private SoundManager sh;

	private static System.Collections.Generic.Dictionary<string, int> bg;

	void Awake()
	{
		sh = GameObject.Find ("SoundManager").GetComponent<SoundManager>();
	}

	// Use this for initialization
	void Start () {
	
	}

	public bool IsModalWindowActive ()
	{
		if (modalPanel != null) {
			return true;
		}

		return false;
	}

	public void ModalConfirmWindow (GameObject container, string modalTitle, string modalContent, UnityAction yesEvent)
	{
		// only one instance of confirm message
		if (GameObject.Find ("Modal_Panel_2") != null) {
			return;
		}
		
		// play open modal sound
		sh.PlayPopSound();
		
		// creates modal window
		var modalObj = Instantiate (modalPrefab, modalPrefab.transform.position, modalPrefab.transform.rotation);
		modalObj.name = "Modal_Panel_2";
		modalObj.GetComponent<Transform> ().SetParent (container.transform, false);
		
		// modal window references
		Text menuTitleTxt = GameObject.Find ("Modal_Title").GetComponent<Text> ();
		Text menuContentTxt = GameObject.Find ("Modal_Content").GetComponent<Text> ();
		Button modalBtn = GameObject.Find ("Modal_Button").GetComponent<Button> ();
		Button modalBtnCancel = GameObject.Find ("Modal_Button_Cancel").GetComponent<Button> ();
		
		// modal window changes
		menuTitleTxt.text = modalTitle;
		menuContentTxt.text = modalContent;
		
		// yes button
		modalBtn.onClick.RemoveAllListeners ();
		// The action runs first and then the panel closes, because listeners fire in the order
		// they were added.
		modalBtn.onClick.AddListener (yesEvent);
		modalBtn.onClick.AddListener (() => ClosePanel (modalObj.name));
		
		// cancel button
		modalBtnCancel.onClick.RemoveAllListeners ();
		modalBtnCancel.onClick.AddListener (() => ClosePanel (modalObj.name));
		
		// change fonts
		FontHelper.AdjustFontStyle (menuTitleTxt);
		FontHelper.AdjustFontStyle (menuContentTxt);
		
		// modal panel reference
		modalPanel = GameObject.Find (modalObj.name);

	}

	//Common well formed modal window
	public void ModalEventTrigger (GameObject container,  string type, string msg, UnityAction yesEvent)
	{
		//only one instance of event message
		if (GameObject.Find ("Modal_Panel") != null) {
			return;
		}
		
		//play open modal sound
		sh.PlayPopSound ();

		//build message content
		string modalTitle = string.Empty;
		
		//creates modal window
		var modalObj = Instantiate (modalPrefab, modalPrefab.transform.position, modalPrefab.transform.rotation);
		modalObj.name = "Modal_Panel";
		modalObj.GetComponent<Transform> ().SetParent (container.transform, false);

		//modal window references
		Text menuTitleTxt = GameObject.Find ("Modal_Title").GetComponent<Text> ();
		Text menuContentTxt = GameObject.Find ("Modal_Content").GetComponent<Text> ();
		Button modalBtn = GameObject.Find ("Modal_Button").GetComponent<Button> ();

		//change fonts
		FontHelper.AdjustFontStyle (menuTitleTxt);
		FontHelper.AdjustFontStyle (menuContentTxt);

		//modal title
		switch (type) {
		case "Error":
			modalTitle = "Skills are not properly selected!";
			break;
		case "Event":
			modalTitle = "New discovery!";
			break;
		case "Game Over":
			modalTitle = "Game Over!";
			break;
		default:
			modalTitle = "Something happened!";
			break;
		}
	    
		//close modal
		modalBtn.onClick.RemoveAllListeners ();
		modalBtn.onClick.AddListener (yesEvent);
		modalBtn.onClick.AddListener(() => ClosePanel(modalObj.name));

		menuTitleTxt.text = modalTitle;
		menuContentTxt.text = msg;
	
		//modal panel reference
		modalPanel = GameObject.Find (modalObj.name);
	}

	public void ClosePanel (string panelName)
	{
		sh.PlayButtonClickSound ();
		// Looks the panel up again by name, so modalPanel ends up pointing at the destroyed
		// object. IsModalWindowActive then sees Unity's destroyed-object null and returns false.
		modalPanel = GameObject.Find (panelName);
		Destroy (modalPanel);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
