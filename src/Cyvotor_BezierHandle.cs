/*
 * Stores a position that Unity serializes; outside code can only read it.
 */
using UnityEngine;

[System.Serializable()]
public class Cyvotor_BezierHandle {
	public Vector3 position {
		
		get {
			return m_position;
		}
	}
	/// <summary>
	/// Hidden from the inspector, yet still saved with the object.
	/// </summary>
	[HideInInspector][SerializeField]
	private Vector3 m_position;
}
