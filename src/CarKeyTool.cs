/// <summary>
/// A SimpleTool with empty start, stop and update; only its name is set.
/// </summary>
public class CarKeyTool : SimpleTool
{
    public CarKeyTool()
    {
        name = "carKey";
    }
}
