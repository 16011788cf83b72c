/*
 * Declares the message kinds and the two modes, Alone and Level, as plain enum constants.
 */
using UnityEngine;

public enum MessageType
{
    Click,
    ChooseEnemyTarget,
    ChoosePlayerTarget,
    RefreshAlonelist,
    ChooseSolider,
    CancleChooseSolider,
    ChooseBottomlist,
    WYFire,
    StartWave,
    NextLevel,
    StopWave,
    StopLevel,
    RefreshToggle
}

public enum Mode
{
    Alone,
    Level
}
