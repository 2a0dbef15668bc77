/*
 * Drives the ball. Every collision triggers the star, border and sphere glow effects. Goal
 * triggers from the two goal cubes are recorded here and, during play, turned into score calls and
 * ball resets. Each frame during play the ball's speed is capped and its position clamped to a box
 * around the field.
 */
using UnityEngine;

public class MxBall : MonoBehaviour
{
		private bool m_ai;
		private bool m_player;
		private MxGame m_scriptGame;
		
		public void Start ()
		{
				this.rigidbody.velocity = new Vector3 (0.0f, 0.0f, 0.0f);
				this.transform.position = new Vector3 (1.20771f, -0.6453364f, 1.814541f);
				m_scriptGame = GameObject.Find ("Main Camera").GetComponent<MxGame> ();
		}
	
		public void OnCollisionEnter (Collision p_collision)
		{
				// Only the first contact point is used for the effects, even when the collision
				// reports several.
				Vector3 pos = p_collision.contacts [0].point;
				m_scriptGame.CreateStar (pos);
				m_scriptGame.BorderGlow (pos);
				m_scriptGame.SphereGlow ();
		}
	
		/// <summary>
		/// Only flags are set here. Scoring happens in Update and only while in play, so a goal
		/// entered in another state is counted once play resumes.
		/// </summary>
		public void OnTriggerEnter (Collider p_other)
		{
				if (p_other.collider.gameObject.name == "CubeAI") {
			
						m_ai = true;
				}
		
				if (p_other.collider.gameObject.name == "CubePlayer") {
			
						m_player = true;
				}
		}
	
		public void Update ()
		{
				if (m_scriptGame.GameState == MxGame.STATE_PLAY) {
						if (m_ai) {
								m_scriptGame.AddAiGoal ();
								this.rigidbody.velocity = new Vector3 (0.0f, 0.0f, 0.0f);
				
								// The ball restarts at z 1.81 after a CubeAI goal and at z 2.98
								// after a CubePlayer goal.
								this.transform.position = new Vector3 (1.20771f, -0.6453364f, 1.814541f);
								m_ai = false;
								/// Goal AI
						}
			
						if (m_player) {
								m_scriptGame.AddPlayGoal ();
								this.rigidbody.velocity = new Vector3 (0.0f, 0.0f, 0.0f);
				
								this.transform.position = new Vector3 (1.20771f, -0.6453364f, 2.984283f);
								m_player = false;
								/// Goal Player
						}
			
						// The cap keeps the direction: a velocity of (12, 0, 16), magnitude 20,
						// becomes (5.7, 0, 7.6).
						if (this.rigidbody.velocity.magnitude > 9.5f) {
								this.rigidbody.velocity = this.rigidbody.velocity.normalized * 9.5f;
						}

						// These clamps run after any goal reset, keeping z within [-0.479, 5.379]
						// and x within [-0.496, 2.936].
						if (this.transform.position.z < -0.4789305f) {
								this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, -0.4789305f);
						}

						if (this.transform.position.z > 5.379177f) {
								this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, 5.379177f);
						}

						if (this.transform.position.x < -0.4959006f) {
								this.transform.position = new Vector3 (-0.4959006f, this.transform.position.y, this.transform.position.z);
						}

						if (this.transform.position.x > 2.936017f) {
								this.transform.position = new Vector3 (2.936017f, this.transform.position.y, this.transform.position.z);
						}
				}
		}
}
