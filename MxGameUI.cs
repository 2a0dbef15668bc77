/*
 * Drives the in-game overlay: a pause title with Menu and Resume buttons, and win or lose titles
 * with Menu and Replay buttons. Awake looks everything up by name, and Start attaches the click
 * handlers and hides both panels, so these objects must be active when the scene loads. Pausing
 * goes through the game script's PauseGame, and OnResult reads that script's two scores to pick a
 * title.
 */
using UnityEngine;

public class MxGameUI : MonoBehaviour
{
	// ボタンの定義
	private MxButton m_btnPause = null;
	private MxButton m_btnMenu = null;
	private MxButton m_btnResume = null;
	private MxButton m_btnReplay = null;
	
	// 設定タイトル
	private GameObject goTitlePause = null;
	private GameObject goTitleWin = null;
	private GameObject goTitleLose = null;
	
	// Game Scriptの定義
	private MxGame m_scriptGame;
	
	//-----------------------------------------------------
	// Awake is called once when initialzing the script
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//-----------------------------------------------------
	public void Awake ()
	{
		// ボタンの初期化
		m_btnPause = GameObject.Find("BtnPause").GetComponent<MxButton> ();
		m_btnMenu = GameObject.Find("BtnMenu").GetComponent<MxButton> ();
		m_btnResume = GameObject.Find("BtnResume").GetComponent<MxButton> ();
		m_btnReplay = GameObject.Find("BtnReplay").GetComponent<MxButton> ();
		
		// タイトルとゲームスクリプトの初期化
		goTitlePause = GameObject.Find("TitlePause");
		goTitleWin = GameObject.Find("TitleWin");
		goTitleLose = GameObject.Find("TitleLose");
		m_scriptGame = GameObject.Find("Main Camera").GetComponent<MxGame>();
	}
	
	//-----------------------------------------------------
	// Start is called once before the first Update
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//-----------------------------------------------------
	public void Start ()
	{
		m_btnPause.AddClickEvent(OnPause);
		m_btnMenu.AddClickEvent(OnMenu);
		m_btnResume.AddClickEvent(OnResume);
		m_btnReplay.AddClickEvent(OnReplay);
		
		// Hiding happens only after Awake's lookups because GameObject.Find returns only active
		// objects; hiding any earlier would make those finds return null.
		ShowPauseUI(false);
		ShowResultUI(false);
	}

	//-----------------------------------------------------
	// Update is called once every frame
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//-----------------------------------------------------
	public void Update ()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown (KeyCode.Escape) && m_scriptGame.GameState == MxGame.STATE_PLAY)
			{
				// The Android back key acts like the pause button, only in play as MxGame's own
				// handler; since the handler ignores its argument, null is passed.
				OnPause(null);
			}
		}
	}
	
	public void ShowPauseUI(bool p_show)
	{
		goTitlePause.SetActive(p_show);
		m_btnMenu.gameObject.SetActive(p_show);
		m_btnResume.gameObject.SetActive(p_show);
	}
	
	public void ShowResultUI(bool p_show)
	{
		// The pause panel also uses the Menu button, so hiding either panel hides it too.
		m_btnMenu.gameObject.SetActive(p_show);
		m_btnReplay.gameObject.SetActive(p_show);
		
		// Titles are only hidden here; showing one is left to OnResult, which picks win or lose.
		if (p_show == false)
		{
			goTitleLose.SetActive(false);
			goTitleWin.SetActive(false);
		}
	}
	
	public void OnResult()
	{
		ShowResultUI(true);
		
		// Only a strictly higher AI score counts as a loss, so a tie such as 3 to 3 shows the win
		// title.
		if (m_scriptGame.ScoreAI > m_scriptGame.ScorePlayer)
		{
			goTitleLose.SetActive(true);
			goTitleWin.SetActive(false);
		}
		else
		{
			goTitleLose.SetActive(false);
			goTitleWin.SetActive(true);
			
		}
	}
	
	public void OnPause(MxButton btn)
	{
		ShowPauseUI(true);
		MxAudioManager.PlaySound("button");
		m_scriptGame.PauseGame();
	}
	
	public void OnMenu(MxButton btn)
	{
		MxAudioManager.PlaySound("button");
		Application.LoadLevel("MainMenu");
	}
	
	public void OnResume(MxButton btn)
	{
		MxAudioManager.PlaySound("button");
		ShowPauseUI(false);
		m_scriptGame.ResumeGame();
	}
	
	public void OnReplay(MxButton btn)
	{
		MxAudioManager.PlaySound("button");
		m_scriptGame.ReplayGame();
		ShowResultUI(false);
	}
}
