// Stand-ins for the Adfurikun ad SDK (ad services, not rebuilt): they print what they would show.
// The reward one reports to the object that the scene gives it, as the SDK's callback settings do.
using System;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
    public void showBannerAd(int index)
    {
        Console.WriteLine("[ads] banner " + index + " shown");
    }

    public void hideBannerAd(int index)
    {
        Console.WriteLine("[ads] banner " + index + " hidden");
    }

    public void showIntersAd(GameObject target, int index)
    {
        Console.WriteLine("[ads] interstitial " + index + " shown");
    }
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public GameObject callbackTarget;

    public void reloadMovieReward()
    {
        Console.WriteLine("[ads] reward video ready");
        callbackTarget.SendMessage("setAdfurikunInitFlag");
    }

    public void playMovieReward()
    {
        Console.WriteLine("[ads] reward video watched");
        callbackTarget.SendMessage("setAdsReward");
    }
}
