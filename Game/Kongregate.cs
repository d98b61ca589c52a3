/*
 * Connects the Unity web player to the Kongregate page API by evaluating JavaScript in the
 * browser. Awake initialises the API and registers a login listener. The page then answers with
 * SendMessage calls to a game object named Kongregate, which run OnKongregateAPILoaded,
 * OnKongregateUserSignedIn or the Set methods to fill static caches. The getters ask the page for
 * a new value but return whatever is cached at that moment. UserId and Username ask only while
 * unset, and IsGuest and GameAuthorizationToken ask on every read.
 */
using UnityEngine;

public class Kongregate : MonoBehaviour
{
	/// <summary>
	/// -1 marks the id as not yet received, so UserId keeps asking the page while it stays
	/// negative.
	/// </summary>
	private static bool _isConnected = false;
	private static int _userId = -1;
	/// <summary>
	/// "Guest" doubles as the unset marker: Username asks the page again while the name is empty or
	/// "Guest".
	/// </summary>
	private static string _username = "Guest";
	private static bool _isGuest = true;
	private static string _gameAuthorizationToken = string.Empty;

	public static bool IsConnected {
		get { return _isConnected; }
		set
		{
			_isConnected = value;
		}
	}

	public static int UserId {
		get {
			if( _userId < 0 )
			{
				Application.ExternalEval( "kongregateUnitySupport.getUnityObject().SendMessage('Kongregate', 'SetUserId', kongregate.services.getUserId())" );
			}
			return _userId;
		}
	}

	public static string Username {
		get { 
			if( string.IsNullOrEmpty(_username) || _username.Equals("Guest") )
			{
				Application.ExternalEval( "kongregateUnitySupport.getUnityObject().SendMessage('Kongregate', 'SetUsername', kongregate.services.getUsername())" );
			}
			return _username;
		}
	}

	public static bool IsGuest {
		get { 
			// Asked on every read because a bool has no unset marker like the id's -1.
			Application.ExternalEval( "kongregateUnitySupport.getUnityObject().SendMessage('Kongregate', 'SetIsGuest', kongregate.services.isGuest())" );
			return _isGuest; } 
	}

	public static string GameAuthorizationToken {
		get { 
			// The page's reply sets _gameAuthorizationToken through SetGameAuthorizationToken, so this
			// call still returns the cached value.
			Application.ExternalEval( "kongregateUnitySupport.getUnityObject().SendMessage('Kongregate', 'SetGameAuthorizationToken', kongregate.services.getGameAuthToken())" );
			return _gameAuthorizationToken; }
	}

	// Use this for initialization
	void Awake()
	{
		// Never destroy this.
		DontDestroyOnLoad (this);
		
		// Control code will call OnKongregateAPILoaded(userInfo) when it's loaded.
		Application.ExternalEval(
			"if(typeof(kongregateUnitySupport) != 'undefined'){" +
				"kongregateUnitySupport.initAPI('Kongregate', 'OnKongregateAPILoaded');" +
			"}");
		
		// Add listener for SignInEvent to call OnKongregateUserSignedIn
		Application.ExternalEval(
			"kongregate.services.addEventListener('login', function()" +
			"{" + 
			"  var services = kongregate.services;" + 
			"  var params=[services.getUserId(), services.getUsername(), services.getGameAuthToken()].join('|');" +
			"  kongregateUnitySupport.getUnityObject().SendMessage('Kongregate', 'OnKongregateUserSignedIn', params);" +
			"  });");
	}
	
	//Called when the Kongregate API is loaded
	public static void OnKongregateAPILoaded(string userInfo) 
	{
		// Set before parsing, so a malformed userInfo that throws below still leaves IsConnected
		// true.
		IsConnected = true;
		Debug.Log( "Kongregate API loaded." );
		Debug.Log( "User Info: " + WithoutToken( userInfo ) );

		// userInfo is "id|name|token", so "42|player|abc" gives id 42, name player and token abc.
		// Fewer than three fields throws IndexOutOfRangeException, and a non-numeric id throws
		// FormatException.
		string[] tokens = userInfo.Split( '|' );
		_userId = System.Convert.ToInt32( tokens[0] );
		_username = tokens[1];
		_gameAuthorizationToken = tokens[2];
	}

	public static void OnKongregateUserSignedIn(string userInfo)
	{
		Debug.Log( "User Info: " + WithoutToken( userInfo ) );

		// Same parsing as on API load, but sign-in leaves IsConnected unchanged.
		string[] tokens = userInfo.Split( '|' );
		_userId = System.Convert.ToInt32( tokens[0] );
		_username = tokens[1];
		_gameAuthorizationToken = tokens[2];
	}

	// Strips the authorization token so it never reaches the log.
	private static string WithoutToken( string userInfo )
	{
		if( userInfo == null )
		{
			return userInfo;
		}

		// Cuts at the last '|', so "42|player|abc" logs as "42|player". A string with no '|' is
		// logged whole.
		int separator = userInfo.LastIndexOf( '|' );
		return separator < 0 ? userInfo : userInfo.Substring( 0, separator );
	}
	
	public static void StatsSubmit( string statName, int statValue )
	{
		// Passes the stat name and value to the page's kongregate.stats.submit function.
		Application.ExternalCall("kongregate.stats.submit", statName, statValue );
	}

	//Call this function to show the Kongregate sign in box
	public static void ShowSignInBox() {
		Application.ExternalEval ( "kongregate.services.showSignInBox();" );
	}

	/// <summary>
	/// These setters are the targets of the SendMessage replies that the getters request from the
	/// page.
	/// </summary>
	public static void SetUserId( int userId )
	{
		_userId = userId;
	}
	
	public static void SetUsername( string userName )
	{
		_username = userName;
	}
	
	public static void SetIsGuest( bool isGuest )
	{
		_isGuest = isGuest;
	}
	
	public static void SetGameAuthorizationToken( string gameAuthorizationToken )
	{
		_gameAuthorizationToken = gameAuthorizationToken;
	}
}
