using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays its tweens together over animationTime scaled seconds while enabled, then holds the end
/// values and disables itself.
/// </summary>
public class Cyvotor_TweenRuntime : MonoBehaviour {

    public enum TweenType
    {
        FieldOfView,//相机视野, 用x
        LocalEulerAngles,
        LocalPosition,
        LocalScale,
    }

    [System.Serializable]
    public class Tween
    {
        public TweenType type;
        public Vector3 fromVector;
        public Vector3 toVector;
    }

    public float animationTime = 1f;
    public List<Tween> tweens = new List<Tween>();

    public Tween firstTween { get { return tweens[0]; } }

    float time;

    void Update()
    {
        time += Time.deltaTime;
        if (time >= animationTime)
        {
            time = animationTime;
            enabled = false;
        }
        PlayAtTime(time);
    }

    /// <summary>
    /// Restarts from the from values and enables it.
    /// </summary>
    public void Play()
    {
        time = 0;
        PlayAtTime(0);
        enabled = true;
    }

    /// <summary>
    /// Puts every tween at time t without enabling it; t at or past animationTime gives the end
    /// values.
    /// </summary>
    public void PlayAtTime(float t)
    {
        float value = t >= animationTime ? 1f : t / animationTime;
        foreach (Tween tween in tweens)
        {
            Vector3 v = Vector3.Lerp(tween.fromVector, tween.toVector, value);
            switch (tween.type)
            {
                case TweenType.FieldOfView:
                    GetComponent<Camera>().fieldOfView = v.x;
                    break;
                case TweenType.LocalEulerAngles:
                    transform.localEulerAngles = v;
                    break;
                case TweenType.LocalPosition:
                    transform.localPosition = v;
                    break;
                case TweenType.LocalScale:
                    transform.localScale = v;
                    break;
            }
        }
    }

    public void SetFirstTweenValue(float from, float to)
    {
        firstTween.fromVector.x = from;
        firstTween.toVector.x = to;
    }
}
