// Stand-in for TextMeshPro (TMPro; nothing is drawn): text components holding text, color, alpha, face color and font,
// links parsed from <link=ID> tags, and FindIntersectingLink with a stand-in geometry: character I of the text with
// all rich-text tags removed covers screen x from I to I+1.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
	public class TMP_FontAsset : Object { }

	public class TMP_Text : MonoBehaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public Color32 faceColor { get; set; } = new Color32(255, 255, 255, 255);
		public TMP_FontAsset font { get; set; }

		public float alpha
		{
			get => color.a;
			set
			{
				var c = color;
				c.a = value;
				color = c;
			}
		}

		// Links by position in the tag-free text.
		public TMP_TextInfo textInfo
		{
			get
			{
				var links = new List<TMP_LinkInfo>();
				int plain = 0, open = -1;
				string id = null;
				foreach (Match m in Regex.Matches(text ?? "", "<[^<>]*>|[^<]+|<"))
				{
					var tag = Regex.Match(m.Value, "^<link=\"?([^\">]*)\"?>$");
					if (tag.Success)
					{
						id = tag.Groups[1].Value;
						open = plain;
					}
					else if (m.Value == "</link>" && id is not null)
					{
						links.Add(new TMP_LinkInfo { id = id, first = open, end = plain });
						id = null;
					}
					else if (m.Value == "<" || m.Value[0] != '<')
						plain += m.Value.Length;
				}
				return new TMP_TextInfo { linkInfo = links.ToArray() };
			}
		}
	}

	public class TextMeshPro : TMP_Text { }

	public class TextMeshProUGUI : TMP_Text { }

	public class TMP_TextInfo
	{
		public TMP_LinkInfo[] linkInfo;
	}

	public struct TMP_LinkInfo
	{
		internal string id;
		internal int first, end;

		public string GetLinkID() => id;
	}

	public static class TMP_TextUtilities
	{
		public static int FindIntersectingLink(TextMeshPro text, Vector3 position, Camera camera) => Find(text, position);

		public static int FindIntersectingLink(TextMeshProUGUI text, Vector3 position, Camera camera) => Find(text, position);

		// The link holding the character under x, else -1.
		static int Find(TMP_Text text, Vector3 position)
		{
			var links = text.textInfo.linkInfo;
			for (int i = 0; i < links.Length; i++)
				if (position.x >= links[i].first && position.x < links[i].end)
					return i;
			return -1;
		}
	}
}
