/// <summary>
/// Static Show instantiates the ViewItemLevelupItem prefab from Resources and parents it under the
/// target at the given local position with unit scale. It then writes the item name into the Name
/// label and shows Attribute unless the attribute is -1. Finally it starts loading the icon into
/// Thumbnail with at most one retry.
/// </summary>
public class ViewItemLevelupItem : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject Name;
	public UnityEngine.GameObject Attribute;
	public UnityEngine.GameObject IconBase;
	public UnityEngine.GameObject Thumbnail;

	public static void Show( 
     		UnityEngine.GameObject iTarget,
			float iX, float iY,
			string iItemName,
			string iIconURL,
			int iAttribute )
	{
		//--------------------
		// 生成
		//--------------------
		ViewItemLevelupItem aInstance = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate( UnityEngine.Resources.Load( "ViewItemLevelupItem" ) ) ).GetComponent<ViewItemLevelupItem>();
		aInstance.gameObject.transform.parent = iTarget.transform;
		aInstance.gameObject.transform.localPosition  = new UnityEngine.Vector3( iX, iY, 0 );
		aInstance.gameObject.transform.localScale = UnityEngine.Vector3.one;

		//--------------------
		// 更新
		//--------------------
		UnityEngine.GameObject		aName	 = aInstance.Name;
		UILabel nameLabel = 	aName.GetComponent<UILabel>	();

		nameLabel.text	= iItemName;

		aInstance.Attribute.SetActive( iAttribute != -1 );
		

		TextureLoader.LoadTexture(
		     		aInstance.Thumbnail,
					iIconURL,
					(bool success, UnityEngine.Object obj) => {
						// IconBase is hidden whenever this callback runs, whatever its success
						// flag.
						aInstance.IconBase.SetActive( false );
					},
					maxReTryCount:1 );
	}
}
