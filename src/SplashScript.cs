using UnityEngine;

/// <summary>
/// Ad setup runs once here, then UIMain loads, so that scene must be in the build settings.
/// </summary>
public class SplashScript : MonoBehaviour {

    // Use this for initialization
    void Start() {
        Application.targetFrameRate = 60;
        MoPubAndroid.reportApplicationOpen();
        Constant.LoadMopubInterstitial();
        Constant.loadBanner();
        Constant.hideAdmob();
        Application.LoadLevel("UIMain");
    }


    // Update is called once per frame
    void Update() {

    }

    public void initializeCB() {

    }
    
}
