// Stands in for the iTween tween plug-in, which is not here: a small working replacement with only what
// Controlls calls. MoveTo slides an object to "position" over "time" seconds (scaled time unless
// "ignoretimescale"), eased linear or easeOutBounce, then sends "oncomplete" to "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutBounce
	}

	public Vector3 from;
	public Vector3 to;
	public float time;
	public float elapsed;
	public bool ignoreTimeScale;
	public EaseType easeType;
	public string onComplete;
	public GameObject onCompleteTarget;
	private static readonly float[] bounceStarts = { 0f, 1.5f / 2.75f, 2.25f / 2.75f, 2.625f / 2.75f };
	private static readonly float[] bounceHeights = { 0f, 0.75f, 0.9375f, 0.984375f };

	/// <summary>
	/// Pairs the arguments as key, value; keys match without regard to case.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>
	/// Replaces any tween running on the target. An ease it does not know leaves the tween linear.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		UnityEngine.Object.Destroy(target.GetComponent<iTween>());
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = (Vector3)args["position"];
		tween.time = Convert.ToSingle(args["time"]);
		tween.ignoreTimeScale = true.Equals(args["ignoretimescale"]);
		Enum.TryParse(Convert.ToString(args["easetype"]), out tween.easeType);
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = (args["oncompletetarget"] as GameObject) ?? target;
	}

	public void Update()
	{
		this.elapsed += this.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = this.elapsed / this.time;
		this.gameObject.transform.position = t < 1 ? this.from + (this.to - this.from) * this.Ease(t) : this.to;
		if (t >= 1)
		{
			UnityEngine.Object.Destroy(this);
			if (this.onComplete != null)
			{
				this.onCompleteTarget.SendMessage(this.onComplete);
			}
		}
	}

	private float Ease(float t)
	{
		if (this.easeType == EaseType.linear)
		{
			return t;
		}
		int bounce = t < 1 / 2.75f ? 0 : t < 2 / 2.75f ? 1 : t < 2.5f / 2.75f ? 2 : 3;
		t -= bounceStarts[bounce];
		return 7.5625f * t * t + bounceHeights[bounce];
	}
}
