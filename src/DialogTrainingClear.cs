/*
 * Shows one training clear as a ribbon dialog queued by DialogManager. Show stores the area,
 * prefecture and training ids and the DialogType, then initializeDialog lights the matching title,
 * fills the run title and message and sets the reward item. When the dialog is shown, PlayVoice
 * maps the DialogType to a VoiceLoader place id and plays it.
 */
using UnityEngine;

/// <summary>
/// Shows one clear from APITrainingGetClearedSyugyoList: the title of its kind, the run's title,
/// the clear message and the reward item. Once shown it plays the voice for its kind; VoiceLoader
/// reads the ids of the current dialog to pick it.
/// </summary>
public class DialogTrainingClear : BaseDialog
{
	/// <summary>
	/// The order matters: initializeDialog compares each value's index with the titles array, so
	/// the enum and the titles must stay in step.
	/// </summary>
	public enum DialogType
	{
		SYUGYO_CLEAR,
		NAMIMORI_CLEAR,
		OOMORI_CLEAR,
		AREA_CLEAR,
		AREA_COMP,
		CAMPAIGN_AREA_CLEAR,
		CAMPAIGN_AREA_COMP,
		ZENKOKU_SEIHA,
		ALL_ZENKOKU_SEIHA,
	}

	/// <summary>
	/// One title per DialogType, in its order.
	/// </summary>
	public GameObject[] titles;
	public UILabel seqTitleLabel;
	public UILabel messageLabel;
	public ItemGetPanel itemGetPanel;

	public string areaId;
	public string prefectureId;
	public string trainingId;

	private DialogType dialogType_;

	public static GameObject Show(string iAreaId, string iPrefId, string iTypeId, string iItemId, int iCount, bool iIsNew, DialogType iDialogType, string iSeqTitle, string iMessage, string iTrainingId)
	{
		GameObject dlg = Instantiater.Create("DialogTrainingClear");
		if (dlg != null)
		{
			DialogTrainingClear dialog = dlg.GetComponent<DialogTrainingClear>();
			dialog.areaId = iAreaId;
			dialog.prefectureId = iPrefId;
			dialog.trainingId = iTrainingId;
			dialog.dialogType_ = iDialogType;
			dialog.hasRibbon = true;
			// PlayVoice runs as the OnShownDialog callback, so the voice starts once the dialog is
			// shown rather than when it is created.
			dialog.OnShownDialog = dialog.PlayVoice;
			dialog.initializeDialog(iTypeId, iItemId, iCount, iIsNew, iSeqTitle, iMessage);
			DialogManager.Instance.Show(null, dlg);
		}
		return dlg;
	}

	private void initializeDialog(string iTypeId, string iItemId, int iCount, bool iIsNew, string iSeqTitle, string iMessage)
	{
		for (int i = 0; i < titles.Length; i++)
		{
			titles[i].SetActive(i == (int)dialogType_);
		}
		seqTitleLabel.text = iSeqTitle;
		// Messages carry a literal backslash-n; this turns each into a real line break, so "A\nB"
		// becomes two lines.
		messageLabel.text = iMessage.Replace("\\n", "\n");
		itemGetPanel.SetItemEx(iTypeId, iItemId, iCount, iIsNew);
	}

	private void PlayVoice()
	{
		string placeId;
		switch (dialogType_)
		{
			case DialogType.SYUGYO_CLEAR:		placeId = VoiceLoader.TRAINING_CLEAR; break;
			case DialogType.NAMIMORI_CLEAR:		placeId = VoiceLoader.PREF_NAMIMORI_CLEAR; break;
			case DialogType.OOMORI_CLEAR:		placeId = VoiceLoader.PREF_OOMORI_CLEAR; break;
			case DialogType.AREA_CLEAR:			placeId = VoiceLoader.AREA_NAMIMORI_CLEAR; break;
			case DialogType.AREA_COMP:			placeId = VoiceLoader.AREA_OOMORI_CLEAR; break;
			case DialogType.CAMPAIGN_AREA_CLEAR:	placeId = VoiceLoader.TIME_LIMIT_NAMIMORI_CLEAR; break;
			case DialogType.CAMPAIGN_AREA_COMP:	placeId = VoiceLoader.TIME_LIMIT_OOMORI_CLEAR; break;
			case DialogType.ZENKOKU_SEIHA:		placeId = VoiceLoader.TRAINING_ZENKOKU_SEIHA; break;
			// ALL_ZENKOKU_SEIHA and any value outside the enum fall through to this voice.
			default:							placeId = VoiceLoader.TRAINING_ALL_ZENKOKU_SEIHA; break;
		}
		Loader.Instance.voiceLoader.Play(placeId);
	}

	private void OnClickCloseButton()
	{
		DialogManager.Instance.Hide(this);
	}
}
