/*
 * Picks a payment-queue implementation from the operating system string and forwards calls to it.
 * Only iPhone gets one, so elsewhere CheckPayment does nothing and GetTransactionCount returns -1.
 */
using UnityEngine;

public class CheckPaymentQueueBinder
{
    public interface CheckPaymentQueueImple
    {
        void CheckPayment();
        int GetTransactionCount();
    }

    /// <summary>
    /// Creates a new instance on every call; nothing is cached between calls.
    /// </summary>
    protected static CheckPaymentQueueImple GetImpl()
    {
        CheckPaymentQueueImple impl = null;
        if( SystemInfo.operatingSystem.Contains("iPhone" )){
			impl = new CheckPaymentIOS();
		}
        return impl;
    }

    public static void CheckPayment()
    {
        var impl = GetImpl();
        if (impl != null)
        {
            impl.CheckPayment();
        }
    }

    public static int GetTransactionCount()
    {
        var impl = GetImpl();
        if (impl == null) return -1;
        return impl.GetTransactionCount();
    }
}
