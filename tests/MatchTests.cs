/*
 * Plays whole matches through Play, which starts the game, feeds it scripted commands such as
 * touches, waits, collisions, goal triggers and button presses, and logs what the game prints.
 * Each test then checks sprites, alphas, positions, velocities and the counts of printed sound,
 * scene and interstitial lines. Every test begins with Play.Match, so each one starts from a fresh
 * menu-to-match run on the chosen difficulty. Host.Frame steps a single frame, which lets a test
 * predict exact per-frame motion.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	/// <summary>
	/// Glow sprites for the eight border segments, four on the left and four on the right; the
	/// border test indexes them in this order.
	/// </summary>
	private static readonly string[] s_borders = { "BorderLU1Glow", "BorderLT1Glow", "BorderLB1Glow", "BorderLL1Glow", "BorderRU1Glow", "BorderRT1Glow", "BorderRB1Glow", "BorderRL1Glow" };

	/// <summary>
	/// Checks the full 3D distance against 0.001, but the message shows only x and z, the plane the
	/// game moves in.
	/// </summary>
	private static void Near(Vector3 p_expected, Vector3 p_actual)
	{
		Assert.True((p_expected - p_actual).magnitude < 0.001f, "expected (" + p_expected.x + ", " + p_expected.z + "), got (" + p_actual.x + ", " + p_actual.z + ")");
	}

	[Fact]
	public void CountdownShows321ThenPlayStartsWithScores0()
	{
		// The countdown shows a new digit every 0.5 s, and GameState stays -1 until it ends; then
		// it switches to 0 and the score digits read zero.
		Play.Match();
		Assert.Equal("countdown3", Play.Sprite("NumTime"));
		Play.Run("wait 0.5");
		Assert.Equal("countdown2", Play.Sprite("NumTime"));
		Play.Run("wait 0.5");
		Assert.Equal("countdown1", Play.Sprite("NumTime"));
		Assert.Equal(-1, Play.Game.GameState);
		Play.Run("wait 0.5");
		Assert.False(Play.Active("NumTime"));
		Assert.Equal(0, Play.Game.GameState);
		Assert.Equal("num_0", Play.Sprite("Num1"));
		Assert.Equal("num_0", Play.Sprite("Num2"));
	}

	[Fact]
	public void PlayerPaddleFollowsTheFingerInsideItsHalfAndSitsAtStartOutsidePlay()
	{
		Play.Match();
		// The touch comes during the countdown, so the paddle should still be at its start
		// position rather than under the finger.
		Play.Run("touch 200 300", "wait 0.5");
		GameObject t_paddle = GameObject.Find("Player(Clone)");
		Near(new Vector3(1.20173f, -0.6114149f, 0.06867553f), t_paddle.transform.position);
		// By now play has begun, so the paddle has moved to follow the same touch.
		Play.Run("wait 1.5");
		Near(new Vector3(0.425f, -0.6114149f, 1.083125f), t_paddle.transform.position);
		// A touch in the screen's far corner leaves the paddle held at the edge of its own half.
		Play.Run("touch 0 1280", "wait 0.1");
		Near(new Vector3(0.04811954f, -0.6114149f, 2.016754f), t_paddle.transform.position);
	}

	[Fact]
	public void PlayerStrikesTheBallInReachAndReachGrowsWithUpwardMotion()
	{
		Play.Match();
		// A still finger near the ball does not strike it; moving the finger slightly in the next
		// step extends the reach enough to hit.
		Play.Run("wait 2", "touch 362 368", "wait 0.5");
		Assert.Equal(0, Play.Ball.rigidbody.velocity.magnitude);
		Play.Run("touch 362 378", "wait 0.1");
		Assert.True(Play.Ball.rigidbody.velocity.z > 0);
		Assert.Equal(1, Play.Count("PlayOneShot hit"));
		// A strike makes exactly one star in Container, lights the player and ball sprites, and
		// leaves the AI sprite dark.
		Assert.Equal(1, GameObject.Find("Container").transform.childCount);
		Assert.True(Play.Alpha("PlayerSprite2") > 0 && Play.Alpha("BallSprite2") > 0 && Play.Alpha("AISprite2") == 0);
	}

	[Fact]
	public void AIFollowsTheBallAtTheDifficultysSpeedAndStrikesItInReach()
	{
		// Each difficulty is paired with the AI speed it should use. Play.Match restarts the game
		// on every pass.
		foreach (var (t_button, t_speed) in new[] { ("BtnEasyMode", 1.75f), ("BtnNormalMode", 3f), ("BtnHardMode", 4f) })
		{
			Play.Match(t_button);
			Play.Run("wait 2");
			Play.Ball.transform.position = new Vector3(0.5f, -0.6453364f, 3.5f);
			GameObject t_ai = GameObject.Find("AI(Clone)");
			Vector3 t_from = t_ai.transform.position;
			Host.Frame();
			// In one frame the AI covers speed/60 of the way to the ball. On hard, for example,
			// 4/60 ≈ 0.067 of the gap.
			Near(Vector3.Lerp(t_from, new Vector3(0.5f, t_from.y, 3.5f), t_speed / 60), t_ai.transform.position);
			Assert.Equal(0, Play.Ball.rigidbody.velocity.magnitude);
		}
		// After the loop the match is on hard. Frames are stepped, up to 60, until the AI has
		// reached the ball and struck it.
		for (int i = 0; i < 60 && Play.Ball.rigidbody.velocity.magnitude == 0; i++) Host.Frame();
		Play.Run("wait 0.05");
		Assert.True(Play.Ball.rigidbody.velocity.magnitude > 0 && Play.Alpha("AISprite2") > 0);
		Assert.NotEqual(0, GameObject.Find("Container").transform.childCount);
	}

	[Fact]
	public void EachBorderSegmentGlowsWhereTheBallTouchesIt()
	{
		Play.Match();
		Play.Run("wait 2");
		// Wall hit z values; with x at 0.5 for the first four segments and 2 for the last four,
		// each pass hits one segment.
		float[] t_zs = { 5.2f, 3f, -0.3f, 1f };
		// Twice round: a glow that has blinked can start again.
		for (int i = 0; i < 16; i++)
		{
			// For i = 5, for example, the hit is at x 2, z 3, and only BorderRT1Glow should light.
			Play.Run("collide Wall " + (i % 8 < 4 ? "0.5 " : "2 ") + t_zs[i % 4], "wait 0.05");
			Assert.Equal(new[] { s_borders[i % 8] }, s_borders.Where(p_name => Play.Alpha(p_name) > 0));
			Play.Run("wait 0.5");
			// Half a second later the glow has faded back to zero.
			Assert.Equal(0, Play.Alpha(s_borders[i % 8]));
		}
	}

	[Fact]
	public void BallCollisionMakesStarsAndGlowsAndTheBallIsCappedAndKeptOnTheTable()
	{
		Play.Match();
		Play.Run("wait 2");
		Rigidbody t_body = Play.Ball.rigidbody;
		t_body.velocity = new Vector3(0, 0, 3);
		Play.Run("collide Wall 1.36 1.8145", "wait 0.05");
		// Hitting this wall reverses the ball's travel into negative x and lights the ball and the
		// BorderRL1Glow segment.
		Assert.True(t_body.velocity.x < -2.9f && Play.Alpha("BallSprite2") > 0 && Play.Alpha("BorderRL1Glow") > 0);
		for (int i = 0; i < 6; i++) Play.Run("collide Wall 1.36 1.8145");
		// Six more hits give seven hit sounds in all, but Container holds five stars.
		Assert.Equal(5, GameObject.Find("Container").transform.childCount);
		Assert.Equal(7, Play.Count("PlayOneShot hit"));

		// The ball is placed off the table at too high a speed. One frame later its speed is
		// capped at 9.5, and it sits back on the table, shifted 9.5/60 along x.
		t_body.velocity = new Vector3(20, 0, 0);
		Play.Ball.transform.position = new Vector3(5, -0.6453364f, -3);
		Host.Frame();
		Assert.Equal(9.5f, t_body.velocity.magnitude, 3);
		Near(new Vector3(2.936017f + 9.5f / 60, -0.6453364f, -0.4789305f), Play.Ball.transform.position);
	}

	[Fact]
	public void AGoalScoresShowsItsTitleAndRestartsWithTheBallOnTheConcedingSide()
	{
		Play.Match();
		// The goal into CubeAI raises Num1 to 1, shows the goal_ai title, plays inhole once and
		// resets the ball.
		Play.Run("wait 2", "trigger CubeAI", "wait 0.9");
		Assert.Equal("num_1", Play.Sprite("Num1"));
		Assert.Equal("goal_ai", Play.Sprite("GameResult"));
		Assert.Equal(0.005f, Host.Named("GameResult").transform.localScale.x, 5);
		Near(new Vector3(1.20771f, -0.6453364f, 1.814541f), Play.Ball.transform.position);
		Assert.Equal(1, Play.Count("PlayOneShot inhole"));
		// After another 1.8 s the title is hidden, its scale has shrunk, and a new countdown has
		// begun.
		Play.Run("wait 1.8");
		Assert.False(Play.Active("GameResult"));
		Assert.Equal("countdown3", Play.Sprite("NumTime"));
		Assert.Equal(0.00005f, Host.Named("GameResult").transform.localScale.x, 6);
		// A goal into CubePlayer raises Num2 instead and puts the ball back at a different z.
		Play.Run("wait 1.6", "trigger CubePlayer", "wait 0.1");
		Assert.Equal("num_1", Play.Sprite("Num2"));
		Assert.Equal("goal_player", Play.Sprite("GameResult"));
		Near(new Vector3(1.20771f, -0.6453364f, 2.984283f), Play.Ball.transform.position);
	}

	[Fact]
	public void GameOverAtMaxScoreShowsTheLoseTitleAndOneInterstitialAndBackDoesNotPauseIt()
	{
		Play.Match();
		Play.Run("wait 2");
		// Seven AI goals, with five seconds allowed for each restart, end the match as a loss
		// (GameState 3).
		for (int i = 0; i < 7; i++) Play.Run("trigger CubeAI", "wait 5");
		// Back after the game is over leaves the lose screen up and shows no resume button; only
		// one interstitial is logged.
		Play.Run("back", "wait 0.2");
		Assert.Equal(3, Play.Game.GameState);
		Assert.Equal(1, Play.Count("PlayOneShot lose"));
		Assert.True(Play.Active("Back") && Play.Active("BtnMenu") && Play.Active("BtnReplay") && Play.Active("TitleLose"));
		Assert.False(Play.Active("TitleWin") || Play.Active("BtnResume"));
		Assert.Equal(1, Play.Lines.Count(p_l => p_l.StartsWith("Interstitial ")));
	}

	[Fact]
	public void ReplayResetsTheScoresAndAWonMatchShowsTheWinTitleAndAnotherInterstitial()
	{
		Play.Match();
		Play.Run("wait 2");
		for (int i = 0; i < 7; i++) Play.Run("trigger CubeAI", "wait 5");
		// Replay clears the scores and end screen and starts a new countdown.
		Play.Run("down BtnReplay", "up BtnReplay", "wait 0.3");
		Assert.Equal("num_0", Play.Sprite("Num1"));
		Assert.Equal("countdown3", Play.Sprite("NumTime"));
		Assert.False(Play.Active("BtnReplay") || Play.Active("BtnMenu") || Play.Active("TitleLose") || Play.Active("Back"));
		Play.Run("wait 1.5");
		// A won match adds a second interstitial line to the log, one for each finished match.
		for (int i = 0; i < 7; i++) Play.Run("trigger CubePlayer", "wait 5");
		Assert.True(Play.Active("TitleWin") && !Play.Active("TitleLose"));
		Assert.Equal(1, Play.Count("PlayOneShot win"));
		Assert.Equal(2, Play.Lines.Count(p_l => p_l.StartsWith("Interstitial ")));
	}

	[Fact]
	public void PauseButtonShowsThePauseUIAndFreezesTheBall()
	{
		Play.Match();
		Play.Run("wait 2");
		// Giving the ball a velocity before pausing shows that the pause really holds it still.
		Play.Ball.rigidbody.velocity = new Vector3(1, 0, 0);
		Play.Run("down BtnPause", "up BtnPause", "wait 0.3");
		Assert.True(Play.Active("TitlePause") && Play.Active("BtnMenu") && Play.Active("BtnResume") && Play.Active("Back"));
		Assert.False(Play.Active("BtnReplay"));
		Assert.Equal(1, Play.Game.GameState);
		Vector3 t_at = Play.Ball.transform.position;
		Play.Run("wait 1");
		Near(t_at, Play.Ball.transform.position);
	}

	[Fact]
	public void BackKeyPausesOnlyInPlayAndResumeGoesOnWithTheSavedVelocityAfterTheCountdown()
	{
		Play.Match();
		// Back during the countdown does nothing; the game still reaches play (GameState 0)
		// without a pause screen.
		Play.Run("back", "wait 2");
		Assert.False(Play.Active("TitlePause"));
		Assert.Equal(0, Play.Game.GameState);
		int t_clicks = Play.Count("PlayOneShot button");
		Play.Ball.rigidbody.velocity = new Vector3(1, 0, 0.5f);
		// Back during play pauses just like the pause button, with one extra button click.
		Play.Run("back", "wait 0.3");
		Assert.Equal(t_clicks + 1, Play.Count("PlayOneShot button"));
		Assert.True(Play.Active("TitlePause") && Play.Active("BtnResume"));
		Vector3 t_at = Play.Ball.transform.position;
		// Resume hides the pause UI and runs a countdown with the ball still frozen. Once play
		// restarts, the saved velocity (1, 0, 0.5) is restored and the ball moves on in x.
		Play.Run("down BtnResume", "up BtnResume", "wait 0.3");
		Assert.False(Play.Active("TitlePause") || Play.Active("BtnResume") || Play.Active("Back"));
		Assert.Equal("countdown3", Play.Sprite("NumTime"));
		Near(t_at, Play.Ball.transform.position);
		Play.Run("wait 1.5");
		Assert.Equal(0, Play.Game.GameState);
		Near(new Vector3(1, 0, 0.5f), Play.Ball.rigidbody.velocity);
		Assert.True(Play.Ball.transform.position.x > t_at.x);
	}

	[Fact]
	public void MenuReturnsToTheMainMenuWithoutRestartingMusicOrReloadingClips()
	{
		Play.Match();
		// Leaving through pause and Menu loads MainMenu again, but bgm has been started only once
		// and the clip list still holds six names.
		Play.Run("wait 2", "down BtnPause", "up BtnPause", "wait 0.3", "down BtnMenu", "up BtnMenu", "wait 0.3");
		Assert.Equal("LoadLevel MainMenu", Play.Lines.Last(p_l => p_l.StartsWith("LoadLevel")));
		Assert.Equal(1, Play.Count("Play bgm loop"));
		Assert.Equal(6, Play.Field<System.Collections.Generic.List<string>>(MxAudioManager.Instance, "m_audioList").Count);
	}
}
