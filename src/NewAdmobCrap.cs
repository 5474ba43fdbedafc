/*
 * Declares a static Instance slot, a banner-ready flag, per-platform ad unit ids and an
 * OnBannerReady event, with no methods.
 */
using UnityEngine;


public class NewAdmobCrap : MonoBehaviour
{   
    public static NewAdmobCrap Instance;


    public bool AdmobBannerReady;

    public string iOS_adUnitId = "";
    public string android_adUnitId = "";
    

    /// Delegates 
    public delegate void adMobReadyDelegate();    

    public event adMobReadyDelegate OnBannerReady;
   
    
}
