/*
 * Plays the game end to end through the scenes that Scenes.Register and Play set up. Most tests
 * seed PlayerPrefs in a setup action passed to Play.Start, drive the game with text commands such
 * as "click New Game", "swipe left", "tap" or "wait 10", then check the screen text that Play.Do
 * and Player.Show return, along with the saved prefs. Character and At build those setup actions,
 * and Objects finds active objects by name in the loaded hierarchy. A few tests skip Play and step
 * Engine frame by frame.
 */
using System.IO;
using System.Linq;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test a job of shared/jobs.md, through the scenes as the player builds them.
public class JobTests
{
	static string Scene { get { return SceneManager.GetActiveScene().name; } }

	/// <summary>
	/// A full hero with one ability at each rank, and the stats that later asserts count from, such
	/// as Endurance 5 before episode 12 takes a point.
	/// </summary>
	static void Character()
	{
		PlayerPrefsHelper.setSpeciality("Reflex");
		PlayerPrefsHelper.setMastery("Shamanism");
		PlayerPrefsHelper.setLegendary("Luck");
		PlayerPrefsHelper.setKiEnergy(5);
		PlayerPrefsHelper.setEndurance(5);
		PlayerPrefsHelper.setMind(2);
	}

	/// <summary>
	/// Returns the setup rather than running it, so it can go straight to Play.Start or be called
	/// inside a bigger setup, as in At("12")(); with character false nothing of Character is set,
	/// which leaves ability links locked.
	/// </summary>
	static System.Action At(string episode, bool character = true)
	{
		return () => {
			if (character) {
				Character();
			}
			PlayerPrefsHelper.setActiveEpisode(episode);
		};
	}

	[Fact]
	public void StartUpWaitsForTheSplashThenPlaysTheLogoWhileTheMenuLoads()
	{
		// After Engine.Reset the frame count is zero, so the splash lasts for frames 0 to 59,
		// while Time.time is below 1 at 1/60 s a frame.
		Engine.Reset();
		Scenes.Register();
		// LoadScene only records the name; the first Engine.Step builds EmptyScreen at the end of
		// its frame.
		SceneManager.LoadScene("EmptyScreen");
		for (int i = 0; i < 55; i++) {
			Engine.Step();
		}
		// After 55 frames Time.time is about 0.92, still inside the splash, so EmptyScreen must
		// not have moved on yet.
		Assert.Equal("EmptyScreen", Scene);
		while (Scene == "EmptyScreen") {
			Engine.Step();
		}
		Assert.Equal("SplashScreen", Scene);
		Assert.True(Play.Find<Animation>("Logo").isPlaying);
		for (int i = 0; i < 100; i++) {
			Engine.Step();
		}
		Assert.Equal("SplashScreen", Scene);
		Player.Run(0);
		Assert.Equal("GameMenu", Scene);
	}

	[Fact]
	public void NewGameClearsTheGameKeepsTheOptionsAndOpensTheIntro()
	{
		// Progress and an option are both seeded so the asserts can tell which of them New Game
		// keeps.
		Play.Start("GameMenu", () => {
			At("12")();
			CharacterSheet.AddCodeWord("ghost");
			PlayerPrefsHelper.setFontSizeOption(33);
		});
		string screen = Play.Do("click New Game");
		Assert.Contains("== GameBook ==\nEpisode_Number (14): - Intro -", screen);
		Assert.Equal("1000", PlayerPrefsHelper.getActiveEpisode());
		Assert.Equal("", PlayerPrefsHelper.getLegendary() + PlayerPrefsHelper.GetCodeWords());
		Assert.Equal(33, PlayerPrefsHelper.getFontSizeOption());
	}

	[Fact]
	public void ResumeReopensTheSceneLastLeftAfterARestart()
	{
		// A real prefs file turns Engine.Quit's save and the second Play.Start's read into a
		// restart; with the file still empty, Resume leaves the menu showing.
		string file = Path.GetTempFileName();
		Play.Start("GameMenu", () => PlayerPrefs.Open(file));
		Play.Do("click Resume");
		Assert.Equal("GameMenu", Scene);
		Play.Do("click New Game", "click Menu");
		Engine.Quit();
		Play.Start("GameMenu", () => PlayerPrefs.Open(file));
		Assert.Contains("- Intro -", Play.Do("click Resume"));
		Play.Do("click Choose your abilities", "click Menu", "click Resume");
		Assert.Equal("GameCreation", Scene);
		File.Delete(file);
	}

