using UnityEngine;

/// <summary>
/// The slide-out menu over the shop (the "Menu" scene, loaded once in the boot chain under Main).
/// It stays hidden until the footer's menu button shows it; a button hides it again and opens its
/// screen. Its buttons are the "Other" screen's, named "menu_btn_" + the same kind.
/// </summary>
public class Menu : SceneController
{
	private const string BTN_PREFIX = "menu_btn_";
	private const string BTN_PRESENT = "menu_btn_present";

	private static Menu instance_;

	public static bool IsShow { get; private set; }

	private void Awake()
	{
		instance_ = this;
	}

	protected override string GetSoundName()
	{
		return "NONE";
	}

	public override void OnShowScene(RamenPacket packet)
	{
		SetShown(false);
	}

	public static void Show()
	{
		if (instance_ == null || IsShow)
		{
			return;
		}
		instance_.SetShown(true);
	}

	/// <summary>
	/// Hides the menu, then opens sceneName unless it is empty.
	/// </summary>
	public static void Hide(string sceneName)
	{
		if (instance_ != null && IsShow)
		{
			instance_.SetShown(false);
		}
		if (!string.IsNullOrEmpty(sceneName))
		{
			Loader.Instance.PushScene(sceneName, new RamenPacket(string.Empty, null));
		}
	}

	/// <summary>
	/// The height of a menu button, 0 when the menu has no such button.
	/// </summary>
	public static float GetButtonY(string buttonName)
	{
		if (instance_ == null)
		{
			return 0f;
		}
		GameObject button = SGUtils.FindRecursive(instance_.gameObject, buttonName);
		return (button != null) ? button.transform.localPosition.y : 0f;
	}

	/// <summary>
	/// Brings the buttons up to the logged-in player: the present box badge.
	/// </summary>
	public static void initializeButtons()
	{
		if (instance_ == null)
		{
			return;
		}
		GameObject button = SGUtils.FindRecursive(instance_.gameObject, BTN_PRESENT);
		Badge badge = (button != null) ? button.GetComponentInChildren<Badge>() : null;
		if (badge != null)
		{
			badge.Show(StatusAccessor.Status.MyStatus.PresentBoxCount);
		}
	}

	private void SetShown(bool isShow)
	{
		IsShow = isShow;
		GetRootGameObject().SetActive(isShow);
	}

	public void OnPressButton(object value)
	{
		GameObject button = value as GameObject;
		if (button == null)
		{
			return;
		}
		switch (button.name.Replace(BTN_PREFIX, string.Empty))
		{
		case "osirase":
			Hide(string.Empty);
			DialogLoginInformation.Show(string.Empty, string.Empty);
			break;
		case "mission":
			Hide("Mission");
			break;
		case "present":
			Hide("RamenPresentBox");
			break;
		case "dekigoto":
			Hide("EventLog");
			break;
		case "racoin":
			Hide("BuyRacoin");
			break;
		case "set":
			Hide("Config");
			break;
		case "ccode":
			Hide("Campain");
			break;
		case "data":
			Hide("Transfer");
			break;
		case "title":
			Hide(string.Empty);
			Loader.Instance.Clear(true);
			break;
		default:
			Hide(string.Empty);
			break;
		}
	}
}
