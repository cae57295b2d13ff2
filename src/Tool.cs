/*
 * Base for held tools; GetTexture loads the icon from Resources at Tools/ plus name.
 */
using UnityEngine;

public abstract class Tool
{
    public string name;
    public abstract void Update(GameObject go);

    public abstract void Start();

    public abstract void Stop();

    public Texture2D GetTexture()
    {
        return Resources.Load<Texture2D>("Tools/" + name);
    }
}
