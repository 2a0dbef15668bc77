/*
 * Runs the match. It finds the scene objects, spawns both paddles and drives a state number that
 * the ball and AI scripts read, where only STATE_PLAY lets them act. A negative state is the
 * countdown: Update steps it every half second and then enters play, restoring the ball's saved
 * velocity after a pause. A goal raises a score, resets the paddles, and either shows a goal
 * banner whose scale tweens chain back to ReStartGame or ends the game at maxScore. Collision
 * handlers in the ball and AI scripts call CreateStar and the glow methods.
 */
using UnityEngine;

public class MxGame : MonoBehaviour
{
	//Panels//
	
	//Goal
	private GameObject m_goGoal;
	
	//Back
	private GameObject m_goBack;
	
	//Container//
	private GameObject m_goContainer;
	
	//Score//
	private exSprite m_sprNum1;
	private exSprite m_sprNum2;
	
	//GameState//
	public const int STATE_PLAY = 0;
	/// <summary>
	/// The seventh goal for either side, with the default 7, calls GameOver instead of showing the
	/// banner.
	/// </summary>
	public int maxScore = 7;
	/// <summary>
	/// Values set in this file: -1 countdown, 0 play, 1 goal banner or pause, 3 game over.
	/// </summary>
	private int m_gameState = -1;
	public int ScoreAI { get { return m_scoreAI; } }
	public int ScorePlayer { get { return m_scorePlayer; } }
	public int GameState { get { return m_gameState; } }
	
	//Prefab players; Start swaps each for its instance in the scene//
	public GameObject goAI;
	public GameObject goPlayer;
	
	//Star Player//
	public GameObject goStar;
	
	//Vélocity and Angular of the ball before game over//
	private Vector3 m_saveVelocity;
	private Vector3 m_saveAngularVelocity;
	
	//Time//
	private GameObject m_goTime;
	/// <summary>
	/// Time.fixedTime of the last countdown step; the next step comes 0.5 s after it.
	/// </summary>
	private float m_beginTime;
	/// <summary>
	/// Shown as countdown3, countdown2, then countdown1; reaching 0 starts play, 1.5 s after
	/// StartTime.
	/// </summary>
	private int m_timeCounter;
	/// <summary>
	/// Set only by ResumeGame, so the end of the countdown restores the ball's physics.
	/// </summary>
	private bool m_paused;
	
	//Ball//
	private Rigidbody m_ballRigid;
	
	//Field Glow
	private MXBorderFade	m_LUFade;
	private MXBorderFade	m_LTFade;
	private MXBorderFade	m_LBFade;
	private MXBorderFade	m_LLFade;
	private MXBorderFade	m_RUFade;
	private MXBorderFade	m_RTFade;
	private MXBorderFade	m_RBFade;
	private MXBorderFade	m_RLFade;

	private int m_scoreAI;
	private int m_scorePlayer;
	
