using UnityEngine;
using System.Collections;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

/// <summary>
/// Behaviour for controlling the logo intro videos for the flash
/// game build. 
/// </summary>
public class IntroVid : MonoBehaviour {
	/// <summary>
	/// Delay in seconds before the intro video object is shown; its player is prepared during this
	/// wait.
	/// </summary>
	public float startTime = 0.3f;
	public float endTime = 8f;
	public GameObject introVid;
	public GameObject AdVid;
	public string sceneToLoad = "GameSplashOutro";

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		StartCoroutine(StartIntroEnum());
	}

	/// <summary>
	/// Load the main menu scene.
	/// </summary>
	public void LoadMainMenu() {
		SceneManager.LoadScene(sceneToLoad);
	}

	/// <summary>
	/// Play the intro and advertisement videos, pausing at specified times.
	/// </summary>
	/// <returns>The enum.</returns>
	IEnumerator StartIntroEnum(){
		introVid.GetComponent<VideoPlayer>().Prepare();
		yield return new WaitForSeconds(startTime);
		introVid.SetActive(true);

		AdVid.GetComponent<VideoPlayer>().Prepare();
		// The ad player is prepared while the intro plays, so it is ready when shown after endTime
		// seconds.
		yield return new WaitForSeconds(endTime);
		introVid.SetActive(false);

		AdVid.SetActive(true);
		// Fixed 15 second slot for the ad video, independent of the clip's real length.
		yield return new WaitForSeconds(15f);
		AdVid.SetActive(false);
		LoadMainMenu();
	}
}
