/*
 * Loads assets from Unity Resources by path for UI and gameplay code. Load instantiates a prefab
 * under a parent, resets its transforms and activates it. The other methods return a sprite,
 * material or sound, log an error for a missing path and return null, so callers must check the
 * result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResourceLoader : Singleton<ResourceLoader>
{ 

    private Dictionary<string, Sprite> spriteDic = new Dictionary<string, Sprite>();

    public GameObject Load(string path, Transform parent = null)
    {
        GameObject instObj = Resources.Load<GameObject>(path);
        GameObject newObj = GameObject.Instantiate<GameObject>(instObj);
        // A null parent leaves the object at the scene root. Parenting happens before the reset
        // calls, so they act on the object already under its parent.
        newObj.transform.SetParent(parent);
        UGUITools.ResetTransform(newObj.transform);

        // Only UI objects carry a RectTransform, so the extra reset applies to them alone.
        RectTransform t = newObj.GetComponent<RectTransform>();
        if (t != null)
            UGUITools.ResetRectTransform(t);

        newObj.SetActive(true);

        return newObj;
    }

    public Sprite LoadSprite(string path)
    {
        //优先查找缓存
        Sprite sp;
        spriteDic.TryGetValue(path, out sp);
        // TryGetValue leaves sp null on a miss, so this one check covers both a cache miss and a
        // cached null. A sprite found through Resources.Load is not added to the cache here.
        if (sp == null)
        {
            sp = Resources.Load<Sprite>(path);
        }

        if (sp == null)
        {
            Debug.LogError("找不到路径：" + path);
        }
        return sp;
    }

    public Material LoadMaterial(string path)
    {
        Material m = Resources.Load<Material>(path);

        if (m == null)
        {
            Debug.LogError("找不到路径：" + path);
        }
        return m;
    }

    public AudioClip LoadAudioClip(string path)
    {
        AudioClip a = Resources.Load<AudioClip>(path);
        if (a == null)
        {
            Debug.LogError("找不到路径：" + path);
        }
        return a;
    }

}
