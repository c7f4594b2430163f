/*
 * Serializable Bezier control point. Its type and anchor point can only be read from outside, and
 * the two handle setters keep the handles consistent with the point type.
 */
using UnityEngine;

[System.Serializable]
public class Cyvotor_BezierPoint
{

    [HideInInspector]
    [SerializeField]
    private Cyvotor_BezierPointType m_type;
    public Cyvotor_BezierPointType type { get { return m_type; } }
    [HideInInspector]
    [SerializeField]
    private Vector3 m_point;
    public Vector3 point { get { return m_point; } }
    [HideInInspector]
    [SerializeField]
    private Vector3 m_handleLeft;
    public Vector3 handleLeft { get { return m_handleLeft; }
        set {
            // Writing the value the handle already has is a no-op, so redundant writes never
            // change the type or the other handle.
            if (m_handleLeft == value)
            {
                return;
            }
            m_handleLeft = value; 
            // The first real handle edit turns a None point into Broken. A Mirrored point sets the
            // other handle to the negation, e.g. left (1,2,0) makes right (-1,-2,0). The backing
            // field is written directly, so the other setter does not run in turn.
            if (type == Cyvotor_BezierPointType.None) {
                m_type = Cyvotor_BezierPointType.Broken;
            } else if (type == Cyvotor_BezierPointType.Mirrored) {
                m_handleRight = -value;
            }
        }
    }
    [HideInInspector]
    [SerializeField]
    private Vector3 m_handleRight;
    public Vector3 handleRight { get { return m_handleRight;}
        set {
            if (m_handleRight == value)
            {
                return;
            }
            m_handleRight = value; 
            if (type == Cyvotor_BezierPointType.None) {
                m_type = Cyvotor_BezierPointType.Broken;
            } else if (type == Cyvotor_BezierPointType.Mirrored) {
                m_handleLeft = -value;
            }
        }
    }
}
