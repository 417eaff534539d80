/// <summary>
/// MiscBinder for Mac desktop players: it does what MiscBinderWin does.
/// </summary>
public class MiscBinderMac : MiscBinderWin
{
}
