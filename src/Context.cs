using UnityEngine.SceneManagement;

public static class Context
{
    public static void LoadLevelAsync(string scene, bool single)
    {
        SceneManager.LoadSceneAsync(scene, single ? LoadSceneMode.Single : LoadSceneMode.Additive);
    }
}
