using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Quick script attached to the Splash scene to immediately transition
/// to the Intro video after a short delay.
/// This is necessary to allow LoadMemory() 
/// and the MemoryNode tree to load.
/// </summary>
public class GameSplashBoot : MonoBehaviour
{
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		StartCoroutine (Transition ());
	}

	/// <summary>
	/// Transition to the Intro scene after a specified delay.
	/// </summary>
	IEnumerator Transition()
	{
		// The short delay lets loading work in this scene finish before the Intro scene replaces
		// it; LoadScene unloads the current scene.
		yield return new WaitForSeconds (0.2f);
		SceneManager.LoadScene (EnumHelper.GetSceneNameFromEnum (SceneType.SplashIntro));
	}
}
