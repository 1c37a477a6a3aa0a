/*
 * Tags a UI Text with a localization id. TextLocalizer sets each tagged Text to the localizer's
 * string for its id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENBENOR
{
	[RequireComponent(typeof(Text))]
	public class TextLocalizerTag : MonoBehaviour
	{
		[SerializeField] public string Id;
	}

	public class TextLocalizer
	{
		private struct TextAndTag
		{
			public Text Text;
			public TextLocalizerTag Tag;
		}

		private System.Collections.Generic.IEnumerable<TextAndTag> _items;

		public TextLocalizer(System.Collections.Generic.IEnumerable<TextLocalizerTag> toLocalize)
		{
			// Select is lazy, so GetComponent runs again on every Localize pass rather than once
			// here.
			_items = System.Linq.Enumerable.Select(toLocalize, x => new TextAndTag {Tag = x, Text = x.GetComponent<Text>()});
		}
		
		public static TextLocalizer SceneTextLocalizer()
		{
			// FindObjectsOfTypeAll also returns inactive objects, not only active ones in the
			// scene.
			var localized = Resources.FindObjectsOfTypeAll<TextLocalizerTag>();
			return new TextLocalizer(localized);
		}

		public void Localize(ILocalizer localizer)
		{
			foreach (var item in _items)
			{
				item.Text.text = localizer.Get(item.Tag.Id);
			}
		}
	}
}
