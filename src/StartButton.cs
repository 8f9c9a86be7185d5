/*
 * Loads the scene named "GameScene" when pressed.
 */
using UnityEngine;

public class StartButton : MonoBehaviour
{
    public void OnPress()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
    }
}
