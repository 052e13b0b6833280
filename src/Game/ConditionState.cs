/// <summary>The state of a star condition of a level, or of a chapter's star reward.</summary>
public enum ConditionState
{
    NotCompleted = 0,
    Incompleted = NotCompleted,
    Completed = 1,
    Collected = 2
}
