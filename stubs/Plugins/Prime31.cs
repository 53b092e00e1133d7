// Stand-in for the Prime31 Etcetera plug-in: the store's review prompt is logged, not shown.
using UnityEngine;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        public static void askForReviewNow(string message)
        {
            Debug.Log("[Review] " + message);
        }
    }
}
