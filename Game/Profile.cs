/*
 * Describes one player: name, login session, campaign progress, difficulty and six weapon records,
 * exposed through Unity's IUserProfile. A local profile reads campaign level and difficulty from
 * PlayerPrefs when constructed and writes them back whenever those properties are set. Other
 * profiles hold these values in memory only.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Profile : IUserProfile
{
	public const int INVALID_PROFILE_ID = -1;
      
	public string name = string.Empty;
	public string session = string.Empty;
	/// <summary>
	/// id returns this number as text; INVALID_PROFILE_ID marks that no id is set.
	/// </summary>
	public int   userid = INVALID_PROFILE_ID;
   
	public ProfileGender gender;
    public int Level;
    public int Exp;
    public int score;
    public Texture2D profileImage = new Texture2D(240,240);
	
	//Campaign Level
    private bool _localProfile = false;
    private int _campaignLevel = 0;
    private int _difficulty = 0;
	
	//Weapons
	public string primaryWeapon = "laser";
	public string secondaryWeapon = "beam";
	
	/// <summary>
	/// The first argument is the name that primaryWeapon, secondaryWeapon and getProfile look up.
	/// Only laser and beam start purchased.
	/// </summary>
	public WeaponProfile laser =new WeaponProfile( "laser", 	0, 0, 0.25f, 	0,		true);
	public WeaponProfile machine =new WeaponProfile( "machine gun", 	0, 0, 0.2f, 	0,		false);
	public WeaponProfile plasma =new WeaponProfile( "plasma", 	0, 0, 0.3f, 	0, 		false);
    public WeaponProfile missile =new WeaponProfile("missile", 0, 0, 0.5f, 0.25f, false);
    public WeaponProfile beam = new WeaponProfile("beam", 0, 0, 0.75f, 0.5f, true);
    public WeaponProfile pulse = new WeaponProfile("pulse", 0, 0, 0.25f, 0.1f, false);
	
	public Profile(string name, bool local)
	{
		this.name = name;
        _localProfile = local;
		if(local)
		{
            _campaignLevel = PlayerPrefs.GetInt("campaign_level", 0);
			_difficulty = PlayerPrefs.GetInt("difficulty", 0);
		}
	}
    public string userName {
        get { return name; }
    }
 
    public string id {
        get { return userid.ToString(); }
    }
    public bool isFriend {
        get { return false;}
    }
    public UserState state {
        get { return UserState.Online; }
    }
 
    public Texture2D image {
        get { return profileImage; }
    }
    /// <summary>
    /// Assigns through the properties, so a local profile also saves the received campaign level
    /// and difficulty.
    /// </summary>
    public void setProfile(ProfileResponse response)
    {
        CampaignLevel = response.Campaign;
        Difficulty = response.Difficulty;
        Exp = response.Exp;
        Level = response.Level;
    }

    /// <summary>
    /// Progress counts only at the current difficulty. With CampaignLevel 3, a win at index 3
    /// raises it to 4 and a win at index 1 changes nothing. Wins at a lower difficulty return
    /// early, and wins at a higher one match neither branch.
    /// </summary>
    public void UpdateCampaignLevel(int index, int difficulty)
    {
        if(difficulty < Difficulty)
        {
            return;
        }
        // Index 9 is the tenth mission. EXPERT (2) is the highest difficulty, so there the win
        // counts like any other.
        if(index == 9 && difficulty == Difficulty && Difficulty < 2)
        { 
            // player won mission #10 on current difficulty level
            // reset current level and increase difficulty
            CampaignLevel = 0;
            Difficulty = Difficulty + 1;
            return;
        }
        
        if(difficulty == Difficulty && index+1 > CampaignLevel)
        {
           CampaignLevel = CampaignLevel + 1;
        }
       
    }

    /// <summary>
    /// A level is open when its LevelIndex does not exceed CampaignLevel, so a CampaignLevel of 0
    /// opens only index 0.
    /// </summary>
    public bool IsLevelUnlocked(Level level)
    {
        if(CampaignLevel >= level.LevelIndex)
            return true;
        return false;
    }

	public bool LocalProfile
	{
		get { return _localProfile; }
	}
    public int CampaignLevel
    {
        get { return _campaignLevel;}
        set { _campaignLevel = value;
            if ( _localProfile ) {
                PlayerPrefs.SetInt("campaign_level", value);
            }
        }
    }
	
	public int Difficulty
	{
		get { return _difficulty; }
		set
		{
			_difficulty = value;
	        if ( _localProfile ) 
			{
	                PlayerPrefs.SetInt("difficulty", value);
	        }
		}
	}


	public WeaponProfile Primary{
		get{return getProfile(primaryWeapon);}
	}
	
	public WeaponProfile Secondary{
		get{return getProfile(secondaryWeapon);}
	}
	
	/// <summary>
	/// Compares className exactly with the six records in order; any other name logs an error and
	/// returns null.
	/// </summary>
	public WeaponProfile getProfile(string className)
	{
		if( laser.className.Equals(className) )
			return laser;
		if( machine.className.Equals(className) )
			return machine;
		if( plasma.className.Equals(className) )
			return plasma;
		if(missile.className.Equals(className))
			return missile;
        if(beam.className.Equals(className))
		    return beam;
		if(pulse.className.Equals(className))
			return pulse;
		Debug.LogError("Unknown Weapon Profile: " + className);
		return null;
	}
	public int getWeaponLevel(string className)
	{return getProfile(className).level;}
}
