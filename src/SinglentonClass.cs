using UnityEngine;

/// <summary>
/// Instance is resolved in order: the cached instance, then any scene object of type T, then a
/// hidden new object. Awake keeps the first instance, even one the getter has already found.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    GameObject obj = new GameObject();
                    // A HideAndDontSave object is hidden from the hierarchy and is not saved or
                    // unloaded with scenes.
                    obj.hideFlags = HideFlags.HideAndDontSave;
                    _instance = obj.AddComponent(typeof(T)) as T;
                }
            }

            return _instance;
        }
    }

    public virtual void Awake()
    {
        // Runs before the duplicate check, so a duplicate is briefly marked persistent and then
        // destroyed.
        DontDestroyOnLoad(this.gameObject);

        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }
}

/// <summary>
/// Unlike SingeltonBase, this one stays bound to the scene and leaves duplicates alive. After a
/// scene change the cached object is destroyed, and == null treats it as missing, so a new lookup
/// runs.
/// </summary>
public class SingletonForScripts<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                 
                if(_instance == null)
                {
                   GameObject obj = new GameObject();
                    obj.hideFlags = HideFlags.HideAndDontSave;
                    _instance = obj.AddComponent(typeof(T)) as T;
                }
                  
            }
            
            return _instance;
        }
    }
    
    public virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
    }
}
