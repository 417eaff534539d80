/*
 * A list of soup slots rebuilt from the static APISoupUserSoup response. SetUpItems makes
 * SlotCount null placeholders and puts each soup at index SlotNo - 1, so slot numbers are 1-based
 * and empty slots are null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoupSlot : List<SlotItemSoup> {
    public SoupSlot() {
    }

    public int SlotCount {
        get {
            return Count;
        }
    }

    public int Level {
        get;
        set;
    }

    public long Gold {
        get;
        set;
    }

    public int Coin {
        get;
        set;
    }

    public void SetUpItems() {
        Clear();

        // スープレベル
        Level = APISoupUserSoup.Level;
        // 所持金
        Gold = APISoupUserSoup.Gold;
        // 所持コイン
        Coin = APISoupUserSoup.Coin;

        APISoupUserSoup.SoupItem[] soup = APISoupUserSoup.SoupItems;

        // スロット数
        for (int count = APISoupUserSoup.SlotCount; count > 0; count--) {
            // The placeholders let the indexer below assign by position. Without them the list
            // would be empty and assignment would throw.
            Add(null);
        }

        // スープの数
        for (int i = 0, n = APISoupUserSoup.ItemCount; i < n; i++) {
            APISoupUserSoup.SoupItem item = soup[i];
            // SlotNo must lie between 1 and SlotCount. Example: SlotNo 2 fills index 1; any value
            // outside that range throws ArgumentOutOfRangeException.
            this[item.SlotNo - 1] = new SlotItemSoup(item);
        }
    }

    public SlotItemSoup GetSoup(int slotNo) {
        return Find(delegate (SlotItemSoup soup) { return soup != null && soup.SlotNo == slotNo; });
    }

    public void SetSoup(int slotNo, SlotItemSoup soup) {
        this[slotNo - 1] = soup;
    }

    public bool HasCompleted {
        get {
            foreach (SlotItemSoup x in this) {
                if (x != null && x.IsCompleted) return true;
            }
            return false;
        }
    }

    /**
     * 空いているスロット番号を返す.無ければ-1を返す
     * @param: なし
     * @return 空いているスロット番号
     */
    public int GetEmptySlot() {
        for (int i = 0; i < Count; i++) {
            var soup = this[i];
            // Returns a 1-based number and treats null slots and slots without an ItemId alike.
            // Returns -1 when every slot is filled.
            if (soup == null || String.IsNullOrEmpty(soup.ItemId)) return (i + 1);
        }
        return -1;
    }
}
