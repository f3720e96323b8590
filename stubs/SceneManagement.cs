// Stand-in for Unity's scene manager: scene loads go through Loop. Not Unity itself.
namespace UnityEngine.SceneManagement;

public record struct Scene(int buildIndex);

public static class SceneManager
{
    public static void LoadScene(int sceneBuildIndex) => Loop.pending = sceneBuildIndex;
    public static Scene GetActiveScene() => new(Loop.active);
}
