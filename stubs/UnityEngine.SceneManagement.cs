// A plain stand-in for Unity's scenes, which are not written: loading one ends the old one's objects.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    static string active;

    public static Scene GetActiveScene() => new Scene { name = active };

    public static void LoadScene(string sceneName)
    {
        active = sceneName;
        GameObject.all.Clear();
    }
}
