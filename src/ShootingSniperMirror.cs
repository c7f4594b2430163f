using UnityEngine;

/// <summary>
/// A scope whose view comes from the player's sniper camera. Each rendered frame is shown on
/// spriteRender.
/// </summary>
public class ShootingSniperMirror : MonoBehaviour {

    public Sprite icon;

    public MeshRenderer spriteRender;

    Camera camera;

    Camera mainCamera;

    [SerializeField]
    private bool unlock;

    private bool playerUnlock;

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

    public ShootingPropertyValue zoom = new ShootingPropertyValue();

    // Use this for initialization
    void Start () {
        camera= Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.sniperMirrorCamera;
        mainCamera = Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.mainCamera;
        // The sniper camera needs a Cyvotor_EventCallback component. Its post-render event
        // supplies the RenderTexture shown here.
        camera.GetComponent<Cyvotor_EventCallback>().onPostRender += OnPostRenderEvent;
    }
	
	// Update is called once per frame
	void Update () {
        camera.transform.position = mainCamera.transform.position;
        // The scope camera follows the main camera's position at 0.26 times its field of view. A
        // 60 degree main view gives 15.6 degrees.
        camera.fieldOfView = mainCamera.fieldOfView * 0.26f;
    }

    void OnPostRenderEvent(RenderTexture tex)
    {
        if (tex != null)
        {
            spriteRender.material.mainTexture = tex;
        }
    }

    void OnDestroy()
    {
        // The sniper camera can outlive the scope, so the handler is removed with the scope.
        if (camera != null)
        {
            camera.GetComponent<Cyvotor_EventCallback>().onPostRender -= OnPostRenderEvent;
        }
    }


    string saveKey = "GunUnlock";
    public void Unlock()
    {
        playerUnlock = true;
        Save();
    }

    public void Load()
    {
        // The unlock is keyed by "GunUnlock" plus the GameObject name, so each scope needs a
        // distinct object name.
        playerUnlock = PlayerPrefs.GetInt(saveKey + gameObject.name) == 0 ? false : true;
    }

    public void Save()
    {
        PlayerPrefs.SetInt(saveKey + gameObject.name, playerUnlock ? 1 : 0);
    }
}
