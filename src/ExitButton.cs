/*
 * Asks for confirmation through Dialogue and quits the application only if the player answers yes.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{
    public string DialoguePromptText;

    public void OnPress()
    {
        Dialogue.Show(DialoguePromptText,
        () => { Application.Quit(); }
        );
    }
}
