using UnityEngine;

public class SocialLinks : MonoBehaviour {

	AndroidJavaClass unityAndroidClass;
	AndroidJavaObject currentActivity;

	AndroidJavaObject nerdAndroidPlugin;
	AndroidJavaObject nerdSocialObject;
	
	public void VisitWebpage(string site){
		print("visiting "+ site);
		//Fill the "unityAndroidClass" variable with an instance of the class AndroidJavaClass that points to the normal UnityPlayer found in the Android imports:
		if (unityAndroidClass == null)
		{
			// Each Android handle is created once on first use and kept for later calls.
			unityAndroidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		}

		//get the current android activity
		//Fill the "currentActivity" variable with an instance of the class AndroidJavaObject that points to the current Activity within the unityAndroidClass class:
		if (currentActivity == null)
		{
			currentActivity = unityAndroidClass.GetStatic<AndroidJavaObject>("currentActivity");
		}

		//create nerd android plugin
		if (nerdAndroidPlugin == null)
		{
			// Needs currentActivity, so it is created after the activity is fetched.
			nerdAndroidPlugin = new AndroidJavaObject( "com.Nerd.NerdAndroidPlugin.NerdAndroidPlugin", currentActivity );
		}

		//create nerd social object
		if (nerdSocialObject == null)
		{
			nerdSocialObject = new AndroidJavaObject("com.Nerd.NerdAndroidPlugin.Social");
		}
		// The static call goes through the Social class, so nerdSocialObject only supplies that
		// class.
		nerdSocialObject.CallStatic("OpenNerdSocialPage",site);
	}
}
