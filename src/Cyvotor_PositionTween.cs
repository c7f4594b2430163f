using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves the position from fromVector to toVector over animationTime scaled seconds after Play.
/// The fields are read every frame, so they may change while it runs.
/// </summary>
public class Cyvotor_PositionTween : MonoBehaviour {

    public Vector3 fromVector;
    public Vector3 toVector;
    public float animationTime = 1f;

    /// <summary>
    /// Called with this GameObject when it arrives, after the AddOnFinished callbacks.
    /// </summary>
    public System.Action<GameObject> onFinishing;

    List<System.Action> onFinished = new List<System.Action>();
    float time;
    bool isPlaying;

    public void Play()
    {
        time = 0;
        isPlaying = true;
    }

    public void AddOnFinished(System.Action callback)
    {
        onFinished.Add(callback);
    }

    void Update()
    {
        if (!isPlaying)
            return;
        time += Time.deltaTime;
        if (time < animationTime)
        {
            transform.position = Vector3.Lerp(fromVector, toVector, time / animationTime);
            return;
        }
        transform.position = toVector;
        // Stopped before the callbacks, so a callback may Play the next move.
        isPlaying = false;
        for (int i = 0; i < onFinished.Count; i++)
        {
            onFinished[i]();
        }
        if (onFinishing != null)
        {
            onFinishing(gameObject);
        }
    }
}
