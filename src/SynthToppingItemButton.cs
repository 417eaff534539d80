/*
 * Handles press, drag and release on one topping cell in the selection list. A press records the
 * pointer and copies the cell's icon material onto main's floating drag panel. OnDrag then decides
 * from pointer travel whether the gesture scrolls the list or drags the topping; during a drag it
 * moves that panel and raycasts for a LeftSlot or RightSlot collider. Releasing over a slot copies
 * the icon and stores the item's id, category and count in main. It also updates the slot labels
 * and pot markers, and hands the count to that slot's SynthToppingNumberButton before
 * main.SetCheck runs.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class SynthToppingItemButton : MonoBehaviour
{
    
    SynthTopping main;
    
    public string itemId;
    
    public string categoryId;
    
    public string itemName;
    
    //個数
    public int itemNum;
        
    /// <summary>
    /// Both thresholds are read from server status once, when the component is created.
    /// </summary>
    int redItemNum = StatusAccessor.Status.ServerStatus.GetInt (
                "red_item_num", 0
                );
    
    int maxItemNum = StatusAccessor.Status.ServerStatus.GetInt (
                "max_item_num", 0
                );
    
    //アツさ
    public int taste;
    
    //割り当て鍋
    public GameObject redPot;
    
    public GameObject bluePot;
    
    //ドラッグ用
    public UIDraggablePanel dragPanel;
    
    public UIDragPanelContents dragPanelContents;
    
    public UIDragPanelContents shadowDragPanelContents;
    
    public int spriteId = -1;
    
    /// <summary>
    /// isJudge is true from the press until the gesture is classified. isDrag becomes true only
    /// once vertical travel has started an item drag.
    /// </summary>
    bool isJudge;
    
    bool isDrag;
    
    Vector3 clickPosition;
    
    //動かしたときにターゲットスロット

    
    GameObject targetSlot;
    
    public void Start(){
        
        // main is found by a fixed hierarchy path, so renaming or moving any object along that
        // path makes this lookup fail.
        this.main = GameObject.Find ("SynthTopping/UI Root (2D)/Camera/Anchor/Panel/Main").GetComponent<SynthTopping> ();
        
        // The shadow overlay's drag contents keep scrolling the list panel.
        this.shadowDragPanelContents.draggablePanel = this.dragPanel;
        
        // This marks the pots for cells created while a slot already holds this item, the same
        // check the adapter makes for reused views.
        if(main.leftSlotItemId == itemId)
        {
            redPot.SetActive (true);
            main.leftSlotSettingItem = this.gameObject;
        }
        else
        {
            redPot.SetActive (false);
        }
        
        if(main.rightSlotItemId == itemId)
        {
            bluePot.SetActive (true);
            main.rightSlotSettingItem = this.gameObject;
        }
        else
        {
            bluePot.SetActive (false);
        }
    } 
    
    void OnPress (bool b)
    {
        // 押した時
        if (b) {
            isJudge = true;
            this.clickPosition = Input.mousePosition;
            
            // Only a first child carrying a UITexture is copied. The drag panel then shows the
            // same icon under the pointer.
            if(this.gameObject.transform.childCount>0){
                UITexture texture = this.gameObject.transform.GetChild (0).GetComponent<UITexture> ();
                if (texture) {
                    UITexture textureDrag = this.main.dragPanel.GetComponent<UITexture> ();
                    textureDrag.material = texture.material;
                }
            }

        }
        // 離した時
        else if (!b) {
            
            isJudge = false;
            isDrag = false;
            // This restores the list scrolling that OnDrag detached when an item drag began.
            this.dragPanelContents.draggablePanel = this.dragPanel;
            
            this.main.dragPanel.SetActive (false);
            
            // targetSlot is set only by OnDrag during an item drag, so a plain tap or scroll ends
            // here.
            if (targetSlot != null)
            {
                //ターゲットスロットがある場合はスロットにトッピングを置く処理
                
                SoundManager.PlaySE("se29");
                
                if(this.gameObject.transform.childCount>0){
                    TextureLoader texture = this.gameObject.transform.GetChild (0).GetComponent<TextureLoader> ();
                    if (texture != null) {
                        texture.Clone (targetSlot);
                    }
                }
                
                //左スロット
                if (targetSlot.name == "LeftSlot")
                {
                
                // This clears the red pot on the cell that held the left slot before, so only one
                // cell shows it.
                if(main.leftSlotSettingItem) {
                        main.leftSlotSettingItem.GetComponent<SynthToppingItemButton> ().redPot.SetActive (false);
                    }

                    this.main.leftSlotItemId = itemId;
                    this.main.leftSlotCategotyId = categoryId;
                    // This value is provisional. setCount below goes through changeCount, which
                    // writes a clamped count back to leftSlotNum.
                    this.main.leftSlotNum = this.itemNum;
                    
                    main.leftSlot.transform.parent.FindChild ("Name").GetComponent<UILabel> ().text = itemName;
                    this.main.leftStatus.SetActive (true);
                    this.main.leftStatus.transform.FindChild ("Taste").GetComponent<UILabel> ().text = taste.ToString ();
                    // The cap also changes this cell's own itemNum. For example, 150 with a
                    // maximum of 99 becomes 99 before it is displayed and passed to the number
                    // button.
                    if(this.itemNum > maxItemNum) {
                        this.itemNum = this.maxItemNum;
                    }
                    
                    var SetData = "";
                    if (this.itemNum >= this.redItemNum) {
                        SetData = "[FF0000]x" + this.itemNum.ToString ();
                    } else {
                        SetData = "x" + this.itemNum.ToString ();
                    }

                    this.main.leftStatus.transform.FindChild ("Count").GetComponent<UILabel> ().text = SetData;
                    
                    // This is stored after the previous cell's pot was cleared, so the next drop
                    // onto this slot clears this cell.
                    main.leftSlotSettingItem = this.gameObject;
                    main.leftNumberSlot.itemCount = this.itemNum;
                    main.leftNumberSlot.setCount(this.itemNum);
                    
                    main.leftBaloon.SetActive (false);
                    
                    redPot.SetActive (true);
                }
                //右スロットの場合
                else if (targetSlot.name == "RightSlot")
                {
                    
                    // This follows the same sequence as the left slot, using the blue pot, the
                    // right labels and the right number button.
                    if(main.rightSlotSettingItem) {
                        main.rightSlotSettingItem.GetComponent<SynthToppingItemButton> ().bluePot.SetActive (false);
                    }
                    
                    this.main.rightSlotItemId = itemId;
                    this.main.rightSlotCategotyId = categoryId;
                    this.main.rightSlotNum = this.itemNum;
                    
                    main.rightSlot.transform.parent.FindChild ("Name").GetComponent<UILabel> ().text = itemName;
                    this.main.rightStatus.SetActive (true);
                    this.main.rightStatus.transform.FindChild ("Taste").GetComponent<UILabel> ().text = taste.ToString ();
                    
                    if(this.itemNum > maxItemNum) {
                        this.itemNum = this.maxItemNum;
                    }

                    var SetData = "";
                    if (this.itemNum >= this.redItemNum) {
                        SetData = "[FF0000]x" + this.itemNum.ToString ();
                    } else {
                        SetData = "x" + this.itemNum.ToString ();
                    }

                    this.main.rightStatus.transform.FindChild ("Count").GetComponent<UILabel> ().text = SetData;
                    
                    main.rightSlotSettingItem = this.gameObject;
                    main.rightNumberSlot.itemCount = this.itemNum;
                    main.rightNumberSlot.setCount(this.itemNum);
                    
                    main.rightBaloon.SetActive (false);
                    
                    bluePot.SetActive (true);
                }
                
                // targetSlot is cleared so a later release without a drag does not place the item
                // again.
                this.targetSlot = null;
                main.SetCheck();

            }
        }
    }

    void OnDrag(Vector2 delta)
    {
        
        // Example: pressed at y = 300, reaching y = 311 starts an item drag and detaches the
        // list's scroll panel. Staying within 10 px vertically but moving more than 5 px sideways
        // hands the gesture to list scrolling. Vertical travel is tested first, so a diagonal move
        // past both limits drags the item.
        if(isJudge){
            //一定距離範囲から出たらドラッグを始動
            if(this.clickPosition.y - 10 > Input.mousePosition.y ||
                this.clickPosition.y + 10 < Input.mousePosition.y){
                
                isJudge = false;
                isDrag = true;
                this.dragPanelContents.draggablePanel = null;
            }
            else if(this.clickPosition.x - 5 > Input.mousePosition.x ||
                    this.clickPosition.x + 5 < Input.mousePosition.x){
                
                isJudge = false;
                this.dragPanelContents.draggablePanel = this.dragPanel;
            }
            // The reference point stays at the press point until the gesture is decided, so the
            // threshold is measured from the press point, not per event.
            if(!isJudge) this.clickPosition = Input.mousePosition;
        }
        
        if(isDrag)
        {
            // ドラッグ時
            
            //マウスの位置を参照
            Vector2 mp = UICamera.lastTouchPosition;
            
            
            // The touch position goes through NGUI's current camera to place the drag panel, while
            // the slot hit test below uses main.uicamera with Input.mousePosition and casts up to
            // 100 units.
            Vector2 pos2D = UICamera.currentCamera.ScreenToWorldPoint (mp);
            
            //ドラッグパネルをONにして表示
            this.main.dragPanel.SetActive (true);
            //ドラッグパネルにマウスの位置を参照
            this.main.dragPanel.transform.position = new Vector3 (pos2D.x, pos2D.y, -0.1f);
            //ピクセルのポジションをワールド座標に変換
            Ray ray = this.main.uicamera.ScreenPointToRay (Input.mousePosition);
            //Rayを作りその衝突物を検知
            RaycastHit[] hits = Physics.RaycastAll (ray, 100);
            
            //とりあえずスロットがない判定を入れる
            targetSlot = null;
            
            // targetSlot is reset on every drag event, so moving off the slots clears it, and the
            // first matching hit wins. Regex.IsMatch matches the name anywhere, but release
            // compares names exactly. A collider whose name only contains LeftSlot therefore gets
            // the icon copy and SetCheck but no slot assignment.
            for (int i = 0; i < hits.Length; i++) {
                if(Regex.IsMatch(hits[i].collider.gameObject.name, "LeftSlot") == true || Regex.IsMatch(hits[i].collider.gameObject.name, "RightSlot") == true){
                    targetSlot = hits[i].collider.gameObject;
                    break;
                }
            } 
        }
    }
}
