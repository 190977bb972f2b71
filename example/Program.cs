// Plays the host's part: builds the level scene that Controlls works in, registers it as level 1 (level 0, the
// menu, is empty), then reads commands from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// BuildLevel turns each name into an empty, active GameObject, so every lookup by one of these
	/// names in the level finds an object; the components some of them need are added afterwards.
	/// </summary>
	private static readonly string[] names = { "Tacc", "Tbrake", "TMeter", "TSteering", "TEControls", "TSettings", "TBars", "TTransmission", "TArrow", "RedArrow", "GreenArrow", "EC1", "EC2", "EC3", "Control", "Loader", "Holder", "GearD", "GearR", "SettingDialog", "click1", "click2", "click3", "DialogBox", "GameOverText", "ResumeBtn", "WinText", "PauseText", "WheelFR", "Manual", "WheelRR", "HelpDialog1", "NextButton", "HelpScreen", "TimerTxt", "Level", "Player", "ExControls", "MapCamera", "mapback", "LevelTutorial", "ResettingObject", "RestartBtn", "MainMenuBtn", "Luguage", "Loaded", "FuelSound", "GameOverSound", "WinSound", "BoxSound" };

	public static void Register()
	{
		// Host.Run clears the scene before it calls a builder, so loading level 0 leaves an empty
		// scene.
		Host.levels[0] = () => { };
		Host.levels[1] = BuildLevel;
	}

	public static void BuildLevel()
	{
		foreach (string name in names)
		{
			new GameObject(name);
		}
		// These three start at x = -8; the tests read x = -8 as slid out of view and x = 0 as
		// shown.
		foreach (string name in new[] { "DialogBox", "HelpScreen", "Loaded" })
		{
			GameObject.Find(name).transform.position = new Vector3(-8f, 0, 6f);
		}
		// Each sound object needs an AudioSource, since GameObject.audio is null without one and
		// the tests read audio.isPlaying on it.
		foreach (string name in new[] { "FuelSound", "GameOverSound", "WinSound", "BoxSound" })
		{
			GameObject.Find(name).AddComponent<AudioSource>();
		}
		// The room starts turned 180 degrees about y; the tests expect it to stop at 270 one way
		// and 90 the other.
		GameObject.Find("Control").transform.localEulerAngles = new Vector3(0, 180f, 0);
		GameObject.Find("Player").AddComponent<Rigidbody>();
		GameObject.Find("Player").AddComponent<WheelRotate>();
		// Both wheels start outside the trigger box below; a test moves them into it.
		GameObject.Find("WheelFR").transform.position = new Vector3(0, 0, 1f);
		GameObject.Find("WheelRR").transform.position = new Vector3(0, 0, -1f);
		// The box is centred at x = 50 with size 20 x 10 x 20, so x 40 to 60, y -5 to 5 and z -10
		// to 10 count as inside: a wheel at (52, 0, 0) is in, one at (0, 0, -1) is not.
		GameObject.Find("LevelTutorial").AddComponent<Collider>().bounds = new Bounds(new Vector3(50f, 0, 0), new Vector3(20f, 10f, 20f));
		GameObject[] cameras = { new GameObject("Main_Camera"), new GameObject("ExcavatorCamera") };
		cameras[0].AddComponent<Camera>();
		// Only the first camera starts enabled.
		cameras[1].AddComponent<Camera>().enabled = false;
		// Added last, after every object it looks up exists; Host.Run calls its Start on the next
		// frame, not here.
		Controlls controlls = new GameObject("GameController").AddComponent<Controlls>();
		controlls.cameraArray = cameras;
		// Level1 to Level10, so level n sits at index n - 1.
		controlls.LevelsArry = Enumerable.Range(1, 10).Select(i => new GameObject("Level" + i)).ToArray();
	}

	public static void Main()
	{
		Register();
		string line;
		// Console.ReadLine returns null at the end of input, which ends the program.
		while ((line = Console.ReadLine()) != null)
		{
			// Runs of spaces give no empty words, so extra spacing is harmless.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				Execute(words);
			}
			catch (Exception e)
			{
				// A failing command, such as a missing word, a bad number or an unknown object, is
				// reported, and reading goes on.
				Console.WriteLine("error: " + line + ": " + e.Message);
			}
		}
	}

	private static void Execute(string[] words)
	{
		if (words.Length == 0)
		{
			return;
		}
		switch (words[0])
		{
			case "load":
				// This only marks the level as pending; the scene is replaced at the end of the
				// next frame, so a wait must follow.
				Application.LoadLevel(int.Parse(words[1]));
				break;
			case "set":
				FieldInfo field = typeof(GameManager).GetField(words[1]) ?? throw new ArgumentException("GameManager has no field " + words[1]);
				// Converts the text to the field's type with the invariant culture, e.g. "set
				// selectedMode 2" or "set pauseStatus True"; an unknown field throws before
				// anything is set.
				field.SetValue(GameManager.Instance, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
				break;
			case "move":
				Get(words[1]).transform.position = Vector(words, 2);
				break;
			case "speed":
				Get("Player").rigidbody.velocity = Vector(words, 1);
				break;
			case "wait":
				// Steps whole frames of Host.frameTime, at least one: "wait 1" runs 50 frames.
				Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				if (words.Length > 1)
				{
					ShowObject(Get(words[1]));
				}
				else
				{
					Show();
				}
				break;
			default:
				// Any other word names a method on GameController, with an optional integer
				// argument, e.g. "setExControls 1"; SendMessage throws when no component has that
				// method.
				object value = words.Length > 1 ? int.Parse(words[1]) : null;
				Get("GameController").SendMessage(words[0], value);
				break;
		}
	}

	private static GameObject Get(string name)
	{
		// Searches the whole scene, inactive objects included, unlike GameObject.Find, so hidden
		// objects can still be moved and shown.
		return Host.scene.FirstOrDefault(obj => obj.name == name) ?? throw new ArgumentException("no object " + name + " in level " + Application.loadedLevel);
	}

	private static Vector3 Vector(string[] words, int first)
	{
		// Reads the three numbers starting at first; extra words are ignored, and fewer than three
		// throw when indexed.
		float[] v = words.Skip(first).Take(3).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
		return new Vector3(v[0], v[1], v[2]);
	}

	private static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevel + ", timeScale " + Time.timeScale + ", audio paused " + AudioListener.pause);
		// Lists instance fields only, so the static Instance is left out.
		Console.WriteLine("GameManager: " + string.Join(" ", typeof(GameManager).GetFields().Where(f => !f.IsStatic).Select(f => f.Name + "=" + Convert.ToString(f.GetValue(GameManager.Instance), CultureInfo.InvariantCulture))));
		// Level 0's scene holds no Controlls, so this line is then skipped.
		Controlls controlls = Host.scene.Select(obj => obj.GetComponent<Controlls>()).FirstOrDefault(c => c != null);
		if (controlls != null)
		{
			Console.WriteLine("Controlls: isAccelEnabled=" + controlls.isAccelEnabled + " isBreakEnabled=" + controlls.isBreakEnabled + " isDriveEnabled=" + controlls.isDriveEnabled);
		}
		Console.WriteLine("PlayerPrefs: " + string.Join(" ", new[] { "FirstTime", "CountRateUs", "trackcounter" }.Select(key => key + "=" + PlayerPrefs.GetInt(key))));
		Console.WriteLine("active: " + string.Join(" ", Host.scene.Where(obj => obj.activeSelf).Select(obj => obj.name)));
	}

	private static void ShowObject(GameObject obj)
	{
		Console.WriteLine(obj.name + ": active " + obj.activeSelf + ", position " + obj.transform.position + ", angles " + obj.transform.localEulerAngles);
		foreach (Component component in obj.components)
		{
			// Behaviour is matched first, so cameras and every MonoBehaviour report enabled; a
			// component that matches no case prints an empty state.
			string state = component switch
			{
				Behaviour behaviour => "enabled " + behaviour.enabled,
				AudioSource audio => "playing " + audio.isPlaying,
				Rigidbody body => "velocity " + body.velocity + ", constraints " + body.constraints,
				Collider collider => "bounds " + collider.bounds.center + " size " + collider.bounds.size,
				_ => ""
			};
			Console.WriteLine("  " + component.GetType().Name + ": " + state);
		}
	}
}
