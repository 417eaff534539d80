/*
 * Hides an InputField's caret child once it first exists, then toggles it from select and
 * value-change handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// this script is just for not enabled input caret when loading screens and fixing the problem.
/// </summary>
public class FixInputFieldCaret : MonoBehaviour
{
    private GameObject _caret;

    void Update()
    {
        // Update keeps polling each frame until the caret has been found; after that it does
        // nothing.
        if (_caret != null)
        {
            return;
        }

        InputField inputField = gameObject.GetComponent<InputField>();
        if (inputField)
        {
            // The caret is looked up by the child name "<object name> Input Caret".
            RectTransform caret = (RectTransform)transform.Find(gameObject.name + " Input Caret");
            if (caret)
            {
                _caret = caret.gameObject;
                _caret.SetActive(false);
            }
        }
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (_caret != null)
        {
            _caret.SetActive(false);
        }
    }

    /// <summary>
    /// Any value change shows the caret again, while OnSelect hides it.
    /// </summary>
    public void ChangeValue(string str)
    {
        if (_caret != null)
        {
            _caret.SetActive(true);
        }
    }
}
