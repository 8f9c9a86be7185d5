/*
 * Opens the help box on a press; a press while it is open does nothing.
 */
using UnityEngine;

public class OpenHelpBoxButton : MonoBehaviour
{

    public void OnPress()
    {
        HelpBox.Show();
    }
}
