using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

/// <summary>
/// Reads the gamebook and runs the requirements and events of its episodes. A requirement or an
/// event names a public static method of CharacterSheet, called with its string parameters.
/// </summary>
public class GamebookManager : MonoBehaviour {

	private Gamebook gamebook;

	void Awake () {
		TextAsset xmlBook = gameObject.GetComponent<XMLStorage> ().xmlHwarangBook;
		XmlSerializer serializer = new XmlSerializer (typeof(Gamebook));
		using (StringReader reader = new StringReader (xmlBook.text)) {
			gamebook = (Gamebook)serializer.Deserialize (reader);
		}
	}

	public Episode getEpisode (string number)
	{
		return gamebook.Episodes.Find (e => e.number.Equals (number));
	}

	public string getEpisodeText (Episode episode)
	{
		return episode.text;
	}

	//A link is open when all of its requirements hold
	public bool isRequirementMet (EpisodeLink link)
	{
		foreach (Requirement r in link.requirements) {
			if (!(bool)Run (r)) {
				return false;
			}
		}
		return true;
	}

	//Runs the episode's events when linkId is null, else the events of that link
	public void ManageEvents (GameObject canvas, Episode episode, string linkId)
	{
		List<GamebookEvent> events = episode.episodeEvents;
		if (linkId != null) {
			events = episode.links.Find (l => linkId.Equals (l.id)).linkEvents;
		}
		if (events.Count == 0) {
			return;
		}

		int[] stats = getStats ();
		string[] codeWords = CharacterSheet.getCodeWords ();
		foreach (GamebookEvent e in events) {
			Run (e);
		}

		//tell the player what changed
		List<string> changes = new List<string> ();
		int[] newStats = getStats ();
		string[] statNames = { "Ki-energy", "Endurance", "Mind", "Knowledge" };
		for (int i = 0; i < stats.Length; i++) {
			if (newStats [i] != stats [i]) {
				changes.Add (statNames [i] + " " + (newStats [i] > stats [i] ? "+" : "") + (newStats [i] - stats [i]));
			}
		}
		string[] newCodeWords = CharacterSheet.getCodeWords ();
		foreach (string word in newCodeWords.Except (codeWords)) {
			changes.Add ("New code word: " + word);
		}
		foreach (string word in codeWords.Except (newCodeWords)) {
			changes.Add ("Code word lost: " + word);
		}
		if (changes.Count == 0) {
			return;
		}
		string message = string.Join ("\n", changes);
		//a link's events and the next episode's are told in the same modal
		if (GameObject.Find ("Modal_Panel") != null) {
			GameObject.Find ("Modal_Content").GetComponent<Text> ().text += "\n" + message;
			return;
		}
		canvas.GetComponent<ModalHelper> ().ModalEventTrigger (canvas, "Event", message, GameManager.NoAction);
	}

	private static int[] getStats ()
	{
		return new int[] { PlayerPrefsHelper.getKiEnergy (), PlayerPrefsHelper.getEndurance (), PlayerPrefsHelper.getMind (), PlayerPrefsHelper.getKnowledge () };
	}

	//Calls the CharacterSheet method named in the action with the parameters in order
	private static object Run (UserInteraction interaction)
	{
		MethodInfo method = typeof(CharacterSheet).GetMethod (interaction.method, BindingFlags.Public | BindingFlags.Static);
		object[] parameters = interaction.methodParameters == null ? new object[0] : interaction.methodParameters.parameters.ToArray<object> ();
		return method.Invoke (null, parameters);
	}
}
