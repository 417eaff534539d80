/*
 * Confirms and performs deletion of one learned skill. Initialize stores the skill and fills the
 * prompt, OnDelete sends a single delete request, and APIEventHandler handles the success
 * callback. On success it clears all dialogs and broadcasts "PresentBoxReceived" to the current
 * scene. It then sets SkillId to "0" on every matching skill in the cached labor list.
 */
using UnityEngine;

public class DialogDeleteSkill :  MonoBehaviour,APIBase.IAPIBaseEventHandler{

	public UILabel description;
	public long instanceId;

	/// <summary>
	/// Set on the first OnDelete and never cleared in this class, so later taps send nothing.
	/// </summary>
	private bool isBusy=false;	
	private ItemLaborSkill skill;
	
	// Use this for initialization
	public void Initialize(ItemLaborSkill itemLaborSkill){
		skill = itemLaborSkill;
		description.text = "習得スキル\n" + "[FF0000]" + itemLaborSkill.ItemName + "[-]" + "\nを削除してよろしいですか？\n\n※削除したスキルは、復元できませんのでご注意ください。";
	}

	/// <summary>
	/// 削除ボタン
	/// </summary>
	public void OnDelete(){
		if(!isBusy){
			APIDeleteConsumableSkill.Exec(this,skill.laborInstanceId,skill.InstanceId.ToString());
			isBusy=true;
		}
	}

	/// <summary>
	/// Closeボタン。単にダイアログを閉じる
	/// </summary>
	public void OnClose(){

        DialogManager.Instance.Hide(this, null);	//DialogManagerから削除
	}
	
	public void APIEventHandler (APIBase iSender, bool iSuccess)
	{
		if(iSuccess && iSender is APIDeleteConsumableSkill){
			DialogManager.Instance.Clear();

			Loader.Instance.CurrentScene.BroadcastMessage("PresentBoxReceived",SendMessageOptions.DontRequireReceiver);
			//スキルを舞持ちから消す。InstanceはAPIから取って来れる
			for(int i=0; i<APILaborAllLaborInfoWithSkill.LaborItems.Length; i++){
				// The labor ids in the cache are strings, so they are parsed to compare with the
				// numeric id; a non-numeric id makes Int64.Parse throw.
				if(System.Int64.Parse( APILaborAllLaborInfoWithSkill.LaborItems[i].InstanceId) ==  APIDeleteConsumableSkill.InstanceId){//labor ID が消したラボと一致した時
					for(int j=0;j<APILaborAllLaborInfoWithSkill.LaborItems[i].SkillItems.Length;j++){
						if(APILaborAllLaborInfoWithSkill.LaborItems[i].SkillItems[j].InstanceId==APIDeleteConsumableSkill.CSkillInsId){
							// The entry is overwritten in place rather than removed, so the
							// SkillItems array keeps its length and slot positions.
							APILaborAllLaborInfoWithSkill.LaborItems[i].SkillItems[j].SkillId="0";
						}
					}
				}
			}//ここまで
		}
	}	
}
