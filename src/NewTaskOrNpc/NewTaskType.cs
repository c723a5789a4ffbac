namespace NewTaskOrNpc
{
    /// <summary>
    /// What NewTaskView shows: a task of the npc (accept / commit) or the npc's functions.
    /// </summary>
    public enum NewTaskType
    {
        NPCTask,
        NPCFUNCTION,
    }
}
