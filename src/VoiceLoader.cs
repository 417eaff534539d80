/*
 * Plays voice clips that depend on the game situation and preloads the voice files listed in the
 * voice master. ResorceLoad fills urlList. Update starts one Load coroutine whenever isBusy_ is
 * clear, so queued downloads run one at a time, and each Load clears the flag when it ends. Play
 * scans the master items for a place id, keeps those whose ConditionId covers the current game
 * value, and falls back to unconditioned items when none match. It then picks one at random and
 * streams it into audioSource. Play and the queue share isBusy_, so a Play load finishing also
 * releases the queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VoiceLoader : MonoBehaviour
{
    /// <summary>
    /// Appended to every voice URL; Load still decodes the download as WAV whatever this holds.
    /// </summary>
    public string extension = ".wav";
    public delegate void LoadComplete();
    /// <summary>
    /// Set by ResorceLoad and called when Update takes the last queued URL.
    /// </summary>
    public LoadComplete loadComplete;

    /// <summary>
    /// Download queue consumed from the front by Update; each URL is removed when its load starts,
    /// not when it finishes.
    /// </summary>
    public List<string> urlList = new List<string>();

    public const string LEVEL_UP = "LEVEL_UP";
    public const string GAME_START = "GAME_START";
    public const string CREATE_RAMEN = "CREATE_RAMEN";
    public const string MISSION_CLEAR = "MISSION_CLEAR";
    public const string TRAINING_START = "TRAINING_START";
    public const string AREA_TRAINING_CLEAR = "AREA_TRAINING_CLEAR";
    public const string PREF_TRAINING_CLEAR = "PREF_TRAINING_CLEAR";
    public const string PREF_NAMIMORI_CLEAR = "PREF_NAMIMORI_CLEAR";
    public const string PREF_OOMORI_CLEAR = "PREF_OOMORI_CLEAR";
    public const string TRAINING_CLEAR = "TRAINING_CLEAR";
    public const string TRAINING_ZENKOKU_SEIHA = "TRAINING_ZENKOKU_SEIHA";
    public const string TRAINING_ALL_ZENKOKU_SEIHA = "TRAINING_ALL_ZENKOKU_SEIHA";
    public const string AREA_NAMIMORI_CLEAR = "AREA_NAMIMORI_CLEAR";
    public const string AREA_OOMORI_CLEAR = "AREA_OOMORI_CLEAR";
    public const string TIME_LIMIT_NAMIMORI_CLEAR = "TIME_LIMIT_NAMIMORI_CLEAR";
    public const string TIME_LIMIT_OOMORI_CLEAR = "TIME_LIMIT_OOMORI_CLEAR";
    public const string RAMEN_FRIEND = "RAMEN_FRIEND";
    public const string MOTENASHI_TSUIGEKI = "MOTENASHI_TSUIGEKI";
    public const string MOTENASHI_END = "MOTENASHI_END";
    public const string MOTENASHI_OKAWARI = "MOTENASHI_OKAWARI";
    public const string MOTENASHI_MANZOKU = "MOTENASHI_MANZOKU";
    public const string DELIVERY_START = "DELIVERY_START";
    public const string DELIVERY_ITADAKIMASU = "DELIVERY_ITADAKIMASU";
    public const string DELIVERY_OOATARI = "DELIVERY_OOATARI";
    public const string DELIVERY_NORMAL_END = "DELIVERY_NORMAL_END";
    public const string DELIVERY_OOATARI_END = "DELIVERY_OOATARI_END";
    public const string DELIVERY_RESULT_SUCCESS = "DELIVERY_RESULT_SUCCESS";
    public const string DELIVERY_RESULT_FAILED = "DELIVERY_RESULT_FAILED";
    public const string FRIEND_RAMEN_EAT = "FRIEND_RAMEN_EAT";

    public AudioSource audioSource;

    /// <summary>
    /// True from the moment Update starts a queued load until some Load coroutine reaches its end;
    /// it keeps Update from starting a second queued download.
    /// </summary>
    private bool isBusy_;

    void Update()
    {
        if(!isBusy_ && urlList.Count > 0)
        {
            // Starts the download without playback and removes the URL at once, so the same entry
            // is never started twice.
            StartCoroutine(Load(urlList[0], false));
            urlList.RemoveAt(0);
            isBusy_ = true;
            // loadComplete fires as soon as the last URL is dequeued, while that final download is
            // still in progress.
            if(urlList.Count == 0)
            {
                if(loadComplete != null)
                    loadComplete();
            }
        }
    }

    public void ResorceLoad(LoadComplete comp)
    {
        loadComplete = comp;
        // Every voice in the master is queued only when the VoiceMasterHash key is absent from
        // PlayerPrefs; otherwise completion is reported at once with no download. On that path
        // comp must be non-null because it is called directly.
        if(!PlayerPrefs.HasKey("VoiceMasterHash"))
        {
            for(int i = 0; i < APIMasterspGetVoiceMaster.VoiceItems.Length; i++)
            {
                // URL is ResURL + "voice/" + VoiceId + extension, the same form Play builds, so
                // both fetch the same files.
                urlList.Add(URLs.ResURL + "voice/" + APIMasterspGetVoiceMaster.VoiceItems[i].VoiceId + extension);
            }
        }
        else
        {
            loadComplete();
        }
    }

    public void Play(string PlaceId)
    {
        if(!SoundManager.EnableSE)
            return;
        
        // Unconditioned items suit any game state. Conditioned ones are added once per ConditionId
        // token that matches, so an item matching two tokens is twice as likely to be picked.
        List<APIMasterspGetVoiceMaster.VoiceItem> VoiceItemsList = new List<APIMasterspGetVoiceMaster.VoiceItem>();
        List<APIMasterspGetVoiceMaster.VoiceItem> ConditionedVoiceItemsList = new List<APIMasterspGetVoiceMaster.VoiceItem>();

        for(int i = 0 ; i < APIMasterspGetVoiceMaster.VoiceItems.Length; i++)
        {
            if(PlaceId == APIMasterspGetVoiceMaster.VoiceItems[i].PlaceId)
            {

                // Each conditioned case splits ConditionId on '|' into tokens, drops a
                // fixed-length prefix (5, 9, 10 or 6 characters depending on the case) and reads
                // the rest as one number or a min-max range. A token that is too short or not
                // numeric throws from Substring or int.Parse. A PlaceId that matches no case adds
                // nothing, so no voice plays.
                switch(PlaceId)
                {
                    case LEVEL_UP:
                        if(APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId != string.Empty)
                        {
                            string[] level = APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId.Split(new char[]{'|'});
                            for(int j = 0; j < level.Length; j ++)
                            {
                                // Example: a token of five prefix characters followed by 10-20
                                // splits into 10 and 20 and matches player levels 10 through 20
                                // inclusive; five characters followed by 15 matches level 15 only.
                                string[] minMax = level[j].Substring(5).Split(new char[]{'-'});
                                if(minMax.Length == 1)
                                {
                                    int lv = int.Parse(level[j].Substring(5));
                                    if(lv == StatusAccessor.Status.MyStatus.Level)
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                                else
                                {
                                    int min = int.Parse(minMax[0]);
                                    int max = int.Parse(minMax[1]);
                                    if(min <= StatusAccessor.Status.MyStatus.Level && StatusAccessor.Status.MyStatus.Level <= max)
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            VoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                        }
                        break;
                    case MISSION_CLEAR:
                        if(APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId != string.Empty)
                        {
                            string[] level = APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId.Split(new char[]{'|'});
                            for(int j = 0; j < level.Length; j ++)
                            {
                                // Same scheme with a nine-character prefix, compared with
                                // DialogMissionClear.Instance.missionId, which must parse as an
                                // integer.
                                string[] minMax = level[j].Substring(9).Split(new char[]{'-'});
                                if(minMax.Length == 1)
                                {
                                    int lv = int.Parse(level[j].Substring(9));
                                    if(lv == int.Parse(DialogMissionClear.Instance.missionId))
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                                else
                                {
                                    int min = int.Parse(minMax[0]);
                                    int max = int.Parse(minMax[1]);
                                    if(min <= int.Parse(DialogMissionClear.Instance.missionId) && int.Parse(DialogMissionClear.Instance.missionId) <= max)
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            VoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                        }
                        break;
                    case TRAINING_CLEAR:
                        if(APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId != string.Empty)
                        {
                            string[] level = APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId.Split(new char[]{'|'});
                            for(int j = 0; j < level.Length; j ++)
                            {
                                // Ten-character prefix, compared with trainingId of the
                                // DialogTrainingClear on the dialog DialogManager currently shows;
                                // without that component GetComponent returns null and the access
                                // throws.
                                string[] minMax = level[j].Substring(10).Split(new char[]{'-'});
                                if(minMax.Length == 1)
                                {
                                    int lv = int.Parse(level[j].Substring(10));
                                    if(lv == int.Parse(DialogManager.Instance.Current.GetComponent<DialogTrainingClear>().trainingId))
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                                else
                                {
                                    int min = int.Parse(minMax[0]);
                                    int max = int.Parse(minMax[1]);
                                    if(min <= int.Parse(DialogManager.Instance.Current.GetComponent<DialogTrainingClear>().trainingId) && int.Parse(DialogManager.Instance.Current.GetComponent<DialogTrainingClear>().trainingId) <= max)
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            VoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                        }
                        break;
                    case PREF_NAMIMORI_CLEAR:
                    case PREF_OOMORI_CLEAR:
                    case PREF_TRAINING_CLEAR:
                    case TIME_LIMIT_NAMIMORI_CLEAR:
                    case TIME_LIMIT_OOMORI_CLEAR:
                        if(APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId != string.Empty)
                        {
                            string[] level = APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId.Split(new char[]{'|'});
                            for(int j = 0; j < level.Length; j ++)
                            {
                                // Six-character prefix, compared with prefectureId of the current
                                // DialogTrainingClear; all five place ids in this case share the
                                // rule.
                                string[] minMax = level[j].Substring(6).Split(new char[]{'-'});
                                if(minMax.Length == 1)
                                {
                                    int lv = int.Parse(level[j].Substring(6));
                                    if(lv == int.Parse(DialogManager.Instance.Current.GetComponent<DialogTrainingClear>().prefectureId))
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                                else
                                {
                                    int min = int.Parse(minMax[0]);
                                    int max = int.Parse(minMax[1]);
                                    if(min <= int.Parse(DialogManager.Instance.Current.GetComponent<DialogTrainingClear>().prefectureId) && int.Parse(DialogManager.Instance.Current.GetComponent<DialogTrainingClear>().prefectureId) <= max)
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            VoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                        }
                        break;
                    case AREA_NAMIMORI_CLEAR:
                    case AREA_OOMORI_CLEAR:
                    case AREA_TRAINING_CLEAR:
                        if(APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId != string.Empty)
                        {
                            string[] level = APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId.Split(new char[]{'|'});
                            for(int j = 0; j < level.Length; j ++)
                            {
                                // Same as the case above, but compared with areaId.
                                string[] minMax = level[j].Substring(6).Split(new char[]{'-'});
                                if(minMax.Length == 1)
                                {
                                    int lv = int.Parse(level[j].Substring(6));
                                    if( lv == int.Parse(DialogManager.Instance.Current.GetComponent<DialogTrainingClear>().areaId))
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                                else
                                {
                                    int min = int.Parse(minMax[0]);
                                    int max = int.Parse(minMax[1]);
                                    if(min <= int.Parse(DialogManager.Instance.Current.GetComponent<DialogTrainingClear>().areaId) && int.Parse(DialogManager.Instance.Current.GetComponent<DialogTrainingClear>().areaId) <= max)
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            VoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                        }
                        break;
                    case MOTENASHI_TSUIGEKI:
                    case MOTENASHI_OKAWARI:
                    case MOTENASHI_END:
                    case MOTENASHI_MANZOKU:
                        if(APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId != string.Empty)
                        {
                            string[] level = APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId.Split(new char[]{'|'});
                            for(int j = 0; j < level.Length; j ++)
                            {
                                // Six-character prefix, compared with the selected boss id from
                                // StatusAccessor, parsed as an integer.
                                string[] minMax = level[j].Substring(6).Split(new char[]{'-'});
                                if(minMax.Length == 1)
                                {
                                    int lv = int.Parse(level[j].Substring(6));
                                    if(lv == int.Parse(StatusAccessor.Status.BossStatus.SelectedBossRBID))
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                                else
                                {
                                    int min = int.Parse(minMax[0]);
                                    int max = int.Parse(minMax[1]);
                                    if(min <= int.Parse(StatusAccessor.Status.BossStatus.SelectedBossRBID) && int.Parse(StatusAccessor.Status.BossStatus.SelectedBossRBID) <= max)
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            VoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                        }
                        break;
                    case DELIVERY_START:
                    case DELIVERY_ITADAKIMASU:
                    case DELIVERY_OOATARI:
                    case DELIVERY_NORMAL_END:
                    case DELIVERY_OOATARI_END:
                    case DELIVERY_RESULT_SUCCESS:
                    case DELIVERY_RESULT_FAILED:
                        if(APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId != string.Empty)
                        {
                            string[] level = APIMasterspGetVoiceMaster.VoiceItems[i].ConditionId.Split(new char[]{'|'});
                            for(int j = 0; j < level.Length; j ++)
                            {
                                // Ten-character prefix, compared with the DeliveryId of
                                // DeliveryManager's selected delivery item; the nested checks test
                                // the same inclusive range as the other cases.
                                string[] minMax = level[j].Substring(10).Split(new char[]{'-'});
                                if(minMax.Length == 1)
                                {
                                    int lv = int.Parse(level[j].Substring(10));
                                    if(lv == int.Parse(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId))
                                    {
                                        ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                    }
                                }
                                else
                                {
                                    int min = int.Parse(minMax[0]);
                                    int max = int.Parse(minMax[1]);
                                    if(min <= int.Parse(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId))
                                    {
                                        if(int.Parse(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId) <= max)
                                        {
                                            ConditionedVoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                                        }
                                    }
                                        
                                }
                            }
                        }
                        else
                        {
                            VoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                        }
                        break;
                    case RAMEN_FRIEND:
                    case GAME_START:
                    case TRAINING_START:
                    case CREATE_RAMEN:
                    case TRAINING_ZENKOKU_SEIHA:
                    case TRAINING_ALL_ZENKOKU_SEIHA:
                    case FRIEND_RAMEN_EAT:
                        // These place ids ignore ConditionId and always go to the unconditioned
                        // list.
                        VoiceItemsList.Add(APIMasterspGetVoiceMaster.VoiceItems[i]);
                        break;
                }
                
            }
        }

        string url = string.Empty;

        // Conditioned matches win outright: unconditioned items are used only when no token
        // matched, and when both lists are empty url stays empty.
        if(ConditionedVoiceItemsList.Count == 0)
        {
            if(VoiceItemsList.Count > 0)
            {
                // Range(int, int) excludes its upper bound, so with 3 items the index is 0, 1 or
                // 2.
                int randomVal = UnityEngine.Random.Range(0, VoiceItemsList.Count);
                url = URLs.ResURL + "voice/" + VoiceItemsList[randomVal].VoiceId + extension;
            }
        }
        else
        {
            int randomVal = UnityEngine.Random.Range(0, ConditionedVoiceItemsList.Count);
            if(randomVal >= 0)
            {
                url = URLs.ResURL + "voice/" + ConditionedVoiceItemsList[randomVal].VoiceId + extension;
            }
        }

        // With an empty url nothing is loaded or played.
        if(url != string.Empty)
        {
            // Load runs with isPlay true, and it also clears isBusy_ when it ends.
            StartCoroutine(Load(url, true));
            return;
        }
    }

    /// <summary>
    /// Fetches url through WWWUtils and plays it when isPlay is set and the download had no error.
    /// It then disposes the WWW and clears isBusy_.
    /// </summary>
    public IEnumerator Load(string url, bool isPlay)
    {
        bool done = true;
        // done starts true, so the loop body runs once and breaks after the first pass.
        for(int i = 0; i < 2; i++)
        {
            string id = WWWUtils.GetWaitId();
            WWW www = null;
            // WaitLoad is awaited under a fresh wait id. The WWW for the url is then taken from
            // GetFiledWWW and yielded until it is done.
            yield return StartCoroutine(WWWUtils.WaitLoad(url, id));
            bool success = WWWUtils.GetSuccess(id, true);
            www = WWWUtils.GetFiledWWW(url);
            yield return www;
            if (!www.isDone)
            {
                yield return www;
            }

            if (isPlay)
            {
                if (www.error == null)
                {
                    // Decoded as a streamed, non-3D WAV clip and played on audioSource, replacing
                    // any clip it held.
                    audioSource.clip = www.GetAudioClip(false, true, AudioType.WAV);
                    audioSource.Play();
                }
            }
            // The WWW is disposed whether or not it was played.
            www.Dispose();

            // Releases the queue so Update can start the next URL on a later frame.
            isBusy_ = false;
            if(done)
                break;
        }
    }
}
