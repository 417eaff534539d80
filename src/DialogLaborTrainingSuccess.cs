/*
 * Plays out the result of a training run. The before and after values come from static fields on
 * APILaborTrainingLabor, and the experience gauge is the x scale of mGaugeObj, where full equals
 * EXP_GAUGE_SCALE_X. Initilalize sets the before values and the starting gauge, updates the
 * matching work slots when the level rose, and then queues one iTween scale per segment, each one
 * second after the previous. LevelUp resets the gauge and raises the shown level by one.
 * AnimationEnd, reached through skip or back, stops the tweens and writes the final values, and
 * closing ends the training on LaborTraining.mInstance.
 */
using UnityEngine;

/// <summary>
/// バイトの強化をする時のダイアログです。
/// </summary>
public class DialogLaborTrainingSuccess : BaseDialog
{
	public const float EXP_SPEED = 0.01f;
	/// <summary>
	/// Gauge x scale when the bar is full; partial fills multiply it by a fraction.
	/// </summary>
	public const float EXP_GAUGE_SCALE_X = 332f;
	public GameObject mTrainingLaborIconPrefab;
	public GameObject mSkipButton;
	public GameObject mResultObj;
	public GameObject mLevelUpObj;
	public GameObject mAvatorRoot;
	public GameObject mLevelObj;
	public GameObject mGaugeObj;
	public UILabel mBeforeLevelLabel;
	public UILabel mAfterLevelLabel;
	public UILabel mBeforeAbilityLabel;
	public UILabel mAfterAbilityLabel;
	public UILabel mBeforeMotenashiLabel;
	public UILabel mAfterMotenashiLabel;
	public UILabel mResultLabel;
	public UILabel mMaxLevel;
	public UILabel mBaseLevel;
	public GameObject mBaseMaxLevelObj;
	public UISprite mRaritySp;
	public UISprite mAttributeSp;

	/// <summary>
	/// Level currently shown during the animation. It starts at BeforeLevel and rises by one on
	/// each LevelUp.
	/// </summary>
	private int mNowLevel;
	private float mExpPoint;

	public static GameObject Show()
	{
		GameObject dialog = Instantiate (Resources.Load ("DialogLaborTrainingSuccess")) as GameObject;
		
		dialog.GetComponent<DialogLaborTrainingSuccess> ().Initilalize (LaborTraining.mInstance.mBaseItemLabor);
		DialogManager.Instance.Show (null, dialog);
		return dialog;
	}

