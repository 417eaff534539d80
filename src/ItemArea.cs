using System.Collections.Generic;

/// <summary>
/// An area of the training (修行の地方) with its prefectures. It is shown from AreaOpen until
/// AreaClose, and its event (キャンペーン) runs from CStart until CEnd.
/// </summary>
public class ItemArea
{
	public ItemArea(APITrainingGetSyugyoMaster.Area iArea)
	{
		Id = iArea.AreaId;
		AreaName = iArea.AreaName;
		BeginnersPrefId = iArea.BeginnersPrefId;
		Open = iArea.AreaOpen;
		CStart = iArea.AreaCstart;
		CEnd = iArea.AreaCend;
		Close = iArea.AreaClose;
		Prefectures = new List<ItemPrefecture>();
	}

	public string Id { get; private set; }
	public string AreaName { get; private set; }
	// 初心者県、"0" は無し
	public string BeginnersPrefId { get; private set; }
	public long Open { get; private set; }
	public long CStart { get; private set; }
	public long CEnd { get; private set; }
	public long Close { get; private set; }

	public List<ItemPrefecture> Prefectures { get; private set; }

	// 進捗 (APITrainingGetUserSyugyoStatus)
	public int PrefectureClearCount { get; set; }
	public int PrefectureCompClearCount { get; set; }
	public bool IsClear { get; set; }
	public bool IsCompClear { get; set; }

	// 並盛・大盛クリアした県の数
	public int ClearCount
	{
		get { return Prefectures.FindAll(pref => pref.IsClear).Count; }
	}

	public int CompClearCount
	{
		get { return Prefectures.FindAll(pref => pref.IsCompClear).Count; }
	}

	public bool GetIsOpened()
	{
		long now = APIBase.GetEpochMillsAdjustServer();
		return Open <= now && now < Close;
	}

	public bool GetIsEventing()
	{
		long now = APIBase.GetEpochMillsAdjustServer();
		return CStart <= now && now < CEnd;
	}
}
