/*
 * Moves the player's paddle during play. Each frame a ray cast from the paddle toward the ball
 * decides whether to strike it, and while a touch or mouse press is held the paddle follows the
 * pointer inside fixed table bounds. Outside the play state the paddle is pinned to a fixed start
 * position.
 */
using UnityEngine;

public class MxPlayerController : MonoBehaviour
{
	// オブジェクトの定義
	private GameObject m_goBall;
	private GameObject m_goCamera;
	
	// Game Scriptの定義
	private MxGame m_scriptGame;
	
	// ボール距離
	private float dist;
	
	//-----------------------------------------------------
	// Start is called once before the first execution of Update after the MonoBehaviour is created
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//-----------------------------------------------------
	void Start ()
	{
		// カメラとゲームスクリプトの初期化
		m_goCamera = GameObject.Find("Main Camera");
		m_scriptGame = m_goCamera.GetComponent<MxGame>();
	}
	
	//-----------------------------------------------------
	// Update is called once per frame
	//	Input	: N/A
	//	Output	: N/A
	//	Return	: N/A
	//-----------------------------------------------------
	void Update ()
	{
		if (m_scriptGame.GameState == MxGame.STATE_PLAY)
		{
			// The ball is looked up by name every frame, so an object named "Ball" must exist
			// whenever play is running.
			m_goBall = GameObject.Find("Ball");
			
			// Vector from the paddle to the ball in the XZ plane; it is not normalized, so its
			// length is the distance between their centres.
			Vector3 dir = new Vector3((transform.position.x - m_goBall.transform.position.x) * -1, 0, (transform.position.z - m_goBall.transform.position.z) * -1);
			
			if(Input.GetAxis("Mouse Y") > 0)
			{
				// Reach grows with upward pointer motion and with ball speed. With Mouse Y 0.8 and
				// speed 8 it is 0.35 + 0.1 + 0.1 = 0.55; with no upward motion at speed 8 it is
				// 0.175 + 0.1 = 0.275.
				dist = 0.35f + Input.GetAxis("Mouse Y")/8 + m_goBall.rigidbody.velocity.magnitude/80;
			}
			else
			{
				dist = 0.175f + m_goBall.rigidbody.velocity.magnitude/80;
			}
			
			RaycastHit hit = new RaycastHit();
			Debug.DrawRay(transform.position, dir, Color.green);
			
			if (Physics.Raycast (transform.position, dir, out hit, dist) && hit.collider.gameObject.name == "Ball")
			{
				m_scriptGame.CreateStar(hit.point);
				m_scriptGame.PlayerGlow();
				m_scriptGame.SphereGlow();
				
				// Because dir is not normalized, the impulse also scales with the centre distance:
				// centres 0.3 apart with a ball speed of 6 give a push of 0.3 × 20 = 6.
				m_goBall.rigidbody.AddForce(dir * (m_goBall.rigidbody.velocity.magnitude+14), ForceMode.Impulse);
			}

			if(Input.touchCount > 0 || Input.GetMouseButton(0))
			{
				Screen.showCursor = true;
				
				Vector3 mousePos = m_goCamera.camera.ScreenToWorldPoint(Input.mousePosition);
				
				// 画面外には移動できない
				float mX = mousePos.x;
				float mZ;
				
				transform.position = new Vector3(mX, transform.position.y, transform.position.z);
				
				mZ = mousePos.z + 0.28f;
				transform.position = new Vector3(transform.position.x, transform.position.y, mZ);
				
				// These clamps keep the paddle within the table edges; any x outside 0.048 to
				// 2.388 or z outside 0.156 to 2.017 is pulled back to the nearest limit.
				if(transform.position.x > 2.38799f)
				{
					mX = 2.38799f;
					transform.position = new Vector3(mX, transform.position.y, transform.position.z);
				}
				else if (transform.position.x < 0.04811954f)
				{
					mX = 0.04811954f;
					transform.position = new Vector3(mX, transform.position.y, transform.position.z);
				}
				
				if(transform.position.z > 2.016754f)
				{
					mZ = 2.016754f;
					transform.position = new Vector3(transform.position.x, transform.position.y, mZ);
				}
				else if(transform.position.z < 0.1557412f)
				{
					mZ = 0.1557412f;
					transform.position = new Vector3(transform.position.x, transform.position.y, mZ);
				}
			}
		}
		else
		{
			transform.position = new Vector3(1.20173f, -0.6114149f, 0.06867553f);
		}
	}
}
