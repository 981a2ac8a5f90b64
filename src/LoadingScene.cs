/*
 * On start, asks Context to load the "main" scene asynchronously; the pause, escape and resume
 * hooks do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : BaseLoadingScene
{


    void Start()
    {
        Context.LoadLevelAsync("main", true);
    }

    protected override void OnPause()
    {


    }

    protected override void OnPressEscape()
    {

    }

    protected override void OnResume()
    {
    }
}
