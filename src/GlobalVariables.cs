/*
 * Keeps one GlobalVariables across scene loads: the first to wake becomes the shared instance and
 * is kept by DontDestroyOnLoad, and a later copy destroys its own GameObject in Awake. The getter
 * searches the scene when read before any Awake.
 */
using UnityEngine;

/// <summary>
/// Persistent settings, kept across scene loads the way SoundManager is.
/// </summary>
public class GlobalVariables : MonoBehaviour {

	static GlobalVariables _sharedGlobalVariables;

	public int currentTry = 0;
	public int triesBeforeShowingInterstitial = 3;

	public string androidAdColonyAppID;
	public string androidAdColonyZoneID;
	public string androidAppID;
	public string androidRemoveAdsIAP;

	public static GlobalVariables sharedGlobalVariables
	{
		get
		{
			if (_sharedGlobalVariables == null)
			{
				_sharedGlobalVariables = FindObjectOfType<GlobalVariables> ();
				DontDestroyOnLoad (_sharedGlobalVariables.gameObject);
			}

			return _sharedGlobalVariables;
		}
	}

	void Awake()
	{
		if (_sharedGlobalVariables == null) 
		{
			_sharedGlobalVariables = this;
			DontDestroyOnLoad (this);
		} 
		else if (this != _sharedGlobalVariables)
		{
			Destroy (this.gameObject);
		}
	}
}
