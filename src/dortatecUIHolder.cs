/*
 * Tracks one match's score, health, timer and enemy count, redraws the HUD and end-panel labels
 * each frame, and decides the result. In level mode the timer counts down, and the enemy count
 * reaching zero wins while time or health running out loses. In survival the timer counts up, the
 * count tallies kills and health running out ends the match. The ragdoll scripts call Headshot and
 * killshot, and the result methods save best values to PlayerPrefs under the configured keys.
 */
using UnityEngine;

public class dortatecUIHolder : MonoBehaviour {
	public AudioListener myListener;
	
	
	public GameObject next;
	
	public levelButton level;
	
	public bool isThisSurvival;
	
	public UILabel scoreLabel;
	public int score;
	
	
	public UILabel healthLabel;
	public int health;
	
	
	public float timeForLevel;
	public UILabel timerLabel;
	public float timer;
	
	
	public int numberOfEnemies;
	public int currentEnemyCount;
	public UILabel enemyLabel;
	
	public GameObject[] objectsWithTag;
	
	public string enemiesAlive;
	
	public string currentHealth;
	
	public int headShots;
	public int totalscore;
	
	public UILabel headshotLabel;
	public UILabel totalscoreLabel;
	
	public GameObject winLabel;
	public GameObject winPanel;
	public GameObject looseLabel;
	
	public UILabel endScoreLabel;
	public UILabel endHealthLabel;
	
	public bool muted;
	
	public bool win;
	public bool loose;
	
	public string levelPrefHighScoreString;
	public string levelPrefHeadShotString;

	public string survivalPrefHighScoreString;
	public string survivalPrefHighHeadsString;
	public string survivalPrefHighTimeString;
	public string survivalPrefHighKillsString;

	public bool paused;
	
	public GameObject audioPlay;
	public GameObject audioOff;
	public Camera audioCamera;
	public string thisLevelName;
	
	
	
	public FPSInputController Controls;
	public GameObject pausebtn;
	public GunHanddle TheGun;
	
	// Use this for initialization
	void Start () {
		// Time.timeScale is reset to 1 at load, and the timer starts from timeForLevel in both
		// modes.
		Time.timeScale = 1;
		
		headShots = 0;
		totalscore = 0;
		score = 0;
		timer = timeForLevel;
		currentEnemyCount = numberOfEnemies;
		winPanel.gameObject.SetActive(false);
		looseLabel.gameObject.SetActive(false);
		winLabel.gameObject.SetActive(false);
		Screen.showCursor = false;
		
		myListener = Camera.main.gameObject.GetComponent<AudioListener>();
		
		Controls = FindObjectOfType<FPSInputController>();
		
		pausebtn = GameObject.Find("pause button");
		
		TheGun = FindObjectOfType<GunHanddle>();
	}
	
	void Update () {
		
		// T sets the remaining count to zero, which wins a level-mode match at the end of this
		// Update.
		if(Input.GetKeyDown (KeyCode.T))
		{
			currentEnemyCount = 0;
		}
		
		// Only the unmuted state is synced from the volume here; the muted buttons are set by
		// mute().
		if (AudioListener.volume > 0)
		{
			muted = false;
			audioOff.gameObject.SetActive(true);
			audioPlay.gameObject.SetActive(false);
		}
		if(!isThisSurvival)
		{
			// Health times 100 times headshots is added to score: score 500, health 80 and 2
			// headshots give 16500, and with no headshots the total is just the score.
			totalscore = score + (health * 100) * headShots;
		}
		if(isThisSurvival)
		{
			totalscore = score + (currentEnemyCount * 100) * headShots;
		}
		currentHealth = health.ToString();
		
		if(!isThisSurvival)
		{
			enemiesAlive = currentEnemyCount.ToString();
		}
		
		
		scoreLabel.text = score.ToString();
		healthLabel.text = currentHealth;
		// Shows minutes and zero-padded seconds; 125.7 seconds shows "2:05".
		timerLabel.text = ((int)(timer/60)).ToString("0") + ":" + ((int)(timer%60)).ToString("00");
		
		
		if(!isThisSurvival)
		{
			enemyLabel.text = enemiesAlive + "/" + numberOfEnemies.ToString();
		}
		
		
		if(isThisSurvival)
		{
			enemyLabel.text = "kills: " + currentEnemyCount.ToString() + " / heads: " + headShots.ToString();
		}
		
		headshotLabel.text = headShots.ToString();
		totalscoreLabel.text = totalscore.ToString();
		
		
		endScoreLabel.text = score.ToString();
		
		if(!isThisSurvival)
		{
			endHealthLabel.text = health.ToString();
		}
		
		if(isThisSurvival)
		{
			
			endHealthLabel.text = currentEnemyCount.ToString();
		}

		
		// Once the match ends, the cursor stays shown and controls stay off every frame.
		if(win == true || loose == true)
		{
			Screen.showCursor = true;
			Controls.EnableControls(false);
		}
		
		if(timer > 0 && win == false && loose == false && paused == false && !isThisSurvival)
		{
			timer = timer - Time.deltaTime;
		}
		
		if(win == false && loose == false && paused == false && isThisSurvival)
		{
			timer = timer + Time.deltaTime;
		}
		
		// These checks run every frame, so YouLose or YouWin is called again on each frame its
		// condition still holds.
		if(timer <= 0 || (health <= 0  && !isThisSurvival))
		{
			YouLose();
		}
		
		if(health <= 0 && (isThisSurvival))
		{
			YouLose();
		}
		
		if(currentEnemyCount <= 0 && !isThisSurvival)
		{
			YouWin();
		}
	}
	
