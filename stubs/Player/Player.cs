// Stands in for Unity's player here: loads the first scene, runs the frames, takes the player's
// typed commands (click, tap, swipe, scroll, wait, quit) and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
	static readonly Vector3 center = new Vector3(540, 960, 0);

	public static void Main(string[] args)
	{
		PlayerPrefs.Open(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gamebook-playerprefs"));
		Start(args.Length > 0 ? args[0] : "EmptyScreen");
		Console.Write(Show());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			string error = Command(line.Trim());
			Console.Write(error ?? Show());
		}
		Engine.Quit();
	}

	public static void Start(string firstScene)
	{
		Scenes.Register();
		SceneManager.LoadScene(firstScene);
		Run(0);
	}

	// Runs frames until loads, animations, fades and coroutines have finished.
	public static void Run(int frames)
	{
		// One more frame after the last that had something to finish, so that Updates see its end.
		bool busy;
		Scene scene;
		int i = 0;
		do {
			busy = Engine.Busy;
			scene = SceneManager.GetActiveScene();
			Engine.Step();
			i++;
		} while (i < frames || ((busy || Engine.Busy || scene != SceneManager.GetActiveScene()) && i < 10000));
	}

	// Carries out one typed command; returns what went wrong, or null.
	public static string Command(string line)
	{
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
		case "click":
			return Click(rest);
		case "tap":
			Input.Press(center);
			// The tap goes to the first active IPointerClickHandler in hierarchy order, wherever
			// it lies. In Unity, a tap reaches only the handler under the pointer, which a raycast
			// finds.
			foreach (IPointerClickHandler h in Components<MonoBehaviour>().OfType<IPointerClickHandler>().Take(1)) {
				h.OnPointerClick(new PointerEventData(EventSystem.current));
			}
			Engine.Step();
			Input.Release(center);
			break;
		case "swipe":
			if (rest != "left" && rest != "right") {
				return "Swipe left or right.\n";
			}
			Input.Press(center);
			Engine.Step();
			Input.Release(new Vector3(center.x + (rest == "left" ? -400 : 400), center.y, 0));
			break;
		case "scroll":
			float value;
			Scrollbar bar = Components<Scrollbar>().FirstOrDefault();
			if (bar == null || !float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value)) {
				return "Nothing to scroll to " + rest + ".\n";
			}
			bar.value = Math.Clamp(value, 0f, 1f);
			break;
		case "wait":
			int frames;
			if (!int.TryParse(rest, out frames) || frames < 1) {
				return "Wait how many frames?\n";
			}
			Run(frames);
			return null;
		default:
			return "Unknown command: " + line + " (click NAME, tap, swipe left|right, scroll V, wait N, quit)\n";
		}
		Run(0);
		return null;
	}

	// Presses the active Button or Toggle whose label or name is NAME; Parent/Child picks a child.
	static string Click(string name)
	{
		string[] path = name.Split('/');
		Selectable target = Components<Selectable>().Where(s => s is Button || s is Toggle).FirstOrDefault(s =>
			(Label(s) == path.Last() || s.name == path.Last()) && (path.Length == 1 || Ancestors(s.gameObject).Any(a => a.name == path[0])));
		if (target == null) {
			return "Nothing to click is called " + name + ".\n";
		}
		if (!Interactable(target)) {
			return name + " can't be clicked now.\n";
		}
		EventSystem.current.currentSelectedGameObject = target.gameObject;
		if (target is Toggle toggle) {
			toggle.isOn = !toggle.isOn;
		} else {
			((Button)target).onClick.Invoke();
		}
		Run(0);
		return null;
	}

	static IEnumerable<T> Components<T>()
	{
		return Objects().SelectMany(g => g.GetComponents<T>());
	}

	static IEnumerable<GameObject> Objects()
	{
		return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree);
	}

	static IEnumerable<GameObject> Tree(GameObject g)
	{
		if (!g.activeSelf) {
			return new GameObject[0];
		}
		return new[] { g }.Concat(Enumerable.Range(0, g.transform.childCount).SelectMany(i => Tree(g.transform.GetChild(i).gameObject)));
	}

	static IEnumerable<GameObject> Ancestors(GameObject g)
	{
		for (Transform t = g.transform.parent; t != null; t = t.parent) {
			yield return t.gameObject;
		}
	}

	static IEnumerable<CanvasGroup> Groups(GameObject g)
	{
		return new[] { g }.Concat(Ancestors(g)).Select(o => o.GetComponent<CanvasGroup>()).Where(cg => cg != null);
	}

	static bool Interactable(Selectable s)
	{
		return s.interactable && Groups(s.gameObject).All(cg => cg.interactable);
	}

	static bool Hidden(GameObject g)
	{
		return Groups(g).Any(cg => cg.alpha <= 0f);
	}

	static string Label(Selectable s)
	{
		Text text = s.GetComponentInChildren<Text>();
		return text == null ? s.name : text.text;
	}

	// The active scene's name and what each active object shows, in hierarchy order.
	public static string Show()
	{
		StringBuilder screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
		HashSet<GameObject> inControls = new HashSet<GameObject>();
		foreach (GameObject g in Objects()) {
			if (inControls.Contains(g)) {
				continue;
			}
			Selectable control = g.GetComponents<Selectable>().FirstOrDefault(s => s is Button || s is Toggle);
			if (control != null) {
				foreach (GameObject child in Tree(g)) {
					inControls.Add(child);
				}
				screen.Append(Control(control));
				continue;
			}
			if (Hidden(g)) {
				continue;
			}
			foreach (Text text in g.GetComponents<Text>()) {
				screen.Append(g.name + Font(text.font, text.fontSize) + ": " + text.text + "\n");
			}
			foreach (TMP_Text text in g.GetComponents<TMP_Text>().Where(t => t.alpha > 0f)) {
				string[] pages = text.text.Split("<page>");
				screen.Append(g.name + Font(text.font, text.fontSize) + ": " + pages[Math.Clamp(text.pageToDisplay, 1, pages.Length) - 1] + "\n");
			}
			foreach (TextMesh text in g.GetComponents<TextMesh>()) {
				screen.Append(g.name + ": " + text.text + "\n");
			}
			foreach (Image image in g.GetComponents<Image>()) {
				Sprite sprite = image.overrideSprite ?? image.sprite;
				if (sprite != null || image.rectTransform.sizeDelta.x != 0) {
					screen.Append(g.name + ": image " + (sprite == null ? "" : sprite.name) + (image.rectTransform.sizeDelta.x != 0 ? " width " + image.rectTransform.sizeDelta.x : "") + "\n");
				}
			}
			foreach (Scrollbar bar in g.GetComponents<Scrollbar>()) {
				screen.Append(g.name + ": " + bar.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "\n");
			}
			foreach (Animator animator in g.GetComponents<Animator>()) {
				screen.Append(g.name + ": " + (animator.enabled && animator.state != null ? "plays " + animator.state : "at y " + g.transform.anchoredPosition.y) + "\n");
			}
		}
		return screen.ToString();
	}

	// " (font, size)", or " (size)" for a text without a font.
	static string Font(UnityEngine.Object font, float size)
	{
		return " (" + (font == null ? "" : font.name + ", ") + size.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
	}

	static string Control(Selectable control)
	{
		string line = control is Toggle toggle ? (toggle.isOn ? "[x] " : "[ ] ") + control.name : "[" + Label(control) + "]";
		Text label = control.GetComponentInChildren<Text>();
		if (control is Button && label != null) {
			line += Font(label.font, label.fontSize);
		}
		Image bullet = control.GetComponentsInChildren<Image>().Skip(1).FirstOrDefault();
		Sprite sprite = bullet == null ? null : bullet.overrideSprite ?? bullet.sprite;
		if (sprite != null) {
			line += " <" + sprite.name + ">";
		}
		if (Hidden(control.gameObject)) {
			line += " (hidden)";
		} else if (!Interactable(control)) {
			line += " (disabled)";
		}
		return line + "\n";
	}
}