	[Fact]
	public void TheGamebookShowsAnEpisodeAndItsLinksOpenEpisodesAndScreens()
	{
		string screen = Play.Start("GameBook", () => {
			At("1")();
			PlayerPrefsHelper.setFontSizeOption(28);
			PlayerPrefsHelper.setFontStyle("fancy");
		});
		// The fancy font style gives the Korean_Calligraphy SDF font, and a new episode opens with
		// the scrollbar at the top, 1.00.
		Assert.Contains("Episode_Number (14): -1-\nScrollbar: 1.00\nEpisode_Text (Korean_Calligraphy SDF, 28): At dawn", screen);
		TextMeshProUGUI text = Play.Find<TextMeshProUGUI>("Episode_Text");
		Assert.Equal(28f, text.fontSize);
		Assert.Equal("Korean_Calligraphy SDF", text.font.name);
		Assert.True(Play.Find<CanvasGroup>("Content").alpha >= 1f);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Episode_Link").Length);
		Play.Do("click OK", "scroll 0.3");
		screen = Play.Do("click Follow the road to the village");
		Assert.Contains("Episode_Number (14): -12-\nChapter_Image: image 03_wo_sul_village\nScrollbar: 1.00", screen);
		// Following the link saves the new episode and puts the saved scroll back at 1; a later
		// scroll of 0.4 outlasts Menu and Resume.
		Assert.Equal("12 1", PlayerPrefsHelper.getActiveEpisode() + " " + PlayerPrefsHelper.getScrollBarPosition());
		Play.Do("click OK", "scroll 0.4", "click Menu", "click Resume");
		Assert.Contains("Scrollbar: 0.40", Player.Show());
		Play.Start("GameBook", At("1"));
		Play.Do("click OK", "click Rest for now (main menu)");
		Assert.Equal("GameMenu", Scene);
		Play.Start("GameBook", At("1000", false));
		Play.Do("click Choose your abilities");
		Assert.Equal("GameCreation", Scene);
	}

	[Fact]
	public void EventsChangeTheHeroOnTheFirstVisitAndWhenTheirLinkIsFollowed()
	{
		string screen = Play.Start("GameBook", At("12"));
		// The first visit to episode 12 takes one point from Character's Endurance 5; Menu and
		// Resume neither take it again nor show the modal.
		Assert.Contains("Modal_Title (14): New discovery!\nModal_Content (14): Endurance -1", screen);
		Assert.Equal(4, PlayerPrefsHelper.getEndurance());
		Play.Do("click OK", "click Menu", "click Resume");
		Assert.Equal(4, PlayerPrefsHelper.getEndurance());
		Assert.DoesNotContain("Modal", Player.Show());
		// The healer link adds 2, taking Endurance from 4 to 6, and saves the code words in the
		// order told.
		Assert.Contains("Modal_Content (14): Endurance +2\nNew code word: healer\nNew code word: amulet\n", Play.Do("click Visit the healer"));
		Assert.Equal(6, PlayerPrefsHelper.getEndurance());
		Assert.Equal("healer,amulet", PlayerPrefsHelper.GetCodeWords());
		// The link's Ki-energy is free for a legendary ability; only the episode's change is told.
		Play.Start("GameBook", () => { At("22")(); PlayerPrefsHelper.setLegendary("Sword Mastery"); });
		screen = Play.Do("click OK", "click Cut through the thorn wood (Sword Mastery, mastery)");
		Assert.Contains("Modal_Content (14): Mind -1\n", screen);
		Assert.Equal(5, PlayerPrefsHelper.getKiEnergy());
	}

	[Fact]
	public void ALinkWhoseRequirementsFailIsLocked()
	{
		Play.Start("GameBook", At("1", false));
		string screen = Play.Do("click OK");
		// Without abilities the Reflex link is drawn disabled with the sprite_2 bullet; clicking
		// it must give Player.Command a non-null result and leaves the episode at 1.
		Assert.Contains("[Leap down the cliff path (Reflex)] (30) <gamebook-bullets-sprite_2> (disabled)", screen);
		Assert.NotNull(Player.Command("click Leap down the cliff path (Reflex)"));
		Assert.Equal("1", PlayerPrefsHelper.getActiveEpisode());
		// Character only writes prefs, so Menu and Resume rebuild the episode before the link
		// shows as open with sprite_0.
		Character();
		screen = Play.Do("click Menu", "click Resume");
		Assert.Contains("[Leap down the cliff path (Reflex)] (30) <gamebook-bullets-sprite_0>\n", screen);
		Play.Do("click Leap down the cliff path (Reflex)");
		Assert.Equal("22", PlayerPrefsHelper.getActiveEpisode());
	}

