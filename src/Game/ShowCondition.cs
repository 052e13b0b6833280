/// <summary>How a unit of a bar compares its amount with the bar's percent to decide whether it shows.</summary>
public enum ShowCondition
{
    LessThan = 0,
    LessThanOrEquals = 1,
    GreaterThan = 2,
    GreaterThanOrEquals = 3,
    Equals = 4
}
