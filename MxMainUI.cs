/*
 * Runs the main menu. The first time it opens it loads the music clips into the audio manager,
 * then it starts the music and sends button clicks either to the difficulty scene or to store
 * pages. The Android back key quits the app.
 */
using UnityEngine;

public class MxMainUI : MonoBehaviour
{
	// ボタンの定義
	private MxButton m_btnPlay = null;
	private MxButton m_btnMore = null;
	private MxButton m_btnRate = null;
	private MxButton m_btnGameCenter = null;
	private MxButton m_btnTwitter = null;

	// BGMの定義
	public AudioClip[] clips;

	//-----------------------------------------------------
	// Awake is called once when initialzing the script
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//-----------------------------------------------------
	void Awake()
	{
		// ボタンの初期化
		m_btnPlay = GameObject.Find("BtnPlay").GetComponent<MxButton>();
		m_btnMore = GameObject.Find("BtnMore").GetComponent<MxButton>();
		m_btnRate = GameObject.Find("BtnRate").GetComponent<MxButton>();
		
		// サウンドの初期化
		if (MxGlobalVar.isSoundLoad == false)
		{
			MxGlobalVar.isSoundLoad = true;
			
			for (int i = 0; i < clips.Length; i++)
			{
				MxAudioManager.Load(clips[i]);
			}
		}
		MxAudioManager.SetMusicVolume(1.0f);
	}

	// Use this for initialization
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	void Start ()
	{
		// Start runs after every Awake, so the clips loaded above are already in the audio manager
		// here.
		MxAudioManager.PlayMusic("bgm", 0, false);
		
		// ボタンのクリックイベントを追加
		m_btnPlay.AddClickEvent(OnPlay);
		m_btnMore.AddClickEvent(OnMore);
		m_btnRate.AddClickEvent(OnRate);
	}
	
	// Update is called once per frame
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	void Update ()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
				Time.timeScale = 0.0001f; // To prevent any previous Quits
				
				return;
			}
		}
	}
	
	//--------------------------------------
	// ゲームスタート
	//--------------------------------------
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//--------------------------------------
	public void OnPlay (MxButton btn)
	{
		MxAudioManager.PlaySound("button");
		// Loads the difficulty selection scene, which in turn loads the game scene.
		Application.LoadLevel("SelectMenu");
	}
	
	//--------------------------------------
	// レートを追加する
	//--------------------------------------
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//--------------------------------------
	public void OnRate(MxButton btn)
	{
		MxAudioManager.PlaySound("button");
		// Opens this game's store page.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.cyvetra.airhockey.ultimate");
	}
	
	//--------------------------------------
	//　リンクボタンクリック関数
	//--------------------------------------
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//--------------------------------------
	public void OnMore(MxButton btn)
	{
		MxAudioManager.PlaySound("button");
		// Opens a store search results page.
		Application.OpenURL("https://play.google.com/store/search?q=cyvetra");
	}

	//--------------------------------------
	// Game Centerボタンクリック
	//--------------------------------------
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//--------------------------------------
	public void OnGameCenter (MxButton btn)
	{
		MxAudioManager.PlaySound("button");
	}
	
	//--------------------------------------
	//	Twitter link
	//--------------------------------------
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//--------------------------------------
	public void OnTwitter (MxButton btn)
	{
		MxAudioManager.PlaySound("button");
	}
}
