/*
 * Shared constants: panel identifiers whose names also serve as prefab resource names, panel kinds
 * steering open and close handling, resource categories, unit states.
 */
using UnityEngine;

public enum PanelName
{
    MainPanel,
    LoadingPanel,
    ChoosePanel,
    AlonePanel,
    SoliderPanel,
    LevelFinalTips,
    LevelFinalTipsF,
    AloneFinalTips
}

public enum PanelType
{
    Fixation,
    Normal,
    Exclusive,
    Stacks
}

public enum ResourcesType
{
    UIPanel,
    Config,
    Item,
    Sprite
}

public enum State
{
    Move,
    Att,
    Die,
    Back,
    Tail
}
