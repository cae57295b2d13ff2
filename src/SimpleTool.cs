using UnityEngine;

// Nothing in the game says what a tool does when it is started, stopped or updated, so it does nothing.
public abstract class SimpleTool : Tool
{
    public override void Update(GameObject go)
    {
    }

    public override void Start()
    {
    }

    public override void Stop()
    {
    }
}
