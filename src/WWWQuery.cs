using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// This class is used to handle global web requests that have
/// no association with other classes. 
/// </summary>
public class WWWQuery : MonoBehaviour {
	public static WWWQuery instance;

	#region UNITY_MONOBEHAVIOUR
	/// <summary>
	/// Awake this instance and set the persistant static
	/// singleton reference.
	/// </summary>
	void Awake() {
        // The first instance wins; later copies from reloaded scenes destroy their own GameObject
        // so only one survives scene loads.
        if (instance == null || instance == this) { 
            instance = this;
			DontDestroyOnLoad (this);
        } else 
            Destroy(this.gameObject);
    }
	#endregion

	#region AD_TRACKING
	/// <summary>
	/// Updates the ad view data.
	///
	/// This function is ours to use.
	/// </summary>
	/// <returns>The ad view data.</returns>
	/// <param name="data">Data.</param>
	public IEnumerator UpdateAdViewData(AdData data){
        string URL = "http://gameserver.example/updateAdViews.php";

        Dictionary<PostParam, string> postParameters = new Dictionary<PostParam, string> {
			{ PostParam.adName, data.filename}
        };

        // GetWWW only starts the request; yielding the WWW in a coroutine suspends until it
        // completes or fails.
        WWW www = WWWUtility.GetWWW(postParameters, URL);
        yield return www;

        // A non-empty error string means the request failed; the server response body is never
        // read here.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Error updating ad data in database.");
            // The yielded bool is only visible to a caller that drives this enumerator by hand;
            // StartCoroutine callers ignore it.
            yield return false;
			yield break;
        }
		else
		{
			yield return true;
        }
    }

	/// <summary>
	/// Updates the ad click data.
	///
	/// This function is ours to use.
	/// </summary>
	/// <returns>The ad click data.</returns>
	/// <param name="data">Data.</param>
	public IEnumerator UpdateAdClickData(AdData data){
        string URL = "http://gameserver.example/updateAdClicks.php";

        Dictionary<PostParam, string> postParameters = new Dictionary<PostParam, string> {
			{ PostParam.adName, data.filename}
        };

        WWW www = WWWUtility.GetWWW(postParameters, URL);
        yield return www;

        // Same failure handling as the view update; only the target URL differs.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Error updating ad data in database.");
            yield return false;
			yield break;
        }
		else
		{
			yield return true;
        }
    }
	#endregion
}

/// <summary>
/// Class used to generate and query the PHP web server used by the game.
/// This class handles some basic generation of web form data, sending
/// the requests, and requests completed by the server.
/// </summary>
public class WWWUtility {
	//Because of severe flaws in the native WWW class, this static
	//variable is here to implement an artificial empiric timeout for
	//creating web connections.
	private static float waitTimeForQuery = 0.1f;

	//The following dictionaries define keys to the chars used in the PHP
	//scripts to reference their respective database columns/values.

	public static Dictionary<DBColumn, string>columnToNameMap = new Dictionary<DBColumn, string>
	{
		{ DBColumn.username, "username" },
		{ DBColumn.userID, "userID" },
		{ DBColumn.question, "question" },
		{ DBColumn.ID, "ID" },
		{ DBColumn.icon, "icon" },
		{ DBColumn.iconname, "iconname" },
		{ DBColumn.iconimage, "iconimage" },
		{ DBColumn.XML, "xml" },
		{ DBColumn.bytes_current, "bytes_current" },
        { DBColumn.bytes_total, "bytes_total" }
	};

	//for generating web form requests
	public static Dictionary<PostParam, string>postParamMap = new Dictionary<PostParam, string>
    {
		{ PostParam.username, "username" },
		{ PostParam.userID, "userID" },
        { PostParam.statDelta, "delta" },
		{ PostParam.password, "password" },
        { PostParam.bytes_current, "bytes_current" },
		{ PostParam.icon, "icon" },
		{ PostParam.questionID, "questionID" },
		{ PostParam.securityAnswer, "answer" },
		{ PostParam.XML, "xml"},
		{ PostParam.adName, "adname"},
		{PostParam.wins, "wins"},
		{PostParam.losses, "losses"},
		{PostParam.ties, "ties"},
		{PostParam.accumulatedScore, "accumulatedScore"},
		{PostParam.accumulatedRounds, "accumulatedRounds"},
		{PostParam.CTDreq, "CTDreq"}
	};

