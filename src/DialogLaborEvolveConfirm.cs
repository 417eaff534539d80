/*
 * Builds the confirmation dialog for evolving the labor stored in
 * LaborEvolve.mInstance.mBaseItemLabor, using the branch data held statically in
 * APILaborEvolutionBranch. Show instantiates the prefab, runs Initilalize, hands the object to
 * DialogManager and records the component in the static mInstance. Initilalize fills one or two
 * branch slots, runs four checks that can disable a slot's decide button, and spawns material
 * icons under the dialog. A decide button records the chosen slot in LaborEvolve, asks for
 * confirmation through QueryDialog, and on a yes calls APILaborEvolveLabor.Exec with that branch's
 * EvolutionId. A detail button hides this dialog and opens DialogBeitInfo, whose hide callback
 * calls Show again, so a fresh confirm dialog is built and rechecked.
 */
using System.Collections;
using UnityEngine;

public class DialogLaborEvolveConfirm : MonoBehaviour
{
	/// <summary>
	/// Reassigned by every call to Show; ShowDetailEvolve1 and ShowDetailEvolve2 hide the dialog
	/// through this field rather than through this, so it must point at the current instance.
	/// </summary>
	public static DialogLaborEvolveConfirm mInstance;
	public GameObject mBaseIcon;
	/// <summary>
	/// This array and the three that follow are indexed by branch slot: slots 0 and 1 when there
	/// are two branches, only slot 0 otherwise.
	/// </summary>
	public GameObject[] mEvolveIcon;
	public UILabel[] mEvolveKinka;
	public UILabel[] mWarningLabel;
	public GameObject[] mDecideButton;
	/// <summary>
	/// Initilalize turns mEvolveWindow off and mNotEvolveWindow on only in the single-branch case;
	/// with two branches both keep their prefab state.
	/// </summary>
	public GameObject mEvolveWindow;
	public GameObject mNotEvolveWindow;
	// 進化素材アイコンのプレハブ
	public GameObject mNeedEvolveLaborIconPrefab;

	/// <summary>
	/// Initilalize runs before DialogManager.Show, so the labels, warnings and button states are
	/// set before the dialog appears; mInstance is assigned only after the dialog is shown.
	/// </summary>
	public static GameObject Show()
	{
		// インスタンス化、リソースからのロード
		GameObject dialog = Instantiate(Resources.Load(("DialogLaborEvolveConfirm"))) as GameObject;
		// 情報の更新　　
		dialog.GetComponent<DialogLaborEvolveConfirm>().Initilalize();
		// ダイアログを出す
		DialogManager.Instance.Show(null, dialog, null);
		mInstance = dialog.GetComponent<DialogLaborEvolveConfirm>();
		return dialog;
	}

