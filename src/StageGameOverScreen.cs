/*
 * Shows the end-of-stage screen. On enable it syncs the sound toggle, then fills the score, title,
 * level and objective text for LevelScreen.level; building the objective also sets the static
 * targetBall and outOf. Target and total counts come from lvlScrData, which an editor pass over
 * the levelData text fills. Button handlers switch to gameplay, the level screen or the main menu.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelScoreData
{
	public int level;
	public int target;
	public int outOff;
	public float percentage;
}

public class StageGameOverScreen : MonoBehaviour 
{
	
	public static bool isSoundOn = true;
	
	public Transform On;
	
	public Vector3 OnLocalPos;
	public Vector3 OffLocalPos;
	
	public Collider SoundOnCol;
	public Collider SoundOffCol;
	
	public GameObject gamePlayObject;
	public GameObject _levelScreen;
	public GameObject mainMenu;
	
	public TextMesh[] LevelNo;
	public TextMesh[] Objective;
	public TextMesh[] Score;
	public TextMesh[] GameState;
	
	public static string gameStateTitle = string.Empty;
	
	public LevelScoreData[] lvlScrData = new LevelScoreData[50];
	
	/// <summary>
	/// The collider for the current state is turned off, so only the button for the opposite state
	/// is clickable.
	/// </summary>
	void SetSound()
	{
		AudioListener.volume = SoundSingleTon.isSoundOn ? 1 : 0;
		
		if (SoundSingleTon.isSoundOn)
			On.localPosition = OnLocalPos;
		else
			On.localPosition = OffLocalPos;
		
		SoundOnCol.enabled = !SoundSingleTon.isSoundOn;
		SoundOffCol.enabled = SoundSingleTon.isSoundOn;
	}
	
	void Action_SoundOff()
	{
		SoundSingleTon.isSoundOn = false;
		SetSound();
	}
	
	void Action_SoundOn()
	{
		SoundSingleTon.isSoundOn = true;
		SetSound();
	}
	
	public bool execute;
	
	public TextAsset levelData;
	public int maxRange = 50;
	/// <summary>
	/// OnDrawGizmos runs in the editor, so ticking execute fills the first 50 entries once. Each
	/// line skips to the first space, then reads target up to '/' and outOff after it: "3 20/30"
	/// gives " 20" and "30", and int.Parse allows the surrounding whitespace.
	/// </summary>
	void OnDrawGizmos()
	{
		if (execute)
		{
			execute = false;
			
			string[] lines = levelData.text.Split('\n');
			
			for (int i = 0 ; i < 50 ; i++)
			{
				string line = lines[i];

				int j = 0;
				while(line[j] != ' ') j++;
				string scoreStr = string.Empty;
				while (line[j] != '/')
				{
					scoreStr = scoreStr + line[j];
					j++;
				}
				
				string outOffStr = string.Empty;
				j++;
				while (j < line.Length)
				{
					outOffStr = outOffStr + line[j];
					j++;
				}
				
				lvlScrData[i].target = int.Parse(scoreStr);
				lvlScrData[i].outOff = int.Parse(outOffStr);
				
			}
		}
	}
	
	void SetTextMeshArray(TextMesh[] txtMesh, string txt)
	{
		for (int i = 0 ; i < txtMesh.Length ; i++)
		{
			txtMesh[i].text = txt;
		}	
	}
	
	void OnEnable()
	{
		SetSound();
		
		string prefString = "HS_" + LevelScreen.level;
		
		
		int scoreInt = PlayerPrefs.GetInt(prefString);
		SetTextMeshArray(Score, scoreInt.ToString());
		SetTextMeshArray(GameState, gameStateTitle);
		
		SetTextMeshArray(LevelNo, string.Empty + LevelScreen.level);
		
		SetTextMeshArray(Objective, ObjectiveFromLevelIndex(LevelScreen.level));
		
	}
	
	public static int targetBall;
	public static int outOf;
	
	string ObjectiveFromLevelIndex(int level)
	{
		// Levels are 1-based, so level 1 reads entry 0.
		LevelScoreData levelScoreData = lvlScrData[level-1];
		
		targetBall = levelScoreData.target;
		
		outOf  = levelScoreData.outOff;
		
		return "Burst " + targetBall + " balls out of " + outOf;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	void Action_Proceed_txt()
	{
		gameObject.SetActive(false);
		gamePlayObject.SetActive(true);
	}
	
	void Action_Level()
	{
		gameObject.SetActive(false);
		_levelScreen.SetActive(true);
	}

	void Action_MainMenu_txt()
	{
		gameObject.SetActive(false);
		mainMenu.SetActive(true);
	}
	
}
