/*
 * Fills a pooled grid of topping cells for the topping selection screen from the items list.
 * Pooled views are reused when the pool has one, and new ones are instantiated from toppingUnit
 * otherwise. GetView looks up each item's master record, then writes the name, taste and capped
 * count, and wires the SynthToppingItemButton on the cell's Window child. When a cell's item id
 * matches the left or right slot held by main, GetView shows the red or blue pot and writes main's
 * slot setting item. This keeps the markers and main's references in step as cells scroll into
 * view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SynthToppingAdapter: LiteUIGridAdapter{

    // トッピング選択画面
    public SynthTopping main;
    
    public GameObject toppingUnit;
    
    public List<APIToppingUserTopping.ToppingItem> items = new List<APIToppingUserTopping.ToppingItem>();
    
    public UIDraggablePanel mainPanel;
    
    GameObject sprite;
    
    /// <summary>
    /// Field initializers run when the component is created, so both thresholds are read from
    /// server status once and not refreshed later.
    /// </summary>
    int redItemNum = StatusAccessor.Status.ServerStatus.GetInt (
                "red_item_num", 0
                );
    
    int maxItemNum = StatusAccessor.Status.ServerStatus.GetInt (
                "max_item_num", 0
                );
    
    void Update(){
    }
    
    public override Transform GetView (int position)
    {
        
        GameObject view;
        if (this.PoolIsEmpty ())
        {
            view = Instantiate(toppingUnit) as GameObject;
        }
        else
        {
            view = this.PopFromPool ();
        }
        
        
        Transform window = view.transform.FindChild ("Window").transform;
        
        // This clears whatever an earlier use of a pooled view attached under Window, such as a
        // loaded icon. Unity defers Destroy to the end of the frame, so the child indices stay
        // valid during the loop.
        for (int i = 0; window.childCount > i; i++)
        {
            Destroy(window.GetChild (i).gameObject);
        }
        
        ItemTopping topping = StatusAccessor.Status.Master.GetItem<ItemTopping>(items[position].CategoryId,
            items[position].ItemId);
        
        view.transform.FindChild ("Name").GetComponent<UILabel> ().text = topping.ItemName; 
        
        view.name = items[position].ItemId.ToString();
        
        
        // This gives the button the list panel, so it can hand scrolling back to the list when a
        // gesture is not an item drag.
        window.GetComponent<SynthToppingItemButton> ().dragPanel = this.mainPanel;
        
        SynthToppingItemButton itemButton = view.transform.FindChild ("Window").GetComponent<SynthToppingItemButton>();
        itemButton.itemId = topping.ItemId;
        itemButton.categoryId = topping.ItemSubCategory;
        itemButton.itemName = SGUtils.GetTrimmingText(items[position].ItemName, 24);
        itemButton.taste = topping.Umasa;
        
        // Example: with max_item_num 99 and an owned count of 150, the button holds 99.
        if (this.maxItemNum < items[position].Count) {
            itemButton.itemNum = this.maxItemNum;
        } else {
            itemButton.itemNum = items[position].Count;
        }
        
        view.transform.FindChild ("StatusWindow").FindChild ("Taste").GetComponent<UILabel> ().text = topping.Umasa.ToString ();

        var numbercount = "";
        
        // The [FF0000] prefix is an NGUI color tag. With red_item_num 99, a count of 99 becomes
        // "[FF0000]x99" and shows red, while 98 stays "x98".
        if (itemButton.itemNum >= this.redItemNum) {
            numbercount = "[FF0000]x" + itemButton.itemNum.ToString ();
        } else {
            numbercount = "x" + itemButton.itemNum.ToString ();
        }
        
        view.transform.FindChild ("StatusWindow").FindChild ("Count").GetComponent<UILabel> ().text = numbercount;
        
        GameObject attachTarget = view.transform.FindChild ("Window").gameObject;
        
        TextureLoader.LoadTexture ( attachTarget, topping.IconURL, null);
        
        // The FrontShadow overlay is shown only on toppings that cannot be combined.
        if(topping.IsCombinable)
        {
            view.transform.FindChild ("FrontShadow").gameObject.SetActive (false);
        }
        else
        {
            view.transform.FindChild ("FrontShadow").gameObject.SetActive (true);
        }
        
        if(main.leftSlotItemId == items[position].ItemId)
        {
            // Find by a simple name returns a direct child, so RedPot's parent is the cell itself.
            // This stores the cell's Window, the object carrying the SynthToppingItemButton, as
            // main's current left slot item.
            main.leftSlotSettingItem = view.transform.FindChild ("RedPot").gameObject.transform.parent.gameObject.transform.FindChild ("Window").gameObject;
            view.transform.FindChild ("RedPot").gameObject.SetActive (true);
        }
        else
        {
            view.transform.FindChild ("RedPot").gameObject.SetActive (false);
        }
        
        if(main.rightSlotItemId == items[position].ItemId)
        {
            main.rightSlotSettingItem = view.transform.FindChild ("BluePot").gameObject.transform.parent.gameObject.transform.FindChild ("Window").gameObject;
            view.transform.FindChild ("BluePot").gameObject.SetActive (true);
        }
        else
        {
            view.transform.FindChild ("BluePot").gameObject.SetActive (false);
        }
        
        return view.transform;
    }
    
    public override int GetItemCount ()
    {
        return this.items.Count;
    }
    
    public void ClearItems ()
    {
        this.items.Clear ();
    }
}
