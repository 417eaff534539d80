/*
 * Draws one boss row in the boss list and keeps its escape countdown current. Initialize places
 * the row and fills the image, name, level, attribute, manzoku bar and discoverer. It shows either
 * the Motenashi button or the get-reward button, depending on IsEnt. Update refreshes the
 * countdown every frame by reading BossStatus.BossInsList at the stored posIndex. Both click
 * handlers read that same entry, so the row index must match the list order.
 */
using UnityEngine;

public class ViewItemBoss: MonoBehaviour 
{
	public static float VIEW_ITEM_BOSS_OFFSETY = -230f;//ListBossItemの2個目以降のy座標

	/// <summary>
	/// These base coordinates are static, so every row shares them; each row adds its own offset to
	/// the y value.
	/// </summary>
	public static float VIEW_ITEM_BOSS_X;
	public static float VIEW_ITEM_BOSS_Y;


	private UIButton motenashiButton;
	private UIButton getRewardButton;
	private int posIndex;
	private UILabel labelLeftTime;

	void Start ()
	{

	}
	
    void Update ()
	{
		showBossInsListLeftTime();     
	}
	
    public void Initialize (int iPosIndex, GameObject iParent, ItemBossIns iItemBossIns, ItemBoss iBossDict)
    {
		posIndex = iPosIndex;
		
		transform.parent = iParent.transform;
		// Rows stack downward by 230 units each, so with a base y of 0, posIndex 2 is placed at y
		// -460.
		transform.localPosition = new Vector3(VIEW_ITEM_BOSS_X , VIEW_ITEM_BOSS_Y + iPosIndex* VIEW_ITEM_BOSS_OFFSETY , 0);
		transform.localScale = Vector3.one;		
		//ボス画像
		string imgURL = null;
		string resourceName = StatusAccessor.Status.BossStatus.GetResourceName(iBossDict, iItemBossIns);
		imgURL = URLs.GetBossIconURL (resourceName);
		GameObject thumb = transform.FindChild("AttachThumb").gameObject;
		TextureLoader.LoadTexture(thumb, imgURL, OnReadyThumb);
		
		//ボス名前
		UILabel bossName = transform.FindChild("Label_BossName").gameObject.GetComponent<UILabel>();
		bossName.text = StatusAccessor.Status.BossStatus.GetBossName(iBossDict, iItemBossIns);
		
		//ボスレベル
		UILabel bossLevel = (transform.FindChild("Panel_Front").gameObject.transform.FindChild ("Label_Level")).gameObject.GetComponent<UILabel>();
		bossLevel.text = iItemBossIns.RBLevel.ToString();
		
		//属性
		UISprite bossAttribute = (transform.FindChild("Panel_Front").gameObject.transform.FindChild ("Attribute")).gameObject.GetComponent<UISprite>();
		bossAttribute.spriteName = "kyo_attribute_s"+iItemBossIns.Attribute;

		//満足度バー
		GameObject manzokuBar = transform.FindChild("ManzokuBar").gameObject;
		// The bar is hidden when the ratio is zero or less. Otherwise its x scale is multiplied by
		// the ratio, so a scale of 1 with a ratio of 0.4 becomes 0.4.
		manzokuBar.SetActive(iItemBossIns.GetManzokuPer () > 0);
		NetLog.Log.d("★満足度！！" , iItemBossIns.Mnzk , iItemBossIns.MaxMnzk, iItemBossIns.GetManzokuPer());
		if(iItemBossIns.GetManzokuPer () > 0){
			manzokuBar.transform.localScale = new Vector3(manzokuBar.transform.localScale.x * iItemBossIns.GetManzokuPer() , manzokuBar.transform.localScale.y, manzokuBar.transform.localScale.z);
		}

		//発見者
		UILabel userName = transform.FindChild("Label_UserName").gameObject.GetComponent<UILabel>();
		userName.text = "発見者:" + iItemBossIns.EncName;

		//おもてなしボタン
		motenashiButton = transform.FindChild("Btn_Motenashi").gameObject.GetComponent<UIButton>();
		// Pointing UIButtonMessage at this row's object sends the button's clicks to the handlers
		// on this component.
		motenashiButton.GetComponent<UIButtonMessage>().target = gameObject;
		motenashiButton.gameObject.SetActive(!iItemBossIns.IsEnt);

		//お宝をもらうボタン
		getRewardButton = transform.FindChild("Btn_GetReward").gameObject.GetComponent<UIButton>();
		getRewardButton.GetComponent<UIButtonMessage>().target = gameObject;
		getRewardButton.gameObject.SetActive(iItemBossIns.IsEnt);
		
		// After the prize has been received, the reward button stays visible but disabled.
		getRewardButton.isEnabled = !iItemBossIns.IsRecvPrize;


		//残時間
		labelLeftTime = (transform.FindChild("Label_LeftTime").gameObject.GetComponent<UILabel>());

		//「あと」 と 「終」のラベル
		GameObject LabelAto = (transform.FindChild("Label_Ato").gameObject);
		GameObject LabelEnd = (transform.FindChild("Label_End").gameObject);
		
		labelLeftTime.gameObject.SetActive(!iItemBossIns.IsEnt);
		LabelAto.SetActive(!iItemBossIns.IsEnt);
		LabelEnd.SetActive(iItemBossIns.IsEnt);
		
		if(!iItemBossIns.IsEnt){
			showBossInsListLeftTime();
		}
    }

