using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;



public class PaginationController : MonoBehaviour {

    //page navigation
    private TextMeshProUGUI textUIComp;
	public ModalHelper modalHelper;
	public GameObject pageBtnPrefab;
	private GameObject paginationPanel;
    List <GameObject> pageBtns = new List<GameObject>();

   
    private int totalPages;
    private int currentPage;
    
	//sound effects
    private SoundManager sh;

	private Episode currentEpisode;
	public ImageHelper imageHelper;

    // Use this for initialization
    void Awake () {
            sh = GameObject.Find("SoundManager").  GetComponent<SoundManager>();
			modalHelper = GameObject.Find("Canvas").GetComponent<ModalHelper>();
    }

    // Use this for initialization
    void Start () 
	{
    }

    // Update is called once per frame
    void Update () {
        int direction = 0;
        //Check for swipe
        direction = SwipeHelper.SwipeDirection();

        //If swiped turn the page
        if (direction != 0)
        {
			if (modalHelper.IsModalWindowActive()) {
				return;
			}
			if (direction == -1)
            {
                // Swiping left (-1) moves forward and swiping right (1) moves back, bounded by 0
                // and totalPages-1. Swipes are ignored while a modal window is open.
                if(currentPage+1 < totalPages)
                {
                    sh.PlayPageFlipSound();
                    SetActivePage(currentPage + 1);
                }
            }
            else if (direction == 1)
            {
                if(currentPage-1 >= 0)
                {
                    sh.PlayPageFlipSound();
                    SetActivePage(currentPage - 1);
                }
            }
        }
    }
	

	public void SetUpPages(TextMeshProUGUI textUIComp, Episode currentEpisode) {
        //localizing text element
        this.textUIComp = textUIComp;

		paginationPanel = this.gameObject;

		// The textInfo page count is only valid after TextMeshPro has laid out the text. A leading
		// image adds one extra page at index 0.
		totalPages = textUIComp.textInfo.pageCount;

		this.currentEpisode = currentEpisode;
		imageHelper.setEpisodeNumber(currentEpisode.number);
		if(imageHelper.chapterContainsImage()) totalPages++;

		GeneratePagination();
        if (!PlayerPrefsHelper.isActiveScreenHelp())
        {
            //goto last known activePage
            SetActivePage(PlayerPrefsHelper.getActivePage());
        }
        else
        {
            SetActivePage(0);
        }
    }

    public void SetActivePage(int index)
    {
        //If screen help is showing, do not save page number
        if (!PlayerPrefsHelper.isActiveScreenHelp())
        {
            PlayerPrefsHelper.setActivePage(index);
        }
        
        currentPage = index;
        
        //update visuals
        for (int i = 0; i < totalPages; i++)
        {
            pageBtns[i].GetComponent<Button>().interactable = true;
        }
        
		// index must be below totalPages, or the button lookup throws; a new episode opens at 0.
		pageBtns[index].GetComponent<Button>().interactable = false;

	
		imageHelper.ShowPanelImage(false);
		textUIComp.alpha = 1;
		// Display image if chapter contains image
		if(imageHelper.chapterContainsImage())
		{
			if(currentPage == 0)
			{
				imageHelper.ShowPanelImage(true);
				textUIComp.alpha = 0;
			}
			else
			{
				// TextMeshPro's pageToDisplay is 1-based. With an image at index 0, page index i
				// shows text page i; without an image it shows text page i+1.
				textUIComp.pageToDisplay = index;
			}
		}
		else
		{
			textUIComp.pageToDisplay = index+1; 	
		}
		
    }

    public void GeneratePagination()
    {
		// //destroy any existing buttons
        for (int i = 0; i < pageBtns.Count; i++)
        {
            Destroy(pageBtns[i], 0f);
        }
        pageBtns = new List<GameObject>();
        // //add new buttons
        for (int i = 0; i < totalPages; i++)
        {
            pageBtns.Add(Instantiate(pageBtnPrefab));

			// The index is copied into a local so each listener keeps its own value, not the loop
			// variable's final value.
			int captured = i;
            pageBtns [i].GetComponent<Button> ().onClick.AddListener(() => 
			{
				SetActivePage(captured);
            });
            pageBtns[i].transform.SetParent(paginationPanel.transform);
		}
    }

}
