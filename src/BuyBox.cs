/*
 * Shows and hides one static buy box. Awake stores the scene instance in static fields and hides
 * it, after which any code can call Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyBox : MonoBehaviour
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
        gameObject.SetActive(false);
    }

    static void Exit()
    {
        // The close button is snapped to its Normal state before hiding, so it does not look
        // pressed when the box reopens.
        closeButton.animator.CrossFade("Normal", 0);
        closeButton.animator.Update(0);
        Box.SetActive(false);
    }
}
