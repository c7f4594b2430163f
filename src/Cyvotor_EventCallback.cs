/*
 * After each render, passes the camera's active render target to subscribers, and does this in
 * edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Cyvotor_EventCallback : MonoBehaviour {

    public delegate void Cyvotor_OnPostRender(RenderTexture texture);

    public Cyvotor_OnPostRender onPostRender;

    Camera thisCamera;
    Texture2D tex;

    // Use this for initialization
    void Start () {
        thisCamera = GetComponent<Camera>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Does nothing until Start has found the Camera, while nobody subscribes, or when the camera
    /// renders with no active texture.
    /// </summary>
    void OnPostRender()
    {
        if (onPostRender != null&&thisCamera!=null)
        {
            RenderTexture rTexture = thisCamera.activeTexture;
            if (rTexture != null)
            {
                onPostRender(rTexture);
            }
        }
    }
}
