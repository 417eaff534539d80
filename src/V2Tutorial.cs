/*
 * Runs a scripted tutorial from JSON data. Initialize reads completion flags from the player's
 * client data and per-server PlayerPrefs, then starts or resumes at a saved step. StartTutorial
 * loads the script and hooks global button events, and OnLoadedV2TutorialData splits the script
 * into setting, ignore-API, sequence and action tables. All state is static and shared: SequenceID
 * names the current step, Play shows that step's scenario lines and records its save point, and
 * Act or PlayNext advance SequenceID when an action listed for the current step arrives. While the
 * tutorial runs, API callers use GetIsNormalCall and GetAPIRes to swap real server calls for
 * canned responses; EndTutorial marks completion, removes the hooks and refreshes server data.
 */
using System;
using UnityEngine;

public class V2Tutorial
{
    #region const Characters
    public const bool NORMAL_CALL_API = false;

    /// <summary>
    /// Key looked up with GetSetting or GetSettingAsInt in the script's settingdata table.
    /// </summary>
    public const string SETTING_KEY_SHOP_BUY_CORRECTNUM = "shop_buy_correctnum";
    #endregion

    #region const PlayerPrefs
    /// <summary>
    /// All PlayerPrefs keys below are stored with URLs.GetServerPrefix() prepended, so progress is
    /// kept separately for each server.
    /// </summary>
    public const string PLAYERPREFS_V2TUTORIALINITIALIZED = "V2TutorialInitialized";
    /// <summary>
    /// Holds the step to resume from; Play overwrites it whenever a step carries a savepoint field.
    /// </summary>
    public const string PLAYERPREFS_V2TUTORIALSAVEPOINT = "V2TutorialSavePoint";
    /// <summary>
    /// The stored value is Base64-encoded UTF-8 text, decoded when [SHOPNAME_API] is expanded.
    /// </summary>
    public const string PLAYERPREFS_SHOPNAMEFORTUTORIAL = "ShopNameForTutorial";
    /// <summary>
    /// Comma-separated record: field 0 is a Base64 UTF-8 ramen name, and fields 1 and 2 are topping
    /// positions used by [TOPPINGPOS1_API] and [TOPPINGPOS2_API].
    /// </summary>
    public const string PLAYERPREFS_V2TUTORIALRAMENDATA = "V2TutorialRamenData";
    /// <summary>
    /// Special save-point value; Initialize maps it to SEQUENCE_MAIN_FOR_MAKESOUP instead of
    /// looking it up as a step.
    /// </summary>
    public const string SETTING_CLEAR_SAVE_POINT = "clear";
    #endregion

