/*
 * Shows the synthesis pot screen: the player's meat count and the prices of three synthesis
 * options. When the count covers an option's price, it pushes SynthTopping with that option's
 * index. The price list is cached statically in APISynthGetSynthList and fetched only while still
 * null. Disabler blocks input until the API callback arrives.
 */
using UnityEngine;

public class SynthPot : SceneController, APIBase.IAPIBaseEventHandler {


	public UILabel meatLabel;
	public UILabel goldLabel;
	public UILabel silverLabel;
	public UILabel copperLabel;
	
	private int goldPrice;
	private int silverPrice;
	private int copperPrice;
	
	private int meatCount;
	private RamenPacket packet;

	protected override string GetSoundName() {return "bgm01_base_rough";}

	// シーンが表示される
	public override void OnShowScene(RamenPacket packet)
	{
		Transition.Hide();

		SetMeat();
		// A list already loaded on an earlier visit is reused without a new request.
		if (APISynthGetSynthList.SynthItems == null) {
			Disabler.Show();
			APISynthGetSynthList.Exec(this);
		}else {
			SetSynth();
		}
	}

	// SceneControllerのメソッドをオーバーライド
	public override void OnPushScene(RamenPacket packet) 
	{
		GetRootGameObject().SetActive(false);
	}
	public override void OnPopScene(RamenPacket packet) 
	{
		// The count is read again on every return, so the label follows changes made while another
		// scene was on top.
		SetMeat();
		GetRootGameObject().SetActive(true);
	}

	// APIのコールバック
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (iSender is APISynthGetSynthList) {
			// A transport error shows RetryDialog, whose retry answers here again. Any other failure
			// releases the blocker and closes the scene; the list is fetched again on next show.
			if (iSuccess) {
				Disabler.Hide();
				SetSynth();
			}else if (!RetryDialog.Shown) {
				Disabler.Hide();
				RemoveSelf(new RamenPacket());
			}
		}
	}


	private void SetMeat() {
		// Negative counts are clamped, so -3 is both shown and compared as 0.
		meatCount = StatusAccessor.Status.MyStatus.GetHaveNikukaiCount();
		if (meatCount < 0) {
			meatCount = 0;
		}
		meatLabel.text = meatCount.ToString();
	}
	
	private void SetSynth() {
		// Indices 0, 1 and 2 feed the gold, silver and copper labels, so the list must have at
		// least three entries.
		goldLabel.text		=APISynthGetSynthList.SynthItems[0].Price.ToString();
		silverLabel.text	=APISynthGetSynthList.SynthItems[1].Price.ToString();
		copperLabel.text	=APISynthGetSynthList.SynthItems[2].Price.ToString();
	}

	private void OnGold() {
		// An option is affordable when its price is at most the clamped count. For example, price
		// 5 with 5 meat passes, while price 6 fails and shows the shortage message. The synth_id
		// sent matches the list index checked.
		if (APISynthGetSynthList.SynthItems[0].Price <= meatCount) {
			packet = new RamenPacket();
			packet.SetValue("synth_id", 0);
			Loader.Instance.PushScene("SynthTopping", packet);
		}else {
			MessageDialog.ShowMessage("合成に必要なアイテムが足りません");
		}
	}
	private void OnSilver() {
		if (APISynthGetSynthList.SynthItems[1].Price <= meatCount) {
			packet = new RamenPacket();
			packet.SetValue("synth_id", 1);
			Loader.Instance.PushScene("SynthTopping", packet);
		}else {
			MessageDialog.ShowMessage("合成に必要なアイテムが足りません");
		}
	}

	private void OnCopper() {
		if (APISynthGetSynthList.SynthItems[2].Price <= meatCount) {
			packet = new RamenPacket();
			packet.SetValue("synth_id", 2);
			Loader.Instance.PushScene("SynthTopping", packet);
		}else {
			MessageDialog.ShowMessage("合成に必要なアイテムが足りません");
		}
	}


	private void OnClose() {
		// Closes with an empty packet, so the caller receives no result values.
		RemoveSelf(new RamenPacket());
	}
}