	[Fact]
	public void TheHeroDiesOnceAndOkStartsANewGame()
	{
		Play.Start("GameBook", At("67"));
		Play.Do("click OK");
		Assert.Equal(1, PlayerPrefsHelper.getMind());
		Assert.DoesNotContain("Game Over!", Player.Show());
		// Mind drops from Character's 2 to 1 on entering episode 67; Assert.Single then checks
		// that the well made only one Game Over panel.
		Play.Do("click Look into the dark well", "click OK", "wait 10");
		Assert.Single(Objects("Modal_Panel"));
		Assert.Contains("Modal_Title (14): Game Over!", Player.Show());
		Assert.Contains("- Intro -", Play.Do("click OK"));
		Assert.Equal("", PlayerPrefsHelper.getLegendary());
	}

	/// <summary>
	/// Looks under every root of the active scene and matches by name; the stub's
	/// GetComponentsInChildren skips inactive objects and anything under them.
	/// </summary>
	static GameObject[] Objects(string name)
	{
		return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(g => g.GetComponentsInChildren<Transform>()).Where(t => t.name == name).Select(t => t.gameObject).ToArray();
	}

	[Fact]
	public void CharacterCreationGivesEachRankOnceThenSavesTheHero()
	{
		// The intro's text page was saved; episode 1 has only one page.
		Play.Start("GameCreation", () => PlayerPrefsHelper.setActivePage(1));
		Play.Do("click Reflex/Right", "click Luck/Right", "click Shamanism/Right", "click Shamanism/Right");
		Assert.Equal(new[] { "Speciality", "Mastery", "Legendary" }, new[] { "Reflex", "Luck", "Shamanism" }.Select(a => Play.Find<Text>("Label_" + a).text));
		// Taking Luck back to None leaves Mastery unheld, so Confirm gives the warning and a click
		// on Start must give Player.Command a non-null result.
		Play.Do("click Luck/Left");
		Assert.Equal("None", Play.Find<Text>("Label_Luck").text);
		Assert.Contains("Skills are not properly selected!", Play.Do("click Confirm"));
		Assert.NotNull(Player.Command("click Start"));
		string screen = Play.Do("click OK", "click Luck/Right", "click Confirm");
		Assert.Contains("Txt_Bonus (14): Shamanism\n\n+1 point Knowledge\n[Start] (14)\n", screen);
		Assert.Equal("Reflex Luck Shamanism", PlayerPrefsHelper.getSpeciality() + " " + PlayerPrefsHelper.getMastery() + " " + PlayerPrefsHelper.getLegendary());
		// Knowledge 1 matches the +1 bonus shown for Shamanism.
		Assert.Equal(new[] { 5, 5, 1, 2 }, new[] { PlayerPrefsHelper.getKiEnergy(), PlayerPrefsHelper.getEndurance(), PlayerPrefsHelper.getKnowledge(), PlayerPrefsHelper.getMind() });
		Play.Do("click Menu");
		// Loading GameCreation by name shows that it reads the saved ranks back.
		SceneManager.LoadScene("GameCreation");
		Player.Run(0);
		Assert.Equal("Mastery", Play.Find<Text>("Label_Luck").text);
		Assert.Contains("Episode_Number (14): -1-", Play.Do("click Start"));
	}

	[Fact]
	public void TheCharacterSheetShowsStatsAbilitiesAndCodeWords()
	{
		string screen = Play.Start("GameSheet", Character);
		// Bars are 12 wide per point: Ki-energy 5 gives 60, Mind 2 gives 24, and Mind 1 after the
		// change below gives 12.
		Assert.Contains("Value_Kinet (14): 5\nKinet_Bar_Fill: image  width 60\n", screen);
		Assert.Contains("Value_Mind (14): 2\nMind_Bar_Fill: image  width 24\n", screen);
		Assert.Contains("Icon_Ability_1: image ability_luck\nTxt_Ability_1 (14): Luck\n", screen);
		Assert.Contains("Icon_Ability_2: image ability_shamanism\n", screen);
		Assert.Contains("Txt_CodeWords_Label (14): No code words found yet.", screen);
		// A stat changed while the sheet is open: its bar follows the number.
		CharacterSheet.ChangeStats("Mind", "-1");
		// The bar is redrawn by calling UpdateCharSheetUI directly, while the new code words are
		// checked after Menu and Resume reopen the sheet.
		Play.Find<CharSheetController>("Sheet").UpdateCharSheetUI();
		Assert.Contains("Value_Mind (14): 1\nMind_Bar_Fill: image  width 12\n", Player.Show());
		CharacterSheet.AddCodeWord("ghost");
		CharacterSheet.AddCodeWord("fox");
		Assert.Contains("Txt_CodeWords_Label (14): ghost, fox", Play.Do("click Menu", "click Resume"));
	}

