/*
 * Runs the labor evolution scene. OnShowScene restores the saved sort index and requests the
 * owned-labor list. That response fills the sortable adapter through OnSelectCategoryRule. A
 * branch response opens the confirmation dialog, and a successful evolve response starts the
 * cut-in through EvolveStart. EvolveStart walks the base labor and each material labor to the
 * centre while an effect animation plays. Either the effect's last frame or PushSkip removes the
 * walkers and shows the success dialog, and the shared showDialog flag makes sure that dialog
 * opens once per cut-in. The sort index is written back to client data when the scene hides.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LaborEvolve : SceneController, APIBase.IAPIBaseEventHandler{
	/// <summary>
	/// Set in Awake, so mInstance is null until this component has awoken; a second instance
	/// replaces the first.
	/// </summary>
	private static LaborEvolve Instance;
	public static LaborEvolve mInstance{
		get {return Instance;}
	}

	public string[] mSortStr;//並び順の文字列
	public UILabel mBaseSortLabel;
	/// <summary>
	/// Index into mSortStr and the sort branches 0 to 13; it is persisted between visits.
	/// </summary>
	public int mSortNum;

	public UILabel mHaveLaborLabel;
	public GameObject mBaseSelectObj;
	public GameObject mEvolveObj;

	public GameObject mNeedEvolveLaborIconPrefab;
	public ItemLabor mBaseItemLabor;

	public EvolveLaborAdapter mAdapter;
	/// <summary>
	/// Index into APILaborEvolutionBranch.Branchs chosen before the evolve request, and read by
	/// EvolveStart.
	/// </summary>
	public int mSelectEvolutionId;

	
	//次のアバターが消えたときにadapterの場所がずれるための暫定処置
	public Vector3 mPanelPos;
	public Vector4 mPanelClip;

	public GameObject mAvatorRoot;
	public GameObject mEffectRoot;
	
	/// <summary>
	/// Rebuilt from the API data on every sort, so entries never pile up.
	/// </summary>
	private List<ItemLabor> mLaborList=new List<ItemLabor>();//ソートする用のList
	/// <summary>
	/// Holds every walking avatar so the finish and skip paths can remove them.
	/// </summary>
	private List<GameObject> mLaborObjList=new List<GameObject>();
	
	void Awake(){
		Instance = this;
	}

	protected override string GetSoundName ()
	{
		return "bgm06_system";
	}

	/// <summary>
	/// The saved index is read before the request, because the response handler immediately sorts
	/// by it.
	/// </summary>
	public override void  OnShowScene (RamenPacket packet)
	{
		//前回並び順を取得
		mSortNum=StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.LaborEvolveSort,0);

		//進化用一覧情報を取得する
		APILaborAllLaborInfo.Exec(this,StatusAccessor.Status.MyStatus.ShopID);
	}
	public override void OnHideScene (RamenPacket packet)
	{
		//並び順を保存する
		StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.LaborEvolveSort,mSortNum);
		//ClientData保存実行
		StatusAccessor.Status.MyStatus.ClientData.Save();
	}
	
	/// <summary>
	/// Branch and list responses act only on success; the evolve response is checked separately, so
	/// a failed evolve does nothing here.
	/// </summary>
	public void APIEventHandler (APIBase iSender, bool iSuccess)
	{
		if(iSender is APILaborAllLaborInfo && iSuccess){
			
			// The adapter's position and clip are captured before clearing, so
			// OnSelectCategoryRule and AdapterInit can put them back after the list is rebuilt.
			mPanelPos=mAdapter.gameObject.transform.localPosition;
			mPanelClip=mAdapter.gameObject.GetComponent<UIPanel>().clipRange;
			mAdapter.ClearItems();
			
			//ソートする(カテゴリドロップダウンを作成する)
			mBaseSortLabel.text=mSortStr[mSortNum];
			OnSelectCategoryRule(mSortNum);
			
			//ベースラボ選択根表示
			if(!mBaseSelectObj.activeSelf){
				mBaseSelectObj.SetActive(true);
			}

			//進化後アバター表示を消す
			mEvolveObj.SetActive(false);

			//はろわの数を入力
			mHaveLaborLabel.text=APILaborAllLaborInfo.LaborItems.Length.ToString()+"/"+StatusAccessor.Status.ServerStatus.GetInt("max_labor_num",100);
			//かねように終リボンのみタッチできるようにする
			Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive=true;

			// Resets the guard for a fresh evolution, so a later cut-in can show its success
			// dialog again.
			showDialog = false;

			//フェードアウト
			Transition.Hide(0);
		}
		else if(iSender is APILaborEvolutionBranch && iSuccess){

			//事前確認を表示
			DialogLaborEvolveConfirm.Show();
		}
		else if(iSender is APILaborEvolveLabor){

			if(iSuccess){
				//進化時カットイン開始
				EvolveStart();

			}
		}
	}
	
	//---------ここから進化カットイン演出-------
	public void EvolveStart(){
		
		//カットイン前の選択画面を削除
		mBaseSelectObj.SetActive(false);
		
		//カットインオブジェクトを有効にする
		mEvolveObj.SetActive(true);
		// Only enables sorting; the same Root is fetched again on the next line for use.
		mAvatorRoot.GetComponent<Root>().Sorting=true;

		Root evolveRoot=mAvatorRoot.GetComponent<Root>();

		//ベースラボのアバターを取得
		Sprite beitSprite = Sprite.Create(evolveRoot, string.Empty);
		beitSprite.gameObject.AddComponent<LaborWalk>();
		// Avatar loading is asynchronous, so positioning, the tween and registration in
		// mLaborObjList happen only when the callback succeeds; a failed load leaves that sprite
		// in place but untracked.
		AvatarBuilder.GetLaborAvatar(beitSprite, mBaseItemLabor.ItemId, 
                                     delegate(Avatar iAvatar, bool iSuccess)
                                     {               
                                         if (iSuccess)
                                         {
                                             iAvatar.Scale = 1.5f;
                                             iAvatar.SetActDir("WALK", "F");
                                             iAvatar.SetFace("L");
                                             iAvatar.X = 0;
                                             iAvatar.Y = -130;

                                             // The base labor starts 1000 units to the left and
                                             // walks in facing left; materials start at +1000
                                             // facing right.
                                             beitSprite.gameObject.transform.localPosition = new Vector3(-1000,0f,0f);
                                             iTween.MoveTo(beitSprite.gameObject,iTween.Hash("x",0f,"time",1.8f,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","OnFinisedEvolve"));

                                             mLaborObjList.Add(beitSprite.gameObject);
                                         }
                                     }
                                    );

		// One walker per material listed in the selected branch; MaterialNum must not exceed the
		// Materials array length.
		for(int i=0;i<APILaborEvolutionBranch.Branchs[mSelectEvolutionId].MaterialNum;i++){
			Sprite sprite = Sprite.Create(evolveRoot, "labor"+i.ToString());
			sprite.gameObject.AddComponent<LaborWalk>();
			// The index is stored on the component and read back in the callback to stagger each
			// material's timing.
			sprite.gameObject.GetComponent<LaborWalk>().mNum = i;
			AvatarBuilder.GetLaborAvatar(sprite, APILaborEvolutionBranch.Branchs[mSelectEvolutionId].Materials[i].LaborId, 
                                         delegate(Avatar iAvatar, bool iSuccess)
                                         {               
                                             if (iSuccess)
                                             {
                                                 int j = sprite.GetComponent<LaborWalk>().mNum;
                                                 iAvatar.Scale = 1.5f;
                                                 iAvatar.SetActDir("WALK", "F");
                                                 iAvatar.SetFace("R");
                                                 iAvatar.X = 0;
                                                 iAvatar.Y = -130;
                                                 
                                                 sprite.gameObject.transform.localPosition = new Vector3(1000,0f,0f);
                                                 // Later walkers start later and walk longer. For j =
                                                 // 0, time is 1.8 and delay 0. For j = 1, time is 1.8
                                                 // + 0.4 − 0.016 = 2.184 and delay 0.4 − 0.018 =
                                                 // 0.382. For j = 2, time is 2.536 and delay 0.728.
                                                 iTween.MoveTo(sprite.gameObject,iTween.Hash("x",0f,"time",1.8f+ j*0.4f-j*j*0.016f,"delay",0.4f * j-j*j*0.018f,"easetype",iTween.EaseType.easeInOutQuad,"oncomplete","OnFinisedEvolve"));
                                                 
                                                 mLaborObjList.Add(sprite.gameObject);

                                             }
                                         }
                                        );
		}
		// Main UI buttons are disabled while the cut-in runs; the list response enables them
		// again.
		Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive=false;
		//錬金エフェクト表示開始
		mEffectRoot.GetComponent<Root>().Sorting=true;
		mEffectRoot.GetComponent<Root>().Alphablending=true;
		
		Root root = mEffectRoot.GetComponent<Root>();
		// The effect's frame handler is attached in OnLoadedEffect once loading is done.
		SWFLoader.LoadFromResouceSync(root, "Effect/evolveeffect/evolveeffect_obj", OnLoadedEffect);
		
	}
	
	//------錬金演出ここまで--------
	
	void PushSort(){
		// The current index is passed as the preselected entry, and the chosen index comes back to
		// OnSelectCategoryRule.
		ListSelectDialog.InstantShow(mSortStr, OnSelectCategoryRule, mSortNum); 

	}

	void OnSelectCategoryRule(int selectNum){
		
		// −1 comes back when the selection is cancelled, so the current order and list are kept.
		if(selectNum==-1){
			return;	
		}
		
		//並び順を取得
		mSortNum=selectNum;
		//並び順の文字列を入れ替え
		mBaseSortLabel.text=mSortStr[mSortNum];
		
		mLaborList.Clear();
		for(int i=0;i<APILaborAllLaborInfo.LaborItems.Length;i++){
			// The list is rebuilt from the cached API response each time, so re-sorting never
			// needs a new request.
			mLaborList.Add(new ItemLabor(APILaborAllLaborInfo.LaborItems[i]));
		}
		
		//進化できるものを前に、進化できないものを後ろに、の中で並び替えていく
		//記述量の節約と速度を求めて３項演算子を使用
		//行数の節約の為aLaborItem,bLaborItemも頭文字で統一(aItem,bItem)
		
		//コスト数昇順
		if(selectNum==0){
			// Every branch offsets evolvable labors by a large constant: subtracted for ascending
			// orders and added for descending ones. Each branch then compares the offset keys,
			// with DisplayOrder folded in as a secondary term.
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.Ability + aItem.Motenashi;
				int bCost = bItem.Ability + bItem.Motenashi;
				aCost -= aItem.IsEvolvable? 10000000 : 0;
				bCost -= bItem.IsEvolvable? 10000000 : 0;
				return aCost*10000 + aItem.DisplayOrder -(bCost*10000 + bItem.DisplayOrder);
			});
		}
		
		//コスト数降順
		else if(selectNum==1){
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.Ability + aItem.Motenashi;
				int bCost = bItem.Ability + bItem.Motenashi;
				aCost += aItem.IsEvolvable? 1000000 : 0;
				bCost += bItem.IsEvolvable? 1000000 : 0;
				return bCost*10000 - bItem.DisplayOrder - (aCost*10000-aItem.DisplayOrder);
			});
		}
		
		//類別昇順
		else if(selectNum==2){
			// For example, an evolvable labor with DisplayOrder 50 gets key −9950, and a
			// non-evolvable one with DisplayOrder 3 gets key 3, so the evolvable labor comes
			// first.
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.DisplayOrder;
				int bCost = bItem.DisplayOrder;
				aCost -= aItem.IsEvolvable? 10000 :0 ;
				bCost -= bItem.IsEvolvable? 10000 :0 ;
				return aCost-bCost;
			});
		}
		
		//類別降順
		else if(selectNum==3){
			// Descending counterpart: adding 10000 to evolvable labors and comparing b minus a
			// still puts them first.
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.DisplayOrder;
				int bCost = bItem.DisplayOrder;
				aCost += aItem.IsEvolvable? 10000 :0 ;
				bCost += bItem.IsEvolvable? 10000 :0 ;
				return bCost-aCost;
			});
		}
		
		//ステータス昇順
		else if(selectNum==4){
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.Ability;
				int bCost = bItem.Ability;
				aCost -= aItem.IsEvolvable? 10000000 : 0;
				bCost -= bItem.IsEvolvable? 10000000 : 0;
				return aCost*10000 + aItem.DisplayOrder -(bCost*10000 + bItem.DisplayOrder);
			});
		}
		
		//ステータス降順
		else if(selectNum==5){
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.Ability;
				int bCost = bItem.Ability;
				aCost += aItem.IsEvolvable? 1000000 : 0;
				bCost += bItem.IsEvolvable? 1000000 : 0;
				return bCost*10000 - bItem.DisplayOrder - (aCost*10000-aItem.DisplayOrder);
			});
		}
		
		//もてなし昇順
		else if(selectNum==6){
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.Motenashi;
				int bCost = bItem.Motenashi;
				aCost -= aItem.IsEvolvable? 10000000 : 0;
				bCost -= bItem.IsEvolvable? 10000000 : 0;
				return aCost*10000 + aItem.DisplayOrder -(bCost*10000 + bItem.DisplayOrder);
			});
		}
		
		//もてなし降順
		else if(selectNum==7){
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.Motenashi;
				int bCost = bItem.Motenashi;
				aCost += aItem.IsEvolvable? 1000000 : 0;
				bCost += bItem.IsEvolvable? 1000000 : 0;
				return bCost*10000 - bItem.DisplayOrder - (aCost*10000-aItem.DisplayOrder);
			});
		}
		
		//レア度昇順
		else if(selectNum==8){
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.Rarity;
				int bCost = bItem.Rarity;
				aCost -= aItem.IsEvolvable? 10000000 : 0;
				bCost -= bItem.IsEvolvable? 10000000 : 0;
				return aCost*10000 + aItem.DisplayOrder -(bCost*10000 + bItem.DisplayOrder);
			});
		}
		//レア度降順
		else if(selectNum==9){
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.Rarity;
				int bCost = bItem.Rarity;
				aCost += aItem.IsEvolvable? 1000000 : 0;
				bCost += bItem.IsEvolvable? 1000000 : 0;
				return bCost*10000 - bItem.DisplayOrder - (aCost*10000-aItem.DisplayOrder);
			});
		}
		//Lv昇順
		else if(selectNum==10){
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.level;
				int bCost = bItem.level;
				aCost -= aItem.IsEvolvable? 10000000 : 0;
				bCost -= bItem.IsEvolvable? 10000000 : 0;
				return aCost*10000 + aItem.DisplayOrder -(bCost*10000 + bItem.DisplayOrder);
			});
		}
		
		//Lv降順
		else if(selectNum==11){
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.level;
				int bCost = bItem.level;
				aCost += aItem.IsEvolvable? 1000000 : 0;
				bCost += bItem.IsEvolvable? 1000000 : 0;
				return bCost*10000 - bItem.DisplayOrder - (aCost*10000-aItem.DisplayOrder);
			});
		}
		
		//属性昇順
		else if(selectNum==12){
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.Attribute;
				int bCost = bItem.Attribute;
				aCost -= aItem.IsEvolvable? 10000000 : 0;
				bCost -= bItem.IsEvolvable? 10000000 : 0;
				return aCost*10000 + aItem.DisplayOrder -(bCost*10000 + bItem.DisplayOrder);
			});
		}
		
		//属性降順
		else if(selectNum==13){
			mLaborList.Sort((ItemLabor aItem,ItemLabor bItem) => {
				int aCost = aItem.Attribute;
				int bCost = bItem.Attribute;
				aCost += aItem.IsEvolvable? 1000000 : 0;
				bCost += bItem.IsEvolvable? 1000000 : 0;
				return bCost*10000 - bItem.DisplayOrder - (aCost*10000-aItem.DisplayOrder);
			});
		}
		
		// An index above 13 skips every sort, so the adapter receives the labors in response
		// order.
		mAdapter.ClearItems();
		
		for (int i=0; i<mLaborList.Count;i++){
			mAdapter.items.Add(mLaborList[i]);
		}
		
		mAdapter.ReloadItems();

		// Clearing and reloading the adapter moves its panel, so the position and clip saved in
		// the list handler are restored.
		mAdapter.gameObject.transform.localPosition = mPanelPos;
		mAdapter.gameObject.GetComponent<UIPanel>().clipRange=mPanelClip;
	}


	void PushClose(){
		// Closing simply removes the scene; sort order is then saved in OnHideScene.
		RemoveSelf(null);
	}

	//スキップ
	private void PushSkip(){
		// showDialog is shared with the effect's frame handler, so skipping and reaching the last
		// frame show the success dialog only once between them.
		if (!showDialog) {
			showDialog = true;

			foreach(GameObject obj in mLaborObjList){
				if(obj!=null){
					// Entries are null-checked because walkers may already have been destroyed.
					obj.GetComponent<Sprite>().Remove(true);
				}
			}

			// Assumes the effect has loaded; spEffect is only assigned in OnLoadedEffect.
			spEffect.GotoAndStop(spEffect.TotalFrames-2);
			DialogLaborEvolveSuccess.Show();
		}
	}

	public Sprite spEffect;
	bool showDialog;
	void OnLoadedEffect(bool iSuccess, UnityEngine.Object iObj)
	{
		if (iSuccess)
		{
			// The playable animation is the first child of the loaded object's Sprite, not the
			// root.
			spEffect = ((GameObject)iObj).GetComponent<Sprite>().GetChildAt(0) as Sprite;
			spEffect.OnEnterFrame = delegate(Sprite sprite)
			{
				// The check runs on every frame and acts when the last frame is reached; stopping
				// there holds the final image.
				if (sprite.CurrentFrame == sprite.TotalFrames - 1)
				{
					sprite.Stop();
					if (!showDialog) {
						foreach(GameObject obj in mLaborObjList){
							if(obj!=null){
								obj.GetComponent<Sprite>().Remove(true);
							}
						}

						showDialog = true;

						DialogLaborEvolveSuccess.Show();
					}
				}
			};
		}
	}

	/// <summary>
	/// Restores the adapter panel to the position and clip captured when the labor list arrived.
	/// </summary>
	public void AdapterInit(){
		mAdapter.gameObject.transform.localPosition = mPanelPos;
		mAdapter.gameObject.GetComponent<UIPanel>().clipRange=mPanelClip;
	}
}
