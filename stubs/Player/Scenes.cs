// Stands in for Unity's scene files here: builds each scene in code when SceneManager loads it,
// with only the objects, tags, components, Inspector fields and button wiring that the game's
// scripts look up, call or need (shared/scenes.md).
using System.Collections.Generic;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	static readonly string[] abilities = { "Sword Mastery", "Bow Mastery", "Reflex", "Luck", "Shamanism", "Charisma", "Self-control", "Poison Immunity" };

	public static void Register()
	{
		Dictionary<string, System.Action> builders = UnityEngine.SceneManagement.SceneManager.builders;
		builders["EmptyScreen"] = () => Obj("EmptyScreen").AddComponent<EmptyScreenController>();
		builders["SplashScreen"] = SplashScreen;
		builders["GameMenu"] = GameMenu;
		builders["GameBook"] = GameBook;
		builders["Help"] = GameBook;
		builders["GameCreation"] = GameCreation;
		builders["GameSheet"] = GameSheet;
		builders["GameSettings"] = GameSettings;
		builders["Benchmark03"] = () => Obj("Benchmark03").AddComponent<Benchmark03>().TheFont = Resources.Load<Font>("Fonts/Korean_Calligraphy");
	}

	static GameObject Obj(string name, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) {
			g.transform.SetParent(parent, false);
		}
		return g;
	}

	static T Add<T>(string name, Transform parent, string tag = "Untagged") where T : Component, new()
	{
		GameObject g = Obj(name, parent);
		g.tag = tag;
		return g.AddComponent<T>();
	}

	static Text Label(string name, string text, Transform parent, string tag = "Untagged")
	{
		Text t = Add<Text>(name, parent, tag);
		t.text = text;
		return t;
	}

	static Button Btn(string label, Transform parent, UnityAction onClick, string name = null)
	{
		Button b = Add<Button>(name ?? label, parent);
		Label("Text", label, b.transform);
		if (onClick != null) {
			b.onClick.AddListener(onClick);
		}
		return b;
	}

	static CanvasGroup Group(GameObject g, float alpha)
	{
		CanvasGroup cg = g.AddComponent<CanvasGroup>();
		cg.alpha = alpha;
		// This ties interactable to alpha, which Unity's CanvasGroup does not do, since there the
		// two are separate settings. So a group built here at alpha 0 also starts out not
		// interactable.
		cg.interactable = alpha > 0;
		return cg;
	}

	static void Sound()
	{
		GameObject g = Obj("SoundManager");
		SoundManager sm = g.AddComponent<SoundManager>();
		sm.musicSource = g.AddComponent<AudioSource>();
		sm.musicSource.clip = new AudioClip { name = "music" };
		sm.effectsSource = g.AddComponent<AudioSource>();
		sm.buttonClickSound = new AudioClip { name = "click" };
		sm.pageFlipSound = new AudioClip { name = "page flip" };
		sm.popSound = new AudioClip { name = "pop" };
	}

	static void PlayerMenu()
	{
		GameObject g = Obj("Player_Menu");
		g.AddComponent<Animator>();
		PanelController pc = g.AddComponent<PanelController>();
		pc.characterSheetBtn = Btn("Char", g.transform, () => pc.onControlBarClick("Char"), "characterSheetBtn");
		pc.characterSheetBtn.gameObject.AddComponent<CanvasGroup>();
		pc.bookBtn = Btn("Book", g.transform, () => pc.onControlBarClick("Book"), "bookBtn");
		pc.settingsBtn = Btn("Menu", g.transform, () => pc.onControlBarClick("Menu"), "settingsBtn");
		pc.helpBtn = Btn("Help", g.transform, () => pc.onControlBarClick("Help"), "helpBtn");
	}

	static GameObject ModalPrefab()
	{
		GameObject p = GameObject.Prefab("Modal");
		Label("Modal_Title", "", p.transform);
		Label("Modal_Content", "", p.transform);
		Btn("OK", p.transform, null, "Modal_Button");
		Btn("Cancel", p.transform, null, "Modal_Button_Cancel");
		return p;
	}

	static void SplashScreen()
	{
		GameObject logo = Obj("Logo");
		logo.AddComponent<Image>().sprite = new Sprite { name = "logo" };
		logo.AddComponent<Animation>().AddClip(new AnimationClip { name = "Splash", length = 2f }, "Splash");
		Obj("SplashScreen").AddComponent<SplashScreenController>().logo = logo;
	}

	static void GameMenu()
	{
		Obj("GameMenu").AddComponent<GameManager>();
		Btn("New Game", null, GameManager.NewGame);
		Btn("Resume", null, GameManager.Resume);
		Btn("Settings", null, GameManager.LoadSettings);
		Btn("Help", null, GameManager.LoadHelp);
		Sound();
	}

	// GameBook and Help hold the same objects.
	static void GameBook()
	{
		Sound();
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<ModalHelper>().modalPrefab = ModalPrefab();
		GameObject screen = Obj("Book", canvas.transform);
		Label("Episode_Number", "", screen.transform, "Episode_Number");
		Image image = Add<Image>("Chapter_Image", screen.transform);
		ImageHelper imageHelper = image.gameObject.AddComponent<ImageHelper>();
		imageHelper.panelImage = image.gameObject;
		GameObject scrollView = Obj("Scroll_View", screen.transform);
		Add<Scrollbar>("Scrollbar", scrollView.transform);
		scrollView.AddComponent<ScrollBarHelper>();
		GameObject content = Obj("Content", scrollView.transform);
		Group(content, 1f);
		Add<TextMeshProUGUI>("Episode_Text", content.transform, "Episode_Text");

		GameObject pages = Obj("Pages", screen.transform);
		PaginationController pagination = pages.AddComponent<PaginationController>();
		pagination.pageBtnPrefab = GameObject.Prefab("Page_Button");
		pagination.pageBtnPrefab.AddComponent<Button>();
		pagination.pageBtnPrefab.AddComponent<PageNumber>();
		Label("Text", "", pagination.pageBtnPrefab.transform);
		pagination.imageHelper = imageHelper;

		GameObject link = GameObject.Prefab("Episode_Link");
		link.tag = "Episode_Link";
		link.AddComponent<Button>();
		link.AddComponent<Image>();
		Add<Image>("Bullet", link.transform).sprite = Resources.LoadAll<Sprite>("Sprites/gamebook-bullets-sprite")[0];
		Label("Label", "", link.transform);

		GameBookController book = screen.AddComponent<GameBookController>();
		book.scrollView = scrollView;
		book.episodeLinkPrefab = link;
		book.imageHelper = imageHelper;
		book.paginationController = pagination;

		GameObject manager = Obj("GamebookManagerScript");
		manager.AddComponent<XMLStorage>().xmlHwarangBook = Resources.Load<TextAsset>("gamebook");
		manager.AddComponent<GamebookManager>();
		PlayerMenu();
	}

	static void GameCreation()
	{
		Group(Obj("Content"), 1f);
		GameObject screen = Obj("Creation");
		RulesController rules = screen.AddComponent<RulesController>();
		screen.AddComponent<ModalHelper>().modalPrefab = ModalPrefab();
		GameObject scrollView = Obj("Scroll_View", screen.transform);
		Add<Scrollbar>("Scrollbar", scrollView.transform);
		scrollView.AddComponent<ScrollBarHelper>();
		Group(scrollView, 1f);
		rules.scrollView = scrollView;
		Label("Heading", "Give one ability each rank: Speciality, Mastery and Legendary.", scrollView.transform, "Character_Creation_Texts");
		foreach (string ability in abilities) {
			GameObject row = Obj(ability.Replace(" ", "_"), scrollView.transform);
			Label("Name", ability, row.transform, "Ability_Names");
			Btn("<", row.transform, () => rules.SkillClick(ability), "Left");
			Label("Label_" + ability.Replace(" ", "_"), "None", row.transform, "Ability_Labels");
			Btn(">", row.transform, () => rules.SkillClick(ability), "Right");
		}
		Btn("Confirm", scrollView.transform, rules.CalculateBonus);
		GameObject stats = Obj("Panel_Stats_Adjustment", screen.transform);
		Group(stats, 0f);
		Label("Txt_Bonus", "", stats.transform);
		Btn("Start", stats.transform, rules.StartGame);
		Sound();
		PlayerMenu();
	}

	static void GameSheet()
	{
		Obj("CharSheet").AddComponent<CharacterSheet>();
		GameObject screen = Obj("Sheet");
		screen.AddComponent<CharSheetController>().charSheet = GameObject.Find("CharSheet");
		Label("Txt_Stats", "Stats", screen.transform);
		string[][] stats = { new[] { "Kinet", "Ki-energy" }, new[] { "Endurance", "Endurance" }, new[] { "Mind", "Mind" }, new[] { "Knowledge", "Knowledge" } };
		foreach (string[] stat in stats) {
			Label("Txt_" + stat[0], stat[1], screen.transform);
			Label("Value_" + stat[0], "", screen.transform);
			Add<Image>(stat[0] + "_Bar_Fill", screen.transform);
		}
		Label("Txt_Abilities", "Abilities", screen.transform);
		for (int i = 1; i <= 3; i++) {
			Add<Image>("Icon_Ability_" + i, screen.transform);
			Label("Txt_Ability_" + i, "", screen.transform);
		}
		Label("Txt_CodeWords", "Code words", screen.transform);
		Label("Txt_CodeWords_Label", "", screen.transform);
		Sound();
		PlayerMenu();
	}

	static void GameSettings()
	{
		GameObject screen = Obj("Settings");
		SettingsController settings = screen.AddComponent<SettingsController>();
		screen.AddComponent<ModalHelper>().modalPrefab = ModalPrefab();
		settings.musicToggle = Add<Toggle>("Music", screen.transform);
		settings.musicToggle.onValueChanged.AddListener(on => settings.ToggleMusic());
		settings.soundToggle = Add<Toggle>("Sound", screen.transform);
		settings.soundToggle.onValueChanged.AddListener(on => settings.ToggleSound());
		settings.fontSize = Label("Font_Size", "", screen.transform);
		Btn("+", screen.transform, () => settings.ChangeFontSize(true));
		Btn("-", screen.transform, () => settings.ChangeFontSize(false));
		settings.fontStyle = Label("Font_Style", "", screen.transform);
		Btn("Font Style", screen.transform, settings.ChangeFontStyle);
		Btn("Reset", screen.transform, settings.ResetGamebook);
		Btn("Credits", screen.transform, settings.ShowCredits);
		Btn("Back", screen.transform, settings.LoadMenuScene);
		settings.credits = Obj("Panel_Credits", screen.transform);
		Label("TextCredits", "A gamebook adventure. Story, code and placeholder art by its developers.", settings.credits.transform);
		Sound();
	}
}

// The page button prefab's Text shows its number.
public class PageNumber : MonoBehaviour
{
	void Update()
	{
		GetComponentInChildren<Text>().text = (transform.GetSiblingIndex() + 1).ToString();
	}
}
