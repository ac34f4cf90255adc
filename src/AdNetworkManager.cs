#region Directives

using UnityEngine;
using ChartboostSDK;
using UI = VoxelBusters.NativePlugins.UI;	//For shortening VoxelBusters.NativePlugins.UI to just UI

#endregion

public class AdNetworkManager : MonoBehaviour {
	
	#region Private Variables
	

	private static AdNetworkManager _sharedAdNetworkManager;	//Make sure there's only one AdNetworkManager exists on the scene
	

    #endregion


	#region Public Variables
	

    /// <summary>
    /// Lazy lookup for callers that run before Awake. An AdNetworkManager must already be in the
    /// scene, or reading .gameObject on the null result throws.
    /// </summary>
    public static AdNetworkManager sharedAdNetworkManager {		//Initialize the AdNetworkManager

        get {
            if (_sharedAdNetworkManager == null) 
            {
                _sharedAdNetworkManager = FindObjectOfType<AdNetworkManager>();
                DontDestroyOnLoad(_sharedAdNetworkManager.gameObject);
            }

            return _sharedAdNetworkManager;
        }
    }


	#endregion
	

	#region Unity Methods
	

    /// <summary>
    /// The first instance becomes the shared one and survives scene loads. Later copies, such as
    /// one placed again when a scene reloads, destroy themselves. This keeps the Chartboost prefab
    /// from being instantiated more than once.
    /// </summary>
    void Awake() {
		
        if (_sharedAdNetworkManager == null) 
        {
            _sharedAdNetworkManager = this;
            DontDestroyOnLoad(this);
            Instantiate(chartboostPrefab, Vector3.zero, Quaternion.identity);
        }
		
        else 
        {
            if (this != _sharedAdNetworkManager)
                Destroy(gameObject);
        }
    }


	void Start () {
		
		Debug.Log("AdNetworkManager initialized!");

		// Runs after Awake, so the Chartboost prefab already exists when the caching calls are
		// made.
		SetupChartboost();
		SetupAdColony();
		SetupVungle();

		ShowChartboostInterstitialAtStartup();

	}


	/// <summary>
	/// These events are static, so each += needs the matching -= in OnDisable. Otherwise a disabled
	/// or destroyed copy keeps receiving callbacks, and re-enabling stacks handlers that grant the
	/// continue twice.
	/// </summary>
	private void OnEnable () {

		//Subscribe to Chartboost events
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.willDisplayVideo += willDisplayVideo;


		//Subscribe to Vungle events
		Vungle.onAdStartedEvent += onAdStartedEvent;
		Vungle.onAdEndedEvent += onAdEndedEvent;
		Vungle.onAdViewedEvent += onAdViewedEvent;
		Vungle.onCachedAdAvailableEvent += onCachedAdAvailableEvent;

	}


	private void OnDisable () {

		//Unsubscribe to Chartboost events
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.willDisplayVideo -= willDisplayVideo;


		//Unsubscribe to Vungle events
		Vungle.onAdStartedEvent -= onAdStartedEvent;
		Vungle.onAdEndedEvent -= onAdEndedEvent;
		Vungle.onAdViewedEvent -= onAdViewedEvent;
		Vungle.onCachedAdAvailableEvent -= onCachedAdAvailableEvent;

	}
	

    #endregion
	

	#region  ChartBoost


    public GameObject chartboostPrefab;
	

	/// <summary>
	/// Setup ChartBoost.
	/// </summary>
	void SetupChartboost () {
			
		//Cache Chartboost Interstitial videos
		CacheChartboostInterstitialAtLocation(ChartboostSDK.CBLocation.GameOver);

		//Cache Chartboost Rewarded Video
		CacheChartboostRewardedVideoAtLocation(ChartboostSDK.CBLocation.GameOver);

		//Set Chartboost to auto-cache ads
		Chartboost.setAutoCacheAds(true);

	}
	

	/// <summary>
	/// Cache ChartBoost Interstitial 
	/// </summary>
	/// <param name="location">Chartboost location (ex. GameOver)</param>
	public void CacheChartboostInterstitialAtLocation (CBLocation location) {

		//Ask Chartboost servers to cache an interstitial ad in the specified location
		Chartboost.cacheInterstitial(location);

	}

	
	/// <summary>
	/// Caches ChartBoost rewarded video 
	/// </summary>
	/// <param name="location">Chartboost location (ex. GameOver)</param>
	public void CacheChartboostRewardedVideoAtLocation (CBLocation location) {
		
		//Ask Chartboost servers to cache an rewarded video in the specified location
		Chartboost.cacheRewardedVideo(location);

	}


