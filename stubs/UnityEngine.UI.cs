// A plain stand-in for Unity's UI, which is not rebuilt: a label's text, with nothing drawn.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
