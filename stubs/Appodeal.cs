// Stand-in for the Appodeal ad service (AppodealAds.Unity.Api), which can't be had here: the calls
// that AppodealDemo makes. It shows nothing but a line on the console, takes no money and pays
// nothing; a non-skippable video tells its listener that it was shown, finished and closed.
using System;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int NON_SKIPPABLE_VIDEO = 2;
        private static int initialized;
        private static INonSkippableVideoAdListener nonSkippableVideoListener;

        public static void initialize(int adTypes)
        {
            initialized = adTypes;
            Console.WriteLine("[ad] initialized");
        }

        public static void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener listener)
        {
            nonSkippableVideoListener = listener;
        }

        public static bool show(int adTypes)
        {
            if ((initialized & adTypes) == 0)
            {
                return false;
            }
            if (adTypes == INTERSTITIAL)
            {
                Console.WriteLine("[ad] interstitial shown");
                return true;
            }
            Console.WriteLine("[ad] non-skippable video shown");
            if (nonSkippableVideoListener != null)
            {
                nonSkippableVideoListener.onNonSkippableVideoShown();
                nonSkippableVideoListener.onNonSkippableVideoFinished();
                nonSkippableVideoListener.onNonSkippableVideoClosed(true);
            }
            return true;
        }
    }
}
