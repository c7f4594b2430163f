/*
 * Drives a level's target layout. In Standard mode it only gathers child movers, which Stop and
 * Play switch on and off. In SpawnTarget mode it drops targets from height 20 to -1 on a position
 * tween at random intervals, and it reuses finished targets from a pool of hidden ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootingTargetSetting : MonoBehaviour {

    public enum TargetSettingType
    {
        Standard,//标准靶
        SpawnTarget,//移动的可击中目标
    }

    public TargetSettingType type;


    public Transform moveTran
    {
        get
        {
            // The first tween mover's transform, else the first Bezier mover's, else null; the
            // lists are only filled in Start.
            if (tweenRuntimes.Count>0)
            {
                return tweenRuntimes[0].transform;
            }
            else if(bezierCurves.Count > 0)
            {
                return bezierCurves[0].transform;
            }
            return null;
        }
    }

    public GameObject[] spawnTarget;

    private float spawnTimeInterval=2f;

    private float spawnTimeNote;

    public float moveTime = 18f;

    List<Cyvotor_TweenRuntime> tweenRuntimes=new List<Cyvotor_TweenRuntime>();
    List<BezierCurveMove> bezierCurves = new List<BezierCurveMove>();
    List<GameObject> hideTarget = new List<GameObject>();
	// Use this for initialization
	void Start () {
        // Collected once here, so movers added later are not switched by Stop and Play.
        tweenRuntimes.AddRange(GetComponentsInChildren<Cyvotor_TweenRuntime>());
        bezierCurves.AddRange(GetComponentsInChildren<BezierCurveMove>());

        switch (type)
        {
            case TargetSettingType.Standard:
                break;
            case TargetSettingType.SpawnTarget:
                GameObject newTarget = SpawnTarget();
                Cyvotor_PositionTween posTween = newTarget.GetComponent<Cyvotor_PositionTween>();
                    Vector3 fromPosition = newTarget.transform.position;
                // Rewrites the first target's tween start from height 20 to 12, keeping x and z.
                posTween.fromVector = new Vector3(fromPosition.x,12,fromPosition.z);
                break;

        }
        // With a zero interval the first Update spawns again; after that, spawn gaps are 5 to 8
        // seconds.
        spawnTimeInterval = 0;
    }
	
	// Update is called once per frame
	void Update () {
        switch (type)
        {
            case TargetSettingType.Standard:
                break;
            case TargetSettingType.SpawnTarget:
                if (Time.time - spawnTimeNote > spawnTimeInterval)
                {
                    spawnTimeNote = Time.time;
                    spawnTimeInterval = Random.Range(5f, 8f);
                    SpawnTarget();
                }
                break;
        }
    }

    private GameObject SpawnTarget()
    {
        GameObject thisTarget = GetNewSpawnTarget();
        // x lies in [-3, 3], y is 20, and z is within 2 of this object's z.
        Vector3 startPosition = new Vector3(Random.Range(-3f, 3f), 20, Random.Range(transform.position.z - 2f, transform.position.z + 2f));
        thisTarget.transform.position = startPosition;
        Cyvotor_PositionTween posTween = thisTarget.GetComponent<Cyvotor_PositionTween>();
        posTween.fromVector = startPosition;
        posTween.toVector = new Vector3(startPosition.x, -1f, startPosition.z);
        // The fall takes moveTime seconds, 18 by default.
        posTween.animationTime = moveTime;
        posTween.Play();
        return thisTarget;
    }

    private GameObject GetNewSpawnTarget()
    {
        GameObject newTarget = null;
        if (hideTarget.Count > 0)
        {
            // Reuses the most recently hidden target first and turns it back on.
            newTarget = hideTarget[hideTarget.Count - 1];
            hideTarget.Remove(newTarget);
            newTarget.SetActive(true);
        }
        if (newTarget == null)
        {
            // spawnTarget must hold at least one prefab. The finish handler is attached only when
            // a target is created, and pooled targets keep it.
            newTarget = Instantiate(spawnTarget[Random.Range(0, spawnTarget.Length)], null);
            Cyvotor_PositionTween positionTween = newTarget.AddComponent<Cyvotor_PositionTween>();
            positionTween.onFinishing += OnFinishing;
        }
        return newTarget;
    }

    public void Stop()
    {
        foreach (var t in tweenRuntimes)
        {
            t.enabled = false;
        }
        foreach (var c in bezierCurves)
        {
            c.enabled = false;
        }
    }
    public void Play()
    {
        if (tweenRuntimes != null)
        {
            foreach (var t in tweenRuntimes)
            {
                t.enabled = true;
            }
        }
        if (bezierCurves != null)
        foreach (var t in bezierCurves)
        {
            t.enabled = true;
        }
    }

    /// <summary>
    /// Called when a target's tween finishes; the target is hidden and pooled instead of destroyed.
    /// </summary>
    void OnFinishing(GameObject go)
    {
        go.SetActive(false);
        hideTarget.Add(go);
    }
    
}
