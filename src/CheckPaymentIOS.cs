/*
 * Calls native iOS functions linked into the app: one checks the payment queue and logs the
 * message it returns, the other returns the native transaction list count.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class CheckPaymentIOS : CheckPaymentQueueBinder.CheckPaymentQueueImple {

    [DllImport ("__Internal")]
	private static extern string CheckPaymentQueue();

    [DllImport ("__Internal")]
	private static extern int GetTransactionListCount();

    public CheckPaymentIOS() {
    }

    public void	CheckPayment() {
    	string	checkqueMsg = CheckPaymentQueue();
    	NetLog.Log.d("CheckPaymentIOS, checkqueMsg = ", checkqueMsg );
    }

    public int GetTransactionCount() {
        return	GetTransactionListCount();
	}
}
