using UnityEngine;

public class SharedPrefHandler : MonoBehaviour {

	/* change based on the target you want to open */
	public string targetPackage = "com.example.targetapp";

	void Awake(){
	}
	
	/// <summary>
	/// Kept across scene loads, then the inspector package is passed on.
	/// </summary>
	void Start () {
		/* prevents this class from being removed */
		DontDestroyOnLoad (gameObject);

		SetTargetPackage (targetPackage);
	}

	/// <summary>
	/// Reads this app's own PlayerPrefs, so it returns the same value as GetValueSelf.
	/// </summary>
	public static string GetValueTarget(string tag, string defValue){
		return PlayerPrefs.GetString (tag, defValue);
	}

	/* value is retrieved from this application */
	public static string GetValueSelf(string tag, string defValue){
		return PlayerPrefs.GetString (tag, defValue);
	}

	/* value is set in this application */
	public static void SetValue(string tag, string val){
		PlayerPrefs.SetString (tag, val);
	}

	/// <summary>
	/// SetTargetPackage, StartTargetApplication and OnApplicationQuit have empty bodies.
	/// </summary>
	public static void SetTargetPackage(string package){
	}

	/// <summary>
	/// Always false, so callers never see the target app as installed.
	/// </summary>
	public static bool CheckIfTargetExists(){
			return false;
	}

	public static void StartTargetApplication(){
	}

	void OnApplicationQuit(){
	}
}
