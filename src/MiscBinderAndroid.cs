/// <summary>
/// MiscBinder for Android; stand-in for the native plug-in: it does what MiscBinderWin does.
/// </summary>
public class MiscBinderAndroid : MiscBinderWin
{
}
