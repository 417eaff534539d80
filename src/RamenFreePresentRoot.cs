/*
 * Drives the free present list screen. initialize2 makes a fresh data holder, marks a request as
 * in flight and asks the server for the free present list. APIEventHandler clears that mark; on
 * success it fills the grid from APIPresentGetFreePresentList.PresentItems using the object pool.
 * PresentItemSelected ignores taps while a request is pending. Otherwise it remembers the tile and
 * pushes the friend picker scene, which reads the tile back through getSelectedPresentItem to get
 * the present id and name. OnDestroy clears the flags and selection and replaces the holder.
 */
using UnityEngine;
using System.Collections.Generic;

public class RamenFreePresentRoot : MonoBehaviour, APIBase.IAPIBaseEventHandler
{
    public UIGrid itemDisplayGridPresent;

    public ScrollItemObjectPool itemObjectPoolPresent;

    public GameObject presentItemObject;

    // ソザイページを隠す制御で使用
    public List<GameObject> objectsForSozaiPage;

    private RamenFreePresentItemDataHolder _itemDataHolder;

    public static RamenFreePresentRoot _instance;

    /// <summary>
    /// True from initialize2 until the response arrives; PresentItemSelected drops taps while it is
    /// set.
    /// </summary>
    private bool isNowAccessingAPI = false;
    private bool isTransitionRemoved = false;

    /// <summary>
    /// Read by RamenFreePresentSelectFriendRoot both when sending and when building the sent
    /// message, so it must be set before that scene starts.
    /// </summary>
    private RamenFreePresentPresentItem selectedPresentItem;


    // Singletonプロパティ
    public void Awake()
    {
        // Only the first Awake claims the singleton; later instances leave it unchanged.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // 初期化処理
    //   初回に起動時にだけコールする
    public void initialize()
    {
        // After this, every "OnLogin" notification runs initialize2, so the list is requested
        // again after each login.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLogin");
    }

    public void OnLogin( NotificationCenter.Notification notification)
    {
        initialize2();
    }

    public static RamenFreePresentRoot instance
    {
        get { return _instance; }
    }

    // 初期化処理2
    //   複数回シーンに入り直す時もコールする
    public void initialize2()
    {
        itemDataHolder = new RamenFreePresentItemDataHolder();

        isNowAccessingAPI = true;
        APIPresentGetFreePresentList.Exec(this, 0, 0);
    }

    public void OnDestroy()
    {
        isTransitionRemoved = false;
        isNowAccessingAPI = false;

        selectedPresentItem = null;

        if (_itemDataHolder != null)
        {
            _itemDataHolder.destroyFreePresentItem();
        }
        // A new holder is made here, so itemDataHolder is not null after OnDestroy.
        _itemDataHolder = new RamenFreePresentItemDataHolder();
    }
    private void tryTransitionRemove()
    {
        // Returns early if the flag is set; otherwise hides the transition screen.
        if (isTransitionRemoved)
        {
            return;
        }

        Transition.Hide();
    }

    public void APIEventHandler(APIBase iSender, bool iSuccess)
    {
        // Cleared first so taps work again even when the call failed or was rejected.
        isNowAccessingAPI = false;

        // For this result code the handler returns without hiding the transition.
        if (SpAPILists.isBlack(iSender.ResultCode))
        {
            // すでにアラートが出ているので何もしない
            return;
        }
        if (!iSuccess)
        {
            tryTransitionRemove();
            return;
        }

        if (iSender is APIPresentGetFreePresentList)
        {
            this.displayItem();
        }

    }

    private void dispListOfObject(List<GameObject> list, bool b)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetActive(b);
        }
    }

    private void displayItem()
    {
        dispListOfObject(this.objectsForSozaiPage, true);

        clearDisplayItemPresent();

        // The pool is sized to the item count first, then getObject(i) hands out one object per
        // index.
        itemObjectPoolPresent.reserveObject(APIPresentGetFreePresentList.PresentItems.Length);
        for (int i = 0; i < APIPresentGetFreePresentList.PresentItems.Length; i++)
        {
            GameObject item = itemObjectPoolPresent.getObject(i);
            item.SetActive(true);

            // Setting transform.parent keeps the world transform, so the local scale is set back
            // to 1 afterwards.
            item.transform.parent = itemDisplayGridPresent.transform;
            item.transform.localScale = new Vector3(1, 1, 1);

            RamenFreePresentPresentItem presentItem = item.GetComponent<RamenFreePresentPresentItem>();
            presentItem.presentItemRef = APIPresentGetFreePresentList.PresentItems[i];
            presentItem.disp();
        }
        itemDisplayGridPresent.Reposition();

        // Runs after Reposition so the z values that the grid layout left behind get reset.
        resetZposOfItemsPresent();

        tryTransitionRemove();
    }

    private void clearDisplayItemPresent()
    {
    }

    public void PresentItemSelected(RamenFreePresentPresentItem pitem)
    {
        if (isNowAccessingAPI)
        {
            return;
        }
        SoundManager.PlaySE("se1");

        this.selectedPresentItem = pitem;

        // This scene's controller deactivates its root in OnPushScene, so the list is hidden while
        // friends are picked.
        Loader.Instance.PushScene("RamenFreePresentSelectFriend", new RamenPacket(string.Empty, null));
    }

    private void resetZposOfItemsPresent()
    {
        // attach品の裏返り対応 全てのテクスチャを表向きにする
        int n = this.itemDisplayGridPresent.transform.childCount;
        for (int i = 0; i < n; i++)
        {
            Vector3 lpos = this.itemDisplayGridPresent.transform.GetChild(i).gameObject.transform.localPosition;
            this.itemDisplayGridPresent.transform.GetChild(i).gameObject.transform.localPosition = new Vector3(lpos.x, lpos.y, 0.0f);
        }
    }

    // 終了ボタン
    public void Quit()
    {
        SoundManager.PlaySE("se6");
        RamenFreePresentSceneController.instance.RemoveSelf(null);
    }

    // ボタンが押されたら、入力を受け取る
    public void buttonClicked(RamenFreePresentButtonSendToRoot.BUTTON_TYPE type)
    {
        // Only QUIT is handled here; any other button type does nothing.
        switch (type)
        {
            case RamenFreePresentButtonSendToRoot.BUTTON_TYPE.QUIT:
                Quit();
                break;
        }
    }

    public RamenFreePresentItemDataHolder itemDataHolder
    {
        get { return _itemDataHolder; }
        set { _itemDataHolder = value; }
    }

    public RamenFreePresentPresentItem getSelectedPresentItem()
    {
        return this.selectedPresentItem;
    }

}
