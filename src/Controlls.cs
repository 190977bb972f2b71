/*
 * Runs one level's heads-up display, countdown, win, lose and pause flow, and excavator-arm
 * controls from a single scene component. Start finds scene objects by name, hides the tutorial
 * hints, scales the shared GameManager life and vanMove values by level, and starts the countdown.
 * Update then checks the timer, the isGameWin flag and the held excavator buttons each frame.
 * gameOver, gameWin and pauseGame set gameStatus before calling showDialog, which picks the dialog
 * texts, slides the box in and then freezes time through stopEnvironment. Most button handlers do
 * nothing while isGamePaused reports a pause or game over.
 */
using System;
using System.Collections;
using UnityEngine;
[System.Serializable]
public class Controlls : MonoBehaviour
{
	private int val;
	private GameObject accel;
	private GameObject brake;
	private GameObject speedoMetter;
	private GameObject steering;
	private GameObject control;
	private GameObject setting;
	private GameObject levelFuel;
	private GameObject bar;
	private GameObject transmission;
	private GameObject arrow;
	private GameObject redArrow;
	private GameObject greenArrow;
	private GameObject ec1;
	private GameObject ec2;
	private GameObject ec3;
	/// <summary>
	/// isAccelEnabled and isBreakEnabled are true while their buttons are held down. isDriveEnabled
	/// is true for forward gear and false for reverse.
	/// </summary>
	public bool isAccelEnabled;
	public bool isBreakEnabled;
	public bool isDriveEnabled;
	private GameObject setDialog;
	/// <summary>
	/// Only indexes 0 and 1 are used. SetCurrentCamera and activeLevelTutorial switch between them
	/// by enabling the Camera on one and disabling it on the other.
	/// </summary>
	public GameObject[] cameraArray;
	private int randomPatch;
	private int showSettings;
	private GameObject dialogBox;
	private GameObject gameOverText;
	private GameObject winText;
	private GameObject pauseText;
	private GameObject nextLevelBtn;
	private GameObject resumeBtnObj;
	private GameObject gameStop;
	private GameObject frontWheel;
	private GameObject rearWheel;
	private GameObject helpDialog1;
	private GameObject helpScreen;
	private GameObject level;
	private GameObject Car1onTrailer;
	private GameObject Car2onTrailer;
	private GameObject timerObject;
	private GameObject ManualControlls;
	public GameObject parentObject;
	/// <summary>
	/// enableLevels reads ten entries and deactivates every one except the current level's.
	/// </summary>
	public GameObject[] LevelsArry;
	private bool speedZero;
	private float initialTime;
	private float saveInitialTime;
	private float lapTime;
	private float seconds;
	private float fraction;
	private bool isFuelReserve;
	/// <summary>
	/// Holds "gameover", "win" or "pause". showDialog uses it to pick the dialog contents, and
	/// replayBtn uses it to know whether the level counter was already advanced.
	/// </summary>
	private string gameStatus;
	private GameObject mainCamera;
	private GameObject animCamera;
	private GameObject PlayerObj;
	private GameObject IceBlock;
	private GameObject IceBlockOnVeh;
	private int isFirstTime;
	private GameObject Forward;
	private GameObject Reverse;
	/// <summary>
	/// A per-level divisor equal to the level number plus two, set in Start and used to scale life
	/// and vanMove.
	/// </summary>
	private float childs;
	private GameObject ExControl;
	private GameObject ExLoader;
	private GameObject ExHolder;
	/// <summary>
	/// BExControlPos and BExControlNeg are the held states of the plus and minus buttons. BExRoom,
	/// BExLoader and BExHolder mark which excavator part those buttons move, and setExControls sets
	/// exactly one of the three.
	/// </summary>
	private bool BExControlPos;
	private bool BExControlNeg;
	private bool BExRoom;
	private bool BExLoader;
	private bool BExHolder;
	private bool gameNext;
	private GameObject click1;
	private GameObject click2;
	private GameObject click3;
	private bool activeLevel;
	/// <summary>
	/// Makes the camera switch on first entering the tutorial area happen only once per level load.
	/// </summary>
	private bool cameraFirst;
	private GameObject MapCamera;
	private GameObject MapBack;
	private GameObject ExcavatorControlls;

