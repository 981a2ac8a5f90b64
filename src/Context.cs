using UnityEngine.SceneManagement;

public static class Context
{
    public static void LoadLevelAsyn(string scene, bool single)
    {
        SceneManager.LoadSceneAsync(scene, single ? LoadSceneMode.Single : LoadSceneMode.Additive);
    }
}
