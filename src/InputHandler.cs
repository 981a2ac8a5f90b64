/*
 * Turns left mouse input into main character actions while the game runs. Clicks over UI elements
 * are ignored. The press frame sends a start, and every held frame sends ongoing.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour
{
    protected static InputHandler _instance;

    public static InputHandler Instance { get { return _instance; } }

    // Use this for initialization
    void Awake()
    {
        // The most recently awakened instance becomes the shared one.
        _instance = this;
    }
	
	    // Update is called once per frame
    void Update()
    {
        HandleInput();
    }
    
    protected virtual void HandleInput()
    {
        // The check against the pointer being over a UI element keeps menu clicks from also acting
        // in gameplay.
        if (Input.GetMouseButtonDown(0) &&
            !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            MainActionButtonDown();
        }

        // GetMouseButton is also true on the press frame, so MainActionStart and MainActionOngoing
        // both fire then.
        if (Input.GetMouseButton(0) &&
            !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            MainActionButtonPressed();
        }
    }

    private void MainActionButtonPressed()
    {
        // Input before the game starts is dropped.
        if (GamePlayManager.Instance.gameStarted == true) {
            GamePlayManager.Instance.mainChar.MainActionOngoing();
        }
    }

    private void MainActionButtonUp()
    {
        if (GamePlayManager.Instance.gameStarted == true) {
            GamePlayManager.Instance.mainChar.MainActionEnd();
        }
    }

    private void MainActionButtonDown()
    {
        if (GamePlayManager.Instance.gameStarted == true) {
            GamePlayManager.Instance.mainChar.MainActionStart();
        }
    }
}
