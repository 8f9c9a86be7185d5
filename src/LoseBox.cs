/*
 * Opens a static loss box when DominoGame reports a change to LOSE. The box offers closing it, or
 * restarting by reloading the current scene. The subscription lives from Awake to OnDestroy, so a
 * destroyed instance's handler is not left on the static event. Awake must run while the box is
 * active so it can fill the static fields, and then it hides the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoseBox : MonoBehaviour
{
    public static GameObject Box;
    public static Text text;
    public static Button closeButton;
    public static Button restartButton;
    public static bool active { get { return Box.activeSelf; } }

    public static bool Show()
    {
        if (active)
        {
            return false;
        }
        Box.SetActive(true);

        return true;
    }

    private void Awake()
    {
        DominoGame.OnStateChange += OnStateChanged;

        Box = gameObject;
        closeButton = transform.Find("Close Button").GetComponent<Button>();
        closeButton.onClick.AddListener(Exit);

        restartButton = transform.Find("Restart Button").GetComponent<Button>();
        restartButton.onClick.AddListener(Restart);

        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        DominoGame.OnStateChange -= OnStateChanged;
    }

    void OnStateChanged(DominoGame.GameState oldState, DominoGame.GameState newState)
    {
        if (newState == DominoGame.GameState.LOSE)
        {
            Show();
        }
    }

    static void Exit()
    {
        // Both buttons are snapped to Normal before hiding, so the box reopens without a
        // pressed-looking button.
        closeButton.animator.CrossFade("Normal", 0);
        closeButton.animator.Update(0);
        restartButton.animator.CrossFade("Normal", 0);
        restartButton.animator.Update(0);
        Box.SetActive(false);
    }

    static void Restart()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
