/*
 * Stores the game's saved state as PlayerPrefs keys, in three groups: character, progress and
 * options. Each getter passes its own default to PlayerPrefs, so a key that was never written
 * still reads as a usable value. Stats read 0 until they are set, while their maxima are fixed at
 * 10 and never stored. Code words are kept in one comma-joined string, which AddCodeWord extends
 * and ResetCodeWords empties. ResetGameState wipes every key, writes the four option values back,
 * and is the only method here that calls PlayerPrefs.Save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Every saved value of the game, kept in Unity's PlayerPrefs. Strings default to "", never null.
/// </summary>
public static class PlayerPrefsHelper {

	/*************
	 * Character
	 * *********/
	public static int getKiEnergy () { return PlayerPrefs.GetInt ("kiEnergy", 0); }
	/// <summary>
	/// Setters store the value as given, and nothing here clamps a stat to the range 0 to 10, so a
	/// caller can store a negative value or one above the maximum.
	/// </summary>
	public static void setKiEnergy (int value) { PlayerPrefs.SetInt ("kiEnergy", value); }
	public static int getEndurance () { return PlayerPrefs.GetInt ("endurance", 0); }
	public static void setEndurance (int value) { PlayerPrefs.SetInt ("endurance", value); }
	public static int getMind () { return PlayerPrefs.GetInt ("mind", 0); }
	public static void setMind (int value) { PlayerPrefs.SetInt ("mind", value); }
	public static int getKnowledge () { return PlayerPrefs.GetInt ("knowledge", 0); }
	public static void setKnowledge (int value) { PlayerPrefs.SetInt ("knowledge", value); }

	// Full bars on the character sheet; above the best starting value character creation gives.
	public static int getMaxKiEnergy () { return 10; }
	public static int getMaxEndurance () { return 10; }
	public static int getMaxMind () { return 10; }
	public static int getMaxKnowledge () { return 10; }

	public static string getSpeciality () { return PlayerPrefs.GetString ("speciality", ""); }
	public static void setSpeciality (string ability) { PlayerPrefs.SetString ("speciality", ability); }
	public static string getMastery () { return PlayerPrefs.GetString ("mastery", ""); }
	public static void setMastery (string ability) { PlayerPrefs.SetString ("mastery", ability); }
	public static string getLegendary () { return PlayerPrefs.GetString ("legendary", ""); }
	public static void setLegendary (string ability) { PlayerPrefs.SetString ("legendary", ability); }

	//Rank chosen for an ability on character creation
	public static void SetAbilityAtLevel (string ability, string level) { PlayerPrefs.SetString ("ability_" + ability, level); }
	/// <summary>
	/// Gives "None" for an ability that was never ranked. HasAbilityStored can tell that case
	/// apart, because it checks whether the key exists, not what it holds.
	/// </summary>
	public static string GetAbilitySkillLevel (string ability) { return PlayerPrefs.GetString ("ability_" + ability, "None"); }
	public static bool HasAbilityStored (string ability) { return PlayerPrefs.HasKey ("ability_" + ability); }

	//Code words, comma separated
	public static string GetCodeWords () { return PlayerPrefs.GetString ("codeWords", ""); }
	/// <summary>
	/// Sets the key to an empty string instead of deleting it, so GetCodeWords and AddCodeWord both
	/// treat it as a list with no words.
	/// </summary>
	public static void ResetCodeWords () { PlayerPrefs.SetString ("codeWords", ""); }

	public static void AddCodeWord (string word)
	{
		// The first word is stored alone and each later word follows a comma, so adding "a" and
		// then "b" gives "a,b". A duplicate is appended again, so adding "a" twice gives "a,a".
		string codeWords = GetCodeWords ();
		PlayerPrefs.SetString ("codeWords", codeWords.Equals (string.Empty) ? word : codeWords + "," + word);
	}

	/*************
	 * Progress
	 * *********/
	public static string getActiveEpisode () { return PlayerPrefs.GetString ("activeEpisode", ""); }
	public static void setActiveEpisode (string episode) { PlayerPrefs.SetString ("activeEpisode", episode); }
	/// <summary>
	/// Only the key's presence counts, so an episode reads as visited whatever value is stored
	/// under its key.
	/// </summary>
	public static bool IsEpisodeVisited (string episode) { return PlayerPrefs.HasKey ("visited_" + episode); }
	public static void setEpisodeVisited (string episode) { PlayerPrefs.SetInt ("visited_" + episode, 1); }
	/// <summary>
	/// Defaults to 1, which ScrollBarHelper treats as the top, so the text starts at its beginning
	/// before any position is saved.
	/// </summary>
	public static float getScrollBarPosition () { return PlayerPrefs.GetFloat ("scrollBarPosition", 1f); }
	public static void setScrollBarPosition (float position) { PlayerPrefs.SetFloat ("scrollBarPosition", position); }
	public static int getActivePage () { return PlayerPrefs.GetInt ("activePage", 0); }
	public static void setActivePage (int page) { PlayerPrefs.SetInt ("activePage", page); }
	public static string getLastActiveScene () { return PlayerPrefs.GetString ("lastActiveScene", ""); }
	public static void setLastActiveScene (string scene) { PlayerPrefs.SetString ("lastActiveScene", scene); }
	/// <summary>
	/// Stored as an int because PlayerPrefs has no bool, and only 1 reads as true.
	/// </summary>
	public static bool isMenuOpened () { return PlayerPrefs.GetInt ("menuOpened", 0) == 1; }
	public static void setMenuOpened (bool opened) { PlayerPrefs.SetInt ("menuOpened", opened ? 1 : 0); }

	public static bool isActiveScreenHelp ()
	{
		// Unlike the other members, this reads Unity's active scene and not PlayerPrefs, so
		// ResetGameState does not affect it.
		return SceneManager.GetActiveScene ().name.Equals ("Help");
	}

	/*************
	 * Options
	 * *********/
	public static int getFontSizeOption () { return PlayerPrefs.GetInt ("fontSize", 30); }
	public static void setFontSizeOption (int size) { PlayerPrefs.SetInt ("fontSize", size); }
	public static string getFontStyle () { return PlayerPrefs.GetString ("fontStyle", "normal"); }
	public static void setFontStyle (string style) { PlayerPrefs.SetString ("fontStyle", style); }
	/// <summary>
	/// Sound and music default to 1, which is on, and their setters take an int, so callers pass 1
	/// or 0.
	/// </summary>
	public static bool getSoundOption () { return PlayerPrefs.GetInt ("sound", 1) == 1; }
	public static void setSoundOption (int on) { PlayerPrefs.SetInt ("sound", on); }
	public static bool getMusicOption () { return PlayerPrefs.GetInt ("music", 1) == 1; }
	public static void setMusicOption (int on) { PlayerPrefs.SetInt ("music", on); }

	//Clears character, code words and progress; the four options stay
	public static void ResetGameState ()
	{
		// The options are read before DeleteAll because it removes them too. A getter's default
		// fills in any option that was never set, and that default is then written back as a
		// stored key.
		int fontSize = getFontSizeOption ();
		string fontStyle = getFontStyle ();
		bool sound = getSoundOption ();
		bool music = getMusicOption ();

		PlayerPrefs.DeleteAll ();

		setFontSizeOption (fontSize);
		setFontStyle (fontStyle);
		setSoundOption (sound ? 1 : 0);
		setMusicOption (music ? 1 : 0);
		// Writes the changes to disk at once; the other setters here never call Save themselves.
		PlayerPrefs.Save ();
	}
}
