using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Test harness: writes a fixed ad set to XML, then rerolls two image slots every 0.2 s and logs
/// how often each ad wins.
/// </summary>
public class AdTester : MonoBehaviour {

	//resource directories
	public Image largeImage;
	public Image mediumImage;
	string AdImageResourceDirectory = "AdImages/";
	string AdVideoResourceDirectory = "AdVideos/";

	//list of all ads (from XML)
	List<AdData> ads;

	int refreshCounter;
	Dictionary<AdData, int> adCounter;

	// Use this for initialization
	void Start () {
		DateTime now = DateTime.Now;

		//create adds
		XMLAdvertising.CreateAdXML ();
		XMLAdvertising.CreateAdEntry (new AdData (AdImageType.GameBoardLarge, "RENDANOR_Ad-Promo", 1, now, now.AddYears (100), 0, "http://www.sponsor.example"));
		XMLAdvertising.CreateAdEntry (new AdData (AdImageType.GameBoardMedium, "RENDANOR_Ad-Promo2", 1, now, now.AddYears (100), 0, "http://www.sponsor.example"));
		XMLAdvertising.CreateAdEntry (new AdData (AdImageType.SetupLogo, "RENDANOR_XLarge_Logo", 1, now, now.AddYears (100), 0, "http://www.sponsor.example"));
		XMLAdvertising.CreateAdEntry (new AdData (AdImageType.GameBoardLogo, "RENDANOR_Medium_Logo", 1, now, now.AddYears (100), 0, "http://www.sponsor.example"));

		XMLAdvertising.CreateAdEntry (new AdData (AdVideoType.CommercialMedium, "SYVETO_15sec", 1, now, now.AddYears(100), 0));
		XMLAdvertising.CreateAdEntry (new AdData (AdVideoType.IncentiveLong, "SYVETO_15sec", 1, now, now.AddYears(100), 0));

		ads = XMLAdvertising.GetAdEntries ();

		adCounter = new Dictionary<AdData, int>();

		// SetAds is called by name, so renaming the method silently stops the refreshes.
		InvokeRepeating ("SetAds", 0f, 0.2f);
	}

	/// <summary>
	/// Sets the ads.
	/// </summary>
	void SetAds(){
		refreshCounter++;
		Debug.Log ("Setting on refresh #: " + refreshCounter);
		largeImage.sprite = GetImageAdvertisement (AdImageType.GameBoardLarge);
		mediumImage.sprite = GetImageAdvertisement (AdImageType.GameBoardMedium);
	}

	/// <summary>
	/// Gets the image to display based upon its weight
	/// and logs how many times it has been displayed.
	/// </summary>
	/// <returns>The image advertisement.</returns>
	/// <param name="type">The type of ad to get.</param>
	public Sprite GetImageAdvertisement(AdImageType adType){
		List<int>validIndices = new List<int>();

		if(ads == null || ads.Count == 0){
			Debug.LogError("No ads to parse. Returning.");
			return null;
		}

		//all ads are used regardless of time period
		for (int i = 0; i < ads.Count; i++) {
			if(ads[i].type == AdType.Image && ads[i].imageType == adType){
				for(int j = 0; j < ads[i].weight; j++){ //this column stores the ad X-many times, depending on its weight
					validIndices.Add(i);
				}
			}
		}

		int rolledIndex = UnityEngine.Random.Range (0, validIndices.Count);
		int rolledAdIndex = validIndices[rolledIndex];
		AdData rolledData = ads [rolledAdIndex];

		// AdData has no equality override, so counts are per object; entries are shared because
		// ads is loaded once.
		if(!adCounter.ContainsKey(rolledData)){
			adCounter.Add (rolledData, 0);
		}
			
		adCounter [rolledData]++;
		// The ratio is wins over total refreshes; with equal weights and two ads of a type it
		// should approach 0.5.
		Debug.Log ("Selected ad: " + rolledData.filename + " || Displayed: " + adCounter[rolledData] + " / " + refreshCounter  + " ( " + ((float)adCounter[rolledData] / (float)refreshCounter) +")");

		return GetAdImage(rolledData.filename);
	}

	/// <summary>
	/// Gets the ad data from a given string in the event
	/// none exists.
	/// </summary>
	/// <returns>The ad.</returns>
	/// <param name="filename">Filename.</param>
	Sprite GetAdImage(string filename){
		return Resources.Load<Sprite> (AdImageResourceDirectory + filename);
	}
}