	/// <summary>
	/// Shows Chartboost interstitial when the app starts.
	/// </summary>
	public void ShowChartboostInterstitialAtStartup () {
	
		// GetInt returns 0 when "NoAds" was never saved, so ads show by default.
		if (PlayerPrefs.GetInt("NoAds") == 1) {
			Debug.Log("Not showing ads because the player purchased NOADS DLC");
			return;
		}

        // Show an interstitial 
        Chartboost.showInterstitial (CBLocation.HomeScreen);

	}

	
	/// <summary>
	/// Shows Chartboost interstitial every after 3 gameovers.
	/// </summary>
	public void ShowChartboostInterstitialAtGameOver () {
		
		if (PlayerPrefs.GetInt("NoAds") == 1) {
			Debug.Log("Not showing ads because the player purchased NOADS DLC");
			return;
		}

		// With triesBeforeShowingInterstitial = 3, calls made while currentTry is 0, 1 and 2
		// only count up. The call made while it is 3 shows the ad and resets it to 0, so the ad
		// appears on every fourth game over.
		if (GlobalVariables.sharedGlobalVariables.currentTry >= GlobalVariables.sharedGlobalVariables.triesBeforeShowingInterstitial) {
		
			Debug.Log("Reached 3 gameovers. Showing interstitial now");
	        // Show an interstitial 
	        Chartboost.showInterstitial(CBLocation.GameOver);
	        GlobalVariables.sharedGlobalVariables.currentTry = 0;
		
		} else {
		
			GlobalVariables.sharedGlobalVariables.currentTry++;
			Debug.Log("Not showing interstitial ad yet. Try #" + GlobalVariables.sharedGlobalVariables.currentTry);
		
		}
		
	}
	

	/// <summary>
	/// Shows Chartboost rewarded video at gameover
	/// </summary>
	public void ShowChartboostRewardedVideoAtGameOver() {
		
		// The rewarded paths still call SuccessfullyWatchedVideoAd for NoAds players, so they get
		// the continue without a video. The interstitial paths only return.
		if (PlayerPrefs.GetInt("NoAds") == 1) {
			Debug.Log("Not showing ads because the player purchased NOADS DLC");
			SuccessfullyWatchedVideoAd(); //Unlock free continue anyway since the player has already purchased NO ADS
			return;
		}

		if (Chartboost.hasRewardedVideo(CBLocation.GameOver)) {
		
			Chartboost.showRewardedVideo(CBLocation.GameOver);
		
		} else {
		
			// No continue is granted on this path; the dialog callback only logs.
			Debug.Log("Chartboost video not available");

			UI.AlertDialogCompletion alertDialogCompletion = delegate (string _buttonPressed)
	        {
	            Debug.Log("Alert dialog closed");
	            Debug.Log("ButtonPressed=" + _buttonPressed);
	        };
			
			NPBinding.UI.ShowAlertDialogWithSingleButton(
				"Notification",
				"No video ads available at the moment. Please try again later.",
				"OK",
				alertDialogCompletion
			);

		}
		
	}
	

	/// <summary>
	/// Chartboost events for interstitial
	/// </summary>
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
	   
