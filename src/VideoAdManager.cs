using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using System;
using System.Collections;
using System.Collections.Generic;
using CTD;

/// <summary>
/// VideoAdManager loads and plays video advertisements
/// that are stored in the XML adfile.
/// </summary>
public class VideoAdManager : MonoBehaviour {

	#region UI_ELEMENTS
	/// <summary>
	/// The video's raw image.
	/// </summary>
	public RawImage videoDisplay;

	/// <summary>
	/// Video player that is attached to the manager.
	/// </summary>
	public VideoPlayer videoPlayer;

	/// <summary>
	/// Background screen used for fading in and out
	/// behind the VideoPlayer.
	/// </summary>
	public Image backgroundScreen;

	/// <summary>
	/// Ad menu used for referencing the currency values
	/// given from different videos. This isn't ideal,
	/// but the variable is narrowly scoped and bodges
	/// the specific times it's necessary to reference.
	/// </summary>
	public VideoAdMenu adMenu;

	/// <summary>
	/// The color of the background screen.
	/// </summary>
	private Color screenColor;

	/// <summary>
	/// Whether or not the manager is currently locked
	/// while a video plays.
	/// </summary>
	private bool isLocked;
	#endregion

	/// <summary>
	/// The singleton static reference.
	/// </summary>
	public static VideoAdManager instance;

	/// <summary>
	/// Whether we want DontDestroyOnLoad behaviour.
	/// </summary>
	public bool dontDestroyOnLoad;

	/// <summary>
	/// Initialize the instance. This behaviour is being
	/// called from TempSplashVideoHandler and VideoAdMenu as the singleton and MonoBehaviour
	/// are being added to separate GameObjects. Since Unity
	/// calls the MonoBehaviour.Awake() function before singleton
	/// dependencies are set, we need to manually call this function
	/// after dependencies are resolved. This behaviour is undesirable.
	/// </summary>
	public void Initialize() {
		// Must run before ShowVideoDisplay or the fade, which restore and fade this colour.
		if (backgroundScreen != null) {
			screenColor = backgroundScreen.color;
		}
	}

	#region UNITY_MONOBEHAVIOUR
	void Start(){
		// Unsubscribed in OnDestroy so the static event keeps no reference to a destroyed manager.
		Settings.onMusicVolumeChanged += SetVideoPlayerVolume;
		SetVideoPlayerVolume (Settings.instance.volumeBGM);
	}

	void OnDestroy(){
		Settings.onMusicVolumeChanged -= SetVideoPlayerVolume;
	}
	#endregion

	/// <summary>
	/// Sets the video player volume, to ensure music volume is right.
	/// </summary>
	/// <param name="value">Value.</param>
	void SetVideoPlayerVolume(float value){
		videoPlayer.GetComponent<AudioSource> ().volume = value;
	}

	/// <summary>
	/// Plays a video with a given video AdType. Locks the behaviour from
	/// executing any other code while playing. Also disables all buttons
	/// while playing and reenabling them.
	/// </summary>
	/// <returns>The video.</returns>
	/// <param name="videoType">Video type.</param>
	public IEnumerator PlayVideo(AdVideoType videoType, Action<bool> callback) {
		List<AdData> validAds = VideoLoader.GetVideoClipsOfType (videoType); //get ad entries matching the given type
	
		if (validAds == null || validAds.Count == 0) { //if there are no videos of the given type
			Debug.LogError("No valid ads of the given type were found.");
			callback (false);
			yield break;
		}

		// validAds already repeats each ad by weight, so a uniform index gives a weighted pick.
		int randomIndex = UnityEngine.Random.Range (0, validAds.Count); //get a random video to display
		ShowVideoDisplay ();
		isLocked = true;
		// isLocked is set before the inner coroutine starts; it clears it when the fade ends,
		// releasing the wait below.
		StartCoroutine (PlayVideo (validAds[randomIndex].filename));
		yield return new WaitUntil (() => !isLocked);

		if (WWWQuery.instance != null) {
			StartCoroutine (WWWQuery.instance.UpdateAdViewData (validAds [randomIndex]));
		} else
			Debug.LogWarning ("Query module is not instantiated.");

		// True only when a clip was found and played to its end; a missing clip plays nothing.
		callback (videoPlayer.clip != null);
	}


