using UnityEngine;

/// <summary>
/// Menu entry for one level or survival mode, showing saved best results and a lock by unlock
/// progress.
/// </summary>
public class levelButton : MonoBehaviour {
	
	public int unlocked;
	public int levelNo;
	
	public string levelToLoad;
	
	public string stringHighscorepref;
	public string stringHighHeadspref;

	public string stringHighTimepref;
	public string stringHighkillspref;
	
	public bool amIAButton;
	
	public bool amISurvival;
	
	// Use this for initialization
	void Start () {
		unlocked = PlayerPrefs.GetInt("levelnumber");
		
		int highscore = PlayerPrefs.GetInt(stringHighscorepref);
		
		int highheads = PlayerPrefs.GetInt(stringHighHeadspref);
		
		float hightime = PlayerPrefs.GetFloat(stringHighTimepref);
		
		int highkills = PlayerPrefs.GetInt(stringHighkillspref);
		
		if(amIAButton == false && amISurvival == false)
		{

			transform.FindChild("Label").GetComponent<UILabel>().text = levelNo.ToString();
			unlocked = PlayerPrefs.GetInt("levelnumber");
		
			transform.FindChild("highScore").GetComponent<UILabel>().text = highscore.ToString();
			transform.FindChild("highHeads").GetComponent<UILabel>().text = highheads.ToString();

			if (unlocked < 1){
				//this is the first level. Without this, if it was 0, nothing would be selectable.
				PlayerPrefs.SetInt("levelnumber", 1);
				unlocked = 1;
			}
			
			if (unlocked < levelNo){
				transform.FindChild("lock").active = true;
			}
			
			if (unlocked >= levelNo){
				transform.FindChild("lock").active = false;
			}
		}
		
		if(amISurvival == true)
		{
			// Minutes and seconds as the HUD's timer computes them; 125 seconds gives "02:05".
			transform.FindChild("highTime").GetComponent<UILabel>().text = ((int)(hightime/60)).ToString("00") + ":" + ((int)(hightime%60)).ToString("00");
			transform.FindChild("highScore").GetComponent<UILabel>().text = highscore.ToString();
			transform.FindChild("highHeads").GetComponent<UILabel>().text = highheads.ToString();
			transform.FindChild("highKills").GetComponent<UILabel>().text = highkills.ToString();
		}
	}
	
	public void selectThisLevel() {
		//If the level is unlocked, load the level
	
		if (unlocked >= levelNo){
			Application.LoadLevel(levelToLoad);
		}
	}
	
		//Increment the level number if this level is completed
	public void UpdatePrefs(){
		// Only finishing the newest unlocked level moves the unlock forward, so replaying older
		// levels changes nothing.
		if (unlocked == levelNo){
			unlocked = unlocked + 1;
			PlayerPrefs.SetInt("levelnumber", unlocked);
		}
	}
}
