using UnityEngine;

/// <summary>
/// Row in the training material grid. A tap selects the staff member as material or, when already
/// selected, takes it back; the number shows its place in LaborTraining's selection.
/// </summary>
public class SelectLaborUnit : MonoBehaviour
{
	public UILabel mName;
	public UILabel mAbility;
	public UILabel mMotenashi;
	public UILabel mLevel;
	public UILabel mMaxLevel;
	public UISprite mAttendance;
	public GameObject mIconObj;
	public GameObject mLevelMax;
	public UIFilledSprite mExpGauge;
	public GameObject mSelectNumObj;
	public UILabel mSelectNum;

	public GameObject[] mRarity = new GameObject[7];
	public GameObject[] mAttribute = new GameObject[5];

	public ItemLabor mItemLabor;

	public void Initialize(ItemLabor itemLabor)
	{
		mItemLabor = itemLabor;

		for (int i = 0; i < mRarity.Length; i++) {
			mRarity[i].SetActive(false);
		}
		for (int i = 0; i < mAttribute.Length; i++) {
			mAttribute[i].SetActive(false);
		}

		if (itemLabor.ItemName.Length > 6) {
			mName.text = itemLabor.ItemName.Insert(6, "\n");
		} else mName.text = itemLabor.ItemName;
		mName.text = SGUtils.GetTrimmingText(mName.text, 28, "…");
		mRarity[itemLabor.Rarity - 1].SetActive(true);
		mAttribute[itemLabor.Attribute - 1].SetActive(true);
		mAbility.text = itemLabor.Ability.ToString();
		mMotenashi.text = itemLabor.Motenashi.ToString();
		mLevel.text = itemLabor.level.ToString();
		mMaxLevel.text = itemLabor.maxLevel.ToString();

		TextureLoader.LoadTexture(mIconObj, itemLabor.IconURL);

		mExpGauge.fillAmount = (float)itemLabor.baseExp / (float)itemLabor.nextExp;
		mLevelMax.SetActive(itemLabor.isMaxLevel);
		mAttendance.gameObject.SetActive(LaborTraining.mInstance.mWorkList.Contains(mItemLabor.InstanceId));

		ShowSelectNum();
	}

	private void ShowSelectNum()
	{
		int num = LaborTraining.mInstance.SelectCount(mItemLabor);
		mSelectNumObj.SetActive(num > 0);
		mSelectNum.text = num.ToString();
	}

	private void PushUnit()
	{
		if (LaborTraining.mInstance.CheckSelect(mItemLabor.InstanceId)) {
			LaborTraining.mInstance.TrainingLaborDelete(mItemLabor);
		} else if (LaborTraining.mInstance.Addable()) {
			LaborTraining.mInstance.TrainingLaborSelect(gameObject);
		}
	}

	/// <summary>
	/// Taking back a selection moves the later ones up, so every row refreshes its number here.
	/// </summary>
	void Update()
	{
		if (mItemLabor != null) {
			ShowSelectNum();
		}
		// なんかちょくちょくzが+になるので対応。
		if (this.gameObject.transform.localPosition.z > 0) {
			Vector3 pos = this.gameObject.transform.localPosition;
			pos.z = 0;
			this.gameObject.transform.localPosition = pos;
		}
	}
}
