using System;
using UnityEngine;
/// <summary>
/// 
/// 风向仪 信息
/// 
/// </summary>
[Serializable]
public class ShootingWind{
	public Vector3 direction;
	/// <summary>
	/// The wind vector is direction times intensity, so the length of direction also scales the
	/// effect.
	/// </summary>
	public float intensity;

}
