/*
 * Holds one section of a mark: its position, normal, tangent, left and right points, an intensity
 * and an index. The constructor zeroes the vectors.
 */
using System;
[System.Serializable]
public class markSection
{
	public UnityEngine.Vector3 pos, normal;
	public UnityEngine.Vector4 tangent;
	public UnityEngine.Vector3 posl, posr;
	public float intensity;
	public int lastIndex;
	
	public markSection()
	{
		pos = UnityEngine.Vector3.zero;
		normal = UnityEngine.Vector3.zero;
		tangent = UnityEngine.Vector4.zero;
		posl = UnityEngine.Vector3.zero;
		posr = UnityEngine.Vector3.zero;
	}
}
