/*
 * Fills one labor banner with the labor's attribute icon, avatar thumbnail, trimmed name and
 * hospitality value. disp reads the selected boss's favorite labors for the target instance's
 * phase and the working labors from the boss instance info. dispForTowerBoss reads the same two
 * kinds of list from the tower status instead. Both hand the matched rate and bonuses to
 * getBonusForLaborStr, and when any boost applies the label shows the base, an arrow string and
 * the boosted value in red. OnAssetLoaded is the thumbnail loader's callback and hides the
 * placeholder once the icon arrives.
 */
#region USING

using UnityEngine;

#endregion

public class RamenEditorMotenashiLaborItem : MonoBehaviour
{
	// FOR_MOTENASHI_DISP
	#region PUBLIC_VARIABLE
	
	public ItemLabor itemLabor;
	public string instanceID; // 生成された際にぶつからないように付与．
	public GameObject avatarBuildTargetObject;
	public UILabel labelLaborName;
	public UILabel labelAbility;
	public UILabel labelMotenashi;
	public GameObject thumbnailBase; //サムネイル読み込み前に表示しておくベース
	public string yajirushiString;
	
	// もてなしの「も」スプライトオブジェクト
	public GameObject motenashiSpriteObject;
	
	// 全体のボーナスパラメータ
	public int generalBonus;
	// もてなしのボーナスパラメータ
	public int motenashiBonus;

	// 属性スプライト
	public UISprite zokuseiSprite;
	
	#endregion

	/// <summary>
	/// Builds an empty child object under the given parent at unit scale and a fixed local offset,
	/// then attaches a Root component; the caller receives and keeps it.
	/// </summary>
	public GameObject CreateAvatarWindow(GameObject path)
	{
		GameObject avatarWindow = new GameObject ();
		avatarWindow.name = "AvatarWindow";
		avatarWindow.transform.parent = path.transform;
		avatarWindow.transform.localScale = Vector3.one;
		avatarWindow.transform.localPosition = new Vector3( -255, 125, -3);
		avatarWindow.AddComponent<Root> ();
		
		return avatarWindow;
	}
	
	public void disp()
	{
		// With no labor assigned, only the attribute icon is hidden; the labels and thumbnail keep
		// whatever they showed before.
		if( itemLabor == null ) {
			if( this.zokuseiSprite != null ){
				this.zokuseiSprite.enabled = false;
			}
			return;
		}
		
				
		if( this.zokuseiSprite != null ){
			this.zokuseiSprite.enabled = true;
			// The sprite name is the fixed prefix plus the attribute's ToString text.
			string zokuseiSpriteName = "kyo_attribute_s" + itemLabor.LaborAbility.Attribute.ToString() ;
			NetLog.Log.d( new string[]{"spname = " + zokuseiSpriteName} );
			this.zokuseiSprite.spriteName = zokuseiSpriteName;
		}
		
		if (avatarBuildTargetObject != null)
		{
			TextureLoader.LoadTexture(avatarBuildTargetObject, itemLabor.IconURL, OnAssetLoaded, 1, true);
		}
		
		labelLaborName.text = SGUtils.GetTrimmingText(itemLabor.ItemName, 24, "…");

		ItemBoss itemBoss = StatusAccessor.Status.BossStatus.GetSelectedBoss ();
		ItemBossIns itemBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
		
		bool isSelectedLabor = false;
		string bonusStr = string.Empty;
		int bonusRate = 0;

		// bonusRate stays 0 when the labor is not a favorite, which sends getBonusForLaborStr down
		// its additive branch.
		foreach (APIBossBossList.EffectItem laborInfo in itemBoss.GetFavoriteLabors(itemBossIns.Phase)) {
			if(laborInfo.ItemId == this.itemLabor.ItemId){
				isSelectedLabor = true;
				bonusRate = laborInfo.MUI;
				bonusStr = getRateTxt(laborInfo.MUI);
				break;
			}
		}
		

		// If no working labor matches, motenashiBonus is not reset, so its earlier value still
		// counts toward the boost check below.
		foreach( APIBossBossInsInfo.WorkingLabor laborInfo in APIBossBossInsInfo.WorkingLabors ) {
			if( laborInfo.LaborId == itemLabor.ItemId ) {
				this.motenashiBonus = laborInfo.MotenashiBonus;
				break;
			}
		}
		

		// スキルが上昇しているのなら、+(プラス)文字列を付ける
		if( isSelectedLabor == true || this.generalBonus != 0 || this.motenashiBonus != 0) {

			Debug.Log("yajirusi");
			// Passing true returns the final value rather than a delta: rate 30, motenashi bonus
			// 5, general bonus 0 and base 100 give 30+5+100 = 135.
			string bonusTxt = getBonusForLaborStr(bonusRate ,this.itemLabor.Motenashi , this.motenashiBonus + this.generalBonus , true);
			// The bracketed colour codes switch the boosted number to red, then back to black.
			this.labelMotenashi.text = this.itemLabor.Motenashi.ToString() + "\n" + this.yajirushiString + "[FF0000]" + bonusTxt +"[000000]";

			if( this.motenashiSpriteObject != null ) {
				Vector3 mLs = this.motenashiSpriteObject.transform.localPosition;

				// Moves the sprite to x 50 and sets the label two units above the sprite's y; the
				// else branch does not move them back.
				this.motenashiSpriteObject.transform.localPosition = new Vector3(50 , mLs.y , mLs.z );

				Vector3 lms = this.labelMotenashi.transform.localPosition;

				this.labelMotenashi.transform.localPosition = new Vector3(lms.x , mLs.y + 2 , lms.z);
				
			}
			
		}
		else {
			
			
			this.labelMotenashi.text = this.itemLabor.Motenashi.ToString();
		}
		
		
	}

