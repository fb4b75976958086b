using UnityEngine;

/// <summary>
/// Holds only an Inspector-assigned TextAsset; Start and Update are empty.
/// </summary>
public class XMLStorage : MonoBehaviour {

	public TextAsset xmlHwarangBook;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
