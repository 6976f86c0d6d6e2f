/*
 * Starts a Flurry analytics session and the Heyzap ad SDK, then fetches an interstitial and keeps
 * trying to show it at boot. For cross-promotion, LoadMyCrossPromotionAds posts this game's
 * package to the promotion server. OnRequestFinished parses the JSON reply, ignores a reply naming
 * this same game, and otherwise stores a store link and downloads three images that become sprites
 * in Constants. Static helpers wrap Heyzap fetch and show, and video falls back to an
 * interstitial.
 */
using System;
using UnityEngine;
using BestHTTP;
using UnityEngine.UI;
using Analytics;
using Heyzap;

public class AdsManager : MonoBehaviour {
    
    
    /// <summary>
    /// Shape of the server's JSON reply. JsonUtility fills fields whose names match the keys, so
    /// renaming a field stops it being read.
    /// </summary>
    private class CrossPromotionDownloadedData {
        public string packageName;
        public string mainMenuAdLink;
        public string subMenuHorozontalAdLink;
        public string subMenuVerticalAdLink;
        public string popUpMenuAdLink;
        public string quitMenuAdLink;
    }


    void Start () {

        // Keeps this object across scene loads, so the retries that ShowBootupAds schedules with
        // Invoke still run.
        DontDestroyOnLoad(gameObject);
        service = MonoSingleton<Flurry>.Instance;
        service.SetLogLevel(LogLevel.All);
        service.StartSession(string.Empty, _androidApiKey);


		HeyzapAds.Start("HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		
		LoadInstertitialsAds();
		ShowBootupAds();
        
	}

    
    IAnalytics service;
    private string _androidApiKey = "FLURRY_API_KEY";

    /// <summary>
    /// Counts boot attempts. It starts at 1 and retrying stops once it reaches 8, which gives eight
    /// tries: the first at start and seven more one second apart.
    /// </summary>
    int boutupCounter = 1;

    // The promotion server, set in the scene.
    public string promotionServerUrl = "https://promo-server.example/ads.php";

    public void OnRequestFinished(HTTPRequest request, HTTPResponse response) {
        // A failed request hands on a null response: nothing changes.
        if (response == null)
            return;
        var responseObject = JsonUtility.FromJson<CrossPromotionDownloadedData>(response.DataAsText);

        // A reply promoting this same game leaves every Constants value unchanged.
        if (Constants.PakageName == responseObject.packageName)
            return;

        Constants.CrossPromotionGameUrl = "market://details?id=" + responseObject.packageName;

        // The three downloads run independently, and each sets its sprite only if its own response
        // arrives, so any of them may stay unset.
        new HTTPRequest(new Uri(responseObject.mainMenuAdLink),
        (HTTPRequest newRequest, HTTPResponse newResponse) =>
        {
            if (newResponse == null)
                return;
            // The rectangle spans the whole texture and the pivot is its bottom-left corner.
            Constants.MenuAdsSprite = Sprite.Create(newResponse.DataAsTexture2D, new Rect(0, 0, newResponse.DataAsTexture2D.width, newResponse.DataAsTexture2D.height), new Vector2(0, 0));
        }).Send();


        new HTTPRequest(new Uri(responseObject.subMenuHorozontalAdLink),
        (HTTPRequest newRequest, HTTPResponse newResponse) =>
        {
            if (newResponse == null)
                return;
            Constants.SubmenuSprite = Sprite.Create(newResponse.DataAsTexture2D, new Rect(0, 0, newResponse.DataAsTexture2D.width, newResponse.DataAsTexture2D.height), new Vector2(0, 0));
        }).Send();


        new HTTPRequest(new Uri(responseObject.quitMenuAdLink),
        (HTTPRequest newRequest, HTTPResponse newResponse) =>
        {
            if (newResponse == null)
                return;
            Constants.QuitAdsSprite = Sprite.Create(newResponse.DataAsTexture2D, new Rect(0, 0, newResponse.DataAsTexture2D.width, newResponse.DataAsTexture2D.height), new Vector2(0, 0));
        }).Send();


    }

    public void LoadMyCrossPromotionAds()
    {
        var request = new HTTPRequest(new Uri(promotionServerUrl), HTTPMethods.Post, OnRequestFinished);
        request.AddField("package", Constants.PakageName);
        request.AddField("platform", "android");
        request.Send();
    }


    private void HideBanner() {
    }

    public static void LoadInstertitialsAds() {
        HZInterstitialAd.Fetch();
    }

    public static void ShowInstertitialsAds() {
        HZInterstitialAd.Show();
    }

    public static void LoadVideoAds() {
    	HZVideoAd.Fetch();
    }
    
    public static void ShowVideoAds() {
    	if (HZVideoAd.IsAvailable ()) {
    		HZVideoAd.Show();
    	} else {
    		HZInterstitialAd.Show();
    	}
    }

    public static void LoadAllAds() {
		HZVideoAd.Fetch();		
		HZInterstitialAd.Fetch();
    }

    void ShowBootupAds () {
        if (HZInterstitialAd.IsAvailable ()) {
                HZInterstitialAd.Show();
        } else {

            if(boutupCounter < 8) {
                // Invoke finds the method by its name string, so renaming ShowBootupAds stops the
                // retries.
                Invoke("ShowBootupAds", 1f);
                boutupCounter ++;
            }
        }
    }
    
}
