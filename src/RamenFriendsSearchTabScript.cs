/*
 * Manages the two tabs of the friend search dialog, by level (index 0) and by friend code (index
 * 1), and fills the dialog's adapter for each. The level tab shows up to MAX_COUNT users drawn at
 * random from the level search results, and keeps the drawn positions in indexes. RealignLevel,
 * called statically by a list unit after a request, removes one user from that draw and shows the
 * rest without drawing again. RealignLevel goes through sSelf, which Start sets, so it works only
 * after this component has started.
 */
using UnityEngine;
using System.Collections.Generic;

public class RamenFriendsSearchTabScript : MonoBehaviour
{
	/// <summary>
	/// Caps the level draw at ten users and also serves as the sprite depth of the selected tab.
	/// </summary>
	const int MAX_COUNT = 10;
	
    public RamenFriendSearchDialog main;

    private static RamenFriendsSearchTabScript sSelf;

    /// <summary>
    /// Stays at -1 until the first TabClicked, so the first click on any tab, including 0, is
    /// handled.
    /// </summary>
    public int activeTab = -1;

    public GameObject uiRoot;

    public List<GameObject> tabs;

    public List<GameObject> tabsObjects;

    public UILabel notFoundMessage;
    
    
    /// <summary>
    /// Positions in the level results of the drawn users; only the first realCount entries are
    /// filled.
    /// </summary>
    private int[] indexes = null;
    private int realCount = 0;
    
    public static void RealignLevel(string iRID)
    {
        // #10194 ラベルが0になるバグ対応
        int lIndex = -1;
        // Finds where the requested user sits in the level results; lIndex stays -1 if indexes
        // does not hold that user.
        foreach (int idx in sSelf.indexes)
        {
            APIPlatformSaSearchByLevel.UserData lData = APIPlatformSaSearchByLevel.UserDatas [idx];
            if (lData.UserRId == iRID)
            {
                lIndex = idx;
                break;
            }
        }


        List<int> lNewIndexes = new List<int>();
        for (int i = 0; i < sSelf.realCount; i++)
        {
            int idx = sSelf.indexes[i];
            APIPlatformSaSearchByLevel.UserData lData = APIPlatformSaSearchByLevel.UserDatas [idx];
            if (lData.UserRId == iRID)
                continue;
            
            // Entries after the removed position shift down by one. Example: indexes {2, 5, 7}
            // with the user at 5 become {2, 6}.
            lNewIndexes.Add(idx - ((idx <= lIndex) ? 0 : 1));
        }
        sSelf.indexes = lNewIndexes.ToArray();
        sSelf.realCount = sSelf.indexes.Length;
        
        // The user is deleted from the level results after the indexes are rebuilt, and the level
        // tab then redraws from the kept draw.
        APIPlatformSaSearchByLevel.Delete(iRID);
        if (sSelf.activeTab == 0)
        {
            sSelf.PutLevelUserDatasInternal(false);
        }
    }

    void Start()
    {
        sSelf = gameObject.GetComponent<RamenFriendsSearchTabScript>();
    }

    //***************
    //	UI
    //***************

