/*
 * Plays the delivery result scene as a state machine: StartNextState increments State and runs the
 * step for the new value. OnShowScene sets State to -1 so the first call enters initialisation,
 * which walks StartLoad through a numbered list of texture and avatar loads; each load callback
 * calls StartLoad again until its default case advances to the walk. Later steps advance through
 * iTween completion callbacks and through public handlers (OnOpenedDoor,
 * OnFinishDeliveryAnimation, OnFinishJackpotAnimation, OnShownResultAnimation). The final state
 * shows the result message and close button, and closing returns to the Delivery scene.
 */
using UnityEngine;

public class DeliveryStage : SceneController
{
	/// <summary>
	/// Set in Start, so it refers to the most recently started stage.
	/// </summary>
	public static DeliveryStage Instance;
	
	private GameObject					StageBG;
	private GameObject					AttachLabor;
	private GameObject					AttachRoomBG;
	private GameObject					AttachAvatarLNormal;
	private GameObject					AttachAvatarLSpecial;
	
	private GameObject					Message;
	private UILabel						LabelMessage;
	
	private UISprite					FadeBlack;
	private UISprite					FadeWhite;
	
	private SGButton					CloseButton;
	private SGButton					SkipButton;
	
	/// <summary>
	/// The values must stay consecutive from 0, because StartNextState only ever adds one to State
	/// and switches on the result.
	/// </summary>
	private const int					STATE_INITIALISE = 0;
	private const int					STATE_WALK1      = 1;
	private const int					STATE_WALK2		 = 2;
	private const int					STATE_DOOROPEN	 = 3;
	private const int					STATE_OPENEDDOOR = 4;
	private const int					STATE_CHECKJACKPOT = 5;
	private const int					STATE_RESULT     = 6;
	
	private int							State;
	/// <summary>
	/// Position in the StartLoad sequence. It is incremented after every dispatch and once more by
	/// OnLoadLargeLaborTexture when a load succeeds.
	/// </summary>
	private int							LoadIndex;
	
	/// <summary>
	/// Objects are pushed right by one or two multiples of this x distance to keep them off screen
	/// until needed, and are pulled back by subtracting the same multiple.
	/// </summary>
	private static Vector3				HIDE_OFFSET = new Vector3(1280, 0, 0);
	
