/*
 * Lazily finds a T in the scene, or else makes a GameObject named after T, adds T and calls Init.
 * The cached instance is looked up again once it reads as null, as a destroyed object does.
 */
using UnityEngine;

//MonoBehaviour单例：场景中已有的那个，否则新建一个以类型命名的GameObject（原生回调按此名查找）
public class UnitySingleton<T> : MonoBehaviour where T : UnitySingleton<T>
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
                    GameObject go = new GameObject(typeof(T).Name);
                    _instance = go.AddComponent<T>();
                    _instance.Init();
                }
            }
            return _instance;
        }
    }

    //初始化，只在创建时调用一次
    public virtual void Init()
    {
    }
}
