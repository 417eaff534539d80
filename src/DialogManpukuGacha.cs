/*
 * Draws a gacha for the selected boss and plays its result dialogs. initializeDialog builds one
 * button view per entry of the boss gacha list and shows the boss's point total. A button click
 * hides this dialog and sends APIGacha2DrawGacha. On success APIEventHandler deducts the price,
 * raises the present box count and mission progress, and opens an animation dialog whose buttons
 * come back to GlobalDialogButtonClicked. isWait blocks clicks and closing while a request is
 * pending.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogManpukuGacha : MonoBehaviour,IGlobalDialogMessageReceive,APIBase.IAPIBaseEventHandler
{
	/// <summary>
	/// ガチャアイテム表示
	/// </summary>
	public GameObject ViewItemManpukuGacha;
	/// <summary>
	/// The child dialog most recently instantiated here; GlobalDialogButtonClicked hides whichever
	/// one it refers to.
	/// </summary>
	private GameObject subDialog;

	/// <summary>
	/// 選択ガチャ
	/// </summary>
	private ItemGacha2 selectedGacha;
	/// <summary>
	/// 通信待ち:ガチャ引こうとした
	/// </summary>
	private bool isWait;
	
	void Start ()
	{
		initializeDialog();
	}
	
	void Update ()
	{
	
	}

	private void OnClickCloseButton()
	{
		// Ignored while a draw request is pending, so the dialog cannot be closed mid-request.
		if (isWait)
		{
			return;
		}
		
		DialogManager.Instance.Hide(this);
	}

	/// <summary>
	/// ダイアログを初期化する
	/// </summary>
	private void initializeDialog()
	{
		// 待機処理終了ステータス
		isWait = false;
		
		List<ItemGacha2> items = StatusAccessor.Status.BossStatus.GachaList2;
		
		// ガチャボタンの生成準備
		GameObject gachaCont = SGUtils.FindRecursive(gameObject, "Attach_Gacha");
		// Removes buttons from any earlier build so that building again does not duplicate them.
		SGUtils.DestroyChildren(gachaCont);
		
		// ガチャボタン
		for (int i = 0; i < items.Count; i++)
		{
			ItemGacha2 item = items[i];
			
			GameObject view = Instantiate(ViewItemManpukuGacha,new Vector3(0, 0, 0),Quaternion.identity) as GameObject;
			// The view receives the container and its index i, and reports clicks through
			// onClickGachaButton.
			view.GetComponent<ViewItemManpukuGacha>().initialize(item, i, gachaCont, onClickGachaButton);
		}

		// 満腹ポイント表示
		GameObject label = SGUtils.FindRecursive(gameObject, "Label_ManpukuPt");
		int maxPt = StatusAccessor.Status.BossStatus.GetSelectedBoss().GachaPoint;
		label.GetComponent<UILabel>().text = maxPt.ToString();

	}


	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		NetLog.Log.d(new object[] { "DialogManpukuGacha.APIEventHandler(" , iSuccess, iSender , ")" });
		// The blocker shown in onClickGachaButton is removed whether the request succeeded or
		// failed.
		Disabler.Hide();
	
		// 終了ステータス
		if (iSuccess)
		{
			// ガチャ登録API
			if (iSender is APIGacha2DrawGacha)
			{
				NetLog.Log.d(new object[] { "ガチャOK" });

				ItemBoss item_boss = StatusAccessor.Status.BossStatus.GetSelectedBoss();
				int price = selectedGacha.getProperPrice(5);
				string item_boss_blind = item_boss.BossRBID;
				int now_point = item_boss.GachaPoint;
				// Points are deducted on the client using the price the selected gacha reports;
				// for 300 points and a price of 100 the boss is left with 200.
				int next_point = now_point - price;
				item_boss.GachaPoint = next_point;


				// 止まるアニメのためにダイアログを表示
				subDialog = Instantiate(Resources.Load("GlobalDialogGachaAnimation")) as GameObject;
				DialogManager.Instance.Show(null, subDialog, null);
				// Registering as receiver routes the animation dialog's SKIP_ANIMATION and CLOSE
				// presses to GlobalDialogButtonClicked.
				subDialog.GetComponent<GlobalDialogBase>().messageReceiver = this;

				StatusAccessor.Status.MyStatus.PresentBoxCount += APIGacha2DrawGacha.ItemNum;
				MainUI.UpdateBadges();

				int num = 1;
				string gachaId = selectedGacha.Id;
				if (APIGacha2DrawGacha.ItemNum > 1)
				{
					// For a multi-item draw the mission is credited with the id one below the
					// selected one, so "12" becomes "11", together with the item count.
					gachaId = "" + (int.Parse(gachaId) - 1);
					num = APIGacha2DrawGacha.ItemNum;
				}
				Mission.Instance.PlayedGacha(gachaId, num);
			}
		}
		
		// Cleared on every reply, success or not, so the buttons respond again.
		isWait = false;
	}


	/// <summary>
	/// 複数表示ダイアログ。
	/// </summary>
	/// <param name="senderObject"></param>
	/// <param name="type"></param>
	public void GlobalDialogButtonClicked(GameObject senderObject, GlobalDialogButton.ButtonType type)
	{
		Debug.Log("GlobalDialogButtonClicked:" + type);
		switch (type)
		{
			// アニメーション終了
			case GlobalDialogButton.ButtonType.SKIP_ANIMATION:
				DialogManager.Instance.Hide(subDialog.GetComponent<BaseDialog>());
				// A single item gets GachaCompleteDialog with that item, so this loop runs once;
				// more items go to GachaCompleteNDialog with the whole list.
				if (APIGacha2DrawGacha.ItemNum == 1)
				{
					for (int i = 0; i < APIGacha2DrawGacha.ItemNum; i++)
					{
						subDialog = Instantiate(Resources.Load("GachaCompleteDialog")) as GameObject;
						DialogManager.Instance.Show(null, subDialog, null);
						subDialog.GetComponent<GlobalDialogBase>().messageReceiver = this;
						subDialog.GetComponent<GlobalDialogGachaComplete>().getGacha2GachaItem = APIGacha2DrawGacha.GachaItems[i];
						subDialog.GetComponent<GlobalDialogGachaComplete>().baseMode = GlobalDialogGachaComplete.BASE_MODE.NORMAL;
					}
				}
				else
				{
					subDialog = Instantiate(Resources.Load("GachaCompleteNDialog")) as GameObject;
					subDialog.GetComponent<GlobalDialogGachaCompleteN>().initialize(APIGacha2DrawGacha.GachaItems);
					DialogManager.Instance.Show(null, subDialog, null);
				}

				break;
				
			// みっつ。帰る
			case GlobalDialogButton.ButtonType.CLOSE:
				DialogManager.Instance.Hide(subDialog.GetComponent<BaseDialog>());
				BossManager.Instance.ShowManpukuGacha(StatusAccessor.Status.BossStatus.SelectedBossRBID);
				break;
		}
	}
	
	/// <summary>
	/// ガチャボタンクリック処理
	/// </summary>
	/// <param name="iGacha"></param>
	private void onClickGachaButton(ItemGacha2 iGacha)
	{
		// サーバとやりとり中なら抜ける
		if (isWait)
		{
			return;
		}
		
		// ガチャダイアログをクローズ
		DialogManager.Instance.Hide(this);
		
		// 選択ガチャを設定
		selectedGacha = iGacha;
		
		// 通信待ちステータスをON
		isWait = true;
		// Disablerを表示
		Disabler.Show(true, true);
		
		// ガチャ開始を呼ぶ
		APIGacha2DrawGacha.Exec(this, iGacha.Id, 5);
	}
	
}
