using UnityEngine;
using System.Collections.Generic;

[System.Serializable()]
public class Cyvotor_BezierCurve {
	
	public int pointCount { 
		get {
			return m_points.Count;
		}
	}
	public float length;
	
	/// <summary>
	/// Serialized so the points persist but hidden from the Inspector. The initializer means
	/// pointCount reads an empty list rather than null.
	/// </summary>
	[HideInInspector][SerializeField]
	private List<Cyvotor_BezierPoint> m_points = new List<Cyvotor_BezierPoint>();
	
	public bool MouseOnCurve () {
		return false;
	}
	
	public bool MouseOnPoint () {
		return false;
	}
	
	public void DeletePoint (Cyvotor_BezierPoint delPoint) {
		
	}
	
	public void DeletePointAt (int delIndex) {
		
		if (delIndex < pointCount) {
			
		}
	}
	
	public void AddPoint (Vector3 addPosition) {
		
	}
	
	public void InsertPoint (Vector3 insertPosition) {
		
	}
	
	/// <summary>
	/// t from 0 to 1 runs over the whole curve, each segment between two points taking an equal
	/// share; a segment is a cubic through the point's right handle and the next point's left
	/// handle, both offsets from their points. One point gives itself.
	/// </summary>
	public Vector3 GetPointFromTime (float t) {
		
		if (pointCount > 0) {
			float segT = t * (pointCount - 1);
			int i = Mathf.Min ((int)segT, pointCount - 2);
			if (i < 0) {
				return m_points [0].point;
			}
			segT -= i;
			Cyvotor_BezierPoint p0 = m_points [i];
			Cyvotor_BezierPoint p1 = m_points [i + 1];
			float u = 1 - segT;
			return u * u * u * p0.point + 3 * u * u * segT * (p0.point + p0.handleRight)
				+ 3 * u * segT * segT * (p1.point + p1.handleLeft) + segT * segT * segT * p1.point;
		}
		
		// An empty curve gives the origin.
		return Vector3.zero;
	}
}
