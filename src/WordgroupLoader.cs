/*
 * Fills the menu with one button per saved wordgroup name that has a Wordgroup asset under
 * Resources, placing them at the front of MenuButton's list. When Saver reports a purchase, the
 * old wordgroup buttons are destroyed, the list is rebuilt from the file, and the menu is laid out
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class WordgroupLoader : MonoBehaviour
{
    public GameObject WordgroupButton;
    public Canvas ParentCanvas;
    MenuButton menu;
    Saver Saver;

    private void Awake()
    {
        Saver = GameObject.FindGameObjectWithTag("Game").GetComponent<Saver>();
        menu = FindObjectOfType<MenuButton>();
        InitOptionButtons();
        Saver.OnNewWordgroupBought += NewWordgroupAdded;
    }

    private void OnDestroy()
    {
        if (Saver != null)
        {
            Saver.OnNewWordgroupBought -= NewWordgroupAdded;
        }
    }

    void InitOptionButtons()
    {
        BoughtWordgroupsInfo data = Saver.LoadWordgroups();
        // Walking the names backwards while inserting each button at index 0 keeps file order:
        // names A, B, C go in as C, then B before it, then A, giving A, B, C.
        foreach (string name in Enumerable.Reverse(data.BoughtWordgroups))
        {
            Wordgroup wg = Resources.Load<Wordgroup>("ScriptableObjects/Wordgroup Data/" + name);
            if (wg != null)
            {
                AddWordgroupButton(wg);
            }
        }
    }

    void AddWordgroupButton(Wordgroup wg)
    {
        WordgroupButton button = Instantiate(WordgroupButton, ParentCanvas.transform).GetComponent<WordgroupButton>();
        button.DialoguePromptText = button.DialoguePromptText.Replace(Globals.PLACEHOLDER, wg.name);
        button.Wordgroup = wg;
        button.GetComponentInChildren<Text>().text = wg.name;
        // Each new button takes the sibling index and position of the current first entry, so it
        // sits before that entry in the hierarchy and starts at its position.
        button.transform.SetSiblingIndex(menu.menuButtons[0].GetSiblingIndex());

        RectTransform trans = button.transform as RectTransform;
        trans.anchoredPosition = menu.menuButtons[0].anchoredPosition;
        menu.menuButtons.Insert(0, trans);
    }

    void NewWordgroupAdded(string name)
    {
        // The word-group buttons stand at the front of menuButtons, one for each saved name with an
        // asset; they are removed up to the first of the menu's own buttons.
        while (menu.menuButtons[0].GetComponent<WordgroupButton>() != null)
        {
            RectTransform button = menu.menuButtons[0];
            menu.menuButtons.RemoveAt(0);
            Destroy(button.gameObject);
        }

        InitOptionButtons();
        menu.Reposition();
    }
}
