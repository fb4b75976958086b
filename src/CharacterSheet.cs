using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class CharacterSheet : MonoBehaviour
{
	public int kiEnergy;
	public int endurance;
	public int mind;
	public int knowledge;
	public Dictionary<string,string> abilities;

    //Inital CharacterSheet
	public CharacterSheet()
	{
		abilities = new Dictionary<string,string>();
		
		abilities.Add("speciality", null);
		abilities.Add("mastery", null);
		abilities.Add("legendary", null);
	}

	private void Start()
	{
		kiEnergy = PlayerPrefsHelper.getKiEnergy();
		endurance = PlayerPrefsHelper.getEndurance();
		mind = PlayerPrefsHelper.getMind();	
		knowledge = PlayerPrefsHelper.getKnowledge();

		abilities["speciality"]	= PlayerPrefsHelper.getSpeciality();
		abilities["mastery"]	= PlayerPrefsHelper.getMastery();
		abilities["legendary"]	= PlayerPrefsHelper.getLegendary();
	}

	/// <summary>
	/// Levels are checked from speciality down to legendary; the first slot that matches the
	/// ability decides the cost through KiEnergyNeeded.
	/// </summary>
	public static bool HasAbility(string ability)	{
		// Check if hero has Ability and has enough Ki-energy
		if (PlayerPrefsHelper.getSpeciality().Equals(ability) && PlayerPrefsHelper.getKiEnergy() >= KiEnergyNeeded(ability)) {
			return true;
		}
		if (PlayerPrefsHelper.getMastery().Equals(ability) && PlayerPrefsHelper.getKiEnergy() >= KiEnergyNeeded(ability)) {
			return true;
		}
		if (PlayerPrefsHelper.getLegendary().Equals(ability) && PlayerPrefsHelper.getKiEnergy() >= KiEnergyNeeded(ability)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Cost per ability level: speciality 2, mastery 1, legendary 0. While opiated, mastery and
	/// legendary cost 2. Returns -1 when the hero lacks the ability, so callers must check
	/// HasAbility first.
	/// </summary>
	public static int KiEnergyNeeded(string ability) {
		if (PlayerPrefsHelper.getSpeciality().Equals(ability)) {
			return 2;
		}
		if (PlayerPrefsHelper.getMastery().Equals(ability)) {
			if(IsOpiated()) return 2;
			return 1;
		}
		if (PlayerPrefsHelper.getLegendary().Equals(ability)) {
			if(IsOpiated()) return 2;
			return 0;
		}
		return -1;
	}

	/// <summary>
	/// Both abilities must pass HasAbility, and the combined cost must also be affordable. For
	/// example, mastery (1) plus speciality (2) needs 3 Ki-energy, even if each alone would pass.
	/// </summary>
	public static bool UseTwoAbilities(string ability1, string ability2) {
		int index = 0;
		int kiNeeded = 0;
		if (HasAbility(ability1)) {
			index++;
			kiNeeded += KiEnergyNeeded(ability1);
		}
		if (HasAbility(ability2)) {
			index++;
			kiNeeded += KiEnergyNeeded(ability2);
		}
		if (index >= 2 && PlayerPrefsHelper.getKiEnergy() >= kiNeeded) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Charges the summed cost of the cheapest abilities the hero can use. Unusable slots stay at
	/// 100, so after sorting they fall to the end. With costs {0,2,100,100}, the loop sums only the
	/// first two, giving 2.
	/// </summary>
	public static void UseFourAbilities(string ability1, string ability2, string ability3, string ability4) {
	    int index = 0;
	    int[] kiArray = new int[4];
	    int kiNeeded = 0;
	
	    //Fill array with needed amount of ki-energy for testing; Default is 100.
	    kiArray[0] = 100;
	    kiArray[1] = 100;
	    kiArray[2] = 100;
	    kiArray[3] = 100;

        if (HasAbility(ability1)) {
	        index++;
		    kiArray[0] =  KiEnergyNeeded(ability1);
	    }
	    if (HasAbility(ability2)) {
	        index++;
		    kiArray[1] =  KiEnergyNeeded(ability2);
	    }
	    if (HasAbility(ability3)) {
	        index++;
		    kiArray[2] =  KiEnergyNeeded(ability3);
	    }
	    if (HasAbility(ability4)) {
	        index++;
		    kiArray[3] =  KiEnergyNeeded(ability4);
	    }
	    
	    if(index >= 2) {
	        //Sort array, to find the two lowest ki-energy values that are higher than 0
	        System.Array.Sort(kiArray);
	        // Length - 2 means only the two lowest entries are summed. If just two abilities are
	        // usable, the 100 placeholders end up in the last two slots and are never counted.
	        for (int i =0; i < kiArray.Length - 2; i++) {
		        if (kiArray[i] != -1) {
			        kiNeeded += kiArray[i];
		        }
	        }
		
		    //Reduce Ki-energy
		    ChangeStats("Ki-energy", (-kiNeeded).ToString());
	    }
	}

    /// <summary>
    /// Same selection as UseFourAbilities, but it only checks whether the two cheapest usable
    /// abilities are affordable and changes no stats.
    /// </summary>
    public static bool HasTwoAbilities(string ability1, string ability2, string ability3, string ability4) {
	    int index = 0;
	    int[] kiArray = new int[4];
	    int kiNeeded = 0;
	    
	    //Fill array with needed amount of ki-energy for testing; Default is 100.
	    kiArray[0] = 100;
	    kiArray[1] = 100;
	    kiArray[2] = 100;
	    kiArray[3] = 100;

	    if (HasAbility(ability1)) {
	        index++;
		    kiArray[0] =  KiEnergyNeeded(ability1);
	    }
	    if (HasAbility(ability2)) {
	        index++;
		    kiArray[1] =  KiEnergyNeeded(ability2);
	    }
	    if (HasAbility(ability3)) {
	        index++;
		    kiArray[2] =  KiEnergyNeeded(ability3);
	    }
	    if (HasAbility(ability4)) {
	        index++;
		    kiArray[3] =  KiEnergyNeeded(ability4);
	    }
	
	    if(index >= 2) {
		    //Sort array a increasing order to find two lowest ki-energy values
		    System.Array.Sort(kiArray);
	        for (int i =0; i < kiArray.Length - 2; i++) {
		        if (kiArray[i] != -1) {
			        kiNeeded += kiArray[i];
		        }
	        }
		    //Checks if Hero has enough ki-energy to atleast use two of the four abilities
		    if (PlayerPrefsHelper.getKiEnergy() >= kiNeeded) {
			    return true;
		    }
	    }
	    return false;
    }
	
	/// <summary>
	/// The levels are cumulative. Asking for "speciality" also accepts the ability at mastery or
	/// legendary, and "mastery" also accepts legendary. An unknown level returns false.
	/// </summary>
	public static bool HasAbilityAtLevel(string ability, string level) {
		switch (level)
		{
		case "speciality":
			if(PlayerPrefsHelper.getSpeciality().Equals(ability) || PlayerPrefsHelper.getMastery().Equals(ability) || PlayerPrefsHelper.getLegendary().Equals(ability))
			{
				return true;
			}
			break;
		case "mastery":
			if(PlayerPrefsHelper.getMastery().Equals(ability) || PlayerPrefsHelper.getLegendary().Equals(ability))
			{
				return true;
			}
			break;
		case "legendary":
			if(PlayerPrefsHelper.getLegendary().Equals(ability))
			{
				return true;
			}
			break;
		default:
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Opiated means the "opiate" code word is present and "slumber" is absent.
	/// </summary>
	private static bool IsOpiated() {
		if(CheckCodeWord("opiate","1") && CheckCodeWord("slumber", "0"))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Applies the same costs as KiEnergyNeeded. Opiated costs 2 regardless of level. Otherwise
	/// legendary is free, mastery costs 1 and speciality costs 2. An ability at no level costs
	/// nothing.
	/// </summary>
	public static void AdjustKiEnergy(string ability) {
		if(IsOpiated() && KiEnergyNeeded(ability) != -1)
		{
			ChangeStats("Ki-energy", "-2");
		}
		else 
		{
			if(PlayerPrefsHelper.getLegendary().Equals(ability)) return;
			if(PlayerPrefsHelper.getMastery().Equals(ability)) ChangeStats("Ki-energy", "-1");
			else if(PlayerPrefsHelper.getSpeciality().Equals(ability)) ChangeStats("Ki-energy", "-2");
		}
	}
	
	public static void AdjustKiEnergyForTwo(string ability1, string ability2) {
		AdjustKiEnergy(ability1);
		AdjustKiEnergy(ability2);
	}
	
	/* Returns if hero has enough of(stats) to exceed or fill* the given(value) requirement, or not. */
	public static bool CheckStats(string stats, string value) {
		int count = 0;
		switch (stats) {
			case "Ki-energy":
				count = PlayerPrefsHelper.getKiEnergy();
				break;
			case "Knowledge":
				count = PlayerPrefsHelper.getKnowledge();
				break;
			case "Mind":
				count = PlayerPrefsHelper.getMind();	
				break;
			case "Endurance":
				count = PlayerPrefsHelper.getEndurance();
				break;
			default:
				/* error */
				break;
		}
		// If the stat name is unknown, count stays 0, so only values of 0 or less pass. A
		// non-numeric value throws FormatException.
		if(count >= int.Parse(value)) return true;
			return false;
	}
	
	
	/* Adds a new codeword to the hero's list of code-words. */
	public static void AddCodeWord(string newCodeWord) {
		PlayerPrefsHelper.AddCodeWord(newCodeWord);
	}
	
	/* Returns the hero's list of code-words as a string of strings. */
	public static string[] getCodeWords() {
		string s;
		string[] arr = new string[0];
		s = PlayerPrefsHelper.GetCodeWords();
		if(!s.Equals(string.Empty))
		   arr = s.Split(',');
		return arr;
	}

	/* Removes a given code-word from hero's list of code-words. */
	public static void RemoveCodeWord(string word) {
		string[] codewords = getCodeWords();
		// The temporary array keeps the original length; only its first i slots hold kept words.
		string[] tmpCodewords = new string[codewords.Length];
		int i = 0;
		for(int k = 0; k < codewords.Length; k++)
		{
			//copies codewords to tmp but ignores the word
			if(!word.Equals(codewords[k]))
			{
				tmpCodewords[i] = codewords[k];
				i++;
			}
		}
		//Reset codewords and insert tmp into codewords 
		PlayerPrefsHelper.ResetCodeWords();
		for(int p = 0; p < i; p++)
		{
			AddCodeWord(tmpCodewords[p]);
		}
	}

	/* Returns if the word is (hasToBeWrittenDown)[0,1]. */
	// Example: CheckCodeWord("ghost", "1"), 
	// returns true if tmp contains "ghost", else false.
	public static bool CheckCodeWord(string word, string hasToBeWrittenDown) {
		// Any value other than 1 is treated as "must not have the word". A non-numeric value
		// throws.
		int tmpIfHas = int.Parse(hasToBeWrittenDown);
		bool tmpIsWritten = false;
		string[] codewords = getCodeWords();

		//Sets bool if the word is found in hero's list of code-words
		for(int i = 0; i < codewords.Length; i++)
		{
			if(word.Equals(codewords[i]))
			{
				tmpIsWritten = true;
			}
		}
		//If the hero needs the code-word, returns bool for whether or not the hero possesses it.
		if(tmpIfHas == 1)
		{
			if(tmpIsWritten == true)
				return true;
			return false;
		}
		//If the hero does not need the code-word, returns the opposite bool for whether
		//or not the hero possesses it.
		else
		{
			if(tmpIsWritten == true)
				return false;
			return true;
		}
	}
	
	/* Returns if the hero has written down two given code-words. */
	public static bool CheckTwoCodeWords(string word1, string word2)
	{
		int count = 0;
		if(CheckCodeWord(word1, "1"))
		{
			count++;
		}
		if(CheckCodeWord(word2, "1"))
		{
			count++;
		}
		if(count == 2)
			return true;
		return false;
	}
	
	/* Returns if the hero has written down three given code-words. */
	public static bool CheckThreeCodeWords(string word1, string word2, string word3)
	{
		int count = 0;
		if(CheckTwoCodeWords(word1, word2))
		{
			count += 2;
		}
		if(CheckCodeWord(word3, "1"))
		{
			count ++;
		}
		if(count == 3)
			return true;
		return false;
	}

	/* Adds to hero's stats */
	public static void ChangeStats(string stats, string valueStr) {
		int count = 0;
		int value = int.Parse(valueStr);
		switch (stats) {
			case "Ki-energy":
				count = PlayerPrefsHelper.getKiEnergy();
				count += value;
				// Only Ki-energy is clamped at 0. The other stats can go negative, which
				// isHwarangDead relies on.
				if(count < 0)
					count = 0;
				PlayerPrefsHelper.setKiEnergy(count);
				break;
			case "Knowledge":
				count = PlayerPrefsHelper.getKnowledge();
				count += value;
				PlayerPrefsHelper.setKnowledge(count);
				break;
			case "Mind":
				count = PlayerPrefsHelper.getMind();	
				count += value;
				PlayerPrefsHelper.setMind(count);
				break;
			case "Endurance":
				count = PlayerPrefsHelper.getEndurance();
				count += value;
				PlayerPrefsHelper.setEndurance(count);
				break;
			default:
				/* error */
				break;
		}
	}

	/* Changes(by adding/substracting) the value of a given stats, 
	if the hero does NOT have the specified code word. */
	public static void ChangeStatsIfNoCodeWord(string stats, string valueStr, string codeword) {
		if(CheckCodeWord(codeword, "0"))
		{
			ChangeStats(stats, valueStr);
		}
	}
	
	//Checks if hero has Legendary ability and if the main stats are at 0 or under
	public static bool isHwarangDead()
	{
		//hero does not have legendary return false
		var legendary = PlayerPrefsHelper.getLegendary();
		
		if(legendary.Equals(string.Empty))
		{
			return false;
		}
		
		// Death is only checked once a legendary ability is set. Endurance or Mind below 1 then
		// counts as dead.
		if(PlayerPrefsHelper.getEndurance() < 1 || PlayerPrefsHelper.getMind() < 1)
		{
			return true;
		}
		return false;
	}

}