	// Use this for initialization
	void Start ()
	{
		Instance = this;

		this.StageBG = SGUtils.FindRecursive(this.gameObject, "StageBG");
		this.AttachLabor = SGUtils.FindRecursive(this.gameObject, "AttachAvatar");
		this.AttachRoomBG = SGUtils.FindRecursive(this.gameObject, "AttachRoomBG");
		this.AttachAvatarLNormal = SGUtils.FindRecursive(this.gameObject, "AttachAvatarLNormal");
		this.AttachAvatarLSpecial = SGUtils.FindRecursive(this.gameObject, "AttachAvatarLSpecial");
		
		this.FadeBlack = SGUtils.FindRecursive(this.gameObject, "FadeBlack").GetComponent<UISprite>();
		this.FadeWhite = SGUtils.FindRecursive(this.gameObject, "FadeWhite").GetComponent<UISprite>();
		
		this.Message = SGUtils.FindRecursive(this.gameObject, "Message");
		this.LabelMessage = SGUtils.FindRecursive(this.Message, "Label_Message").GetComponent<UILabel>();
		
		this.CloseButton = SGUtils.FindRecursive(this.gameObject, "Btn_Close").GetComponent<SGButton>();
		this.SkipButton = SGUtils.FindRecursive(this.gameObject, "Btn_Skip").GetComponent<SGButton>();
		// The server text marks line breaks with <br>, which the label needs as newlines.
		string text = APIDeliveryDeliveryResult.SuccessText;
		text = text.Replace("<br>", "\n");
		this.LabelMessage.text = text;
		
		// The message and close button stay hidden until ShowMessage; the fades are enabled by the
		// states that use them.
		this.Message.SetActive(false);
		this.FadeBlack.gameObject.SetActive(false);
		this.FadeWhite.gameObject.SetActive(false);
		this.CloseButton.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	protected override string GetSoundName()
	{
		return("bgm08_delivery_stage");
	}
	
	public override void OnShowScene(RamenPacket packet)
	{
		NetLog.Log.d("DeliveryStage.OnShowScene 大成功？", APIDeliveryDeliveryResult.GetIsJackpot());
		
		Transition.Hide(0L);
		// With -1 here, the increment at the top of StartNextState lands on STATE_INITIALISE.
		this.State = -1;
		this.StartNextState();
	}
	
	public override void OnPushScene(RamenPacket packet)
	{
		// Hides this scene's root while another scene is pushed on top and brings back the shared
		// header and footer.
		GetRootGameObject().SetActive(false);
		Loader.Instance.MainUI.GetComponent<MainUI>().ShowHeaderAndFooter();
	}
	
	public override void OnHideScene(RamenPacket packet)
	{
		Loader.Instance.voiceLoader.audioSource.clip = null;
		Loader.Instance.MainUI.GetComponent<MainUI>().ShowHeaderAndFooter();
	}
	
	public override void OnPopScene(RamenPacket packet)
	{
		NetLog.Log.d("DeliveryStage.OnPopScene");
	}
	
	public override void ClearStatus()
	{
	}
	
	/// <summary>
	/// Removes this scene with an empty packet, unlike OnClickCloseDeliveryStage, which replaces it
	/// with the Delivery scene.
	/// </summary>
	public void OnClickCloseButton()
	{
		RamenPacket packet = new RamenPacket("",null);
		this.RemoveSelf(packet);
	}
	
	public void StartNextState()
	{
		// Past STATE_RESULT no case matches, so any further call only raises State and does
		// nothing else.
		State++;
		switch (State)
		{
		case STATE_INITIALISE:
			// The input blocker stays up for the whole load chain and is taken down when WALK1
			// starts.
			Disabler.Show(true, true);
			Loader.Instance.MainUI.GetComponent<MainUI>().HideHeaderAndFooter();
			this.LoadIndex = 0;
			this.StartLoad();
			break;
		case STATE_WALK1:
			Disabler.Hide();
			// The background starts two offsets (2560) to the right and the labor avatar one
			// offset (1280) to the right.
			this.StageBG.transform.localPosition += HIDE_OFFSET * 2;
			this.AttachLabor.transform.localPosition += HIDE_OFFSET;
			this.FadeBlack.gameObject.SetActive(true);
			this.FadeBlack.color = new Color(0, 0, 0, 0);
			
			// The first background scroll ends at x = -1280 after 1.75 s, and its completion
			// enters WALK2, which scrolls again for another 1.75 s, giving 3.5 s of walking in
			// total.
			iTween.MoveTo(this.StageBG, iTween.Hash(
				"position", new Vector3(-1280, 0, 0),
				"time", 1.75,
				"easetype", iTween.EaseType.linear,
				"islocal", true,
				"oncomplete", "StartNextState",
				"oncompletetarget", this.gameObject));
			// The avatar moves to its own x mirrored across zero over 3.5 s, the same span as the
			// two background passes together.
			iTween.MoveTo(this.AttachLabor, iTween.Hash(
				"position", new Vector3(this.AttachLabor.transform.localPosition.x * -1, this.AttachLabor.transform.localPosition.y, this.AttachLabor.transform.localPosition.z),
				"time", 3.5,
				"easetype", iTween.EaseType.linear,
				"islocal", true));
			// The black fade starts 3.0 s in and lasts 0.5 s, so it is fully opaque at 3.5 s, when
			// the walk ends; each value is passed to UpdateFadeBlack as the alpha.
			iTween.ValueTo(this.gameObject, iTween.Hash(
				"from", 0,
				"to", 1.0f,
				"delay", 3.0f,
				"time", 0.5f,
				"onupdate", "UpdateFadeBlack"));
			break;
		case STATE_WALK2:
			// WALK1 leaves the background at x = -1280, so adding 1280 puts it at 0 for the second
			// scroll to -1280.
			this.StageBG.transform.localPosition += HIDE_OFFSET;
			iTween.MoveTo(this.StageBG, iTween.Hash(
				"position", new Vector3(-1280, 0, 0),
				"time", 1.75,
				"easetype", iTween.EaseType.linear,
				"islocal", true,
				"oncomplete", "StartNextState",
				"oncompletetarget", this.gameObject));
			break;
		case STATE_DOOROPEN:
			// The walk objects are hidden and shifted back by the offsets added in WALK1, then the
			// door animation takes over; nothing here advances State, which waits for a handler
			// call.
			this.FadeBlack.gameObject.SetActive(false);
			this.AttachLabor.SetActive(false);
			this.StageBG.transform.localPosition -= HIDE_OFFSET * 2;
			this.AttachLabor.transform.localPosition -= HIDE_OFFSET;
			this.transform.GetComponentInChildren<DeliveryAnimationController>().Show();
			break;
		case STATE_OPENEDDOOR:
			// Pushes the room background and normal avatar two offsets right; they come back to x
			// = 0 or lose the offset again in STATE_RESULT.
			this.AttachRoomBG.transform.localPosition += HIDE_OFFSET * 2;
			this.AttachAvatarLNormal.transform.localPosition += HIDE_OFFSET * 2;
			break;
		case STATE_CHECKJACKPOT:
			this.FadeWhite.gameObject.SetActive(true);
			// Opaque white covers the change to the result; STATE_RESULT fades it out.
			this.FadeWhite.color = new Color(1, 1, 1, 1);
			
			if(APIDeliveryDeliveryResult.GetIsJackpot())
			{
				GameObject obj;
				obj = SGUtils.FindRecursive(this.gameObject, "JackpotEffect");
				obj.SetActive(true);
				obj.GetComponent<Animator>().Play("Jackpot");
				Loader.Instance.voiceLoader.Play("DELIVERY_OOATARI");
			}
			else
			{
				// Without a jackpot this recursive call enters STATE_RESULT at once; with one,
				// OnFinishJackpotAnimation advances instead.
				StartNextState();
			}
			break;
		case STATE_RESULT:
			this.SkipButton.gameObject.SetActive(false);
			DeliveryAnimationController anim = this.transform.GetComponentInChildren<DeliveryAnimationController>();
			// Looked up again here with a null check, unlike in STATE_DOOROPEN.
			if (anim != null)
			{
				anim.StopAndHide();
			}
			this.FadeBlack.gameObject.SetActive(false);
			this.FadeWhite.gameObject.SetActive(true);
			this.FadeWhite.color = new Color(1, 1, 1, 1);
			// Fades the white cover from opaque to clear over 0.5 s through UpdateFadeWhite.
			iTween.ValueTo(this.gameObject, iTween.Hash(
				"from", 1.0f,
				"to", 0,
				"time", 0.5f,
				"onupdate", "UpdateFadeWhite"));
			
			if (!APIDeliveryDeliveryResult.GetIsJackpot())
			{
				Vector3 scale = this.AttachRoomBG.transform.localScale;
				// When the room background's x scale is nonzero, it and the normal avatar are set
				// to x = 0, keeping y and z, and the message is shown straight away.
				if (scale.x != 0)
				{
					this.AttachRoomBG.transform.localPosition = new Vector3(0, this.AttachRoomBG.transform.localPosition.y, this.AttachRoomBG.transform.localPosition.z);
					this.AttachAvatarLNormal.transform.localPosition = new Vector3(0, this.AttachAvatarLNormal.transform.localPosition.y, this.AttachAvatarLNormal.transform.localPosition.z);
				}
				this.ShowMessage(0);
			}
			else
			{
				// For a jackpot the two-offset shift is subtracted and the special avatar plays
				// ResultSpecial; the message waits for OnShownResultAnimation.
				this.AttachRoomBG.transform.localPosition -= HIDE_OFFSET * 2;
				this.AttachAvatarLNormal.transform.localPosition -= HIDE_OFFSET * 2;
				this.AttachAvatarLSpecial.GetComponent<Animation>().Play("ResultSpecial");
			}
			break;
		};
	}
	
	/// <summary>
	/// Called by iTween on each step of the black fade with an alpha from 0 to 1.
	/// </summary>
	private void UpdateFadeBlack(float value)
	{
		this.FadeBlack.color = new Color(0, 0, 0, value);
	}
	
	private void UpdateFadeWhite(float value)
	{
		this.FadeWhite.color = new Color(1, 1, 1, value);
	}
	
	private void StartLoad()
	{
		switch (this.LoadIndex)
		{
		// Indexes 0 and 1 load the same stage background into AttachDeliveryStageBG0 and
		// AttachDeliveryStageBG1.
		case 0:
		case 1:
			GameObject attachBG;
			attachBG = SGUtils.FindRecursive(this.gameObject, "AttachDeliveryStageBG" + this.LoadIndex.ToString());
			SGUtils.DestoroyChildrenAndLoadTexture(attachBG, URLs.DeliveryURL + "stagebg/" + DeliveryManager.Instance.SelectedDeliveryItem.ResourceInfo + ".jpg", OnLoadTexture, true, false);
			break;
		// Sorting is enabled on the avatar root before building; OnReadyAvatar resumes the chain
		// whether or not the build succeeds.
		case 2:
			Root root;
			root = this.AttachLabor.GetComponent<Root>();
			root.Sorting = true;
			
			NetLog.Log.d("DeliveryStage.StartLoad 2:", DeliveryManager.Instance.SelectedDeliveryItem.TaskLaborID);
			Avatar avatar = AvatarBuilder.GetLaborAvatar(root, DeliveryManager.Instance.SelectedDeliveryItem.TaskLaborID, OnReadyAvatar);
			break;
			
		case 3:
			SGUtils.DestoroyChildrenAndLoadTexture(this.AttachRoomBG, URLs.DeliveryURL + "areabg/bg_" + DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId + ".jpg", OnLoadTexture, true, false);
			break;

		// The area-specific normal image. On success the extra increment skips index 5, and on
		// failure index 5 loads labor_normal/0.png instead.
		case 4:
			SGUtils.DestoroyChildrenAndLoadTexture(this.AttachAvatarLNormal, URLs.DeliveryURL + "labor_normal/" + DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId + ".png", OnLoadLargeLaborTexture, true, false);
			break;

		case 5:
			SGUtils.DestoroyChildrenAndLoadTexture(this.AttachAvatarLNormal, URLs.DeliveryURL + "labor_normal/0.png", OnLoadLargeLaborTexture, true, false);
			break;

		// The area-specific special image. On success index 7 is skipped, and on failure index 7
		// loads labor_special/0.jpg.
		case 6:
			SGUtils.DestoroyChildrenAndLoadTexture(this.AttachAvatarLSpecial, URLs.DeliveryURL + "labor_special/" + DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId + ".jpg", OnLoadLargeLaborTexture, true, false);
			break;

		case 7:
			SGUtils.DestoroyChildrenAndLoadTexture(this.AttachAvatarLSpecial, URLs.DeliveryURL + "labor_special/0.jpg", OnLoadLargeLaborTexture, true, false);
			break;
		// Any index past 7 ends the chain and enters STATE_WALK1.
		default:
			this.StartNextState();
			break;
		}
		// Raised after the load call, so a callback's StartLoad sees the next index.
		this.LoadIndex++;
	}
	
	/// <summary>
	/// A successful load adds one more to LoadIndex, skipping the next entry. For example, after
	/// index 4, StartLoad leaves LoadIndex at 5, and success raises it to 6, so the next call loads
	/// index 6.
	/// </summary>
	private void OnLoadLargeLaborTexture(bool success, Object obj)
	{
		if (success == true)
		{
			this.LoadIndex++;
		}
		this.StartLoad();
	}
	
	/// <summary>
	/// The success flag is ignored, so a failed background still lets the chain continue.
	/// </summary>
	private void OnLoadTexture(bool success, Object obj)
	{
		this.StartLoad();
	}
	
	
	public void OnReadyAvatar(Avatar iAvatar, bool iSuccess)
	{
		NetLog.Log.d("DeliveryStage.OnReadyAvatar isSuccess:", iSuccess);
		
		if( iSuccess )
		{
			// Labor master data under key "6" for the selected labor; when none is found the
			// avatar gets no scale or offset and no okamoti sprite.
			ItemLabor labor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", DeliveryManager.Instance.SelectedDeliveryItem.TaskLaborID);
			
			NetLog.Log.d("DeliveryStage.OnReadyAvatar labor:", labor);

			if (labor != null)
			{
				Avatar.ScaleAndOffset(iAvatar, labor.OffsetX, labor.OffsetY, labor.Scale);
				
				SWFLoader.LoadFromResouceSync(iAvatar.AvatarClip, "okamoti", delegate(bool isSuccess, UnityEngine.Object obj) {
					
					NetLog.Log.d("DeliveryStage.OnReadyAvatar Okamochi success?", isSuccess);
					
					if(isSuccess)
					{
						UnityEngine.GameObject go = obj as UnityEngine.GameObject;
						Sprite okamoti = go.GetComponent<Sprite>();
						
						// Added at child index -1000, then placed half its width left and one
						// height down from the avatar origin.
						iAvatar.AvatarClip.AddChildAt(-1000, okamoti);
						
						// 配置を変える
						okamoti.X = -okamoti.Width / 2.0f;
						okamoti.Y = okamoti.Height;
					}
					});
			}
			
			// Sets the walking pose facing F for the walk states.
			iAvatar.SetActDir("WALK", "F");
			
			// 必要なリソースをロードする
			NetLog.Log.d("DeliveryStage.OnReadyAvatar StartLoad");
			// Loading continues here after a successful avatar; on failure the else branch
			// continues the chain without it.
			StartLoad();
			NetLog.Log.d("DeliveryStage.OnReadyAvatar StartLoad End");
		}
		else
		{
			NetLog.Log.e("Error BossStage.OnReadyLaborAvatar");
			StartLoad();
		}
	}
	
	public void OnFinishDeliveryAnimation()
	{
		StartNextState();
	}
	
	/// <summary>
	/// Hides the jackpot effect before entering STATE_RESULT.
	/// </summary>
	public void OnFinishJackpotAnimation()
	{
		GameObject obj;
		obj = SGUtils.FindRecursive(this.gameObject, "JackpotEffect");
		obj.SetActive(false);
		StartNextState();
	}
	
	public void OnOpenedDoor()
	{
		StartNextState();
	}
	
	/// <summary>
	/// The argument is only logged: STATE_RESULT passes 0 for a normal result and
	/// OnShownResultAnimation passes 1. The end voice follows the jackpot flag.
	/// </summary>
	public void ShowMessage(int iDebugOpt)
	{
		NetLog.Log.d("DeliveryStage.ShowMessage ...", iDebugOpt);
		SoundManager.PlaySE("se47");

		this.Message.SetActive(true);

		this.CloseButton.gameObject.SetActive(true);
		this.SkipButton.gameObject.SetActive(false);

		if(!APIDeliveryDeliveryResult.GetIsJackpot())
		{
			Loader.Instance.voiceLoader.Play("DELIVERY_NORMAL_END");
		}
		else
		{
			Loader.Instance.voiceLoader.Play("DELIVERY_OOATARI_END");
		}
	}
	
	public void OnShownResultAnimation()
	{
		ShowMessage(1);
	} 
	
	/// <summary>
	/// Passes key_delivery_result = true to the Delivery scene and clears the selected labor before
	/// replacing this scene.
	/// </summary>
	public void OnClickCloseDeliveryStage()
	{
		RamenPacket packet;
		packet = new RamenPacket("", null);
		packet.SetValue("key_delivery_result", true);
		DeliveryManager.Instance.SelectedLaborId = null;
		Loader.Instance.PopAndPush("Delivery", packet);
	}
	
	public void OnClickDeliveryStageSkipButton()
	{
		// Empties the voice clip before leaving, as OnHideScene does.
		Loader.Instance.voiceLoader.audioSource.clip = null;
		
		this.OnClickCloseDeliveryStage();
	}
}