	public virtual void Start()
	{
		GameManager.Instance.isGameWin = false;
		this.activeLevel = false;
		this.cameraFirst = true;
		this.accel = GameObject.Find("Tacc");
		this.brake = GameObject.Find("Tbrake");
		this.speedoMetter = GameObject.Find("TMeter");
		this.steering = GameObject.Find("TSteering");
		this.control = GameObject.Find("TEControls");
		this.setting = GameObject.Find("TSettings");
		this.levelFuel = GameObject.Find("TBars");
		this.transmission = GameObject.Find("TTransmission");
		this.arrow = GameObject.Find("TArrow");
		this.redArrow = GameObject.Find("RedArrow");
		this.greenArrow = GameObject.Find("GreenArrow");
		this.ec1 = GameObject.Find("EC1");
		this.ec2 = GameObject.Find("EC2");
		this.ec3 = GameObject.Find("EC3");
		// The hints start hidden so that toturialActive can reveal them one at a time on level 1.
		this.accel.SetActive(false);
		this.brake.SetActive(false);
		this.speedoMetter.SetActive(false);
		this.steering.SetActive(false);
		this.control.SetActive(false);
		this.setting.SetActive(false);
		this.levelFuel.SetActive(false);
		this.transmission.SetActive(false);
		this.arrow.SetActive(false);
		this.redArrow.SetActive(false);
		this.greenArrow.SetActive(false);
		this.ec1.SetActive(false);
		this.ec2.SetActive(false);
		this.ec3.SetActive(false);
		this.speedZero = false;
		this.gameNext = false;
		this.BExControlPos = false;
		this.BExControlNeg = false;
		this.BExRoom = false;
		this.BExLoader = false;
		this.BExHolder = false;
		this.ExControl = GameObject.Find("Control");
		this.ExLoader = GameObject.Find("Loader");
		this.ExHolder = GameObject.Find("Holder");
		GameManager.Instance.pauseG = false;
		GameManager.Instance.winG = false;
		GameManager.Instance.overG = false;
		this.Forward = GameObject.Find("GearD");
		this.Reverse = GameObject.Find("GearR");
		// isDriveEnabled starts true, so only the forward-gear indicator is shown.
		this.Reverse.SetActive(false);
		// Level 1 gives 3 and each later level adds one, up to 12 for level 10. Any other level
		// leaves childs at its default of 0, and the divisions below then give infinity.
		if (GameManager.Instance.currentLevel == 1)
		{
			this.childs = 3f;
		}
		else
		{
			if (GameManager.Instance.currentLevel == 2)
			{
				this.childs = 4f;
			}
			else
			{
				if (GameManager.Instance.currentLevel == 3)
				{
					this.childs = 5f;
				}
				else
				{
					if (GameManager.Instance.currentLevel == 4)
					{
						this.childs = 6f;
					}
					else
					{
						if (GameManager.Instance.currentLevel == 5)
						{
							this.childs = 7f;
						}
						else
						{
							if (GameManager.Instance.currentLevel == 6)
							{
								this.childs = 8f;
							}
							else
							{
								if (GameManager.Instance.currentLevel == 7)
								{
									this.childs = 9f;
								}
								else
								{
									if (GameManager.Instance.currentLevel == 8)
									{
										this.childs = 10f;
									}
									else
									{
										if (GameManager.Instance.currentLevel == 9)
										{
											this.childs = 11f;
										}
										else
										{
											if (GameManager.Instance.currentLevel == 10)
											{
												this.childs = 12f;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Level 1 gives life 230 / 3 ≈ 76.7 and vanMove 2 / 3 ≈ 0.67. Level 10 gives about 19.2
		// and 0.17.
		GameManager.Instance.life = 230f / this.childs;
		GameManager.Instance.vanMove = 2f / this.childs;
		this.setDialog = GameObject.Find("SettingDialog");
		this.setDialog.SetActive(false);
		this.showSettings = 1;
		// GetInt returns 0 when the key was never stored, so the first run marks it as 2.
		this.isFirstTime = PlayerPrefs.GetInt("FirstTime");
		if (this.isFirstTime == 0)
		{
			PlayerPrefs.SetInt("FirstTime", 2);
		}
		// This must run after currentLevel is known, because it hides every level object except
		// the current one.
		this.enableLevels();
		this.click1 = GameObject.Find("click1");
		this.click2 = GameObject.Find("click2");
		this.click3 = GameObject.Find("click3");
		this.click1.SetActive(false);
		this.click2.SetActive(false);
		this.click3.SetActive(false);
		GameManager.Instance.sulphateCounter = 0;
		Time.timeScale = 1f;
		this.isAccelEnabled = false;
		this.isBreakEnabled = false;
		this.isDriveEnabled = true;
		AudioListener.pause = false;
		// The counter is set to 0 so the increment in SetCurrentCamera makes it 1 and enables
		// camera 0. That switch is skipped if pauseStatus or gameoverStatus still hold true from
		// before, because they are only reset further down.
		GameManager.Instance.currentCamera = 0;
		this.SetCurrentCamera();
		GameManager.Instance.numBoxes = 0;
		this.dialogBox = GameObject.Find("DialogBox");
		this.gameOverText = GameObject.Find("GameOverText");
		this.resumeBtnObj = GameObject.Find("ResumeBtn");
		this.winText = GameObject.Find("WinText");
		this.pauseText = GameObject.Find("PauseText");
		this.frontWheel = GameObject.Find("WheelFR");
		this.ManualControlls = GameObject.Find("Manual");
		this.rearWheel = GameObject.Find("WheelRR");
		this.helpDialog1 = GameObject.Find("HelpDialog1");
		this.nextLevelBtn = GameObject.Find("NextButton");
		this.helpScreen = GameObject.Find("HelpScreen");
		this.timerObject = GameObject.Find("TimerTxt");
		this.level = GameObject.Find("Level");
		this.mainCamera = GameObject.Find("Main_Camera");
		this.PlayerObj = GameObject.Find("Player");
		this.ManualControlls.SetActive(false);
		// The countdown length in seconds. Update subtracts the elapsed time from this value.
		this.lapTime = 220f;
		GameManager.Instance.timerTime = 220f;
		this.isFuelReserve = false;
		// The dialog waits off-screen at x = -8 until showDialog slides it to x = 0.
		this.dialogBox.transform.localPosition = new Vector3(-8f, 0f, 6f);
		GameManager.Instance.countingStatus = false;
		GameManager.Instance.pauseStatus = true;
		GameManager.Instance.gameoverStatus = false;
		GameManager.Instance.startTimer = false;
		GameManager.Instance.isTheifCaught = false;
		this.ExcavatorControlls = GameObject.Find("ExControls");
		this.ExcavatorControlls.SetActive(false);
		this.MapCamera = GameObject.Find("MapCamera");
		this.MapBack = GameObject.Find("mapback");
		// The lines after this block start the countdown in both cases. The branch only decides
		// whether the tutorial hints start now or wait for hideHelpScreen.
		if (GameManager.Instance.helpEnable)
		{
		}
		else
		{
			this.initialTime = Time.timeSinceLevelLoad;
			this.saveInitialTime = Time.timeSinceLevelLoad;
			GameManager.Instance.countingStatus = true;
			GameManager.Instance.pauseStatus = false;
			GameManager.Instance.gameoverStatus = false;
			GameManager.Instance.startTimer = true;
			this.NotificationEnabler();
		}
		GameManager.Instance.countingStatus = true;
		GameManager.Instance.pauseStatus = false;
		GameManager.Instance.gameoverStatus = false;
		GameManager.Instance.startTimer = true;
		// The countdown is measured from this moment.
		this.initialTime = Time.timeSinceLevelLoad;
	}

	/// <summary>
	/// Acts only on level 1. It shows the hints after 0.5 s and then 0.2 s apart, so the arrow
	/// appears after 0.5 + 8 × 0.2 = 2.1 s. These waits use scaled time and stall while timeScale
	/// is 0.
	/// </summary>
	public virtual IEnumerator toturialActive()
	{
		if (GameManager.Instance.currentLevel == 1)
		{
			yield return new WaitForSeconds(0.5f);
			this.accel.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			this.brake.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			this.speedoMetter.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			this.steering.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			this.control.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			this.setting.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			this.levelFuel.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			this.transmission.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			this.arrow.SetActive(true);
		}
	}

	public virtual void NotificationEnabler()
	{
		this.StartCoroutine(this.toturialActive());
	}

	public virtual void Update()
	{
		// gameOver clears countingStatus, so this branch runs only once. speedZero then slows the
		// player every frame.
		if (GameManager.Instance.timerTime < 1f && GameManager.Instance.countingStatus)
		{
			this.speedZero = true;
			this.gameOver();
			GameObject.Find("FuelSound").audio.Stop();
		}
		else
		{
			// The timer only runs in mode 2 while not paused. Because the value is recomputed from
			// initialTime, seconds spent in a pauseStatus pause still count once updating resumes.
			// Time frozen by timeScale 0 does not count, since timeSinceLevelLoad does not advance
			// then.
			if (GameManager.Instance.startTimer && !GameManager.Instance.pauseStatus && GameManager.Instance.selectedMode == 2)
			{
				// The remaining time is truncated to a whole number. For example, 100.7 s after
				// initialTime gives |100.7 − 220| = 119.3, stored as 119. Between 219 and 221 s it
				// reads 0, which triggers the time-out check above.
				GameManager.Instance.timerTime = (int)Mathf.Abs(Time.timeSinceLevelLoad - this.initialTime - this.lapTime);
				// isFuelReserve keeps the warning sound from restarting every frame once fewer
				// than 30 seconds remain.
				if (GameManager.Instance.timerTime < 30f && !this.isFuelReserve)
				{
					this.isFuelReserve = true;
					GameObject.Find("FuelSound").audio.Play();
				}
			}
		}
		// The flag is cleared before gameWin runs, so each time it is raised produces one win.
		if (GameManager.Instance.isGameWin == true)
		{
			GameManager.Instance.isGameWin = false;
			GameManager.Instance.winG = true;
			this.gameWin();
		}
		if (this.speedZero == true)
		{
			// Speed shrinks by 10% per frame. After 10 frames it is 0.9^10 ≈ 35% of the starting
			// speed.
			this.PlayerObj.rigidbody.velocity = this.PlayerObj.rigidbody.velocity * 0.9f;
		}
		// At most one branch of this chain acts per frame, and plus wins over minus when both are
		// held. The selected part moves by 1 degree per frame, and the room turns about y between
		// 90 and 270 degrees.
		if (this.BExControlPos && this.BExRoom)
		{
			if (this.ExControl.transform.localEulerAngles.y < 270)
			{
				this.ExControl.transform.localEulerAngles = this.ExControl.transform.localEulerAngles + new Vector3(0f, 1f, 0f);
			}
		}
		else
		{
			if (this.BExControlNeg && this.BExRoom)
			{
				if (this.ExControl.transform.localEulerAngles.y > 90)
				{
					this.ExControl.transform.localEulerAngles = this.ExControl.transform.localEulerAngles - new Vector3(0f, 1f, 0f);
				}
			}
			else
			{
				if (this.BExControlPos && this.BExLoader)
				{
					float ang = this.ExLoader.transform.localEulerAngles.x;
					// Euler angles are read back in the 0 to 360 range. Values above 180 are
					// mapped to negatives, so 350 becomes -10, which lets the -80 to 20 limits
					// work across zero.
					ang = (ang <= 180 ? ang : ang - 360);
					// Plus tilts the loader by decreasing x until it reaches -80 degrees.
					if (ang > -80)
					{
						this.ExLoader.transform.localEulerAngles = this.ExLoader.transform.localEulerAngles - new Vector3(1f, 0f, 0f);
					}
				}
				else
				{
					if (this.BExControlNeg && this.BExLoader)
					{
						float ang = this.ExLoader.transform.localEulerAngles.x;
						ang = (ang <= 180 ? ang : ang - 360);
						// Minus tilts it back by increasing x until it reaches 20 degrees.
						if (ang < 20)
						{
							this.ExLoader.transform.localEulerAngles = this.ExLoader.transform.localEulerAngles + new Vector3(1f, 0f, 0f);
						}
					}
					else
					{
						if (this.BExControlPos && this.BExHolder)
						{
							// The holder uses the same mapping and the same -80 to 20 limits as
							// the loader.
							float ang = this.ExHolder.transform.localEulerAngles.x;
							ang = (ang <= 180 ? ang : ang - 360);
							if (ang > -80)
							{
								this.ExHolder.transform.localEulerAngles = this.ExHolder.transform.localEulerAngles - new Vector3(1f, 0f, 0f);
							}
						}
						else
						{
							if (this.BExControlNeg && this.BExHolder)
							{
								float ang = this.ExHolder.transform.localEulerAngles.x;
								ang = (ang <= 180 ? ang : ang - 360);
								if (ang < 20)
								{
									this.ExHolder.transform.localEulerAngles = this.ExHolder.transform.localEulerAngles + new Vector3(1f, 0f, 0f);
								}
							}
						}
					}
				}
			}
		}
		this.activeLevelTutorial();
	}

	/// <summary>
	/// Runs every frame from Update. While the countdown runs, it shows the excavator controls and
	/// hides the map only when both rear and front wheel positions lie inside the LevelTutorial
	/// collider's axis-aligned bounds.
	/// </summary>
	public virtual void activeLevelTutorial()
	{
		Vector3 frontWheelPos = this.frontWheel.transform.position;
		Vector3 rearWheelPos = this.rearWheel.transform.position;
		if (GameManager.Instance.countingStatus)
		{
			if (GameObject.Find("LevelTutorial").collider.bounds.Contains(frontWheelPos) && GameObject.Find("LevelTutorial").collider.bounds.Contains(rearWheelPos))
			{
				this.activeLevel = true;
				GameManager.Instance.SnowArea = true;
				if (GameManager.Instance.currentLevel == 1)
				{
					this.arrow.SetActive(false);
					this.redArrow.SetActive(true);
					this.greenArrow.SetActive(true);
					this.ec1.SetActive(true);
					this.ec2.SetActive(true);
					this.ec3.SetActive(true);
				}
				// The view switches to camera 1 on first entry. Setting currentCamera to 0 means
				// the next SetCurrentCamera press goes to camera 0.
				if (this.cameraFirst)
				{
					Debug.Log("EnterCamera");
					this.cameraArray[0].camera.enabled = false;
					this.cameraArray[1].camera.enabled = true;
					GameManager.Instance.currentCamera = 0;
					this.cameraFirst = false;
				}
				this.ExcavatorControlls.SetActive(true);
				this.MapCamera.SetActive(false);
				this.MapBack.SetActive(false);
			}
			else
			{
				// Leaving the area restores the map and hides the excavator controls and hints on
				// every frame spent outside.
				GameManager.Instance.SnowArea = false;
				this.ExcavatorControlls.SetActive(false);
				this.MapCamera.SetActive(true);
				this.MapBack.SetActive(true);
				this.ec1.SetActive(false);
				this.ec2.SetActive(false);
				this.ec3.SetActive(false);
				this.redArrow.SetActive(false);
				this.greenArrow.SetActive(false);
			}
		}
	}

	/// <summary>
	/// When not paused, the toggle always turns pauseStatus to true, and pauseGame sets it again
	/// before opening the dialog.
	/// </summary>
	public virtual void pauseButton()
	{
		if (this.isGamePaused() == false)
		{
			GameManager.Instance.pauseG = true;
			GameManager.Instance.pauseStatus = !GameManager.Instance.pauseStatus;
			this.pauseGame();
		}
	}

	/// <summary>
	/// The first accelerator press also hides the tutorial hints that toturialActive revealed.
	/// </summary>
	public virtual void AccelDown()
	{
		if (this.isGamePaused() == false)
		{
			this.accel.SetActive(false);
			this.brake.SetActive(false);
			this.speedoMetter.SetActive(false);
			this.steering.SetActive(false);
			this.setting.SetActive(false);
			this.control.SetActive(false);
			this.levelFuel.SetActive(false);
			this.transmission.SetActive(false);
			this.isAccelEnabled = true;
		}
	}

	public virtual void AccelUp()
	{
		if (this.isGamePaused() == false)
		{
			this.isAccelEnabled = false;
		}
		// Runs even while paused. It releases the position freeze that BreakDown applies in the
		// snow area.
		this.PlayerObj.rigidbody.constraints = RigidbodyConstraints.None;
	}

	public virtual void BreakDown()
	{
		if (this.isGamePaused() == false)
		{
			this.isBreakEnabled = true;
		}
		// In the snow area, braking freezes the player's rigidbody position. AccelUp is where the
		// freeze is released.
		if (GameManager.Instance.SnowArea)
		{
			this.PlayerObj.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
		}
	}

	public virtual void BreakUp()
	{
		if (this.isGamePaused() == false)
		{
			this.isBreakEnabled = false;
		}
	}

	/// <summary>
	/// Each press flips the gear and swaps the GearD and GearR indicators to match.
	/// </summary>
	public virtual void DriveForward()
	{
		if (this.isGamePaused() == false)
		{
			this.isDriveEnabled = !this.isDriveEnabled;
			if (this.isDriveEnabled)
			{
				this.Reverse.SetActive(false);
				this.Forward.SetActive(true);
			}
			else
			{
				this.Forward.SetActive(false);
				this.Reverse.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The counter cycles so that presses alternate the views. 0 becomes 1 and enables camera 0,
	/// then 1 becomes 2, which enables camera 1 and resets the counter to 0. A starting value of 2
	/// or more is only incremented.
	/// </summary>
	public virtual void SetCurrentCamera()
	{
		if (this.isGamePaused() == false)
		{
			GameManager.Instance.currentCamera = GameManager.Instance.currentCamera + 1;
			if (GameManager.Instance.currentCamera == 1)
			{
				this.cameraArray[0].camera.enabled = true;
				this.cameraArray[1].camera.enabled = false;
			}
			else
			{
				if (GameManager.Instance.currentCamera == 2)
				{
					this.cameraArray[0].camera.enabled = false;
					this.cameraArray[1].camera.enabled = true;
					GameManager.Instance.currentCamera = 0;
				}
			}
		}
	}

	/// <summary>
	/// Sets reverse without swapping the gear indicators that DriveForward updates.
	/// </summary>
	public virtual void DriveBack()
	{
		this.isDriveEnabled = false;
	}

	/// <summary>
	/// Clears countingStatus so Update stops checking the timer, and sets gameoverStatus so
	/// isGamePaused blocks input.
	/// </summary>
	public virtual void gameOver()
	{
		GameManager.Instance.overG = true;
		GameManager.Instance.isTheifCaught = false;
		GameManager.Instance.startTimer = false;
		GameManager.Instance.gameoverStatus = true;
		GameManager.Instance.countingStatus = false;
		this.gameStatus = "gameover";
		GameObject.Find("GameOverSound").audio.Play();
		this.showDialog();
	}

	public virtual void gameWin()
	{
		// Counts every win in PlayerPrefs under CountRateUs.
		PlayerPrefs.SetInt("CountRateUs", PlayerPrefs.GetInt("CountRateUs") + 1);
		GameManager.Instance.winG = true;
		this.gameStatus = "win";
		GameManager.Instance.pauseStatus = true;
		GameObject.Find("WinSound").audio.Play();
		this.showDialog();
		// The level is advanced after showDialog, so the level-10 check there still sees the level
		// just won. replayBtn undoes this step.
		GameManager.Instance.currentLevel = GameManager.Instance.currentLevel + 1;
		// Unlock progress grows by at most one per win and stops at 10. With trackcounter at 2,
		// winning level 3 makes currentLevel 4, which stores 3. Replaying level 1 gives
		// currentLevel 2, which is not above 2, so nothing changes.
		int completedLevels = PlayerPrefs.GetInt("trackcounter", 0);
		if (completedLevels < 10)
		{
			if (GameManager.Instance.currentLevel > completedLevels)
			{
				completedLevels++;
				PlayerPrefs.SetInt("trackcounter", completedLevels);
			}
		}
	}

	public virtual void pauseGame()
	{
		GameManager.Instance.pauseStatus = true;
		this.gameStatus = "pause";
		this.showDialog();
	}

	/// <summary>
	/// Hides the elements that do not fit gameStatus, and resetFinalDialog turns them back on. It
	/// then slides the box to world x = 0 over 0.5 s, calls stopEnvironment on completion, and adds
	/// a FinalSceneAds component that resumeBtn destroys.
	/// </summary>
	public virtual void showDialog()
	{
		if (this.gameStatus == "gameover")
		{
			this.winText.SetActive(false);
			this.pauseText.SetActive(false);
			this.resumeBtnObj.SetActive(false);
			this.nextLevelBtn.SetActive(false);
		}
		else
		{
			if (this.gameStatus == "win")
			{
				this.gameOverText.SetActive(false);
				this.pauseText.SetActive(false);
				this.resumeBtnObj.SetActive(false);
				if (GameManager.Instance.currentLevel == 10)
				{
					this.nextLevelBtn.SetActive(false);
				}
			}
			else
			{
				if (this.gameStatus == "pause")
				{
					this.winText.SetActive(false);
					this.gameOverText.SetActive(false);
					this.nextLevelBtn.SetActive(false);
				}
			}
		}
		iTween.MoveTo(this.dialogBox, iTween.Hash("position", new Vector3(0f, this.dialogBox.transform.position.y, this.dialogBox.transform.position.z), "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f, "onComplete", "stopEnvironment", "oncompletetarget", gameObject));
		GameObject.Find("ResettingObject").AddComponent("FinalSceneAds");
	}

	/// <summary>
	/// Ignored while rateUsTrue is set. It restores time and audio, slides the box back to local x
	/// = -8, and then calls resetFinalDialog.
	/// </summary>
	public virtual void resumeBtn()
	{
		if (GameManager.Instance.rateUsTrue == false)
		{
			Debug.Log("Resume button clicked !");
			GameManager.Instance.pauseStatus = false;
			Time.timeScale = 1f;
			AudioListener.pause = false;
			iTween.MoveTo(this.dialogBox, iTween.Hash("position", new Vector3(-8f, this.dialogBox.transform.position.y, this.dialogBox.transform.position.z), "easeType", iTween.EaseType.easeOutBounce, "islocal", true, "time", 0.5f, "onComplete", "resetFinalDialog", "oncompletetarget", gameObject));
			UnityEngine.Object.Destroy(GameObject.Find("ResettingObject").GetComponent("FinalSceneAds"));
		}
	}

	public virtual void mainMenuBtn()
	{
		if (GameManager.Instance.rateUsTrue == false)
		{
			// timeScale is static, so it is reset here before loading scene 0; otherwise the
			// freeze from stopEnvironment would carry over.
			Time.timeScale = 1f;
			Application.LoadLevel(0);
		}
	}

	public virtual void replayBtn()
	{
		if (GameManager.Instance.rateUsTrue == false)
		{
			if (this.gameStatus == "win")
			{
				// gameWin already advanced the level, so stepping back replays the level that was
				// just won.
				GameManager.Instance.currentLevel = GameManager.Instance.currentLevel - 1;
			}
			Time.timeScale = 1f;
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	/// <summary>
	/// Slides the dialog buttons away over 2.5 s, stops WheelRotate, and reloads the scene after 5
	/// s. Because gameWin already advanced currentLevel, enableLevels then shows the next level.
	/// </summary>
	public virtual IEnumerator NextBtn()
	{
		if (GameManager.Instance.rateUsTrue == false)
		{
			Time.timeScale = 1f;
			GameManager.Instance.nextlevel = true;
			iTween.MoveTo(GameObject.Find("RestartBtn"), iTween.Hash("position", new Vector3(7f, GameObject.Find("RestartBtn").transform.position.y, GameObject.Find("RestartBtn").transform.position.z), "easeType", iTween.EaseType.linear, "time", 2.5f, "islocal", true));
			iTween.MoveTo(GameObject.Find("MainMenuBtn"), iTween.Hash("position", new Vector3(-7f, GameObject.Find("MainMenuBtn").transform.position.y, GameObject.Find("MainMenuBtn").transform.position.z), "easeType", iTween.EaseType.linear, "time", 2.5f, "islocal", true));
			iTween.MoveTo(GameObject.Find("NextButton"), iTween.Hash("position", new Vector3(7f, GameObject.Find("NextButton").transform.position.y, GameObject.Find("NextButton").transform.position.z), "easeType", iTween.EaseType.linear, "time", 2.5f, "islocal", true));
			(this.PlayerObj.GetComponent("WheelRotate") as MonoBehaviour).enabled = false;
			yield return new WaitForSeconds(5f);
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	public virtual void resetFinalDialog()
	{
		this.winText.SetActive(true);
		this.gameOverText.SetActive(true);
		this.pauseText.SetActive(true);
		this.nextLevelBtn.SetActive(true);
	}

	/// <summary>
	/// Acts as the gate for most input handlers. It is true during a pause or after game over.
	/// </summary>
	public virtual bool isGamePaused()
	{
		return (GameManager.Instance.pauseStatus || GameManager.Instance.gameoverStatus);
	}

	public virtual void loadCars(int num)
	{
		Debug.Log("LoadCar");
		// Hides the Luggage object, resets the box count to 0, and shows the Loaded notice with a
		// sound.
		GameObject.Find("Luguage").SetActive(false);
		GameManager.Instance.numBoxes = 0;
		this.StartCoroutine(showNotification(GameObject.Find("Loaded")));
		GameObject.Find("BoxSound").audio.Play();
	}

	/// <summary>
	/// Blocks paused-gated input for about 3 s: the notice slides in, stays for 2 s, slides out,
	/// and after 1 s more pauseStatus is set to false no matter what set it in between.
	/// </summary>
	public virtual IEnumerator showNotification(GameObject gameObj)
	{
		GameManager.Instance.pauseStatus = true;
		this.animateDialog(gameObj, new Vector3(0f, 0f, 6f));
		yield return new WaitForSeconds(2f);
		this.animateDialog(gameObj, new Vector3(-8f, 0f, 6f));
		yield return new WaitForSeconds(1f);
		GameManager.Instance.pauseStatus = false;
	}

	public virtual void animateDialog(GameObject gameObj, Vector3 points)
	{
		// ignoretimescale lets the panel move even while stopEnvironment has time frozen.
		iTween.MoveTo(gameObj, iTween.Hash("position", points, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f, "ignoretimescale", true));
	}

	public virtual void showHelpScreen()
	{
		// Clears helpEnable and pauses before the help panel slides in.
		if (!GameManager.Instance.pauseStatus)
		{
			GameManager.Instance.helpEnable = false;
			GameManager.Instance.pauseStatus = true;
			this.animateDialog(GameObject.Find("HelpScreen"), new Vector3(0f, 0f, 6f));
		}
	}

	public virtual void hideHelpScreen()
	{
		this.animateDialog(GameObject.Find("HelpScreen"), new Vector3(-8f, 0f, 6f));
		// Resumes counting and input, then starts the tutorial hints that Start deferred when help
		// was enabled.
		GameManager.Instance.countingStatus = true;
		GameManager.Instance.pauseStatus = false;
		GameManager.Instance.gameoverStatus = false;
		this.NotificationEnabler();
	}

	/// <summary>
	/// Called by iTween when the dialog finishes sliding in. The trailing wait uses scaled time, so
	/// with timeScale 0 it does not finish until time resumes.
	/// </summary>
	public virtual IEnumerator stopEnvironment()
	{
		Debug.Log("Stop Environment called!");
		AudioListener.pause = true;
		Time.timeScale = 0f;
		yield return new WaitForSeconds(1f);
	}

	public virtual void resumeEnvironment()
	{
		Time.timeScale = 1f;
		AudioListener.pause = false;
	}

	public virtual void enableLevels()
	{
		// Level 1 to 10 maps to index 0 to 9. For any other currentLevel, all ten objects are
		// hidden.
		for (int i = 0; i < 10; i++)
		{
			if (i != GameManager.Instance.currentLevel - 1)
			{
				this.LevelsArry[i].SetActive(false);
			}
		}
		GameManager.Instance.isGameActive = true;
	}

	public virtual void left()
	{
		// left and right are held-steering flags in GameManager. The matching "up" handlers clear
		// them on release.
		GameManager.Instance.left = true;
	}

	public virtual void leftup()
	{
		GameManager.Instance.left = false;
	}

	public virtual void right()
	{
		GameManager.Instance.right = true;
	}

	public virtual void rightup()
	{
		GameManager.Instance.right = false;
	}

	public virtual void Switchuser()
	{
		// The parity of the counter decides the mode. An even count hides the manual controls and
		// enables WheelRotate, and an odd count does the reverse, so starting from 0, presses
		// alternate the modes.
		if (GameManager.Instance.controlls % 2f == 0f)
		{
			this.ManualControlls.SetActive(false);
			(this.PlayerObj.GetComponent("WheelRotate") as MonoBehaviour).enabled = true;
		}
		else
		{
			(this.PlayerObj.GetComponent("WheelRotate") as MonoBehaviour).enabled = false;
			this.ManualControlls.SetActive(true);
		}
		GameManager.Instance.controlls = GameManager.Instance.controlls + 1;
	}

	public virtual void settingDialog()
	{
		// The hints are hidden even while paused. Only the dialog toggle below is gated.
		this.accel.SetActive(false);
		this.brake.SetActive(false);
		this.speedoMetter.SetActive(false);
		this.steering.SetActive(false);
		this.setting.SetActive(false);
		this.control.SetActive(false);
		this.levelFuel.SetActive(false);
		this.transmission.SetActive(false);
		if (!GameManager.Instance.pauseStatus)
		{
			// showSettings flips between 1 (hidden) and 2 (shown) on each press. Any other value
			// is left unchanged.
			if (this.showSettings == 2)
			{
				this.setDialog.SetActive(false);
				this.showSettings = 1;
			}
			else
			{
				if (this.showSettings == 1)
				{
					this.setDialog.SetActive(true);
					this.showSettings++;
				}
			}
		}
	}

	/// <summary>
	/// The values 1, 2 and 3 select room, loader or holder and highlight the matching click marker.
	/// Other values change nothing.
	/// </summary>
	public virtual void setExControls(int i)
	{
		if (this.isGamePaused() == false)
		{
			if (i == 1)
			{
				this.BExRoom = true;
				this.BExLoader = false;
				this.BExHolder = false;
				this.click1.SetActive(true);
				this.click2.SetActive(false);
				this.click3.SetActive(false);
			}
			else
			{
				if (i == 2)
				{
					this.BExRoom = false;
					this.BExLoader = true;
					this.BExHolder = false;
					this.click1.SetActive(false);
					this.click2.SetActive(true);
					this.click3.SetActive(false);
				}
				else
				{
					if (i == 3)
					{
						this.BExRoom = false;
						this.BExLoader = false;
						this.BExHolder = true;
						this.click1.SetActive(false);
						this.click2.SetActive(false);
						this.click3.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Release is also ignored while paused, so a button let go during a pause stays set until the
	/// next release after unpausing.
	/// </summary>
	public virtual void positiveDown()
	{
		if (this.isGamePaused() == false)
		{
			this.BExControlPos = true;
		}
	}

	public virtual void positiveUp()
	{
		if (this.isGamePaused() == false)
		{
			this.BExControlPos = false;
		}
	}

	public virtual void negativeDown()
	{
		if (this.isGamePaused() == false)
		{
			this.BExControlNeg = true;
		}
	}

	public virtual void negativeUp()
	{
		if (this.isGamePaused() == false)
		{
			this.BExControlNeg = false;
		}
	}

	public virtual void Main()
	{
		// Resets only the field. The FirstTime value stored in PlayerPrefs is left unchanged.
		this.isFirstTime = 0;
	}
}
