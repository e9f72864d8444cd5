/*
 * Provides one shared static instance of component type T. Instance returns the cached component;
 * otherwise it searches GameObjects carrying the tags in findTags for a T, caches the first one
 * found, and logs a warning if there is none. Awake calls CheckInstance, which caches the first
 * object and removes later duplicates.
 */
using UnityEngine;

/// <summary>
/// Singleton mono behaviour fast.
/// </summary>
public abstract class SingletonMonoBehaviourFast<T> : MonoBehaviour where T : SingletonMonoBehaviourFast<T>
{
    protected static readonly string[] findTags = { "GameController" };
    protected static T instance;

    protected SingletonMonoBehaviourFast()
    {

    }

    /// <summary>
    /// Instance当たったらいい感じに探して返してくれる.
    /// </summary>
    public static T Instance
    {
        get
        {
            // Unity's overloaded comparison treats a destroyed component as null, so a destroyed
            // cached instance triggers a fresh search.
            if (instance != null)
            {
                return instance;
            }

            var type = typeof(T);

            foreach (var tag in findTags)
            {
                // Only objects carrying a tag in findTags are searched, so before its own Awake
                // runs, T is found only on such an object.
                var gameObjects = GameObject.FindGameObjectsWithTag(tag);
                for (var i = 0; i < gameObjects.Length; ++i)
                {
                    instance = (T)gameObjects[i].GetComponent(type);
                    if (instance != null)
                    {
                        return instance;
                    }
                }
            }

            Debug.LogWarning(string.Format(
                "{0} is not found", type.Name));

            return instance;
        }
    }

    //=========================================================
    /// <summary>
    /// Awake this instance.
    /// </summary>
    virtual protected void Awake()
    {
        // アタッチされているか確認して、残ってたら実行
        CheckInstance();
    }

    /// <summary>
    /// Check the instance.
    /// 二重生成チェック
    /// </summary>
    /// <returns>true:初アタッチ<br>
    ///          false<br></returns>
    protected bool CheckInstance()
    {
        if (instance == null)
        {
            instance = (T)(MonoBehaviour)this;
            return true;
        }
        else if (Instance == this)
        {
            return true;
        }

        // Destroys only this duplicate component, not its GameObject, and returns false.
        Destroy(this);
        return false;
    }
}