	   	Debug.Log("Chartboost " + error);
	
	}
	

	/// <summary>
	/// Chartboost events for rewarded video
	/// </summary>
	/// <param name="location">Chartboost location (Ex. Game Over)</param>
	/// <param name="reward">Reward given to the player (Ex. Coins as currency)</param>
	void didCompleteRewardedVideo(CBLocation location, int reward) {
			
		// This is the only Chartboost event that grants the continue. Dismiss and close only log,
		// so they must not grant it as well.
		Debug.Log("Chartboost didCompleteRewardedVideo");
		SuccessfullyWatchedVideoAd();
	
	}

	void willDisplayVideo(CBLocation location) {
		
		Debug.Log("Chartboost willDisplayVideo");
	
	}
	
	void didDismissRewardedVideo(CBLocation location) {
		
		Debug.Log("Chartboost didDismissRewardedVideo");

	}
	
	void didCloseRewardedVideo(CBLocation location) {
		
		Debug.Log("Chartboost didCloseRewardedVideo");
	
	}

	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) {
	
	   Debug.Log("Chartboost " + error);

	}

	
	#endregion
	

	#region AdColony

	
	/// <summary>
	/// Setup AdColony
	/// </summary>
	void SetupAdColony () {

		// Handlers are assigned with =, not +=, so they replace any callback set earlier.
		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.Configure("1.0", GlobalVariables.sharedGlobalVariables.androidAdColonyAppID, new string[] { GlobalVariables.sharedGlobalVariables.androidAdColonyZoneID });
		Debug.Log("Adcolony appID: " + GlobalVariables.sharedGlobalVariables.androidAdColonyAppID);
	
	}


	/// <summary>
	/// Show AdColony Video
	/// </summary>
	public void ShowAdColonyVideoAtGameOver() {

		if (PlayerPrefs.GetInt("NoAds") == 1) {
			Debug.Log("Not showing ads because the player purchased NOADS DLC");
			SuccessfullyWatchedVideoAd(); //Unlock free continue anyway since the player has already purchased NO ADS
			return;
		}

		// Checks the same zone ID that Configure registered above; both must use the same value.
		if (AdColony.IsV4VCAvailable(GlobalVariables.sharedGlobalVariables.androidAdColonyZoneID)) {
			Debug.Log("Play AdColony Video");
			AdColony.ShowV4VC(true, GlobalVariables.sharedGlobalVariables.androidAdColonyZoneID);
		} else {
			Debug.Log("AdColony Video Not Available");

			UI.AlertDialogCompletion alertDialogCompletion = delegate (string _buttonPressed)
	        {
	            Debug.Log("Alert dialog closed");
	            Debug.Log("ButtonPressed=" + _buttonPressed);
	        };
			
			NPBinding.UI.ShowAlertDialogWithSingleButton(	    
				"Notification",
				"No video ads available at the moment. Please try again later.",
				"OK",
				alertDialogCompletion
			);

		}
		
	}
	

	void OnVideoStarted () {
		
		Debug.Log("AdColony On Video Started");
	
	}
	

	void OnVideoFinished (bool ad_was_shown) {

		Debug.Log("AdColony On Video Finished");
		// Every finished AdColony video ends here and grants the continue.
		SuccessfullyWatchedVideoAd();
	
	}


	#endregion
	

	#region Vungle


	/// <summary>
	/// Setup Vungle
	/// </summary>
	void SetupVungle () {
		
		Vungle.init(GlobalVariables.sharedGlobalVariables.androidAppID, string.Empty);
		Debug.Log("Vungle appID: " + GlobalVariables.sharedGlobalVariables.androidAppID);

	}


	/// <summary>
	/// Show Vungle Video at game over
	/// </summary>
	public void ShowVungleVideoAtGameOver() {

		//Show vungle video
		if (PlayerPrefs.GetInt("NoAds") == 1) {
			Debug.Log("Not showing ads because the player purchased NOADS DLC");
			SuccessfullyWatchedVideoAd(); //Unlock free continue anyway since the player has already purchased NO ADS
			return;
		}

		if(Vungle.isAdvertAvailable()) {
			Vungle.playAd(true, string.Empty, 6);
		} else {
			Debug.Log("Vungle video not available");

			UI.AlertDialogCompletion alertDialogCompletion = delegate (string _buttonPressed)
	        {
	            Debug.Log("Alert dialog closed");
	            Debug.Log("ButtonPressed=" + _buttonPressed);
	        };
			
			NPBinding.UI.ShowAlertDialogWithSingleButton(	    
				"Notification",
				"No video ads available at the moment. Please try again later.",
				"OK",
				alertDialogCompletion
			);
		}

	}



	/// <summary>
	/// Vungle events for video ads
	/// </summary>
	void onAdStartedEvent () {
		
		Debug.Log("Vungle onAdStartedEvent");
		
	}

	

	/// <summary>
	/// Vungle events for video ads
	/// </summary>
	void onAdEndedEvent () {
		
		Debug.Log("Vungle onAdEndedEvent");

		//Give free continue since the player watched a video
		SuccessfullyWatchedVideoAd();

	}
	

	/// <summary>
	/// Vungle events for video ads
	/// </summary>
	void onAdViewedEvent (double watched, double length) {
		
		Debug.Log("Vungle onAdViewedEvent. watched: " + watched + ", length: " + length);
		
	}
	

	/// <summary>
	/// Vungle events for video ads
	/// </summary>
	void onCachedAdAvailableEvent () {

		Debug.Log("Vungle onCachedAdAvailableEvent");
		
	}
	

	#endregion
	

	#region Free Continue


	/// <summary>
	/// Unlocks free continue after watching a video ad
	/// </summary>
	public void SuccessfullyWatchedVideoAd() {
		
		Debug.Log("Successfully watched video ad");
		InGameVariables.current.currentTime = InGameVariables.current.maxTime; 			//Reset the countdown timer back to its original value					

		TweenManager.current.SlideOutFreeContinueCanvas();
		TweenManager.current.SlideInContinueCanvas();
		
	}


	#endregion

}
