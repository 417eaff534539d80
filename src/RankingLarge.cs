/*
 * Shows a prefecture ranking for training: on show it reads the selected area from the training
 * status and the prefecture id from the packet, then requests the ranking for that pair. When the
 * request succeeds, InitRanking loads the area and prefecture images, fills the header and the
 * info text, and copies the rows into RankingLargeAdapter.
 */
using UnityEngine;

public class RankingLarge : SceneController, APIBase.IAPIBaseEventHandler
{
	private string mAreaID;
	private string mPrefectureID;
	
	public GameObject mAttachmentArea;
	public GameObject mAttachmentPrefecture;
	
	public UILabel mUserNameLabel;
	public UILabel mUserRankLabel;
	
	public RankingLargeAdapter mAdapter;
	
	public UILabel mMessageLabel;
	
	public UILabel mRankingInfoLabel;
	
	public UIDragPanelContents mDragField;
	
	protected override string GetSoundName()
	{
		return "bgm06_system";
	}
	
	public override void OnShowScene(RamenPacket packet)
	{
		ItemArea tArea = StatusAccessor.Status.TrainingStatus.GetSelectedArea();
		mAreaID = tArea.Id;
		// Without a "prefecture_id" entry in the packet, prefecture "1" is requested.
		mPrefectureID = packet.GetStringValue("prefecture_id", "1");
		
		APITrainingGetPrefRanking.Exec(this, StatusAccessor.Status.TrainingStatus.SeqID, mPrefectureID);
		Transition.Hide(0L);
	}
	
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (iSender is APITrainingGetPrefRanking)
		{
			if (iSuccess)
			{
				InitRanking();
				Transition.Hide(0L);
			}
		}
	}
	
	public void InitRanking()
	{
		// The area image is pivoted right and the prefecture image left, both at the local origin
		// of their attachments, so each lines up against its attachment point.
		SGUtils.DestoroyChildrenAndLoadTexture(mAttachmentArea, URLs.TrainingURL + "area/a_"+mAreaID+".png", SetAreaObject);
		SGUtils.DestoroyChildrenAndLoadTexture(mAttachmentPrefecture, URLs.TrainingURL + "prefecture/p_"+mPrefectureID+".png", SetPrefectureObject);
		
		mRankingInfoLabel.text = "各"+TrainingManager.Instance.GetPrefectureUnit()+"ごとの大盛クリアユーザー達成順上位 100人\n(午前5時更新)";
		
		mUserNameLabel.text = StatusAccessor.Status.MyStatus.NickName;
		
		// An own rank of 0 leaves the rank label blank; for example 7 shows "7位".
		if(APITrainingGetPrefRanking.OwnRank == 0)
		{
			mUserRankLabel.text = string.Empty;
		}
		else
		{
			mUserRankLabel.text = APITrainingGetPrefRanking.OwnRank.ToString()+"位";
		}
		
		mAdapter.ReloadItems();
		
		if(APITrainingGetPrefRanking.RankingItems.Length == 0)
		{
			mMessageLabel.text = "ランキングがありません。";
		}
		else
		{
			for (int i = 0; i < APITrainingGetPrefRanking.RankingItems.Length; i++)
			{
				mAdapter.items.Add(APITrainingGetPrefRanking.RankingItems[i]);
			}
			
			// With fewer than 10 rows the drag field loses its panel, so dragging no longer
			// scrolls the list.
			if(APITrainingGetPrefRanking.RankingItems.Length < 10)
			{
				mDragField.draggablePanel = null;
			}
		}
	}
	
	public void OnClose()
	{
		RemoveSelf(new RamenPacket(string.Empty));
	}
	
	private void SetAreaObject(bool iSuccess, Object iObject)
	{
		if (iObject is GameObject)
		{
			GameObject go = iObject as GameObject;
			
			go.GetComponent<UITexture>().pivot = UIWidget.Pivot.Right;
			
			go.transform.localPosition = Vector3.zero;
		}
	}
	
	private void SetPrefectureObject(bool iSuccess, Object iObject)
	{
		if (iObject is GameObject)
		{
			GameObject go = iObject as GameObject;
			
			go.GetComponent<UITexture>().pivot = UIWidget.Pivot.Left;
			
			go.transform.localPosition = Vector3.zero;
		}
	}
}
