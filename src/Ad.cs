using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ad.
/// Represents a base class for an ad object to load.
/// An ad object points to a specific ad that will appear 
/// once a ad scene has loaded.
/// </summary>
[RequireComponent(typeof(Image))]
public class Ad : MonoBehaviour {
	/// <summary>
	/// Holds the ad this object currently shows.
	/// </summary>
	private AdData data;
}
