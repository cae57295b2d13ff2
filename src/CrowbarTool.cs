/// <summary>
/// A SimpleTool with empty start, stop and update; only its name is set.
/// </summary>
public class CrowbarTool : SimpleTool
{
    public CrowbarTool()
    {
        name = "crowbar";
    }
}
