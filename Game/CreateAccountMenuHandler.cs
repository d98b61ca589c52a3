/*
 * Drives the create-account screen. create checks that the two password fields match and are
 * non-empty, then sends the request through HttpServiceAction, naming createAccountHttpAction as
 * the handler for the WWW result. On success, the username and a remember flag are stored in
 * PlayerPrefs, and exit is scheduled. The login screen then reads those keys to prefill the name.
 * Every failure path shows failedLabel and schedules reset after 2 seconds, which turns the button
 * back on.
 */
using UnityEngine;

public class CreateAccountMenuHandler : MonoBehaviour {
	
	public GameObject createButton;
	
	public GUITextField user;
	public GUITextField pass;
	public GUITextField passConfirm;
	
	public GUILoopingImage animation;
	public GUILabel failedLabel;
	
	/// <summary>
	/// Holds the name captured when the request was sent, so edits to the field during the request
	/// do not change what gets saved.
	/// </summary>
	private string _username;
	
	public void exit()
	{
		Application.LoadLevel("login");
	}
	
	public void create()
	{
		// The button stays hidden until reset or exit runs, which blocks a second request while
		// one is pending.
		createButton.active = false;
		animation.enabled = true;
		
		// Both fields must be equal and non-empty; "abc" against "abc" passes, while "" against ""
		// is rejected.
		if(pass.text != passConfirm.text || pass.text == string.Empty || passConfirm.text == string.Empty)
		{
			failedLabel.enabled = true;
			failedLabel.text = "passwords dont match!";
			Task.Create(gameObject, "reset", 2.0f);
			return;
		}
		
		_username = user.text;
		HttpServiceAction.createUserAction(user.text, pass.text, gameObject, "createAccountHttpAction");
	}
	
	public void createAccountHttpAction(WWW www)
	{
		animation.enabled = false;
		if (www.error != null && www.error.Length > 0) {
			failedLabel.enabled = true;
			
			Task.Create(gameObject, "reset", 2.0f ); 
			Debug.LogError ( www.error );	
		} else {
			
			CreateUserResponse r = new CreateUserResponse();
			r.Load( www.text );
		
			if(r.ResponseCode == 0 && r.IsValid)
			{
				failedLabel.text = r.ResponseMessage;
				failedLabel.enabled = true;
				
				// These are the keys LoginMenuHandler.Start reads, so the login scene opens with
				// this name already filled in.
				PlayerPrefs.SetInt( "remember_login", 1 );
				PlayerPrefs.SetString( "login_username", _username );
				// Waits 5 seconds so the server's message can be read before the scene changes to
				// login.
				Task.Create(gameObject, "exit", 5.0f ); 
			}
			else
			{
				failedLabel.text = r.ResponseMessage;
				
				// IsValid false overrides the server message, since an unparsed response has none
				// worth showing.
				if(!r.IsValid)
				{
					failedLabel.text = "Invalid Response";
				}
				failedLabel.enabled = true;
				Task.Create(gameObject, "reset", 2.0f ); 
			}
			
			Debug.Log( www.text );
		}
	}
	
	public void reset()
	{
		animation.enabled = false;
		failedLabel.enabled = false;
		createButton.active = true;
	}
}
