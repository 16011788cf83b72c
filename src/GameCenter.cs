/*
 * Bootstrap object that survives scene loads: Awake loads config and then models, Start opens the
 * choose panel, and quitting saves player data to persistent storage.
 */
using UnityEngine;

public class GameCenter : MonoBehaviour
{
   private void Awake()
   {
       DontDestroyOnLoad(gameObject);
        Singleton<ConfigManager>.Instance.LoadAllFile();
        Singleton<ModelManager>.Instance.LoadAllModel();
   }
   
    void Start()
    {
        Singleton<UIManager>.Instance.OpenUI(PanelName.ChoosePanel);
        
    }
    void Update()
    {
        
    }

    void OnApplicationQuit()
    {
        Util.SaveFileToPersistent("playerdata", Singleton<ConfigManager>.Instance.playerData);
    }
}
