using UnityEngine;

/// <summary>
/// Moves its object along the curve while enabled, once every moveTime scaled seconds, and loops.
/// The curve's points are local positions under the object's parent.
/// </summary>
public class BezierCurveMove : MonoBehaviour {

	public Cyvotor_BezierCurve curve=new Cyvotor_BezierCurve();
	public float moveTime=10f;

	float time;

	void Update () {
		time+=Time.deltaTime;
		if(time>=moveTime)
			time-=moveTime;
		transform.localPosition=curve.GetPointFromTime(time/moveTime);
	}
}
