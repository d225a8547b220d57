/// <summary>
/// A task step that finishes its node at once whenever it executes.
/// </summary>
public class ConCurrent : Task
{
    public ConCurrent()
    {
    }

    public override void Exec(MainTaskNode taskNode)
    {
        Finish(taskNode.id, string.Empty);
    }
}
