using System.Collections.Generic;

/// <summary>
/// The action data as read from its file (ActionMgr.initActData): the event function names,
/// then each model's states.
/// </summary>
public class ActionDataVo
{
    public List<string> functionList;
    /// <summary>
    /// Keyed by model asset name.
    /// </summary>
    public Dictionary<string, ARoleVo> roleList;
}

/// <summary>
/// One model's states as read, keyed by state name.
/// </summary>
public class ARoleVo
{
    public string assetName;
    public Dictionary<string, AStateVo> Astates;
}

/// <summary>
/// One state (action) as read: its timed events, then its state checks.
/// </summary>
public class AStateVo
{
    public string name;
    public List<AEventVo> AEvents;
    public List<AEventStateCheckVo> AEventChanges;
}

/// <summary>
/// One timed event as read: time in hundredths of the clip, the index of its function in the
/// function list, its parameters, or a state check (aEventChange) instead of a function.
/// </summary>
public class AEventVo
{
    public byte time;
    public int functionIndex;
    public int intParameter;
    public string stringParameter;
    public AEventStateCheckVo aEventChange;
}
