/*
 * Keeps one static reference for each closed type T, pointing at the component whose Awake ran
 * last, and casts it back to T on read; Show and Hide switch that component's GameObject on and
 * off.
 */
using UnityEngine;

public class Cyvotor_ComponentSingletonObject<T>:MonoBehaviour where T:MonoBehaviour {

    private static bool applicationIsQuitting = false;    
    private static MonoBehaviour _instance = null;

    public static T instance
    {
        get
        {
                return (T)_instance;
        }
    }

    /// <summary>
    /// Subclasses that override this must call base.Awake, or instance stays unset.
    /// </summary>
    public virtual void Awake()
    {
        SetInstance(this);
    }

    //設置單例
    public void SetInstance(MonoBehaviour setI)
    {
        _instance = setI;
    }

    public virtual void Show()
    {
        _instance.gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        _instance.gameObject.SetActive(false);
    }
}
