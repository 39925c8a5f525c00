/*
 * Keeps this game's saved preferences in step with another app's copy at launch. Awake points
 * SharedPrefHandler at the package named on the sibling component. On first run it also moves
 * existing PlayerPrefs into the shared store and records a marker. Start runs after Awake, so the
 * target is already set when it compares stored timestamps. It copies from the target when this
 * side has no timestamp or an older one, then rewrites this side's timestamp to now.
 */
using System;
using UnityEngine;

public class SharedPrefController : MonoBehaviour {

    /// <summary>
    /// Holds a DateTime string for this app's last launch. Comparing it between the two apps
    /// decides whose data is newer.
    /// </summary>
    private const string TIMESTAMP_TAG = "TIMESTAMP_FOR_REVISIONS";
    private const string INITIALIZE_TAG = "INITIALIZE_FROM_PLAYER_PREFS";

	void Awake () {
        var mSharedPref = GetComponent<SharedPrefHandler>();
        SharedPrefHandler.SetTargetPackage(mSharedPref.targetPackage);

        //IF FIRST RUN. INITIALIZE THE LOCAL PLAYER PREFS WITH sharedPref
        if (SharedPrefHandler.GetValueSelf(INITIALIZE_TAG, "NODATAFOUND").Equals("NODATAFOUND")) {
            PreferenceManager.MovePlayerPrefsToUnityPrefs();
            SharedPrefHandler.SetValue(INITIALIZE_TAG, "INITIALIZED");
        }
        else {
             Debug.Log("0000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
             Debug.Log("Data found");
        }
	}

	void Start () {

        //check if the target exists
       
        if (SharedPrefHandler.CheckIfTargetExists()) {
            Debug.Log("0000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
            Debug.Log("target exists");
            //data exists for own apps, check if timestamp is available
            if (SharedPrefHandler.GetValueSelf(TIMESTAMP_TAG, "NODATAFOUND").Equals("NODATAFOUND")) { //check if the current data exists
                Debug.Log("0000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
                Debug.Log("current data doesnt exist");

                //timestamp not available...check the if the other games has data
                if (!SharedPrefHandler.GetValueTarget(TIMESTAMP_TAG, "NODATAFOUND").Equals("NODATAFOUND")) { //check if other data exists
                    print("0000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
                    print("load all the data from other game");
                    //load data from other game
                    PreferenceManager.CopyPrefsFromTargetToSelfWithConflictResolution();
                }
                else {
                    Debug.Log("0000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
                    Debug.Log("other data doesnot exist");
                }
            }
            else { //local data exists
                Debug.Log("0000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
                Debug.Log("current data exists");
                //if local data exists check if other data exists
                if (SharedPrefHandler.GetValueTarget(TIMESTAMP_TAG, "NODATAFOUND").Equals("NODATAFOUND")) {
                    print("0000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
                    print("other game installed but no data exists");
                    //do nothing....our game is the first to run. so keep data as is.
                }
                else {//check the time stamp
                    // This side writes its value with DateTime.Now.ToString(). Parse reads it back
                    // using the current culture and throws FormatException if a stored value is
                    // not a date.
                    var OwnTimestamp = DateTime.Parse(SharedPrefHandler.GetValueSelf(TIMESTAMP_TAG, "NODATAFOUND"));
                    var OtherTimeStamp = DateTime.Parse(SharedPrefHandler.GetValueTarget(TIMESTAMP_TAG, "NODATAFOUND"));
                    print("0000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
                    print("Own" +  SharedPrefHandler.GetValueSelf(TIMESTAMP_TAG, "NODATAFOUND"));
                    print("Own" +  OwnTimestamp);

                    print("target" +    SharedPrefHandler.GetValueTarget(TIMESTAMP_TAG, "NODATAFOUND"));
                    print("target" +  OtherTimeStamp);
                    // Equal timestamps count as ours being current, so nothing is copied.
                    if (OwnTimestamp.CompareTo(OtherTimeStamp) < 0) { // timestamp is older
                        print("0000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
                        print("Current timestamp is older than target");
                        PreferenceManager.CopyPrefsFromTargetToSelf();
                    }
                    else {
                        Debug.Log("0000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
                        Debug.Log("our timestamp is newer");
                    }
                }

            }
        }
        Debug.Log("0000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
        Debug.Log("saving timestamp");
        // Runs on every launch, whether or not the target exists, so the next launch finds local
        // data and compares against this time.
        SharedPrefHandler.SetValue(TIMESTAMP_TAG, DateTime.Now.ToString());

	}

    void OnApplicationQuit() {
    }
	
}
