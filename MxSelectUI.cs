/*
 * Offers three difficulty buttons. Each click stores a level string in PlayerPrefs under
 * "difficult" and loads the GamePlay scene, and the Android back key returns to the main menu.
 */
using UnityEngine;

public class MxSelectUI : MonoBehaviour
{
	// ボタンの定義
	private MxButton m_btnEasy = null;
	private MxButton m_btnNormal = null;
	private MxButton m_btnHard = null;
	
	//-----------------------------------------------------
	// Awake is called once when initialzing the script
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//-----------------------------------------------------
	public void Awake ()
	{
		// ボタンの初期化
		m_btnEasy = GameObject.Find("BtnEasyMode").GetComponent<MxButton> ();
		m_btnNormal = GameObject.Find("BtnNormalMode").GetComponent<MxButton> ();
		m_btnHard = GameObject.Find("BtnHardMode").GetComponent<MxButton> ();
	}
	
	//-----------------------------------------------------
	// Start is called once before the first Update
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//-----------------------------------------------------
	public void Start ()
	{
		m_btnEasy.AddClickEvent(OnEasyMode);
		m_btnNormal.AddClickEvent(OnNormalMode);
		m_btnHard.AddClickEvent(OnHardMode);
	}
	
	//-----------------------------------------------------
	// Update is called once every frame
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//-----------------------------------------------------
	public void Update ()
	{	
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				// Going back writes no difficulty, so any value saved earlier stays in
				// PlayerPrefs.
				Application.LoadLevel("MainMenu");
				return;
			}
		}
	}
	//--------------------------------------
	//　簡単モード
	//--------------------------------------
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//--------------------------------------
	public void OnEasyMode (MxButton btn)
	{
		MxAudioManager.PlaySound("button");
		// PlayerPrefs keeps this value across scene loads and app restarts, so the last choice
		// stays stored until another button overwrites it.
		PlayerPrefs.SetString("difficult" , "easy");
		Application.LoadLevel("GamePlay");
	}
	
	//--------------------------------------
	//　普通のモード
	//--------------------------------------
	public void OnNormalMode (MxButton btn)
	{
		MxAudioManager.PlaySound("button");
		// Stores "medium"; Start attaches this handler to the Normal button.
		PlayerPrefs.SetString("difficult" , "medium");
		Application.LoadLevel("GamePlay");
	}
	
	//--------------------------------------
	//　ハードモード
	//--------------------------------------
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//--------------------------------------
	public void OnHardMode (MxButton btn)
	{
		MxAudioManager.PlaySound("button");
		// Stores "hard"; Start attaches this handler to the Hard button.
		PlayerPrefs.SetString("difficult" , "hard");
		Application.LoadLevel("GamePlay");
	}
}
