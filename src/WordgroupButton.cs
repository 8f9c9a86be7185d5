/*
 * Switches to another wordgroup after a yes in the shared Dialogue. The confirm action stores
 * Wordgroup on the DominoGame found in Awake and then reloads the active scene.
 */
using UnityEngine;

public class WordgroupButton : MonoBehaviour
{
    public string DialoguePromptText;

    public Wordgroup Wordgroup;
    DominoGame game;

    void Awake()
    {
        game = GameObject.FindGameObjectWithTag("Game").GetComponent<DominoGame>();
    }

    public void OnPress()
    {
        Dialogue.Show(DialoguePromptText,
        () => {
            game.CurrentWordgroup = this.Wordgroup;
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
        );
    }
}
