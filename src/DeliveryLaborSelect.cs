/*
 * Runs the staff-selection scene for delivery. Showing the scene, returning to it, or receiving
 * the present box all request every staff entry for the player's shop. On a successful reply,
 * APIEventHandler records the list panel's position and clip, shows the staff count against the
 * server limit, and reapplies the saved sort. OnSelectCategoryRule wraps each reply item in a new
 * ItemLabor, sorts the list, refills the adapter and puts the panel back at the recorded position.
 * Hiding the scene saves the chosen sort index in client data, so the next reply restores it.
 */
using UnityEngine;

/// <summary>
/// 出前用スタッフ選択シーン
/// </summary>
public class DeliveryLaborSelect : SceneController, APIBase.IAPIBaseEventHandler
{

	/// <summary> ソートルールのラベル </summary>
	public string[] mSortStr;

	/// <summary>
	/// Shows the name of the current sort, taken from mSortStr at the selected index.
	/// </summary>
	public UILabel mSortLabel;

	/// <summary>ソートルール参照番号 </summary>
	public int mSelectSortNum = 0;

	/// <summary>
	/// Shows "owned/limit", filled after each successful fetch.
	/// </summary>
	public UILabel mLaborCount;
  
	/// <summary>
	/// Holds the list items; OnSelectCategoryRule replaces its contents and reloads it on every
	/// sort.
	/// </summary>
	public LaborEditWorkerAdapter mAdapter;

	/// <summary>
	/// Panel position recorded on each successful fetch and written back after every re-sort.
	/// </summary>
	public Vector3 mPanelPos;
  
	/// <summary>
	/// Panel clip range, recorded and restored together with mPanelPos.
	/// </summary>
	public Vector4 mPanelClip;
  
	#region SceneController
	protected override string GetSoundName()
	{
		return "bgm07_delivery";
	}
	#endregion

  
	// 表示された
	public override void OnShowScene (RamenPacket packet)
	{
		// The rest of the setup happens in APIEventHandler once this request replies.
		APILaborAllLaborInfoWithSkill.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
	}
  