	/// <summary>
	/// Gets the column string with respect to the columnToNameMap dictionary.
	/// </summary>
	/// <returns>The column string.</returns>
	/// <param name="column">Column.</param>
	public static string GetColumnString(DBColumn column)
	{
		// Returns null for a column that has no mapped name, so callers must not pass the result
		// straight to a dictionary lookup.
		if (!WWWUtility.columnToNameMap.ContainsKey(column))
		{
			return null;
		}

		return WWWUtility.columnToNameMap[column];
	}

	/// <summary>
	/// Gets the post parameter string using the postParamMap dictionary.
	/// </summary>
	/// <returns>The post parameter string.</returns>
	/// <param name="parameter">Parameter.</param>
	public static string GetPostParameterString(PostParam parameter)
	{
		// Null here means the PostParam has no entry in postParamMap and has no form field name.
		if (!WWWUtility.postParamMap.ContainsKey(parameter))
		{
			return null;
		}

		return WWWUtility.postParamMap[parameter];
	}

	/// <summary>
	/// Gets the WWW response from the server with a given URL and associated
	/// form parameters.
	///
	/// This function is DEPRECATED as it causes the Unity script to freeze
	/// while the thread checks the connection. Instead use GetWWW, and yield
	/// with an IEnumerator.
	/// </summary>
	/// <returns>The started WWW web resonse with the query.</returns>
	/// <param name="formParameters">Form parameters.</param>
	/// <param name="URL">URL.</param>
	public static WWW GetWWW_dumbWait(Dictionary<PostParam, string> formParameters, string URL) {
        WWWForm form = GenerateWebForm(formParameters);
        WWW www = new WWW(URL, form);

		// This loop blocks the calling thread; constructing a WaitForSeconds outside a coroutine
		// does not pause anything.
		while (!www.isDone && String.IsNullOrEmpty(www.error)) { //To prevent the query from timing out
			new WaitForSeconds(waitTimeForQuery);
		} 
		
		return www;
	}

	/// <summary>
	/// Gets the WWW response from the server with a given URL and associated
	/// form parameters.
	/// </summary>
	/// <returns>The WWW response.</returns>
	/// <param name="formParameters">Form parameters.</param>
	/// <param name="URL">URL.</param>
	public static WWW GetWWW(Dictionary<PostParam, string> formParameters, string URL){
        WWWForm form = GenerateWebForm(formParameters);

		// The request starts as soon as the WWW is constructed; the caller yields on it or polls
		// isDone.
		return new WWW(URL, form);
	}

	/// <summary>
	/// Generates the form from a dictionary of PostParam keys and string values.
	/// </summary>
	/// <returns>The web form.</returns>
	/// <param name="fields">Fields.</param>
	public static WWWForm GenerateWebForm(Dictionary<PostParam, string>fields) {
		WWWForm form = new WWWForm();
		
		// Every key must exist in postParamMap, otherwise the field name is null when passed to
		// AddField.
		foreach (PostParam key in fields.Keys) { 
			string postParamString = GetPostParameterString (key);
			form.AddField(postParamString, fields[key]); //Appends a field to the form, using its mapped String to find the value for it
        }
        
        return form;
    }

	/// <summary>
	/// Parses the array results of a PHP table query, and returns a Dictionary wih respect to the column ID.
	/// </summary>
	/// <returns>The dictionary mapping the specified column Id to the Dictionary of values for each row.</returns>
	/// <param name="www">WWW response with the resulting data from the query.</param>
	/// <param name="column">Column to map the array to.</param>
	public static Dictionary<string, Dictionary<string, string>> ParseArrayResults(WWW www, DBColumn column) { //creates map with username as the key, to retrieve array of fields as value.
		Dictionary<string, Dictionary<string, string>> arrayResult = new Dictionary<string, Dictionary<string, string>>();
		
		if (String.IsNullOrEmpty (www.error)) { 
            string text = www.text;
            // The response is expected as one record per line, each line holding alternating
            // name,value pairs separated by commas.
            string[] lines = text.Split(new char[] {'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
            
            //for each line of value
			foreach (string str in lines) { 
				Dictionary<string, string> dict = new Dictionary<string, string>();
				// Empty values are kept, so each name stays paired with its value; a line
				// "a,,b,2" gives {a:"", b:2}.
				string[] values = str.Split(new char[] {','}); //split than string on commas, to separate fields

				// An odd number of values makes values[i + 1] go past the end of the array on the
				// last step.
				for (int i = 0; i < values.Length; i += 2) { //incrememnt by 2, because output is field names and field data
					dict.Add(values[i], values[i + 1]); //add pair
				}

				// Each row is keyed by its value for the given column; a row missing that column,
				// or two rows with the same value, throws.
				arrayResult.Add(dict[GetColumnString(column)], dict); //add to dictionary
			}
		}

		return arrayResult;
	}
}
