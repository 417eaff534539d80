using UnityEngine;

/// <summary>
/// アバターパーツ画面
/// </summary>
public class DialogAvatarParts : BasicItemUtils
{
    /// <summary>
    /// This class only reuses the item display it inherits.
    /// </summary>
    void Update()
    {
    }
}