    #region const Sequence
    /// <summary>
    /// Sequence IDs must equal the "sequence" field of an entry in v2tutorialdata, and may appear
    /// in an action's "sequence" and "next" lists.
    /// </summary>
    public const string SEQUENCE_INTRO = "intro";
    public const string SEQUENCE_INFO_SELLINGRAMEN = "info_sellingramen";
    public const string SEQUENCE_MAKERAMEN_SELECT_SOUP_TAB = "makeramen_select_soup_tab";
    public const string SEQUENCE_MAKERAMEN_SELECT_SOUP = "makeramen_select_soup";
    public const string SEQUENCE_MAKERAMEN_SELECT_NOODLE_TAB = "makeramen_select_noodle_tab";
    public const string SEQUENCE_MAKERAMEN_SELECT_NOODLE = "makeramen_select_noodle";
    public const string SEQUENCE_MAKERAMEN_SELECT_TOPPING_TAB = "makeramen_select_topping_tab";
    public const string SEQUENCE_MAKERAMEN_SET_MENMA = "makeramen_set_menma";
    public const string SEQUENCE_MAKERAMEN_SET_WAKAME = "makeramen_set_wakame";
    public const string SEQUENCE_MAKERAMEN_COMPLETE1 = "makeramen_complete1";
    public const string SEQUENCE_MAKERAMEN_COMPLETE2 = "makeramen_complete2";
    public const string SEQUENCE_MAKERAMEN_COMPLETE3 = "makeramen_complete3";
    public const string SEQUENCE_MISSION_CLEAR_MAKERAMEN = "makeramen_mission_clear_makeramen";
    public const string SEQUENCE_LEVELUP_2 = "levelup_2";
    public const string SEQUENCE_INFO_MISSION_AND_PRESENTBOX = "info_mission_and_presentbox";
    public const string SEQUENCE_MENU_PRESENTBOX = "menu_presentbox";
    public const string SEQUENCE_INTRO_PRESENTBOX = "intro_presentbox";
    public const string SEQUENCE_RECEIVED_PRESENT1 = "received_present1";
    public const string SEQUENCE_RECEIVED_PRESENT2 = "received_present2";
    public const string SEQUENCE_MISSION_SHOP = "mission_shop";
    public const string SEQUENCE_FOOTERMENU_FOR_SHOP = "footermenu_for_shop";
    public const string SEQUENCE_SHOP_SELECT_TOPPING_TAB = "shop_select_topping_tab";
    public const string SEQUENCE_SHOP_SELECT_MENMA = "shop_select_menma";
    public const string SEQUENCE_SHOP_DIALOG_MENMA1_PRE = "shop_dialog_menma1_pre";
    public const string SEQUENCE_SHOP_DIALOG_MENMA1 = "shop_dialog_menma1";
    public const string SEQUENCE_SHOP_DIALOG_MENMA2 = "shop_dialog_menma2";
    public const string SEQUENCE_SHOP_DIALOG_MENMA3 = "shop_dialog_menma3";
    public const string SEQUENCE_SHOP_DIALOG_MENMA4 = "shop_dialog_menma4";
    public const string SEQUENCE_SHOP_INPUTNUMBER_INCORRECT_MENMA = "shop_inputnumber_incorrect_menma";
    public const string SEQUENCE_SHOP_INPUTNUMBER_INCORRECT_WAKAME = "shop_inputnumber_incorrect_wakame";
    public const string SEQUENCE_SHOP_INPUTNUMBER_INCORRECT_NOODLE = "shop_inputnumber_incorrect_noodle";
    public const string SEQUENCE_SHOP_SELECT_WAKAME = "shop_select_wakame";
    public const string SEQUENCE_SHOP_DIALOG_WAKAME1 = "shop_dialog_wakame1";
    public const string SEQUENCE_SHOP_DIALOG_WAKAME2 = "shop_dialog_wakame2";
    public const string SEQUENCE_SHOP_DIALOG_WAKAME3 = "shop_dialog_wakame3";
    public const string SEQUENCE_SHOP_DIALOG_WAKAME4 = "shop_dialog_wakame4";
    public const string SEQUENCE_SHOP_SELECT_NOODLE_TAB = "shop_select_noodle_tab";
    public const string SEQUENCE_SHOP_SELECT_NOODLE = "shop_select_noodle";
    public const string SEQUENCE_SHOP_DIALOG_NOODLE1 = "shop_dialog_noodle1";
    public const string SEQUENCE_SHOP_DIALOG_NOODLE2 = "shop_dialog_noodle2";
    public const string SEQUENCE_SHOP_DIALOG_NOODLE3 = "shop_dialog_noodle3";
    public const string SEQUENCE_SHOP_DIALOG_NOODLE4 = "shop_dialog_noodle4";
    public const string SEQUENCE_SHOP_SELECT_SOUP_TAB = "shop_select_soup_tab";
    public const string SEQUENCE_SHOP_SELECT_SOUP = "shop_select_soup";
    public const string SEQUENCE_SHOP_DIALOG_SOUP1 = "shop_dialog_soup1";
    public const string SEQUENCE_SHOP_DIALOG_SOUP2 = "shop_dialog_soup2";
    public const string SEQUENCE_FOOTERMENU_FOR_MYSHOP1 = "footermenu_for_myshop1";
    public const string SEQUENCE_MISSION_MAKESOUP = "mission_makesoup";
    public const string SEQUENCE_MAIN_FOR_MAKESOUP = "main_for_makesoup";
    public const string SEQUENCE_MAKESOUP_SELECT_SOUP = "makesoup_select_soup";
    public const string SEQUENCE_MAKESOUP_DIALOG_SOUPINFO = "makesoup_dialog_soupinfo";
    public const string SEQUENCE_MAKESOUP_SELECT_SOUPSLOT1 = "makesoup_select_soupslot1";
    public const string SEQUENCE_MAKESOUP_DIALOG_SOUP_SELECT = "makesoup_dialog_soup_select";
    public const string SEQUENCE_MAKESOUP_DIALOG_PAYMENT_SOUP = "makesoup_dialog_payment_soup";
    public const string SEQUENCE_MAKESOUP_DIALOG_PAYMENT_CONFIRM = "makesoup_dialog_payment_confirm";
    public const string SEQUENCE_MAKESOUP_DIALOG_SOUP_SELECT_COIN_SUCCESS = "makesoup_dialog_soup_select_coin_success";
    public const string SEQUENCE_MAKESOUP_SELECT_SOUPSLOT2 = "makesoup_select_soupslot2";
    public const string SEQUENCE_MAKESOUP_DIALOG_SOUP_COMPLETED = "makesoup_dialog_soup_completed";
    public const string SEQUENCE_MISSION_CLEAR_MAKESOUP = "mission_clear_makesoup";
    public const string SEQUENCE_FOOTERMENU_FOR_MYSHOP2 = "footermenu_for_myshop2";
    public const string SEQUENCE_ENDING = "ending";

    public const string SEQUENCE_TEST_INTRO = "test_intro";
    public const string SEQUENCE_TEST_SUCCESS = "test_success";
    public const string SEQUENCE_TEST_WAIT = "test_wait";
    #endregion

