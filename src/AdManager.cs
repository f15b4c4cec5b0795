/*
 * Persistent singleton that runs the game's advertising, analytics and high-score storage. Awake
 * requests a banner, an interstitial and a rewarded video, starts screen logging, and keeps the
 * object across scene loads. Ad SDK callbacks push work onto a queue that Update drains on the
 * main thread. A rewarded video records why it was shown in callCondition, pauses the game with
 * OffMusic, and on reward runs HandlePlayerReward for that reason; closing an ad reloads the next
 * one and resumes via OnMusic. Scene loads show or hide the banner and log the new scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour 
{
	public static AdManager Instance {get; set;}
	/// <summary>
	/// Static and taken from this object's children, inactive ones included, so the in-house banner
	/// can start hidden.
	/// </summary>
	private static Image adImage;

	GoogleAnalyticsV4 gav4;

	private string storeURL;

	[HideInInspector] public int newRoundCount, roundCount, currentDoubleUpCount, doubleUpCount;

	/// <summary>
	/// Ad event handlers add work here instead of touching the game directly. Update then runs it
	/// on Unity's main thread; the queue is safe to share between the two threads.
	/// </summary>
	private ConcurrentQueue<Action> q = new ConcurrentQueue<Action>();

	private string previousScene = "GameModeScene";
	private int currentCategoryPlayed = 1;

	[HideInInspector] public bool adFailedToLoad;
	void Update()
	{
		Action action;
		while (q.TryDequeue(out action))
			action();
	}

	void Awake()
	{
		roundCount = 2;
		// With ints Random.Range excludes the maximum, so doubleUpCount is 2, 3 or 4.
		doubleUpCount = UnityEngine.Random.Range(2,5);

		if(Instance == null)
		{
			Instance = this;
			adImage = GetComponentInChildren<Image>(true);
		}

		if (Instance != this)
		{
			Destroy(gameObject);
			// Returning here keeps a duplicate from logging analytics and requesting ads a second
			// time.
			return;
		}
	
		gav4 = FindObjectOfType<GoogleAnalyticsV4>();

		LogAnalytics();

		LogAnalyticsInGame(currentScene);

		RequestBanner();
		RequestInterstitial();
		RequestRewardBasedVideo();
		
		// Keeps this instance, its loaded ads and its event subscriptions alive across scene
		// changes.
		DontDestroyOnLoad(gameObject);
	}
	[HideInInspector]
	public string currentScene;

	void OnDisable()
	{		
	}

	////////////////////////////////////// ADMOB ADS

	public void DestroyBanner()
	{
		// The interstitial is destroyed here too; both must be requested again before ShowBanner,
		// HideBanner, ReloadBanner or ShowInterstitial use them.
		bannerView.Destroy();
		interstitial.Destroy();
	}

	void OnLevelWasLoaded()
	{
		// currentScene is set before logging, because LogAnalyticsInGame copies it into
		// previousScene.
		currentScene = SceneManager.GetActiveScene().name;

		if(currentScene == "GameModeScene")
		{
			// Entering GameModeScene loads a fresh banner ad and shows it; in every other scene
			// the banner is hidden.
			ReloadBanner();			
			ShowBanner();
		}
		else
		{
			HideBanner();
		}

		LogAnalyticsInGame(currentScene);
	}

	// Banner
	 
	[SerializeField] private string androidBannerAdUnit;
	[SerializeField] private string androidInterstitialAdUnit;
	[SerializeField] private string IOSBannerAdUnit;
	[SerializeField] private string IOSInterstitialAdUnit;

	private InterstitialAd interstitial;
	private BannerView bannerView;
	public void RequestBanner()
	{
		string bannerAdUnit;

		bannerAdUnit = androidBannerAdUnit;

		if(bannerView != null)
		{
			// Destroying the old view first keeps only one banner on screen. The handler is added
			// to the new view, so it is never subscribed twice to the same one.
			bannerView.Destroy();
		}

		bannerView = new BannerView(bannerAdUnit, AdSize.SmartBanner, AdPosition.Bottom);

		AdRequest request = new AdRequest.Builder().Build();

		bannerView.LoadAd(request);

		bannerView.OnAdLoaded += OnAdLoaded;


	}

	/// <summary>
	/// A banner that finishes loading appears on its own. If it arrives while any scene but
	/// GameModeScene is active, it is hidden again.
	/// </summary>
	public void OnAdLoaded(object sender, EventArgs args)
	{
		if(SceneManager.GetActiveScene().name != "GameModeScene")
		{		
			HideBanner();
			Debug.Log("Banner AD hidden");
		}
	}

	public void ShowBanner()
	{		 
		// Works through the singleton's views, so a call on a duplicate instance still reaches the
		// live banner.
		Instance.bannerView.Show();
	}

	public void HideBanner()
	{			 
		Instance.bannerView.Hide();
	}

	public void ReloadBanner()
	{
		AdRequest request = new AdRequest.Builder().Build();

		Instance.bannerView.LoadAd(request);
	}

	public void ShowInHouseBanner()
	{
		adImage.gameObject.SetActive(true);
	}

	public void HideInHouseBanner()
	{
		adImage.gameObject.SetActive(false);
	}

	// Interstitial

	public void RequestInterstitial()
	{
		string mediatedAdUnit;

		mediatedAdUnit = androidInterstitialAdUnit;

		if(interstitial != null)
		{
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(mediatedAdUnit);

		AdRequest request = new AdRequest.Builder().Build();

		interstitial.LoadAd(request);

		// Each interstitial gets its own close handler, which requests the next one; this keeps
		// one interstitial loading after every close.
		interstitial.OnAdClosed += ReloadInterstitial;

	}

	public void ShowInterstitial()
	{
		if (interstitial.IsLoaded ()) {
			// Mutes and freezes the game (timeScale 0) while the ad covers it; ReloadInterstitial
			// restores both after the ad closes.
			OffMusic();
			interstitial.Show();
		} 
	}

	void ReloadInterstitial(object sender, EventArgs args)
	{
		RequestInterstitial();

		// Restoring audio and time runs through the queue so it happens on the main thread.
		q.Enqueue(() =>
		{
			OnMusic();
		});
	}

	void OnMusic()
	{
		Debug.Log("Turning on music");
		// Volume is touched only when the BGM preference is 1, but timeScale is always restored to
		// 1, and OffMusic always sets it to 0.
		if(PrefsManager.GetInt("BGM") == 1)
		{
			Debug.Log("Successfully turned on music");
			AudioListener.volume = 1;
		}

		Time.timeScale = 1;
	}

	void OffMusic()
	{
		Debug.Log("Turning off music");
		if(PrefsManager.GetInt("BGM") == 1)
		{
			Debug.Log("Successfully turned off music");
			AudioListener.volume = 0;
		}

		Time.timeScale = 0;
	}
	////////////////////////////////////// END ADMOB ADS


	////////////////////////////////////// GOOGLE ANALYTICS
	void LogAnalytics()
	{
		gav4.LogScreen("Game Screen - Android");
	}
	public void LogAnalyticsInGame(string _event)
	{
		switch(_event)
		{
		// previousScene is still the scene being left here. Example: GameplayScene loaded twice in
		// a row raises the count to 2; returning to GameModeScene then logs "played 2 times" and
		// resets it to 1.
		case "GameModeScene":
			gav4.LogScreen("Scene: Game Mode Scene");

			if(previousScene == "GameplayScene")
			{				
				gav4.LogScreen("Category: " + Category.category + " played " + currentCategoryPlayed.ToString() + " times.");
				
				currentCategoryPlayed = 1;
			}

			previousScene = currentScene;

			break;

		case "GameplayScene":			

			if(previousScene == "GameplayScene")
			{
				currentCategoryPlayed++;
				
				gav4.LogScreen("Category: " + Category.category + " play repeated");
			}
			
			gav4.LogScreen("Scene: Game Play Scene: " + Category.category);

			previousScene = currentScene;

			break;

		case "mainmenu":

			gav4.LogScreen("Scene: Main Menu");

			previousScene = currentScene;

			break;

			// Logs the event name alone and leaves previousScene unchanged; unrecognised names log
			// nothing.
			case "FacebookInvite":
			gav4.LogScreen(_event);
			break;

		default:
			break;
		}
	}

	////////////////////////////////////// END GOOGLE ANALYTICS

	////////////////////////////////////// HIGH SCORE
	public int GetHighScorePrefs()
	{
		return PrefsManager.GetInt("HighScore");
	}

	public void SetHighScorePrefs(int newHighScore)
	{
		PrefsManager.UpdateInt("HighScore", newHighScore);
	}
	////////////////////////////////////// END HIGH SCORE

	//REWARDED VIDEO START

	private RewardBasedVideoAd rewardBasedVideo;
	[SerializeField] private string androidMediatedAdUnit;

	private bool rewardBasedEventHandlersSet = false;
	[SerializeField] private string IOSMediatedAdUnit;

	public void ShowRewardedVideo()
	{
		if(rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
	}

	public void RequestRewardBasedVideo()
	{
		string adUnitId;

		adUnitId = androidMediatedAdUnit;

		// RewardBasedVideoAd.Instance is one shared object, so every request reuses it; the flag
		// below subscribes the handlers only once, otherwise each reload would add another copy
		// and a single reward would be paid several times.
		rewardBasedVideo = RewardBasedVideoAd.Instance;


		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, adUnitId);

		if(!rewardBasedEventHandlersSet)
		{
			// Register for ad events.
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;			 
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

			rewardBasedEventHandlersSet = true;
		}		
	}
	 
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		adFailedToLoad = false;
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs args)
	{
		adFailedToLoad = true;

		q.Enqueue(() =>
		{
			// Retries the load every 10 seconds while loading keeps failing. Invoke must run on
			// the main thread, hence the queue, and uses scaled time, so retries wait while the
			// game is paused.
			Invoke("RequestRewardBasedVideo", 10f);
		});		
	}

		
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		// Loads the next video as soon as one closes, whether or not it paid a reward.
		RequestRewardBasedVideo();

		q.Enqueue(() =>
		{
			OnMusic();
		});
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;

		double amount = args.Amount;

		q.Enqueue(() =>
		{
			HandlePlayerReward();
		});
	}

	public void HandlePlayerReward()
	{
		// callCondition is the reason ShowRewardedAd last showed a video. Bankrupt spends one
		// WatchAdsQuota, DailyBonus sets a prefs flag and opens the bonus panel, DoubleUpQuota
		// turns on doubleUp and calls SetWin; anything else only logs.
		if(callCondition == "Bankrupt")
		{			
			PlayerManager.Instance.playFab.UpdatePlayerQuota("WatchAdsQuota", PlayerManager.Instance.playerData.WatchAdsQuota - 1);
			RevampedPointer.Instance.Bankrupt("FinishedAd");
		}else if(callCondition == "DailyBonus")
		{
			PrefsManager.UpdateBool("claim2ndTime", true);
			DailyBonusManager.instance.DailyBonus.SetActive(true);
		}
		else if(callCondition == "DoubleUpQuota")
		{
			RevampedGameManager.Instance().doubleUp = true;
			RevampedGameManager.Instance().doubleUpDialog.SetActive(false);
			RevampedGameManager.Instance().SetWin();
		}
		else
		{
			Debug.Log("No conditions met");
		}
	}

	/// <summary>
	/// Static, so it outlives instances; it is set only when a video is actually shown, so a failed
	/// attempt leaves the previous reason in place.
	/// </summary>
	private static string callCondition;
	private static bool finishedWatching = false;

	public void ShowRewardedAd(string condition)
	{
		// With zero WatchAdsQuota only a Bankrupt request is refused; other reasons still show the
		// video. Example: quota 0 with "DailyBonus" plays if an ad is loaded.
		if(PlayerManager.Instance.playerData.WatchAdsQuota == 0)
		{
			if(condition == "Bankrupt")
			{
				return;
			}
			else
			{
				if (Instance.rewardBasedVideo.IsLoaded())
				{
					callCondition = condition;
					OffMusic();
					Instance.rewardBasedVideo.Show();
				}
				else
				{				
					Debug.Log("Ad is not ready.");
				}
			}
		}
		else
		{
			if (Instance.rewardBasedVideo.IsLoaded())
			{
				callCondition = condition;
				OffMusic();
				Instance.rewardBasedVideo.Show();
			}
			else
			{				
				Debug.Log("Ad is not ready.");
			}
		}

	}
	//REWARDED AD END
	//UNITY ADS
	public void ShowUnityAd()
	{
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}

	public void ShowRewardedUnityAd(string condition)
	{
		// Applies the same zero-quota rule for Bankrupt as ShowRewardedAd.
		if(PlayerManager.Instance.playerData.WatchAdsQuota == 0 && condition == "Bankrupt")
		{
			return;
		}

		if (!Advertisement.IsReady("rewardedVideo"))
		{
			Debug.Log("Ad is not ready.");
		}
	}
	//UNITY ADS END

	private int selectedLink;

	public void RequestInHouseBannerAd()
	{


		// Needs the downloaded asset bundle; before it arrives nothing happens.
		if(DownloadAssetBundle.instance.bundle != null)
		{
			TextAsset textFile = (TextAsset)DownloadAssetBundle.instance.bundle.LoadAsset("InHouseBannerAdLink", typeof(TextAsset)) as TextAsset;
			
			string[] adLinks = textFile.text.Split(new string[] {"\n"}, StringSplitOptions.RemoveEmptyEntries);
			// The first line is the list's heading: with no link after it there is no banner.
			if (adLinks.Length < 2)
				return;

			// Picks a link line from 1 to Length−1. Its sprite is the image's name plus the index
			// minus one: with four lines and a pick of 2, the URL is adLinks[2] and the sprite
			// name ends in 1.
			selectedLink = UnityEngine.Random.Range(1, adLinks.Length);
			
			storeURL =  adLinks[selectedLink];

			
			string adName = adImage.name + (selectedLink - 1);
			adImage.sprite = (Sprite)DownloadAssetBundle.instance.bundle.LoadAsset(adName, typeof(Sprite)) as Sprite;
			
			ShowInHouseBanner();
		}
	}

	public void OpenAdLink()
	{
		// Opens the link chosen by the last RequestInHouseBannerAd; before any choice storeURL is
		// unset.
		Application.OpenURL(storeURL);
	}
}
