/*
 * Static helpers that turn a vector into a direction angle and give a screen scale factor.
 */
using UnityEngine;

public class MxUtils
{
	//-----------------------------------------------------
	// 入力された２次元ベクトルから、角度（0～360 : x軸が0）に変換して返す。
	//	Input	: p_v:ベクトルデータ
	//	Output	: N/A
	//	Return	: float型の角度
	//-----------------------------------------------------
	public static float Vector2Angle(Vector2 p_v)
	{
		float t_angle = Mathf.Atan2(p_v.y, p_v.x) * 180.0f / Mathf.PI;

		// Atan2 returns -180 to 180, so negative angles are wrapped: (0, -1) gives -90, which
		// becomes 270.
		if (t_angle < 0.0f)
		{
			t_angle += 360.0f;
		}

		return t_angle;
	}
	
	private static bool m_isSetScreen = false;	///< 画面サイズの情報を取得済みフラグ
	private static float m_screenRatio;			///< スクリーンの基準サイズ情報

	public static float ScreenRatio
	{
		get 
		{
			if (m_isSetScreen == false)
			{
				// Uses the shorter screen side over 768, so a 1280×720 screen gives 720 / 768 =
				// 0.9375.
				if (Screen.width > Screen.height)
				{
					m_screenRatio = Screen.height / 768f;
				}
				else
				{
					m_screenRatio = Screen.width / 768f;
				}
			}
			return m_screenRatio;
		}
	}
}
