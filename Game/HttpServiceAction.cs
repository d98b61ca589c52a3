/*
 * Sends requests to a remote score service, one throwaway GameObject per request. Each static
 * helper creates a GameObject with this component, fills a WWWForm with the fields that service
 * expects plus the API version, stores the callback target and method, and calls startAction to
 * begin the WWW request. Update then polls that request each frame. Once the request finishes or
 * reports an error, Update passes the WWW to the callback through SendMessage and destroys the
 * GameObject. Signed requests add a hash field built with hashString and the PrivateKey of
 * HttpServiceManager.Instance.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

using UnityEngine;
using DrabeTec;

public class HttpServiceAction : MonoBehaviour {
	const string SERVICE_HANDLER = "http://api.scoreservice.example/index.php/";
	const string API_VERSION = "1.0";
	
	/// <summary>
	/// Receives the finished WWW through SendMessage. If this is null the result is dropped, but
	/// the action still destroys itself.
	/// </summary>
	public GameObject callbackGameObject;
	public string callbackMethod;
	
	/// <summary>
	/// Stays null until startAction runs. Once it is set, Update begins polling.
	/// </summary>
	private WWW www = null;
	
	public static void uploadProfilePicture(string session, byte[] png, GameObject callback, string method) {
		GameObject obj = new GameObject("http upload profile picture action");
		
		HttpServiceAction action = obj.AddComponent<HttpServiceAction>();
		
		WWWForm form = new WWWForm();
		form.AddField("session", session);
		form.AddField("version", API_VERSION);
		// The PNG bytes go up as the file field ufile. This request carries no hash field.
		form.AddBinaryData("ufile", png);
		action.callbackGameObject = callback;
		action.callbackMethod = method;
		action.startAction("uploadprofilepicture", form);
	}
	
	public static void createUserAction( string user, string pass, GameObject callback, string method ) {
		GameObject obj = new GameObject("http create user action");
		HttpServiceAction action = obj.AddComponent<HttpServiceAction>();
		
		WWWForm form = new WWWForm();
		form.AddField("username", user);
		// Only the password's hash is sent. The hash field signs the username plus the password
		// hash plus the private key, so the server must rebuild that exact concatenation.
		form.AddField("password", hashString(pass));
		form.AddField("hash", hashString(user + hashString(pass) + HttpServiceManager.Instance.PrivateKey));
		form.AddField("version", API_VERSION);
		action.callbackGameObject = callback;
		action.callbackMethod = method;
		action.startAction("createuser", form);
	}
	
	public static void loginAction( string user, string pass, GameObject callback, string method ) {
		GameObject obj = new GameObject("http login action");
		HttpServiceAction action = obj.AddComponent<HttpServiceAction>();
		
		WWWForm form = new WWWForm();
		// The fields here are named user and pass, not the username and password used by
		// createUserAction.
		form.AddField("user", user);
		form.AddField("pass", hashString(pass));
		form.AddField("version", API_VERSION);
		action.callbackGameObject = callback;
		action.callbackMethod = method;
		action.startAction("login", form);
	}
	
	public static void leaderboardAction( int page, int itemsPerPage, int mapid, GameObject callback, string method ) {
		GameObject obj = new GameObject("http leaderboard action");
		HttpServiceAction action = obj.AddComponent<HttpServiceAction>();
		
		WWWForm form = new WWWForm();
		form.AddField("gameid", "1");
		// Pages count from zero: page 2 with 10 items per page gives startindex 20.
		form.AddField("startindex", (page * itemsPerPage).ToString());
		form.AddField("itemsperpage", itemsPerPage.ToString());
		form.AddField("mapid", mapid.ToString());
		form.AddField("version", API_VERSION);
		
		action.callbackGameObject = callback;
		action.callbackMethod = method;
		action.startAction("leaderboard", form);
	}
	
	/// <summary>
	/// Same as the overload above, but no mapid field is sent.
	/// </summary>
	public static void leaderboardAction( int page, int itemsPerPage, GameObject callback, string method ) {
		GameObject obj = new GameObject("http leaderboard action");
		HttpServiceAction action = obj.AddComponent<HttpServiceAction>();
		
		WWWForm form = new WWWForm();
		form.AddField("gameid", "1");
		form.AddField("startindex", (page * itemsPerPage).ToString());
		form.AddField("itemsperpage", itemsPerPage.ToString());
		form.AddField("version", API_VERSION);
		
		action.callbackGameObject = callback;
		action.callbackMethod = method;
		action.startAction("leaderboard", form);
	}
	
	public static void addScoreAction( string session, int gamescore, int gamemode, int mapid, int gametime, GameObject callback, string method ){
		GameObject obj = new GameObject("http add score action");
		HttpServiceAction action = obj.AddComponent<HttpServiceAction>();
		
		WWWForm form = new WWWForm();
		form.AddField("gameid", "1");
		form.AddField("session", session);
		form.AddField("gamescore", gamescore.ToString());
		form.AddField("gamemode", gamemode);
		form.AddField("mapid", mapid);
		form.AddField("gametime", gametime);
		// The hash input order is session, game mode, score, time, then key, and mapid is sent but
		// not hashed. For example, session abc, mode 1, score 500 and time 90 give abc150090
		// followed by the key.
		form.AddField("hash", hashString(session + gamemode + gamescore.ToString() + gametime.ToString() + HttpServiceManager.Instance.PrivateKey));
		form.AddField("version", API_VERSION);
		action.callbackGameObject = callback;
		action.callbackMethod = method;
		action.startAction("addscore", form);
	}
	
	public static void getProfilePicture( int userid, GameObject callback, string method ) {
		GameObject obj = new GameObject("http get profile picture action");
		HttpServiceAction action = obj.AddComponent<HttpServiceAction>();
		
		WWWForm form = new WWWForm();
		form.AddField("userid", userid);
		form.AddField("version", API_VERSION);
		
		action.callbackGameObject = callback;
		action.callbackMethod = method;
		action.startAction("profilepicture", form);
	}
	
	public static void getProfileAction( string session, GameObject callback, string method ) {
		GameObject obj = new GameObject("http get profile action");
		HttpServiceAction action = obj.AddComponent<HttpServiceAction>();
		
		WWWForm form = new WWWForm();
		form.AddField("gameid", "1");
		form.AddField("session", session);
		form.AddField("version", API_VERSION);
		
		action.callbackGameObject = callback;
		action.callbackMethod = method;
		action.startAction("profile", form);
	}
	
	public static void updateProfileAction( string session, int campaign, int difficulty, GameObject callback, string method ) {
		GameObject obj = new GameObject("http update profile action");
		HttpServiceAction action = obj.AddComponent<HttpServiceAction>();
		
		WWWForm form = new WWWForm();
		form.AddField("gameid", "1");
		form.AddField("campaign", campaign.ToString());
		form.AddField("difficulty", difficulty.ToString());
		form.AddField("session", session);
		form.AddField("version", API_VERSION);
		
		action.callbackGameObject = callback;
		action.callbackMethod = method;
		action.startAction("updateprofile", form);
	}
	
	/// <summary>
	/// Returns the MD5 of the UTF-8 bytes as 32 uppercase hex characters, two per byte.
	/// XmlServiceResponse.hashString produces the same format when checking replies.
	/// </summary>
	public static string hashString(string str) {
		MD5 md5 = MD5.Create();
		
		byte[] buffer = md5.ComputeHash( Encoding.UTF8.GetBytes(str) );
		StringBuilder sb = new StringBuilder(buffer.Length *2);
		foreach ( byte b in buffer ) {
			sb.AppendFormat("{0:x2}", b);
		}
		return sb.ToString().ToUpper();
	}
	
	void startAction( string service, WWWForm form ) {
		// Each component runs one request. A second call logs an error and leaves the first
		// request in place.
		if ( www != null ) {
			Debug.LogError("Request already started in " + name);
			return;
		}
		
		www = new WWW(SERVICE_HANDLER + service, form);
	}
	
	void sendCompleteMessage() {
		if (callbackGameObject != null) {
			// The callback runs synchronously here, before Update destroys this object. Unity
			// reports an error if no component on the target has callbackMethod.
			callbackGameObject.SendMessage(callbackMethod, www);
		}
	}
	
	void Update() {
		if (www == null ) return;
		
		if ( www.isDone || (www.error != null && www.error.Length > 0) ) {
			sendCompleteMessage();
			
			// Destroying the object at once stops Update from running again, so the callback fires
			// only once per request.
			DestroyImmediate(gameObject);
		}
	}
}
