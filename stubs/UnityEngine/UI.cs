// Stand-in for the Unity engine: the UI system (RectTransform, UnityEngine.UI widgets, UnityEngine.EventSystems). Nothing is drawn; widgets keep their values.
namespace UnityEngine
{
	public sealed class RectTransform : Transform {}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour {}

	public class BaseEventData {}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Text : UIBehaviour
	{
		public string text { get; set; } = "";
	}

	public class Selectable : UIBehaviour
	{
		/// <summary>
		/// Does nothing here, while Unity makes the widget the EventSystem's current selection.
		/// </summary>
		public virtual void Select() {}
	}

	public class Button : Selectable {}

	public class InputField : Selectable
	{
		public enum ContentType { Standard = 0, IntegerNumber = 2 }

		string text_ = "";

		public string text
		{
			get { return text_; }
			set
			{
				text_ = value ?? "";
				if (characterLimit > 0 && text_.Length > characterLimit) {
					text_ = text_.Substring(0, characterLimit);
				}
			}
		}
		public int characterLimit { get; set; }
		public ContentType contentType { get; set; }
		public bool isFocused { get; private set; }
		public void ActivateInputField() { isFocused = true; }
	}
}
