/*
 * Animates a column of menu buttons between a stacked position and a spread list below this
 * button, using one ValueTween for each direction. Start records both ends: the first listed
 * button's y is the stacked position, and this button's own y is the top of the spread list.
 * OnPressed picks the direction from rolledOut, which changes only when a tween completes.
 * Reposition re-applies the spread layout after the list changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuButton : MonoBehaviour
{
    public List<RectTransform> menuButtons;
    public float rolloutTime;
    public float rollinTime;

    public float buttonIntervalFraction;

    bool rolledOut;

    RectTransform rectTransform;
    ValueTween rollOutTween;
    ValueTween rollInTween;

    float rolledInY;
    float rolledOutStartY;
    // Start is called before the first frame update
    void Start()
    {
        rectTransform = transform as RectTransform;
        rolledInY = menuButtons[0].anchoredPosition.y;
        rolledOutStartY = rectTransform.anchoredPosition.y;
    }

    public void OnPressed()
    {
        // A press does nothing whenever either tween field holds a tween.
        if(rollOutTween != null || rollInTween != null)
        {
            return;
        }
        if(rolledOut)
        {
            RollIn();
            return;
        }
        RollOut();
    }

    void RollOut()
    {
        if (rollOutTween != null)
        {
            rollOutTween.StopTween();
        }

        rollOutTween = ValueTween.Create()
            .Set(0f, 1f, rolloutTime)
            .SetEase(EasingFunction.EaseOutQuart)
            .SetOnUpdate((tween) =>
                {
                    for (int i = 0; i < menuButtons.Count; i++)
                    {
                        // Button i lands at rolledOutStartY - i * first button's height *
                        // buttonIntervalFraction. With start -50, height 80 and fraction 1.2,
                        // button 2 goes to -50 - 2 * 96 = -242.
                        menuButtons[i].anchoredPosition = new Vector2(menuButtons[i].anchoredPosition.x, Mathf.Lerp(rolledInY, rolledOutStartY - i * menuButtons[0].sizeDelta.y * buttonIntervalFraction, tween.value));
                    }
                })
            .SetOnComplete(() => { rolledOut = true; })
            .StartTween();
    }

    public void Reposition()
    {
        if(rolledOut)
        {
            for (int i = 0; i < menuButtons.Count; i++)
            {
                menuButtons[i].anchoredPosition = new Vector2(menuButtons[i].anchoredPosition.x, rolledOutStartY - i * menuButtons[0].sizeDelta.y * buttonIntervalFraction);
            }
        }
    }

    void RollIn()
    {
        if (rollInTween != null)
        {
            rollInTween.StopTween();
        }

        rollInTween = ValueTween.Create()
            .Set(0f, 1f, rollinTime)
            .SetEase(EasingFunction.EaseOutQuart)
            .SetOnUpdate((tween) => {
                for(int i = 0; i < menuButtons.Count;i++)
                {
                    // This uses the roll-out formula with the two ends swapped, so an eased value
                    // of 1 puts every button back at rolledInY.
                    menuButtons[i].anchoredPosition = new Vector2(menuButtons[i].anchoredPosition.x, Mathf.Lerp(rolledOutStartY - i * menuButtons[0].sizeDelta.y * buttonIntervalFraction, rolledInY, tween.value));
                }
            })
            .SetOnComplete(() => { rolledOut = false; })
            .StartTween();

    }
}
