/*
 * Shows the dialog that lists the prizes from the boss ranking. Show loads the prefab from
 * Resources, hooks up a voice line to play once the dialog is shown, and hands the dialog to
 * DialogManager. Start then fills the count labels from the static APIBossRecvPrize values. It
 * lays out the rewards and then the special rewards in a two-column grid, and shows the no-bonus
 * label only when both counts are zero.
 */
using UnityEngine;


/*
 * ボス役立ち度ランキングでもらえるプレゼント表示ダイアログに使うスクリプト.
 */
public class DialogBossReceivedPrize : MonoBehaviour {
	public static void Show ()
	{
		GameObject dialog = UnityEngine.Object.Instantiate(Resources.Load("BossReceivedPrizeDialog")) as GameObject;
		dialog.GetComponent<BaseDialog>().OnShownDialog = DialogBossReceivedPrize.PlayVoice;
		DialogManager.Instance.Show(null, dialog, null, 13, false);
	}
	
	private static void PlayVoice()
	{
		Loader.Instance.voiceLoader.Play("MOTENASHI_MANZOKU");
	}
		
    void Start ()
    {		
       initializeDialog();
    }
	
    void Update ()
    {
		
    }
	
    void OnClickCloseButton() 
	{
		DialogManager.Instance.Hide(this, null);
    }
	
	
	//=========================================================
	//	 ダイアログの情報初期化
	//********************************************************/
    void initializeDialog() 
	{
//アタック報酬数
SGUtils.FindRecursive(gameObject, "Num_Get").GetComponent<UILabel>().text = APIBossRecvPrize.GacahP.ToString();
//持ってるガチャ数
SGUtils.FindRecursive(gameObject, "Num_Current").GetComponent<UILabel>().text = APIBossRecvPrize.CurGachaP.ToString();
			
//溢れた数
SGUtils.FindRecursive(gameObject, "Num_Total").GetComponent<UILabel>().text = APIBossRecvPrize.CurManzkPt.ToString();
// 報酬数
GameObject attachGacha = SGUtils.FindRecursive(gameObject, "Attach_Gacha");
SGUtils.DestroyChildren(attachGacha);

GameObject labelNoBonus = SGUtils.FindRecursive(gameObject, "Label_NoBonus");






		//ガチャ追加
		int totalCnt = APIBossRecvPrize.RewardNum + APIBossRecvPrize.SpecialRewardNum;

		// The no-bonus label shows only when both reward counts are zero.
		labelNoBonus.SetActive(totalCnt == 0);
		if (totalCnt > 0) {

			//お土産をレイアウト（２列分配置する）
			int index = 0;
			// Both loops share index, so the special rewards continue the grid right after the
			// normal rewards. Rewards and SpecialRewards must hold at least RewardNum and
			// SpecialRewardNum entries.
			for (int i = 0; i < APIBossRecvPrize.RewardNum; i++) {
				APIBossRecvPrize.Reward reward = APIBossRecvPrize.Rewards[i];
				addItem(index, attachGacha, reward.TypeId, reward.ItemId, reward.Num);
				index++;
			}

			//特典をレイアウト（２列分配置する）
			for (int i = 0; i < APIBossRecvPrize.SpecialRewardNum; i++) {
				APIBossRecvPrize.SpecialReward s = APIBossRecvPrize.SpecialRewards[i];
				addItem(index, attachGacha, s.TypeId, s.ItemId, s.Num);
				index++;
			}
	

		}

		SoundManager.PlaySE ("se44");

	}
	
	private void addItem(int index, GameObject attachGacha, string typeID, string itemID, int num) {
		// Even indexes go to the left column and odd ones to the right, and each pair moves one
		// row down: index 3 gives x 150, y -240, and index 4 gives x -150, y -480.
		float x = index % 2 == 0 ? -150 : 150;
		float y = (index/2) * (-240);
		ViewItemGachaItemN.Show(attachGacha, x, y, typeID, itemID, num, false);
	}

	
}