	[Fact]
	public void ThePlayerMenuSlidesOpensScreensAndHidesItsOwnButton()
	{
		string screen = Play.Start("GameBook", At("1000", false));
		// The button of the current screen is disabled, and Char stays hidden in the intro without
		// a hero.
		Assert.Contains("[Char] (14) (hidden)\n[Book] (14) (disabled)\n[Menu] (14)\n[Help] (14)\n", screen);
		Assert.Contains("Player_Menu: plays Player_Menu_Animation\n", Play.Do("tap"));
		Assert.True(PlayerPrefsHelper.isMenuOpened());
		Assert.Contains("Player_Menu: at y -123\n[Char] (14) (hidden)\n[Book] (14)\n[Menu] (14)\n[Help] (14) (disabled)", Play.Do("click Help"));
		Character();
		Assert.Contains("[Char] (14)\n[Book] (14)\n", Play.Do("click Book", "click Help"));
		Assert.Contains("[Char] (14) (disabled)", Play.Do("click Char"));
		Assert.Equal("GameSheet", Scene);
		Assert.Contains("Player_Menu: plays Player_Menu_Animation_Slide_Out", Play.Do("tap"));
		Play.Do("click Book", "click Choose your abilities");
		Assert.Contains("[Char] (14) (hidden)", Player.Show());
		Play.Do("click Menu");
		Assert.Equal("GameMenu", Scene);
	}

	[Fact]
	public void HelpShowsItsOwnEpisodesAndSavesNoProgress()
	{
		Play.Start("GameBook", At("12"));
		// Help is entered from page 1 of episode 12, after one swipe left; leaving it must keep
		// that episode, that page and the last scene.
		Play.Do("click OK", "swipe left", "click Help");
		Assert.Contains("Episode_Number (14): -Help-", Player.Show());
		string screen = Play.Do("click More help", "swipe left");
		Assert.Contains("Episode_Number (14): -Help 2-", screen);
		Play.Do("click Back", "click Menu");
		Assert.Equal("12", PlayerPrefsHelper.getActiveEpisode());
		Assert.Equal(1, PlayerPrefsHelper.getActivePage());
		Assert.Equal("GameBook", PlayerPrefsHelper.getLastActiveScene());
	}

	[Fact]
	public void SettingsAreRememberedAndUsedAndResetAsksFirst()
	{
		Play.Start("GameSettings", () => {
			At("12")();
			PlayerPrefsHelper.setLastActiveScene("GameBook");
		});
		// One click on - takes the font size from 30 to 29, and Font Style switches to the fancy
		// font.
		Play.Do("click Music", "click Sound", "click -", "click Font Style");
		Assert.Contains("[ ] Music\n[ ] Sound\nFont_Size (14): 29\n", Play.Do("click Back", "click Settings"));
		Assert.True(Play.Find<SoundManager>("SoundManager").musicSource.mute);
		Assert.True(GameObject.Find("SoundManager").GetComponents<AudioSource>()[1].mute);
		for (int i = 0; i < 10; i++) {
			Play.Do("click +");
		}
		// Ten clicks on + from 29 would reach 39, so the size stops at 36.
		Assert.Contains("Font_Size (14): 36\n", Player.Show());
		Play.Do("click Back", "click Resume");
		Assert.Equal(36f, Play.Find<TextMeshProUGUI>("Episode_Text").fontSize);
		Text link = GameObject.FindGameObjectWithTag("Episode_Link").GetComponentInChildren<Text>();
		Assert.Equal("Korean_Calligraphy 36", link.font.name + " " + link.fontSize);
		Play.Do("click Menu", "click Settings", "click Credits", "wait 60");
		Assert.True(GameObject.Find("TextCredits").transform.position.y > 90f);
		Assert.DoesNotContain("TextCredits", Play.Do("tap"));
		// Cancel keeps the progress; OK then clears the episode and goes to the menu but keeps the
		// font style.
		Play.Do("click Reset", "click Cancel");
		Assert.Equal("12", PlayerPrefsHelper.getActiveEpisode());
		Assert.Contains("Warning!", Play.Do("click Reset"));
		Play.Do("click OK");
		Assert.Equal("GameMenu", Scene);
		Assert.Equal("", PlayerPrefsHelper.getActiveEpisode());
		Assert.Equal("fancy", PlayerPrefsHelper.getFontStyle());
	}

