/*
 * Test behaviour that builds a master avatar from a fixed list of part ids on Start and logs each
 * part id once it is ready.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvtarTest : MonoBehaviour {
    void Start()
    {
        List<string> urls = new List<string>();
        urls.Add("0020110");
        urls.Add("0020111");
        urls.Add("0020112");
        urls.Add("0020113");
        urls.Add("0020114");
        urls.Add("0020115");
        urls.Add("0020116");
        urls.Add("0020117");
        urls.Add("0020180");
        urls.Add("0020190");

        // The MonoBehaviour is passed as a Component, so this calls the deprecated Component
        // overload.
        AvatarBuilder.GetMasterAvatar(this, urls, OnReady);
    }

    public void OnReady(Avatar iAvatar, bool iSuccess)
    {
        NetLog.Log.d("AVATAR Loaded");
        // Runs for failed builds too, because iSuccess is not checked.
        List<string> ids = iAvatar.GetPartsIDs();
        foreach ( string i in ids) 
        {
            NetLog.Log.d("id = ", i);
        }
    }

    void Update()
    {

    }
}
