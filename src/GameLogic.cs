/*
 * Runs one round of the ball game. OnEnable clears the previous round's clones, resets the fade
 * and schedules StartGame, which clones the "Sphere" object outOf times at random points inside
 * the bounds. The player's first click moves the main sphere there and calls Hitted. Update then
 * waits until more than 2 seconds have passed since OnEnable and NeonBallController.totalInflated
 * reaches zero, then squeezes every clone and shows the won or failed screen 2 seconds later. The
 * currentScore setter refreshes the text and starts the fade-in once the target is reached.
 * Progress and high scores are stored in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameLogic : MonoBehaviour {
	
	public static GameLogic instance;
	
	[HideInInspector]
	public BoundsResize boundsResize;
	public int LevelIndex = 1;
	
	public float maxScale = 3.476388f;
	public Material fadingScreenMat;
	
	float timeGameStarted;
	public float ballsSpeed = 1.5f;
	
	public float newScale;
	
	public GameObject myRoot;
	public GameObject gameOverScr;
	public TextMesh scoreTxt;	
	
	private int _currentScore;

	public static float totalScore = 0;
	
	public void ShowGameWon(){
		StageGameOverScreen.gameStateTitle = "You succeeded!\nNice Work";
		// LastPlayed is only ever raised, and it is compared before the level number is advanced
		// below.
		if(PlayerPrefs.GetInt("LastPlayed") < LevelScreen.level)
		{
			PlayerPrefs.SetInt("LastPlayed",LevelScreen.level);
			PlayerPrefs.Save();
		}
		
		// This must run before the increment, so the score is stored under the level just played.
		SaveIfHighScore(currentScore);
		
		
		if(LevelScreen.level < 50)
			LevelScreen.level+=1;
		// A score of -1 (never set above its starting value) leaves totalScore unchanged on a win;
		// the failure path copies it unconditionally.
		if(currentScore != -1)totalScore = currentScore;
		LevelScreen.showCurrentScore = false;
		myRoot.SetActive(false);
		gameOverScr.SetActive(true);
	}
	
	private void SaveIfHighScore(int score){
		string key = "HS_" + LevelScreen.level;
		// GetInt returns 0 for a missing key, so only scores above 0 are ever saved.
		int hs = PlayerPrefs.GetInt(key);
		if(hs < score){
			PlayerPrefs.SetInt(key,score);
			PlayerPrefs.Save();
		}
	}
	
	public void ShowGameFailed(){
		LevelScreen.showCurrentScore = false;
		SaveIfHighScore(currentScore);
		StageGameOverScreen.gameStateTitle = "You Lose!\nTry Again";
		totalScore = currentScore;
		myRoot.SetActive(false);
		gameOverScr.SetActive(true);
	}
	
	
	void Start(){
	}
	
	void OnEnable(){
		// Only the first GameLogic to be enabled becomes the instance, and bounds are computed
		// only then, not on later rounds.
		if(instance == null){
			instance = this;
			boundsResize.FindBounds ();
		}
		InputX.Enabled = false;
		timeGameStarted = Time.time;
		// Clones from the previous round are destroyed before the lists are cleared, so none are
		// left in the scene.
		for(int i = 0 ; i < instantiatedBalls.Count ; i++ )
			Destroy(instantiatedBalls[i]);
		
		instantiatedBalls.Clear();
		instantiatedNeonBallController.Clear();
		
		Resources.UnloadUnusedAssets();
		scoreTxt.text = "Points    : 0 /" + StageGameOverScreen.targetBall + " out of " + StageGameOverScreen.outOf;
		// Invoked by method name, so renaming StartGame silently stops the round from starting.
		Invoke("StartGame",0.1f);
		myRoot.audio.Play();
		Color myColor = fadingScreenMat.color;
		myColor.a = 0;
		fadingScreenMat.color = myColor;
		animationCalled = false;
		breakAnimation = false;	
		
		// Shrinks linearly with LevelIndex: level 1 gives about 3.455, level 50 gives 3.476388 ×
		// 0.7 ≈ 2.434.
		newScale =  maxScale * ( 1 - ( LevelIndex/166.66666f ));
	}
	void OnDisable(){
		myRoot.audio.Stop();
	}
	
	public int currentScore{
		get { return _currentScore; }
		set { 
			_currentScore = value;
			// Negative scores display as 0, so the -1 set by StartGame shows "0".
			scoreTxt.text = "Points    :  " +  ( _currentScore < 0 ? 0: _currentScore ) + " /" + StageGameOverScreen.targetBall + " out of " + StageGameOverScreen.outOf;
			// animationCalled limits the fade-in to once per round; OnEnable resets it.
			if(_currentScore >= StageGameOverScreen.targetBall && animationCalled == false){
				animationCalled = true;
				StartCoroutine (FadingScreenAnimation());
			}
		}
	}
	
	void StartGame(){
		NeonBallController.totalInflated = 0;
		// The template is found by name once and cached; it is then parked at (1000,1000,1000) so
		// it stays off screen until clicked.
		if(!Sphere){
			Sphere =  GameObject.Find ("Sphere");
			MainBallCntrl = Sphere.GetComponent<NeonBallController>();
		}
		Sphere.transform.localScale     =  Vector3.one * 0.4114672f;
		Sphere.transform.position = Vector3.one * 1000;
		allNeonBallControllers.Clear();
		for(int i = 0 ; i < StageGameOverScreen.outOf ; i++){
			GameObject go = Instantiate (Sphere) as GameObject;
			instantiatedBalls.Add(go);
			go.renderer.material.color = new Color(Random.Range(0.4f,0.8f),Random.Range(0.4f,0.8f),Random.Range(0.4f,0.8f),1f);
            // Spawns within 90% of the bounds, shifted up one unit: with ±5 vertical, y falls in
            // [-3.5, 5.5].
            go.transform.position = new Vector3(Random.Range(minMaxHorizontal.x, minMaxHorizontal.y) * 0.9f, Random.Range(minMaxVertical.x, minMaxVertical.y) * 0.9f, 0) + Vector3.up;

			NeonBallController nrb = go.GetComponent<NeonBallController>();
			allNeonBallControllers.Add(nrb);
			instantiatedNeonBallController.Add(nrb);
		}
		// Goes through the setter so the text refreshes; -1 is below any non-negative target, so
		// no fade starts here.
		currentScore = -1;
		canControl = true;
		InputX.Enabled = true;
		
		// Arms the end-of-round check in Update.
		gameOverShown = false;
	}
	public Vector2 minMaxHorizontal;
	public Vector2 minMaxVertical;

	private GameObject Sphere;
	private NeonBallController MainBallCntrl;
	List<GameObject> instantiatedBalls = new List<GameObject> ();
	List<NeonBallController> instantiatedNeonBallController =  new List<NeonBallController>();
	public List<NeonBallController> allNeonBallControllers = new  List<NeonBallController>();
	private bool canControl;
	private bool doScaleMainBall;
	/// <summary>
	/// Starts true so Update cannot end a round before StartGame has run.
	/// </summary>
	private bool gameOverShown = true;

	void Update(){
		if(canControl){
			if(InputX.GetMouseButtonDown(0))
			{
				Vector2 screenPos = Input.mousePosition;
				Vector3 screenWorldPos = Camera.main.ScreenToWorldPoint(screenPos);
				screenWorldPos.z = 0;
				Sphere.transform.position = screenWorldPos;
				// Only one click is accepted per round.
				canControl = false;
				MainBallCntrl.Hitted();
			}
		}
		
		if((canControl == false && Time.time - timeGameStarted > 2) ){
			if(NeonBallController.totalInflated <= 0 && gameOverShown == false){
				gameOverShown = true;
				if(currentScore >= StageGameOverScreen.targetBall){
					// Stops the fade-in loop so it does not work against the fade-out.
					breakAnimation = true;
					StartCoroutine(FadingScreenAnimationBack());
					Invoke( "ShowGameWon", 2);
					
					SqueezeAll();
					
				}else{
					SqueezeAll();
					Invoke( "ShowGameFailed", 2);
				}
			}
		}
	}

	private void SqueezeAll(){
		for(int i = 0 ; i < instantiatedNeonBallController.Count; i++){
			// doScale is set before Squeeze is called on each clone.
			instantiatedNeonBallController[i].doScale = true;
			instantiatedNeonBallController[i].Squeeze();
		}
	}

	IEnumerator FadingScreenAnimation(){
		Color currentColor = Color.white;
		do{
			currentColor = fadingScreenMat.color;
			// Alpha rises 0.6 per second, so reaching 0.5 from 0 takes about 0.83 seconds.
			currentColor.a += Time.deltaTime * 0.6f;
			fadingScreenMat.color = currentColor;

			yield return new WaitForEndOfFrame();
		}while (currentColor.a < 0.5f && breakAnimation == false);
	}

	IEnumerator FadingScreenAnimationBack(){
		Color currentColor = Color.white;
		do{
			currentColor = fadingScreenMat.color;
			// Falls at the same rate until alpha is at or below 0.
			currentColor.a -= Time.deltaTime * 0.6f;
			fadingScreenMat.color = currentColor;
			yield return new WaitForEndOfFrame();
		}while (currentColor.a > 0);
	}
	bool animationCalled;
	bool breakAnimation;
}
