/*
 * Blinks this object's alpha with chained iTween fades. StartGlow fades in, and each finished
 * fade-in calls DispearOver to fade out. Each finished fade-out calls DisplayOver, which counts
 * mCur down and fades in again until mCur goes negative. A negative mCur means idle, so StartGlow
 * ignores calls while a blink runs.
 */
using UnityEngine;

public class MXBorderFade : MonoBehaviour
{
	int mCur;
	int mCount = 2;
	void Start ()
	{
		mCount = 2;
		mCur = -1;
	}
	
	void DispearOver ()
	{
		iTween.FadeTo(gameObject,
		              iTween.Hash("alpha", 0.0f, "time", 0.1f, "easetype", iTween.EaseType.easeInOutExpo,
		                          "delay", 0.0f, "oncompletetarget", gameObject, "oncomplete","DisplayOver"));
	}
	void DisplayOver ()
	{
		mCur--;
		if(mCur >= 0)
		{	
			iTween.FadeTo(gameObject,
		              iTween.Hash("alpha", 1.0f, "time", 0.1f, "easetype", iTween.EaseType.easeInOutExpo,
		                          "delay", 0.0f, "oncompletetarget", gameObject, "oncomplete","DispearOver"));
		}
	}
	// Update is called once per frame
	void Update ()
	{
	}
	public void StartGlow()
	{
		if(mCur < 0)
		{
			// With mCount 2, mCur becomes 1 here, then 0 and -1 in DisplayOver, so the object
			// fades in and out twice and ends idle at -1.
			mCur = mCount;
			mCur--;
			iTween.FadeTo(gameObject,
				              iTween.Hash("alpha", 1.0f, "time", 0.1f, "easetype", iTween.EaseType.easeInOutExpo,
				                          "delay", 0, "oncompletetarget", gameObject, "oncomplete","DispearOver"));
		}
	}
}
