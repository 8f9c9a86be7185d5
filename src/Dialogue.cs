/*
 * Runs one shared yes/no confirmation box through static state. Show sets the text and the action
 * for Yes, PressedYes runs that action once, and either button closes the box through
 * ExitDialogue. The box must start active in the scene so Awake can fill the static fields before
 * hiding it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialogue : MonoBehaviour
{
    public static GameObject DialogueBox;
    public static System.Action yesAction;
    public static Text text;
    public static Button noButton;
    public static Button yesButton;

    public static bool active { get { return DialogueBox.activeSelf; }  }

    public static bool Show(string desc, System.Action yesAction)
    {
        // A second prompt while one is open is refused with false, and the first prompt's text and
        // action stay in place.
        if(active)
        {
            return false;
        }

        DialogueBox.SetActive(true);
        text.text = desc;
        if(yesAction != null)
        {
            Dialogue.yesAction = yesAction;
        }

        return true;
    }

    private void Awake()
    {
        DialogueBox = gameObject;
        text = transform.Find("Description").GetComponent<Text>();
        noButton = transform.Find("No Button").GetComponent<Button>();
        yesButton = transform.Find("Yes Button").GetComponent<Button>();
        noButton.onClick.AddListener(ExitDialogue);
        yesButton.onClick.AddListener(PressedYes);
        gameObject.SetActive(false);
    }

    public static void PressedYes()
    {
        if(yesAction != null)
        {
            yesAction();
        }
        yesAction = null;
        ExitDialogue();
    }
    public static void ExitDialogue()
    {
        // No clears the action too, so a declined prompt's action never runs later.
        yesAction = null;
        // Both buttons are snapped to Normal before hiding, so their pressed look does not come
        // back with the next prompt.
        yesButton.animator.CrossFade("Normal", 0);
        yesButton.animator.Update(0);

        noButton.animator.CrossFade("Normal", 0);
        noButton.animator.Update(0);
        DialogueBox.SetActive(false);
    }
}
