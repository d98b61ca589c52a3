/*
 * Runs the login screen. It sends credentials through HttpServiceAction and, on success, builds
 * the active Profile, saves session data and the remember choice to PlayerPrefs, and loads "main".
 * The genuine flag, set by GenuineCheckMenu before it activates this object, decides whether the
 * register and offline buttons are offered.
 */
using UnityEngine;

public class LoginMenuHandler : MonoBehaviour {

	public GameObject loginButton;
	public GameObject registerButton;
	public GameObject offlineModeButton;
	public GUITextField user;
	public GUITextField pass;
	public GUILoopingImage animation;
	public GUILabel loginFailed;
	public GUICheckbox remember;
	
	public bool genuine = false;
	
	public void Start()
	{
	
		// Unity runs Start on first activation, after GenuineCheckMenu has set genuine, so the
		// flag is current here.
		if(!genuine)
		{
			registerButton.active = false;
			offlineModeButton.active = false;
		}
		
		// When the key is absent, the default of 1 means remember starts checked on a first run.
		remember.checkValue = PlayerPrefs.GetInt("remember_login", 1 ) == 1;
		
		if(remember.checkValue) {
			user.text = PlayerPrefs.GetString("login_username", string.Empty);
		}
	}
	
	private void savePrefs()
	{

		// Reads ActiveProfile, so this runs only after loginHttpAction has set it.
		PlayerPrefs.SetString("ge_username", ProfileManager.ActiveProfile.name );
		PlayerPrefs.SetInt("ge_userid", ProfileManager.ActiveProfile.userid );
		PlayerPrefs.SetString("ge_session", ProfileManager.ActiveProfile.session );
		
		if(!remember.checkValue)
		{
			PlayerPrefs.SetInt( "remember_login", 0 );
			// Clears the stored name so the field starts empty next time.
			PlayerPrefs.SetString( "login_username", string.Empty );
		}
		else
		{
			PlayerPrefs.SetInt( "remember_login", 1 );
			PlayerPrefs.SetString( "login_username", user.text );
		}
		
		PlayerPrefs.Save();
	}
	
	public void rememberLogin()
	{
		
	}
	
	public void register()
	{
		Application.LoadLevel("createaccount");
	}
	
	public void exit()
	{
		Application.LoadLevel("main");
	}
	
	public void login()
	{
		loginButton.active = false;
		registerButton.active = false;
		animation.enabled = true;
		
		HttpServiceAction.loginAction( user.text, pass.text, gameObject, "loginHttpAction" );
	}
	
	public void loginHttpAction( WWW www )
	{
		animation.enabled = false;
		
		if (www.error != null && www.error.Length > 0) {
			loginFailed.enabled = true;
			
			Task.Create(gameObject, "reset", 2.0f ); 
			Debug.LogError ( www.error );	
		} else {
			
			LoginResponse r = new LoginResponse();
			r.Load( www.text );
		
			if(r.ResponseCode == 0 && r.IsValid)
			{
				// The profile name is lowercased, but the remembered login_username keeps the text
				// as typed.
				ProfileManager.ActiveProfile = new Profile(user.text.ToLower(), false);
				ProfileManager.ActiveProfile.session = r.Session;
				ProfileManager.ActiveProfile.userid = r.UserId;
				savePrefs();
				
				Application.LoadLevel("main");
			}
			else
			{
				loginFailed.text = r.ResponseMessage;
				
				if(!r.IsValid)
				{
					loginFailed.text = "Invalid Response";
				}
				loginFailed.enabled = true;
				Task.Create(gameObject, "reset", 2.0f ); 
			}
			
			Debug.Log( "login response code: " + r.ResponseCode );
		}
	}
	
	public void reset()
	{
		animation.enabled = false;
		loginFailed.enabled = false;
		loginButton.active = true;
		// The register button comes back only for genuine sessions, matching what Start hid.
		if(genuine) registerButton.active = true;
	}
}
