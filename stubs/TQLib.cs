// Stand-in for TQLib, the maker's helpers for outside services: house ads, the phone's rating prompt,
// analytics and sharing. What the services would show is printed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace TQLib
{
    public class TQ_CrossAd
    {
        public string ButtonTitle;
        public string link;
    }

    public class TQ_CrossAdManager : MonoBehaviour
    {
        public static TQ_CrossAdManager instance { get; private set; }
        public static event Action OnAdReceived;
        public List<TQ_CrossAd> Ads = new List<TQ_CrossAd>();

        void Awake() { instance = this; }

        void Start()
        {
            if (Ads.Count > 0 && OnAdReceived != null) OnAdReceived();
        }

        public void adButtonClicked() { Application.OpenURL(Ads[0].link); }
    }

    public class TQ_RateUs : MonoBehaviour
    {
        public static TQ_RateUs instance { get; private set; }

        void Awake() { instance = this; }

        public void confirmLike() { Console.WriteLine("phone prompt: do you like this game?"); }
    }

    public class TQ_Analytics : MonoBehaviour
    {
        public static TQ_Analytics instance { get; private set; }

        void Awake() { instance = this; }

        public void recordEvent(string name, Dictionary<string, object> data) { Analytics.CustomEvent(name, data); }
    }

    public class TQ_ShareManager : MonoBehaviour
    {
        public static TQ_ShareManager instance { get; private set; }

        void Awake() { instance = this; }

        public void Share(string text, bool withScreenshot)
        {
            if (withScreenshot) Application.CaptureScreenshot("share.png");
            Console.WriteLine("share " + text);
        }
    }
}