    #region const Action
    /// <summary>
    /// Action IDs are passed to Act and must equal the "action" field of an entry in actiondata;
    /// ACTION_OPENED_MAIN is handled specially and needs no entry.
    /// </summary>
    public const string ACTION_OPENED_MAIN = "action_opened_main";
    public const string ACTION_CLICK_MAIN_MAKERAMEN = "action_click_main_makeramen";
    public const string ACTION_CLICK_MAIN_MAKESOUP = "action_click_main_makesoup";
    public const string ACTION_CLICK_MAKE_NEWRAMEN = "action_click_make_newramen";
    public const string ACTION_CLICK_MAKERAMEN_TAB = "action_click_makeramen_tab";
    public const string ACTION_CLICK_MAKERAMEN_ITEM = "action_click_makeramen_item";
    public const string ACTION_DRAG_MAKERAMEN_ITEM = "action_drag_makeramen_item";
    public const string ACTION_CLICK_MAKERAMEN_COMPLETE1 = "action_click_makeramen_complete1";
    public const string ACTION_CLICK_MAKERAMEN_COMPLETE2 = "action_click_makeramen_complete2";
    public const string ACTION_CLICK_MAKERAMEN_CLOSE = "action_click_makeramen_close";
    public const string ACTION_CLOSE_DIALOG_LEVELUP = "action_close_dialog_levelup";
    public const string ACTION_CLICK_FOOTER_MYSHOP = "action_click_footer_myshop";
    public const string ACTION_CLICK_FOOTER_SHOPINFO = "action_click_footer_shopinfo";
    public const string ACTION_CLICK_FOOTER_SHOP = "action_click_footer_shop";
    public const string ACTION_CLICK_FOOTER_FRIEND = "action_click_footer_friend";
    public const string ACTION_CLICK_FOOTER_GACHA = "action_click_footer_gacha";
    public const string ACTION_CLICK_FOOTER_MENU = "action_click_footer_menu";
    public const string ACTION_CLICK_MENU_PRESENTBOX = "action_click_menu_presentbox";
    public const string ACTION_CLICK_RECEIVE_ALL_PRESENT = "action_click_receive_all_present";
    public const string ACTION_CLOSE_DIALOG_RECEIVEDPRESENT = "action_close_dialog_receivedpresent";
    public const string ACTION_CLOSESCENE_PRESENTBOX = "action_closescene_presentbox";
    public const string ACTION_CLICK_SHOP_TAB = "action_click_shop_tab";
    public const string ACTION_CLICK_SHOP_ITEM = "action_click_shop_item";
    public const string ACTION_CLICK_INPUT_BUY_NUM = "action_click_input_buy_num";
    public const string ACTION_INPUTTED_CORRECT_NUM = "action_inputted_correct_num";
    public const string ACTION_INPUTTED_INCORRECT_NUM = "action_inputted_incorrect_num";
    public const string ACTION_CLICK_PURCHASE = "action_click_purchase";
    public const string ACTION_CLICK_SELECTSOUP = "action_click_selectsoup";
    public const string ACTION_CLICK_MAKESOUP = "action_click_makesoup";
    public const string ACTION_CLICK_SOUPSLOT = "action_click_soupslot";
    public const string ACTION_CLICK_SOUPSELECT_PAYMENT = "action_click_soupselect_payment";
    public const string ACTION_CLICK_SOUPSELECT_PAYMENT_CONFIRM = "action_click_soupselect_payment_confirm";
    public const string ACTION_CLICK_PAYMENT_CONFIRM_YES = "action_click_payment_confirm_yes";
    public const string ACTION_CLOSE_DIALOG_SOUP_SELECT_COIN_SUCCESS = "action_close_dialog_soup_select_coin_success";
    public const string ACTION_CLOSE_DIALOG_SOUP_COMPLETED = "action_close_dialog_soup_completed";
    public const string ACTION_CLOSE_DIALOG_SHOP_DETAIL = "action_close_dialog_shop_detail";
    /// <summary>
    /// These three are raised by the global button hooks that StartTutorial installs, so every
    /// button press, click or hold reaches Act while the tutorial runs.
    /// </summary>
    public const string ACTION_PRESS_SGBUTTON = "action_press_sgbutton";
    public const string ACTION_CLICK_SGBUTTON = "action_click_sgbutton";
    public const string ACTION_HOLD_SGBUTTON = "action_hold_sgbutton";


    #endregion

    #region const Keys
    /// <summary>
    /// Field names read from the JSON script: sequence entries carry sequence, next, scenario,
    /// savepoint and api, action entries carry action, sequence and next, and setting entries carry
    /// key and value.
    /// </summary>
    private const string KEY_SEQUENCE = "sequence";
    private const string KEY_NEXT = "next";
    private const string KEY_SCENARIO = "scenario";
    private const string KEY_SAVEPOINT = "savepoint";
    private const string KEY_FOX = "fox";
    private const string KEY_API = "api";
    private const string KEY_KEY = "key";
    private const string KEY_VALUE = "value";
    #endregion

    #region Delegate
    public delegate void OnCompleteTutorial();
    public delegate void OnInitialized();
    #endregion

    #region Member Variables
    /// <summary>
    /// チュートリアル終了直後のログインボーナスUI出現させるかのフラグ
    /// </summary>
    public static bool IsLoginBonus = false;
    /// <summary>コールバックハンドラ</summary>
    public static OnInitialized onInitialized { get; private set; }
    /// <summary>
    /// Invoked once from EndTutorial, after the hooks are removed and before the scenario is
    /// hidden.
    /// </summary>
    public static OnCompleteTutorial onCompleteTutorial { get; set; }
    /// <summary>チュートリアル中かのフラグ</summary>
    public static bool IsTutorial { get; private set; }
    /// <summary>
    /// Current step; getCurrentData uses it to find the matching v2tutorialdata entry, and an empty
    /// value makes Play end the tutorial.
    /// </summary>
    public static string SequenceID { get; private set; }
    public static ItemClientMission MissionTickerItemClientMission { get; set; }


