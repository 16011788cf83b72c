/*
 * Holds the table of roles shown along the bottom of the main screen; setup defers to ModelBase.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainModel : ModelBase
{
    /// <summary>
    /// 存储主界面下方展示的角色
    /// </summary>
    public Dictionary<string, int> bottomlist = new Dictionary<string, int>();
    public override void InitModel()
    {
        base.InitModel();
    }

}
