/*
 * xUnit makes a new instance for each test, so each one starts the Help scene afresh through Play
 * and takes the manager script and the Canvas from it.
 */
using UnityEngine;
using Xunit;

// GamebookManager over the gamebook that ships in src/Resources.
public class GamebookManagerTests
{
	readonly GamebookManager manager;
	readonly GameObject canvas;

	public GamebookManagerTests()
	{
		Play.Start("Help");
		manager = Play.Find<GamebookManager>("GamebookManagerScript");
		canvas = GameObject.Find("Canvas");
	}

	[Fact]
	public void AnEpisodeIsFoundWithItsLinks()
	{
		Episode episode = manager.getEpisode("12");
		Assert.Equal(new[] { "22", "34", "66" }, episode.links.ConvertAll(l => l.goTo));
		Assert.Equal("Visit the healer", episode.links[0].text);
		// Splitting on <page> gives three parts, so episode 12's text holds two page breaks.
		Assert.Equal(3, manager.getEpisodeText(episode).Split("<page>").Length);
		Assert.Null(manager.getEpisode("5"));
	}

	[Fact]
	public void ARequirementHoldsOrFailsWithTheCharactersState()
	{
		EpisodeLink[] links = manager.getEpisode("67").links.ToArray();
		Assert.True(manager.isRequirementMet(links[2]));
		Assert.False(manager.isRequirementMet(links[1]));
		CharacterSheet.AddCodeWord("amulet");
		CharacterSheet.AddCodeWord("healer");
		Assert.True(manager.isRequirementMet(links[1]));
		Assert.False(manager.isRequirementMet(links[0]));
	}

	[Fact]
	public void EventsOfTheEpisodeOrOfOneLinkRunAndAreTold()
	{
		Episode episode = manager.getEpisode("12");
		// Link id 1 runs that link's events, which leave Endurance at 2, add the code word and
		// open a modal.
		manager.ManageEvents(canvas, episode, "1");
		Assert.Equal(2, PlayerPrefsHelper.getEndurance());
		Assert.Equal("healer", PlayerPrefsHelper.GetCodeWords());
		Assert.True(canvas.GetComponent<ModalHelper>().IsModalWindowActive());
		// With no link id only the episode's own events run, here taking one Endurance point; link
		// 3 then changes nothing.
		manager.ManageEvents(canvas, episode, null);
		Assert.Equal(1, PlayerPrefsHelper.getEndurance());
		manager.ManageEvents(canvas, episode, "3");
		Assert.Equal(1, PlayerPrefsHelper.getEndurance());
	}
}
