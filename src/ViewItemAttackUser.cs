/*
 * Fills one row of the list of users who attacked a boss. It sets the nickname, attack count and
 * TotalManzoku text from the given ItemAttackInfo, and has UserThumbnail show a thumbnail for
 * AttackRID.
 */
using UnityEngine;

/**
 * ボスに攻撃したユーザ.
 */
public class ViewItemAttackUser: MonoBehaviour 
{
	
	void Start ()
	{
	
	}
    void Update ()
	{
	
	}

	public void initialize(ItemAttackInfo iItemAttackInfo)
	{
		// FindChild searches only direct children, so all four objects must sit directly under
		// this row.
		GameObject attachUserThumb = this.transform.FindChild("Attach_UserThumb").gameObject;
		UILabel labelNickName =  this.transform.FindChild("Label_UserUnitNickName").gameObject.GetComponent<UILabel>();
		UILabel labelAttackCount = this.transform.FindChild("Label_UserUnitAttackCount").gameObject.GetComponent<UILabel>();
		UILabel labelManzoku = this.transform.FindChild("Label_UserUnitManzoku").gameObject.GetComponent<UILabel>();


		labelNickName.text = iItemAttackInfo.AttackName;
		labelAttackCount.text = "回数：" + iItemAttackInfo.AttackCount + "回";
		labelManzoku.text = "満足：" + iItemAttackInfo.TotalManzoku;

		UserThumbnail.Instance.Show(iItemAttackInfo.AttackRID , attachUserThumb, null);

		
	}



}
