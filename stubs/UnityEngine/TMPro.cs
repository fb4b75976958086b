// Stands in for TextMesh Pro here, with only the members that the game's scripts call. Its pages
// are worked out from the text: one more than the number of <page> tags in it.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Text : Graphic
	{
		public string text = "";
		public float fontSize = 36f;
		public TMP_FontAsset font;
		public float alpha = 1f;
		public TextAlignmentOptions alignment;
		public int pageToDisplay = 1;

		public TMP_TextInfo textInfo
		{
			get { return new TMP_TextInfo { pageCount = Regex.Matches(text ?? "", "<page>", RegexOptions.IgnoreCase).Count + 1 }; }
		}
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TextMeshPro : TMP_Text
	{
	}

	public class TMP_TextInfo
	{
		public int pageCount;
	}

	public class TMP_FontAsset : Object
	{
	}

	public enum TextAlignmentOptions
	{
		Center
	}
}
