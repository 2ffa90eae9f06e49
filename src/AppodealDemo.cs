/*
 * Sets up interstitial and non-skippable video ads when the object wakes, and puts itself in a
 * static field so other scripts can reach it. It also listens for the video's callbacks. A
 * finished video adds one hint through VarManager, and the other callbacks only write a log line.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

/// <summary>
/// 广告：插屏和看视频得提示，挂在标签为 AD 的物体上
/// </summary>
public class AppodealDemo : MonoBehaviour, INonSkippableVideoAdListener
{
    public static AppodealDemo instance;

    void Awake()
    {
        // The last AppodealDemo to wake replaces any earlier one in instance.
        instance = this;
        Appodeal.initialize(Appodeal.INTERSTITIAL | Appodeal.NON_SKIPPABLE_VIDEO);
        Appodeal.setNonSkippableVideoCallbacks(this);
    }

    public void showInterstitial()
    {
        Appodeal.show(Appodeal.INTERSTITIAL);
    }

    public void showRewardedVideo()
    {
        Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
    }

    public void onNonSkippableVideoLoaded()
    {
        Debug.Log("视频加载完成");
    }

    public void onNonSkippableVideoFailedToLoad()
    {
        Debug.Log("视频加载失败");
    }

    public void onNonSkippableVideoShown()
    {
        Debug.Log("视频开始播放");
    }

    //看完视频奖励一个提示
    public void onNonSkippableVideoFinished()
    {
        VarManager.AddHintNumber(1);
    }

    public void onNonSkippableVideoClosed(bool finished)
    {
        Debug.Log("视频关闭" + finished);
    }
}
