/*
 * Runs a two-step screen for picking a base labor unit to strengthen and then the material units
 * to feed it, followed by an animated strengthening sequence. Opening the scene calls
 * APILaborShopLabor, whose success triggers APILaborAllLaborInfo, whose success fills the base
 * list; picking a base switches to the material list, and each pick or unpick updates the running
 * expected experience, the Kinka cost and the gauge. A successful APILaborTrainingLabor starts the
 * sequence of growing cube, spinning light and walking avatars, which ends in a success dialog by
 * either skipping or finishing. TrainingEnd restores the lists and fetches the labor data again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// Scene controller and API callback target; the single live instance is exposed through mInstance
/// and set in Awake.
/// </summary>
public class LaborTraining : SceneController ,APIBase.IAPIBaseEventHandler{
	//バイト情報格納-----------------------------------
	public List<ItemLabor> mSelectItemLaborList = new List<ItemLabor>();//選択リスト
	/// <summary>
	/// Rebuilt on every sort from APILaborAllLaborInfo.LaborItems, then copied into whichever
	/// adapter is currently visible.
	/// </summary>
	private	List<ItemLabor> mLaborList = new List<ItemLabor>();//ベース・素材候補リスト
	/// <summary>
	/// Instance ids taken from the player's work slots, used only to show the attendance marker on
	/// the chosen base.
	/// </summary>
	public	List<string> mWorkList = new List<string>();//出勤中バイトリスト
	public	List<GameObject> mSelectIconObjList = new List<GameObject>();//選択バイトアイコンリスト
	/// <summary>
	/// Avatar objects created for the strengthening sequence; TrainingSkip removes every non-null
	/// entry.
	/// </summary>
	public	List<GameObject> mAvatorList = new List<GameObject>();//メインルート下に生成したアバター保管リスト
	/// <summary>
	/// Indexed by mSortNum, so it needs an entry for each case handled in OnSelectCategoryRule (0
	/// to 13).
	/// </summary>
	public	string[] mSortStr;//ソート名格納
	
	//GUI制御部分--------------------------------------
	public	UILabel mBaseSortLabel;//素材使用選択画面のソート名
	public	UILabel mSelectSortLabel;//素材候補選択画面のソート名
	public	int mSortNum;//選択してあるソート
	public	UILabel mSelectMsgLabel;//メッセージ
	public	UILabel mSelectLaborCountLabel;//選択人数
	public	ItemLabor mBaseItemLabor;//強化対象バイト
	public	GameObject mBaseLaborObj;//素材使用選択画面処理群
	public	GameObject mLaborSelectObj;//素材候補選択画面処理群
	public	GameObject mLaborIconPrefab;//アイコンプレハブ
	public	GameObject mMainObj;//強化処理群
	public	GameObject mTrainingObj;//演出処理群
	public	BaseLaborAdapter mBaseLaborAdapter;//素材使用選択アダプター
	public	SelectLaborAdapter mSelectLaborAdapter;//素材候補選択アダプター
	public	SGButton mDecideButton;//決定ボタン
	
	//素材使用選択部分
	public	UILabel mBaseLaborName;//バイト名
	public	UILabel mBaseLaborNowExp;//現在の経験値
	public	UILabel mBaseLaborNextExp;//次のレベルまで必要な経験値
	public	UIFilledSprite mBaseLaborExpGauge;//経験値ゲージ
	public	UIFilledSprite mBaseLaborExpGainGauge;//取得見込経験値ゲージ
	public	GameObject mBaseAttendance;//出勤中表示
	/// <summary>
	/// Snapshot of the base list panel's position and clip, written by InitBaseSelect and reapplied
	/// after every reload so the list scrolls back to its start.
	/// </summary>
	public	Vector3 mBasePanelPos;//退避元の座標
	public	Vector4 mBaseClip;//退避元の表示範囲
	public	UILabel mGainExpLabel;//獲得見込経験値
	/// <summary>
	/// Running sum of clucGetExp over the selected materials, added to on select and subtracted on
	/// unselect.
	/// </summary>
	public	int mGainExp;//獲得見込経験値格納
	public	UILabel mNeedKinkaLabel;//必要緊果
	public	int mNeedKinka;//必要緊果格納
	
	//バイト選択部分
	public	Vector3 mSelectPanelPos;//退避元の座標
	public	Vector4 mSelectClip;//退避元の表示範囲
	//アバター部分-----------------------------------	
	public	GameObject mAvatorRoot;//アバター管理するゲームオブジェクト
	
	//自分のバイト部分-------------------------------
	private static LaborTraining instance_;
	private GameObject selectBaseIcon;//ベース選択アイコン


	public	GameObject mHaveLaborObj;//所持数表示オブジェクト
	public	UILabel mHaveLaborLabel;//所持数表示ラベル

	//演出部分
	public	GameObject mEffectRoot;//演出時
	public		Sprite mSpecialEffect1Sp;//レアリティ３以上素材に対応する演出アニメ
	public	Sprite mSpecialEffect2Sp;//ベース素材に対応する演出アニメ
	public	GameObject mSkipButton;//スキップボタン
	public	GameObject mCube;//灰色四角
	public	GameObject mLight;//光エフェクト
	public	bool mTrainingSkip = false;//演出スキップするかのフラグ
	public	float mSpinSpeed;//演出時の光の回転速度
	public	GameObject mKirakiraEffectRoot;//キラキラのSWFを出すルート
	public	Sprite mKiraKiraSp;//キラキラのSWFスプライト
	/// <summary>
	/// Accumulated light rotation in degrees, advanced by mSpinSpeed each frame while the sequence
	/// is visible.
	/// </summary>
	private float zRotation = 0;//現在の回転度数

	public static LaborTraining mInstance				//static変数
	{
		get																		// インスタンスを取得するためのメソッド
		{
			return instance_;											// このクラスのインスタンスを返す
		}
	}
	void Awake() {instance_ = this;}	
	void Update()
	{
		// The decide button is enabled only while at least one material is selected; the isEnabled
		// checks avoid setting the flag every frame.
		if (mSelectItemLaborList.Count > 0) {
			if (!mDecideButton.isEnabled)
				mDecideButton.isEnabled = true;
		} else {
			if (mDecideButton.isEnabled)
				mDecideButton.isEnabled = false;
		}
		//光のエフェクトを回転させる
		if (mTrainingObj.activeSelf) {
			// The reset to 0 happens only when the value falls to -360 or below, so it applies
			// when mSpinSpeed is negative.
			zRotation +=mSpinSpeed;
			if (zRotation <= -360)
				zRotation = 0;
			mLight.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,zRotation));
		}
	}

	//シーンセレクター呼び出し系--------------------------------------------
	//BGMの取得。
	protected override string GetSoundName()
	{
		return "bgm06_system";
	}

	//ページを開いた時に呼ばれる。(リサイクルされたシーンを再表示した場合には呼ばれない)
	public override void OnShowScene(RamenPacket packet)
	{
		// Restores the sort choice saved by OnHideScene, defaulting to 0, before the first fetch
		// so the initial list uses it.
		mSortNum = StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.LaborTrainingSort,0);
		// First link of the load chain: its success handler below issues APILaborAllLaborInfo.
		APILaborShopLabor.Exec(this,StatusAccessor.Status.MyStatus.ShopID,0,0);
	}

	//ページを閉じた時に呼ばれる。(次のシーンがリサイクルシーンになると呼ばれない)
	public override void OnHideScene(RamenPacket packet)
	{
		//現在のフィルタ状態を保存する。
		StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.LaborTrainingSort,mSortNum);
		StatusAccessor.Status.MyStatus.ClientData.Save();
	}
	//ログアウト時の初期化処理。
	public override void ClearStatus()
	{
		
	}
	//シーンセレクター呼び出し系終了-----------------------------------------
	
	//APIの実行完了時に呼ばれるので以下の処理を書く。
	public void APIEventHandler(APIBase iSender,bool iSuccess)
	{
		// Full labor list arrived: reset the screen to base selection, rebuild the work list,
		// sort, show the owned count and hide the transition.
		if (iSender is APILaborAllLaborInfo){
			if (iSuccess == true){
				//・バイト一覧データ受信成功後の処理
				//	素材選択アダプタへデータ登録
				//	ベース選択アダプタへデータ登録（最初はソートなし）
				InitBaseSelect();
				mWorkList.Clear();
				for (int i = 0 ; i < StatusAccessor.Status.MyStatus.LaborWorkSlot.Count;i++){
					string WorkGuid = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].InstanceId;
					mWorkList.Add(WorkGuid);
				}
				// Runs after InitBaseSelect has activated mBaseLaborObj, so the sort fills the
				// base adapter with every labor.
				OnSelectCategoryRule(mSortNum);
				// Shows owned/maximum, for example 37 owned with no server value gives "37/100".
				mHaveLaborLabel.text = APILaborAllLaborInfo.LaborItems.Length.ToString() + "/" + StatusAccessor.Status.ServerStatus.GetInt("max_labor_num",100);
				mAvatorList.Clear();
				Transition.Hide(0);
			}
		}
		if (iSender is APILaborTrainingLabor){//バイト情報強化時に呼ばれる処理
			if (iSuccess == true){
				// The strengthening request succeeded, so the animation can start; TrainingStart
				// also copies the new Gold from this response.
				TrainingStart();
			}
		}
		if (iSender is APILaborShopLabor){//バイト選択時に呼ばれる処理
			if (iSuccess)
				APILaborAllLaborInfo.Exec(this,StatusAccessor.Status.MyStatus.ShopID);
		}
	}
	
	/// <summary>
	/// Rebuilds and sorts the list for the visible screen, then reloads that screen's adapter; it
	/// is also the ListSelectDialog callback.
	/// </summary>
	private void OnSelectCategoryRule(int selectNum) {//	並び替えの実装（強化に使用するバイトと素材用バイトで呼び出し元が異なるので、基準を分けて作っている）
		//・バイトのリストをＡＰＩから取得
		//・最初は基準なし（フィルターリセット時も）
		// *選択したソートで並び替え

		if(selectNum == -1){
			return;
		}
		mLaborList.Clear();
		// Base screen: every labor is a candidate. Material screen: every labor except the chosen
		// base, matched by InstanceId.
		if (mBaseLaborObj.activeSelf == true) {//素材使用選択画面
			mSortNum = selectNum;
			mBaseSortLabel.text = mSortStr[mSortNum];
			for (int i = 0; i < APILaborAllLaborInfo.LaborItems.Length; i++){//
				ItemLabor tempItemLabor = new ItemLabor(APILaborAllLaborInfo.LaborItems[i]);
				mLaborList.Add(tempItemLabor);
			}
		} else {//素材候補選択画面
			mSortNum = selectNum;
			mSelectSortLabel.text = mSortStr[mSortNum];
			for (int i = 0; i < APILaborAllLaborInfo.LaborItems.Length; i++){//
				if (mBaseItemLabor.InstanceId != APILaborAllLaborInfo.LaborItems[i].InstanceId){//選択したベースバイト以外を格納
					ItemLabor tempItemLabor = new ItemLabor(APILaborAllLaborInfo.LaborItems[i]);
					mLaborList.Add(tempItemLabor);
				}
			}
		}
		//mLaborList＝表示リストが作られる---------
		switch (selectNum){
		// Each comparator weights the main key by 10000 and adds DisplayOrder as a tie break; for
		// example Ability+Motenashi 3 with DisplayOrder 5 gives key 30005, which sorts before
		// 40001.
		case 0://一到達能力レベル順
			mLaborList.Sort((aItem,bItem)=>{
				return ((aItem.Ability + aItem.Motenashi) * 10000 + aItem.DisplayOrder) - ((bItem.Ability + bItem.Motenashi) * 10000 + bItem.DisplayOrder);
			});
			break;
		// Reverse cases flip only the main key: with equal stats the difference reduces to
		// a.DisplayOrder - b.DisplayOrder, so ties stay in ascending registration order.
		case 1://二到達能力レベル逆順
			mLaborList.Sort((aItem,bItem)=>{
				return ((bItem.Ability + bItem.Motenashi) * 10000 - bItem.DisplayOrder) - ((aItem.Ability + aItem.Motenashi) * 10000 - aItem.DisplayOrder);
			});
			break;
		case 2://三登録順
			mLaborList.Sort((aItem,bItem)=>{
				return aItem.DisplayOrder - bItem.DisplayOrder;
			});
			break;
		case 3://四登録逆順
			mLaborList.Sort((aItem,bItem)=>{
				return bItem.DisplayOrder - aItem.DisplayOrder;
			});
			break;
		case 4://五能力順
			mLaborList.Sort((aItem,bItem)=>{
				return (aItem.Ability * 10000 + aItem.DisplayOrder) - (bItem.Ability * 10000 + bItem.DisplayOrder);
			});
			break;
		case 5://六能力逆順
			mLaborList.Sort((aItem,bItem)=>{
				return (bItem.Ability * 10000 - bItem.DisplayOrder) - (aItem.Ability * 10000 - aItem.DisplayOrder);
			});
			break;
		case 6://九おもてなし力順
			mLaborList.Sort((aItem,bItem)=>{
				return (aItem.Motenashi * 10000 + aItem.DisplayOrder) - (bItem.Motenashi * 10000 + bItem.DisplayOrder);
			});
			break;
		case 7://十おもてなし力逆順
			mLaborList.Sort((aItem,bItem)=>{
				return (bItem.Motenashi * 10000 - bItem.DisplayOrder) - (aItem.Motenashi * 10000 - aItem.DisplayOrder);
			});
			break;
		case 8://七レアリティ順
			mLaborList.Sort((aItem,bItem)=>{
				return (aItem.Rarity * 10000 + aItem.DisplayOrder) - (bItem.Rarity * 10000 + bItem.DisplayOrder);
			});
			break;
		case 9://八レアリティ逆順
			mLaborList.Sort((aItem,bItem)=>{
				return (bItem.Rarity * 10000 - bItem.DisplayOrder) - (aItem.Rarity * 10000 - aItem.DisplayOrder);
			});
			break;
		case 10://十一レベル順
			mLaborList.Sort((aItem,bItem)=>{
				return (aItem.level * 10000 + aItem.DisplayOrder) - (bItem.level * 10000 + bItem.DisplayOrder);
			});
			break;
		case 11://十二レベル逆順
			mLaborList.Sort((aItem,bItem)=>{
				return (bItem.level * 10000 - bItem.DisplayOrder) - (aItem.level * 10000 - aItem.DisplayOrder);
			});
			break;
		case 12://十七属性順
			mLaborList.Sort((aItem,bItem)=>{
				return (aItem.Attribute * 10000 + aItem.DisplayOrder) - (bItem.Attribute * 10000 + bItem.DisplayOrder);
			});
			break;
		case 13://十八属性逆順
			mLaborList.Sort((aItem,bItem)=>{
				return (bItem.Attribute * 10000 - bItem.DisplayOrder) - (aItem.Attribute * 10000 - aItem.DisplayOrder);
			});
			break;
		}
		//今の画面に応じてデータセット後、リロード
		if (mBaseLaborObj.activeSelf == true) {//素材使用選択画面ならベース選択アダプタへ
			mBaseLaborAdapter.items.Clear();
			for (int i = 0; i < mLaborList.Count; i++)
				mBaseLaborAdapter.items.Add(mLaborList[i]);
			mBaseLaborAdapter.ReloadItems();
			mBaseLaborAdapter.gameObject.transform.localPosition = mBasePanelPos;			
			mBaseLaborAdapter.gameObject.GetComponent<UIPanel>().clipRange = mBaseClip;
		} else {//素材候補選択画面なら素材選択アダプタへ
			mSelectLaborAdapter.items.Clear();
			for (int i = 0; i < mLaborList.Count; i++)
				mSelectLaborAdapter.items.Add(mLaborList[i]);
			mSelectLaborAdapter.ReloadItems();
			mSelectLaborAdapter.gameObject.transform.localPosition = mSelectPanelPos;			
			mSelectLaborAdapter.gameObject.GetComponent<UIPanel>().clipRange = mSelectClip;
		}
	}

	/// <summary>
	/// True while fewer materials are picked than the server's max_material_num, which defaults to
	/// 1.
	/// </summary>
	public bool Addable(){	//バイト選択の可否確認
		if (mSelectItemLaborList.Count < StatusAccessor.Status.ServerStatus.GetInt("max_material_num",1))
			return true;

		return false;
	}

	/// <summary>
	/// Returns the 1-based position in the selection, so the third pick gives 3, and 0 when the
	/// unit is not selected.
	/// </summary>
	public int SelectCount(ItemLabor itemLabor){//現在ベースバイトの同一インデックス選択状態なら１以上、非選択なら０を返す
		for (int i = 0; i < mSelectItemLaborList.Count;i++)
			if (mSelectItemLaborList[i].InstanceId.CompareTo(itemLabor.InstanceId) == 0)
			    return i + 1;
		return 0;
	}
	
	/// <summary>
	/// Records one material pick and updates every figure that depends on the selection: count
	/// label, icon, expected experience, Kinka cost, gauge and cached owned counts.
	/// </summary>
	public void TrainingLaborSelect(GameObject selectObj) {//素材リストからのバイト選択時に呼ばれる処理。選択したバイトをバイトデータを一時格納領域へ格納
		//見込み経験値関連数値の計算格納含む、アイコン表示
		mSelectItemLaborList.Add(selectObj.GetComponent<SelectLaborUnit>().mItemLabor);
		//演出で使用するバイト数を表示
		mSelectLaborCountLabel.text = "最大" + StatusAccessor.Status.ServerStatus.GetInt("max_material_num",1).ToString() + "人まで\n選択人数" + mSelectItemLaborList.Count.ToString() + "/" +StatusAccessor.Status.ServerStatus.GetInt("max_material_num",1).ToString(); 
		//アイコン生成
		GameObject tmpSelectIcon = GameObject.Instantiate(mLaborIconPrefab) as GameObject;
		tmpSelectIcon.transform.parent = mLaborSelectObj.transform;
		tmpSelectIcon.transform.localScale= new Vector3(0.55f,0.55f,1.0f);
		// Picks 1 to 5 fill the top row at y 345 with x = 7 + 76 * index (7, 83, ... 311); from
		// the sixth pick on, the second row at y 265 starts again at x 7, so the seventh lands at
		// x 83.
		if (mSelectItemLaborList.Count < 6) {
			tmpSelectIcon.transform.localPosition = new Vector3(7 + 76 * (mSelectItemLaborList.Count-1),345,0);
		} else {
			tmpSelectIcon.transform.localPosition = new Vector3(7 + 76 * (mSelectItemLaborList.Count-6),265,0);
		}
		tmpSelectIcon.GetComponent<LaborIcon>().Initialize(selectObj.GetComponent<SelectLaborUnit>().mItemLabor,false);
		//獲得見込み経験値計算---------------------------
		mGainExp += clucGetExp(selectObj.GetComponent<SelectLaborUnit>().mItemLabor);
		//獲得見込み経験値Label表示更新
		mGainExpLabel.text = mGainExp.ToString();
		//必要緊果計算
		mNeedKinka = mBaseItemLabor.level * mSelectItemLaborList.Count * StatusAccessor.Status.ServerStatus.GetInt("training_cost",1) ;
		//必要緊果更新
		mNeedKinkaLabel.text =	mNeedKinka.ToString();
		//レベルゲージ計算
		if((mGainExp + mBaseItemLabor.baseExp) > mBaseItemLabor.nextExp) {//次のレベルにアップするなら
			mBaseLaborExpGainGauge.fillAmount = 1f;//満タンにする
		} else {//そうでないなら
			mBaseLaborExpGainGauge.fillAmount = ((float)mGainExp + (float)mBaseItemLabor.baseExp) / (float)mBaseItemLabor.nextExp;
		}
		mSelectIconObjList.Add(tmpSelectIcon);
		//キャッシュされているバイト所持数を減らす
		for (int i = 0;i < APILaborShopLabor.LaborItems.Length;i++){
			if (APILaborShopLabor.LaborItems[i].ItemId == selectObj.GetComponent<SelectLaborUnit>().mItemLabor.ItemId){
				APILaborShopLabor.LaborItems[i].HasCount -= 1;
			}
		}
	}
	
	/// <summary>
	/// Undoes one TrainingLaborSelect: removes its icon, shifts later icons one slot back, and
	/// recomputes count, gain, cost and gauge.
	/// </summary>
	public	void TrainingLaborDelete(ItemLabor itemLabor) {//素材のバイトの選択を解除される時に呼ばれる処理。選択～決定までに変更したものを元に戻す
		//アイコンを消し、残りを整頓する
		int targetnum = -1;
		for (int i = 0 ; i < mSelectIconObjList.Count; i++ ){
			
			// After the match is found, each later icon at index i moves to the slot of index i -
			// 1, using the same two-row layout as TrainingLaborSelect.
			if (mSelectIconObjList[i].GetComponent<LaborIcon>().mItemLabor.InstanceId == itemLabor.InstanceId) {
				targetnum = i;
			}
			else if (targetnum < i && targetnum != -1) {//消している部分より上の文
				if (i < 6) {
					mSelectIconObjList[i].transform.localPosition = new Vector3(7 + 76 * (i-1),345,0);
				} else {
					mSelectIconObjList[i].transform.localPosition = new Vector3(7 + 76 * (i-6),265,0);
				}
				
			}			
			
			
		}

		// targetnum stays -1 if no icon carries this InstanceId, so callers are expected to pass
		// only a currently selected unit.
		GameObject.Destroy(mSelectIconObjList[targetnum]);
		mSelectIconObjList.RemoveAt(targetnum);
		//ベース解除処理
		for (int i = 0; i<mSelectItemLaborList.Count;i++) {
			if (mSelectItemLaborList[i].InstanceId.CompareTo(itemLabor.InstanceId) == 0) {
				mSelectItemLaborList.RemoveAt(i);
			}
		}
		//演出で使用するバイト数を表示
		mSelectLaborCountLabel.text = "最大" + StatusAccessor.Status.ServerStatus.GetInt("max_material_num",1).ToString() + "人まで\n選択人数" + mSelectItemLaborList.Count.ToString() + "/" +StatusAccessor.Status.ServerStatus.GetInt("max_material_num",1).ToString(); 
		//獲得見込み経験値計算---------------------------
		mGainExp -= clucGetExp(itemLabor);
		//獲得見込み経験値表示更新
		mGainExpLabel.text = mGainExp.ToString();
		//必要緊果計算
		mNeedKinka = mBaseItemLabor.level * mSelectItemLaborList.Count * StatusAccessor.Status.ServerStatus.GetInt("training_cost",1) ;
		//必要緊果更新
		mNeedKinkaLabel.text =	mNeedKinka.ToString();
		//レベルゲージ計算
		float gaugeNum = ((float)(mGainExp) + (float)mBaseItemLabor.baseExp) / (float)mBaseItemLabor.nextExp;
		// Same gauge formula as on select, clamped to 1 when the expected total passes nextExp.
		if (gaugeNum > 1) {
			gaugeNum = 1;
		}
		mBaseLaborExpGainGauge.fillAmount = gaugeNum;
		//キャッシュされているバイト所持数を戻す
		for (int i = 0;i < APILaborShopLabor.LaborItems.Length;i++){
			if (APILaborShopLabor.LaborItems[i].ItemId == itemLabor.ItemId) {
				APILaborShopLabor.LaborItems[i].HasCount += 1;
			}
		}
	}
	
	/// <summary>
	/// Selection identity is by InstanceId, so two units of the same ItemId count as different
	/// picks.
	/// </summary>
	public	bool CheckSelect(string instanceId){//選択中バイトであるかどうかのチェック
		//同一バイトかどうかの判定は、インスタンスＩＤを見る
		for (int i = 0 ; i < mSelectItemLaborList.Count;i++) {
			if(mSelectItemLaborList[i].InstanceId.CompareTo(instanceId) == 0){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Expected experience from one material is the multiplier times its expGain times its level,
	/// truncated to int.
	/// </summary>
	public	int clucGetExp(ItemLabor itemLabor) {//素材バイト１人分の獲得見込み経験値を算出する
		//強化ベースのバイトと同じ、または同じ属性なら倍率を変える
		float multiNum = 1;//倍率
		// The same ItemId as the base takes precedence over the same Attribute. Server values are
		// percentages, so with the default of 10 the multiplier is 0.1; otherwise it stays 1, for
		// example expGain 20 at level 3 gives 60.
		if (mBaseItemLabor.ItemId == itemLabor.ItemId) {
			multiNum = StatusAccessor.Status.ServerStatus.GetInt("same_labor",10) * 0.01f;
		} else if (mBaseItemLabor.Attribute == itemLabor.Attribute) {	
			multiNum = StatusAccessor.Status.ServerStatus.GetInt("same_attribute",10) * 0.01f;
		}
		//倍率と獲得経験値と現在のレベルを掛けて返す
		return (int)(multiNum * itemLabor.expGain * itemLabor.level);
	}

	//クリックイベント周辺
	//閉じるボタンクリック時、閉じる演出へ
	public	void PushClose() {//選択画面から消すか、シーンごと閉じるかの判定
		if (mTrainingObj.activeSelf){
			TrainingSkip();
			return;
		}
		if (mBaseLaborObj.activeSelf) {//素材使用選択画面ならシーンごと閉じる
			RemoveSelf(null);
		} else if (mLaborSelectObj.activeSelf) {
			mBaseLaborAdapter.gameObject.transform.localPosition = mBasePanelPos;			
			mBaseLaborAdapter.gameObject.GetComponent<UIPanel>().clipRange = mBaseClip;
			mSelectLaborAdapter.gameObject.transform.localPosition = mSelectPanelPos;			
			mSelectLaborAdapter.gameObject.GetComponent<UIPanel>().clipRange = mSelectClip;
			InitBaseSelect();
		}
	}
	
	//並び替えボタンクリック時、選択窓を表示
	private	void PushSort() {//バイト並び替え選択ポップアップ
		// The chosen index comes back through OnSelectCategoryRule, with the current sort
		// preselected.
		ListSelectDialog.InstantShow(mSortStr, OnSelectCategoryRule,mSortNum,null);
	}
	
	//ベース選択
	public	void PushBase(ItemLabor itemLabor){//素材選択画面へ遷移する。ボタンで用いるデフォルトの動作になっているので、他への応用には注意が必要。
		// mBaseLaborObj must be hidden before the sort below, so OnSelectCategoryRule takes the
		// material branch and leaves the base out.
		mBaseItemLabor = itemLabor;
		mBaseLaborObj.SetActive(false);
		mSelectMsgLabel.text = "素材バイトを選ぼう";
		mLaborSelectObj.SetActive(true);
		// Snapshot taken before the first fill, so the reload reapplies the panel's untouched
		// position and clip.
		mSelectPanelPos = mSelectLaborAdapter.gameObject.transform.localPosition;
		mSelectClip = mSelectLaborAdapter.gameObject.GetComponent<UIPanel>().clipRange;
		if (mWorkList.Contains(itemLabor.InstanceId)){
			mBaseAttendance.SetActive(true);
		} else {
			mBaseAttendance.SetActive(false);
		}
		OnSelectCategoryRule(mSortNum);//ソートして格納
		//ベース選択アイコン生成
		GameObject tmpSelectIcon = GameObject.Instantiate(mLaborIconPrefab) as GameObject;
		tmpSelectIcon.transform.parent = mLaborSelectObj.transform;
		tmpSelectIcon.transform.localPosition = new Vector3(-295,320,0);
		tmpSelectIcon.transform.localScale= new Vector3(0.8f,0.8f,1.0f);
		tmpSelectIcon.GetComponent<LaborIcon>().Initialize(mBaseItemLabor,true);
		selectBaseIcon = tmpSelectIcon;
		//ベース選択部分の初期化
		mBaseLaborNowExp.text = mBaseItemLabor.exp.ToString();//現在の経験値
		mBaseLaborNextExp.text = (mBaseItemLabor.nextExp - mBaseItemLabor.baseExp).ToString();//次のレベルまで必要な経験値
		mBaseLaborExpGauge.fillAmount = (float)itemLabor.baseExp /(float)itemLabor.nextExp;
		mBaseLaborExpGainGauge.fillAmount = 0;
		// Names longer than six characters get a line break after the sixth, then the result is
		// trimmed to 28 with an ellipsis.
		if (mBaseItemLabor.ItemName.Length > 6) {
			mBaseLaborName.text = mBaseItemLabor.ItemName.Insert(6,"\n");
		} else {
			mBaseLaborName.text = mBaseItemLabor.ItemName;
		}
		mHaveLaborObj.transform.localPosition = new Vector3(210,-410,0);
		//名前が長すぎて溢れる時の対応
		mBaseLaborName.text = SGUtils.GetTrimmingText(mBaseLaborName.text, 28, "…");
	}
	
	//かんせいボタン
	private	void PushDecide() {//確認へのポップアップ処理をする。
		//レア３以上選択があるかどうかでポップアップを分けて出す。
		bool isRareSelect = false;
		for (int i = 0; i < mSelectItemLaborList.Count; i++) {
			if (mSelectItemLaborList[i].Rarity >= StatusAccessor.Status.ServerStatus.GetInt("least_of_high_grade",1)) {
				isRareSelect = true;
				break;
			}
		}
		
		if (isRareSelect) {
			DialogLaborTrainingRarity.Show();
		} else {
			DialogLaborTrainingConfirm.Show();
		}
	}
	
	//選択からの移行ポップアップ：かんせい
	public	void OnLaborSelect() {//強化確認ポップアップを表示する。
		DialogLaborTrainingConfirm.Show();
	}

	//戻るボタンを押されたら正しい動作をしてね　
	public override void PressBack() {//機能的には×ボタンと同じ
		PushClose();
	}

	/// <summary>
	/// Resets to the base screen: snapshots the base panel, zeroes cost and gain, destroys the base
	/// and material icons, and clears the selection.
	/// </summary>
	public void InitBaseSelect() {//素材選択系の初期化処理。初回に行ったら、ベースを変更したときに行うためにメソッドにしている。各イベント処理後の記録を始点とする。
		mBasePanelPos = mBaseLaborAdapter.gameObject.transform.localPosition;
		mBaseClip = mBaseLaborAdapter.gameObject.GetComponent<UIPanel>().clipRange;
		mBaseLaborObj.SetActive(true);
		mBaseSortLabel.text = mSortStr[mSortNum];
		mNeedKinka = 0;
		mNeedKinkaLabel.text = mNeedKinka.ToString();
		mBaseLaborExpGainGauge.fillAmount = 0;
		mSelectSortLabel.text = mSortStr[mSortNum];
		mSelectMsgLabel.text = "強化させるバイトを選ぼう";
		mSelectLaborCountLabel.text = "最大" + StatusAccessor.Status.ServerStatus.GetInt("max_material_num",1).ToString() + "人まで\n選択人数0/" + StatusAccessor.Status.ServerStatus.GetInt("max_material_num",1).ToString() ; 
		mGainExp = 0;
		mGainExpLabel.text = mGainExp.ToString();
		mLaborSelectObj.SetActive(false);
		GameObject.Destroy(selectBaseIcon);
		// The selection list is cleared only inside this branch; each pick adds exactly one icon,
		// so the two lists empty together.
		if (mSelectIconObjList.Count > 0) {
			for (int i = 0 ; i< mSelectIconObjList.Count;i++) {
				GameObject.Destroy(mSelectIconObjList[i]);
			}
			mSelectIconObjList.Clear();
			mSelectItemLaborList.Clear();
		}
		mHaveLaborObj.transform.localPosition = new Vector3(210,-470,0);
	}
	//演出（強化演出専用部分）-------------------------------------------
	public	void OnLoadedSpecialEffect1(bool iSuccess, UnityEngine.Object iObj)
	{//ロード完了後コールバック
		if (iSuccess) {
			// Keeps the first child sprite of the loaded object and stops playback on its last
			// frame, so the animation holds its final image.
			mSpecialEffect1Sp = ((GameObject)iObj).GetComponent<Sprite>().GetChildAt(0) as Sprite;//コピーを作る前のSWFをsp1にnewして登録
			mSpecialEffect1Sp.OnEnterFrame = (Sprite sprite) =>{//フレーム数を確認する処理
				if (sprite.CurrentFrame == sprite.TotalFrames){
					sprite.Stop();
				}
			};
		}
	}//end-of:SP１

	public	void OnLoadedSpecialEffect2(bool iSuccess, UnityEngine.Object iObj)
	{//ロード完了後コールバック
		if (iSuccess) {
			mSpecialEffect2Sp = ((GameObject)iObj).GetComponent<Sprite>().GetChildAt(0) as Sprite;//コピーを作る前のSWFをsp1にnewして登録
			mSpecialEffect2Sp.OnEnterFrame = (Sprite Sprite) =>{//フレーム数を確認する処理
				if (Sprite.CurrentFrame == Sprite.TotalFrames){
					Sprite.Stop();
				}
			};
		}
	}//end-of:SP2

	public	void OnLoadKirakiraEffect(bool iSuccess, UnityEngine.Object iObj)
	{
		if (iSuccess) {
			// Stops the sparkle once its current frame equals 1 and unhooks the handler, so the
			// check no longer runs.
			mKiraKiraSp = ((GameObject)iObj).GetComponent<Sprite>().GetChildAt(0) as Sprite;//コピーを作る前のSWFをsp1にnewして登録
			mKiraKiraSp.OnEnterFrame = (Sprite Sprite) =>{//フレーム数を確認する処理
				if (mKiraKiraSp.CurrentFrame == 1){
					mKiraKiraSp.Stop();
					mKiraKiraSp.OnEnterFrame = null;//呼ばれなくする
				}
			};
		}
	}
	
	/// <summary>
	/// Swaps the main UI for the animation, grows the cube, updates Gold and locks the main UI
	/// buttons, then builds the walking avatars; TrainingCubeInit runs when the cube tween
	/// finishes.
	/// </summary>
	public void TrainingStart() {//強化を開始するとき呼んでほしい処理。メインのほうを消し、演出用のセットをアクティブにして、演出コンテンツをスタートさせる。
		//画面を切り替える処理
		mMainObj.SetActive(false);
		mTrainingObj.SetActive(true);
		mSkipButton.SetActive(true);
		mTrainingSkip = false;
		//キューブの拡大演出
		mCube.transform.localScale= new Vector3(1,1,1);
		TweenScale.Begin(mCube,1.0f,new Vector3(450,450,1));
		mCube.GetComponent<TweenScale>().eventReceiver = gameObject;
		mCube.GetComponent<TweenScale>().callWhenFinished = "TrainingCubeInit";
		mLight.SetActive(false);
		StatusAccessor.Status.MyStatus.Gold = APILaborTrainingLabor.Gold;
		Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = false;//ボタンをロック
		//以下プレイヤー演出
		Root avatorRoot = mAvatorRoot.GetComponent<Root>();
		avatorRoot.Sorting = true;//avatarのroot・CCCで演出見栄え向上のためソーティング有効化
		//ルート直下にデフォルトパーツのGameObject生成（モジュールのSpriteコンポーネント）
		Sprite sp = Sprite.Create(avatorRoot,string.Empty);
		sp.gameObject.AddComponent<LaborWalk>();
		mAvatorList.Add(sp.gameObject);
		
		//アバター情報からプレハブを重ねあわせ
		AvatarBuilder.GetLaborAvatar(sp,mBaseItemLabor.ItemId,(Avatar iAvatar,bool iSuccess)=>{
			if (iSuccess) {
				iAvatar.Scale = 1.5f;
				iAvatar.SetActDir("WALK","F");
				iAvatar.SetFace("L");
				iAvatar.X = 0;
				iAvatar.Y = -130;
				sp.gameObject.transform.localPosition= new Vector3(-1000,0,0);
				
				iTween.MoveTo(sp.gameObject,iTween.Hash("x",0.0f,"time",1.8f,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","OnFinisedTraining"));
			}
		});
		//選択しているバイトのアバターを生成
		for (int i = 0 ; i < mSelectItemLaborList.Count ; i++) {
			bool isLast = false;
			if (i == mSelectItemLaborList.Count - 1 ) {
				isLast = true;
			}
			// sp1 is declared inside the loop body, so each load callback keeps its own sprite,
			// and the index is read back from LaborWalk.mNum rather than from the shared loop
			// variable i.
			Sprite sp1 = Sprite.Create(avatorRoot,"Labor" + i.ToString());
			sp1.gameObject.AddComponent<LaborWalk>();
			// LaborWalk receives whether this is the last material, its index, and whether it
			// shares Attribute and ItemId with the base.
			sp1.gameObject.GetComponent<LaborWalk>().Initialize(isLast,i,mBaseItemLabor.Attribute== mSelectItemLaborList[i].Attribute,mBaseItemLabor.ItemId == mSelectItemLaborList[i].ItemId);
			mAvatorList.Add(sp1.gameObject);
			AvatarBuilder.GetLaborAvatar(sp1,mSelectItemLaborList[i].ItemId,(Avatar iAvatar,bool iSuccess)=>{
				if (iSuccess) {
					int iNumber = sp1.GetComponent<LaborWalk>().mNum;
					iAvatar.Scale = 1.5f;
					iAvatar.SetActDir("WALK","F");
					iAvatar.SetFace("R");
					iAvatar.X = 0;
					iAvatar.Y = -130;
					sp1.gameObject.transform.localPosition= new Vector3(1000,0,0);
					// Material n starts after 0.4n - 0.018n² s and walks 1.8 + 0.4n - 0.016n² s
					// from x +1000; n = 2 gives a delay of 0.728 s and a walk of 2.536 s.
					float delay = (0.4f * iNumber - iNumber * iNumber * 0.018f) ;//順序ごとに出発の間隔が徐々につまる
					
					iTween.MoveTo(sp1.gameObject,iTween.Hash("x",0.0f,"time",1.8f + iNumber * 0.4f - iNumber * iNumber * 0.016f,"delay",delay,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","OnFinisedTraining"));
				}
			});

		}
	}
	
	/// <summary>
	/// Runs when the cube has finished growing: lights the spinning effect and loads the sparkle
	/// animation only on first use.
	/// </summary>
	private void TrainingCubeInit() {//強化演出用初期化処理
		mLight.SetActive(true);
		mKirakiraEffectRoot.SetActive(true);
		if (mKiraKiraSp == null) {
			mKirakiraEffectRoot.GetComponent<Root>().Sorting = true;
			mKirakiraEffectRoot.GetComponent<Root>().Alphablending = true;
			Sprite kirakiraRoot = mKirakiraEffectRoot.GetComponent<Root>() as Sprite;
			SWFLoader.LoadFromResouceSync(kirakiraRoot,"Effect/kirakiraeffect/kirakiraeffect_obj",OnLoadKirakiraEffect);
		}
	}
	
	/// <summary>
	/// Jumps straight to the result: stops the cube tween so TrainingCubeInit never fires, blows
	/// the cube up, removes every avatar and shows the success dialog once.
	/// </summary>
	private	void TrainingSkip() {//演出スキップする時に呼ぶといい処理
		if (!mTrainingSkip) {
			mCube.GetComponent<TweenScale>().enabled = false;//演出を消し飛ばす
			mCube.transform.localScale= new Vector3(1500,1500,1);//演出を消し飛ばしてから結果表示部分のキューブを消し飛ばす
			mKirakiraEffectRoot.SetActive(false);//キラキラも消す
			mTrainingSkip = true;
			//アバター周りをスキップ
			for (int i = 0; i < mAvatorList.Count; i++) {
				if (mAvatorList[i] != null) {
					mAvatorList[i].GetComponent<Sprite>().Remove(true,false);//滅却	
				}
			}
			mSkipButton.SetActive(false);
			DialogLaborTrainingSuccess.Show();
		}
	}
	
	/// <summary>
	/// The normal finish: grows the cube to full size over 1 s and then calls TrainingSuccess;
	/// setting mTrainingSkip makes a later skip do nothing, so the dialog appears only once.
	/// </summary>
	public	void EffectEnd() {//演出終了時に呼ばれる。
		if (!mTrainingSkip) {
			mKirakiraEffectRoot.SetActive(false);			
			TweenScale aa = TweenScale.Begin(mCube,1.0f,new Vector3(1500,1500,1));
			//消し飛ばす
			aa.eventReceiver = gameObject;
			aa.callWhenFinished = "TrainingSuccess";
			mTrainingSkip = true;//演出終了フラグ
		}
	}	
	
	private void TrainingSuccess() {//強化演出の演出部
		mSkipButton.SetActive(false);
		DialogLaborTrainingSuccess.Show();//うまく言った
	}

	/// <summary>
	/// Restores both panels, unlocks the main UI and returns to the base screen; the new
	/// APILaborAllLaborInfo fetch refills the lists through APIEventHandler.
	/// </summary>
	public void TrainingEnd() {//素材画面に戻る処理
		//リストを綺麗にしてね
		mBaseLaborAdapter.gameObject.transform.localPosition = mBasePanelPos;			
		mBaseLaborAdapter.gameObject.GetComponent<UIPanel>().clipRange = mBaseClip;
		mSelectLaborAdapter.gameObject.transform.localPosition = mSelectPanelPos;			
		mSelectLaborAdapter.gameObject.GetComponent<UIPanel>().clipRange = mSelectClip;
		//画面以下で、ビューの表示周りを綺麗にする
		Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = true;//ボタンを有効化
		mTrainingObj.SetActive(false);
		mMainObj.SetActive(true);
		mBaseLaborObj.SetActive(true);
		mLaborSelectObj.SetActive(false);
		mBaseLaborAdapter.items.Clear();
		mBaseLaborAdapter.ReloadItems();
		mSelectLaborAdapter.items.Clear();
		mSelectLaborAdapter.ReloadItems();
		APILaborAllLaborInfo.Exec(this,StatusAccessor.Status.MyStatus.ShopID);
		GameObject.Destroy(selectBaseIcon);//ベース選択アイコンを消す
		if (mSelectIconObjList.Count > 0) {//素材選択アイコンを消す
			for (int i = 0 ; i< mSelectIconObjList.Count;i++) {
				GameObject.Destroy(mSelectIconObjList[i]);
			}
			mSelectIconObjList.Clear();
			mSelectItemLaborList.Clear();
		}		
	}
}//end-of:LaborTraining
