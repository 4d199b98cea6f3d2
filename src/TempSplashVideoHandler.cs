using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the intro clip, then hands over to the splash outro scene once the video manager reports
/// it is finished.
/// </summary>
public class TempSplashVideoHandler : MonoBehaviour
{
    public VideoAdManager videoAdManager;

    /// <summary>
    /// Starts locked so the wait below holds until the video manager calls back, whether or not the
    /// video played.
    /// </summary>
    private bool isLocked = true;

    private void Start()
    {
        videoAdManager.Initialize();
        StartCoroutine(PlayIntroVideo());
    }

    private IEnumerator PlayIntroVideo()
    {
        StartCoroutine(videoAdManager.PlayVideo(AdVideoType.Intro, SetCoroutineLock));

        // If the callback never comes, this coroutine never gets to the outro scene.
        yield return new WaitUntil(() => !isLocked);

        PlaySplashOutro();
    }

    private void SetCoroutineLock(bool isCompleted)
    {
        this.isLocked = false;
    }

    private void PlaySplashOutro()
    {
        SceneManager.LoadSceneAsync(EnumHelper.GetSceneNameFromEnum(SceneType.SplashOutro));
    }
}
