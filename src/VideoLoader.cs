using UnityEngine;
using UnityEngine.Video;
using System.Collections.Generic;

/// <summary>
/// Video loader.
/// Provides the methods to load in a video file
/// using the regular Unity Resources.Load() function.
/// Also dictates the directory to load files from.
/// </summary>
public static class VideoLoader {
	#region RESOURCE_LOCATIONS
	/// <summary>
	/// Relative folder from make Resources location to look for ad videos stored in .mp4 format.
	/// </summary>
	private static string AdVideoResourceDirectory = "AdVideos/";
	#endregion

	/// <summary>
	/// KVP storing the possible types of videos and all matching
	/// video ads (AdData).
	/// </summary>
	static Dictionary<AdVideoType, List<AdData>> adVideoMap;

	/// <summary>
	/// Initialize the adVideoMap dictionary, using all
	/// the types of ad videos in the VideoAdType enum set.
	/// </summary>
	public static void Initialize() {
		adVideoMap = new Dictionary<AdVideoType, List<AdData>>();

		// Every enum value gets an entry, possibly an empty list, so lookups for known types never
		// return null.
		foreach (AdVideoType adVideoType in System.Enum.GetValues(typeof(AdVideoType))) {
			adVideoMap.Add (adVideoType, LoadVideoClipsOfType(adVideoType));
		}
	}

	/// <summary>
	/// Gets the video clips of a given type stored in the dictionary.
	/// Initializes if it's null
	/// </summary>
	/// <returns>The video clips of type.</returns>
	/// <param name="type">Type.</param>
	public static List<AdData> GetVideoClipsOfType(AdVideoType type) {
		// Lazily built on first use; ad XML changes afterwards are not reflected until Initialize
		// runs again.
		if (adVideoMap == null) {
			Initialize ();
		}

		if (!adVideoMap.ContainsKey (type)) {
			return null;
		} else
			return adVideoMap [type];
	}

	/// <summary>
	/// Load the video clips of a given type.
	/// </summary>
	/// <returns>The video clips of a given type.</returns>
	/// <param name="type">Type.</param>
	private static List<AdData> LoadVideoClipsOfType(AdVideoType type) {
		List<AdData> allAds = XMLAdvertising.GetAdEntries (); //get all video ads stored
		List<AdData> validAds = new List<AdData> ();

		for (int i = 0; i < allAds.Count; i++) {
			if (allAds [i].videoType == type) {
				// Each ad is repeated weight times so a uniform index pick is weighted; weight 0
				// drops it.
				for (int j = 0; j < allAds[i].weight; j++) {
					validAds.Add (allAds[i]);
				}
			}
		}

		Debug.Log (validAds.Count);
		return validAds;
	}

	/// <summary>
	/// Gets the video clips with given filename.
	/// </summary>
	/// <returns>The video clip.</returns>
	/// <param name="filename">Video filename.</param>
	public static VideoClip GetVideoClip(string filename){
		// A missing clip returns null and the player is given no clip.
		return Resources.Load<VideoClip> (AdVideoResourceDirectory + filename);
	}
}
