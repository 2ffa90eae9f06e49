// Stand-in for Unity's scene manager (UnityEngine.SceneManagement). Scene 0 is the start-up
// objects in Scenes/0.scene; it is built, as in Unity, at the end of the frame that asks for it.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(sceneBuildIndex);
        }
    }
}
