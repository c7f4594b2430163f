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
	
	public Vector3 GetPointFromTime (float t) {
		
		if (pointCount > 0) {
			
		}
		
		// Every t gives the origin, including on an empty curve.
		return Vector3.zero;
	}
}
