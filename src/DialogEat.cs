/*
 * Plays an eating animation for a given soup type. Show stores the type and loads the "Eat"
 * animation into root, and it also sets a voice to play once the dialog is shown. When loading
 * finishes, the first child sprite is stopped on the frame named "type" plus the soup type. Its
 * "mc" child gets a per-frame handler that halts it and its sprite children at the last frame. The
 * panel is soft-clipped to a 350 by 285 area.
 */
using UnityEngine;

[RequireComponent (typeof(BaseDialog))]
public class DialogEat : MonoBehaviour
{
	const float SCALE = 1.0f;

	public Root root;

	private Sprite sprite_;

	public string soupType_;

	public Sprite eat;

	/// <summary>
	/// Show this instance.
	/// </summary>
	public static GameObject Show(string soupType)
	{
		// Generate
		GameObject iInstance = GameObject.Instantiate(Resources.Load("Dialogs/DialogEat")) as GameObject;

		if( iInstance != null )
		{
			// Components
			DialogEat iDialog = iInstance.GetComponent<DialogEat>();

			// Event
			BaseDialog iBaseDialog = iInstance.GetComponent<BaseDialog>();
			iBaseDialog.OnShownDialog = PlayVoice;

			iDialog.SetRamen(soupType);

			DialogManager.Instance.Show( null, iInstance, null );
		}

		return iInstance;
	}

	private static void
	PlayVoice()
	{
		Loader.Instance.voiceLoader.Play("FRIEND_RAMEN_EAT");
	}

	public void SetRamen(string soupType)
	{
		soupType_ = soupType;

		root.Sorting = true;
		SWFLoader.LoadFromResouceSync (root, "Eat", OnLoaded);
	}

	public void OnLoaded(bool success, UnityEngine.Object obj)
	{
		GameObject swf;
		swf = obj as GameObject;
		Sprite iRoot = swf.GetComponent<Sprite>();

		iRoot = iRoot.GetChildAt(0) as Sprite;

		iRoot.ScaleX = SCALE;
		iRoot.ScaleY = SCALE;
		// With SCALE at 1 these multiplications leave the position unchanged.
		iRoot.X *= SCALE;
		iRoot.Y *= SCALE;

		// Soup type "2" selects the frame labelled "type2".
		iRoot.GotoAndStop ("type"+soupType_);

		sprite_ = iRoot.FindChildByName("mc") as Sprite;

		sprite_.OnEnterFrame = OnEnterFrame;

		UIPanel iPanel = swf.GetComponent<UIPanel>();
		iPanel.clipping = UIDrawCall.Clipping.SoftClip;
		iPanel.clipRange = new Vector4(0f, 0f, 350f, 285f);
		iPanel.clipSoftness = Vector2.one;
	}

	public void OnEnterFrame(Sprite sp)
	{
		// Stopping on the last frame keeps the final pose instead of looping, and nested sprites
		// are stopped too.
		if(sp.CurrentFrame == sp.TotalFrames)
		{
			sp.Stop();

			for(int ii = 0, max = sp.NumChildren; ii < max; ++ii)
			{
				if(sp.GetChildAt(ii) is Sprite)
				{
					(sp.GetChildAt(ii) as Sprite).Stop();
				}
			}
		}
	}


	/// <summary>
	/// Raises the press .
	/// </summary>
	/// <param name="value">Value.</param>
	public void OnPressButton(object value)
	{
		DialogManager.Instance.Hide(this);
	}
}
