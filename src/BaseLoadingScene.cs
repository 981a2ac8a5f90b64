using UnityEngine;

/// <summary>
/// A scene script told when the application pauses or resumes and when Escape is pressed.
/// </summary>
public abstract class BaseLoadingScene : MonoBehaviour
{
    protected abstract void OnPause();

    protected abstract void OnResume();

    protected abstract void OnPressEscape();

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            OnPause();
        }
        else
        {
            OnResume();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnPressEscape();
        }
    }
}
