/*
 * Tracks the roles chosen for deployment on the UI panel, as a string-to-int table. The add and
 * remove methods each check the key first.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoliderModel : ModelBase
{
    /// <summary>
    /// 存储UI面板上选中出击的角色
    /// </summary>
    public Dictionary<string, int> solideritemlist = new Dictionary<string, int>();
    public override void InitModel()
    {
        base.InitModel();
    }

    /// <summary>
    /// 向可出击角色表中添加数据
    /// </summary>
    /// <param name="item"></param>
    public void AddSolideritemlist(string item,int num)
    {
        // A duplicate item is ignored and keeps its earlier num instead of throwing.
        if (!solideritemlist.ContainsKey(item))
        {
            solideritemlist.Add(item,num);
        }
    }

    public void RemoveSolideritemlist(string item)
    {
        if (solideritemlist.ContainsKey(item))
        {
            solideritemlist.Remove(item);
        }
    }
}
