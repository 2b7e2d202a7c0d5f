/*
 * Keeps one ad object alive across scenes and requests a top banner and an interstitial from
 * Google Mobile Ads as soon as it wakes. When the banner loads, it is shown or hidden depending on
 * which page the game controller reports as visible. Showing an interstitial falls back to Unity
 * Ads when no Google ad is loaded. When neither is available, the Google interstitial is destroyed
 * and requested again. A banner that fails with a fill-related message is retried once at the
 * smaller standard size.
 */
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Admob : MonoBehaviour
{
	public BannerView bannerView;
	public InterstitialAd interstitial;
	public string bannerAdID="YOUR_BANNER_AD_UNIT_ID";
	public string interstitialAdID="YOUR_INTERSTITIAL_AD_UNIT_ID";
	/// <summary>
	/// Lets the smaller-size banner retry happen only once in this object's lifetime.
	/// </summary>
	private bool firstTimeBannerAdLoadFailed = true;
	#region Singleton
	private static Admob instance=null;
	public static Admob Instance 
	{
        get
        {
            return instance;
        }
    }
    void Awake() {
    	// A second copy, for example from a reloaded scene, destroys itself and returns before
    	// requesting ads, so only the first instance owns a banner and an interstitial.
    	if (instance != null && instance != this) {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);//don't destroy banner gameobject

	   RequestBanner(AdSize.SmartBanner);
	   RequestInterstitial();
    }
	#endregion
	public void  ShowBannerAd(){
		bannerView.Show();
	}
	public void ShowInterstitialAd() {
		if(interstitial!=null)
		{
    		// Order of preference is a loaded Google interstitial, then a ready Unity Ads ad. With
    		// neither, the pending Google request is discarded and restarted, and nothing is
    		// shown.
    		if (interstitial.IsLoaded()) {
        		interstitial.Show();
    		}else if(Advertisement.IsReady())
    		{
    			Advertisement.Show();
    		}
    		else{
    			interstitial.Destroy();
    			RequestInterstitial();
    		}
    	}
    	else if(Advertisement.IsReady())
    	{
    		Advertisement.Show();
    	}
	}
	//************************ads start ************
	 private  void RequestBanner(AdSize adSize) {

		bannerView=new BannerView(bannerAdID,adSize, AdPosition.Top);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.AdLoaded += BannerLoaded;
		bannerView.AdFailedToLoad += BannerAdLoadFailed; 

    	bannerView.LoadAd(request);
    	
    }



	 private  void RequestInterstitial() {
		interstitial = new InterstitialAd(interstitialAdID);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.AdLoaded += InterstitialAdLoaded;
        interstitial.AdClosed += InterstitialAdClosed;
        interstitial.AdOpened += InterstitialAdOpen;
        interstitial.AdFailedToLoad += InterstitialAdLoadFailed;

    	interstitial.LoadAd(request);

    }

    //************************ads finished************
    public void BannerLoaded (object sender, EventArgs args){
		ShowHideBanner();
	}
	public void  ShowHideBanner(){
	
			if(bannerView!=null)
			{
				// The banner is hidden on the "MainMenu" and "Loading" pages and shown on every
				// other page; this runs when the banner loads and whenever the method is called.
				if(GameController.main.GetCurrentVisiblePage().Equals("MainMenu") || GameController.main.GetCurrentVisiblePage().Equals("Loading"))
				{
					print("zzzzzzzzzzzzzzzzzzzzzzzzzzzz."+GameController.main.GetCurrentVisiblePage());
					bannerView.Hide();
				}
				else{
					print("zzzzzzzzzzzzzzzzzzzzzzzzzzzz."+GameController.main.GetCurrentVisiblePage());
					bannerView.Show();
				}
					
			}

	}
	IEnumerator ShowHideBannerDemo(){
		yield return   new WaitForSeconds(0.5f);
		if(bannerView!=null)
		{
			if(GameController.main.GetCurrentVisiblePage().Equals("MainMenu") || GameController.main.GetCurrentVisiblePage().Equals("Loading"))
			{
				print("zzzzzzzzzzzzzzzzzzzzzzzzzzzz."+GameController.main.GetCurrentVisiblePage());
				bannerView.Hide();
			}
			else{
				print("zzzzzzzzzzzzzzzzzzzzzzzzzzzz."+GameController.main.GetCurrentVisiblePage());
				bannerView.Show();
			}
				
		}

	}
	//************************ads is closed and new is loaded from this
public void InterstitialAdClosed(object sender, EventArgs args)
        {
            interstitial.Destroy();//destroy the closed ad
            RequestInterstitial();//new ad is loaded from this
            print("InterstitialAdClosed event received.");
}
public void InterstitialAdLoaded(object sender, EventArgs args)
        {
       
            print("InterstitialAdLoad event received.");
}
public void InterstitialAdOpen(object sender, EventArgs args)
        {

            print("InterstitialAdOpen event received.");
}


  public void InterstitialAdLoadFailed(object sender, AdFailedToLoadEventArgs args)
        {
            print("InterstitialAdLoadFailed event received." + args.Message);

        }


        public void BannerAdLoadFailed(object sender, AdFailedToLoadEventArgs args)
        {
 
            print("BannerAdLoadFailed event received." + args.Message);
            // Only the first failure whose message contains "fill", in any letter case, triggers a
            // retry. The old view is destroyed before RequestBanner replaces bannerView and
            // attaches both handlers to the new one.
            if (firstTimeBannerAdLoadFailed && args.Message!=null && args.Message.ToLower().Contains("fill")) {
                firstTimeBannerAdLoadFailed = false;
                bannerView.Destroy();
				RequestBanner(AdSize.Banner);
            }

        }


	//************************ads finished************
}
