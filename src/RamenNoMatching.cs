/*
 * Fills a panel with the event period from millisecond timestamps and a waiting message while
 * APITowerGetEvent.EndDate is after server-adjusted now, otherwise an ended message, then loads a
 * banner with no callback.
 */
using UnityEngine;

public class RamenNoMatching : MonoBehaviour
{
	public GameObject attachBanner;

	public UILabel infoLabel;
	public UILabel matchingLabel;
	public UILabel descriptionLabel;

	public void Initialize()
	{
		infoLabel.text = "開催期間" + SGUtils.GetDateStrMonthDayHourMinutesByMilliSeconds(APITowerGetStatus.BeginLong) + "～" +
			SGUtils.GetDateStrMonthDayHourMinutesByMilliSeconds(APITowerGetStatus.EndLong);

		// イベント終了
		if (APITowerGetEvent.EndDate > APIBase.GetEpochMillsAdjustServer())
		{
			matchingLabel.text = "●現在マッチング中●\nマッチング完了までお待ちください";
			descriptionLabel.text = "";
		}
		else
		{
			matchingLabel.text = "";
			descriptionLabel.text = "イベントは終了しました。";
		}

		// バナーロード
		TextureLoader.LoadTexture(attachBanner, URLs.ResURL + "imagedata/ramentower/img/tower_nomatching_img.png", null, 1, true);
	}
}
