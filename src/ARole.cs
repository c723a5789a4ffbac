/*
 * Plain data model for animation events: each role keeps named states, and each state holds timed
 * function calls plus the checks that redirect it to another action.
 */
using System.Collections.Generic;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ARole
{
    public Dictionary<string, AState> Astates = new Dictionary<string, AState>();
    public string id { set; get; }
}

[Hotfix(HotfixFlag.Stateless)]
public class AState
{
    public List<AEvent> AEvents = new List<AEvent>();

    public List<AEventStateCheckVo> AEventChanges = new List<AEventStateCheckVo>();

    public string name { set; get; }
}

[Hotfix(HotfixFlag.Stateless)]
public class AEvent
{
    public float time { set; get; }
    public string functionName { set; get; }
    public int intParameter { set; get; }
    public string stringParameter { set; get; }
}
