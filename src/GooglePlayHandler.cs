/*
 * Keeps one persistent handler that signs the local user into the game services on startup and,
 * once sign-in succeeds, loads the achievement list and logs it. The first instance to wake claims
 * the static slot, survives scene loads and starts authentication. Later copies destroy their own
 * game object. The accessor falls back to searching the scene when no instance has woken yet.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using VoxelBusters.NativePlugins;

public class GooglePlayHandler : MonoBehaviour {

	static GooglePlayHandler _sharedGooglePlayHandler;
	public static GooglePlayHandler sharedGooglePlayHandler
	{
		get
		{
			// A caller that runs before any Awake has set the slot gets the handler found in the
			// scene, which is also marked to persist.
			if(_sharedGooglePlayHandler == null)
			{
				_sharedGooglePlayHandler = FindObjectOfType<GooglePlayHandler> ();
				DontDestroyOnLoad(_sharedGooglePlayHandler.gameObject);
			}

			return _sharedGooglePlayHandler;
		}
	}

	void Awake()
	{
		if (_sharedGooglePlayHandler == null) 
		{
			_sharedGooglePlayHandler = this;
			DontDestroyOnLoad (this);
			Debug.Log ("Attempting to connect Google Play Connection");
			AuthenticateUser ();
		} 
		else if(this != _sharedGooglePlayHandler)
		{
			// Copies brought in by later scenes remove themselves, so only the first handler
			// authenticates.
			Destroy (this.gameObject);	
		}
	}

	private void AuthenticateUser()
	{
		NPBinding.GameServices.LocalUser.Authenticate(
			(bool success)=>{
				if (success) 
				{
					Debug.Log("Sign-In Successfully");
					Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser.ToString());

					//after login success, we fetch the list of achievements
					LoadAchievements();
				}
				else 
				{
					Debug.Log("Sign-In Failed");
				}}
		);
	}

	private void LoadAchievements()
	{
		NPBinding.GameServices.LoadAchievements(
			(Achievement[] _achievements)=>{
				// A null array means the load failed; an empty array still counts as success and
				// logs Count= 0.
				if (_achievements != null)
				{
					int _achievementCount	= _achievements.Length;
					Debug.Log(string.Format("Successfully loaded achievement list. Count= {0}.", _achievementCount));
					
					for (int _iter = 0; _iter < _achievementCount; _iter++)
					{
						Debug.Log(string.Format("[Achievement {0}]: {1}", _iter, _achievements[_iter]));
					}
				}
				else
				{
					Debug.Log("Couldn't load achievement list.");
				}
		});
	}
}
