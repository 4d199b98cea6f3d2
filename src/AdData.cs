using System;

/// <summary>
/// AdData serves as a data packet to hold specific
/// values that pertain to a given ad.
/// These constructors serve as a wrapper for creating only
/// certain ad types without any extraneous assignments.
/// </summary>
public class AdData {
	public AdType type;
	public AdImageType imageType;
	public AdVideoType videoType;
	public string filename;
	/// <summary>
	/// Weight is the number of entries the ad gets in the random pool; weight 3 against weight 1
	/// gives a 3 in 4 chance.
	/// </summary>
	public int weight;
	/// <summary>
	/// These dates are stored but selection code here uses every ad regardless of them.
	/// </summary>
	public DateTime startDate, endDate;
	public int numTimesDisplayed;
	public string URL;

	/// <summary>
	/// Sets values to those needed specifically for an image ad
	/// </summary>
	/// <param name="subType">Subtype of image ad this is (e.g. logo, board, promotional)</param>
	/// <param name="filename">Filename.</param>
	/// <param name="weight">Weight.</param>
	/// <param name="startDate">Start date.</param>
	/// <param name="endDate">End date.</param>
	/// <param name="numTimesDisplayed">Num times displayed.</param>
	/// <param name="URL">URL.</param>
	public AdData(AdImageType subType, string filename, int weight, DateTime startDate, DateTime endDate, int numTimesDisplayed, string URL) {
		// Image ads carry AdVideoType.NULL so filters on video type never match them.
		type = AdType.Image;
		imageType = subType;
		videoType = AdVideoType.NULL;
		this.filename = filename;
		this.weight = weight;
		this.startDate = startDate;
		this.endDate = endDate;
		this.numTimesDisplayed = numTimesDisplayed;
		this.URL = URL;
	}

	/// <summary>
	/// Sets values to those needed specifically for a video ad
	/// </summary>
	/// <param name="subType">Subtype of video ad this is (e.g. logo, promotional)</param>
	/// <param name="filename">Filename.</param>
	/// <param name="weight">Weight.</param>
	/// <param name="startDate">Start date.</param>
	/// <param name="endDate">End date.</param>
	/// <param name="numTimesDisplayed">Num times displayed.</param>
	public AdData(AdVideoType subType, string filename, int weight, DateTime startDate, DateTime endDate, int numTimesDisplayed) {
		// Video ads carry AdImageType.NULL and an empty URL, so ClickableAd never attaches a click
		// handler for them.
		type = AdType.Video;
		imageType = AdImageType.NULL;
		videoType = subType;
		this.filename = filename;
		this.weight = weight;
		this.startDate = startDate;
		this.endDate = endDate;
		this.numTimesDisplayed = numTimesDisplayed;
		this.URL = "";
	}

}
