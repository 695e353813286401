// Stand-in for the GSS ad SDK: there is no ad network here, so each call logs what it was asked; a
// video counts as available, and showVideoAd plays a blank one to its end and rewards the user.
using UnityEngine;

namespace GssAdSdk
{
    public interface IuserInIcentivizedCallback
    {
        void incentivizeUsers();
    }

    public abstract class GSSNetworkHandlerDelegate : MonoBehaviour
    {
        public abstract void NetworkCallFailure(string errorMsg);
        public abstract void NetworkCallSuccess(string data);
    }

    public static class TenlogixAds
    {
        public static bool isVideoAdAvailable() { return true; }

        public static void showVideoAd(IuserInIcentivizedCallback callback)
        {
            Debug.Log("Ads: video shown to its end");
            callback.incentivizeUsers();
        }

        public static void logScreen(string screen) { Debug.Log("Ads: screen " + screen); }
        public static void onApplicationPause(bool pause) { Debug.Log("Ads: pause " + pause); }
        public static void onApplicationResume() { Debug.Log("Ads: resume"); }
        public static void onApplicationQuit() { Debug.Log("Ads: quit"); }
    }

    public static class MelrovikAds
    {
        public static void logScreen(string screen) { Debug.Log("Ads: screen " + screen); }
        public static void sendAppInvite(string title, string text) { Debug.Log("Ads: invite " + title + ": " + text); }
        public static void getInterestitial(string placement) { Debug.Log("Ads: interstitial " + placement); }
        public static void init(string data) { Debug.Log("Ads: init " + (data ?? "null")); }
        public static void onApplicationQuit() { Debug.Log("Ads: quit"); }
    }
}
