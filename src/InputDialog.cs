/*
 * A singleton input dialog that asks for a string, int or long. The static Show overloads get the
 * value from InputDialogBinder and pass it straight to the callback. The instance path uses the
 * _Show setters to fill the UI and store the callback and default. OnEndEdit or a button press
 * then returns the typed text or the default and hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// this script is just for html input field or dialog
/// </summary>
public class InputDialog : MonoBehaviour
{
    public delegate void OnString(string str);
    public delegate void OnNumber(int num);
    public delegate void OnLong(long num);

    private static InputDialog _instance;

    public Text _title;
    public InputField _inputField;
    public Button _ok;
    public Button _cancel;
    public GameObject _disabler;

    private OnString _onString = null;
    private OnNumber _onNumber = null;
    private OnLong _onLong = null;

    private string _defaultString;
    private int _defaultNumber = 0;
    private long _defaultLong = 0;

    public static InputDialog Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
    }

    void Start()
    {
        // The instance registers itself and hides on Start, so Instance and Hide need Start to
        // have run first.
        _instance = this;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    public void OnValueChange()
    {
        Debug.Log("(" + _inputField.text + ")"); 
    }

    /// <summary>
    /// A true flag returns the field's text and false returns the stored default. Only the first
    /// non-null callback runs. Number modes parse the text, which throws if it is empty or not
    /// numeric.
    /// </summary>
    public void OnEndEdit(bool flag)
    {
        if (_onString != null)
        {
            _onString(!flag ? _defaultString : _inputField.text);
        }
        else if (_onNumber != null)
        {
            _onNumber(!flag ? _defaultNumber : int.Parse(_inputField.text));
        }
        else if (_onLong != null)
        {
            _onLong(!flag ? _defaultLong : long.Parse(_inputField.text));
        }
        
        Hide();
    }
    
    public void OnPressButton (Button obj)
    {
        // Only the _ok button confirms; every other button takes the default value.
        OnEndEdit(obj == _ok);
    }
    
    private void Show ()
    {
        gameObject.SetActive(true);
        _inputField.ActivateInputField();
        _inputField.Select();

        // _disabler is optional and is switched along with the dialog.
        if (_disabler != null)
        {
            _disabler.SetActive(true);
        }
    }

    public static void Show (string msg, string defaultValue, OnString onString = null, int limit = 14)
    {
        // The result comes back from InputDialogBinder before the callback is called, so the
        // callback runs inside this call.
        string result = InputDialogBinder.ShowForStr(msg, defaultValue);
        if (onString != null) onString(result);
    }
    
    public static void Show (string msg, int defaultValue, OnNumber onNumber = null)
    {
        int result = InputDialogBinder.ShowForInt(msg, defaultValue);
        if (onNumber != null) onNumber(result);
    }
    
    public static void Show (string msg, long defaultValue, OnLong onLong = null)
    {
        int result = InputDialogBinder.ShowForInt(msg, (int)defaultValue);
        if (onLong != null) onLong(result);
    }

    public static void Hide ()
    {
        _instance.gameObject.SetActive(false);
        // Clears all three callbacks so the next dialog cannot fire a stale one.
        _instance._onString = null;
        _instance._onNumber = null;
        _instance._onLong = null;
        if (_instance._disabler != null)
        {
            _instance._disabler.SetActive(false);
        }
    }
    
    void _Show(string msg, string defaultValue, OnString onString = null, int limit = 14)
    {
        _title.text = msg;
        _defaultString = defaultValue;
        _inputField.text = defaultValue;
        if (_inputField.isFocused != true)
        {
            _inputField.ActivateInputField();
        }
        // Each _Show sets the content type and limit for its mode and keeps only its own callback.
        _inputField.contentType = InputField.ContentType.Standard;
        _inputField.characterLimit = limit;
        _onString = onString;
    }
    
    void _Show(string msg, int defaultValue, OnNumber onNumber = null, int limit = 4)
    {
        _title.text = msg;
        _defaultNumber = defaultValue;
        _inputField.text = defaultValue.ToString();
        if (_inputField.isFocused != true)
        {
            _inputField.ActivateInputField();
        }
        _inputField.contentType = InputField.ContentType.IntegerNumber;
        _inputField.characterLimit = limit;
        _onNumber = onNumber;
    }
    
    void _Show(string msg, long defaultValue, OnLong onLong = null, int limit = 4)
    {
        _title.text = msg;
        _defaultLong = defaultValue;
        _inputField.text = defaultValue.ToString();
        if (_inputField.isFocused != true)
        {
            _inputField.ActivateInputField();
        }
        _inputField.contentType = InputField.ContentType.IntegerNumber;
        _inputField.characterLimit = limit;
        _onLong = onLong;
    }
}
