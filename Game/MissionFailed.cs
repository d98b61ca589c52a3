/*
 * Ends a failed mission. Start reads the level's kills, damage and time, shuts down play and the
 * HUD, and works out a final score. Update then counts the score label up to that total with a
 * ticking sound, and generateScoreString adds thousands separators at each step.
 */
using System.Text;
using UnityEngine;

public class MissionFailed : MonoBehaviour {
	
	public GUIProgressBar kills;
	public GUILabel score;
	public GUILabel bonus;
	public GUILabel difficulty;
	
	private int totalEnemy;
	private int totalKills;
	private float totalDamage;
    private bool scoreAnimationComplete;
    private int currentScore;
    private int totalScore;
	private float gameTime;
	
	private AudioClip clip;
	private float clipDelay;

   public void Start() {
        clip = Resources.Load("pickup_bonus3") as AudioClip;
		PlayerCamera.Instance.wantedHeight = PlayerCamera.Instance.currentHeight + 200;
		
		totalEnemy = GameManager.Instance.SelectedLevel.TotalEnemies;
		totalKills = GameManager.Instance.Kills;
		totalDamage = GameManager.Instance.PlayerDamage;
		
        GameManager.Instance.endLevel();
        GameManager.Instance.disableJoystick();
        GameManager.Instance.destroyWeapons();
        
        GameManager.Instance.Player.disableInput();
        
       	InGameHUD hud = (InGameHUD)FindObjectOfType(typeof(InGameHUD));
        hud.gameObject.SetActiveRecursively(false);
		
		gameTime = GameManager.Instance.GameTime;
		
		// 125.7 seconds gives min 2 and sec 5, shown as "02:05".
		int min = (int)(GameManager.Instance.GameTime / 60);
		int sec = (int)(GameManager.Instance.GameTime % 60);
		
		bonus.text = min.ToString().PadLeft(2,'0') + ":" + sec.ToString().PadLeft(2,'0');
		
		// 12 kills of 20 gives 0.6; with zero enemies the float division gives NaN or infinity
		// instead of throwing.
		kills.progressValue = (float)totalKills / (float)totalEnemy;
		
		// The score is scaled by one plus difficulty, then the lives bonus is added and twice the
		// damage is taken off. For example, 1000 at difficulty 2 gives 3000, two lives add 5000
		// and 150 damage removes 300, leaving 7700.
		totalScore = GameManager.Instance.PlayerScore + (GameManager.Instance.PlayerScore * GameManager.Instance.Difficulty);
		
		if(GameManager.Instance.PlayerLives >= 3)  {
			totalScore += 15000;
		}else if(GameManager.Instance.PlayerLives >= 2) {
			totalScore += 5000;
		}
		else if(GameManager.Instance.PlayerLives >= 1) {
			totalScore += 1000;
		}
		
		totalScore -= (int)(totalDamage * 2);
		
		if(totalScore < 0) {
			totalScore = 0;
		}
		
		score.text = "0";
		difficulty.text = GameManager.Instance.DifficultyString;
    }
    
    /// <summary>
    /// Walks the digits from the right and inserts a comma before every fourth one, so "1234567"
    /// becomes "1,234,567".
    /// </summary>
    private string generateScoreString(string str) {
    	StringBuilder builder = new StringBuilder();
    	int tmp = 0;
    	for(int i=str.Length-1;i>=0;--i) {
    		if(tmp == 3) {
    			 builder.Insert(0,',');
    			 tmp = 0;
    		}
    		builder.Insert(0, str[i]);
    		++tmp;
    	}
    	return builder.ToString();
    }
    
    public void OnLevelCompleteButton() {
        Destroy(gameObject);
        Application.LoadLevel("levelselect");
    }
    
    private void clearEnemy() {
    	Enemy[] enemies = (Enemy[])FindObjectsOfType(typeof(Enemy));
    	foreach(Enemy enemy in enemies) {
    		enemy.destroy();
    	}
    }
    
   	public void updateProfileAction( WWW www ) {
   	}
   	
   	public void scoreRegistered(WWW www) {
   		Debug.Log(www.text);
   	}
    
    public void Update() {
    	if(scoreAnimationComplete) {
    		return;
    	}
    	
    	// Steps by a sixth of the total per second, so the count takes about six seconds. When
    	// that step rounds to zero for small totals, it adds one per frame instead.
    	int inc = (int)(totalScore / 6f * Time.deltaTime);
    	if(inc > 0) {
    		currentScore += inc;
    	}else{
    		currentScore++;
    	}
    	
    	clipDelay -= Time.deltaTime;
    	// clipDelay starts at zero, so the sound plays on the first frame and then every quarter
    	// second.
    	if(clipDelay < 0) {
    		AudioSource.PlayClipAtPoint(clip, Vector3.zero);
    		clipDelay = 0.25f;
    	}
    	
    	if(currentScore > totalScore) {
    		currentScore = totalScore;
    		scoreAnimationComplete = true;
    	}	
    	
    	score.text = generateScoreString(currentScore.ToString());
    }
}
