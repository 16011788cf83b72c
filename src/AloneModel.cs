/*
 * Keeps one standalone round's state: a soldier table of string keys and int values, which is
 * filled and emptied through two methods, plus a coin total.
 */
using System.Collections.Generic;
using UnityEngine;

public class AloneModel : ModelBase
{
    /// <summary>
    /// 本局单机博弈士兵库
    /// </summary>
    public Dictionary<string, int> alonelist = new Dictionary<string, int>();
    /// <summary>
    /// 本局单机博弈获得的金币数量
    /// </summary>
    public int getcoins;

    public override void InitModel()
    {
        base.InitModel();
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated str, so the table must be cleared
    /// before the same keys are added again.
    /// </summary>
    public void AddAlonelist(string str,int num)
    {
        alonelist.Add(str, num);
    }
    public void ClearAlonelist()
    {
        alonelist.Clear();
    }
}
