/*
 * Wraps Google Mobile Ads banner and interstitial ads for the scene. Static entry points find the
 * GameObject named "Admob", read its Admob component, and forward to private instance methods that
 * build ads from ids supplied by GameManager.admobManager. The static m_turnOn gates every
 * request, and turning it off destroys the current banner. A loaded banner is shown or hidden
 * according to isOnBannerAD. When m_openSwitchShow is set, Update alternates the banner between
 * shown and hidden on two timers. Clicks that leave the app are reported back through
 * admobManager.clickAd.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System;


public class Admob : MonoBehaviour {
    private static Admob instance;


    /// <summary>
    /// Shared by every instance and checked before any banner or interstitial request; only
    /// setTurnOnOff writes it.
    /// </summary>
    public static bool m_turnOn = true;
    private BannerView bannerView;
    private InterstitialAd interstitial;
    /// <summary>
    /// Moment of the last banner toggle, stored as a TimeSpan of DateTime.Now ticks. It starts at
    /// zero, so the first qualifying Update sees a huge gap and toggles at once.
    /// </summary>
    private TimeSpan recordTime;
    private TimeSpan currentTime;
    private TimeSpan disTS;

    //是否开关AD展示循环
    public bool m_openSwitchShow = false;
    /// <summary>
    /// Whether the timed cycle currently has the banner shown; starting false makes the first cycle
    /// step a Show.
    /// </summary>
    private bool isShowBannerAD = false;
    /// <summary>
    /// The caller's choice of banner visibility; HandleAdLoaded reads it, and the Update cycle
    /// pauses while it is false.
    /// </summary>
    public bool isOnBannerAD = true;
    //展示持续时间
    public float m_showBannerADTime = 5;
    //关闭持续时间
    public float m_closeBannerADTime = 5;

    // Use this for initialization
    void Start()
    {
    }
    /// <summary>
    /// Stores the flag only when a GameObject named "Admob" exists. Turning off destroys and clears
    /// the banner; turning on does not recreate it, so requestBanner must be called again.
    /// </summary>
    public static void setTurnOnOff(bool onoff) {
        GameObject objL = GameObject.Find("Admob");
        if (objL != null)
        {
            Admob admob = objL.GetComponent<Admob>();
            m_turnOn = onoff;
            if (!m_turnOn && admob.bannerView != null)
            {
                admob.bannerView.Destroy();
                admob.bannerView = null;
            }
        }
    }
    public static void setTurnOnOffBanner(bool onoff)
    {
        GameObject objL = GameObject.Find("Admob");
        if (objL != null)
        {
            Admob admob = objL.GetComponent<Admob>();
            // Does nothing while ads are off or no banner exists, so isOnBannerAD keeps its old
            // value in those cases.
            if (m_turnOn && admob.bannerView != null) {
                if (onoff)
                {
                    admob.isOnBannerAD = true;
                    admob.bannerView.Show();
                }
                else
                {
                    admob.isOnBannerAD = false;
                    admob.bannerView.Hide();
                }
            }
        }
    }
    void Update()
    {
        if (m_turnOn && m_openSwitchShow && isOnBannerAD && bannerView != null)
        {
            // Duration makes the gap absolute, and the cast truncates to whole seconds; with a
            // threshold of 5, the test needs timeDis of at least 6, because 5 is not greater than
            // 5.
            int timeDis = (int)recordTime.Subtract(new TimeSpan(System.DateTime.Now.Ticks)).Duration().TotalSeconds;
            // With both times at 5, the banner stays shown until 6 s pass, is hidden for another 6
            // s, then shows again; each toggle resets recordTime.
            if (isShowBannerAD && timeDis > m_showBannerADTime)
            {
                bannerView.Hide();
                recordTime = new TimeSpan(System.DateTime.Now.Ticks);
                isShowBannerAD = !isShowBannerAD;
            }
            else if (!isShowBannerAD && timeDis > m_closeBannerADTime)
            {
                bannerView.Show();
                recordTime = new TimeSpan(System.DateTime.Now.Ticks);
                isShowBannerAD = !isShowBannerAD;
                
            }
        }
    }

    void OnGUI()
    {
    }
    /// <summary>
    /// An existing banner is destroyed before RequestBanner reads the id, and a new one is created
    /// only when that id is not null.
    /// </summary>
    public static void requestBanner()
    {
        GameObject objL = GameObject.Find("Admob");
        if (objL != null)
        {
            Admob admob = objL.GetComponent<Admob>();
            if (m_turnOn) {
                if (admob.bannerView != null)
                {
                    admob.bannerView.Destroy();
                }
                admob.RequestBanner();
            }
        }
    }

    private void RequestBanner()
    {
        string yourBannerID = GameManager.admobManager.getBannerId();
        // Loading is asynchronous: whether the banner becomes visible, and the layout reserve for
        // it, are decided later in HandleAdLoaded.
        if (m_turnOn && yourBannerID != null)
        {
            // Create a 320x50 banner at the top of the screen.
            bannerView = new BannerView(yourBannerID, AdSize.Banner, AdPosition.Top);
            // Called when an ad request has successfully loaded.
            bannerView.AdLoaded += HandleAdLoaded;
            // Called when an ad request failed to load.
            bannerView.AdFailedToLoad += HandleAdFailedToLoad;
            // Called when an ad is clicked.
            bannerView.AdOpened += HandleAdOpened;
            // Called when the user is about to return to the app after an ad click.
            bannerView.AdClosing += HandleAdClosing;
            // Called when the user returned from the app after an ad click.
            bannerView.AdClosed += HandleAdClosed;
            // Called when the ad click caused the user to leave the application.
            bannerView.AdLeftApplication += HandleAdLeftApplication;

            // Load the banner with the request.
            bannerView.LoadAd(createAdRequest());
            GameManager.debugManager.setDebugInfo("bannerId=" + yourBannerID);
        }

    }
    public static void requestInterstitial(){        
        GameObject objL = GameObject.Find("Admob");
        if (objL != null)
        {
            Admob admob = objL.GetComponent<Admob>();
            if (m_turnOn) {
                admob.RequestInterstitial();
            }
        }
    }
    /// <summary>
    /// Returns true only when an interstitial exists and reports loaded. Nothing here requests the
    /// next ad, so callers use requestInterstitial for that.
    /// </summary>
    public static bool showInterstitialNow()
    {
        GameObject objL = GameObject.Find("Admob");
        if (objL != null)
        {
            Admob admob = objL.GetComponent<Admob>();
            if (admob.interstitial != null && admob.interstitial.IsLoaded())
            {
                admob.interstitial.Show();
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// When ads are on and an id is available, destroys any previous interstitial and starts
    /// loading a new one; showInterstitialNow returns false until that load finishes.
    /// </summary>
    private void RequestInterstitial()
    {
        string yourInterstitialID = GameManager.admobManager.getInterstitialId();
        if (m_turnOn && yourInterstitialID != null) {
            if (interstitial != null) {
                interstitial.Destroy();
            }
            interstitial = new InterstitialAd(yourInterstitialID);
            // Called when an ad request has successfully loaded.
            interstitial.AdLoaded += HandleInterstitialLoaded;
            // Called when an ad request failed to load.
            interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
            // Called when an ad is clicked.
            interstitial.AdOpened += HandleInterstitialOpened;
            // Called when the user is about to return to the app after an ad click.
            interstitial.AdClosing += HandleInterstitialClosing;
            // Called when the user returned from the app after an ad click.
            interstitial.AdClosed += HandleInterstitialClosed;
            // Called when the ad click caused the user to leave the application.
            interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

            // Load the interstitial with the request.
            interstitial.LoadAd(createAdRequest());
            GameManager.debugManager.setDebugInfo("interstitialId=" + yourInterstitialID);
            
        }

    }
    /// <summary>
    /// Child-directed tagging applies only when the trimmed config value is exactly "true"; "True"
    /// or "yes" produce a plain request.
    /// </summary>
    AdRequest createAdRequest() {
        string targetChild = PersistenceManager.getParamNullForConfig("ADMOB_TARGET_CHILD");
        if (targetChild.Trim().Equals("true"))
        {
            return new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();
        }
        else {
            return new AdRequest.Builder().Build();
        }


    }
    /// <summary>
    /// Logs instead of showing when the ad has not finished loading.
    /// </summary>
    private void ShowInterstitial()
    {
        
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

    #region Banner callback handlers

    /// <summary>
    /// Runs when a banner load completes. With isOnBannerAD set, it shows the banner, stores the
    /// banner height converted by Util.dip2px in GameManager.AD_BANNER_HEIGHT, closes the local
    /// banner and asks GameManager to leave room for the ad. Otherwise the loaded banner is hidden
    /// straight away.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        if (bannerView != null)
        {
            if (isOnBannerAD)
            {
                bannerView.Show();
                Debug.Log("显示广告");


                Debug.Log("显示广告:Android");
                GameManager.AD_BANNER_HEIGHT = Util.dip2px(AdSize.Banner.Height);
                AdmobManager.closeLocalAdBanner();
                GameManager.instance.setUpBlankForAD();
            }
            else {
                bannerView.Hide();
            }
        }
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    /// <summary>
    /// Treats leaving the app from a banner as a click and reports it to admobManager.
    /// </summary>
    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
        GameManager.admobManager.clickAd();
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Same click reporting as the banner's HandleAdLeftApplication.
    /// </summary>
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
        GameManager.admobManager.clickAd();

    }
    private IEnumerator invokeFinishMenuAction()
    {
        yield return new WaitForSeconds(0.01f);
    }
    #endregion

}
