using UnityEngine;
using System.Collections.Generic;
using System.Text;

public partial class ResourcesManager : Singleton<ResourcesManager>
{
    private Dictionary<string, Object> keys = new Dictionary<string, Object>();
    public T ResourcesLoad<T>(ResourcesType type,string path) where T:Object
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(type.ToString() + "/" + path);
        return ResourcesLoad<T>(stringBuilder.ToString());
    }

    public void UnLoadAllResources()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    
}