	[Fact]
	public void PagesShowTheImageFirstAndTurnWithSwipesWithinBounds()
	{
		string screen = Play.Start("GameBook", At("12"));
		Assert.Contains("Chapter_Image: image 03_wo_sul_village\nScrollbar: 1.00\n[Visit", screen);
		// Four buttons: the chapter image page plus the three text pages that episode 12's two
		// <page> breaks give; the current page's button is disabled.
		Assert.Contains("[1] (14) (disabled)\n[2] (14)\n[3] (14)\n[4] (14)\n", screen);
		// This swipe comes while the first-visit modal is up and leaves the page at 0.
		Play.Do("swipe left");
		Assert.Equal(0, PlayerPrefsHelper.getActivePage());
		// From page 0 swipe right stays put and swipe left goes to page 1; three more swipes left
		// stop at the last page, 3.
		screen = Play.Do("click OK", "swipe right", "swipe left");
		Assert.Contains("Episode_Text (30): The village is quiet.", screen);
		Assert.Contains("[1] (14)\n[2] (14) (disabled)\n", screen);
		screen = Play.Do("swipe left", "swipe left", "swipe left");
		Assert.Contains("Episode_Text (30): \"The healer has done", screen);
		Assert.Equal(3, PlayerPrefsHelper.getActivePage());
		// The page outlasts Menu and Resume; swipe right then shows page 2, and button 2 goes back
		// to page 1.
		Assert.Contains("Episode_Text (30): She tells you", Play.Do("click Menu", "click Resume", "swipe right"));
		Assert.Contains("Episode_Text (30): The village is quiet.", Play.Do("click 2"));
		Play.Do("click Go straight to the lake");
		Assert.Equal(0, PlayerPrefsHelper.getActivePage());
		Assert.Contains("Chapter_Image: image 08_lake", Player.Show());
	}

	[Fact]
	public void TheBenchmarkSpawnsTextMeshProOrTextMeshTexts()
	{
		// The scene spawns twelve TextMeshPro "@" texts; Engine.Reset then gives an empty scene,
		// where a TextMesh benchmark is built by hand.
		Play.Start("Benchmark03");
		Assert.Equal(12, Objects("New Game Object").Count(g => g.GetComponent<TextMeshPro>().text == "@"));
		Engine.Reset();
		Benchmark03 benchmark = new GameObject("Benchmark03").AddComponent<Benchmark03>();
		benchmark.SpawnType = 1;
		benchmark.TheFont = Resources.Load<Font>("Fonts/Korean_Calligraphy");
		// One Step runs the new script's Start, which spawns the texts in the chosen font, and
		// their renderers share that font's material.
		Engine.Step();
		TextMesh[] texts = Objects("New Game Object").Select(g => g.GetComponent<TextMesh>()).ToArray();
		Assert.Equal(12, texts.Count(t => t.text == "@" && t.font == benchmark.TheFont));
		Assert.Equal(benchmark.TheFont.material, texts[0].GetComponent<Renderer>().sharedMaterial);
	}

	[Fact]
	public void FadesStepTheAlphaEachFrame()
	{
		Engine.Reset();
		GameObject panel = new GameObject("Panel");
		CanvasGroup group = panel.AddComponent<CanvasGroup>();
		// GameManager serves as the coroutine's MonoBehaviour; StartCoroutine runs FadeOut to its
		// first yield at once, so alpha is already 0.75.
		MonoBehaviour script = panel.AddComponent<GameManager>();
		script.StartCoroutine(AnimationHelper.FadeOut(4f, group));
		Assert.Equal(0.75f, group.alpha);
		Assert.False(AnimationHelper.isFinished);
		// Alpha falls a quarter a frame, to 0.5, 0.25 and 0, and after four Steps isFinished is
		// set.
		for (int i = 0; i < 4; i++) {
			Engine.Step();
		}
		Assert.Equal(0f, group.alpha);
		Assert.True(AnimationHelper.isFinished);
		// FadeIn goes the other way: 0.25 at start, 0.5 after one Step, and 1 after two more.
		script.StartCoroutine(AnimationHelper.FadeIn(4f, group));
		Engine.Step();
		Assert.Equal(0.5f, group.alpha);
		Engine.Step();
		Engine.Step();
		Assert.Equal(1f, group.alpha);
	}
}
