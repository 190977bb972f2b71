/// <summary>
/// Game state shared by the menu, the level and its triggers; it outlives level loads.
/// </summary>
public class GameManager
{
	public static GameManager Instance = new GameManager();
	public int currentLevel = 1;
	public int selectedMode;
	public int currentCamera;
	public int numBoxes;
	public int sulphateCounter;
	public float controlls;
	public float timerTime;
	public float life;
	public float vanMove;
	public bool isGameWin;
	public bool isGameActive;
	public bool pauseG;
	public bool winG;
	public bool overG;
	public bool countingStatus;
	public bool pauseStatus;
	public bool gameoverStatus;
	public bool startTimer;
	public bool isTheifCaught;
	public bool helpEnable;
	public bool SnowArea;
	public bool rateUsTrue;
	public bool nextlevel;
	public bool left;
	public bool right;
}