	private void showBossInsListLeftTime(){
		try{
			ItemBossIns iItemBossIns = StatusAccessor.Status.BossStatus.BossInsList[posIndex];
			if(iItemBossIns != null){
				long nowTime = APIBase.GetEpochMillsAdjustServer();
				
				//今のサーバ時刻と逃げ時間の差を計算し、秒数を表示
				long time = (iItemBossIns.EscapeDate - nowTime);
				// EscapeDate and the server-adjusted now are both in milliseconds. A past escape
				// time is clamped to 0, and 125500 ms left becomes 125 seconds below.
				if(time<0){time = 0;}
				
				long seconds = time /1000;
				
				string timeStr = SGUtils.getTimeStringBySeconds(seconds, false, false, true);
				
				labelLeftTime.text = timeStr;
				

				// The Motenashi button is enabled only while time remains. Any exception, such as
				// posIndex being past the end of the list, is swallowed and leaves the row as it
				// was.
				initMotenashiButtonEnabled(time > 0);
			}
		}catch{
		}
	}
	
	private void initMotenashiButtonEnabled(bool iIsEnabled){
		try{
			motenashiButton.isEnabled = iIsEnabled;
		}catch{
		}
	}


	public void OnReadyThumb(bool isSuccess,Object obj)
	{

	}

	//おもてなしボタン
	private void OnClickMotenashiButton(GameObject iGameObject) {
			ItemBossIns iItemBossIns = StatusAccessor.Status.BossStatus.BossInsList[posIndex];
			
			NetLog.Log.d("OnClickMotenashiButton", posIndex, iItemBossIns);
			// TargetBossIns is set before Motenashi is called, because that call receives no boss
			// argument.
			StatusAccessor.Status.BossStatus.TargetBossIns = iItemBossIns;
			BossList.Instance.Motenashi();
			
		
	}
 	
	 //ガチャをもらうボタン
	private void OnClickGetRewardButton(GameObject iGameObject)
	{
        ItemBossIns iItemBossIns = StatusAccessor.Status.BossStatus.BossInsList[posIndex];
		
		NetLog.Log.d("ViewItemBoss.OnClickGetRewardButton", posIndex, iItemBossIns);
		StatusAccessor.Status.BossStatus.TargetBossIns = iItemBossIns;
		
		BossList.Instance.GetReward(iItemBossIns);
	}

}
