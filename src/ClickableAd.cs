/*
 * Shows one ad in a UI button slot: InitializeAd sets its sprite and data, reports a view, and
 * wires clicks to report the click and open the ad's URL. Hovering swaps the cursor. The data kept
 * here lets a later OnEnable report another view.
 */
using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections;

[RequireComponent(typeof(Button))]
public class ClickableAd : Ad, IPointerEnterHandler, IPointerExitHandler {
	Image image;
	Button button;
	AdData data;
	public Texture2D cursorTexture;
	public CursorMode cursorMode = CursorMode.Auto;
	public Vector2 hotSpot = Vector2.zero;

	public void OnPointerEnter (PointerEventData eventData)
	{
		Cursor.SetCursor (cursorTexture, hotSpot, cursorMode);
	}

	public void OnPointerExit(PointerEventData eventData){
		Cursor.SetCursor (null, hotSpot, cursorMode);
	}

	public void InitializeAd(AdData data, Sprite sprite){
		

		this.button = GetComponent<Button>();
		this.image = GetComponent<Image>();
		this.data = data;
		this.image.sprite = sprite;
		
		AdViewed (data);

		//URL Exists, make clickable
		this.button.onClick.RemoveAllListeners ();
		// With no URL, the listeners were just cleared, so clicking does nothing.
		if (data.URL != null && data.URL != "") {
			this. button.onClick.AddListener (() => {
				StartCoroutine(AdClickCooldown(button));
				AdClicked (data);
			});
		}
	}

	void OnEnable(){
		// Cursor hotspot is the texture's centre, e.g. 32x32 gives (16,16).
		hotSpot = new Vector2 (cursorTexture.width/2, cursorTexture.height/2);

		if (data != null) {
			AdViewed (data);
		}
	}

	void AdViewed(AdData data){
		// Unity cannot start coroutines on inactive objects; OnEnable reports the view once
		// active.
		if (gameObject.activeInHierarchy) {
			StartCoroutine (WWWQuery.instance.UpdateAdViewData (data));
		}
	}

	void AdClicked(AdData data){
		StartCoroutine (WWWQuery.instance.UpdateAdClickData (data));
		OpenURL (data.URL);
	}

	/// <summary>
	/// Disables the button for one second, so rapid repeat clicks don't report or open twice.
	/// </summary>
	IEnumerator AdClickCooldown(Button button){
		button.interactable = false;
		yield return new WaitForSeconds (1f);
		button.interactable = true;
	}

	void OpenURL(string URL){
		Application.OpenURL(URL);
	}
}