	public void ShowVideoDisplay(){
		Debug.Log ("Show video display");
		// Camera render modes fade through targetCameraAlpha; other modes fade the RawImage
		// colour.
		if (videoPlayer.renderMode == VideoRenderMode.CameraNearPlane || videoPlayer.renderMode == VideoRenderMode.CameraFarPlane) {
			//there is a bug in Unity here, if the target camera is null, exception occurs when setting near/far alpha
			videoPlayer.targetCameraAlpha = 1f;
		} else {
			Color cameraColor = videoDisplay.color;
			cameraColor.a = 1f;
			videoDisplay.color = cameraColor;
		}

		if (backgroundScreen != null) {
			backgroundScreen.color = screenColor;
		}

		videoPlayer.gameObject.SetActive (true);
	}

	/// <summary>
	/// Plays the video and lerps the fade out of the screen after the video
	/// has completed.
	/// </summary>
	/// <returns>Delayed Coroutine to play the video.</returns>
	/// <param name="clipname">Clipname.</param>
	IEnumerator PlayVideo(string clipname){
		float fadeCurrentTime = 0f;
		float fadeTotalTime = 1f;

		if(SoundController.instance != null){
			SoundController.instance.PauseBGM();
		}
		
		videoPlayer.clip = VideoLoader.GetVideoClip (clipname); //get the video itself

		//get the audio out for the video from the video player component, and set
		//the internal video volume the the current BGM volume in settings
		videoPlayer.SetTargetAudioSource (0, videoPlayer.GetComponent<AudioSource>());
		videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
		videoPlayer.GetTargetAudioSource (0).volume = Settings.instance.volumeBGM;

		videoDisplay.enabled = true;
		videoPlayer.Play ();
		// Waits a second first because isPlaying can still be false right after Play, which would
		// end the wait at once.
		yield return new WaitForSeconds (1f);
		yield return new WaitUntil (()=> !videoPlayer.isPlaying); //wait until the video finishes
		
		if (videoPlayer.renderMode == VideoRenderMode.CameraFarPlane || videoPlayer.renderMode == VideoRenderMode.CameraNearPlane) {
			// Fades from alpha 1 to 0 over fadeTotalTime seconds; at 60 fps that is about 60
			// frames.
			while (fadeCurrentTime < fadeTotalTime) {
				fadeCurrentTime += Time.deltaTime;
				float alpha = Mathf.Lerp (1f, 0f, fadeCurrentTime / fadeTotalTime);
				videoPlayer.targetCameraAlpha = alpha;

				if(backgroundScreen != null){
					backgroundScreen.color = new Color (screenColor.r, screenColor.g, screenColor.b, alpha);
				}

				yield return null;
			}
		} else {
			Color cameraColor = videoDisplay.color; //get current alpha color from video
			while (fadeCurrentTime < fadeTotalTime) {
				fadeCurrentTime += Time.deltaTime;
				float alpha = Mathf.Lerp (1f, 0f, fadeCurrentTime / fadeTotalTime);
				cameraColor.a = alpha;
				videoDisplay.color = cameraColor;

				if(backgroundScreen != null){
					backgroundScreen.color = new Color (screenColor.r, screenColor.g, screenColor.b, alpha);
				}
					
				yield return null;
			}
		}
			
		// The player object is hidden only after the fade reaches zero.
		videoPlayer.gameObject.SetActive (false);
		if(SoundController.instance != null){
			SoundController.instance.ResumeBGM();
		}
		// Cleared last so the waiting PlayVideo continues only after BGM resumes.
		isLocked = false;
	}

	void OnEnable(){
		if (ProfileManager.instance != null) {
			// Profile buttons are hidden while the ad view is active; VideoAdMenu.CloseWindow
			// shows them again.
			ProfileManager.instance.profileView.signOutButton.gameObject.SetActive (false);
			ProfileManager.instance.profileView.viewStatsButton.gameObject.SetActive (false);
		}
	}
}