	/**
	 * タワーボスの時のバナー表示
	 */
	public void dispForTowerBoss()
	{
		if( itemLabor == null ) {
			if( this.zokuseiSprite != null ){
				this.zokuseiSprite.enabled = false;
			}
			return;
		}
		
		
		if( this.zokuseiSprite != null ){
			this.zokuseiSprite.enabled = true;
			string zokuseiSpriteName = "kyo_attribute_s" + itemLabor.LaborAbility.Attribute.ToString() ;
			this.zokuseiSprite.spriteName = zokuseiSpriteName;
		}
		
		if (avatarBuildTargetObject != null)
		{
			TextureLoader.LoadTexture(avatarBuildTargetObject, itemLabor.IconURL, OnAssetLoaded, 1, true);
		}

		labelLaborName.text = SGUtils.GetTrimmingText(itemLabor.ItemName, 24, "…");
		ItemBossIns itemBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
		
		bool isSelectedLabor = false;
		string bonusStr = string.Empty;
		int bonusRate = 0;

		// Tower bosses take their favorite labors and working labors from the tower status lists,
		// not from the selected boss.
		foreach (APITowerGetStatus.EffectItem laborInfo in APITowerGetStatus.EffectItems) {
			if(laborInfo.ItemId == this.itemLabor.ItemId){
				isSelectedLabor = true;
				bonusRate = laborInfo.Mul;
				bonusStr = getRateTxt(laborInfo.Mul);
				break;
			}
		}
		
		foreach(APITowerGetStatus.WorkingLabor laborInfo in APITowerGetStatus.WorkingLabors){
			if(laborInfo.LaborId == itemLabor.ItemId){
				this.motenashiBonus = laborInfo.MotenashiBonus;
				break;
			}
		}

		
		
		// スキルが上昇しているのなら、+(プラス)文字列を付ける
		if( isSelectedLabor == true || this.generalBonus != 0 || this.motenashiBonus != 0 ) {

			string bonusTxt = getBonusForLaborStr(bonusRate ,this.itemLabor.Motenashi , this.motenashiBonus + this.generalBonus , true);
			this.labelMotenashi.text = this.itemLabor.Motenashi.ToString() + "\n" + this.yajirushiString + "[FF0000]" + bonusTxt +"[000000]";

			if( this.motenashiSpriteObject != null ) {
				Vector3 mLs = this.motenashiSpriteObject.transform.localPosition;
				
				this.motenashiSpriteObject.transform.localPosition = new Vector3(50 , mLs.y , mLs.z );
				
				Vector3 lms = this.labelMotenashi.transform.localPosition;
				
				this.labelMotenashi.transform.localPosition = new Vector3(lms.x , mLs.y + 2 , lms.z);
			}
		}
		else {
			this.labelMotenashi.text = this.itemLabor.Motenashi.ToString();
		}
		
	}

	/**
	 * 上昇値計算
	 */
	public string getBonusForLaborStr(int iBonusRate ,int iBase , int iMotenashiBonus , bool iIsGetResultParam = false){
		
		// Rates below 10000 are additive: rate plus bonus, clamped to at least 1, plus the base
		// when the final value is asked for, otherwise prefixed with a plus; rate 0, bonus -3 and
		// base 100 give 101 or "+1". Rates of 10000 and above scale base plus bonus by rate/10000
		// and truncate: 15000 with base 100 and bonus 20 gives 180.
		int result = 0;
		string _txt;
		
		// ボス時「+」処理
		if( iBonusRate < 10000 ){
			
			result = iBonusRate + iMotenashiBonus;
			if ( result < 1 ){
				result = 1;
			}
			
			// 「もてなし」のボーナス分を上乗せしたパラメータが「実際の」モテナシ値
			if ( iIsGetResultParam ){
				result = result + iBase;
			}

			_txt = result.ToString();
			
			if( iIsGetResultParam == false ){
				_txt = "+" + _txt;
			}
		}
		// ボス時「*」処理
		else {
			// This branch ignores iIsGetResultParam, so it never adds a plus sign.
			float baseWithBonus = (iBase + iMotenashiBonus);
			float bonusFactor = iBonusRate * 1f / 10000f;
			
			int _value = (int)(baseWithBonus * bonusFactor);
			
			result = _value;
			
			_txt = result.ToString();
		}
		
		
		
		
		return _txt;
	}
	
	// サムネイル読み込み前の初期化
	private void resetThumbnail()
	{
		// Shows the placeholder again so that OnAssetLoaded can hide it after the next icon load.
		thumbnailBase.SetActive(true);
	}

	// もてなしアバター読み込み完了時
	public void OnAssetLoaded(bool success, UnityEngine.Object obj)
	{
		// On a failed load the placeholder stays visible.
		if (!success)
		{
			return;
		}
		thumbnailBase.SetActive(false);
	}
	
	// ボス時ブースト倍率表示
	private string getRateTxt(int iBonusRate)
	{
		// Uses the same additive or multiplicative split over Motenashi alone: 200 at rate 12000
		// gives 240, and at rate 30 gives 230.
		NetLog.Log.d( new string[]{"getRateTxt:::itemLabor.Motenashi=" + itemLabor.Motenashi.ToString()} );
		string _txt = string.Empty;
		
		if( iBonusRate < 10000 ){
			int _value = itemLabor.Motenashi + iBonusRate;
			_txt = _value.ToString();
		}
		else {
			_txt = ((int)(itemLabor.Motenashi * iBonusRate * 0.0001)).ToString();
		}
		
		NetLog.Log.d( new string[]{"getRateTxt("+iBonusRate.ToString()+")="+_txt} );
		return _txt;
	}

}
