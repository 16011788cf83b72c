/*
 * Caches Resources.Load results by path. The typed overload prefixes the enum name as a folder, so
 * Item plus "bottomtoggle" loads "Item/bottomtoggle". A missing asset is cached as null, and a
 * cached object of another type yields null through the as-cast.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class ResourcesManager : Singleton<ResourcesManager>
{
    private Dictionary<string, Object> keys = new Dictionary<string, Object>();
    public T ResourcesLoad<T>(ResourcesType type,string path) where T:Object
    {
        return ResourcesLoad<T>(type.ToString() + "/" + path);
    }

    public T ResourcesLoad<T>(string path) where T:Object
    {
        if (!keys.ContainsKey(path))
        {
            keys.Add(path, Resources.Load<T>(path));
        }
        return keys[path] as T;
    }

    public void UnLoadAllResources()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    
}
