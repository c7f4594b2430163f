using UnityEngine;

public class ShootingGunController : MonoBehaviour
{
    [SerializeField]
    private bool unlock;
    /// <summary>
    /// Unlocked if the serialized flag is set or the player unlocked it.
    /// </summary>
    public bool isUnlock { get { if (unlock) return true; return playerUnlock; } }
    bool playerUnlock = false;

    public Sprite icon;

    /// <summary>
    /// 開火點
    /// </summary>
    public Transform firePosition;

    public Transform sniperMirrorPosition;
    /// <summary>
    /// 子彈.
    /// </summary>
    public ShootingBullet _bullet;
    public ShootingBullet bullet { get { return _bullet; } set { _bullet = value; } }
    /// <summary>
    /// 攻擊力.
    /// </summary>
    public ShootingPropertyValue power = new ShootingPropertyValue();

    public int price = 0;

    [Header("AudioSetting")]
    public Cyvotor_AudioSetting loadBulletAudio = new Cyvotor_AudioSetting();
    public Cyvotor_AudioSetting toAimAudio = new Cyvotor_AudioSetting();
    public Cyvotor_AudioSetting fireAudio = new Cyvotor_AudioSetting();

    [Header("Hand")]
    public Transform hand;

    /// <summary>
    /// 扳机, its Animation plays on each shot.
    /// </summary>
    private Transform trigger;

    void Awake()
    {
        trigger = transform.Find("Body/Command/Trigger");

        // Throws at Awake if nothing under firePosition has a Cyvotor_ParticleEmission.
        Cyvotor_ParticleEmission particle = firePosition.GetComponentInChildren<Cyvotor_ParticleEmission>();
        particle.autoScale = true;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns null for null data. The bullet spawns at fireData.firePosition aimed at the first
    /// target position, so targetPositions needs at least one entry.
    /// </summary>
    public ShootingBullet Fire(FireData fireData)
    {
        if (fireData == null)
            return null;

        var bulletObj = GameObject.Instantiate(
            bullet.gameObject,
            null);

        var runTimeBullet = bulletObj.GetComponent<ShootingBullet>();
        runTimeBullet.transform.position = fireData.firePosition;
        runTimeBullet.transform.LookAt(fireData.targetPositions[0]);
        runTimeBullet.Fire(fireData);

        // 枪口火光: a new flash from the bullet's prefab at the fire position on each shot.
        GameObject.Instantiate(bullet.fireParticlePrefab, firePosition).GetComponent<Cyvotor_ParticleEmission>().autoScale = true;
        trigger.GetComponent<Animation>().Play();

        Cyvotor_AudioManager.inter.Play(fireAudio);

        return runTimeBullet;
    }

    public void HideHand()
    {
        hand.gameObject.SetActive(false);
    }

    public void ShowHand()
    {
        hand.gameObject.SetActive(true);
    }

    /// <summary>
    /// The save key is "GunUnlock" plus the GameObject name. Guns need distinct names, and renaming
    /// one loses its saved unlock.
    /// </summary>
    private string saveKey = "GunUnlock";

    /// <summary>
    /// Saves immediately, so the unlock persists without a separate Save call.
    /// </summary>
    public void Unlock()
    {
        playerUnlock = true;
        Save();
    }

    /// <summary>
    /// A missing key reads as 0, meaning locked. Until Load runs, playerUnlock stays false.
    /// </summary>
    public void Load()
    {
        playerUnlock = PlayerPrefs.GetInt(saveKey + gameObject.name) == 0 ? false : true;
    }

    public void Save()
    {
        PlayerPrefs.SetInt(saveKey + gameObject.name, playerUnlock ? 1 : 0);
    }
}
