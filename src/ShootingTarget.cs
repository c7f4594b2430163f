/*
 * A ring target splits targetRadius into equal concentric bands, each mapped to a ring value,
 * while a mesh target scores a flat amount. The target turns hit positions into ring values and
 * picks random positions inside a given ring. On BulletHit it spawns a bullet hole and a hit
 * effect, plays audio and can deactivate itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootingTarget : MonoBehaviour {

    public ShootingTargetType targetType;

    public int score;

    public bool isHitDestroy;

    public bool isPuncture;

    [SerializeField]
    [HideInInspector]
    List<RingData> ringDatas=new List<RingData>();

    public int ringCount
    {
        get
        {
            return ringDatas.Count;
        }
    }

    public float targetRadius=1f;

    public GameObject bulletHoles;

    public Cyvotor_AudioSetting destroyAudio;

    public Cyvotor_AudioSetting hitAudio;

    [SerializeField]
    [HideInInspector]
    GameObject m_hitEffect;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public RingData GetRingData(int index)
    {
        if (index < ringCount)
        {
            return ringDatas[index];
        }
        return null;
    }

    public int GetRing(Vector3 position)
    {
        if (targetType == ShootingTargetType.Ring)
        {
            // Full 3D distance from the target's origin. Example: radius 1 with 4 rings gives
            // bands 0.25 wide, so a distance of 0.6 floors 2.4 to band 2. A distance of 1 or more
            // gives band 4, which fails the check and returns 0.
            float distance = Vector3.Distance(position, this.transform.position);
            float valueByRing = targetRadius / ringCount;
            int ringNum = Mathf.FloorToInt(distance / valueByRing);
            if (ringNum < ringDatas.Count)
            {
                return ringDatas[ringNum].ring;
            }
        }
        else if(targetType == ShootingTargetType.Mesh)
        {
            return score;
        }
        
        // Types other than Ring and Mesh, and hits outside every band, score 0.
        return 0;
    }

    public Vector3 GetRingPosition(int thisRing)
    {
        // The first ring whose value matches decides the band.
        float valueByRing = targetRadius / ringCount;
        //遍历环
        for (int i = 0; i < ringDatas.Count; i++)
        {
            var ringdata = ringDatas[i];
            //环找到
            if(ringdata.ring==thisRing)
            {
                // Picks a radius inside band i, for example between 0.5 and 0.75 for i 2 with
                // bands 0.25 wide.
                float randomValue = Random.Range(valueByRing * i, valueByRing * i + valueByRing);//随机弹着点半径
                // The direction lies in the world XY plane (z 0) and is normalized, so only
                // randomValue sets the distance.
                Vector3 randomPoint = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);//随机方向向量
                Vector3 bulletPosition = this.transform.position + randomPoint.normalized * randomValue;
                return bulletPosition;
            }
        }
        // Returned when no ring carries that value.
        return Vector3.zero;
    }


    public void HighlightRing(int ring)
    {
        RingData data=null;
        foreach (RingData d in ringDatas)
        {
            if (d.ring == ring)
            {
                data = d;
                break;
            }
        }
        if (data != null)
        {
            data.Highlight();
        }
    }

    public void BulletHit(Vector3 hitPosition)
    {
        if (bulletHoles != null)
        {
            // Parented to the target so the hole follows it, then placed at the hit with zero
            // world rotation and unit local scale.
            GameObject bulletHole = Instantiate(bulletHoles, this.transform);
            bulletHole.transform.position = hitPosition;
            bulletHole.transform.eulerAngles = Vector3.zero;
            bulletHole.transform.localScale = Vector3.one;
        }
        // Deactivating the target also hides the holes parented to it.
        if (isHitDestroy)
        {
            gameObject.SetActive(false);
            Cyvotor_AudioManager.inter.Play(destroyAudio);
        }
        else
        {
            Cyvotor_AudioManager.inter.Play(hitAudio);
        }

        if (m_hitEffect != null)
        {
            // Left unparented so it stays in place after the target is hidden; it is removed after
            // 1.3 s.
            GameObject hitEffect = Instantiate(m_hitEffect, null);
            hitEffect.transform.position = hitPosition;
            Destroy(hitEffect, 1.3f);
        }

    }

    [System.Serializable]
    public class RingData
    {
        public int ring;

        public void Highlight()
        {

        }
    }
}