    public void TabClicked(int index)
    {
        // Clicking the tab that is already active does nothing.
        if (index == activeTab) {
            return;
        }
        // Found by name on first use; PutLevelUserDatasInternal and PutIdUserDatas use the label
        // found here.
        if (notFoundMessage == null) {
            notFoundMessage = GameObject.Find("NotFoundMessage").GetComponent<UILabel>();
        }
        notFoundMessage.gameObject.SetActive(false);

        ChangeActiveTab(index);

        if (index == 0)
        {// by level
            PutLevelUserDatas();
        }
        else
        {// by id
            // Same position and clip range that the level tab applies after filling its list.
            main.adapter.transform.localPosition = new Vector3(0, 10, -1);
            main.adapter.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, -145, 680, 680);
            
            main.adapter.clearItem();
            main.adapter.ReloadItems();
            
            GameObject.Find("IDInputText").GetComponent<UILabel>().text = string.Empty;
            GameObject.Find("NoInputMessage").GetComponent<UILabel>().text = "ユーザーIDを入力してください";
        }
    }

    public void ChangeActiveTab(int tabIndex)
    {
        activeTab = tabIndex;
        // The selected tab gets depth MAX_COUNT so it draws over the others at depth 3. Only its
        // content object stays active, and the header sprite changes with it.
        for (int i=0; i<tabs.Count; i++)
        {
            if (i == tabIndex)
            {
                tabs[i].GetComponent<UISprite>().depth = MAX_COUNT;
                tabsObjects[i].SetActive(true);

                // tab changle
                if (tabs[i].name.Equals("TabLebel"))
                {
                    tabs[i].GetComponent<UISprite>().spriteName = "ra_tomo1_tab1_0";
                    GameObject.Find("TabHeader").GetComponent<UISprite>().spriteName = "kyo_base6";
                }
                else if (tabs[i].name.Equals("TabID"))
                {
                    tabs[i].GetComponent<UISprite>().spriteName = "ra_tomo1_tab0_0";
                    GameObject.Find("TabHeader").GetComponent<UISprite>().spriteName = "kyo_base5";
                }
            }
            else
            {
                tabs[i].GetComponent<UISprite>().depth = 3;
                tabsObjects[i].SetActive(false);
                
                // tab changle
                if (tabs[i].name.Equals("TabLebel"))
                {
                    tabs[i].GetComponent<UISprite>().spriteName = "ra_tomo1_tab1_1";
                }
                else if (tabs[i].name.Equals("TabID"))
                {
                    tabs[i].GetComponent<UISprite>().spriteName = "ra_tomo1_tab0_1";
                }
            }
        }
    }

    /*********************
     * iReload:trueの場合、再抽選する
     *********************/
    private void PutLevelUserDatasInternal (bool iReload)
    {
        if (iReload)
        {
            // 一度に表示するフレンド上限を決める
            int max = APIPlatformSaSearchByLevel.Size;
            // Example: 25 results give 10 slots, and 4 results give 4.
            int row = max;
            if (row > MAX_COUNT)
            {
                row = MAX_COUNT;
            }

            indexes = new int[row];
            realCount = 0;
            
            // フレンド上限をシャッフルしながら抽選 : MAX_COUNTまで
            System.Random random = new System.Random();
            // One budget of 100 draws is shared by all slots, which bounds the loop when too few
            // unrequested users exist.
            int tryCount = 100;
            for (int i = 0; i < indexes.Length; i++)
            {
                // overlapped true means the drawn index is accepted: the user's friend status is
                // "N" and no earlier slot holds that index.
                bool overlapped = true;
                int index;
                // indexの重複をチェック
                while (true){
                    overlapped = true;

                    // APIで取得した結果からランダムに抽選(0～buffLen-1)
                    index = random.Next(max);
                    
                    // まだフレンドリクエストを送っていないチェック
                    APIPlatformSaSearchByLevel.UserData data = APIPlatformSaSearchByLevel.UserDatas [index];
                    if (data.FriendStatus == "N")
                    {
                        for (int j = 0; j < i; j++)
                        {
                            // 既に抽選中かどうか
                            if (indexes [j] == index)
                            {
                                overlapped = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        overlapped = false;
                    }
                    
                    tryCount--;
                    if (overlapped || tryCount <= 0)
                    {
                        break;
                    }
                }
                
                // Once the budget is spent, drawing stops with fewer than row users, and the pick
                // made on the last attempt is dropped even if it was accepted.
                if (tryCount < 1)
                {
                    break; // 無限ループ回避
                }
                
                indexes[i] = index;
                realCount++;
            }
        } // if_iReload 
        
        // With iReload false, the draw already held in indexes is shown again unchanged.
        main.adapter.clearItem();

        for (int i=0; i<realCount; i++)
        {
            main.adapter.addItem(APIPlatformSaSearchByLevel.UserDatas [ indexes[i] ]);
			NetLog.Log.d("RamenFriendsSerachTabScript.PutLevelUserDatas.index = ", indexes[i]);
        }

        // With no users, the request-all button is disabled and the no-hit message shown, and the
        // grid is not reloaded.
        bool hasItems = main.adapter.GetItemCount() > 0;			// CHECK -> has items
        notFoundMessage.gameObject.SetActive(!hasItems);
        if (hasItems)
        {							// HAS ITEMS ?
            tabsObjects[0].transform.Find("ButtonDemandAll").GetComponent<UIButton>().isEnabled = true;
            tabsObjects[0].transform.Find("NoHitLevelSearchMessage").gameObject.SetActive(false);
        }
        else 
        {													// NO -> ITEMS ?
            tabsObjects[0].transform.Find("ButtonDemandAll").GetComponent<UIButton>().isEnabled = false;
            tabsObjects[0].transform.Find("ButtonDemandAll").GetComponent<UIButton>().disabledColor = Color.gray;
            tabsObjects[0].transform.Find("NoHitLevelSearchMessage").gameObject.SetActive(true);
            return;
        }

        // Items -> Reload
        main.adapter.ReloadItems();

        main.adapter.gameObject.transform.localPosition = new Vector3(0, 10, -1);
        main.adapter.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, -145, 680, 680);					// ０でなければ上端の一部を隠します。
    }
    

    public void PutLevelUserDatas()
    {
        PutLevelUserDatasInternal(true);
    }



    public void PutIdUserDatas(bool iSuccess)
    {
        // 見つからなかったメッセージ
        notFoundMessage.gameObject.SetActive(! iSuccess);
        // On failure the list is emptied and the not-found message stays visible.
        if (! iSuccess)
        {
            main.adapter.clearItem();
            return;
        }
        
        if (APIBase.RId == null)
        {
            return;
        }

        // 既にフレンド申請してるかどうか
        foreach (UserItemFriend friend in StatusAccessor.Status.MyStatus.FriendList)
        {
            if (friend.RID == APIPlatformSaSearchByFriendCode.UserRId)
            {
                // An existing request also keeps the not-found message visible and leaves the list
                // unchanged.
                MessageDialog.ShowMessage("既にラーとも申請を出しているよ！");
                notFoundMessage.gameObject.SetActive(true);
                return;
            }
        }
        // The friend code result is copied into a level search UserData so the adapter can show it
        // like a level result; its FriendStatus is not set.
        var ud = new APIPlatformSaSearchByLevel.UserData();
        ud.UserRId = APIPlatformSaSearchByFriendCode.UserRId;
        ud.MUId = APIPlatformSaSearchByFriendCode.MUId;
        ud.NickName = APIPlatformSaSearchByFriendCode.NickName;
        ud.UserLevel = APIPlatformSaSearchByFriendCode.UserLevel;
        ud.ShopName = APIPlatformSaSearchByFriendCode.ShopName;
        ud.LastAccess = APIPlatformSaSearchByFriendCode.LastAccess;

        main.adapter.clearItem();
        main.adapter.addItem(ud);
        main.adapter.ReloadItems();
    }
    
    public List<APIPlatformSaSearchByLevel.UserData> GetItems()
    {
        // With no panel built yet, an empty new list is returned. Otherwise this returns the
        // adapter's own list, which OnDialogYesClick and OnDemandAllClick count.
        var pop = main.PanelObject;
        if (pop == null)
        {
            return new List<APIPlatformSaSearchByLevel.UserData>();
        }

        var adapter = pop.GetComponent<RamenFriendsSearchAdapter>();
        return adapter.GetItems();
    }
}
