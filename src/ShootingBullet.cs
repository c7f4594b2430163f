/*
 * Moves a fired bullet along a chain of target positions with a position tween, one leg for each
 * tween finish. As each position is reached, the target there is hit; after the last one, the shot
 * is reported to the GameController singleton and the bullet removes itself. It also carries shop
 * data: price, icon, and an unlock state saved in PlayerPrefs under the GameObject's name.
 */
using UnityEngine;

public class ShootingBullet : MonoBehaviour {

    Cyvotor_PositionTween tween;

    FireData currentFireData;

    bool _isHit;

    [SerializeField]
    private bool unlock;

    private bool playerUnlock;

    public bool isHit
    {
        get
        {
            return _isHit;
        }
    }

    /// <summary>
    /// A serialized unlock flag makes the bullet unlocked from the start; otherwise the player's
    /// saved purchase decides.
    /// </summary>
    public bool isUnlock
    {
        get
        {
            if (unlock)
            {
                return true;
            }
            else
            {
                return playerUnlock;
            }
        }
    }

    public int price;

    public Sprite icon;

    [Header("Audio")]
    public Cyvotor_AudioSetting hitAudio;
    public Cyvotor_AudioSetting flyAudio;

    [Header("Effect")]
    public GameObject flyEffect;
    /// <summary>
    /// 枪口火光, made at the gun's fire position on each shot.
    /// </summary>
    public GameObject fireParticlePrefab;

    public ShootingPropertyValue windResistance=new ShootingPropertyValue();

    /// <summary>
    /// Index of the next leg in OnFinishing, which also equals the number of legs already started.
    /// </summary>
    int hitID;
    // Use this for initialization
    void Start () {
        tween = GetComponent<Cyvotor_PositionTween>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Fire(FireData fireData)
    {
        hitID = 0;
        // Fetched here as well because Fire can be called before Start has run.
        if (tween == null)
        {
            tween = gameObject.GetComponent<Cyvotor_PositionTween>();
        }
        // OnFinishing is both the tween's finish callback and, through the direct call below, the
        // starter of the first leg.
        tween.AddOnFinished(OnFinishing);
        currentFireData = fireData;
        OnFinishing();
        if (flyEffect != null)
        {
            Instantiate(flyEffect, transform);
        }
        Cyvotor_AudioManager.inter.Play(flyAudio);
    }

    void OnFinishing()
    {
        Vector3 fromPos=Vector3.zero;
        Vector3 endPos = Vector3.zero;
        // Trace with 2 targets: Fire flies firePosition to p0 (hitID becomes 1). The next finish
        // flies p0 to p1 and hits target 0 at p0 (hitID becomes 2). The last finish finds 2 not
        // below 2, hits target 1 at p1 and reports.
        if (hitID == 0)
        {
            fromPos = currentFireData.firePosition;
            // targetPositions needs at least one entry even with no targets, since the first leg
            // always ends at index 0.
            endPos = currentFireData.targetPositions[0];
            BulletMove(fromPos, endPos);
        }
        else if (hitID < currentFireData.targets.Count)
        {
            fromPos = currentFireData.targetPositions[hitID - 1];
            endPos = currentFireData.targetPositions[hitID];
            BulletMove(fromPos, endPos);
            ShootingTarget hitTarget = currentFireData.targets[hitID - 1];
            // The target hit is the one at the position just reached (fromPos), not the one this
            // leg heads toward.
            ShowBulletHoles(hitTarget, fromPos);
        }
        else
        {
            
            fromPos = currentFireData.targetPositions[hitID-1];
            if (currentFireData.targets.Count > 0)
            {
                ShootingTarget hitTarget = currentFireData.targets[hitID - 1];
                ShowBulletHoles(hitTarget, fromPos);
            }
            // Hidden at once and destroyed one second later.
            Cyvotor_ComponentSingletonObject<GameController>.instance.Fired(currentFireData);
            _isHit = true;
            gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }
        hitID++;
        
    }

    private void ShowBulletHoles(ShootingTarget thisTarget,Vector3 hitPosition)
    {
        if (thisTarget != null)
        {
            thisTarget.BulletHit(hitPosition);
        }
    }

    private void BulletMove(Vector3 fromPos,Vector3 toPos)
    {
        tween.fromVector = fromPos;
        tween.toVector = toPos;
        float distance = Vector3.Distance(fromPos, toPos);
        // Fixed speed of 70 units per second: a 35-unit leg lasts 0.5 s.
        tween.animationTime = distance / 70f;
        tween.Play();
    }

    public void Unlock()
    {
        playerUnlock = true;
        Save();
    }

    string saveKey = "BulletUnlock";

    public void Load()
    {
        // Key is "BulletUnlock" plus the GameObject name, so renaming the object loses its saved
        // state. Any nonzero value means unlocked.
        playerUnlock = PlayerPrefs.GetInt(saveKey + gameObject.name) == 0 ? false : true;
    }

    public void Save()
    {
        PlayerPrefs.SetInt(saveKey + gameObject.name, playerUnlock ? 1 : 0);
    }
}