	// 非表示になった
	public override void OnHideScene (RamenPacket packet)
	{
		// Persists the sort index, so the next successful fetch reapplies the same order.
		StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.LaborInfoSort, mSelectSortNum);
		StatusAccessor.Status.MyStatus.ClientData.Save();
	}

	public override void OnPopScene (RamenPacket packet)
	{
		APILaborAllLaborInfoWithSkill.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
	}

	public override void ClearStatus ()
	{
	}
  
	public override void OnPushScene (RamenPacket packet)
	{
		// The root is deactivated while another scene sits on top; OnPopScene fetches the list
		// again on return.
		GetRootGameObject ().SetActive (false);
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if(iSender is APILaborAllLaborInfoWithSkill)
		{
			if(iSuccess)
			{
				// Recorded before the sort below, because OnSelectCategoryRule writes these values
				// back after each reload.
				mPanelPos = mAdapter.gameObject.transform.localPosition;
				mPanelClip = mAdapter.gameObject.GetComponent<UIPanel>().clipRange;
				
				// The limit falls back to 100 when the server status has no max_labor_num.
				mLaborCount.text = APILaborAllLaborInfoWithSkill.LaborItems.Length + "/" + StatusAccessor.Status.ServerStatus.GetInt("max_labor_num", 100);

        mSelectSortNum = StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.LaborInfoSort, 0);
        // Fills the adapter, so it has to run after the reply has set LaborItems.
        OnSelectCategoryRule(mSelectSortNum);
				
				Transition.Hide(0);
			}
		}
	}

	/// <summary> 画面を閉じるボタン</summary>
	void PushClose()
	{
		RemoveSelf(null);
	}

	/// <summary> ソートルール開くを開くボタン</summary>
	void PushSort ()
	{
		// The dialog calls back with the chosen index; OnSelectCategoryRule ignores -1.
		ListSelectDialog.InstantShow(mSortStr, OnSelectCategoryRule, mSelectSortNum);
	}
  
  void OnSelectCategoryRule(int selectNum)
  {
    // -1 means the dialog closed without a choice, so the current order and label stay as they
    // are.
    if (selectNum == -1)
      return;

    mSelectSortNum = selectNum;    
    // selectNum must be a valid index into mSortStr; the branches below cover 0 to 13, and any
    // other index leaves the list in reply order.
    mSortLabel.text = mSortStr[selectNum];

    // Every sort starts from new ItemLabor copies in reply order, not from the previously sorted
    // list.
    var tempLabor = new System.Collections.Generic.List<ItemLabor>();

    // After the copies are built, the branch for selectNum orders them. Most keys are field*10000
    // plus DisplayOrder, so DisplayOrder breaks ties while it stays below 10000. The descending
    // keys subtract DisplayOrder instead, so ties still come out in ascending DisplayOrder.
    // Example for ability descending: a with Ability 3 and DisplayOrder 5 gets key 29995, and b
    // with Ability 3 and DisplayOrder 2 gets 29998. The comparison gives 29998-29995=3, so b comes
    // first. Options 2 and 3 sort by DisplayOrder alone.
    for (int i = 0; i < APILaborAllLaborInfoWithSkill.LaborItems.Length; i++)
    {
      var item = new ItemLabor(APILaborAllLaborInfoWithSkill.LaborItems[i]);
      tempLabor.Add(item);
    }

    // 総合値 昇順
    if (selectNum == 0)
      tempLabor.Sort((aItem, bItem) =>
        (aItem.Ability + aItem.Motenashi) * 10000 +
        aItem.DisplayOrder - ((bItem.Ability + bItem.Motenashi) * 10000 + bItem.DisplayOrder));

    // 総合値 降順
    else if (selectNum == 1)
      tempLabor.Sort((aItem, bItem) =>
        (bItem.Ability + bItem.Motenashi) * 10000 - bItem.DisplayOrder -
        ((aItem.Ability + aItem.Motenashi) * 10000 - aItem.DisplayOrder)
      );

    // 表示順 昇順
    else if (selectNum == 2)
      tempLabor.Sort((aItem, bItem) =>
        aItem.DisplayOrder - bItem.DisplayOrder);
    
    // 表示順 降順
    else if (selectNum == 3)
      tempLabor.Sort((aItem, bItem) =>
        bItem.DisplayOrder - aItem.DisplayOrder);
    
    // 実力値 昇順
    else if (selectNum == 4)
      tempLabor.Sort((aItem, bItem) =>
        aItem.Ability * 10000 + aItem.DisplayOrder - (bItem.Ability * 10000 + bItem.DisplayOrder));
    
    // 実力値 降順
    else if (selectNum == 5)
      tempLabor.Sort((aItem, bItem) =>
        bItem.Ability * 10000 - bItem.DisplayOrder - (aItem.Ability * 10000 - aItem.DisplayOrder));
    
    // おもてなし 昇順
    else if (selectNum == 6)
      tempLabor.Sort((aItem, bItem) =>
        aItem.Motenashi * 10000 + aItem.DisplayOrder - (bItem.Motenashi * 10000 + bItem.DisplayOrder));
    
    // おもてなし 降順
    else if (selectNum == 7)
      tempLabor.Sort((aItem, bItem) =>
        bItem.Motenashi * 10000 - bItem.DisplayOrder - (aItem.Motenashi * 10000 - aItem.DisplayOrder));

    // レア度 昇順
    else if (selectNum == 8)
      tempLabor.Sort((aItem, bItem) =>
      aItem.Rarity * 10000 + aItem.DisplayOrder - (bItem.Rarity * 10000 + bItem.DisplayOrder));

    // レア度 降順
    else if (selectNum == 9)
      tempLabor.Sort((aItem, bItem) =>
      bItem.Rarity * 10000 - bItem.DisplayOrder - (aItem.Rarity * 10000 - aItem.DisplayOrder));

    // レベル 昇順
    else if (selectNum == 10)
      tempLabor.Sort((aItem, bItem) =>
      aItem.level * 10000 + aItem.DisplayOrder - (bItem.level * 10000 + bItem.DisplayOrder));

    // レベル 降順
    else if (selectNum == 11)
      tempLabor.Sort((aItem, bItem) =>
      bItem.level * 10000 - bItem.DisplayOrder - (aItem.level * 10000 - aItem.DisplayOrder));

    // 属性 昇順
    else if (selectNum == 12)
      tempLabor.Sort((aItem, bItem) =>
      aItem.Attribute * 10000 + aItem.DisplayOrder - (bItem.Attribute * 10000 + bItem.DisplayOrder));

    // 属性 降順
    else if (selectNum == 13)
      tempLabor.Sort((aItem, bItem) =>
      bItem.Attribute * 10000 - bItem.DisplayOrder - (aItem.Attribute * 10000 - aItem.DisplayOrder));
    
    // Replaces the adapter's whole list with the sorted copies.
    mAdapter.items.Clear();

    for (int i = 0; i < tempLabor.Count; i++)
      mAdapter.items.Add(tempLabor[i]);

		// The adapter only shows the new order after this reload.
		mAdapter.ReloadItems();

    // Moves the panel back to the position and clip recorded at the last fetch, so every re-sort
    // starts from that view.
    mAdapter.gameObject.transform.localPosition = mPanelPos;
    mAdapter.gameObject.GetComponent<UIPanel>().clipRange = mPanelClip;
  }
  
  /// <summary>
  /// プレゼントボックス取得後の処理
  /// </summary>
  public override void PresentBoxReceived()
  {
    // Runs the same fetch as on show, so the list and count are rebuilt through APIEventHandler.
    APILaborAllLaborInfoWithSkill.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
  }
}
