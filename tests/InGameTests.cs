/*
 * Drives in-game systems frame by frame on a level built by Level: buffs counting down in scaled
 * time and their HUD icons, slow motion and its effect on audio pitch, pausing, and camera
 * turning, recoil and field of view. Level stores the GameMaster's BuffManager and
 * SlowMotionManager, the player, the pivot chain and the camera in fields that each fact then
 * drives and reads.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// In-game systems: pause, buffs and their icons, slow motion, camera control.
/// </summary>
public class InGameTests : GameTest {
	GameMaster gm;
	BuffManager buffs;
	SlowMotionManager slow;
	PlayerManager player;
	AudioSource mouth;
	CameraManager cams;
	Transform pivotX, pivotY;
	Camera cam;
	FpsCamera fps;

	/// <summary>A level as its scene holds it: the Match, GameMaster, the player with the camera rig under it.</summary>
	void Level(DeviceType device = DeviceType.Handheld, System.Action<GameObject> setUp = null) {
		// The camera hangs under OtsPivotX under OtsPivotY, so yaw lands on pivotY and pitch on
		// pivotX; CameraManager gets both pivots once the rig exists. The default handheld device
		// type is what the touch-pad fact relies on.
		EngineHost.deviceType = device;
		Match(setUp);
		GameObject master = Go("GameMaster", null, "GameMaster");
		gm = master.AddComponent<GameMaster>();
		buffs = master.AddComponent<BuffManager>();
		slow = master.AddComponent<SlowMotionManager>();
		GameObject p = Go("Player", null, "Player");
		player = p.AddComponent<PlayerManager>();
		p.AddComponent<PlayerBehaviour>();
		GameObject fx = Go("Effects", p);
		mouth = fx.AddComponent<AudioSource>();
		fx.AddComponent<PlayerEffectsManager>().mouthAudioSource = mouth;
		pivotY = Go("OtsPivotY", p).transform;
		pivotX = Go("OtsPivotX", pivotY.gameObject).transform;
		GameObject c = Go("Main Camera", pivotX.gameObject, "MainCamera");
		cam = c.AddComponent<Camera>();
		fps = c.AddComponent<FpsCamera>();
		cams = p.AddComponent<CameraManager>();
		cams.otsPivotX = pivotX;
		cams.otsPivotY = pivotY;
	}

	/// <summary>
	/// Sets mouse position and buttons, then steps one frame of 1/30 second.
	/// </summary>
	static void Mouse(float x, float y, bool left, bool right = false) {
		EngineHost.SetMouse(new Vector3(x, y, 0), left, right);
		EngineHost.Frame(1 / 30f);
	}

	/// <summary>
	/// Folds a 0 to 360 Euler angle to -180 to 180, so 359.2 reads as -0.8.
	/// </summary>
	static float Angle(float euler) {
		return euler > 180 ? euler - 360 : euler;
	}

	/// <summary>
	/// No buff reads -100 percent. An accuracy buff halves InAccuracy; at half time scale, 30
	/// frames leave 35 to 55 percent, and 45 more end it, InAccuracy back to 1 and percent 0. A
	/// score buff sets Score 2 and starts at 90 percent.
	/// </summary>
	[Fact]
	public void BuffCountsDownInScaledTimeThenEnds() {
		Level();
		Frames(1);
		Assert.Equal(-100f, buffs.GetBuffPercentTime(SupportBoxType.accuracy));
		buffs.StartBuff(SupportBoxType.accuracy, 2, 1);
		Assert.Equal(0.5f, buffs.InAccuracy);
		slow.SetScaleNow(0.5f, false);
		Frames(30);
		Assert.InRange(buffs.GetBuffPercentTime(SupportBoxType.accuracy), 35f, 55f);
		Frames(45);
		Assert.Equal(1f, buffs.InAccuracy);
		Assert.Equal(0f, buffs.GetBuffPercentTime(SupportBoxType.accuracy));
		buffs.StartBuff(SupportBoxType.score, 2, 1);
		Assert.Equal(2f, buffs.Score);
		Assert.Equal(90f, buffs.GetBuffPercentTime(SupportBoxType.score), 3);
	}

	/// <summary>
	/// A second damage buff replaces the first, Damage reading 3; while IsGame is false the percent
	/// left holds still over 90 frames, and once the game resumes the buff ends within 40 frames,
	/// Damage back to 1.
	/// </summary>
	[Fact]
	public void NewBuffReplacesTheOldAndWaitsOutsideTheGame() {
		Level();
		Frames(1);
		buffs.StartBuff(SupportBoxType.damage, 2, 10);
		Frames(30);
		buffs.StartBuff(SupportBoxType.damage, 3, 2);
		Assert.Equal(3f, buffs.Damage);
		Frames(30);
		float left = buffs.GetBuffPercentTime(SupportBoxType.damage);
		Assert.InRange(left, 40f, 65f);
		gm.IsGame = false;
		Frames(90);
		Assert.Equal(left, buffs.GetBuffPercentTime(SupportBoxType.damage));
		gm.IsGame = true;
		Frames(40);
		Assert.Equal(1f, buffs.Damage);
	}

	/// <summary>A buff icon as the HUD prefab holds it: fill sprite, a pulsing frame, the scale-out tween.</summary>
	GameObject Icon(GameObject statuses, SupportBoxType type, float x) {
		// Every tween and the UIPlayTween start disabled, so any pulse or flattening of y to 0
		// over 0.5 seen later was started by the status scripts.
		GameObject icon = Go("Status", statuses);
		icon.transform.localPosition = new Vector3(x, 0, 0);
		Go("SupportSprite", icon).AddComponent<UISprite>();
		GameObject frame = Go("Frame", icon);
		frame.AddComponent<UISprite>();
		TweenAlpha pulse = frame.AddComponent<TweenAlpha>();
		pulse.style = UITweener.Style.PingPong;
		pulse.enabled = false;
		UIPlayTween play = icon.AddComponent<UIPlayTween>();
		play.tweenTarget = frame;
		play.enabled = false;
		TweenScale scale = icon.AddComponent<TweenScale>();
		scale.to = new Vector3(1, 0, 1);
		scale.duration = 0.5f;
		scale.enabled = false;
		NGuiSupportDroneStatus status = icon.AddComponent<NGuiSupportDroneStatus>();
		status.Type = type;
		status.SetSprite(type);
		return icon;
	}

	/// <summary>
	/// The short accuracy icon's fill is 0.5 to 0.7 after 12 frames and its frame pulses by frame
	/// 23; once it ends the icon is destroyed and the regen icon slides from x 100 to 0. Sprite
	/// names are checked per type, damage sharing "accuracy".
	/// </summary>
	[Fact]
	public void BuffIconShowsTimeLeftWarnsAndMakesRoom() {
		Level();
		GameObject statuses = Go("SupportStatuses");
		statuses.AddComponent<NGuiSupportDroneStatuses>();
		Frames(1);
		buffs.StartBuff(SupportBoxType.accuracy, 2, 1);
		buffs.StartBuff(SupportBoxType.regen, 2, 10);
		GameObject first = Icon(statuses, SupportBoxType.accuracy, 0);
		GameObject second = Icon(statuses, SupportBoxType.regen, 100);
		UISprite fill = first.transform.Find("SupportSprite").GetComponent<UISprite>();
		TweenAlpha pulse = first.transform.Find("Frame").GetComponent<TweenAlpha>();
		Frames(12);
		Assert.InRange(fill.fillAmount, 0.5f, 0.7f);
		Assert.False(pulse.enabled);
		Frames(11);
		Assert.True(pulse.enabled);
		Assert.Equal(Vector3.one, first.transform.localScale);
		Frames(50);
		Assert.True(first == null);
		Assert.Equal(Vector3.zero, second.transform.localPosition);
		Assert.Equal("health", second.transform.Find("SupportSprite").GetComponent<UISprite>().spriteName);

		NGuiSupportDroneStatus status = second.GetComponent<NGuiSupportDroneStatus>();
		foreach ((SupportBoxType type, string name) in new[] { (SupportBoxType.fireRate, "firerite"), (SupportBoxType.reload, "reloading"), (SupportBoxType.damage, "accuracy") }) {
			status.SetSprite(type);
			Assert.All(second.GetComponentsInChildren<UISprite>(), s => Assert.Equal(name, s.spriteName));
		}
	}

	/// <summary>
	/// SetScaleNow with true sets time scale 0.5, fixedDeltaTime 0.5/30 and the shot's pitch 0.5,
	/// leaving the Sniper source, mouth and voice at 1. MoveTowardsScale with false reaches 0.55
	/// after 8 frames and 0.2 after 20 more, pitch staying 1.
	/// </summary>
	[Fact]
	public void SlowMotionScalesTimeAndSoundsButNotVoices() {
		Level();
		AudioSource shot = Go("Shot").AddComponent<AudioSource>();
		AudioSource sniper = Go("Sniper").AddComponent<AudioSource>();
		AudioSource voice = MusicManager.Instance.VoiceAudioSource;
		Frames(1);
		slow.SetScaleNow(0.5f, true);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(0.5f / 30, Time.fixedDeltaTime, 5);
		Assert.Equal(new[] { 0.5f, 1, 1, 1 }, new[] { shot.pitch, sniper.pitch, mouth.pitch, voice.pitch });
		slow.ResetTimeScale();
		Assert.Equal(1f, shot.pitch);
		slow.MoveTowardsScale(0.2f, 0.05f, false);
		Frames(8);
		Assert.Equal(0.55f, Time.timeScale, 3);
		Frames(20);
		Assert.Equal(0.2f, Time.timeScale);
		Assert.Equal(1f, shot.pitch);
	}

	/// <summary>
	/// PingPongScale dips to 0.2 and returns to 1. ReturnToNormal called while paused holds 0.2
	/// through 300 frames; the second PauseGame call unpauses and 1 returns within 10 frames. A
	/// later ping-pong still completes.
	/// </summary>
	[Fact]
	public void PingPongHoldsWhilePausedAndReturnsToNormal() {
		Level();
		Frames(1);
		slow.PingPongScale(0.2f, 0.1f, 0.1f, 1f, false);
		Frames(12);
		Assert.Equal(0.2f, Time.timeScale);
		Frames(160);
		Assert.Equal(1f, Time.timeScale);

		slow.PingPongScale(0.2f, 0.1f, 0.1f, 1f, false);
		Frames(40);
		gm.PauseGame();
		slow.ReturnToNormal();
		Frames(300);
		Assert.Equal(0.2f, Time.timeScale);
		gm.PauseGame();
		Frames(10);
		Assert.Equal(1f, Time.timeScale);

		slow.PingPongScale(0.2f, 0.1f, 0.1f, 1f, false);
		Frames(180);
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// Desktop, sensitivity 1, right button held: a drag of +300 x and -300 y yields yaw 2, pitch 1
	/// and swipe z -4.5; ResetPivotRotation zeroes the yaw pivot.
	/// </summary>
	[Fact]
	public void MouseTurnsTheView() {
		SensitivityManager.Instance.Sensitivity = 1;
		Level(DeviceType.Desktop);
		Frames(1);
		Mouse(480, 320, false, true);
		Mouse(780, 20, false, true);
		Assert.Equal(2f, Angle(pivotY.localEulerAngles.y), 3);
		Assert.Equal(1f, Angle(pivotX.localEulerAngles.x), 3);
		Assert.Equal(-4.5f, cams.GetSwipeRotation().z, 3);
		cams.ResetPivotRotation();
		Assert.Equal(Quaternion.identity, pivotY.localRotation);
	}

	/// <summary>
	/// Handheld, left button as touch: 10 pixels right gives 100/3 degrees of yaw; further drags
	/// stop yaw at 45 and 315 (-45) and pitch at 330 (-30) and 30.
	/// </summary>
	[Fact]
	public void TouchPadTurnsWithinTheLimits() {
		SensitivityManager.Instance.Sensitivity = 1;
		Level();
		Frames(1);
		Mouse(100, 100, true);
		Mouse(110, 100, true);
		Assert.Equal(100 / 3f, pivotY.localEulerAngles.y, 3);
		Mouse(140, 140, true);
		Assert.Equal(45f, pivotY.localEulerAngles.y, 3);
		Assert.Equal(330f, pivotX.localEulerAngles.x, 3);
		Mouse(80, 60, true);
		Assert.Equal(315f, pivotY.localEulerAngles.y, 3);
		Assert.Equal(30f, pivotX.localEulerAngles.x, 3);
	}

	/// <summary>
	/// One frame of recoil pitches up 0.8 and sixty frames later it still lies within 0.2 of that;
	/// aiming makes the kick 0.64, which is 0.8 of the unaimed one, and StopRecoil leaves it there.
	/// </summary>
	[Fact]
	public void RecoilKicksLessWhileAimingAndSettles() {
		Level();
		Frames(1);
		cams.SetRecoil(10, 0.1f);
		Frames(1);
		Assert.Equal(-0.8f, Angle(pivotX.localEulerAngles.x), 3);
		Frames(60);
		Assert.InRange(Angle(pivotX.localEulerAngles.x), -0.8f, -0.6f);
		cams.ResetPivotRotation();
		player.IsAiming = true;
		cams.SetRecoil(10, 0.1f);
		Frames(1);
		cams.StopRecoil();
		Frames(5);
		Assert.Equal(-0.64f, Angle(pivotX.localEulerAngles.x), 3);
	}

	/// <summary>
	/// Field of view reads 56.5 after one frame and rests at 50 by frame 21, then eases to 13 for
	/// aim4x, which also sets the target offset.
	/// </summary>
	[Fact]
	public void FpsCameraEasesTheFieldOfViewToTheAimLevel() {
		Level();
		Frames(1);
		Assert.Equal(56.5f, cam.fieldOfView, 3);
		Frames(20);
		Assert.Equal(50f, cam.fieldOfView);
		fps.CameraFOVTarget = CameraFOVs.aim4x;
		Frames(20);
		Assert.Equal(13f, cam.fieldOfView);
		Assert.Equal(new Vector3(0.81f, 0, 1.14f), fps.TargetOffset);
	}
}
