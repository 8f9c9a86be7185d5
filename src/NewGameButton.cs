/*
 * After a yes in the shared Dialogue, reloads the active scene by name to start a new game.
 */
using UnityEngine;

public class NewGameButton : MonoBehaviour
{
    public string DialoguePromptText;

    public void OnPress()
    {
        Dialogue.Show(DialoguePromptText,
        () => { UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name); }
        );
    }
}
