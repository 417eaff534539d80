// ラーメンエディタ
//  UIシーンコントローラ

public class RamenEditorSceneController : SceneController
{
	public static RamenEditorSceneController instance;

	void Awake()
	{
		instance = this;
	}

	protected override string GetSoundName()
	{
		return "bgm02_soupmake_rough";
	}

	/// <summary>
	/// The selling screen sends the slot to make ("ramen_slot_no") and whether its ramen is made
	/// anew ("ramen_new"); otherwise the slot's ramen is remade.
	/// </summary>
	public override void OnShowScene(RamenPacket packet)
	{
		RamenEditorParam.usage = RamenEditorParam.USAGE.SAKUSEI;

		RamenEditorRoot.instance.editSlotNumber = packet.GetIntValue("ramen_slot_no", 1);
		SlotItemRamen data = StatusAccessor.Status.MyStatus.RamenSlot.GetRamen(RamenEditorRoot.instance.editSlotNumber);
		RamenEditorRoot.instance.forceNewRamen = packet.GetBoolValue("ramen_new", false);
		RamenEditorRoot.instance.completeMakeRamen = false;
		RamenEditorRoot.instance.initialize2(data);
	}

	/// <summary>
	/// The selling screen reads "ramen_completed" from this packet.
	/// </summary>
	public override void DoHideScene(RamenPacket iPacket)
	{
		iPacket.SetValue("ramen_completed", RamenEditorRoot.instance.completeMakeRamen);
		base.DoHideScene(iPacket);
	}

	public override void OnHideScene(RamenPacket packet)
	{
		RamenEditorRoot.instance.OnDestroy();
	}

	public override void ClearStatus()
	{
		RamenEditorRoot.instance.OnDestroy();
	}

	public override void PressBack()
	{
		RamenEditorRoot.instance.buttonClicked(RamenEditorButtonSendToRoot.BUTTON_TYPE.QUIT);
	}

	public override void PresentBoxReceived()
	{
		RamenEditorRoot.instance.startReload();
	}
}
