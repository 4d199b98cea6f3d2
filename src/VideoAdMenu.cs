using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// VideoAdMenu.
/// </summary>
public class VideoAdMenu : MonoBehaviour {

	public Button watch10Byte;
	public Button watch25Byte;
	public Button watch50Byte;
	public Button closeWindow;
	public VideoAdManager videoAdManager;

	int valueOfCurrentVideo; //Currency rewarded for the given video.

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start(){
		videoAdManager.Initialize ();
		// Each button is paired with a video type and the currency it grants; buttons with no
		// matching videos are hidden.
		SetBonusButtonData (watch10Byte, AdVideoType.IncentiveShort, 10);
		SetBonusButtonData (watch25Byte, AdVideoType.IncentiveMedium, 25);
		SetBonusButtonData (watch50Byte, AdVideoType.IncentiveLong, 50);
		closeWindow.onClick.AddListener (() => {
			CloseWindow ();
		});
	}

	/// <summary>
	/// Determines whether or not there are videos of the given type available.
	/// </summary>
	/// <returns><c>true</c> if this instance has videos available the specified type; otherwise, <c>false</c>.</returns>
	/// <param name="type">Type.</param>
	bool HasVideosAvailable(AdVideoType type){
		if (videoAdManager == null) {
			Debug.LogError ("ADMANAGER IS NULL");
		}

		List<AdData> validAds = VideoLoader.GetVideoClipsOfType (type);
		if (validAds == null || validAds.Count == 0) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Sets the bonus button data. 
	/// Initializes the ads to one of the given type, so that once the button is clicked, it will call the PlayVideo
	/// coroutine.
	/// </summary>
	/// <param name="button">Button.</param>
	/// <param name="type">Type.</param>
	/// <param name="currencyValue">Currency value.</param>
	private void SetBonusButtonData(Button button, AdVideoType type, int currencyValue) {
		if (!HasVideosAvailable(type)) { //if there are no videos, then don't enable this button
			button.gameObject.SetActive (false);
			return;
		}

		button.gameObject.SetActive (true);
		// Listeners are added once in Start; calling SetBonusButtonData again would stack
		// duplicate handlers.
		button.onClick.AddListener (() => {
			PlayVideo(type, currencyValue);
		});
	}

	/// <summary>
	/// Closes the window.
	/// </summary>
	void CloseWindow(){
		if (ProfileManager.instance != null) {
			ProfileManager.instance.profileView.viewStatsButton.gameObject.SetActive (true);
			ProfileManager.instance.profileView.signOutButton.gameObject.SetActive (true);
		}
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Plays the video. The buttons are disabled while it plays and
	/// reenabled once the video has completed.
	/// This is done so that multiple video simultaneous instances can't play.
	/// </summary>
	/// <param name="type">Video type.</param>
	/// <param name="incentiveValue">Currency rewarded for the video.</param>
	private void PlayVideo(AdVideoType type, int incentiveValue) {
		// Hiding all buttons, close included, keeps a second video from starting until this one
		// finishes.
		SetButtonsActive (false);
		valueOfCurrentVideo = incentiveValue;
		StartCoroutine (videoAdManager.PlayVideo (type, OnVideoCompleted));
	}

	/// <summary>
	/// Raises the video completed event.
	/// Grants currency to user and reenables the buttons.
	/// </summary>
	/// <param name="isCompleted">If set to <c>true</c> is completed.</param>
	void OnVideoCompleted(bool isCompleted){
		// The stored value is the one from the button that started the video, granted only when it
		// played to its end.
		if (isCompleted) {
			ProfileManager.instance.GetCurrentPlayer().UpdateCurrency (valueOfCurrentVideo);
		}
		SetButtonsActive (true);
		videoAdManager.videoDisplay.enabled = false;
	}

	/// <summary>
	/// Sets all the active video buttons as active.
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	void SetButtonsActive(bool isActive){
		// A button comes back only if videos of its type still exist.
		watch10Byte.gameObject.SetActive (isActive && HasVideosAvailable (AdVideoType.IncentiveShort));
		watch25Byte.gameObject.SetActive (isActive && HasVideosAvailable (AdVideoType.IncentiveMedium));
		watch50Byte.gameObject.SetActive (isActive && HasVideosAvailable (AdVideoType.IncentiveLong));
		closeWindow.gameObject.SetActive (isActive);
	}
}
