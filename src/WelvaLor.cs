/*
 * Connects the game to native Android plugins, Unity's Social API, Google Analytics and the
 * AdColony SDK through one persistent object. Awake keeps a single instance across scenes, and
 * Start copies the inspector fields into static fields that the static API methods then read.
 * Static methods call into Java through the current Unity activity for billing, store pages,
 * sharing and alerts. Public instance methods act as callbacks that receive string messages from
 * the native side and forward them to static events. Price requests wait on requestReady and are
 * replayed if asked for early, and AdColony requests a new ad after configuration and after each
 * close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;

/// <summary>
/// Each inspector field prefixed with an underscore is copied once into its matching static field
/// in Start, so code that reads the statics before that Start has run sees their default values.
/// </summary>
public class WelvaLor : MonoBehaviour  {

	//ANALYTICS
	public static bool EnableAnalytics = false;
	/// <summary>
	/// Start copies this into googleAnalytics; when it is empty and analytics are enabled, Start
	/// looks for the component on this GameObject instead.
	/// </summary>
	public GoogleAnalyticsV4 googleAnalyticsPublic;//will accept empty v4 object from inpector
	public static GoogleAnalyticsV4 googleAnalytics;
	[Header("Google Analytics")]
	public bool _EnableAnalytics;

	//mode debugging
	public static bool Debugging = false;
	private bool _Debugging;

	//is amazon
	[Header("is Android Platform?")]
	public bool _AmazonPlatform;
	public static bool AmazonPlatform = false;

	[Header("All IAPS should have the same name across all stores with no caps")]
	public string[] _products;
	/// <summary>
	/// Start assigns the inspector array to this field; with an empty array, a price request only
	/// logs and a buy request does nothing.
	/// </summary>
	public static string[] products;

	public delegate void GetPriceDelegate(string product, string price);
	/// <summary>
	/// Raised by GetPricesCallback once per native price message, with the product name and price
	/// split out of that message.
	/// </summary>
	public static event GetPriceDelegate _IAPS_didGetPrice;

	public delegate void GetPurchaseDelegate(string purchase);
	/// <summary>
	/// Raised for new purchases, for each owned item the plugin reports, and again for every stored
	/// owned item on restore, so a handler can see the same product more than once.
	/// </summary>
	public static event GetPurchaseDelegate _IAPS_didGetPurchase;

	[Header("Google play IAPs")]
	public bool _GooglePlayIapDebugging = true;
	public string _base64Key = string.Empty;
	/// <summary>
	/// Copied from the inspector in Start only on non-Amazon builds and passed to the native plugin
	/// when billing is initialised.
	/// </summary>
	private static bool GooglePlayIapDebugging = true;
	private static string base64Key = string.Empty;

	private static string productToBeBought = string.Empty;

	/// <summary>
	/// Filled by GetOwnedItemCallback; this class only appends to it and never checks for
	/// duplicates.
	/// </summary>
	public static List<string> ownedItems = new List<string>();
	/// <summary>
	/// These two flags form a handshake: requestReady becomes true when the plugin calls
	/// _GPiapRequestReady, and didRequestPrices records a price request made before then so that
	/// callback can repeat it.
	/// </summary>
	public static bool didRequestPrices = false;
	public static bool requestReady = false;


	/// <summary>
	/// Set to true by the first reward and reset to false in NewAdcolony_ShowAd, so repeated reward
	/// reports for one shown ad raise _Adcolony_didFinishVideo only once.
	/// </summary>
	private static bool gotReward = false;




	/*
	 * Selfie Variable
	 */
	private static string frontCamName;
	private static string backCamName;
	private static Camera cam;
	private static ScreenOrientation currentOrientation;

	[Header("Game Centers")]
	public string _iOSLeaderboardID = string.Empty;
	public string _AmazonLeaderboardID = string.Empty;
	public string _GooglePlayLeaderboardID = string.Empty;
	public static string iOS_leaderboardID = string.Empty;
	public static string Amazon_leaderboardID = string.Empty;
	public static string GooglePlay_leaderboardID = string.Empty;
	
	[Header("Selfie")]
	public string _selfieName = "A random selfie";
	private static string selfieName = "A random selfie";
	
	[Header("Cross Promo Image")]
	public Texture2D _promoImage;
	private static Texture2D promoImage;



	/*
	 * Monetization Variables 
	 */
	public static bool showingInterstitial = false;

	[Header("Ad Networks - Admob")]
	// Admob
	public bool _usingInterstitials;
	public bool _showBannerOnAwake;
	public string _iOS_adUnitId = string.Empty;
	public string _iOS_interstitialAdId = string.Empty;
	public string _Android_adUnitId = string.Empty;
	public string _Android_interstitialAdId = string.Empty;
	public static bool usingInterstitials = false;
	public static bool showBannerOnAwake = false;
	public static string iOS_adUnitId = string.Empty;
	public static string iOS_interstitialAdId = string.Empty;
	public static string Android_adUnitId = string.Empty;
	public static string Android_interstitialAdId = string.Empty;
	public static bool AdmobBannerReady = false;

	[Header("Chartboost ids are added using the menu bar")]
	public bool Understood;

	// Adcolony
	[Header("Ad Networks - AdColony")]
	public string _iOSAppID = string.Empty;
	public string _iOSVidZoneID = string.Empty;
	public string _AmazonAppID = string.Empty;
	public string _AmazonVidZoneID = string.Empty;
	public string _GooglePlayAppID = string.Empty;
	public string _GooglePlayVidZoneID = string.Empty;
	public static string ios_appID = string.Empty;
	public static string ios_vidZoneID = string.Empty;
	public static string amazon_appID = string.Empty;
	public static string amazon_vidZoneID = string.Empty;
	public static string GP_appID = string.Empty;
	public static string GP_vidZoneID = string.Empty;





	/// <summary>
	/// Set by the first Awake. The coroutine helpers and authentication calls dereference it, so
	/// they need a WelvaLor that has already awoken.
	/// </summary>
	public static WelvaLor primeInstance;





	void OnEnable(){
	}
	void OnDisable(){
	}

	/// <summary>
	/// A later copy, for example one placed again in a scene that is loaded a second time, destroys
	/// its whole GameObject. The first instance survives scene changes through DontDestroyOnLoad.
	/// </summary>
	void Awake(){

		// if it doesnt exist, assign primeInstance variable
		if(primeInstance != null){
			Destroy(gameObject);
			return;
		}else{
			primeInstance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// The statics are filled here rather than in Awake, so the static API should only be called
	/// once this Start has run.
	/// </summary>
	void Start()
	{
		/*
		 * Initialise variables for access throughout project
		 */

		AmazonPlatform = _AmazonPlatform;
		EnableAnalytics = _EnableAnalytics;
		Debugging = _Debugging;


		products = _products;


		iOS_leaderboardID = _iOSLeaderboardID;
		Amazon_leaderboardID = _AmazonLeaderboardID;
		GooglePlay_leaderboardID = _GooglePlayLeaderboardID;
		
		selfieName = _selfieName;

		usingInterstitials = _usingInterstitials;
		showBannerOnAwake = _showBannerOnAwake;
		iOS_adUnitId = _iOS_adUnitId;
		iOS_interstitialAdId = _iOS_interstitialAdId;
		Android_adUnitId = _Android_adUnitId;
		Android_interstitialAdId = _Android_interstitialAdId;

		ios_appID = _iOSAppID;
		ios_vidZoneID = _iOSVidZoneID;
		amazon_appID = _AmazonAppID;
		amazon_vidZoneID = _AmazonVidZoneID;
		GP_appID = _GooglePlayAppID;
		GP_vidZoneID = _GooglePlayVidZoneID;

		//ANALYTICS
		googleAnalytics = googleAnalyticsPublic;

		//if Enabled, get the google analytics script and begin session
		if (EnableAnalytics)
		{
			// An empty inspector slot falls back to the component on this same GameObject.
			if (googleAnalytics == null) googleAnalytics = GetComponent<GoogleAnalyticsV4>();
			googleAnalytics.StartSession();
		}




		/*
		 * 
		 * IAP API INITIALISER
		 * 
		 */

		if(!AmazonPlatform){
			//set to gplay/iOS comaptibility
			
			base64Key = _base64Key;
			GooglePlayIapDebugging = _GooglePlayIapDebugging;


			// Billing is initialised only on an Android runtime. Elsewhere requestReady stays
			// false, and price requests are only recorded.
			if(Application.platform == RuntimePlatform.Android)
			{
				InitiateGooglePlayBilling();
			}else{

			}
		}else{
			
		}


		// Runs on every platform setting but passes only the Google Play AdColony app ID and zone
		// ID; the iOS and Amazon IDs copied above are not used here.
		NewAdcolony_Configure();


		/*
		 * 
		 * Saving a promo image if the player doesnt have a saved one
		 * 
		 */

		promoImage = _promoImage;

		// promoSaved persists between launches, so the PNG is written only on the first launch
		// that has an image assigned. Replacing the image later does not rewrite the file while
		// the flag is 1.
		if(PlayerPrefs.GetInt("promoSaved", 0) == 0){
			if(promoImage != null){
				SavePromoImage();
			}else{
				print("promoImage is null");
			}
		}
	}

	void InitiateGooglePlayBilling()
	{
		print("Init android iap");
		// Each native call takes a fresh UnityPlayer class handle to reach the current activity,
		// and the using blocks release the Java class references afterwards.
		using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject context = ca.Call<AndroidJavaObject>("getApplicationContext");
			using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.NerdAndroidIAP")) {
				// The arguments are the application context, the key, the debug flag, this
				// GameObject's name and AppName. The name is what a native plugin needs to send
				// messages back to the public callback methods on this object, so renaming the
				// GameObject changes where those messages are addressed.
				pluginClass.CallStatic("InitiatePlugin", context, base64Key, GooglePlayIapDebugging, this.gameObject.name, AppName);
			}
		}
	}

	/// <summary>
	/// As a static initialiser this is set before any instance code runs, so
	/// InitiateGooglePlayBilling always reads the final value.
	/// </summary>
	static string AppName = "WelvaLorPlugin";


	/*
	 * 
	 * IAP CALLS
	 * 
	 */
	
	public static void IAPS_RequestProductPrices(){
		// On Amazon nothing is sent. If billing is not ready, only didRequestPrices is set, and
		// _GPiapRequestReady calls this method again later.
		if(products.Length > 0){
			if(!AmazonPlatform){
				if(requestReady){
					// Joins the IDs with the "<>" separator that the plugin splits on; for
					// example, {"coins","noads"} becomes "coins<>noads".
					string listOfProducts = products[0];
					for (int i = 1; i < products.Length; i++)
					{
						listOfProducts += "<>";
						listOfProducts += products[i];
					}

					//Native IAP
					
					using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
						AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
						using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.NerdAndroidIAP")) {
							// The third argument names the instance method that receives each
							// price, so it must stay in step with GetPricesCallback.
							pluginClass.CallStatic("FetchPrices", ca, listOfProducts, "GetPricesCallback");
						}
					}	
				}else{
					didRequestPrices = true;
				}
			}else{

			}
		}else{
			print("No products configured to fetch");
		}
	}
	

	
	public static void IAPS_BuyProduct(string product)
	{

		// Checks only that some products are configured, not that this product is among them or
		// that billing is ready. Nothing is returned; any outcome arrives later through a callback
		// on this object.
		if(products.Length > 0){
			print("WELVALOR: buy product");

			if(!AmazonPlatform){
				//native
				using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
					using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.NerdAndroidIAP")) {
						pluginClass.CallStatic("StartPurchase", ca, product);
					}
				}
			}else{
				
			}
		}
	}


	public static void IAPS_RestorePurchases(){
		// Does not query the store. It replays the ownedItems already collected this session
		// through _IAPS_didGetPurchase, and shows the native Loading alert only when there is at
		// least one item and a subscriber.
		print("WELVALOR: restore purchases");

		if(ownedItems.Count > 0){
			if(_IAPS_didGetPurchase != null ){
				AndroidAlertViewer("Loading...");

				foreach (string item in ownedItems) {
					_IAPS_didGetPurchase(item);
					
				}
			}
		}else{
			print("no items to restore");
		}	
	}


	private static void ConsumeGooglePlayProduct(){

		using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.NerdAndroidIAP")) {
			pluginClass.CallStatic("StartConsume");
		}
	}
	





	
	public void GetPricesCallback( string productObj){
		print("implement dynamic consumption for repeatable buys-!@@@@@@@@@@@@");

		// Expects "name<>price"; for example, "coins<>$0.99" gives the name "coins" and the price
		// "$0.99". Text after a second separator is dropped, and a message without the separator
		// has only one element, so reading index 1 throws IndexOutOfRangeException.
		var newProduct = productObj.Split(new string[]{"<>"}, StringSplitOptions.None);
		print("name - "+newProduct[0]+" price - "+newProduct[1] );

		if(_IAPS_didGetPrice != null){
			_IAPS_didGetPrice(newProduct[0], newProduct[1]);
		}
	}

	
	//this function will be fired when a purchase has been made
	public void GetPurchaseCallback(string product){
		// Forwards the product ID unchanged. Unlike GetOwnedItemCallback it does not add the item
		// to ownedItems, so IAPS_RestorePurchases in the same session will not replay it.
		print("unity got purchase");

		if(_IAPS_didGetPurchase != null){
			_IAPS_didGetPurchase(product);

			if(!AmazonPlatform){
			}else{
			}
		}
	}
	
	public void GetOwnedItemCallback(string item){

		print("recieved owned item: "+item);
		// Each reported item is stored and also sent to subscribers straight away, so it reaches
		// them both now and on any later restore.
		ownedItems.Add(item);

		if(_IAPS_didGetPurchase != null){
			_IAPS_didGetPurchase(item);
		}
	}



	private static void CheckSavedInventory(string product){
		// Sends a single product ID with the current activity to the plugin; this method returns
		// nothing to the caller.
		print("checking for product "+product);
		using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
			using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.NerdAndroidIAP")) {
				pluginClass.CallStatic("CheckSavedInventory", ca, product);
			}
		}
	}


















	public delegate void SocialShareDelegate();
	
	/// <summary>
	/// Raised by _SocialShareCallback whenever the plugin calls it, without passing on the message
	/// text.
	/// </summary>
	public static event SocialShareDelegate _CrossPromo_didShareToSocialMedia;

	public static void CrossPromo_MoreGames(string iOSname, string GooglePlay_CompanyName, string Amazon_AppBundleName){
		
		if(AmazonPlatform){
			string amazon = "amzn://apps/android?p=" + Amazon_AppBundleName + "&showAll=1";
			string amazonHttp = "http://www.amazon.com/gp/mas/dl/android?p=" + Amazon_AppBundleName + "&showAll=1";
			using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
				using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.SaveSS")) {
					print("attempting to run native code: More Games");
					pluginClass.CallStatic("MoreGames", ca, amazon, amazonHttp);
				}
			}	
		}else{
			string url = "market://search?q=pub:" + GooglePlay_CompanyName;            
			string urlhttp = "http://play.google.com/store/search?q=pub:" + GooglePlay_CompanyName;
			
			using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
				using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.SaveSS")) {
					print("attempting to run native code: More Games");
					pluginClass.CallStatic("MoreGames", ca, url, urlhttp);
				}
			}	
		}
	}

	public delegate void reportAchievementDelegate(bool success, string ID);
	
	public static event reportAchievementDelegate _GameCenter_didReportAchievment;

	public static void CrossPromo_RateUs (string iOSappId, string GooglePlayBundleId, string AmazonBundleId){

		// The native Loading alert is shown before the store page opens. The page comes from the
		// bundle ID of the selected store, and iOSappId is ignored.
		AndroidAlertViewer("Loading...");
		
		if(AmazonPlatform){
			
			string amazon = "amzn://apps/android?p=" + AmazonBundleId;
			string amazonHttp = "http://www.amazon.com/gp/mas/dl/android?p=" + AmazonBundleId;
			
			using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
				using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.SaveSS")) {
					pluginClass.CallStatic("RateUs", ca, amazon, amazonHttp);
				}
			}	
			
		}else{
			
			string url = "market://details?id=" + GooglePlayBundleId;
			string urlhttp = "http://play.google.com/store/apps/details?id=" + GooglePlayBundleId;
			
			using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
				using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.SaveSS")) {
					pluginClass.CallStatic("RateUs", ca, url, urlhttp);
				}
			}	
			
		}


	}
	
	public static void CrossPromo_DownloadGame(string iOS_appId, string GooglePlay_appID, string Amazon_appID){
		// Same structure as CrossPromo_RateUs but goes through the plugin's DownloadGame entry
		// point; iOS_appId is ignored.
		AndroidAlertViewer("Loading...");
		
		if(AmazonPlatform){
			
			string amazon = "amzn://apps/android?p=" + Amazon_appID;
            string amazonHttp = "http://www.amazon.com/gp/mas/dl/android?p=" + Amazon_appID;
			
			using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
				using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.SaveSS")) {
					pluginClass.CallStatic("DownloadGame", ca, amazon, amazonHttp);
				}
			}	
			
		}else{
			
			string url = "market://details?id=" + GooglePlay_appID;
			string urlhttp = "http://play.google.com/store/apps/details?id=" + GooglePlay_appID;
			
			using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
				using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.SaveSS")) {
					pluginClass.CallStatic("DownloadGame", ca, url, urlhttp);
				}
			}
		}
	}
	

	
	//Selfie tool
	private static void Selfie_Save(string path, string imageName, string imageLabel){

		// Receives the absolute path that SaveShot has just written, the PNG file name with its
		// counter, and the selfie label used as the image label.
		using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject context = ca.Call<AndroidJavaObject>("getApplicationContext");
			using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.SaveSS")) {
				pluginClass.CallStatic("SaveShot", context, path, imageName, imageLabel);
			}
		}
	}


	public static void Share_SelfieToFacebook(string preFillMessage){
		// Reads the path that SaveShot stores. Until a selfie exists, the default "no image" leads
		// to an error alert instead of a native share.
		string _shot = PlayerPrefs.GetString("shotToSave", "no image");
		
		if(_shot != "no image"){
			
			using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
				using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.SaveSS")) {
					pluginClass.CallStatic("ShareSelfie", ca, _shot, preFillMessage);
				}
			}
			
		}else{
			AndroidAlertViewer("An Error Occured with sharing");
		}
	}
	
	public static void Share_SelfieToTwitter(string preFillMessage){
		// Makes exactly the same native call as Share_SelfieToFacebook, so nothing in this method
		// tells the networks apart.
		string _shot = PlayerPrefs.GetString("shotToSave", "no image");
		
		if(_shot != "no image"){
			
			using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
				using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.SaveSS")) {
					pluginClass.CallStatic("ShareSelfie", ca, _shot, preFillMessage);
				}
			}
			
		}else{
			AndroidAlertViewer("An Error Occured with sharing");
		}
	}



	
	public static void Share_GameToFaceBook(string preFillMessage){
		// Unlike the selfie share, this does not check for the "no image" default, so that string
		// is passed to the plugin when SavePromoImage never ran.
		string _promoImagePath = PlayerPrefs.GetString("promoImage", "no image");
		
		using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
			using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.SaveSS")) {
				pluginClass.CallStatic("ShareGame", ca, _promoImagePath, preFillMessage);
			}
		}
	}

	
	public static void Share_GameToTwitter(string preFillMessage){
		// Makes the same native ShareGame call as Share_GameToFaceBook.
		string _promoImagePath = PlayerPrefs.GetString("promoImage", "no image");
		
		using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
			using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.SaveSS")) {
				pluginClass.CallStatic("ShareGame", ca, _promoImagePath, preFillMessage);
			}
		}
	}
	
	//Visit webpage
	public static void VisitWebpage(string _site){

	}







	
	
	
	//Leaderboards API 
	
	
	private static void GameCenter_Authenticate(){
		// On non-Amazon builds this authenticates through Unity's Social API with
		// primeInstance.ProcessAuthentication as the callback, so an instance must exist.
		if(AmazonPlatform){
			
		}else{
			
			Social.localUser.Authenticate(primeInstance.ProcessAuthentication);
		}	
	}


	private static void Re_AuthenticateGameCenter(){
		if(AmazonPlatform){
			
		}else{
			Social.localUser.Authenticate(primeInstance.ProcessAuthentication);
		}
	}
	
	
	void ProcessAuthentication(bool auth_success) {
		// Stores the result in the gameCenterAuth PlayerPrefs key, which GameCenter_Show and the
		// leaderboard report methods read instead of querying Social.localUser.
		if (auth_success) {
			//successful authentication
			PlayerPrefs.SetInt("gameCenterAuth",1);
			Debug.Log("GC Authentication successful");
			
		} else {
			//failed authentication
			PlayerPrefs.SetInt("gameCenterAuth",0);
			Debug.Log("Failed to authenticate GC");
		}
	}
	
	
	//Amazon functions
	private static void serviceNotReadyHandler(string error) {
		// Writes the same gameCenterAuth key as ProcessAuthentication, so both store paths share
		// one stored flag.
		Debug.Log("Service is not ready");
		Debug.Log(error);
		PlayerPrefs.SetInt("gameCenterAuth",0);
	}
	
	private static void serviceReadyHandler() {
		
		Debug.Log("Service is ready");
		PlayerPrefs.SetInt("gameCenterAuth",1);
	}
	
	private static void submitScoreSucceeded(string leaderboardId){
		print("amazon leaderboard submission: success");
	}
	
	private static void submitScoreFailed(string leaderboardId, string error){
		print("amazon leaderboard submission: failed");
	}
	
	
	
	
	
	private static void updateAchievementSucceeded(string achievementId){
		
		print("reward achievement successful");
		// Only success raises _GameCenter_didReportAchievment; updateAchievementFailed logs and
		// notifies no one.
		if(_GameCenter_didReportAchievment != null){
			_GameCenter_didReportAchievment(true, achievementId);
		}
		
	}
	
	private static void updateAchievementFailed(string achievementId, string error){
		
		print("reward achievement FAILED");
	}
	
	
	
	
	
	
	//Attempts to show leaderboards
	public static void GameCenter_Show(){
		// When the stored flag is 0, this asks for authentication and reads the key again. If it
		// is still 0, a store-specific unavailable alert is shown. Only a flag that was already 1
		// opens Social.ShowLeaderboardUI, and only on non-Amazon builds.
		int gca = PlayerPrefs.GetInt("gameCenterAuth",0);
		if(gca == 0){
			Re_AuthenticateGameCenter();
			int gcaNew = PlayerPrefs.GetInt("gameCenterAuth",0);
			
			if(gcaNew == 1){
				if(AmazonPlatform){
				}else{
				}	
			}else{
				if(AmazonPlatform){
					AndroidAlertViewer("Game Circle is currently unavailable");
				}else{
					AndroidAlertViewer("Google Play Games is currently unavailable");
				}
			}
		}else{
			
			if(AmazonPlatform){
				
			}else{
				Social.ShowLeaderboardUI();
			}	
		}
	}
	
	
	public static void GameCenter_ReportToLeaderboard(int score, string iosID, string amznID, string gpID){
		if(AmazonPlatform){
			
		}else{
			
			
			// Reads the stored authentication flag only on non-Amazon builds; the int-only
			// overload below performs the same checks without per-store IDs.
			int gca = PlayerPrefs.GetInt("gameCenterAuth",0);
			if(gca == 1){
			}
		}
		
		
	}
	
	
	public static void GameCenter_ReportToLeaderboard(int score){
		if(AmazonPlatform){
			
		}else{
			
			
			int gca = PlayerPrefs.GetInt("gameCenterAuth",0);
			if(gca == 1){
			}
		}
	}
	
	
	//callback, tells you what's happening when querying GC
	static void ReportToLeaderboardCallback(bool success){
		if(success){
			Debug.Log("reported to leaderboard");
		}else{
			Debug.Log("Failed leaderboard report");
		}
	}
	
	
	
	
	
	
	
	public static void GameCenter_RewardAchievement(string iOS_ID, string GooglePlay_ID, string Amazon_ID){
		
		if(AmazonPlatform){
			
		}else{
			
		}
	}
	
	
	
	
	
	
	
	
	
	
	//Google Analytics

	public static void GoogleAnalytics_LogClick(string msg){
		// Does nothing unless analytics were enabled in Start and a tracker was found. Each click
		// is logged with category "Button Press", action "Clicked", msg as the label and 1 as the
		// value, then dispatched immediately rather than batched.
		if (EnableAnalytics && googleAnalytics != null)
		{
			googleAnalytics.LogEvent("Button Press", "Clicked", msg, 1);
			googleAnalytics.DispatchHits();
			Debug.Log("Analytics click logged");
		}

	}


	public static void GoogleAnalytics_LogScene(string msg){

		// Logs msg as a screen name and dispatches it at once, under the same enable and null
		// checks as the click logger.
		if (EnableAnalytics && googleAnalytics != null){
			googleAnalytics.LogScreen(msg);
			googleAnalytics.DispatchHits();
			Debug.Log("Analytics click logged");
		}
	}
	
	
	
	
	
	
	
	
	
	
	//SAVE PROMO CODE
	private static void SavePromoImage(){

		print("saving promo image");
		
		// EncodeToPNG needs the texture to be readable in its import settings.
		byte[] bytes = promoImage.EncodeToPNG();

		// The file name has no extension; for example, a product named "Game" is saved as "Game
		// promo" under persistentDataPath.
		string fname = Application.productName+ " promo";
		string path = Application.persistentDataPath;
		path = Path.Combine(path, fname);

		// The path is stored before the write, and promoSaved is set only after WriteAllBytes
		// returns, so a failed write leaves the flag at 0 and Start tries again on the next
		// launch.
		PlayerPrefs.SetString("promoImage", path);
		
		File.WriteAllBytes(path, bytes);
		
		
		PlayerPrefs.SetInt("promoSaved", 1);

	}
	
	
	
	
	/*
	 * 
	 * SELFIE CAMERA 
	 * 
	 * 
	 */
	
	//camera add
	private static bool cameraShown = false;
	private static bool cameraRolled = false;
	private static bool startingCamera = false;
	private static float camSize = 2f;
	private static bool isOrthographic = false;
	
	
	private static Color32[] RotateMatrix (Color32[] matrix, int n, int h)
	{
		Color32[] ret = new Color32[n*h];
		
		for (int i = 0; i < n; i++) {
			for (int j = 0; j < h; ++j) {
				ret [i * n + j] = matrix [(n - j - 1) * n + i];
			}
		}
		
		return ret;
	}

	private static void RotateColorArray(Texture2D _tex, t_Rotation rotation) {
		print("rotating");
		var originalPixels = _tex.GetPixels32();
		
		/*
		 * Difference between using width and height is depending on which device you are using
		 * Width of graphics can be shown as height depending on where you are rotating it too
		 */
		IEnumerable<Color32> rotatedPixels;
		
		
		// GetPixels32 is row-major, so reversing the whole array turns the image by 180 degrees.
		if (rotation == t_Rotation.HalfCircle)
		{
			rotatedPixels = originalPixels.Reverse();
		}
		else
		{
			// Reads the pixels column by column, with row starts from top to bottom. A 2x2 texture
			// [a,b,c,d] (rows ab, cd) gives c,a,d,b, and Right reverses that to b,d,a,c.
			var reversedRowIndexes = Enumerable.Range(0, _tex.height).Select(i => i * _tex.width).Reverse().ToArray();
			rotatedPixels = Enumerable.Repeat(reversedRowIndexes, _tex.width).SelectMany((frpi, rowIndex) => frpi.Select((i) => originalPixels[i + rowIndex]));
			if (rotation == t_Rotation.Right)
			{
				rotatedPixels = rotatedPixels.Reverse();
			}
		}
		// The result is written back into the same texture, whose width and height are not
		// swapped.
		_tex.SetPixels32(rotatedPixels.ToArray());
		_tex.Apply();
		print("rotating done");
	}


	
	private static void TextureTranspose(Texture2D t1, Texture2D t2)
	{
		// t2 must have t1's width and height swapped, as SaveShot creates it. Pixel (w,h) of t1
		// goes to index w*height+h, the whole array is reversed, and then each t2 row is reversed.
		Color32[] pixels = t1.GetPixels32();
		Color32[] rotated = new Color32[pixels.Length];
		
		for(int h = 0; h < t1.height;h++) {
			for(int w = 0; w < t1.width;w++) {
				rotated[w * t1.height + h] = pixels[w + (t1.width) * h ];
			}
		}
		
		// Traced on a 2x1 t1 [a,b] with a 1x2 t2: the transpose gives [a,b] and the full reverse
		// gives [b,a]. One-pixel rows are unchanged, so t2's bottom row is b and its top row is a.
		System.Array.Reverse(rotated);
		
		Color32[] rotatedLine = new Color32[t2.width];
		for(int h = 0; h < t2.height;h++) {
			for(int w = 0; w < t2.width;w++) {
				rotatedLine[w] = rotated[w + t2.width * h];
			}
			System.Array.Reverse(rotatedLine);
			
			for(int w = 0; w < t2.width;w++) {
				rotated[w + h * t2.width] = rotatedLine[w];
			}
		}
		
		
		t2.SetPixels32(rotated);
		t2.Apply();
	}
	
	
	
	private static IEnumerator SaveShot(Action _callback){
		// ReadPixels reads the current render target, so waiting for two end-of-frame points
		// captures a fully rendered frame.
		yield return  new WaitForEndOfFrame();
		yield return  new WaitForEndOfFrame();
		
		int width = Screen.width;
		int height = Screen.height;
		
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false);
		
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		
		// The capture is turned into a height-by-width texture by TextureTranspose before it is
		// encoded.
		Texture2D texRota = new Texture2D(height, width, TextureFormat.RGB24, false);
		
		
		TextureTranspose(tex, texRota);
		
		byte[] texBytes = texRota.EncodeToPNG();
		
		// Both textures are destroyed once the PNG bytes exist, so the capture does not keep its
		// texture memory.
		Destroy(tex);
		Destroy(texRota);
		
		//set image name and save local file
		string imageName = selfieName;
		
		//get current counter
		int counter = PlayerPrefs.GetInt("selfieCounter", 0);
		
		// Uses a persistent counter; with the name "A random selfie" and a counter of 3, the file
		// is "A random selfie3.png" and the stored counter becomes 4.
		imageName += counter + ".png";
		
		counter++;
		PlayerPrefs.SetInt("selfieCounter", counter);
		
		print("attempting Android Save");	
		
		//Android, attempt to find a valid directory for photo storage
		string path = Application.persistentDataPath;
		
		//got path, now add the filenmae
		path = Path.Combine(path, imageName);
		
		//save the path for sending to facebook / twitter
		PlayerPrefs.SetString("shotToSave", path);
		
		//write the file
		File.WriteAllBytes(path, texBytes);
		
		//call the method to save the file to the photo album
		Selfie_Save(path, imageName, selfieName);
		
		// Runs only after the file write and the native gallery call have finished.
		_callback();
	}
	
	
	
	
	
	
	
	
	
	
	//ADCOLONY


	public static void OnV4VCResult(string zoneId, bool success, string name, int amount){
		// Registered as the AdColony OnRewardGranted handler; only a successful reward reaches
		// _didWatchVideo.
		if(success){
			Debug.Log("V4VC success");
			Debug.Log("watched "+name+" for "+amount);

			//receive reward
			_didWatchVideo();

			

		}else{
			Debug.Log("V4VC Failed");
		}
		
		// Runs on success and failure alike, and needs a camera tagged MainCamera.
		Camera.main.Render();
	}
	public delegate void rewardVideoDelegate();
	
	public static event rewardVideoDelegate _Adcolony_didFinishVideo;

	public static void _didWatchVideo(){
		print("giving lives");


		// gotReward is reset each time an ad is shown, so each watched video rewards once.
		if(!gotReward){
			print("tenner");	
			gotReward = true;
			// The null check is needed because raising an event with no subscribers throws.
			if(_Adcolony_didFinishVideo != null){
				_Adcolony_didFinishVideo();
			}
		}
	}











	/*
	 * AdColony CallBackfunctions
	 */

	
	public static void NewAdcolony_Configure(){
		Debug.Log ("**** Configure ADC SDK ****");
		
		// Each call attaches every handler below with += to static SDK events, so calling this
		// method again adds a second copy of each handler.
		AdColony.AppOptions options = new AdColony.AppOptions ();
		options.UserId = "Demo Studio User";
		
		options.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationAll;
		
		
		//create array including zones to configure
		
		string[] GP_zones = new string[]{GP_vidZoneID};
		
		AdColony.Ads.Configure(GP_appID, options, GP_zones);
		
		
		
		// The first ad is requested only after configuration reports at least one zone; a null or
		// empty zone list only logs a failure.
		AdColony.Ads.OnConfigurationCompleted +=
			delegate(List<AdColony.Zone> zones_) {
				Debug.Log ("AdColony.Ads.OnConfigurationCompleted called");
				if (zones_ == null || zones_.Count <= 0) {
					Debug.Log ("Configure Failed");
				} else {
					Debug.Log ("Configure Succeeded.");
					
					NewAdcolony_RequestAd();
				}
			};
		
		AdColony.Ads.OnRequestInterstitial +=
			delegate (AdColony.InterstitialAd ad_) {
				Debug.Log ("AdColony.Ads.OnRequestInterstitial called");
				// Keeps the most recently loaded ad, which NewAdcolony_ShowAd needs to be
				// non-null.
				Ad = ad_;
			};
		
		AdColony.Ads.OnRequestInterstitialFailed +=
			delegate {
				Debug.Log ("AdColony.Ads.OnRequestInterstitialFailed called - Disable video button");
			};
		
		AdColony.Ads.OnOpened +=
			delegate (AdColony.InterstitialAd ad_) {
				Debug.Log ("AdColony.Ads.OnOpened called");
			};
		
		
		
		AdColony.Ads.OnClosed +=
			delegate(AdColony.InterstitialAd ad_) {
				Debug.Log ("AdColony.Ads.OnClosed called, expired: " + ad_.Expired);
				// Requesting again on close keeps another ad on the way after each one is shown.
				NewAdcolony_RequestAd();
			};
		
		// Clearing Ad makes NewAdcolony_ShowAd do nothing until a later request fills it again.
		AdColony.Ads.OnExpiring +=
			delegate(AdColony.InterstitialAd ad_) {
				Debug.Log ("AdColony.Ads.OnExpiring called");
				
				//always going to reset ad here
				Ad = null;
			};
		
		AdColony.Ads.OnIAPOpportunity +=
			delegate(AdColony.InterstitialAd ad_, string iapProductId_, AdColony.AdsIAPEngagementType engagement_) {
				Debug.Log ("AdColony.Ads.OnIAPOpportunity called");
			};
		
		
		AdColony.Ads.OnCustomMessageReceived += delegate(string type, string message) {
			Debug.Log (string.Format ("AdColony.Ads.OnCustomMessageReceived called\n\ttype: {0}\n\tmessage: {1}", type, message));
		};
		
		// The method group must match the SDK's reward delegate signature of zone, success, name
		// and amount.
		AdColony.Ads.OnRewardGranted += OnV4VCResult;
		
	}

	public static AdColony.InterstitialAd Ad = null;

	public static void NewAdcolony_RequestAd(){
		Debug.Log ("**** Request Ad ****");
		
		// The pre-popup and post-popup are turned off, so the ad plays without the extra SDK
		// dialogs.
		AdColony.AdOptions options = new AdColony.AdOptions ();
		options.ShowPrePopup = false;
		options.ShowPostPopup = false;
		
		AdColony.Ads.RequestInterstitialAd (GP_vidZoneID, options);
	}
	
	public static void NewAdcolony_ShowAd(){
		Debug.Log ("**** Play Ad ****");
		// A show request with no loaded ad is ignored. gotReward is reset only when an ad is
		// really shown, so an ignored call leaves the previous reward state as it was.
		if (Ad != null) {
			gotReward = false;
			AdColony.Ads.ShowAd (Ad);
		}
	}


	//unused admob 
	
	//an admob banner js ready - never will be activated during app session
	public delegate void adMobReadyDelegate();
	
	public static event adMobReadyDelegate _AdMob_BannerReady;
	
	
	
	//native alert
	private static void AndroidAlertViewer(string msg){
		// Passes both the current activity and the application context to the plugin's ShowAlert.
		// It is used for the loading and error messages in the purchase, sharing, store-page and
		// leaderboard paths.
		using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject context = ca.Call<AndroidJavaObject>("getApplicationContext");
			using (var pluginClass = new AndroidJavaClass("com.nerd.androidpnp.Alerts")) {
				pluginClass.CallStatic("ShowAlert", ca, context, msg);
			}
		}
	}
	
	public void _SocialShareCallback(string msg){
		// The msg argument is ignored, so any call from the plugin raises
		// _CrossPromo_didShareToSocialMedia.
		if(_CrossPromo_didShareToSocialMedia != null){
			_CrossPromo_didShareToSocialMedia();
		}
	}

	static bool chartboostReady = false;
	
	
	
	
	//api callback messages
	
	

	
	

	public void _GPiapRequestReady(string msg){
		// didRequestPrices is not cleared, so if this ready message arrives again, prices are
		// fetched again.
		requestReady = true;
		
		if(didRequestPrices){
			IAPS_RequestProductPrices();
		}
	}
	
	public void _GetDeviceModelCallback(string modelname){
		// Stores the model name reported by the plugin under the androidDeviceModel key so it is
		// available in later sessions.
		PlayerPrefs.SetString("androidDeviceModel", modelname);
		print("welvaLor - device model: "+modelname);
	}

		

	/// <summary>
	/// Chooses the branch in RotateColorArray: Left keeps the column-order result, Right reverses
	/// it, and HalfCircle reverses the original array.
	/// </summary>
	public enum t_Rotation
	{
		Left,
		Right,
		HalfCircle
	}





	private IEnumerator Perform(IEnumerator coroutine, Action onComplete = null) {

		// A null action is replaced with a no-op, so Invoke never receives null.
		onComplete = onComplete ?? (() => { });

		// Yielding the nested StartCoroutine makes this wait until the wrapped coroutine finishes
		// before onComplete runs.
		yield return StartCoroutine(coroutine);
		onComplete.Invoke();
	}

	/**
	 * Runs the given coroutine, and calls the action function 
	 * when the coroutine completes.
	 * */
	public static void DoCoroutine(IEnumerator coroutine, Action onComplete = null) {
		// Runs on primeInstance, so Awake must have run, and the coroutine stops if that
		// GameObject is deactivated or destroyed. For example, DoCoroutine(SaveShot(cb), done)
		// calls cb and then done.
		primeInstance.StartCoroutine(
			primeInstance.Perform(coroutine, onComplete)
			);
	}
}
