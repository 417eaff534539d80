using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The editor of the shop's ramen: the toppings go on the bowl, the ramen gets a name, and a lot
/// of bowls goes on sale in the chosen slot.
/// </summary>
public class RamenEditorRoot : RamenEditorRootBase
{
	public static RamenEditorRoot instance;

	// ラーメン名の前半と後半 (ラーメン名マスターから)
	private string nameF = string.Empty;
	private string nameR = string.Empty;

	void Awake()
	{
		instance = this;
	}

	protected override string sceneName { get { return Loader.SceneRamenEdit; } }

	protected override bool isSellingEditor { get { return true; } }

	#region the scene's messages (the editor's scene has no controller of its own)

	/// <summary>
	/// The selling screen sends the slot to make ("ramen_slot_no") and whether its ramen is made
	/// anew ("ramen_new"); otherwise the slot's ramen is remade.
	/// </summary>
	public void DoShowScene(RamenPacket packet)
	{
		RamenEditorParam.usage = RamenEditorParam.USAGE.SAKUSEI;
		SoundManager.Play("bgm02_soupmake_rough");

		editSlotNumber = packet.GetIntValue("ramen_slot_no", 1);
		forceNewRamen = packet.GetBoolValue("ramen_new", false);
		completeMakeRamen = false;
		initialize2(StatusAccessor.Status.MyStatus.RamenSlot.GetRamen(editSlotNumber));
	}

	/// <summary>
	/// The selling screen reads "ramen_completed" from this packet.
	/// </summary>
	public void DoHideScene(RamenPacket packet)
	{
		packet.SetValue("ramen_completed", completeMakeRamen);
	}

	public void OnHideScene(RamenPacket packet)
	{
		OnDestroy();
	}

	public void ClearStatus()
	{
		OnDestroy();
	}

	public void PresentBoxReceived()
	{
		startReload();
	}

	#endregion

	/// <summary>
	/// A remade ramen keeps its name until its soup changes.
	/// </summary>
	protected override void prepare(SlotItemRamen data)
	{
		base.prepare(data);
		nameF = pdataset.RamenName;
		nameR = string.Empty;
	}

	/// <summary>
	/// Unless the player gave the ramen a name, it is named after its soup's kind: a first and a
	/// second part from the name master.
	/// </summary>
	protected override void onSoupChanged()
	{
		if (pdataset.OriginalNameEntered) {
			return;
		}
		string soupCategory = pdataset.SoupSozaiData.Soup.ItemSubCategory;
		nameF = pickName(StatusAccessor.Status.Master.RamenNameFList, soupCategory);
		nameR = pickName(StatusAccessor.Status.Master.RamenNameRList, soupCategory);
		pdataset.RamenName = nameF + nameR;
	}

	private static string pickName(List<ItemRamenName> names, string soupCategory)
	{
		List<ItemRamenName> found = names.FindAll(name => name.SoupCategoryId == soupCategory);
		if (found.Count == 0) {
			found = names;
		}
		if (found.Count == 0) {
			return string.Empty;
		}
		return found[Random.Range(0, found.Count)].NameText;
	}

	protected override void quit()
	{
		OpenQuitConfirmDialog(true, null);
	}

	/// <summary>
	/// A ramen remade in its slot goes up as an overwrite of that ramen.
	/// </summary>
	protected override void sendRamen()
	{
		APIUramenRamenEntry.Exec(this,
			StatusAccessor.Status.MyStatus.ShopID,
			pdataset.RamenID,
			nameF,
			nameR,
			editSlotNumber.ToString(),
			pdataset.SoupSozaiData.ItemId,
			pdataset.RamenID != string.Empty,
			pdataset.NoodleSozaiData.ItemId,
			pdataset.ZaikoCount,
			pdataset.totalAjiNiku,
			pdataset.totalAjiGyokai,
			pdataset.totalAjiYasai,
			pdataset.totalKonomiAbura,
			pdataset.totalKonomiKoku,
			pdataset.totalKonomiShigeki,
			pdataset.totalPrice,
			pdataset.makeToppingString());
	}

	/// <summary>
	/// The ramen is on sale: it goes into its slot, the parts leave the stock, and the selling
	/// screen learns through the scene's hide that it was completed.
	/// </summary>
	protected override void onSent(APIBase iSender, bool iSuccess)
	{
		if (!iSuccess) {
			return;
		}
		SlotItemRamen ramen = RamenRendererRoot.getSlotItemRamenWithRamenEditorPlacementDataSet(pdataset);
		StatusAccessor.Status.MyStatus.RamenSlot.SetRamenAt(editSlotNumber, ramen);
		pdataset.comsumeItemFromMylist();
		pdataset.sendIDSToMission();

		completeMakeRamen = true;
		leave(new RamenPacket(string.Empty));
	}
}
