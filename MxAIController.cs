/*
 * Moves the AI paddle toward the ball during play and hits the ball when it comes within a reach
 * that grows with ball speed. The difficulty stored in PlayerPrefs sets m_speed, which is both the
 * lerp rate and part of the hit force. Outside play the paddle snaps back to its start position.
 */
using UnityEngine;

public class MxAIController : MonoBehaviour
{
		private MxGame m_scriptGame;
		private GameObject m_goBall;
		private float m_dist;
		private float m_speed;

		public void Start ()
		{
				m_scriptGame = GameObject.Find ("Main Camera").GetComponent<MxGame> ();
				m_goBall = GameObject.Find ("Ball");
				// If the stored value matches none of the three strings, m_speed stays 0, so the
				// paddle never moves and a hit adds only the ball's speed plus 10.
				if (PlayerPrefs.GetString ("difficult") == "easy") {
						m_speed = 1.75f;
				}

				if (PlayerPrefs.GetString ("difficult") == "medium") {
						m_speed = 3;
				}
		
				if (PlayerPrefs.GetString ("difficult") == "hard") {
						m_speed = 4.0f;
				}
		}
	
		public void Update ()
		{
				if (m_scriptGame.GameState == MxGame.STATE_PLAY) {
						float tzDest;
						float txDest;
			
						// The ball's z picks one of three zones. Below the first bound the paddle
						// holds its back z and tracks a scaled ball x. Beyond the far bound it
						// returns to its start x. In between it follows the ball directly.
						if (m_goBall.transform.position.z < 2.501352f) {
								tzDest = 4.753047f;
								txDest = 0.7197867f + m_goBall.transform.position.x * 0.7819729f / 1.87f;
						} else if (m_goBall.transform.position.z > 4.687748f) {
								txDest = 1.20173f;
								tzDest = 4.687748f;
						} else {
								tzDest = m_goBall.transform.position.z;
								txDest = m_goBall.transform.position.x;
						}

						Vector3 destPos = new Vector3 (txDest, this.transform.position.y, tzDest);
						// The lerp fraction is m_speed * deltaTime, so on medium at 60 fps the
						// paddle closes 3/60 = 5% of the remaining gap each frame.
						this.transform.position = Vector3.Lerp (this.transform.position, destPos, m_speed * Time.deltaTime);

						if (m_goBall.transform.position.z > 2.622087f) {
								// A ball moving at 6 units/s gives a reach of 0.35 + 0.1 = 0.45
								// beyond the z bound, and 0.275 otherwise.
								m_dist = 0.35f + m_goBall.rigidbody.velocity.magnitude / 60.0f;
						} else {
								m_dist = 0.175f + m_goBall.rigidbody.velocity.magnitude / 60.0f;
						}
		
						// This vector points from the paddle to the ball in the horizontal plane
						// and is not normalized, so its length equals the distance. It serves as
						// both the ray direction and the push direction, so a farther ball gets a
						// larger push.
						Vector3 ray = new Vector3 ((this.transform.position.x - m_goBall.transform.position.x) * (-1.0f), 0, (this.transform.position.z - m_goBall.transform.position.z) * (-1.0f));
	
						RaycastHit hit;
						if (Physics.Raycast (this.transform.position, ray, out hit, m_dist) && hit.collider.gameObject.name == "Ball") {
								m_scriptGame.CreateStar (hit.point);
								m_scriptGame.AiGlow ();
								m_scriptGame.SphereGlow ();
								m_goBall.rigidbody.AddForce (ray * (m_goBall.rigidbody.velocity.magnitude + (m_speed + 10)), ForceMode.VelocityChange);
						}
				}
		
				else
		    this.transform.position = new Vector3 (1.20173f, -0.6114149f, 4.753047f);
			
		}
}
