/*
 * Fills a labor icon widget by loading its texture, setting rarity and attribute sprites, and
 * toggling skill badges. One overload takes an ItemLabor and decides the badges from its skills.
 * The other takes an id, reads master data, and hides both badges.
 */
using UnityEngine;

public class LaborIcon : MonoBehaviour
{
	public GameObject mLaborIcon;
	public UISprite mRarity;
	public ItemLabor mItemLabor;
	public UISprite mAttribute;
	public GameObject skillIcon;
	public GameObject cSkillObj;         // 固有スキルボタン
	public UILabel cSkillLabel;    // 固有スキル名


	public void Initialize(ItemLabor itemLabor, bool rarityShow=true)
	{
		this.mItemLabor = itemLabor;

		// ロイスキルをもっていたら
		if (skillIcon != null)
		{
			skillIcon.SetActive(false);
			var consumableSkillIds = StatusAccessor.Status.Master.LaborSkill;
			// Stops at the first skill id whose master entry is non-consumable; ids with no master
			// entry are skipped.
			for (var i = 0; i < this.mItemLabor.Skills.Length; i++)
			{
				var laborSkill = consumableSkillIds.Find(delegate(ItemLaborSkill iItemLaborSkill)
					{
						return iItemLaborSkill.ItemId == this.mItemLabor.Skills[i];
					}
				);
				if (laborSkill != null && laborSkill.IsConsumable == false)
				{
					skillIcon.SetActive(true);
					break;
				}
			}
		}

		// 固有スキルを持っていたら
		if (cSkillObj != null)
		{
			if (this.mItemLabor.cSkillList.Count == 0)
			{
				cSkillObj.SetActive(false);
			}
			else
			{
				if (skillIcon != null)
				{
					if (skillIcon.activeSelf)
					{
						cSkillObj.transform.localPosition = Vector3.zero;
					}
					else
					{
						// With no visible skill badge, this badge shifts 30 units right; if
						// skillIcon is null, its position is left unchanged.
						cSkillObj.transform.localPosition = new Vector3(30,0,0);
					}

				}
				cSkillObj.SetActive(true);
				cSkillLabel.text = this.mItemLabor.cSkillList.Count.ToString();

				// 最大数以上の場合は赤色
				if (this.mItemLabor.cSkillList.Count >=3)
				{ 
					cSkillLabel.color = new Color(1f, 0f, 0f);
				}
				
			}
		}

		TextureLoader.LoadTexture(
			this.mLaborIcon, itemLabor.IconURL
		);
		if (rarityShow)
		{
			// Appends the rarity number, so rarity 4 gives "kyo_icon_rare4".
			this.mRarity.spriteName = "kyo_icon_rare" + itemLabor.Rarity.ToString();
		}
		else
		{
			this.mRarity.gameObject.SetActive(false);
		}
		this.mAttribute.spriteName = "kyo_attribute_s" + itemLabor.Attribute.ToString();	
	}

	public void Initialize(string laborId, bool rarityShow=true)
	{
		if (skillIcon != null)
		{
			skillIcon.SetActive(false);
		}

		if (cSkillObj != null)
		{
			cSkillObj.SetActive(false);
		}

		// Looks up the item under category "6", the same folder used in the icon URL below.
		var itemLabor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", laborId);
		string lUrl = URLs.ResURL + "imagedata/icon/item/6/" + laborId + ".png";
		TextureLoader.LoadTexture(
			this.mLaborIcon, lUrl
		);
		this.mRarity.spriteName = "kyo_icon_rare" + itemLabor.Rarity.ToString();
		this.mRarity.gameObject.SetActive(rarityShow);
		// Takes the attribute from LaborAbility, unlike the ItemLabor overload.
		this.mAttribute.spriteName = "kyo_attribute_s" + itemLabor.LaborAbility.Attribute.ToString();	
	}
	
}
