/*
 * Owns every ad unit and drives its request, load and show cycle. Start creates the MoPub factory,
 * starts SDK init and builds one AdElement per configured banner, interstitial and rewarded unit.
 * Requests wait for init to finish, either automatically when isAutoLoadAll is set or through
 * LoadAll. Each element goes from None to Loading, then to Loaded on its load event, or to End on
 * a close or a 20 s timeout. End schedules a new request one second later, so units keep
 * reloading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameAd : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the splash and test code reach ads through it.
    /// </summary>
    public static GameAd ins;
    public bool isAutoLoadAll;
    public List<AdElement> adList;
    AdFactory adFactory;

    bool isInitSdk;

    public static event Action EventInitDone;
    public static event Action<string, string, float> EventRewardedVideoReceivedReward;

    public void Awake()
    {
        ins = this;
    }

    void Start()
    {
        adFactory = new MopubAdFactroy();
        adFactory.EventInitDone += AdFactory_EventInitDone;
        adFactory.Init();
        CreateAllAd();

    }

    void AdFactory_EventInitDone()
    {
        // Unsubscribes so this handler runs once.
        adFactory.EventInitDone -= AdFactory_EventInitDone;
        isInitSdk = true;
        if (null != EventInitDone)
        {
            EventInitDone();
        }
        // This flag may have been set by a LoadAll call made before init finished.
        if (isAutoLoadAll)
        {
            ReqAllAd();
        }
    }

    public void LoadAll()
    {
        if (isInitSdk)
        {
            ReqAllAd();
        }
        else
        {
            // Defers the request; AdFactory_EventInitDone reads this flag once the SDK is ready.
            isAutoLoadAll = true;
        }
    }

    AdElement CreateAdElement(string adUnit)
    {
        AdType adType = MoPubAdUnit.GetAdType(adUnit);
        // Every id passed here comes from MoPubAdUnit's three lists, so GetAdType resolves to a
        // type the factory creates.
        AdElement ad = adFactory.Create(adType);
        ad.id = adUnit;
        ad.adType = adType;
        ad.isVisible = false;
        ad.state = AdState.None;
        ad.EventLoaded += Ad_EventLoaded;
        ad.EventClose += Ad_EventClose;
        ad.EventRewardSucess += Ad_EventRewardSucess;
        // Init runs after the id is set and handlers attached, because the MoPub subclasses filter
        // plugin events by id.
        ad.Init();
        return ad;
    }

    List<AdElement> CreateAdList(string[] adIds)
    {
        List<AdElement> list = new List<AdElement>();
        for (int i = 0; i < adIds.Length; i++)
        {
            var ad = CreateAdElement(adIds[i]);
            list.Add(ad);
        }
        return list;
    }

    void CreateAllAd()
    {
        adList = new List<AdElement>();
        // adList order is banners, then interstitials, then rewarded units; GetAdElement returns
        // the first id match in that order.
        adList.AddRange(CreateAdList(MoPubAdUnit.BannerAdUnits));
        adList.AddRange(CreateAdList(MoPubAdUnit.InterstitialAdUnits));
        adList.AddRange(CreateAdList(MoPubAdUnit.RewardedVideoAdUnits));
    }

    public AdElement GetAdElement(string adUnit)
    {
        for (int i = 0; i < adList.Count; ++i)
        {
            var ad = adList[i];
            if (ad.id.Equals(adUnit))
            {
                return ad;
            }
        }
        return null;
    }

    void Ad_EventRewardSucess(AdElement ad)
    {
        if (null != EventRewardedVideoReceivedReward)
        {
            // The label is a fixed string and the amount is 0, so only the unit id tells
            // subscribers which reward arrived.
            EventRewardedVideoReceivedReward(ad.id, "lable", 0);
        }
    }

    void Ad_EventClose(AdElement ad)
    {
        MarkAdEnd(ad);
    }

    void Ad_EventLoaded(AdElement ad)
    {
        MarkAdLoaded(ad);
    }

    void ReqAd(AdElement ad)
    {
        // Only idle or finished units are requested; Loading or Loaded units are left alone, so
        // ReqAllAd can be called repeatedly.
        if (AdState.None == ad.state ||
            AdState.End == ad.state)
        {
            ad.state = AdState.Loading;
            // CheckTimeout measures the load time from startTime.
            ad.startTime = Time.time;
            ad.Req();
        }
    }

    IEnumerator WaitReqAd(AdElement ad, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        ReqAd(ad);
    }

    /// <summary>
    /// 加载所有广告
    /// </summary>
    public void ReqAllAd()
    {
        for (int i = 0; i < adList.Count; ++i)
        {
            var ad = adList[i];
            ReqAd(ad);
        }
    }

    void MarkAdEnd(AdElement ad)
    {
        ad.state = AdState.End;
        ad.endTime = Time.time;
        // A unit closed at Time.time 30 is requested again at about 31.
        StartCoroutine(WaitReqAd(ad, 1));
    }

    void MarkAdLoaded(AdElement ad)
    {
        ad.state = AdState.Loaded;
        // Shows straight away if a show was asked for before the load finished.
        ShowAd(ad, ad.isVisible);
    }


    void CheckTimeout(AdElement ad)
    {
        if (AdState.Loading == ad.state)
        {
            // Example: a unit requested at 10 s and still Loading at 30.5 s has waited 20.5 s,
            // which is over 20, so it is marked End.
            if (Time.time - ad.startTime > 20f)
            {
                MarkAdEnd(ad);
            }
        }
    }

    private void Update()
    {
        for (int i = 0; i < adList.Count; ++i)
        {
            var ad = adList[i];
            CheckTimeout(ad);
        }
    }

    public void ShowAd(string adUnit, bool isVisible)
    {
        var ad = GetAdElement(adUnit);
        ShowAd(ad, isVisible);
    }

    void ShowAd(AdElement ad, bool isVisible)
    {
        ad.isVisible = isVisible;
        // If the ad is not loaded yet, the stored isVisible is applied by MarkAdLoaded when the
        // load event arrives.
        if (AdState.Loaded == ad.state)
        {
            ad.Show();
            // Interstitial and rewarded ads show once. Clearing the flag stops the next load from
            // showing them again automatically. Banners keep the flag, so a reloaded banner stays
            // in its last visibility.
            if (AdType.Banner != ad.adType)
            {
                ad.isVisible = false;
            }
        }
    }
}
