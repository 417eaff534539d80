using UnityEngine;

/// <summary>
/// Shared base for the detail dialogs: layout mode, button routing and the height and centering
/// helpers.
/// </summary>
public class GlobalDialogBase : MonoBehaviour
{
    /// <summary>
    /// レイアウトモードです。コントロールの配置パターンが異なります。
    /// </summary>
    public enum LAYOUT_MODE {
        SHOP_AND_SHIIRE,   // ショップ＆仕入れ
        INVENTORY,         // インベントリ表示
        ZUKAN,             // 図鑑
        OTHER,
    };


	/// <summary>
	/// The layout mode.
	/// </summary>
	public LAYOUT_MODE layoutMode;

    /// <summary>
    /// this object against with item unique id 
    /// </summary>
    public string itemID;
  
    /// <summary>
    /// this object against with item category 
    /// </summary>
    public string itemCategory;

    /// <summary>
    /// このオブジェクトに委譲されるボタンイベントのレシーバ
    /// </summary>
    public IGlobalDialogMessageReceive messageReceiver;

    public UISprite dialogbase;

    public GameObject baserObject;

    /// <summary>
    /// Default purchase quantity of ten.
    /// </summary>
    public long BuyCount = 10L;

    public virtual  void DialogButtonClicked(GlobalDialogButton.ButtonType type) {
        // Sends every button to the receiver; subclasses handle CLOSE themselves and pass the rest
        // on here.
        messageReceiver.GlobalDialogButtonClicked(this.gameObject, type);
    }

    /// <summary>
    /// ダイアログ全体の高さに中央位置にくるように配置を調整。
    /// </summary>
    public void shiftDialogBase()
    {
        // Offsets the content by half the base sprite's scale, using negative x and positive y.
        // For example, a scale of 600 by 550 gives a position of (-300, 275).
        baserObject.transform.localPosition = new Vector3(-dialogbase.transform.localScale.x / 2.0f, dialogbase.transform.localScale.y / 2.0f, 0);
    }

    public void moveupObject(GameObject obj,float dy)
    {
        // Adds dy to the local y only. A negative dy, such as -70, moves the object down.
        obj.transform.localPosition=new Vector3 (obj.transform.localPosition.x, obj.transform.localPosition.y + dy, obj.transform.localPosition.z);
    }

    public void resizeBaseHeight(float h)
    {
        // Resizes only the y scale. Call shiftDialogBase afterwards so the content is centered on
        // the new height.
        dialogbase.transform.localScale = new Vector3 (dialogbase.transform.localScale.x, h, dialogbase.transform.localScale.z);
    }
}
