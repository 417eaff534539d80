/*
 * On a false condition, logs msg with a stack trace and hides Transition; exceptions are
 * swallowed.
 */
using System;

public class DebugUtils
{
	public static void Assert( bool condition, string msg = "" ) {
		try {
			if ( !condition ) {
				NetLog.Log.e( msg + "\n" + Environment.StackTrace );
				Transition.Hide();
			}
		}
		catch {
		}
	}
}
