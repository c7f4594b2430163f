/*
 * Drives one shooter's turn as a state machine: Update reads status each frame and moves it from
 * Wait through ToAim, Aim, Fire, BulletFly and ShowHitPos to LoadBullet. SetStatus applies each
 * state's camera, audio and time-scale side effects before raising onPlayerStatusChange. Player
 * input or an AI timer decides when to fire, and the shot is resolved up front into a FireData, by
 * a physics raycast for the player or a rolled ring for the AI, then handed to the gun. Coroutines
 * time the aiming and hit-view steps, and ResetPlayer cancels them and restores cameras, gun and
 * time scale for the next shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootingPlayerController : Cyvotor_ComponentSingletonObject<ShootingPlayerController>
{

    //event
    public delegate void OnPlayerStatusChange(PlayerStatus changeStatus);
    /// <summary>
    /// Raised at the end of SetStatus, after that state's side effects have run, so listeners see
    /// for example the reset already done on Wait.
    /// </summary>
    public OnPlayerStatusChange onPlayerStatusChange;
    //battle onFire 
    public delegate void OnFire(FireData data);
    /// <summary>
    /// Raised once per shot with the resolved FireData, after the gun has fired and before the
    /// targets are stopped.
    /// </summary>
    public OnFire onFire;


    //prefab
    [Header("Gun Prefab")]
    public ShootingGunController gunControllerPrefab;
    [Header("SniperMirror Prefab")]
    public ShootingSniperMirror sniperMirrorPrefab;
    [Header("Bullet Prefab")]
    public ShootingBullet bulletPrefab;
    [Header("Other")]
    public AudioSource breatheAudio;

    //self
    private ShootingGunController gunController;
    private ShootingSniperMirror sniperMirror;

    //root
    private Transform gunRoot;
    /// <summary>
    /// Parent of the gun while the AI aims; ResetPlayer moves the gun back under gunRoot.
    /// </summary>
    private Transform aiGunRoot;
    //camera
    Camera m_mainCamera;
    Camera m_gunCamera;
    Camera m_sniperMirrorCamera;
    //set
    private float standardField = 45;
    /// <summary>
    /// Narrowest field of view in degrees; scope zoom maps the standard 45 down toward this.
    /// </summary>
    private float maxZoom = 14;

    //Fire
    private ShootingBullet currentFireBullet;
    /// <summary>
    /// Result of the last shot; ShowHitPos reads its final position to aim the zoom.
    /// </summary>
    private FireData fireData;

    /// <summary>
    /// Set by AIAim and cleared by ResetPlayer, so AI control lasts one shot; while it is set,
    /// player clicks and view dragging are ignored.
    /// </summary>
    private bool isAIControl = false;
    //status
    public PlayerStatus status = PlayerStatus.Wait;
    public enum PlayerStatus
    {
        /// <summary>
        /// Passes straight to Wait on the first Update, which runs ResetPlayer.
        /// </summary>
        Load,
        Wait,           //待机
        ToAim,          //由待机切换到瞄准
        Aim,            //瞄准
        Fire,           //射击
        BulletFly,      //子弹飞行
        ShowHitPos,     //镜头推到命中位置
        LoadBullet,     //子弹重新上膛
    }

    //getter
    public Camera mainCamera
    {
        get
        {
            return m_mainCamera;
        }
    }
    public Camera gunCamera
    {
        get
        {
            return m_gunCamera;
        }
    }
    public Camera sniperMirrorCamera
    {
        get
        {
            return m_sniperMirrorCamera;
        }
    }


    /// <summary>
    /// Seconds the player may hold aim before the shot fires on its own; AIAim replaces aiAimTime
    /// with a random 2 to 7 seconds.
    /// </summary>
    private float aimTime = 20;
    private float aiAimTime = 5;
    //瞄准进度
    public float getAimValue
    {
        get
        {
            // Goes from 1 at aim start toward 0 at aimTime; e.g. 5 s into a 20 s aim gives 1 -
            // 0.25 = 0.75.
            float aimProgress = (Time.time - aimStartTime) / aimTime;
            return 1.0f - aimProgress;
        }
    }

    public void Init()
    {
        SetInstance(this);
        gunRoot = transform.Find("Gun");
        aiGunRoot = gunRoot.Find("AIGunRoot");
        // Prefabs assigned on GameController take precedence over those set in the Inspector.
        if (GameController.gunPrefab != null)
        {
            gunControllerPrefab = GameController.gunPrefab;
        }
        if (GameController.sniperMirrorPrefab != null)
        {
            sniperMirrorPrefab = GameController.sniperMirrorPrefab;
        }
        if (GameController.bulletPrefab != null)
        {
            bulletPrefab = GameController.bulletPrefab;
        }
        //gun
        GameObject gun = Instantiate(gunControllerPrefab.gameObject, gunRoot);
        // The inner assignment zeroes the local position, and its value, Vector3.zero, then zeroes
        // the rotation as well.
        gun.transform.localEulerAngles = (gun.transform.localPosition = Vector3.zero);
        gunController = gun.GetComponent<ShootingGunController>();

        //mirror
        GameObject mirror = Instantiate(sniperMirrorPrefab.gameObject, gunController.sniperMirrorPosition);
        mirror.transform.localEulerAngles = (mirror.transform.localPosition = Vector3.zero);
        sniperMirror = mirror.GetComponent<ShootingSniperMirror>();

        // The gun fires the bullet prefab chosen above.
        gunController.bullet = bulletPrefab;



        m_mainCamera = Camera.main;
        m_gunCamera = transform.Find("GunCamera").GetComponent<Camera>();
        m_sniperMirrorCamera = transform.Find("SniperMirrorCamera").GetComponent<Camera>();


        // Runs last because it uses the cameras, gun and mirror found and created above.
        ResetPlayer();
    }
    #region status

    //Status
    public void SetStatus(PlayerStatus setStatus)
    {
        status = setStatus;
        switch (setStatus)
        {
            case PlayerStatus.Wait:
                // Wait cancels running coroutines and restores camera and gun, so leaving ToAim
                // early also aborts the aiming animation.
                ResetPlayer();
                break;
            case PlayerStatus.ToAim:
                if (!isAIControl)
                {
                    // Breathing plays only for the player and stops on Fire or in ResetPlayer.
                    breatheAudio.Play();
                }
                break;
            case PlayerStatus.Fire:
                breatheAudio.Stop();
                break;
            case PlayerStatus.BulletFly:
                m_gunCamera.enabled = false;
                // Slow motion for the bullet; Update ramps it back toward 1 while the bullet
                // flies.
                Time.timeScale = 0.01f;

                //设置相机位置
                Vector3 firePos = gunController.firePosition.position;
                int bulletCount = GameController.instance.gameLevel.bulletLimit - GameController.instance.gamingData.fireCount;

                Vector3 cameraPos = firePos + Vector3.left * 0.6f + Vector3.forward * 1.0f + Vector3.up * 0.6f;
                // While this count shows bullets left, the view sits 0.3 left, 0.3 up and 0.4
                // behind the muzzle at 0.03 time scale; otherwise it sits 0.6 left, 1.0 ahead and
                // 0.6 up at 0.01.
                if (bulletCount > 0)
                {
                    Time.timeScale = 0.03f;
                    cameraPos = firePos + Vector3.left * 0.3f + Vector3.up * 0.3f - Vector3.forward * 0.4f;
                }

                m_mainCamera.transform.position = cameraPos;
                m_mainCamera.fieldOfView = standardField;
                StartCoroutine(BulletFly());

                break;
            case PlayerStatus.ShowHitPos:
                // The last entry is the final hit point. GetFireData and GetOnlineFireData always
                // add at least one entry.
                float needDistance = Vector3.Distance(m_mainCamera.transform.position, fireData.targetPositions[fireData.targetPositions.Count - 1]);

                // Farther hits get a narrower view: a hit 51 units away gives 255 / 51 = 5
                // degrees.
                float fieldValue = (255.0f / needDistance);

                // Tween length follows the size of the field of view change; from 45 to 5 it is 40
                // / 150, about 0.27 s.
                float cameraMoveTime = ((m_mainCamera.fieldOfView - fieldValue) / 150f);

                m_mainCamera.GetComponent<Cyvotor_TweenRuntime>().animationTime = cameraMoveTime;
                m_mainCamera.GetComponent<Cyvotor_TweenRuntime>().SetFirstTweenValue(m_mainCamera.fieldOfView, fieldValue);
                m_mainCamera.GetComponent<Cyvotor_TweenRuntime>().Play();
                // Holds on the hit for 1.3 s after the zoom ends before moving to LoadBullet.
                StartCoroutine(ShowHitPosition(cameraMoveTime + 1.3f));
                break;
            default:
                break;
        }

        if (onPlayerStatusChange != null)
        {
            onPlayerStatusChange(setStatus);
        }
    }

    #endregion

    #region frame

    #region control player

    void Update()
    {

        // Only a full pause stops the state machine; the slow motion of BulletFly still lets it
        // run.
        if (Time.timeScale == 0)
        {
            //时间暂停
            return;
        }

        switch (status)
        {
            case PlayerStatus.Load:
                SetStatus(PlayerStatus.Wait);
                break;
            case PlayerStatus.Wait:
                // The same press also starts view dragging in RotateView, since status is ToAim by
                // the time it runs.
                if (Input.GetMouseButtonDown(0))
                {
                    if (!PointerOverUI())
                    {
                        Aim();
                    }
                }
                break;
            //等待切换到瞄准时
            case PlayerStatus.ToAim:
                // Releasing, or moving over UI, before the aiming animation ends cancels the aim
                // through Wait.
                if (Input.GetMouseButtonUp(0))
                {
                    SetStatus(PlayerStatus.Wait);
                }
                if (PointerOverUI())
                {
                    SetStatus(PlayerStatus.Wait);
                }
                break;
            //瞄准时
            case PlayerStatus.Aim:

                if (!isAIControl)
                {
                    // Releasing the button fires; holding it past aimTime fires anyway.
                    if (Time.time - aimStartTime < aimTime)
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            SetStatus(PlayerStatus.Fire);
                        }
                    }
                    else
                    {
                        SetStatus(PlayerStatus.Fire);
                    }
                }
                else
                {
                    // The AI keeps the gun and scope pointed at the moving target until its aim
                    // time ends, then fires.
                    if (Time.time - aimStartTime < aiAimTime)
                    {
                        Transform target = GameController.instance.targetSetting.moveTran;
                        if (target != null)
                        {
                            aiGunRoot.LookAt(target);
                            sniperMirrorCamera.transform.LookAt(target);
                        }
                    }
                    else
                    {
                        SetStatus(PlayerStatus.Fire);
                    }
                }

                break;
            //射击
            case PlayerStatus.Fire:

                if (!isAIControl)
                {
                    Fire();
                }
                else
                {
                    AIFire();
                }

                // Fire lasts one frame: the shot is resolved and the state moves on at once.
                SetStatus(PlayerStatus.BulletFly);

                break;
            //子弹飞行期间
            case PlayerStatus.BulletFly:
                // Runs each frame until the bullet reports a hit.
                if (currentFireBullet.isHit)
                {
                    SetStatus(PlayerStatus.ShowHitPos);
                }
                else
                {
                    Vector3 targetPos = currentFireBullet.transform.position;

                    m_mainCamera.transform.LookAt(targetPos);

                    //使相机持续向前移动  
                    Vector3 moveDistance = Vector3.forward * Time.deltaTime * 25;

                    // While the bullet is behind the camera on z the camera moves along world
                    // forward; otherwise it moves along its own forward, which LookAt has just
                    // turned toward the bullet.
                    if (targetPos.z < m_mainCamera.transform.position.z)
                    {
                        m_mainCamera.transform.Translate(moveDistance, Space.World);
                    }
                    else
                    {
                        m_mainCamera.transform.Translate(moveDistance, Space.Self);
                    }

                    float timeScale = Time.timeScale;
                    // Time.deltaTime is itself scaled, so the climb back to 1 starts slowly and
                    // speeds up as the scale grows.
                    timeScale += 2.5f * Time.deltaTime;
                    timeScale = timeScale > 1 ? 1 : timeScale;
                    Time.timeScale = timeScale;
                }
                break;
            //加载子弹
            case PlayerStatus.LoadBullet:

                // Wait runs ResetPlayer through SetStatus; NextRound comes only after the player
                // is reset.
                SetStatus(PlayerStatus.Wait);

                ResetPlayer();

                GameController.instance.NextRound();
                break;
            default:
                break;
        }

        //旋转视角
        if (status == PlayerStatus.Wait || status == PlayerStatus.ToAim || status == PlayerStatus.Aim)
        {
            // Runs after the switch, so a state change made this frame decides whether dragging
            // applies.
            RotateView();
        }
    }

    bool PointerOverUI()
    {
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// AI自动射击
    /// </summary>
    private void AIFire()
    {
        // The AI shot is not raycast; its hit point comes from the rolled ring.
        fireData = GetOnlineFireData();
        currentFireBullet = gunController.Fire(fireData);
        if (onFire != null)
        {
            onFire(fireData);
        }

        // Stops the targets' motion; ResetPlayer starts it again.
        GameController.instance.targetSetting.Stop();
    }

    /// <summary>
    /// 射击
    /// </summary>
    private void Fire()
    {
        fireData = GetFireData();
        currentFireBullet = gunController.Fire(fireData);

        // Ends any drag so the view holds still while the bullet flies.
        isRotateView = false;

        if (onFire != null)
        {
            onFire(fireData);
        }

        GameController.instance.targetSetting.Stop();
    }

    /// <summary>
    /// 获得射击信息
    /// </summary>
    /// <returns>The fire data.</returns>
    private FireData GetFireData()
    {
        fireData = new FireData();
        fireData.firePosition = gunController.firePosition.position;

        ShootingWind gameWind = GameController.instance.gameWind;

        // The aim direction is 200 units along the view, with wind added as an offset.
        Vector3 rayVector = m_mainCamera.transform.forward * 200;
        if (gameWind != null)
        {
            //计算风的影响
            Vector3 windVector = gameWind.direction * gameWind.intensity;
            // Wind resistance is a percentage: 25 keeps 75% of the wind, so direction (1,0,0) at
            // intensity 8 adds (6,0,0).
            windVector *= 1 - (bulletPrefab.windResistance.value / 100);
            rayVector += windVector;
        }
        Ray ray = new Ray(m_mainCamera.transform.position, rayVector);
        // RaycastAll returns hits in no set order, hence the sort by distance.
        RaycastHit[] hits = Physics.RaycastAll(ray);
        System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
        if (hits.Length > 0)
        {
            bool isHitTarget = false;
            for (int i = 0; i < hits.Length; i++)
            {
                RaycastHit hit = hits[i];
                ShootingTarget target = hit.collider.GetComponent<ShootingTarget>();
                if (target != null)
                {
                    isHitTarget = true;
                    fireData.targets.Add(target);
                    fireData.targetPositions.Add(hit.point);

                    // Each punctured target adds its ring, so one shot can score on several
                    // targets.
                    fireData.ring += target.GetRing(hit.point);
                    // Hits are sorted nearest first, so the loop collects the targets along the
                    // ray up to the first one that cannot be punctured.
                    if (!target.isPuncture)
                    {
                        break;
                    }
                }
            }

            if (isHitTarget)
            {
                return fireData;
            }
        }

        // On a miss the end point is 100 units along the view plus the wind offset, since 200
        // forward minus 100 forward leaves 100.
        Vector3 targetPos = m_mainCamera.transform.position + rayVector - m_mainCamera.transform.forward * 100;
        fireData.targetPositions.Add(targetPos);

        return fireData;
    }

    /// <summary>
    /// 获取在线子弹数据
    /// </summary>
    /// <returns>The online fire data.</returns>
    private FireData GetOnlineFireData()
    {
        fireData = new FireData();
        fireData.firePosition = gunController.firePosition.position;

        // Only targets under targetSetting are candidates, checked in hierarchy order.
        ShootingTarget[] targets = GameController.instance.targetSetting.GetComponentsInChildren<ShootingTarget>();

        //AIFireRing
        int AIFireRing = GetAIFireRing();

        if (targets.Length > 0)
        {
            for (int i = 0; i < targets.Length; i++)
            {
                ShootingTarget target = targets[i];
                Vector3 hitPos = target.GetRingPosition(AIFireRing);
                Debug.Log("AIFireRing:" + AIFireRing);
                // A zero vector means the target gives no position for this ring; the first target
                // that gives one is hit.
                if (hitPos != Vector3.zero)
                {
                    fireData.targets.Add(target);
                    fireData.targetPositions.Add(hitPos);
                    fireData.ring = AIFireRing;
                    break;
                }
            }
        }

        // With no target to hit, the shot misses and ends 100 units along the view, as the
        // player's miss does.
        if (fireData.targetPositions.Count == 0)
        {
            fireData.targetPositions.Add(m_mainCamera.transform.position + m_mainCamera.transform.forward * 100);
        }

        return fireData;
    }

    /// <summary>
    /// AIFireRing
    /// </summary>
    /// <returns>The AI fire ring.</returns>
    private int GetAIFireRing()
    {

        // Higher levels shrink the 8, 9 and 10 weights and grow the 12 weight: level 1 gives about
        // 0.89, 1.13, 1.43 and 0.83, so 12 in about 19% of shots, and level 3 gives about 0.47,
        // 0.56, 0.67 and 1.17, so 12 in about 41%.
        float level = GameController.instance.gameLevel.levelID;
        //r8:r9:r10:r12


        float ring8 = 8.0f / (level * level + 8.0f);
        float ring9 = 9.0f / (level * level + 7.0f);
        float ring10 = 10.0f / (level * level + 6.0f);
        float ring12 = (level * 2 + 8.0f) / 12.0f;

        float weightSum = ring8 + ring9 + ring10 + ring12;
        float randomValue = UnityEngine.Random.Range(0.0f, weightSum);

        Debug.Log("Total:" + weightSum + "  Pro:" + randomValue);

        // Bands are checked from the top down. Since randomValue never goes below 0 and the four
        // bands together reach 0, the result 7 only appears at the exact edge.
        if (randomValue > weightSum - ring12)
        {
            return 12;
        }
        else if (randomValue > weightSum - ring12 - ring10)
        {
            return 10;
        }
        else if (randomValue > weightSum - ring12 - ring10 - ring9)
        {
            return 9;
        }
        else if (randomValue > weightSum - ring12 - ring10 - ring9 - ring8)
        {
            return 8;
        }
        else
        {
            return 7;
        }
    }

    /// <summary>
    /// Mouse position at the previous frame of a drag.
    /// </summary>
    private Vector3 inputMousePosition = Vector3.zero;
    /// <summary>
    /// Drag distance summed since the press, scaled to screen width; it sets the turn speed, not
    /// the angle.
    /// </summary>
    private Vector3 changeValue = Vector3.zero;

    private bool isRotateView;
    private void RotateView()
    {

        if (isAIControl)
        {
            //isAICOntrol
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (!PointerOverUI())
            {
                // A press that starts over UI never enables rotation for that drag.
                inputMousePosition = Input.mousePosition;
                changeValue = Vector3.zero;
                isRotateView = true;
            }

        }

        if (Input.GetMouseButton(0))
        {
            if (isRotateView)
            {

                // Scales drag to a 512-pixel-wide screen: at 1024 px a 100-pixel drag adds 100 *
                // 0.5 * 0.2 = 10, turning the view 10 * 0.3 = 3 degrees per second while held
                // there.
                float screenscale = 512f / Screen.width;
                changeValue += (Input.mousePosition - inputMousePosition) * screenscale * 0.2f;
                inputMousePosition = Input.mousePosition;
                rotateViewX += changeValue.x * Time.deltaTime * 0.3f;
                rotateViewY -= changeValue.y * Time.deltaTime * 0.3f;

                // Yaw stays within plus or minus 40 degrees, and pitch between -50 and 25.
                rotateViewX = rotateViewX > 40 ? 40 : rotateViewX;
                rotateViewX = rotateViewX < -40 ? -40 : rotateViewX;

                rotateViewY = rotateViewY > 25 ? 25 : rotateViewY;
                rotateViewY = rotateViewY < -50 ? -50 : rotateViewY;

                Vector3 gunRootRotation = new Vector3(rotateViewY, rotateViewX, 0);
                // Rotates this whole object, which parents the gun root and the gun and scope
                // cameras.
                transform.localEulerAngles = gunRootRotation;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            changeValue = Vector3.zero;
            inputMousePosition = Vector3.zero;
            isRotateView = false;
        }

    }



    private float rotateViewX;
    private float rotateViewY;
    #endregion

    #region game


    //开始瞄准时间
    private float aimStartTime;

    //AI瞄准
    public void AIAim()
    {
        // The AI aims for a random 2 to 7 seconds; status stays unchanged until ToAim sets Aim.
        aiAimTime = UnityEngine.Random.Range(2.0f, 7.0f);
        StartCoroutine(ToAim(true));
        isRotateView = false;
        isAIControl = true;
    }

    //玩家开始瞄准
    public void Aim()
    {
        // The player cannot start aiming while the AI has control.
        if (!isAIControl)
        {
            SetStatus(PlayerStatus.ToAim);
            StartCoroutine(ToAim(false));
        }
    }
    //瞄准动画移动相机
    IEnumerator ToAim(bool isAI)
    {
        //镜子动画
        m_sniperMirrorCamera.GetComponent<Cyvotor_TweenRuntime>().Play();
        //枪动画
        if (!isAI)
        {
            gunController.GetComponent<Cyvotor_TweenRuntime>().Play();
        }
        else
        {
            // The gun moves under aiGunRoot, which Update turns toward the target.
            gunController.transform.parent = aiGunRoot;
            gunController.transform.localEulerAngles = (gunController.transform.localPosition = Vector3.zero);

            yield return new WaitForSeconds(0.4f);

            aiGunRoot.GetComponent<Cyvotor_TweenRuntime>().Play();
        }

        //上子弹声音
        Cyvotor_AudioManager.inter.Play(gunController.loadBulletAudio);

        yield return new WaitForSeconds(0.7f);

        if (!isAI)
        {
            //相机动画
            float zoomValue = (standardField - maxZoom) * (1 - ShootingPlayerController.instance.sniperMirror.zoom.value / 100f) + maxZoom;
            if (GameController.instance.gamingData.useMaxZoom)
            {
                zoomValue = maxZoom;
            }
            m_mainCamera.GetComponent<Cyvotor_TweenRuntime>().animationTime = 0.7f;
            m_mainCamera.GetComponent<Cyvotor_TweenRuntime>().SetFirstTweenValue(standardField, zoomValue);
            m_mainCamera.GetComponent<Cyvotor_TweenRuntime>().Play();

            m_gunCamera.GetComponent<Cyvotor_TweenRuntime>().Play();

            yield return new WaitForSeconds(0.7f);
        }

        SetStatus(PlayerStatus.Aim);

        // Aim time counts from here, after about 1.4 s of animation for the player and 1.1 s for
        // the AI.
        aimStartTime = Time.time;
    }

    public void CameraShake()
    {
        GetComponent<Animation>().Play();
    }

    //子弹飞行
    IEnumerator BulletFly()
    {
        yield return new WaitForSeconds(0.2f);
    }

    IEnumerator ShowHitPosition(float waitTime)
    {
        CameraShake();
        yield return new WaitForSeconds(waitTime);
        // Update then turns LoadBullet into Wait and starts the next round.
        SetStatus(PlayerStatus.LoadBullet);
    }




    #endregion

    #endregion

    #region other
    /// <summary>
    /// 重置
    /// </summary>
    private void ResetPlayer()
    {
        // Cancels the aiming and hit-view coroutines so none can change status after the reset.
        StopAllCoroutines();

        // Undoes the slow motion of BulletFly.
        Time.timeScale = 1;

        //相机

        m_mainCamera.GetComponent<Cyvotor_TweenRuntime>().enabled = false;
        m_mainCamera.fieldOfView = standardField;
        m_mainCamera.transform.localPosition = Vector3.zero;
        m_mainCamera.transform.localEulerAngles = Vector3.zero;
        m_gunCamera.enabled = true;
        m_gunCamera.GetComponent<Cyvotor_TweenRuntime>().enabled = false;
        m_gunCamera.fieldOfView = standardField;
        m_sniperMirrorCamera.GetComponent<Cyvotor_TweenRuntime>().enabled = false;
        // Returns the scope camera to its tween's starting rotation.
        m_sniperMirrorCamera.transform.localEulerAngles = m_sniperMirrorCamera.GetComponent<Cyvotor_TweenRuntime>().firstTween.fromVector;

        //gun
        gunController.transform.parent = gunRoot;
        // Moves the gun back from aiGunRoot after an AI shot.
        gunController.transform.localEulerAngles = Vector3.zero;
        gunController.GetComponent<Cyvotor_TweenRuntime>().enabled = false;
        gunController.GetComponent<Cyvotor_TweenRuntime>().PlayAtTime(0);
        aiGunRoot.GetComponent<Cyvotor_TweenRuntime>().enabled = false;
        aiGunRoot.GetComponent<Cyvotor_TweenRuntime>().PlayAtTime(0);

        breatheAudio.Stop();
        // Restarts the target motion stopped when a shot is fired.
        GameController.instance.targetSetting.Play();

        // AI control ends with each reset, so every AI shot needs its own AIAim call.
        isAIControl = false;
    }
    #endregion
}

/// <summary>
/// Result of one shot: ring is the score summed over hit targets. When there are hits, targets and
/// targetPositions line up entry by entry, and a miss holds one position with no target. The last
/// position is where the hit view zooms.
/// </summary>
public class FireData
{
    public int ring = 0;
    public Vector3 firePosition;
    public List<Vector3> targetPositions = new List<Vector3>();
    public List<ShootingTarget> targets = new List<ShootingTarget>();
}