	public void Initilalize(){

		mBaseIcon.GetComponent<LaborIcon>().Initialize(LaborEvolve.mInstance.mBaseItemLabor, true);
		// Only the first two branches are used, so with BranchNum 3 the third is ignored; the else
		// path reads Branchs[0] directly and therefore expects at least one branch.
		if(APILaborEvolutionBranch.BranchNum >= 2){
			// 進化先アイコンの初期化
			for(int i = 0;i < 2;i++){
				mEvolveIcon[i].GetComponent<LaborIcon>().Initialize(APILaborEvolutionBranch.Branchs[i].EvolvedLaborId, true);
				mEvolveKinka[i].text = APILaborEvolutionBranch.Branchs[i].Cost.ToString();
				// Checks run in a fixed order and only the first failing one sets the warning, so
				// a labor that lacks materials and is below max level shows just the material
				// warning. Each failure disables that slot's button; when every check passes the
				// text is cleared and the button keeps the state the prefab gave it.
				if(haveCountError(APILaborEvolutionBranch.Branchs[i])){
					mWarningLabel[i].text = "※素材が足りません";
					mDecideButton[i].GetComponent<SGButton>().isEnabled = false;
				}else if(levelError()){
					mWarningLabel[i].text = "※進化させるバイトのレベルが\n\u3000MAXになっていません。";
					mDecideButton[i].GetComponent<SGButton>().isEnabled = false;
				}else if(costError(APILaborEvolutionBranch.Branchs[i].Cost)){
					mWarningLabel[i].text = "お金が足りません。";
					mDecideButton[i].GetComponent<SGButton>().isEnabled = false;
				}else if(isWorkingError(APILaborEvolutionBranch.Branchs[i])){
					mWarningLabel[i].text = "※進化に必要なバイトが店で働いています。";
					mDecideButton[i].GetComponent<SGButton>().isEnabled = false;
				}else{
					mWarningLabel[i].text = string.Empty;
				}
				// 進化素材アイコンの初期化
				for(int j = 0;j < APILaborEvolutionBranch.Branchs[i].MaterialNum;j++){
					GameObject icon = Instantiate(mNeedEvolveLaborIconPrefab) as GameObject;
					icon.GetComponent<NeedEvolveLaborIcon>().Initialize(
						APILaborEvolutionBranch.Branchs[i].Materials[j].LaborId,
						APILaborEvolutionBranch.Branchs[i].Materials[j].RequiredNum,
						APILaborEvolutionBranch.Branchs[i].Materials[j].LaborNum);
					icon.transform.transform.parent = gameObject.transform;
					// Columns are 120 apart starting at x -245, and the second branch's row sits
					// 355 lower; for example i 1 and j 2 give x -245 + 240 = -5 and y 180 - 355 =
					// -175.
					icon.transform.localPosition = new Vector3(-245 + j * 120, 180 + i*-355, -20);
					icon.transform.localScale = new Vector3(0.9f,0.9f,1);
				}

			}
		}else{
			mEvolveIcon[0].GetComponent<LaborIcon>().Initialize(APILaborEvolutionBranch.Branchs[0].EvolvedLaborId, true);
			mEvolveKinka[0].text = APILaborEvolutionBranch.Branchs[0].Cost.ToString();
			if(haveCountError(APILaborEvolutionBranch.Branchs[0])){
				mWarningLabel[0].text = "※素材が足りません";
				mDecideButton[0].GetComponent<SGButton>().isEnabled = false;
			}else if(levelError()){
				mWarningLabel[0].text = "※進化させるバイトのレベルが\n\u3000MAXになっていません。";
				mDecideButton[0].GetComponent<SGButton>().isEnabled = false;
			}else if(costError(APILaborEvolutionBranch.Branchs[0].Cost)){
				mWarningLabel[0].text = "お金が足りません。";
				mDecideButton[0].GetComponent<SGButton>().isEnabled = false;
			}else if(isWorkingError(APILaborEvolutionBranch.Branchs[0])){
				mWarningLabel[0].text = "※進化に必要なバイトが店で働いています。";
				mDecideButton[0].GetComponent<SGButton>().isEnabled = false;
			}else{
				mWarningLabel[0].text = string.Empty;
			}
			// 進化素材アイコンの初期化
			for(int j = 0;j < APILaborEvolutionBranch.Branchs[0].MaterialNum;j++){
				GameObject icon = Instantiate(mNeedEvolveLaborIconPrefab) as GameObject;
				icon.GetComponent<NeedEvolveLaborIcon>().Initialize(
					APILaborEvolutionBranch.Branchs[0].Materials[j].LaborId,
					APILaborEvolutionBranch.Branchs[0].Materials[j].RequiredNum,
					APILaborEvolutionBranch.Branchs[0].Materials[j].LaborNum);
				icon.transform.transform.parent = gameObject.transform;
				// The single-branch layout reuses the first row's y of 180.
				icon.transform.localPosition = new Vector3(-245 + j * 120, 180, -20);
				icon.transform.localScale = new Vector3(0.9f,0.9f,1);
			}
			mEvolveWindow.SetActive(false);
			mNotEvolveWindow.SetActive(true);
		}
	}

