/*
 * Maps episode numbers to gallery sprite names and shows or hides the episode image panel. Callers
 * set the episode number first, then check chapterContainsImage, and only then call
 * ShowPanelImage(true), because the dictionary lookup throws for a number with no entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ImageHelper : MonoBehaviour {

	public GameObject panelImage;
	public string episodeNumber;
	public Dictionary<string, string> chapterImages = new Dictionary<string, string> ()
	{
		{"1000", "01_hwarang"},
		{"12", "03_wo_sul_village"},
		{"22", "04_sua_gwa_house"},
		{"34", "02_old_gunn"},
		{"66", "08_lake"},
		{"67", "06_cemetary"},
		{"71", "07_kumiho"}
	};

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//Get param from game book
	public void setEpisodeNumber (string number)
	{
		int tmpNumber = 0;
		if (int.TryParse (number, out tmpNumber)) {
			episodeNumber = number;
		} else {
			// A non-numeric value such as "Help" becomes "1", which has no image entry.
			episodeNumber = "1";
		}
	}

	public bool chapterContainsImage()
	{
		if (chapterImages.ContainsKey(episodeNumber)){
			return true;
		}
		
		return false;
	}

	public void ShowPanelImage(bool isActive)
	{
		panelImage.SetActive(isActive);

		if (isActive ) {
			//Get image compoent from article
			Image panelImageComp = gameObject.GetComponent<Image> ();
			// The sprite goes on this object's Image component, not on panelImage.
			panelImageComp.overrideSprite = Resources.Load<Sprite> ("Sprites/Gallery/" + chapterImages [episodeNumber]);
		}
	}
}