	public void Initilalize(ItemLabor itemLabor)
	{
		mBaseLevel.text = APILaborTrainingLabor.BeforeLevel.ToString();
		mBaseMaxLevelObj.SetActive(false);

		mBeforeLevelLabel.text = APILaborTrainingLabor.BeforeLevel.ToString();
		mBeforeAbilityLabel.text = APILaborTrainingLabor.BLService.ToString();
		mBeforeMotenashiLabel.text = APILaborTrainingLabor.BLMotenashi.ToString();

		mLevelObj.SetActive(false);
		mNowLevel = APILaborTrainingLabor.BeforeLevel;
		mMaxLevel.text = itemLabor.maxLevel.ToString();
		float gaugeScale = 0;
		
		// The starting width is 332 times baseExp/nextExp, so baseExp 50 with nextExp 100 gives
		// 166. A ratio of exactly 0 uses a scale of 1 rather than 0.
		if(((float)LaborTraining.mInstance.mBaseItemLabor.baseExp/(float)LaborTraining.mInstance.mBaseItemLabor.nextExp) != 0)
		{
			gaugeScale = EXP_GAUGE_SCALE_X * ((float)LaborTraining.mInstance.mBaseItemLabor.baseExp/(float)LaborTraining.mInstance.mBaseItemLabor.nextExp);
		}
		else
		{
			gaugeScale = 1;
		}
		mGaugeObj.transform.localScale = new Vector3(gaugeScale, mGaugeObj.transform.localScale.y, mGaugeObj.transform.localScale.z);
		mGaugeObj.GetComponent<LaborTrainingGaugeAnimation>().Initilalize(gameObject);

		mRaritySp.spriteName = "kyo_icon_rare" + itemLabor.Rarity.ToString();
		mAttributeSp.spriteName = "kyo_attribute_l" + itemLabor.Attribute.ToString();

		GameObject avatarRoot = mAvatorRoot;
		Root root = avatarRoot.GetComponent<Root>();
		AvatarBuilder.GetLaborAvatar (root, itemLabor.ItemId, delegate(Avatar iAvatar, bool iSuccess) {
			if(iSuccess) {
				iAvatar.Scale = 1.4f;
				iAvatar.SetFace("R");
				iAvatar.SetActDir(Avatar.ACT_STAND, Avatar.DIR_FRONT);
				Avatar.ScaleAndOffset( iAvatar, itemLabor.OffsetX, itemLabor.OffsetY, itemLabor.Scale );
			}
		});

		int count = 0;
		float AfterScale = 0f;
		// Target fill after training. A NextExp of 0 counts as a full bar.
		if (APILaborTrainingLabor.NextExp != 0){
			AfterScale = (float)APILaborTrainingLabor.BaseExp/ (float)APILaborTrainingLabor.NextExp;
		}else{
			AfterScale = 1f;
		}
		// count is the number of tween segments. With a level gain that reaches max, there is one
		// per level gained. With a gain below max, there is one more, so 3 to 5 gives 3: two full
		// fills, then a fill to AfterScale. With no gain, count is 1.
		if (APILaborTrainingLabor.AfterLevel - APILaborTrainingLabor.BeforeLevel > 0) {
			if ( APILaborTrainingLabor.IsMaxLevel ){
				count = APILaborTrainingLabor.AfterLevel - APILaborTrainingLabor.BeforeLevel ;
			}else{
				count = APILaborTrainingLabor.AfterLevel - APILaborTrainingLabor.BeforeLevel +1;
			}
			// Every work slot holding this instance receives the new level, hospitality and
			// service values.
			for(int i=0; i< StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; i++)
			{
				if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].InstanceId == itemLabor.InstanceId)
				{
					StatusAccessor.Status.MyStatus.LaborWorkSlot[i].UpdateLaborSlot(APILaborTrainingLabor.AfterLevel, APILaborTrainingLabor.ALMotenashi, APILaborTrainingLabor.ALService);
				}
			}
		}else{
			count = 1;
		}
		// All tweens are queued now with delays of 0, 1, 2… seconds and a length of 0.7 s each.
		// Every segment but the last fills to full and sends "OnLevelUp"; the last fills to
		// AfterScale and sends "OnFinised".
		for (int i = 0; i < count; i++) {
			if( i == count -1 ) iTween.ScaleTo(mGaugeObj, iTween.Hash("time", 0.7f, "delay", 1f*i, "x", EXP_GAUGE_SCALE_X * AfterScale, "easetype", iTween.EaseType.easeOutSine, "oncomplete", "OnFinised"));
			else iTween.ScaleTo(mGaugeObj, iTween.Hash("time", 0.7f, "delay", 1f*i, "x", EXP_GAUGE_SCALE_X, "easetype", iTween.EaseType.easeOutSine,"oncomplete", "OnLevelUp"));
		}
	}


	private void PushSkip()
	{
		AnimationEnd();
	}

	public void AnimationEnd()
	{
		mResultObj.SetActive(true);
		mSkipButton.SetActive(false);
		mBaseLevel.text = APILaborTrainingLabor.AfterLevel.ToString();

		mAfterLevelLabel.text = APILaborTrainingLabor.AfterLevel.ToString();
		mAfterAbilityLabel.text = APILaborTrainingLabor.ALService.ToString();
		mAfterMotenashiLabel.text = APILaborTrainingLabor.ALMotenashi.ToString();

		iTween.Stop(mGaugeObj);
		// The level display is turned on here too, so a skip made before any LevelUp still shows
		// it.
		if (APILaborTrainingLabor.IsLevelUp && !mLevelObj.activeSelf){
			mLevelObj.SetActive(true);
		}

		// At max level, the gauge is forced full and the level turns red with the max marker
		// shown. Otherwise, the gauge is set to the final fraction.
		if (APILaborTrainingLabor.IsMaxLevel) {
			mLevelUpObj.SetActive(true);
			mLevelUpObj.GetComponent<TweenPosition>().Reset();
			mLevelUpObj.GetComponent<TweenPosition>().Play(true);
			mBaseLevel.color = new Color(1,0,0);
			mBaseMaxLevelObj.SetActive(true);
			mGaugeObj.transform.localScale = new Vector3(EXP_GAUGE_SCALE_X, mGaugeObj.transform.localScale.y, mGaugeObj.transform.localScale.z);
		} else {
			mGaugeObj.transform.localScale = new Vector3(EXP_GAUGE_SCALE_X*((float)APILaborTrainingLabor.BaseExp/(float)APILaborTrainingLabor.NextExp),
			                                             mGaugeObj.transform.localScale.y, mGaugeObj.transform.localScale.z);
		}
	}

	private void OnClose()
	{
		DialogManager.Instance.Hide(this, null);
		LaborTraining.mInstance.TrainingEnd();

	}
	
	private void LevelUpTweenEnd()
	{
		mLevelUpObj.SetActive(false);
	}

	public void LevelUp()
	{
		if(!mLevelObj.activeSelf)
		{
			mLevelObj.SetActive(true);
		}
		// The gauge drops to 0.1 so that the next queued segment fills from nearly empty.
		mGaugeObj.transform.localScale = new Vector3(0.1f, mGaugeObj.transform.localScale.y, mGaugeObj.transform.localScale.z);
		mResultLabel.text = "バイトの能力値がアップしたよ。";	
		mNowLevel += 1;
		mAfterLevelLabel.text = mNowLevel.ToString();

		mLevelUpObj.SetActive(true);
		mLevelUpObj.GetComponent<TweenPosition>().Reset();
		mLevelUpObj.GetComponent<TweenPosition>().Play(true);
	}

	/// <summary>
	/// While the skip button is visible, back acts as skip; after that, it closes the dialog the
	/// same way OnClose does.
	/// </summary>
	public override void PressBack() {
		if(mSkipButton.activeSelf)
		{
			PushSkip();
		}
		else
		{
			DialogManager.Instance.Hide(this, null);
			LaborTraining.mInstance.TrainingEnd();
		}
	}
}