	// 進化1決定ボタン押下
	void PushDecide1(){
		// The confirm dialog is hidden before QueryDialog opens, so only the question is on
		// screen.
		DialogManager.Instance.Hide(this);

		// The chosen slot is recorded before the answer arrives, so it stays set even when the
		// player answers no.
		LaborEvolve.mInstance.mSelectEvolutionId = 0;
		QueryDialog.Show("こいつを\n進化させるのか？\n[FF0000]※素材で選んだバイトは\nなくなります", (bool iPositive) => {
			// On a no answer the callback does nothing, and no evolve request is sent.
			if (iPositive) {
				// 進化実際処理をおこなう
				APILaborEvolveLabor.Exec(LaborEvolve.mInstance,LaborEvolve.mInstance.mBaseItemLabor.InstanceId
					,APILaborEvolutionBranch.Branchs[0].EvolutionId);
				DialogManager.Instance.Hide(this);
			}
			return;
		}, true);
	}
	// 進化2決定ボタン押下
	void PushDecide2(){
		DialogManager.Instance.Hide(this);
		
		// Same flow as PushDecide1, but for slot 1 and Branchs[1].
		LaborEvolve.mInstance.mSelectEvolutionId = 1;
		QueryDialog.Show("こいつを\n進化させるのか？\n[FF0000]※素材で選んだバイトは\nなくなります", (bool iPositive) => {
			if (iPositive) {
				// 進化実際処理をおこなう
				APILaborEvolveLabor.Exec(LaborEvolve.mInstance,LaborEvolve.mInstance.mBaseItemLabor.InstanceId
				                          ,APILaborEvolutionBranch.Branchs[1].EvolutionId);
				DialogManager.Instance.Hide(this);
			}
			return;
		}, true);
	}

	/// <summary>
	/// Hides the dialog without touching mSelectEvolutionId or sending any request.
	/// </summary>
	void PushClose()
	{
		DialogManager.Instance.Hide(this);
	}
	// 素材のladorのエラー
	public bool haveCountError(APILaborEvolutionBranch.Branch branch){
		for(int i = 0;i < branch.MaterialNum;i++){
			if(branch.Materials[i].RequiredNum > branch.Materials[i].LaborNum){
				return true;
			}
		}
		return false;
	}	

	// プレイヤーのお金が足りない
	public bool costError(int cost){
		// Gold is cast to int, and a cost equal to the gold held passes, so cost 500 with 500 gold
		// returns false.
		int own = (int)StatusAccessor.Status.MyStatus.Gold;
		if(cost > own){
			return true;
		}
		return false;
	}

	// レベルが足りない
	public bool levelError(){
		// Depends only on the base labor, so both branch slots get the same result.
		return !(LaborEvolve.mInstance.mBaseItemLabor.isMaxLevel);
	}

	// 素材のlaborが働いている
	public bool isWorkingError(APILaborEvolutionBranch.Branch branch){
		// Compares each material's LaborId against the ItemId of every work slot, so any working
		// labor with that item id blocks the branch, whichever instance it is.
		for(int i =0;i < branch.Materials.Length;i++){
			for(int j = 0;j < StatusAccessor.Status.MyStatus.LaborWorkSlot.Count;j++){
				if(StatusAccessor.Status.MyStatus.LaborWorkSlot[j].ItemId == branch.Materials[i].LaborId){
					return true;
				}
			}
		}
		return false;
	}

