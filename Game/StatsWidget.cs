/*
 * Runs a fighter selection screen that cycles through GameManager's fighters, spawns the current
 * one on a turntable, and fills its shield and regeneration bars. Start either reads the
 * difficulty from a local profile or requests the profile from a web service, whose reply arrives
 * in getProfileAction. While the loading image is enabled, next and previous do nothing. Back and
 * Escape destroy the spawned fighter and return to weapon selection, and confirm selects the
 * fighter and loads the level select scene.
 */
using UnityEngine;

using GUILib;


using RealmGames;

public class StatsWidget : MonoBehaviour 
{
	public TurnTable turnTable;
	public Fighter selectedFighter;
	/// <summary>
	/// Index into GameManager.Instance.Fighters that selectFighter wraps back into range.
	/// </summary>
	private int currentFighter = 0;
	/// <summary>
	/// A value of 0 locks fighters 2 and up, 1 unlocks fighters 2 and 3, and 2 or more unlocks all
	/// of them.
	/// </summary>
	private int difficulty = 0;
	
	public GUIButton confirmButton;
	public GUIProgressBar shield;
	public GUIProgressBar regen;
	public GUILoopingImage loading;
	public GUIWindow loadingWindow;
	
	public GameObject normalUnlock;
	public GameObject hardUnlock;
	public WeaponSelectHandler weaponSelect;
	
	void Start () 
	{
		normalUnlock.SetActiveRecursively(false);
		hardUnlock.SetActiveRecursively(false);

		if(ProfileManager.ActiveProfile.LocalProfile == false)
		{
			HttpServiceAction.getProfileAction(ProfileManager.ActiveProfile.session, gameObject, "getProfileAction");
		}
		else
		{
			difficulty = ProfileManager.ActiveProfile.Difficulty;
			loading.enabled = false;
			loadingWindow.enabled = false;
		}	
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			back();
		}
	}
	
	public void OnConfirmButton()
	{
		GameManager.Instance.SelectFighter(GameManager.Instance.Fighters[currentFighter]);

		Application.LoadLevel("levelselect");
	}

	public void OnBackButton()
	{
		back();
	}
	
	private void back()
	{
		if(selectedFighter != null)
		{
			Destroy(selectedFighter.gameObject);
			selectedFighter = null;
		}
		
		this.gameObject.SetActiveRecursively(false);
		weaponSelect.gameObject.SetActiveRecursively(true);
		weaponSelect.reset();
	}
	
	public void onNextFighter()
	{
		if(this.loading.enabled == true)
			return;
		
		currentFighter += 1;
		selectFighter ();
	}
	
	public void onPrevFighter()
	{
		if(this.loading.enabled == true)
			return;
		
		currentFighter -= 1;
		selectFighter();
	}
	
	private void selectFighter()
	{
		if(GameManager.Instance == null)
			return;

		// With 5 fighters, stepping back from 0 gives -1, which wraps to 4, and stepping past 4
		// wraps to 0.
		if(currentFighter < 0)
			currentFighter = GameManager.Instance.Fighters.Length - 1;
		
		if(currentFighter > GameManager.Instance.Fighters.Length - 1)
			currentFighter = 0;
		
		if(selectedFighter != null)
		{
			Destroy(selectedFighter.gameObject);
			selectedFighter = null;
		}
		
		if(selectedFighter == null)
		{	
			normalUnlock.SetActiveRecursively(false);
			hardUnlock.SetActiveRecursively(false);
			
			if(currentFighter == 0 || currentFighter == 1)
			{
				confirmButton.enabled = true;
			}
			else if(currentFighter == 2 || currentFighter == 3)
			{
				if(difficulty > 0)
				{
					confirmButton.enabled = true;
				}
				else
				{
					confirmButton.enabled = false;
					normalUnlock.SetActiveRecursively(true);
					hardUnlock.SetActiveRecursively(false);
				}
			}
			else
			{	
				if(difficulty > 1)
				{
					confirmButton.enabled = true;
				}
				else
				{
					confirmButton.enabled = false;
					normalUnlock.SetActiveRecursively(false);
					hardUnlock.SetActiveRecursively(true);
				}
			}
			
			// The copy spawns at the origin, turned 180 degrees and tilted 20 degrees, and the
			// turntable follows it.
			selectedFighter = Instantiate(GameManager.Instance.Fighters[currentFighter], Vector3.zero, Quaternion.Euler(20, 180, 0)) as Fighter;
			turnTable.target = selectedFighter.transform;
		}
		
		this.regen.progressValue = selectedFighter.shipRegeneration;
		this.shield.progressValue = selectedFighter.shieldHitPoints;
	}
	
	public void getProfileAction(WWW www)
	{
		loading.enabled = false;
		loadingWindow.enabled = false;
		
		// This runs before the reply is parsed, so the confirm button and unlock markers use the
		// difficulty held before this response.
		selectFighter();
		
		ProfileResponse response = new ProfileResponse();
		response.Load(www.text);
		
		// A negative response code leaves the stored profile and the difficulty unchanged.
		if(response.ResponseCode < 0)		
			return;
		
		ProfileManager.ActiveProfile.setProfile( response );
		difficulty = response.Difficulty;

	}
	
	public void reset()
	{
		normalUnlock.SetActiveRecursively(false);
		hardUnlock.SetActiveRecursively(false);
		
		selectFighter();
	}

}
