using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// this script is just for not enabled input caret when loading screens.
/// </summary>
public class CaretDisabler : MonoBehaviour {
    private GameObject _caret;

    /// <summary>
    /// Looks up the caret each frame until it is found, then hides it once. The caret name is
    /// assumed to be "&lt;object name&gt; Input Caret".
    /// </summary>
    void Update()
    {
        if (_caret != null)
        {
            return;
        }

        InputField inputField = gameObject.GetComponent<InputField>();
        if (inputField)
        {
            RectTransform caret = (RectTransform)transform.Find(gameObject.name + " Input Caret");
            if (caret)
            {
                _caret = caret.gameObject;
                _caret.SetActive(false);
                Debug.Log("!!!");
            }
        }
    }
}
