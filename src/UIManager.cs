/*
 * Loads each panel prefab once, parents it to a Canvas and shows or hides it by its PanelType.
 * OpenUI takes the instance from LoadUIBase's cache in allpanel, records Normal panels in
 * normolpanel and Stacks panels in stacks, and lets Exclusive panels hide every recorded Normal
 * panel until CloseUI re-shows them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 这个脚本专门管理玩家切换界面用的（切换场景时都不会移除的面板，切场景时移除的面板）UI
/// </summary>
public class UIManager : Singleton<UIManager>
{
    /// <summary>
    /// Taken from a Canvas found at construction, so one must be active in the scene by then.
    /// </summary>
    Transform cas;

    public Dictionary<PanelName, UIBase> allpanel = new Dictionary<PanelName, UIBase>();
    //存放切换场景的界面
    public Dictionary<PanelName, UIBase> normolpanel = new Dictionary<PanelName, UIBase>();
    //压榨栈---用于类似背包的界面
    public Stack<UIBase> stacks = new Stack<UIBase>();
    int entercount = 0;

    public UIManager()
    {
        cas = GameObject.FindObjectOfType<Canvas>().transform;
    }

    /// <summary>
    /// 打开UI
    /// </summary>
    /// <param name="name"></param>
    public void OpenUI(PanelName name)
    {
        UIBase ui = LoadUIBase(name);
        ui.gameObject.transform.SetParent(cas, false);
        switch (ui.type)
        {
            case PanelType.Fixation:
                break;
            case PanelType.Normal:
                // Guards against Dictionary.Add throwing when a Normal panel is reopened.
                if (!normolpanel.ContainsKey(name))
                {
                    normolpanel.Add(name, ui);
                }
                break;
            case PanelType.Exclusive:
                foreach (var panel in normolpanel.Values)
                {
                    panel.Hide();
                }
                break;
            case PanelType.Stacks:
                if (!stacks.Contains(ui))
                {
                    stacks.Push(ui);
                }
                break;
        }
        ui.Show();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="name"></param>
    public void CloseUI(PanelName name)
    {
        // A panel never loaded through OpenUI matches no key, so nothing happens; Fixation panels
        // are left alone.
        foreach (var item in allpanel.Keys)
        {
            if (item == name)
            {
                switch (allpanel[name].type)
                {
                    case PanelType.Fixation:
                        continue;
                    case PanelType.Normal:
                        if (normolpanel.ContainsKey(name))
                        {
                            allpanel[name].Hide();
                            normolpanel.Remove(name);
                        }
                        continue;
                    case PanelType.Exclusive:
                        foreach (var panel in normolpanel.Values)
                        {
                            panel.Show();
                        }
                        allpanel[name].Hide();
                        continue;
                    case PanelType.Stacks:
                        // Where walks from the top down, so Reverse is needed before rebuilding:
                        // with A over B over C, closing B yields C, A, pushed in that order,
                        // leaving A on top.
                        if (stacks.Count > 0)
                        {
                            allpanel[name].Hide();
                            // The closed panel leaves the stack wherever it lies; the others keep their order.
                            stacks = new Stack<UIBase>(stacks.Where(panel => panel != allpanel[name]).Reverse());
                        }
                        continue;
                }
            }
        }
    }

    //关闭所有界面
    public void CloseAllUI()
    {
        // Collections are kept, so a later Exclusive close still re-shows recorded Normal panels.
        foreach (var item in allpanel.Values)
        {
            item.Hide();
        }
    }

    /// <summary>
    /// 加载panel实例
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    UIBase LoadUIBase(PanelName name)
    {
        UIBase panel;
        // A cached panel is reused as is; only the first open loads and instantiates the prefab.
        if (allpanel.TryGetValue(name, out panel))
        {
            Debug.Log("不是第一次打开此面板!");
        }
        else
        {
            // The prefab is looked up under the enum name, so each PanelName needs a matching
            // UIPanel resource.
            GameObject go = ResourcesManager.Instance.ResourcesLoad<GameObject>(ResourcesType.UIPanel, name.ToString());
            if (go == null)
            {
                Debug.Log("预制体路径有误！");
            }
            else
            {
                GameObject Ui_ins = GameObject.Instantiate(go);
                panel = Ui_ins.GetComponent<UIBase>();
                if (panel == null)
                {
                    Debug.Log("没有挂脚本或没有继承UIBase");
                }
                else
                {
                    allpanel.Add(name, panel);
                }
            }
        }
        // Null when the prefab or its UIBase component is missing; nothing is cached in that case.
        return panel;
    }
}
