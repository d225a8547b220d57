/// <summary>
/// Holds the current break type; each SetBreakType call moves the old current value into
/// preBreakType.
/// </summary>
public class BreakTaskState
{
    public BreakTaskType curBreakType ;
    public BreakTaskType preBreakType;

    public BreakTaskState()
    {
    }

    public void SetBreakType(BreakTaskType type)
    {
        preBreakType = curBreakType;
        curBreakType = type;
    }

    public BreakTaskType getBreakType()
    {
        return curBreakType;
    }
}
