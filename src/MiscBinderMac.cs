/// <summary>
/// MiscBinder for Mac desktop players; stand-in for the native plug-in: it does what MiscBinderWin
/// does.
/// </summary>
public class MiscBinderMac : MiscBinderWin
{
}