    /// <summary>
    /// When true, Initialize returns false at once and starts nothing.
    /// </summary>
    private static bool isInitialized = false;
    /// <summary>jsonデータ</summary>
    private static JSONObject json;
    /// <summary>シーン設定をしているjsonデータ</summary>
    private static JSONObject settingData;
    /// <summary>API停止させるjsonデータ</summary>
    private static JSONObject ignoreapiData;
    /// <summary>シナリオをしているjsonデータ</summary>
    private static JSONObject v2tutorialData;
    /// <summary>アクションをしているjsonデータ</summary>
    private static JSONObject actionData;
    #endregion

    #region Public Methods
    /// <summary>
    /// 初期化
    /// </summary>
    public static bool Initialize(OnInitialized iOnInitialized)
    {
        // Returns true only when the tutorial has been started or resumed; onInitialized runs
        // later, from OnLoadedV2TutorialData.
        NetLog.Log.d("V2Tutorial.Initialize...isInitialized:", isInitialized);
        if (!isInitialized)
        {
            onInitialized = iOnInitialized;

            // The Tutorial flag marks the older tutorial as done, and the V2Tutorial flag marks
            // this one as done; both default to false.
            var tIsV1Tutorial = StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.Tutorial, false);
            var tIsV2Tutorial = StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.V2Tutorial, false);
            var tIsV2TutorialInitialized = SGUtils.GetPlayerPrefsAsBool(URLs.GetServerPrefix() + PLAYERPREFS_V2TUTORIALINITIALIZED, false);
            // When no save point is stored, the default is SEQUENCE_INTRO, so a first run starts
            // at the intro.
            var tV2TutorialSavePoint = SGUtils.GetPlayerPrefs(URLs.GetServerPrefix() + PLAYERPREFS_V2TUTORIALSAVEPOINT, SEQUENCE_INTRO);
            // "clear" is not a step ID, so resuming from it goes to the make-soup entry step; an
            // empty stored value falls back to the intro.
            if (tV2TutorialSavePoint == SETTING_CLEAR_SAVE_POINT)
            {
                tV2TutorialSavePoint = SEQUENCE_MAIN_FOR_MAKESOUP;
            }
            else if (tV2TutorialSavePoint == string.Empty)
            {
                tV2TutorialSavePoint = SEQUENCE_INTRO;
            }

            NetLog.Log.d("V2Tutorial.Initialize...v1tutorial: ", tIsV1Tutorial);
            NetLog.Log.d("V2Tutorial.Initialize...v2tutorial: ", tIsV2Tutorial);
            NetLog.Log.d("V2Tutorial.Initialize...v2tutorialInitialized: ", tIsV2TutorialInitialized);
            NetLog.Log.d("V2Tutorial.Initialize...Savepoint: ", tV2TutorialSavePoint);
            
