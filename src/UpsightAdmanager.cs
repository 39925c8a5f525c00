using UnityEngine;

public class UpsightAdmanager : MonoBehaviour
{
    public string androidAppToken;
    public string androidAppSecret;
    public string iosAppToken;
    public string iosAppSecret;

    // Use this for initialization
    private void Start()
    {
        // Kept across scene loads so the pause handler keeps reporting app opens.
        DontDestroyOnLoad(this.gameObject);

        // Only the Android token and secret are passed here; the iOS fields are not read.
        Upsight.init( androidAppToken, androidAppSecret, null); 

        // Now you'll need to call the rest of the SDK
		Upsight.requestAppOpen();
    }

    public void SendContentRequest(string placement)
    {
		Upsight.sendContentRequest(placement, true, true, null);
		Debug.Log("+++++++++++++++++++++++++++++++++++++ showing UpSight Placement : "+placement);
    }

   // Tell the SDK your application came back to the foreground

    void OnApplicationPause(bool pauseStatus)
    {
        // False means the app has come back to the foreground, which counts as a new open.
        if( !pauseStatus )
			Upsight.requestAppOpen();
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
