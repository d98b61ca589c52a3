/*
 * Holds the active profile in static state, plus a lazily created singleton. Reading ActiveProfile
 * when none is set creates a local, PlayerPrefs-backed profile, so clearing it gives a fresh local
 * profile on the next read.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class ProfileManager
{
    public ProfileManager() { }
 
	private static Profile activeProfile = null;
	private static ProfileManager instance=new ProfileManager();
	public static Profile ActiveProfile 
	{
		get 
		{
			if(activeProfile == null)
			{
               activeProfile = new Profile("local profile",true);
			}
			return activeProfile;
		}
		set
		{
			activeProfile = value;
		}
		
	}
 
   public static void DeleteLoginProfile()
   {
       // After the active profile and stored login keys are cleared, the next ActiveProfile read
       // falls back to a new local profile.
       ActiveProfile = null;
       PlayerPrefs.DeleteKey("ge_username");
       PlayerPrefs.DeleteKey("ge_userid");
       PlayerPrefs.DeleteKey("ge_session");
   }
   
	public static ProfileManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new ProfileManager();
			}
			return instance;
		}
	}
	public Profile[] Profiles
	{
		get
		{
			// Returns a one-element array holding the active profile, creating a local one if none
			// is set.
			return new Profile[] { ActiveProfile };
		}
	}
	
    public static string ProfilePath {
        // Builds the path under persistentDataPath using the platform's separator.
        get { return Application.persistentDataPath + Path.DirectorySeparatorChar + "profiles.xml";}
    }
	
	
	 public static bool LoadProfiles () 
	 {
	
		try {
			string path = ProfilePath;
			Debug.Log ("profiles path: " + path);
			return true;
		} catch (Exception e) {
			if (Application.isEditor) {
				Debug.LogError (e.Message);
			}
			return false;
		}
	
	}
	
	/// <summary>
	/// Serializes the singleton as XML to ProfilePath, replacing the file. Any exception is caught
	/// and logged only in the editor.
	/// </summary>
	public static void SaveProfiles() 
    {
        try
        {
            if(instance == null)
            {
                Debug.LogError("no profiles loaded."); 
                return;
            }
            XmlSerializer serializer = new XmlSerializer(typeof(ProfileManager));
            using(StreamWriter writer = File.CreateText(ProfilePath))
            {
                serializer.Serialize(writer, instance);
            }
        } 
        catch ( Exception e )
        {
            if(Application.isEditor)
            {
                Debug.LogError(e.Message);
            }
        }
	}
}