            // Decision order: if this tutorial is already done, return false; if it was never
            // started and the old tutorial is done, return false; if it was never started
            // otherwise, start at the intro; if it was started, resume at the save point.
            if (tIsV2Tutorial)
            {
                NetLog.Log.d("V2Tutorial.Initialize...v2チュートリアル完了");
                
                return false;
            }
            else
            {
                if (!tIsV2TutorialInitialized)
                {
                    if (tIsV1Tutorial)
                    {
                        NetLog.Log.d("V2Tutorial.Initialize...v1時代にチュートリアル完了済");
                        
                        return false;
                    }
                    else
                    {
                        NetLog.Log.d("V2Tutorial.Initialize...v2初プレイ");
                        // Records that the tutorial has begun so a later launch takes the resume
                        // branch, and resets the save point to the intro.
                        UnityEngine.PlayerPrefs.SetString(URLs.GetServerPrefix() + PLAYERPREFS_V2TUTORIALINITIALIZED, "t");
                        UnityEngine.PlayerPrefs.SetString(URLs.GetServerPrefix() + PLAYERPREFS_V2TUTORIALSAVEPOINT, SEQUENCE_INTRO);
                        // Writes the prefs to disk at once so a crash during the first steps still
                        // resumes.
                        UnityEngine.PlayerPrefs.Save();
                        IsTutorial = true;
                    }
                }
                else
                {
                    NetLog.Log.d("V2Tutorial.Initialize...v2チュートリアル中");
                    NetLog.Log.d("V2Tutorial.Initialize...ShopName:", URLs.GetServerPrefix() + PLAYERPREFS_SHOPNAMEFORTUTORIAL, SGUtils.GetPlayerPrefs(URLs.GetServerPrefix() + PLAYERPREFS_SHOPNAMEFORTUTORIAL, string.Empty));
                    IsTutorial = true;
                }
                // In the first-play branch the save point is normally already the intro, because
                // nothing has been stored yet.
                StartTutorial(tV2TutorialSavePoint);
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// チュートリアル開始
    /// </summary>
    /// <param name="v2tutorialSavePoint"></param>
    private static void StartTutorial(string v2tutorialSavePoint)
    {
        NetLog.Log.d("V2Tutorial.StartTutorial");
        // Drag scrolling is turned off for the whole tutorial and restored in EndTutorial.
        UIDraggablePanel.IsDraggable = false;
        NetLog.Log.d("V2Tutorial.StartTutorial2");
        SequenceID = v2tutorialSavePoint;
        NetLog.Log.d("V2Tutorial.StartTutorial3");
        // The script arrives through OnLoadedV2TutorialData, which fills the JSON tables and then
        // calls onInitialized; SequenceID is set first so a play started from that callback uses
        // the resume point.
        Scenario.Instance.LoadTextData(
            URLs.V2TutorialDataURL,
            OnLoadedV2TutorialData);
        // Global hooks that turn any button press, click or hold into Act calls; EndTutorial sets
        // them back to null.
        UIButtonMessage.OnPressHandler = OnPressButton;
        UIButtonMessage.OnClickHandler = OnClickButton;
        SGButton.OnHoldHandler = OnHoldButton;
    }

    /// <summary>
    /// チュートリアル終了
    /// </summary>
    private static void EndTutorial()
    {
        // Saving the V2Tutorial flag makes every later Initialize return false.
        StatusAccessor.Status.MyStatus.ClientData.SetBool(ClientData.ClientDataTypes.V2Tutorial, true);
        StatusAccessor.Status.MyStatus.ClientData.Save();
        UIDraggablePanel.IsDraggable = true;
        // Asks the UI to show the login bonus right after the tutorial.
        IsLoginBonus = true;
        IsTutorial = false;
        // Removing the hooks stops button events from reaching Act; IsTutorial is already false,
        // so Act would ignore them anyway.
        UIButtonMessage.OnPressHandler = null;
        UIButtonMessage.OnClickHandler = null;
        SGButton.OnHoldHandler = null;
        if (onCompleteTutorial != null)
        {
            onCompleteTutorial();
        }
        Scenario.Hide(false);
        // While the tutorial ran, server calls could be replaced by canned responses, so
        // notifications and status are fetched again here.
        execAPIs();
        // Reports user level 2 to the Tapjoy SDK once the tutorial finishes.
        TapjoyUnity.Tapjoy.SetUserLevel(2);
    }

    /// <summary>
    /// Runs the same end steps without checking IsTutorial, so it can be called whether or not a
    /// tutorial is active.
    /// </summary>
    public static void ForceEndTutorial()
    {
        EndTutorial();
    }

    /// <summary>
    /// シナリオのjsonデータ　読み込み完了
    /// </summary>
    /// <param name="iTextData">jsonデータ</param>
    public static void OnLoadedV2TutorialData(string iTextData)
    {
        NetLog.Log.d("V2Tutorial.Initialize...onLoadedV2TutorialData");
        // Parses the text as JSON; the four top-level fields used below are expected to be arrays.
        json = new JSONObject(iTextData, -2, false, false);
        settingData = json.GetField("settingdata");
        ignoreapiData = json.GetField("ignoreapidata");
        v2tutorialData = json.GetField("v2tutorialdata");
        actionData = json.GetField("actiondata");

        // If any table is missing, an error message is shown in the scenario window, but
        // onInitialized still runs below.
        if (settingData == null || ignoreapiData == null || v2tutorialData == null || actionData == null)
        {
            Scenario.Play("#BGFIN#FLID:1;ZOOM#CHID:1#MLMES:[ff0000]v2tutorial.json[-]の文法が\n間違ってるわよ！", null);
        }

        // Called without a null check, so Initialize must have received a callback before the
        // script loads.
        onInitialized();
    }

    /// <summary>
    /// V2Tutorial専用scenario最中の制御をする
    /// </summary>
    public static void OnShowScene()
    {
        Scenario.StartScenarioForWait();
    }

    /// <summary>
    /// SequenceIDのシナリオを再生する
    /// </summary>
    public static bool Play()
    {
        NetLog.Log.i("V2TutorialLog sequence: " + SequenceID + " ====================================");
        NetLog.Log.d("V2Tutorial.Play...squenceID:", SequenceID);
        // An empty SequenceID is how a script signals the end: a step whose next is an empty
        // string ends the tutorial here.
        if (SequenceID == string.Empty)
        {
            NetLog.Log.d("V2Tutorial.Play...Error");
            EndTutorial();
            
            // 終了
            return false;
        }

        // getCurrentData returns the v2tutorialdata entry whose sequence field equals SequenceID.
        var tCurrentData = getCurrentData();
        // Only steps with a savepoint field update the resume point; other steps leave the last
        // stored one, so a relaunch restarts at the most recent marked step.
        var tSavePoint = tCurrentData.GetField(KEY_SAVEPOINT);
        if (tSavePoint != null)
        {
            var tSavePointStr = tSavePoint.str;
            UnityEngine.PlayerPrefs.SetString(URLs.GetServerPrefix() + PLAYERPREFS_V2TUTORIALSAVEPOINT, tSavePointStr);
            UnityEngine.PlayerPrefs.Save();
        }
        // Queues the step's scenario lines; the step stays current until Act or PlayNext changes
        // SequenceID.
        playScenario(tCurrentData);

        return true;
    }

    /// <summary>
    /// Button and screen events report here; events are dropped unless the tutorial is running.
    /// </summary>
    public static void Act(string iActionID)
    {
        if (!IsTutorial)
        {
            return;
        }

        NetLog.Log.d("V2Tutorial.Act...actionID:", iActionID);
        // Reopening the main screen clears pending end dialogs and replays the current step
        // without advancing.
        if (iActionID == ACTION_OPENED_MAIN)
        {
            EndDialogManager.Instance.Clear();
            Play();
        }
        else
        {
            // CheckAction returns the position of the current step in the action's sequence list,
            // or -1 when the action is unknown or not expected at this step; -1 means the event is
            // ignored.
            var tCheckResult = CheckAction(iActionID);

            if (tCheckResult != -1)
            {
                NetLog.Log.d("V2Tutorial.Act PlayNext...OK!");
                var tActionJson = getValueByStr(actionData, "action", iActionID);
                var tNextSequences = tActionJson.GetField(KEY_NEXT);
                NetLog.Log.d("V2Tutorial.Act tNextSequences...", tNextSequences);
                // With a next list, the matched index picks the parallel entry: sequence ["a","b"]
                // and next ["x","y"] while on "b" gives index 1, so SequenceID becomes "y"; the
                // next list needs at least as many entries as the sequence list.
                if (tNextSequences != null)
                {
                    SequenceID = tNextSequences[tCheckResult].str;
                }
                else
                {
                    // Without a next list on the action, the current step's own next field decides
                    // where to go.
                    var tCurrentData = getCurrentData();
                    var tNextSequenceID = tCurrentData.GetField(KEY_NEXT).str;
                    NetLog.Log.d("V2Tutorial.Act NextSequenceID...", tNextSequenceID);
                    SequenceID = tNextSequenceID;
                }
                Play();
            }
        }
    }

    /// <summary>
    /// つぎSequenceIDのシナリオを再生する
    /// </summary>
    public static bool PlayNext()
    {
        // Advances through the current step's next field without checking any action, then plays
        // it; returns Play's result, or false outside the tutorial.
        NetLog.Log.d("V2Tutorial.PlayNext");
        if (!IsTutorial)
        {
            return false;
        }

        var tCurrentData = getCurrentData();
        var tNextSequenceID = tCurrentData.GetField(KEY_NEXT).str;
        NetLog.Log.d("V2Tutorial.NextSequenceID...", tNextSequenceID);
        SequenceID = tNextSequenceID;

        return Play();
    }

    /// <summary>
    /// 通常のAPIを叩いていいのかチェックする
    /// </summary>
    /// <param name="iAPIName">対象を呼び出すAPIクラス名</param>
    /// <param name="iIsUseTranslateReturnValue">呼び出し側直下で現状のGetResultの値の変換(translate,preserve,persist)を使用しているか。</param>
    /// <returns>通常どおりのAPI(実動API)を叩くならtrue、叩かないならfalse。</returns>
    public static bool GetIsNormalCall(string iAPIName, bool iIsUseTranslateReturnValue)
    {
        // Outside the tutorial, before the script is loaded, or with no current step, every API
        // runs normally.
        if (!IsTutorial || v2tutorialData == null || SequenceID == string.Empty)
        {
            return true;
        }

        NetLog.Log.i("V2TutorialLog GetIsNormalCall ... ", SequenceID, iAPIName, iIsUseTranslateReturnValue);

        // A step with no api object lets every API run, including those in the ignore list.
        var tApiData = getCurrentData().GetField(KEY_API);
        if (tApiData == null)
        {
            // すべてのAPIを実行させる
            return true;
        }
        var tIndividualData = tApiData.GetField(iAPIName);
        // If the step has an api object but no entry for this API, the global ignore list decides:
        // listed APIs are blocked, others run.
        if (tIndividualData == null)
        {
            if (GetIsIgnoreCall(iAPIName))
            {
                NetLog.Log.i("V2TutorialLog GetIsNormalCall ... 無視にあった");
                return false;
            }
            NetLog.Log.i("V2TutorialLog GetIsNormalCall ... 無視に無かった");
            return true;
        }
        NetLog.Log.i("V2TutorialLog GetIsNormalCall ... 代替APIあり");
        // A canned response exists: callers that use the translated return value get false and
        // should read GetAPIRes, while others get true and still make the real call.
        return !iIsUseTranslateReturnValue;
    }

    /// <summary>
    /// 呼ぶのを無視するAPIなのか
    /// </summary>
    /// <param name="iAPIName">対象を呼び出すAPIクラス名</param>
    /// <returns>true　無視して良い　false　無視してはいけない</returns>
    public static bool GetIsIgnoreCall(string iAPIName)
    {
        // ignoreapidata is a flat array of API class names; the match is exact and case-sensitive.
        var tWaitingListJson = ignoreapiData;
        var tListLen = tWaitingListJson.Count;

        for (int i = 0; i < tListLen; ++i)
        {
            if (tWaitingListJson[i].str == iAPIName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds a fake server response from the current step's api entry, or returns an empty string
    /// when the step has no entry for this API.
    /// </summary>
    public static string GetAPIRes(string iAPIName)
    {
        NetLog.Log.d("V2Tutorial.GetAPIRes...Call Api Class = :", iAPIName);
        var tRes = string.Empty;
        var tApiJson = getCurrentData().GetField(KEY_API);
        if (tApiJson != null)
        {
            var tApiValue = tApiJson.GetField(iAPIName);
            if (tApiValue != null)
            {
                var tApiValueStr = tApiValue.str;
                // Adds a trailing line break unless the body already ends with "]", for example a
                // body ending in a tag such as [LF].
                if (tApiValueStr.Substring(tApiValueStr.Length - 1) != "]")
                {
                    tApiValueStr += "[LF]";
                }
                // Prefixes the header lines "0", APIVersion and the server-adjusted epoch in
                // milliseconds: body "abc" becomes "0[LF]<version>[LF]<time>[LF]abc[LF]", and then
                // each [LF] becomes a newline.
                tApiValueStr = "0[LF]" + APIBase.APIVersion + "[LF]" + APIBase.GetEpochMillsAdjustServer() + "[LF]" + tApiValueStr;
                tApiValueStr = tApiValueStr.Replace("[LF]", "\n");
                // Scenario setting tags are expanded first, then this class's API tags, so a
                // setting value may itself contain an API tag.
                tApiValueStr = Scenario.TranslateSetting(tApiValueStr);
                tApiValueStr = translateSpecialTag(tApiValueStr);
                tRes = tApiValueStr;
            }
        }
        return tRes;
    }

    /// <summary>
    /// Returns 0 when the key is missing; a value that is not an integer makes Int32.Parse throw.
    /// </summary>
    public static int GetSettingAsInt(string iKey)
    {
        var tValueStr = GetSetting(iKey);
        if (tValueStr != string.Empty)
        {
            return Int32.Parse(GetSetting(iKey));
        }
        return 0;
    }

    /// <summary>
    /// settingdata is an array of {key, value} objects searched in order, so the first entry with a
    /// matching key wins; returns an empty string when there is no match or the script is not
    /// loaded.
    /// </summary>
    public static string GetSetting(string iKey)
    {
        if (settingData != null)
        {
            int tDataCount = settingData.Count;
            for (int i = 0; i < tDataCount; ++i)
            {
                if (settingData[i].GetField(KEY_KEY).str == iKey)
                {
                    return settingData[i].GetField(KEY_VALUE).str;
                }
            }
        }
        return string.Empty;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Expands placeholders in a canned response: current time, user ID and class of year come from
    /// live values, and the shop name, ramen name and topping positions come from the PlayerPrefs
    /// saved earlier in the tutorial.
    /// </summary>
    private static string translateSpecialTag(string iData)
    {
        iData = translateOneSpecialTag(iData, "[CURRENTTIME_API]", APIBase.GetEpochMills().ToString());
        iData = translateOneSpecialTag(iData, "[RID_API]", LoginSaSp.UserId);
        iData = translateOneSpecialTag(iData, "[KI_API]", StatusAccessor.Status.MyStatus.ClassOfYear.ToString());
        while (true)
        {
            int tFox = iData.IndexOf("[SHOPNAME_API]");
            if (tFox == -1)
            {
                break;
            }
            // The shop name is stored Base64-encoded, so it is decoded as UTF-8 before it is
            // inserted.
            NetLog.Log.d("V2Tutorial.translateSpecialTag...ShopName:", URLs.GetServerPrefix() + PLAYERPREFS_SHOPNAMEFORTUTORIAL, System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(SGUtils.GetPlayerPrefs(URLs.GetServerPrefix() + PLAYERPREFS_SHOPNAMEFORTUTORIAL, string.Empty))));
            iData = translateOneSpecialTag(iData, "[SHOPNAME_API]", System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(SGUtils.GetPlayerPrefs(URLs.GetServerPrefix() + PLAYERPREFS_SHOPNAMEFORTUTORIAL, string.Empty))));
        }
        while (true)
        {
            int tFox = iData.IndexOf("[RAMENNAME_API]");
            if (tFox == -1)
            {
                break;
            }
            // The ramen record is read again on each pass; it is comma-separated, and its first
            // field is the Base64-encoded name.
            var tRamenPartsPositionData = SGUtils.GetPlayerPrefs(URLs.GetServerPrefix() + PLAYERPREFS_V2TUTORIALRAMENDATA, string.Empty);
            var tRamenPartsPositionDatas = tRamenPartsPositionData.Split(',');
            if (tRamenPartsPositionDatas.Length > 0) {
                iData = iData.Replace("[RAMENNAME_API]", System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(tRamenPartsPositionDatas[0])));
            }
            else {
                iData = iData.Replace("[RAMENNAME_API]", string.Empty);
            }
        }
        while (true)
        {
            int tFox = iData.IndexOf("[TOPPINGPOS1_API]");
            if (tFox == -1)
            {
                break;
            }
            // With a stored record of "<name>,3,5", [TOPPINGPOS1_API] becomes "3"; with only
            // "<name>" stored, it falls back to "1".
            var tRamenPartsPositionData = SGUtils.GetPlayerPrefs(URLs.GetServerPrefix() + PLAYERPREFS_V2TUTORIALRAMENDATA, string.Empty);
            var tRamenPartsPositionDatas = tRamenPartsPositionData.Split(',');
            if (tRamenPartsPositionDatas.Length > 1)
            {
                iData = iData.Replace("[TOPPINGPOS1_API]", tRamenPartsPositionDatas[1]);
            }
            else
            {
                iData = iData.Replace("[TOPPINGPOS1_API]", "1");
            }
        }
        while (true)
        {
            int tFox = iData.IndexOf("[TOPPINGPOS2_API]");
            if (tFox == -1)
            {
                break;
            }
            // Same as the first position, using field 2 and a default of "2".
            var tRamenPartsPositionData = SGUtils.GetPlayerPrefs(URLs.GetServerPrefix() + PLAYERPREFS_V2TUTORIALRAMENDATA, string.Empty);
            var tRamenPartsPositionDatas = tRamenPartsPositionData.Split(',');
            if (tRamenPartsPositionDatas.Length > 2)
            {
                iData = iData.Replace("[TOPPINGPOS2_API]", tRamenPartsPositionDatas[2]);
            }
            else
            {
                iData = iData.Replace("[TOPPINGPOS2_API]", "2");
            }
        }

        return iData;
    }

    /// <summary>
    /// Asks the main screen to fetch notifications and reloads the player's status from the server.
    /// </summary>
    private static void execAPIs() {
        Loader.Instance.Main.GetComponent<Main>().DoOperationGetNotification();
        StatusAccessor.Status.MyStatus.GetStatus();
    }

    /// <summary>
    /// Replace changes every occurrence at once; the loop repeats until the tag no longer appears
    /// in the text.
    /// </summary>
    private static string translateOneSpecialTag(string iData, string iTag, string iReplaceData)
    {
        while (true)
        {
            int tFox = iData.IndexOf(iTag);
            if (tFox == -1)
            {
                break;
            }
            iData = iData.Replace(iTag, iReplaceData);
        }
        return iData;
    }

    private static void OnClickButton()
    {
        Act(ACTION_CLICK_SGBUTTON);
    }

    private static void OnPressButton()
    {
        Act(ACTION_PRESS_SGBUTTON);
    }

    private static void OnHoldButton()
    {
        Act(ACTION_HOLD_SGBUTTON);
    }

    /// <summary>
    /// True only while the tutorial runs, no one-frame scenario animation is playing, and the given
    /// ID equals the current step.
    /// </summary>
    private static bool CheckSequence(string iSequenceID)
    {
        NetLog.Log.d("V2Tutorial.CheckSequence...", iSequenceID, "IsTutorial:", IsTutorial, "IsExistAnimation:", Scenario.IsExistAnimation);
        if (!IsTutorial)
        {
            return false;
        }
        // 1コマ再生中ならfalse
        if (Scenario.IsExistAnimation)
        {
            return false;
        }

        return SequenceID == iSequenceID;
    }

    /// <summary>
    /// Finds the actiondata entry for the action, then scans its sequence list for the current
    /// SequenceID; the first matching position is returned, and -1 is returned when there is no
    /// match.
    /// </summary>
    private static int CheckAction(string iActionID)
    {
        NetLog.Log.d("V2Tutorial.CheckAction...", iActionID, "IsTutorial:", IsTutorial, "IsExistAnimation:", Scenario.IsExistAnimation);
        int checkResult = -1;

        var tActionJson = getValueByStr(actionData, "action", iActionID);
        if (tActionJson != null)
        {
            var tCheckSequenceData = tActionJson.GetField(KEY_SEQUENCE);
            // Assumes every action entry has a sequence array.
            var tCheckSequenceCount = tCheckSequenceData.Count;
            NetLog.Log.d("V2Tutorial.CheckAction checkSequenceCount:", tCheckSequenceCount);

            for (int tIndex = 0; tIndex < tCheckSequenceCount; ++tIndex)
            {
                NetLog.Log.d("V2Tutorial.CheckAction sequenceCheck...", SequenceID, tCheckSequenceData[tIndex].str);
                if (tCheckSequenceData[tIndex].str == SequenceID)
                {
                    checkResult = tIndex;
                    break;
                }
            }
        }

        return checkResult;
    }

    /// <summary>
    /// Returns null when no entry's sequence field matches SequenceID.
    /// </summary>
    private static JSONObject getCurrentData()
    {
        return getValueByStr(v2tutorialData, KEY_SEQUENCE, SequenceID);
    }

    private static void playScenario(JSONObject iJsonObject)
    {
        // Hides the scenario window, then queues each string in the scenario array in order.
        var tDataCount = iJsonObject.GetField(KEY_SCENARIO).Count;
        Scenario.Hide(false);
        for (int i = 0; i < tDataCount; ++i)
        {
            Scenario.Play(iJsonObject.GetField(KEY_SCENARIO)[i].str, null);
        }
    }

    /// <summary>
    /// The numeric field is truncated to int before comparison, so a stored 2.9 matches 2; returns
    /// null when nothing matches.
    /// </summary>
    private static JSONObject getValueByInt(JSONObject iJsonObject, string iKey, int iData)
    {
        for (int i = 0; i < iJsonObject.Count; ++i)
        {
            if ((int)iJsonObject[i].GetField(iKey).n == iData)
            {
                return iJsonObject[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Linear search that returns the first element whose iKey field has the string value iData, or
    /// null; every element must carry the iKey field.
    /// </summary>
    private static JSONObject getValueByStr(JSONObject iJsonObject, string iKey, string iData)
    {
        for (int i = 0; i < iJsonObject.Count; ++i)
        {
            if (iJsonObject[i].GetField(iKey).str == iData)
            {
                return iJsonObject[i];
            }
        }
        return null;
    }
    #endregion
}
