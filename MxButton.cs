/*
 * Makes a sprite act as a pressable button. A press shrinks it by tweening the sprite scale, and
 * the release tween's completion fires the registered callbacks only if the press ended on the
 * button. ButtonInfo's static fields are shared by all buttons. On iPhone and Android they allow
 * one held button at a time and block new presses until the release animation finishes. Update
 * detects a touch dragging off the button by testing it against a screen rect built from the
 * BoxCollider.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonInfo
{
	/// <summary>
	/// The button now held by a touch, or null; only the mobile branch of OnMouseDown sets it.
	/// </summary>
	public static GameObject CurrentButton;
	/// <summary>
	/// Set false by a mobile press and set true again by CheckClick, or by a release with no active
	/// press.
	/// </summary>
	public static bool ClickAble = true;
}

public class MxButton : MonoBehaviour
{
	private GameObject							m_button;
	private exSprite							m_buttonSprite;
	private float								m_scaleValue;
	private bool 								m_isButtonClick;
	private bool								m_isClicked;
	private Rect								m_buttonRect;
	private List<System.Action<MxButton> >	m_clickEvents;
	private BoxCollider							m_collider;
	private Transform							m_transform;
	
	/**********************************************************************
	 * Standard Unity messages
	 */
	private void Awake()
	{
		m_button		= gameObject;
		m_buttonSprite	= GetComponent<exSprite>();
		m_clickEvents	= new List<System.Action<MxButton> >();
		m_collider		= collider as BoxCollider;
		m_transform		= transform;

		// The rect is computed 0.1 s after Awake; until then m_buttonRect keeps its default
		// all-zero value.
		Invoke ("getRect", 0.1f);
	}
	
	private void Start()
	{
		m_scaleValue		= 1.0f;
		m_isButtonClick		= false;
		m_isClicked			= false;
	}


	void getRect ()
	{
		// Converts the collider box from world units to screen pixels by scaling with
		// MxUtils.ScreenRatio and offsetting by half the screen, so world origin maps to the
		// screen center. With a ratio of 100 on an 800-wide screen, a left edge at world x -1
		// lands at pixel 300.
		m_buttonRect			= new Rect(	(m_transform.position.x + m_collider.center.x - m_collider.size.x/2)*MxUtils.ScreenRatio + Screen.width/2,
		                                  	(m_transform.position.y + m_collider.center.y - m_collider.size.y/2)*MxUtils.ScreenRatio + Screen.height/2,
		                                  	m_collider.size.x * MxUtils.ScreenRatio,
		                                  	m_collider.size.y * MxUtils.ScreenRatio);
	}
	
	private void Update()
	{
		// Only the current button follows the first touch; a move outside its rect cancels the
		// press.
		if (ButtonInfo.CurrentButton == m_button && Input.touches.Length > 0)
		{
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Moved)
			{
				if (	touch.position.x < m_buttonRect.x || 
				       touch.position.x > m_buttonRect.xMax ||
				       touch.position.y < m_buttonRect.y ||
				       touch.position.y > m_buttonRect.yMax)
				{
					ButtonInfo.CurrentButton = null;
					OnMouseExit();
				}
			}
			else if (touch.phase == TouchPhase.Ended)
			{
				// The end of the touch runs the release path, which fires a click only if the
				// press is still active.
				OnMouseUp();
			}
			else if (touch.phase == TouchPhase.Canceled)
			{
				ButtonInfo.CurrentButton = null;
				OnMouseExit();
			}
		}
	}
	
	/**********************************************************************
	 * Public & Protected methods
	 */
	
	public void AddClickEvent(System.Action<MxButton> p_clickEvent)
	{
		m_clickEvents.Add (p_clickEvent);
	}
	
	/**********************************************************************
	 * Private methods
	 */

	
	private void triggerEvent(List<System.Action<MxButton> > p_events)
	{
		foreach (System.Action<MxButton> callback in p_events)
		{
			callback(this);
		}
	}
	
	/**********************************************************************
	 * Action handlers
	 */
	public void OnMouseDown()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.Android)
		{
			// On mobile, a press is refused while another button is held or a release animation is
			// still running.
			if (ButtonInfo.CurrentButton != null || ButtonInfo.ClickAble == false ) return;
			ButtonInfo.ClickAble = false;
			ButtonInfo.CurrentButton = this.gameObject;
		}
		m_isButtonClick = true;
		ScaleDown();		
	}
	
	private void OnMouseExit()
	{
		// Cancels only an active press; it scales back without marking a click, so CheckClick just
		// re-enables clicking.
		if (m_isButtonClick == true)
		{
			ButtonInfo.CurrentButton = null;
			m_isButtonClick = false;
			ScaleUp();	
		}
	}
	
	private void OnMouseUp()
	{
		ButtonInfo.CurrentButton = null;
		// With no active press there is no release tween to reach CheckClick, so ClickAble is
		// reset directly.
		if (m_isButtonClick == true)
		{
			m_isClicked = true;
			m_isButtonClick = false;
			ScaleUp();
		}
		else ButtonInfo.ClickAble = true;		
	}
	
	
	/**********************************************************************
	 * Internal Action methods
	 */
	private void ScaleDown()
	{
		// Shrinks from the current scale, so a press during a running tween continues from there.
		// ignoretimescale makes it run regardless of Time.timeScale.
		iTween.ValueTo( m_button, iTween.Hash(	"from", m_scaleValue,
		                                      	"to", 0.85f,
		                                      	"time", 0.15f,
		                                      	"onupdate", "UpdateScale",
		                                      	"easetype", "easeoutquart",
		                                      	"ignoretimescale", true));
	}
	
	private void ScaleUp()
	{
		// Always starts from 0.85; when it finishes, iTween calls CheckClick on this object.
		iTween.ValueTo( m_button, iTween.Hash(	"from", 0.85f,
		                                      	"to", 1.0f,
		                                      	"time", 0.15f,
		                                      	"onupdate", "UpdateScale",
		                                      	"oncomplete", "CheckClick",
		                                      	"easetype", "easeoutquart",
		                                      	"ignoretimescale", true));
	}
	
	private void UpdateScale(float p_updatedValue)
	{
		m_scaleValue		= p_updatedValue;
		
		m_buttonSprite.scale= Vector2.one * p_updatedValue;
	}
	

	/// <summary>
	/// Runs at the end of every ScaleUp, on both click and cancel. Only a release flagged in
	/// m_isClicked runs the callbacks, in the order they were added, each receiving this button.
	/// </summary>
	private void CheckClick()
	{
		ButtonInfo.ClickAble = true;
		if (m_isClicked == true)
		{
			m_isClicked = false;
			triggerEvent(m_clickEvents);
		}
	}
}
