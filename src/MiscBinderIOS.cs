/// <summary>
/// MiscBinder for iOS; stand-in for the native plug-in: it does what MiscBinderWin does.
/// </summary>
public class MiscBinderIOS : MiscBinderWin
{
}