	//  base詳細押下
	void ShowBaseDetail(){
		// Detail for the base labor taken from the player's own ItemLabor, unlike the two branch
		// details, which read master data.
		GameObject dialog = DialogManager.Instance.CreateDialog("DialogBeitInfo");

		// 情報の更新　　
		DialogBeitInfo beitInfo = dialog.GetComponent<DialogBeitInfo>();
		beitInfo.Init();
		beitInfo.Name = LaborEvolve.mInstance.mBaseItemLabor.ItemName;
		beitInfo.Ability = LaborEvolve.mInstance.mBaseItemLabor.Ability;
		beitInfo.Motenashi = LaborEvolve.mInstance.mBaseItemLabor.Motenashi;
		beitInfo.Description = LaborEvolve.mInstance.mBaseItemLabor.Description;
		beitInfo.Star.GetComponent<UISprite>().spriteName = "kyo_icon_rare" + LaborEvolve.mInstance.mBaseItemLabor.Rarity.ToString();
		beitInfo.Attribute.GetComponent<UISprite>().spriteName = "kyo_attribute_l" + LaborEvolve.mInstance.mBaseItemLabor.Attribute.ToString();
		
		// スキル群の更新、各スキル
		var skillMaster = StatusAccessor.Status.Master.LaborSkill;
		for(int i = 0;i < LaborEvolve.mInstance.mBaseItemLabor.Skills.Length;i++){
			// Skill ids with no match in the skill master are skipped, so the dialog can list
			// fewer skills than Skills holds.
			var skill = skillMaster.Find(iItemLaborSkill => iItemLaborSkill.ItemId == LaborEvolve.mInstance.mBaseItemLabor.Skills[i]);
			if (skill != null){
				beitInfo.SkillSet(skill);
			}
		}
		
		//　アバター表示
		GameObject detailAvatar = dialog.transform.FindChild("AvatarWindow").gameObject;
		Sprite detailRoot = detailAvatar.GetComponent<Root>();
		
		// The avatar is set up in a callback; scale, face, pose and offset are applied only when
		// iSuccess is true.
		AvatarBuilder.GetLaborAvatar(detailRoot,LaborEvolve.mInstance.mBaseItemLabor.ItemId,
		                             (Avatar iAvatar, bool iSuccess) =>
		                             {
			if(iSuccess)
			{
				iAvatar.Scale = 1.4f;
				iAvatar.SetFace("R");
				iAvatar.SetActDir("STAND","F");
				Avatar.ScaleAndOffset(iAvatar,LaborEvolve.mInstance.mBaseItemLabor.OffsetX, LaborEvolve.mInstance.mBaseItemLabor.OffsetY, LaborEvolve.mInstance.mBaseItemLabor.Scale);
			}	
		});
		
		// Hiding first and passing OnDetailHide means closing the detail rebuilds this confirm
		// dialog instead of restoring the hidden one.
		DialogManager.Instance.Hide(this);
		DialogManager.Instance.Show(null,dialog,OnDetailHide);

	}