	//Start game//
	public void Awake ()
	{
	}
	
	
	private void Start ()
	{
		m_paused = false;
		m_gameState = -1;
		m_goTime = GameObject.Find ("NumTime");
		// Each panel is found before it is deactivated, because GameObject.Find does not return
		// inactive objects.
		m_goTime.SetActive (false);
		m_goGoal = GameObject.Find ("GameResult");
		m_goGoal.SetActive(false);
		m_goBack = GameObject.Find ("Back");
		m_goBack.SetActive (false);
		m_goContainer = GameObject.Find ("Container");

		m_ballRigid = GameObject.Find ("Ball").GetComponent<Rigidbody> ();
		
		m_scoreAI = 0;
		m_scorePlayer = 0;
		m_sprNum1 = GameObject.Find ("Num1").GetComponent<exSprite> ();
		m_sprNum1.SetSprite (	m_sprNum1.atlas,
		                     	m_sprNum1.atlas.GetIndexByName ("num_" + m_scoreAI),
		                     	false);

		m_sprNum2 = GameObject.Find ("Num2").GetComponent<exSprite> ();
		m_sprNum2.SetSprite (	m_sprNum2.atlas,
		                     	m_sprNum1.atlas.GetIndexByName ("num_" + m_scorePlayer),
		                     	false);

		m_LUFade = GameObject.Find("BorderLU1Glow").GetComponent<MXBorderFade>();
		m_LTFade = GameObject.Find("BorderLT1Glow").GetComponent<MXBorderFade>();
		m_LBFade = GameObject.Find("BorderLB1Glow").GetComponent<MXBorderFade>();
		m_LLFade = GameObject.Find("BorderLL1Glow").GetComponent<MXBorderFade>();

		m_RUFade = GameObject.Find("BorderRU1Glow").GetComponent<MXBorderFade>();
		m_RTFade = GameObject.Find("BorderRT1Glow").GetComponent<MXBorderFade>();
		m_RBFade = GameObject.Find("BorderRB1Glow").GetComponent<MXBorderFade>();
		m_RLFade = GameObject.Find("BorderRL1Glow").GetComponent<MXBorderFade>();

		// Later goal resets move these spawned scene objects.
		goPlayer = Instantiate (goPlayer, new Vector3 (1.20173f, -0.6114149f, 0.06867553f), Quaternion.identity) as GameObject;
		goAI = Instantiate (goAI, new Vector3 (1.20173f, -0.6114149f, 4.753047f), Quaternion.identity) as GameObject;
		
		StartTime ();
	}
	
	
	//Update//
	private void Update ()
	{
		// The Android back key pauses only during play, but its button sound plays in any state.
		if (Application.platform == RuntimePlatform.Android
		    && Input.GetKeyDown (KeyCode.Escape)) {
			MxAudioManager.PlaySound ("button");
			if (m_gameState == STATE_PLAY) {
				this.PauseGame ();
				GameObject.Find ("GUI").GetComponent<MxGameUI>().ShowPauseUI(true);
			}
			
		}
		
		// Only the countdown state advances here; states 0, 1 and 3 match neither this nor the
		// play checks elsewhere.
		if (m_gameState < 0 && Time.fixedTime - m_beginTime >= 0.5f) {
			m_beginTime = Time.fixedTime;
			m_timeCounter--;
			if (m_timeCounter > 0) {
				exSprite sp = m_goTime.GetComponent<exSprite>();
				sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName("countdown" + m_timeCounter), false);
			}
			else
			{
				m_goTime.SetActive(false);
				m_gameState = STATE_PLAY;
				// Input axes are zeroed as play begins.
				Input.ResetInputAxes();
				if (m_paused) {
					m_paused = false;
					// PauseGame made the ball kinematic; it is made dynamic again here and gets
					// its saved velocities back.
					m_ballRigid.isKinematic = false;
					m_ballRigid.velocity = m_saveVelocity;
					m_ballRigid.angularVelocity = m_saveAngularVelocity;	
					m_ballRigid.WakeUp();	
				}
			}
		}
	}
	
	
	//Panel Time End//
	public void StartTime ()
	{
		m_beginTime = Time.fixedTime;
		m_timeCounter = 3;
		m_goTime.SetActive (true);
		exSprite sp = m_goTime.GetComponent<exSprite> ();
		sp.SetSprite (sp.atlas, sp.atlas.GetIndexByName ("countdown3"), false);
	}
	
	

	//AI Goal//
	public void AddAiGoal ()
	{
		MxAudioManager.PlaySound("inhole");
		m_scoreAI++;
		// Both paddles return to their start positions after each goal.
		this.goPlayer.transform.position = new Vector3 (1.20173f, -0.6114149f, 0.06867553f);
		this.goAI.transform.position = new Vector3 (1.20173f, -0.6114149f, 4.753047f);
		m_sprNum1.SetSprite (	m_sprNum1.atlas,
		                     	m_sprNum1.atlas.GetIndexByName ("num_" + m_scoreAI),
		                     	false);
		
		// When the AI score goes from 6 to 7 with maxScore 7, this test fails and the game ends.
		if (m_scoreAI < maxScore) {
			// State 1 halts the ball's play logic until the banner tweens finish and ReStartGame
			// restarts the countdown.
			this.m_gameState = 1;
			m_goGoal.SetActive(true);
			m_goGoal.transform.position = new Vector3 (m_goGoal.transform.position.x, m_goGoal.transform.position.y, 3.929826f);
			// The banner starts nearly invisible at scale 0.00005 and FadeDisplay grows it.
			m_goGoal.transform.localScale = new Vector3(0.00005f, 0.00005f, 0.00005f);
			exSprite sp = m_goGoal.GetComponent<exSprite>();
			sp.SetSprite (sp.atlas, sp.atlas.GetIndexByName ("goal_ai"), false);
			FadeDisplay();
		} else {
			MxAudioManager.PlaySound("lose");
			GameOver();
		}
	}
	
	
	//Panel Game End//
	public void GameOver ()
	{
		// Each call creates a new object with a component added by type name, then sets state 3,
		// which only ReplayGame leaves.
		GameObject goInter = new GameObject("AdMob");
		goInter.AddComponent("AdmobInterstitial");
		m_gameState = 3;
		m_goBack.SetActive(true);
		GameObject.Find ("GUI").GetComponent<MxGameUI>().OnResult();
	}

	//Replay//
	public void ReplayGame ()
	{
		// Resets both scores and restarts the countdown; the goal that ended the game had already
		// put the paddles and ball back.
		m_gameState = -1;
		this.StartTime ();
		m_goBack.SetActive (false);
		m_scoreAI = 0;
		m_scorePlayer = 0;
		m_sprNum1.SetSprite (	m_sprNum1.atlas,
		                     	m_sprNum1.atlas.GetIndexByName ("num_" + m_scoreAI),
		                     	false);
		m_sprNum2.SetSprite (	m_sprNum2.atlas,
		                     	m_sprNum1.atlas.GetIndexByName ("num_" + m_scorePlayer),
		                     	false);
	}


	public void AddPlayGoal ()
	{
		MxAudioManager.PlaySound("inhole");
		m_scorePlayer++;
		this.goPlayer.transform.position = new Vector3 (1.20173f, -0.6114149f, 0.06867553f);
		this.goAI.transform.position = new Vector3 (1.20173f, -0.6114149f, 4.753047f);

		m_sprNum2.SetSprite (	m_sprNum2.atlas,
		                     	m_sprNum1.atlas.GetIndexByName ("num_" + m_scorePlayer),
		                     	false);
		
		if (m_scorePlayer < maxScore) {
			this.m_gameState = 1;
			m_goGoal.SetActive(true);
			m_goGoal.transform.position = new Vector3 (m_goGoal.transform.position.x, m_goGoal.transform.position.y, 0.863205f);
			m_goGoal.transform.localScale = new Vector3(0.00005f, 0.00005f, 0.00005f);
			exSprite sp = m_goGoal.GetComponent<exSprite>();
			sp.SetSprite (sp.atlas, sp.atlas.GetIndexByName ("goal_player"), false);
			FadeDisplay();
		} else {
			MxAudioManager.PlaySound("win");
			GameOver();
		}
	}
	
	
	//ReStart Game//
	public void ReStartGame ()
	{
		// Called after the banner tweens finish; hides the banner and restarts the countdown with
		// the scores kept.
		m_goGoal.SetActive(false);
		this.m_gameState = -1;
		this.StartTime ();
	}
	
	//Function Animation//
	public void FadeDisplay ()
	{
		// Grows the banner to 100 times its start scale (0.005 / 0.00005) in 0.8 s. DisplayOut
		// then shrinks it after a 1 s hold, so DisplayOver restarts the countdown 2.6 s after the
		// goal.
		iTween.ScaleTo (m_goGoal,
		                iTween.Hash ("scale", new Vector3 (0.005f, 0.005f, 0.005f),
		                             "time", 0.8f, "easetype", iTween.EaseType.easeOutExpo, "delay", 0,
		                             "oncompletetarget", gameObject, "oncomplete", "DisplayOut"));
	}
	
	public void DisplayOut ()
	{
		iTween.ScaleTo (m_goGoal,
		                iTween.Hash ("scale", new Vector3 (0.00005f, 0.00005f, 0.00005f),
		                             "time", 0.8f, "easetype", iTween.EaseType.easeOutExpo, "delay", 1.0f,
		                             "oncompletetarget", gameObject, "oncomplete", "DisplayOver"));
	}
	
	public void DisplayOver ()
	{
		ReStartGame ();
	}
	
	/// <summary>
	/// Saves both velocities and then makes the ball kinematic, so the countdown after ResumeGame
	/// can restore them.
	/// </summary>
	public void PauseGame ()
	{
		m_gameState = 1;
		m_goBack.SetActive (true);
		m_saveVelocity = m_ballRigid.velocity;
		m_saveAngularVelocity = m_ballRigid.angularVelocity;
		m_ballRigid.isKinematic	= true;
	}
	
	/// <summary>
	/// Replaces PauseGame's state 1 with -1 so the countdown runs, and sets m_paused so its end
	/// restores the ball.
	/// </summary>
	public void ResumeGame ()
	{
		m_gameState = -1;
		m_paused = true;
		this.StartTime ();
		m_goBack.SetActive (false);
	}
	
	
	public void CreateStar (Vector3 p_pos)
	{
		// At most five stars exist under Container at once; further requests are dropped until the
		// count falls.
		if (m_goContainer.transform.childCount < 5) {
			GameObject go = Instantiate (goStar, p_pos, Quaternion.identity) as GameObject;
			go.transform.parent = m_goContainer.transform;
		}
	}

	public void BorderGlow(Vector3 pos)
	{
		// Picks one of eight border glows: x splits the field at 1.2025, and z picks one of four
		// by the thresholds 5.028, 2.41 and -0.186. A hit at (0.5, 0, 3.0) lights m_LTFade.
		if(pos.x < 1.202495f) {
			if(pos.z > 2.410649f) {
				if(pos.z > 5.028068f) {					
					m_LUFade.StartGlow();
				}else {
					m_LTFade.StartGlow();
				}
			}else if(pos.z < -0.1858287f) {
				m_LBFade.StartGlow();
			}else  {
				m_LLFade.StartGlow();
			}
		}else {
			if(pos.z > 2.410649f) {
				if(pos.z > 5.028068f) {
					m_RUFade.StartGlow();
				}else {
					m_RTFade.StartGlow();
				}
			}else if(pos.z < -0.1858287f) {
				m_RBFade.StartGlow();
			}else  {
				m_RLFade.StartGlow();
			}
		}
	}
	
	public void SphereGlow()
	{
		// Plays "hit" as a one-shot on sound channel 0, then blinks BallSprite2; a blink already
		// running ignores the request.
		MxAudioManager.PlaySound("hit");
		GameObject.Find("BallSprite2").GetComponent<MXBorderFade>().StartGlow();
	}
	
	public void PlayerGlow()
	{
		// Looks the object up by name on every call.
		GameObject.Find("PlayerSprite2").GetComponent<MXBorderFade>().StartGlow();
	}
	
	public void AiGlow()
	{
		GameObject.Find("AISprite2").GetComponent<MXBorderFade>().StartGlow();
	}
}
