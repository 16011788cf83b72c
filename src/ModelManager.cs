/*
 * Registry of model objects keyed by their exact runtime type. LoadAllModel registers AloneModel,
 * SoliderModel and MainModel. LoadModel ignores a second model of a type already present, so
 * InitModel runs only on first registration. GetModel<T> returns null for an unregistered type.
 */
using System;
using System.Collections.Generic;

public class ConfigTable<T> where T:ConfigBase
{
    public List<T> arr=new List<T>();


}
public class ModelBase
{
    public virtual void InitModel()
    {
        
    }
}

public class ModelManager : Singleton<ModelManager>
{
    private Dictionary<Type, ModelBase> keys = new Dictionary<Type, ModelBase>();
    public void LoadAllModel()
    {
        LoadModel(new AloneModel());
        LoadModel(new SoliderModel());
        LoadModel(new MainModel());
    }
    public void LoadModel(ModelBase model)
    {
        if (!keys.ContainsKey(model.GetType()))
        {
            keys.Add(model.GetType(), model);
            model.InitModel();

        }
    } 
    public T GetModel<T>() where T: ModelBase
    {
        if (keys.ContainsKey(typeof(T)))
        {
            return keys[typeof(T)] as T;
        }
        return null;
    }
}