	void ShowDetailEvolve1(){

		// 見せるデータを取得
		var itemMaster = StatusAccessor.Status.Master.GetItem<ItemLabor>(
			"6", APILaborEvolutionBranch.Branchs[0].EvolvedLaborId);

		// インスタンス化、リソースからのロード
		GameObject dialog = DialogManager.Instance.CreateDialog("DialogBeitInfo");

		// 情報の更新　　
		DialogBeitInfo beitInfo = dialog.GetComponent<DialogBeitInfo>();
		beitInfo.Init();
		beitInfo.Name = itemMaster.ItemName;
		beitInfo.Ability = itemMaster.Ability;
		beitInfo.Motenashi = itemMaster.Motenashi;
		beitInfo.Description = itemMaster.Description;
		beitInfo.Star.GetComponent<UISprite>().spriteName = "kyo_icon_rare" + itemMaster.Rarity.ToString();

		// The attribute here comes from LaborAbility.Attribute, while the base detail reads
		// Attribute on the labor itself.
		beitInfo.Attribute.GetComponent<UISprite>().spriteName = "kyo_attribute_l" + itemMaster.LaborAbility.Attribute.ToString();

		// スキル群の更新、各スキル
		var skillMaster = StatusAccessor.Status.Master.LaborSkill;
		for(int i = 0;i < itemMaster.Skills.Length;i++){
			var skill = skillMaster.Find(iItemLaborSkill => iItemLaborSkill.ItemId == itemMaster.Skills[i]);
			if (skill != null){
				beitInfo.SkillSet(skill);
			}
		}

		//　アバター表示
		GameObject detailAvatar = dialog.transform.FindChild("AvatarWindow").gameObject;
		Sprite detailRoot = detailAvatar.GetComponent<Root>();
		
		AvatarBuilder.GetLaborAvatar(detailRoot,itemMaster.ItemId,
		                             (Avatar iAvatar, bool iSuccess) =>
		{
			if(iSuccess)
			{
				iAvatar.Scale = 1.4f;
				iAvatar.SetFace("R");
				iAvatar.SetActDir("STAND","F");
				Avatar.ScaleAndOffset(iAvatar,itemMaster.OffsetX, itemMaster.OffsetY, itemMaster.Scale);
			}	
		});
		
		DialogManager.Instance.Hide(mInstance);
		DialogManager.Instance.Show(null,dialog,OnDetailHide);		
	}
	/// <summary>
	/// Same as ShowDetailEvolve1 but for Branchs[1]; it is reachable only when two branches exist.
	/// </summary>
	void ShowDetailEvolve2(){
		// 見せるデータを取得
		var itemMaster = StatusAccessor.Status.Master.GetItem<ItemLabor>(
			"6", APILaborEvolutionBranch.Branchs[1].EvolvedLaborId);
		
		// インスタンス化、リソースからのロード
		GameObject dialog = DialogManager.Instance.CreateDialog("DialogBeitInfo");
		
		// 情報の更新　　
		DialogBeitInfo beitInfo = dialog.GetComponent<DialogBeitInfo>();
		beitInfo.Init();
		beitInfo.Name = itemMaster.ItemName;
		beitInfo.Ability = itemMaster.Ability;
		beitInfo.Motenashi = itemMaster.Motenashi;
		beitInfo.Description = itemMaster.Description;
		beitInfo.Star.GetComponent<UISprite>().spriteName = "kyo_icon_rare" + itemMaster.Rarity.ToString();
		
		beitInfo.Attribute.GetComponent<UISprite>().spriteName = "kyo_attribute_l" + itemMaster.LaborAbility.Attribute.ToString();
		
		// スキル群の更新、各スキル
		var skillMaster = StatusAccessor.Status.Master.LaborSkill;
		for(int i = 0;i < itemMaster.Skills.Length;i++){
			var skill = skillMaster.Find(iItemLaborSkill => iItemLaborSkill.ItemId == itemMaster.Skills[i]);
			if (skill != null){
				beitInfo.SkillSet(skill);
			}
		}
		
		//　アバター表示
		GameObject detailAvatar = dialog.transform.FindChild("AvatarWindow").gameObject;
		Sprite detailRoot = detailAvatar.GetComponent<Root>();
		
		AvatarBuilder.GetLaborAvatar(detailRoot,itemMaster.ItemId,
		                             (Avatar iAvatar, bool iSuccess) =>
		                             {
			if(iSuccess)
			{
				iAvatar.Scale = 1.4f;
				iAvatar.SetFace("R");
				iAvatar.SetActDir("STAND","F");
				Avatar.ScaleAndOffset(iAvatar,itemMaster.OffsetX, itemMaster.OffsetY, itemMaster.Scale);
			}	
		});
		
		DialogManager.Instance.Hide(mInstance);
		DialogManager.Instance.Show(null,dialog,OnDetailHide);		
	}

	/// <summary>
	/// Ignores sender and hash; Show builds a new confirm dialog, reruns every check against the
	/// current gold, materials and work slots, and replaces mInstance.
	/// </summary>
	void OnDetailHide(Component sender, Hashtable hash)
	{
		Show();
	}


}
