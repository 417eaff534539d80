/*
 * Holds and clamps the count of toppings put into the left or right slot, and shows it as a
 * three-digit label. setCount receives the owned stock from SynthToppingItemButton. changeCount
 * clamps the request against that stock, against the other slot's count when both slots hold the
 * same item, and against the server's synth_num limit. It then writes the result to main's slot
 * count and calls main.SetCheck. Releasing the label opens an input dialog whose value goes
 * through the same clamping.
 */
using UnityEngine;

public class SynthToppingNumberButton: MonoBehaviour
{
    public SynthTopping main;
    
    public SynthToppingNumberButton.ButtonType buttonType;
    public enum ButtonType
    {
        LEFT,
        RIGHT,
    }
    
    UILabel label;
    
    public int count;
    
    public int itemCount;
    
    int itemMax;

    void Start ()
    {
        label = GetComponent<UILabel> ();
        
        // サーバステータスから作成個数上限を取得
        ServerStatus status = ServerStatus.Instance;
        
        int itemMaxTmp = status.GetInt (
                "synth_num", 0
                );
        
        itemMax = itemMaxTmp;
    }
    
    public void setCount(int icount)
    {
        itemCount = icount;
        changeCount(icount);
    }
    
    public void changeCount(int icount)
    {
        this.count = icount;
    
        //左右が同じ場合
        if(main.leftSlotItemId == main.rightSlotItemId)
        {
            if(this.buttonType == ButtonType.LEFT)
            {
                if(this.count > (this.itemCount - main.rightSlotNum))
                {
                        this.count = this.itemCount - main.rightSlotNum;
                }
            }
            else if(this.buttonType == ButtonType.RIGHT)
            {
                if(this.count > this.itemCount - main.leftSlotNum)
                {
                        this.count = this.itemCount - main.leftSlotNum;
                }
            }
            
            
        }
        else
        {
            if(this.count > itemCount)
            {
                this.count = itemCount;
            }
        }
        
        if(this.count > this.itemMax)
        {
            this.count = this.itemMax;
        }
        else if(this.count < 0)
        {
            this.count = 0;
        }
        
        if(this.buttonType == ButtonType.LEFT)
        {
            main.leftSlotNum = this.count;
        }
        else if(this.buttonType == ButtonType.RIGHT)
        {
            main.rightSlotNum = this.count;
        }
        
        //投入できるかどうかをチェック
        main.SetCheck();
        
        // The count is padded to three digits, so 6 shows as "006".
        label.text = this.count.ToString ("000");
    }

    void OnPress (bool b)
    {
        if(!b)
        {
            // The dialog opens only while this button's slot has an item set.
            if((this.buttonType == ButtonType.LEFT && main.leftSlotSettingItem != null) || (this.buttonType == ButtonType.RIGHT && main.rightSlotSettingItem != null))
            {
                InputDialog.Show("投入個数", this.count, delegate(int cnt) 
                {
                    this.changeCount(cnt);
                    SoundManager.PlaySE("se7");
                });
            }
        }
    }
}
