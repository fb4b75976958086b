/*
 * Pins down, through its asserts, the rules that CharacterSheet and PlayerPrefsHelper apply to one
 * saved hero. These rules cover ki costs by ability rank, the opiate and slumber code words,
 * charges for pairs and for the cheapest two of four, cumulative ability levels, code words, stat
 * changes, death, and a reset that keeps the options. Each test starts from an engine reset and
 * builds its hero with the Hero helper.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules of CharacterSheet and PlayerPrefsHelper that the jobs rest on.
public class RuleTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test starts from a reset static engine
	/// and nothing carries over from the one before.
	/// </summary>
	public RuleTests()
	{
		Engine.Reset();
	}

	/// <summary>
	/// Gives the hero Reflex as speciality, Luck as mastery and Charisma as legendary, so the costs
	/// are 2, 1 and 0 ki, then sets ki and adds the code words in the order given.
	/// </summary>
	static void Hero(int ki, params string[] codeWords)
	{
		PlayerPrefsHelper.setSpeciality("Reflex");
		PlayerPrefsHelper.setMastery("Luck");
		PlayerPrefsHelper.setLegendary("Charisma");
		PlayerPrefsHelper.setKiEnergy(ki);
		foreach (string word in codeWords) {
			CharacterSheet.AddCodeWord(word);
		}
	}

	[Fact]
	public void AbilitiesCostByRankAndTwoWhenOpiated()
	{
		Hero(1);
		// An unranked ability reports -1, and HasAbility is false for it even though -1 is below
		// the current ki.
		Assert.Equal(new[] { 2, 1, 0, -1 }, new[] { "Reflex", "Luck", "Charisma", "Bow Mastery" }.Select(CharacterSheet.KiEnergyNeeded));
		Assert.False(CharacterSheet.HasAbility("Reflex"));
		Assert.True(CharacterSheet.HasAbility("Luck"));
		Assert.False(CharacterSheet.HasAbility("Bow Mastery"));
		// With opiate, the legendary Charisma rises from 0 to 2, and Luck at 1 is no longer usable
		// with ki 1. Adding slumber puts Charisma back to 0.
		CharacterSheet.AddCodeWord("opiate");
		Assert.Equal(2, CharacterSheet.KiEnergyNeeded("Charisma"));
		Assert.False(CharacterSheet.HasAbility("Luck"));
		CharacterSheet.AddCodeWord("slumber");
		Assert.Equal(0, CharacterSheet.KiEnergyNeeded("Charisma"));
	}

	[Fact]
	public void AdjustKiEnergyChargesTheRankOrTwoWhenOpiated()
	{
		Hero(10);
		// 10 - (0 + 1) = 9, then Reflex takes 2 to reach 7. With opiate, Charisma now costs 2,
		// which leaves 5.
		CharacterSheet.AdjustKiEnergyForTwo("Charisma", "Luck");
		Assert.Equal(9, PlayerPrefsHelper.getKiEnergy());
		CharacterSheet.AdjustKiEnergy("Reflex");
		Assert.Equal(7, PlayerPrefsHelper.getKiEnergy());
		CharacterSheet.AddCodeWord("opiate");
		CharacterSheet.AdjustKiEnergy("Charisma");
		Assert.Equal(5, PlayerPrefsHelper.getKiEnergy());
	}

	[Fact]
	public void TwoAbilitiesNeedTheirSummedCost()
	{
		Hero(2);
		// Reflex plus Luck needs 3 against ki 2. Charisma plus Luck needs 1. A pair that includes
		// an unranked ability fails whatever the ki.
		Assert.False(CharacterSheet.UseTwoAbilities("Reflex", "Luck"));
		Assert.True(CharacterSheet.UseTwoAbilities("Charisma", "Luck"));
		Assert.False(CharacterSheet.UseTwoAbilities("Charisma", "Bow Mastery"));
		PlayerPrefsHelper.setKiEnergy(3);
		Assert.True(CharacterSheet.UseTwoAbilities("Reflex", "Luck"));
	}

	[Fact]
	public void FourAbilitiesChargeTheTwoCheapest()
	{
		Hero(1);
		// Of four, only the two cheapest ranked abilities count. Charisma plus Luck is 1, which ki
		// 1 covers. The second set holds only one ranked ability, so it fails.
		Assert.True(CharacterSheet.HasTwoAbilities("Reflex", "Luck", "Charisma", "Bow Mastery"));
		Assert.False(CharacterSheet.HasTwoAbilities("Shamanism", "Luck", "Bow Mastery", "Self-control"));
		CharacterSheet.UseFourAbilities("Reflex", "Luck", "Charisma", "Bow Mastery");
		Assert.Equal(0, PlayerPrefsHelper.getKiEnergy());
		PlayerPrefsHelper.setKiEnergy(5);
		// The cheapest ranked pair here is Luck plus Reflex, which costs 3, so 5 drops to 2. The
		// next call has just one ranked ability and charges nothing.
		CharacterSheet.UseFourAbilities("Reflex", "Luck", "Shamanism", "Bow Mastery");
		Assert.Equal(2, PlayerPrefsHelper.getKiEnergy());
		CharacterSheet.UseFourAbilities("Luck", "Shamanism", "Bow Mastery", "Poison Immunity");
		Assert.Equal(2, PlayerPrefsHelper.getKiEnergy());
	}

	[Fact]
	public void AbilityLevelsAreCumulative()
	{
		Hero(0);
		// Levels stack: legendary passes both speciality and mastery checks, while mastery does
		// not pass legendary. A level name the code does not know, such as grand, is false.
		Assert.True(CharacterSheet.HasAbilityAtLevel("Charisma", "speciality"));
		Assert.True(CharacterSheet.HasAbilityAtLevel("Charisma", "mastery"));
		Assert.True(CharacterSheet.HasAbilityAtLevel("Luck", "mastery"));
		Assert.False(CharacterSheet.HasAbilityAtLevel("Luck", "legendary"));
		Assert.False(CharacterSheet.HasAbilityAtLevel("Reflex", "mastery"));
		Assert.False(CharacterSheet.HasAbilityAtLevel("Charisma", "grand"));
	}

	[Fact]
	public void CodeWordsAreAddedCheckedAndRemoved()
	{
		Assert.Empty(CharacterSheet.getCodeWords());
		Hero(0, "ghost", "amulet", "healer");
		// "1" asks that the word is held and "0" asks that it is absent, so fox passes with "0".
		Assert.True(CharacterSheet.CheckCodeWord("ghost", "1"));
		Assert.False(CharacterSheet.CheckCodeWord("ghost", "0"));
		Assert.True(CharacterSheet.CheckCodeWord("fox", "0"));
		Assert.True(CharacterSheet.CheckTwoCodeWords("healer", "ghost"));
		Assert.False(CharacterSheet.CheckTwoCodeWords("healer", "fox"));
		Assert.True(CharacterSheet.CheckThreeCodeWords("amulet", "healer", "ghost"));
		Assert.False(CharacterSheet.CheckThreeCodeWords("amulet", "healer", "fox"));
		CharacterSheet.RemoveCodeWord("amulet");
		// Removing a word keeps the others in the order they were added.
		Assert.Equal(new[] { "ghost", "healer" }, CharacterSheet.getCodeWords());
	}

	[Fact]
	public void StatsAreCheckedAndChangedKiNeverBelowZero()
	{
		Hero(3, "amulet");
		Assert.True(CharacterSheet.CheckStats("Ki-energy", "3"));
		Assert.False(CharacterSheet.CheckStats("Ki-energy", "4"));
		Assert.False(CharacterSheet.CheckStats("Luck", "1"));
		// Ki is clamped at 0, going from 3 to 0, while Endurance may go negative, reaching -2.
		CharacterSheet.ChangeStats("Ki-energy", "-5");
		CharacterSheet.ChangeStats("Endurance", "-2");
		CharacterSheet.ChangeStats("Knowledge", "1");
		Assert.Equal(new[] { 0, -2, 1 }, new[] { PlayerPrefsHelper.getKiEnergy(), PlayerPrefsHelper.getEndurance(), PlayerPrefsHelper.getKnowledge() });
		// Mind changes only when the named word is absent. The amulet is held, so only the +2
		// applies.
		CharacterSheet.ChangeStatsIfNoCodeWord("Mind", "4", "amulet");
		CharacterSheet.ChangeStatsIfNoCodeWord("Mind", "2", "healer");
		Assert.Equal(2, PlayerPrefsHelper.getMind());
	}

	[Fact]
	public void HeroDiesOnlyWithALegendaryAbility()
	{
		// With no legendary ability set, the hero is not dead even though Mind and Endurance are
		// both 0.
		Assert.False(CharacterSheet.isHwarangDead());
		Hero(0);
		PlayerPrefsHelper.setMind(1);
		Assert.True(CharacterSheet.isHwarangDead());
		PlayerPrefsHelper.setEndurance(1);
		Assert.False(CharacterSheet.isHwarangDead());
		PlayerPrefsHelper.setMind(0);
		Assert.True(CharacterSheet.isHwarangDead());
	}

	[Fact]
	public void ResetGameStateKeepsTheOptions()
	{
		Hero(4, "ghost");
		PlayerPrefsHelper.setFontSizeOption(33);
		PlayerPrefsHelper.setFontStyle("fancy");
		PlayerPrefsHelper.setSoundOption(0);
		PlayerPrefsHelper.setActiveEpisode("12");
		PlayerPrefsHelper.setEpisodeVisited("12");
		PlayerPrefsHelper.SetAbilityAtLevel("Luck", "Mastery");
		// Game progress, code words, ability levels and ki are cleared. The font size, font style
		// and sound settings survive, and music reads as on.
		PlayerPrefsHelper.ResetGameState();
		Assert.Equal("", PlayerPrefsHelper.getLegendary() + PlayerPrefsHelper.GetCodeWords() + PlayerPrefsHelper.getActiveEpisode());
		Assert.False(PlayerPrefsHelper.IsEpisodeVisited("12"));
		Assert.Equal("None", PlayerPrefsHelper.GetAbilitySkillLevel("Luck"));
		Assert.Equal(0, PlayerPrefsHelper.getKiEnergy());
		Assert.Equal(33, PlayerPrefsHelper.getFontSizeOption());
		Assert.Equal("fancy", PlayerPrefsHelper.getFontStyle());
		Assert.False(PlayerPrefsHelper.getSoundOption());
		Assert.True(PlayerPrefsHelper.getMusicOption());
	}
}