	/// <summary>
	/// A headshot is worth 150 against killshot's 100. In level mode it lowers the enemies left,
	/// and in survival it raises the kill tally.
	/// </summary>
	public void Headshot()
	{
		score = score + 150;
		headShots++;
		if(!isThisSurvival)
		{
			currentEnemyCount--;
		}
		if(isThisSurvival)
		{
			currentEnemyCount++;
		}
		
	}
	public void killshot()
	{
		score = score + 100;
		if(!isThisSurvival)
		{
			currentEnemyCount--;
		}
		if(isThisSurvival)
		{
			currentEnemyCount++;
		}
	}
	
	/// <summary>
	/// Pausing only sets the flag and disables controls; Time.timeScale is unchanged, and Update
	/// stops the timer by checking paused.
	/// </summary>
	public void PauseGame()
	{
		if(paused == false)
		{
			paused = true;
			Controls.EnableControls(false);
		}
	}
	
	public void ResumeGame()
	{
		if(paused == true)
		{
			paused = false;
			Controls.EnableControls(true);
		}
	}
	
	public void LoadMenu()
	{
		Application.LoadLevel("menu");
	}
	
	public void RestartGame()
	{
		Application.LoadLevel(thisLevelName);
	}
	
	public void QuitGame()
	{
		Application.Quit();
	}
	
	public void YouLose()
	{
		Screen.showCursor = true;
		winPanel.gameObject.SetActive(true);
		looseLabel.gameObject.SetActive(true);
		winLabel.gameObject.SetActive(false);
		pausebtn.SetActive(false);
		loose = true;
		win = false;
		// Survival keeps four separate bests, each saved only when beaten, so one run can set some
		// of them but not others.
		if(isThisSurvival)
		{
			int temphighscore = PlayerPrefs.GetInt(survivalPrefHighScoreString);
			if(totalscore > temphighscore)
			{
				PlayerPrefs.SetInt(survivalPrefHighScoreString, totalscore);
			}
			
			int temphighheads = PlayerPrefs.GetInt(survivalPrefHighHeadsString);
			if(headShots > temphighheads)
			{
				PlayerPrefs.SetInt(survivalPrefHighHeadsString, headShots);
			}
			
			float temphightime = PlayerPrefs.GetFloat(survivalPrefHighTimeString);
			if(timer > temphightime)
			{
				PlayerPrefs.SetFloat(survivalPrefHighTimeString, timer);
			}
			
			int temphighkills = PlayerPrefs.GetInt(survivalPrefHighKillsString);
			if(currentEnemyCount > temphighkills)
			{
				PlayerPrefs.SetInt(survivalPrefHighKillsString, currentEnemyCount);
			}
		}
	}
	/// <summary>
	/// Update calls this only in level mode, where bests are saved under the level keys.
	/// </summary>
	public void YouWin()
	{
		Screen.showCursor = true;
		win = true;
		loose = false;
		winPanel.gameObject.SetActive(true);
		looseLabel.gameObject.SetActive(false);
		winLabel.gameObject.SetActive(true);
		pausebtn.SetActive(false);
		
		int temphighscore = PlayerPrefs.GetInt(levelPrefHighScoreString);
		if(totalscore > temphighscore)
		{
			PlayerPrefs.SetInt(levelPrefHighScoreString, totalscore);
		}
		
		int temphighheads = PlayerPrefs.GetInt(levelPrefHeadShotString);
		if(headShots > temphighheads)
		{
			PlayerPrefs.SetInt(levelPrefHeadShotString, headShots);
		}
	}
	
	/// <summary>
	/// Shows audioPlay and hides audioOff; unmute and the volume check in Update reverse this.
	/// </summary>
	public void mute()
	{
		muted = true;
		AudioListener.volume = 0;
		audioPlay.gameObject.SetActive(true);
		audioOff.gameObject.SetActive(false);
	}
	
	public void unmute()
	{
		muted = false;
		AudioListener.volume = 1;
		audioPlay.gameObject.SetActive(false);
		audioOff.gameObject.SetActive(true);
	}
	
	public void pickUpLife()
	{
		health = health + 10;
	}
	
	/// <summary>
	/// Adds 10 seconds in level mode only, because the survival timer counts up.
	/// </summary>
	public void addTime()
	{
		if(isThisSurvival)
		{
			return;
		}
		timer = timer + 10;
	}
	
	void LateUpdate()
	{
		// Read once a frame, as GetKeyDown is true for just the frame of the press.
		if(Input.GetKeyDown(KeyCode.O))
		{
			QuitGame ();
		}
		if(Input.GetKeyDown(KeyCode.P))
		{
			if(paused == true)
			{
				ResumeGame();
			}
			else
			{
				PauseGame();
			}
		}
		if(Input.GetKeyDown(KeyCode.M))
		{
			LoadMenu();
		}
	}
}
