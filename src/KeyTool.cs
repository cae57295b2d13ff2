/// <summary>
/// A SimpleTool with empty start, stop and update; only its name is set.
/// </summary>
public class KeyTool : SimpleTool
{
    public KeyTool()
    {
        name = "key";
    }
}
