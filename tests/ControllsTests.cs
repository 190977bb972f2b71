/*
 * Tests of Controlls against the scene that Program.BuildLevel builds: StartLevel loads a fresh
 * level, Press sends a button's message to GameController, and the tests set GameManager fields
 * directly, then step frames with Host.Run and check objects, flags, sounds and PlayerPrefs.
 * GameManager.Instance, Host.scene, Time and PlayerPrefs are static and shared by every test. Time
 * moves in frames of Host.frameTime, so a one-second run is 50 frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives Controlls in the example's level scene: buttons pressed by name, GameManager fields set as the menu
/// and the level's triggers set them, frames stepped by the engine stand-in.
/// </summary>
public class ControllsTests
{
	private static readonly string[] prompts = { "Tacc", "Tbrake", "TMeter", "TSteering", "TEControls", "TSettings", "TBars", "TTransmission", "TArrow" };

	/// <summary>
	/// The first frame loads level 1, replacing whatever scene an earlier test left; the second
	/// runs the new Controlls' Start and a first Update. PlayerPrefs and Time.timeScale are not
	/// reset here.
	/// </summary>
	private static Controlls StartLevel(int level, int mode = 0)
	{
		GameManager.Instance = new GameManager { currentLevel = level, selectedMode = mode };
		Program.Register();
		Application.LoadLevel(1);
		Host.Run(2 * Host.frameTime);
		return Obj("GameController").GetComponent<Controlls>();
	}

	private static GameObject Obj(string name)
	{
		// Searches inactive objects too, unlike GameObject.Find, and throws if the name is absent.
		return Host.scene.First(obj => obj.name == name);
	}

	private static bool Active(string name)
	{
		return Obj(name).activeSelf;
	}

	private static void Press(string button, object value = null)
	{
		// The value reaches the method only if it takes a parameter; a button with no receiver
		// throws.
		Obj("GameController").SendMessage(button, value);
	}

	[Theory]
	[InlineData(1, 3f)]
	[InlineData(10, 12f)]
	public void LevelStartShowsOnlyItsLevelAndRunsTheTimer(int level, float childs)
	{
		// FirstTime is set to 0 so the test can see the level start write 2.
		PlayerPrefs.SetInt("FirstTime", 0);
		Controlls controlls = StartLevel(level, 2);
		Assert.DoesNotContain(prompts, Active);
		Assert.Equal(230f / childs, GameManager.Instance.life);
		Assert.Equal(2f / childs, GameManager.Instance.vanMove);
		Assert.Equal(new[] { "Level" + level }, controlls.LevelsArry.Where(obj => obj.activeSelf).Select(obj => obj.name));
		Assert.Equal(2, PlayerPrefs.GetInt("FirstTime"));
		Assert.True(controlls.cameraArray[0].camera.enabled);
		Assert.False(controlls.cameraArray[1].camera.enabled);
		Assert.Equal(-8f, Obj("DialogBox").transform.position.x);
		// Mode 2 runs the fuel timer: 0.4 s more is 20 frames, after which it should read 219.
		Host.Run(0.4f);
		Assert.Equal(219f, GameManager.Instance.timerTime);
	}

	[Fact]
	public void TutorialPromptsAppearOnLevelOneOnly()
	{
		// Prompts show only after time has passed, hence the 3 s wait; StartLevel(2) then rebuilds
		// the scene, and none should come up.
		StartLevel(1);
		Host.Run(3f);
		Assert.All(prompts, name => Assert.True(Active(name)));
		StartLevel(2);
		Host.Run(3f);
		Assert.DoesNotContain(prompts, Active);
	}

	[Fact]
	public void FuelRunningOutEndsTheGameOnce()
	{
		StartLevel(2, 2);
		// 195 s is 9750 frames; the timer should then be a whole number from 20 to 29, with the
		// low-fuel sound playing.
		Host.Run(195f);
		Assert.InRange(GameManager.Instance.timerTime, 20f, 29f);
		Assert.Equal(0f, GameManager.Instance.timerTime % 1);
		Assert.True(Obj("FuelSound").audio.isPlaying);
		// Stopping the sound and running on checks that it is started once, not every frame.
		Obj("FuelSound").audio.Stop();
		Host.Run(2f);
		Assert.False(Obj("FuelSound").audio.isPlaying);
		// Host.Run never changes a velocity, so this one stays unless the game over clears it,
		// which the near-zero check below relies on.
		Obj("Player").rigidbody.velocity = new Vector3(10f, 0, 0);
		Host.Run(30f);
		Assert.True(GameManager.Instance.overG && GameManager.Instance.gameoverStatus);
		Assert.True(Obj("GameOverSound").audio.isPlaying);
		Assert.False(Active("WinText") || Active("PauseText") || Active("ResumeBtn") || Active("NextButton"));
		Assert.Equal(0f, Obj("DialogBox").transform.position.x);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.InRange(Obj("Player").rigidbody.velocity.x, 0f, 0.01f);
		Obj("GameOverSound").audio.Stop();
		Host.Run(1f);
		Assert.False(Obj("GameOverSound").audio.isPlaying);
	}

	[Fact]
	public void FuelTimerCountsOnlyInModeTwoWhileRunning()
	{
		// Mode 0 keeps the timer at 220; mode 2 while paused still keeps it; only unpaused mode 2
		// counts down, to between 209 and 210 after 0.5 s.
		StartLevel(2, 0);
		Host.Run(5f);
		Assert.Equal(220f, GameManager.Instance.timerTime);
		GameManager.Instance.selectedMode = 2;
		GameManager.Instance.pauseStatus = true;
		Host.Run(5f);
		Assert.Equal(220f, GameManager.Instance.timerTime);
		GameManager.Instance.pauseStatus = false;
		Host.Run(0.5f);
		Assert.InRange(GameManager.Instance.timerTime, 209f, 210f);
	}

	[Theory]
	[InlineData(3, 1, 2, true)]
	[InlineData(3, 5, 5, true)]
	[InlineData(10, 10, 10, false)]
	public void WinShowsDialogAndUnlocksTheNextLevel(int level, int unlocked, int unlockedAfter, bool nextShown)
	{
		StartLevel(level);
		PlayerPrefs.SetInt("trackcounter", unlocked);
		// CountRateUs at 4 should rise to 5 after the win.
		PlayerPrefs.SetInt("CountRateUs", 4);
		GameManager.Instance.isGameWin = true;
		Host.Run(1f);
		Assert.Equal(level + 1, GameManager.Instance.currentLevel);
		Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("trackcounter"));
		Assert.Equal(5, PlayerPrefs.GetInt("CountRateUs"));
		Assert.True(Obj("WinSound").audio.isPlaying);
		Assert.Equal(0f, Obj("DialogBox").transform.position.x);
		Assert.True(Active("WinText"));
		Assert.False(Active("GameOverText") || Active("PauseText") || Active("ResumeBtn"));
		Assert.Equal(nextShown, Active("NextButton"));
	}

	[Fact]
	public void DrivingButtonsSetTheirFlagsUnlessPaused()
	{
		Controlls controlls = StartLevel(2);
		Press("AccelDown");
		Press("BreakDown");
		Press("left");
		Press("right");
		// DriveForward toggles: the first press turns drive off and shows GearR, the second turns
		// it back on with GearD.
		Press("DriveForward");
		Assert.True(controlls.isAccelEnabled && controlls.isBreakEnabled && GameManager.Instance.left && GameManager.Instance.right);
		Assert.True(!controlls.isDriveEnabled && Active("GearR") && !Active("GearD"));
		Press("AccelUp");
		Press("BreakUp");
		Press("leftup");
		Press("rightup");
		Press("DriveForward");
		Assert.False(controlls.isAccelEnabled || controlls.isBreakEnabled || GameManager.Instance.left || GameManager.Instance.right);
		Assert.True(controlls.isDriveEnabled && Active("GearD") && !Active("GearR"));
		// While paused, pedal presses are ignored and DriveForward leaves drive on.
		GameManager.Instance.pauseStatus = true;
		Press("AccelDown");
		Press("BreakDown");
		Press("DriveForward");
		Assert.False(controlls.isAccelEnabled || controlls.isBreakEnabled);
		Assert.True(controlls.isDriveEnabled);
	}

	[Fact]
	public void CameraButtonSwitchesBetweenTheTwoCameras()
	{
		Controlls controlls = StartLevel(2);
		// Each press swaps which of the two cameras is enabled.
		Press("SetCurrentCamera");
		Assert.True(!controlls.cameraArray[0].camera.enabled && controlls.cameraArray[1].camera.enabled);
		Press("SetCurrentCamera");
		Assert.True(controlls.cameraArray[0].camera.enabled && !controlls.cameraArray[1].camera.enabled);
	}

	[Fact]
	public void ExcavatorAreaNeedsBothWheelsAndHoldsTheTruckOnBrake()
	{
		Controlls controlls = StartLevel(1);
		// One wheel in the box spanning x 40 to 60 is not enough; the second, at x = 52, completes
		// the entry.
		Obj("WheelFR").transform.position = new Vector3(50f, 0, 0);
		Host.Run(0.1f);
		Assert.False(Active("ExControls") || GameManager.Instance.SnowArea);
		Obj("WheelRR").transform.position = new Vector3(52f, 0, 0);
		Host.Run(0.1f);
		Assert.True(Active("ExControls") && Active("EC1") && Active("RedArrow") && GameManager.Instance.SnowArea);
		Assert.False(Active("MapCamera") || Active("mapback"));
		Assert.True(!controlls.cameraArray[0].camera.enabled && controlls.cameraArray[1].camera.enabled);
		// In the area the brake freezes the truck's position; releasing the pedal frees it even
		// while paused.
		Press("BreakDown");
		Assert.Equal(RigidbodyConstraints.FreezePosition, Obj("Player").rigidbody.constraints);
		GameManager.Instance.pauseStatus = true;
		Press("AccelUp");
		Assert.Equal(RigidbodyConstraints.None, Obj("Player").rigidbody.constraints);
		GameManager.Instance.pauseStatus = false;
		// Moving the rear wheel back out leaves the area and brings the map back.
		Obj("WheelRR").transform.position = new Vector3(0, 0, -1f);
		Host.Run(0.1f);
		Assert.False(Active("ExControls") || Active("EC1") || GameManager.Instance.SnowArea);
		Assert.True(Active("MapCamera") && Active("mapback"));
	}

	[Fact]
	public void ExcavatorArmStopsAtItsLimits()
	{
		StartLevel(2);
		Transform room = Obj("Control").transform;
		Transform loader = Obj("Loader").transform;
		// Mode 1 turns the room from 180 degrees: positive stops at 270 and stays there when
		// negative is held as well; negative alone takes it to 90.
		Press("setExControls", 1);
		Press("positiveDown");
		Host.Run(2.5f);
		Assert.Equal(270f, room.localEulerAngles.y);
		Press("negativeDown");
		Host.Run(0.5f);
		Assert.Equal(270f, room.localEulerAngles.y);
		Press("positiveUp");
		Host.Run(4f);
		Assert.Equal(90f, room.localEulerAngles.y);
		Press("negativeUp");
		// Mode 2 moves the loader, which stops at 280; mode 4 lights only click2 and takes the
		// loader to 20 while the room stays at 90.
		Press("setExControls", 2);
		Press("positiveDown");
		Host.Run(2f);
		Assert.Equal(280f, loader.localEulerAngles.x);
		Press("setExControls", 4);
		Assert.True(Active("click2") && !Active("click1") && !Active("click3"));
		Press("positiveUp");
		Press("negativeDown");
		Host.Run(3f);
		Assert.Equal(20f, loader.localEulerAngles.x);
		Assert.Equal(90f, room.localEulerAngles.y);
		// Mode 3, with negative still held, takes the holder to 20.
		Press("setExControls", 3);
		Host.Run(1f);
		Assert.Equal(20f, Obj("Holder").transform.localEulerAngles.x);
	}

	[Fact]
	public void PauseFreezesAndResumeRestores()
	{
		StartLevel(2);
		// Run still steps 50 frames while timeScale is 0, since Host counts frames by unscaled
		// time; only scaled time stands still.
		Press("pauseButton");
		Host.Run(1f);
		Assert.Equal(0f, Obj("DialogBox").transform.position.x);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.False(Active("WinText") || Active("GameOverText") || Active("NextButton"));
		// FinalSceneAds is looked up by type name: pause adds it, and resume removes it.
		Assert.NotNull(Obj("ResettingObject").GetComponent("FinalSceneAds"));
		Press("resumeBtn");
		Host.Run(1f);
		Assert.Equal(-8f, Obj("DialogBox").transform.position.x);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause || GameManager.Instance.pauseStatus);
		Assert.True(Active("WinText") && Active("GameOverText") && Active("PauseText") && Active("NextButton"));
		Assert.Null(Obj("ResettingObject").GetComponent("FinalSceneAds"));
	}

	[Fact]
	public void RateUsBlocksResumeMenuReplayAndNext()
	{
		Controlls controlls = StartLevel(2);
		Press("pauseButton");
		Host.Run(1f);
		// With rateUsTrue set while the pause dialog is shown, none of the four buttons may act:
		// the scene is not reloaded, so the same Controlls remains, and the dialog stays in.
		GameManager.Instance.rateUsTrue = true;
		Press("resumeBtn");
		Press("mainMenuBtn");
		Press("replayBtn");
		Press("NextBtn");
		Host.Run(6f);
		Assert.Same(controlls, Obj("GameController").GetComponent<Controlls>());
		Assert.Equal(0f, Obj("DialogBox").transform.position.x);
	}

	[Fact]
	public void ReplayAfterWinStepsBackAndAfterGameOverKeepsTheLevel()
	{
		StartLevel(3);
		GameManager.Instance.isGameWin = true;
		Host.Run(1f);
		// After the win currentLevel is 4; replay is blocked twice under rateUsTrue, then the
		// third press steps back to 3 and reloads.
		GameManager.Instance.rateUsTrue = true;
		Press("replayBtn");
		Press("replayBtn");
		GameManager.Instance.rateUsTrue = false;
		Press("replayBtn");
		Host.Run(2 * Host.frameTime);
		Assert.Equal(3, GameManager.Instance.currentLevel);
		Assert.True(Active("Level3"));
		// After a game over, replay reloads without stepping back and clears gameoverStatus.
		Press("gameOver");
		Press("replayBtn");
		Host.Run(2 * Host.frameTime);
		Assert.Equal(3, GameManager.Instance.currentLevel);
		Assert.False(GameManager.Instance.gameoverStatus);
	}

	[Fact]
	public void NextLoadsTheNextLevelAndMenuLeaves()
	{
		Controlls controlls = StartLevel(3);
		GameManager.Instance.isGameWin = true;
		Host.Run(1f);
		// Next first slides its buttons aside and stops WheelRotate, keeping the same Controlls
		// for 3 s; 2.5 s later Level4 is active and Level3 is not.
		Press("NextBtn");
		Host.Run(3f);
		Assert.Equal(7f, Obj("NextButton").transform.position.x);
		Assert.Equal(-7f, Obj("MainMenuBtn").transform.position.x);
		Assert.False(Obj("Player").GetComponent<WheelRotate>().enabled);
		Assert.Same(controlls, Obj("GameController").GetComponent<Controlls>());
		Host.Run(2.5f);
		Assert.True(Active("Level4") && !Active("Level3"));
		// The main menu loads level 0, whose builder adds nothing, so one frame later the scene is
		// empty.
		Press("mainMenuBtn");
		Host.Run(Host.frameTime);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Empty(Host.scene);
	}

	[Fact]
	public void HelpScreenSlidesInAndOut()
	{
		StartLevel(2);
		// The help screen slides to x = 0 and pauses; hiding it slides it back to -8 and unpauses.
		Press("showHelpScreen");
		Host.Run(1f);
		Assert.Equal(0f, Obj("HelpScreen").transform.position.x);
		Assert.True(GameManager.Instance.pauseStatus);
		Press("hideHelpScreen");
		Host.Run(1f);
		Assert.Equal(-8f, Obj("HelpScreen").transform.position.x);
		Assert.False(GameManager.Instance.pauseStatus);
	}

	[Fact]
	public void LoadedCargoShowsTheBannerAndBlocksInput()
	{
		Controlls controlls = StartLevel(2);
		// loadCars hides Luguage and plays BoxSound at once; the banner then slides in and blocks
		// the pedal, and is back at -8 and unpaused by 3.5 s.
		Press("loadCars", 1);
		Assert.False(Active("Luguage"));
		Assert.True(Obj("BoxSound").audio.isPlaying);
		Host.Run(1f);
		Assert.Equal(0f, Obj("Loaded").transform.position.x);
		Press("AccelDown");
		Assert.False(controlls.isAccelEnabled);
		Host.Run(2.5f);
		Assert.Equal(-8f, Obj("Loaded").transform.position.x);
		Assert.False(GameManager.Instance.pauseStatus);
	}

	[Fact]
	public void SettingsButtonTogglesTheDialogAndHidesPrompts()
	{
		StartLevel(1);
		Host.Run(3f);
		// The first press shows the dialog and hides the prompts that the 3 s wait brought up; the
		// second hides the dialog.
		Press("settingDialog");
		Assert.True(Active("SettingDialog"));
		Assert.False(Active("Tacc") || Active("TSettings"));
		Press("settingDialog");
		Assert.False(Active("SettingDialog"));
	}

	[Fact]
	public void SteeringModeAlternatesWheelRotateAndManualControls()
	{
		StartLevel(2);
		// Two presses from the start show Manual and disable WheelRotate; a third reverses both.
		Press("Switchuser");
		Press("Switchuser");
		Assert.True(Active("Manual") && !Obj("Player").GetComponent<WheelRotate>().enabled);
		Press("Switchuser");
		Assert.True(!Active("Manual") && Obj("Player").GetComponent<WheelRotate>().enabled);
	}
}
