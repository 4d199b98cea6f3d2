using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// AdManager.
/// Singleton static instance of the AdManager class to control the 
/// display of advertisements.
/// </summary>
public class AdManager : MonoBehaviour {
	public List<ClickableAd> largeImageObjects;
	public List<ClickableAd> mediumImageObjects;
	public List<ClickableAd> gameplayLogoImageObjects;
	public List<ClickableAd> setupLogoImageObjects;

	//resource directories
	string AdImageResourceDirectory = "AdImages/";
	string AdVideoResourceDirectory = "AdVideos/";

	//list of all ads (from XML)
	List<AdData> ads;

	/// <summary>
	/// Singleton
	/// </summary>
	public static AdManager instance;

	/// <summary>
	/// Start this instance.
	/// Initializes the singleton instance as well
	/// as load in the stored ad XML data.
	/// RotateAds is implicitly called to set the
	/// displayed ads for all ad objects.
	/// </summary>
	void Start () {
		// The singleton is overwritten by each new AdManager that starts.
		instance = this;

		ads = XMLAdvertising.GetAdEntries ();
		// Runs after ads is loaded, since DisplayAds picks from that list.
		RotateAds ();
	}

	/// <summary>
	/// Rotates the ads in a given ad list.
	/// Picks new ads from the XML, and assigns them to each clickable object.
	/// </summary>
	public void RotateAds(){
		DisplayAds (largeImageObjects, AdImageType.GameBoardLarge);
		DisplayAds (mediumImageObjects, AdImageType.GameBoardMedium);
		DisplayAds (setupLogoImageObjects, AdImageType.SetupLogo);
		DisplayAds (gameplayLogoImageObjects, AdImageType.GameBoardLogo);
	}

	/// <summary>
	/// Rotates the ads of a specified ad type.
	/// </summary>
	/// <param name="adObjectList">Ad object list to display ads on.</param>
	/// <param name="imageType">Image type.</param>
	void DisplayAds(List<ClickableAd> adObjectList, AdImageType imageType){
		// Each slot rolls independently, so two slots of one type may show the same ad.
		foreach (ClickableAd ad in adObjectList) {
			AdData rolledData = GetAdImageData (imageType);
			if (rolledData == null) {
				continue;
			}
			ad.InitializeAd (rolledData, GetAdImage(rolledData.filename));
		}
	}

	/// <summary>
	/// Gets the ad to display based upon
	/// its weight.
	/// </summary>
	/// <returns>The ad to parse and display.</returns>
	/// <param name="type">The type of ad to get.</param>
	AdData GetAdImageData(AdImageType imageType){
		List<int>validIndices = new List<int>();

		// Returns null when nothing is loaded; DisplayAds then leaves the slot as it is.
		if(ads == null || ads.Count == 0){
			Debug.LogError("No ads to parse. Returning.");
			return null;
		}

		//all ads are used regardless of time period
		for (int i = 0; i < ads.Count; i++) {
			if(ads[i].type == AdType.Image && ads[i].imageType == imageType){
				// Adding the index weight times makes a uniform pick weighted; weight 0 or less
				// excludes the ad.
				for(int j = 0; j < ads[i].weight; j++){ //this column stores the ad X-many times, depending on its weight
					validIndices.Add(i);
				}
			}
		}

		// Integer Random.Range excludes the upper bound, giving 0 to Count - 1. If no ad of the
		// type has a weight above zero, there is nothing to pick.
		if (validIndices.Count == 0) {
			return null;
		}
		int rolledIndex = UnityEngine.Random.Range (0, validIndices.Count);
		int rolledAdIndex = validIndices[rolledIndex];

		return ads[rolledAdIndex];
	}

	/// <summary>
	/// Gets the ad data from a given string in the event
	/// none exists.
	/// </summary>
	/// <returns>The ad.</returns>
	/// <param name="filename">Filename.</param>
	Sprite GetAdImage(string filename){
		// Resources paths have no extension and are relative to a Resources folder; a missing file
		// yields null.
		return Resources.Load<Sprite> (AdImageResourceDirectory + filename);
	}
}
