/*
 * Runs the level-select page: LevelUI labels its buttons with the levels after levelIndex, hiding
 * those past 50 and locking those above lastLevelUnlocked, and maps a pressed button back to its
 * level. LevelScreen pages by 15, and a chosen level is written to gameLogic and the static level
 * before gameObj is shown.
 */
using UnityEngine;

[System.Serializable]
public class LevelUI
{
  public Renderer[] Btns;

  public TextMesh[] textMesh;
  
  public ButtonEffect[] btnEffect;

  [HideInInspector]
  public int levelIndex;

  public int lastLevelUnlocked = 0;

  public Material lockMaterial;
  
  public void SetLevelFrom(int index)
  {
    levelIndex = index;
    
    for (int i = 0 ; i < Btns.Length ; i++)
    {
      // Button i shows level index + i + 1; from index 45, a sixth button would be 51, so it is
      // hidden with its collider off.
      int currentModifiedIndex = index + (i+1);
      
      if (currentModifiedIndex > 50)
      {
        Btns[i].enabled = false;
		Btns[i].collider.enabled = false;
        textMesh[i].text = string.Empty;
      }
      else
      {
        Btns[i].enabled = true;
        
        Btns[i].collider.enabled = true;
        
        if (isLevelOpen(currentModifiedIndex))
        {
          Btns[i].collider.enabled = true;
          
          textMesh[i].text = currentModifiedIndex.ToString();
          
          Btns[i].renderer.sharedMaterial.SetFloat("Tex2_ON", 0);
        }
        else
        {
          Btns[i].collider.enabled = false;
          textMesh[i].text = string.Empty;
          Btns[i].renderer.sharedMaterial.SetFloat("Tex2_ON", 1);
        }
      }
    }
  }
  
  public bool isLevelOpen(int lvl)
  {
    return lvl <= lastLevelUnlocked;
  }
  
  /// <summary>
  /// Gives the zero-based level of the pressed button, and LevelSelected adds 1. On the page from
  /// 15, the third button (i = 2) gives 17, so level 18, which matches its label; an unknown button
  /// gives 0, hence level 1.
  /// </summary>
  public int GetLevelIndexFromButtonEffect(ButtonEffect btnfx)
  {
    for (int i = 0 ; i < btnEffect.Length ; i++)
    {
      if (btnfx == btnEffect[i])
        return levelIndex+i;
    }
    
    return 0;
  }
}

public class LevelScreen : MonoBehaviour
{
	public GameObject mainScreen;
	
	void Start ()
	{
	  // Toggling off and on reruns OnEnable, so the page is rebuilt before DelayHide shows
	  // mainScreen and hides this screen a tenth of a second later.
	  gameObject.SetActive(false);
	  gameObject.SetActive(true);
	  
	  Invoke("DelayHide", 0.1f);
	}
	
	void DelayShowMe()
	{
	}

	void DelayHide()
	{
	  mainScreen.SetActive(true);
	  
	  gameObject.SetActive(false);
	}
	
	public LevelUI levelUI = new LevelUI();
	
	public GameLogic gameLogic;
	
	public static bool showCurrentScore = false;

	void OnEnable()
	{
		Shader.WarmupAllShaders();

		
		StageGameOverScreen.gameStateTitle = string.Empty;
		showCurrentScore = true;
		// GetInt returns 0 when the key is missing, so a fresh save unlocks level 1 only.
		levelUI.lastLevelUnlocked = PlayerPrefs.GetInt("LastPlayed")+1;
		levelUI.SetLevelFrom(0);
	}
	
	void LevelSelected(ButtonEffect btnEffect)
	{
		gameLogic.LevelIndex = levelUI.GetLevelIndexFromButtonEffect(btnEffect)+1;
		level = gameLogic.LevelIndex;
		
		gameObject.SetActive(false);
		
		gameObj.SetActive(true);
		
	}

	void Action_Prev()
	{
		if (levelUI.levelIndex > 0)
			levelUI.SetLevelFrom(levelUI.levelIndex - 15);
	}

	void Action_Next()
	{
		if (levelUI.levelIndex < 45)
			levelUI.SetLevelFrom(levelUI.levelIndex + 15);
	}
	
	void Action_Home()
	{
		mainScreen.SetActive(true);
		gameObject.SetActive(false);
	}
	
	void Action_LevelBtn_1(ButtonEffect btnEffect)
	{
		LevelSelected(btnEffect);
	}

	void Action_LevelBtn_2(ButtonEffect btnEffect)
	{
		LevelSelected(btnEffect);
	}
	
	void Action_LevelBtn_3(ButtonEffect btnEffect)
	{
		LevelSelected(btnEffect);
	}
	
	void Action_LevelBtn_4(ButtonEffect btnEffect)
	{
		LevelSelected(btnEffect);
	}

	void Action_LevelBtn_5(ButtonEffect btnEffect)
	{
		LevelSelected(btnEffect);
	}
			
	public GameObject gameObj;
	
	public static int level;
}
