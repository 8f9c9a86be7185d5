/*
 * Shows and hides a static help box that Awake stores. Unlike the other boxes, Awake leaves the
 * box's active state as the scene set it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpBox : MonoBehaviour
{
    public static GameObject Box;
    public static Text text;
    public static Button closeButton;

    public static bool active { get { return Box.activeSelf; } }

    public static bool Show()
    {
        if(active)
        {
            return false;
        }
        Box.SetActive(true);

        return true;
    }
    
    private void Awake()
    {
        Box = gameObject;
        closeButton = transform.Find("Close Button").GetComponent<Button>();
        closeButton.onClick.AddListener(Exit);
    }

    static void Exit()
    {
        // The close button is snapped to Normal before hiding, so it does not reappear pressed.
        closeButton.animator.CrossFade("Normal", 0);
        closeButton.animator.Update(0);
        Box.SetActive(false);
    }
}
