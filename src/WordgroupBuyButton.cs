/*
 * Marks a shop button as bought when its name is in the save file. CheckBought disables the button
 * and fires the Animator's "Bought" trigger, once in Awake and again after BoughtWordgroup saves a
 * purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class WordgroupBuyButton : MonoBehaviour
{
    Button button;
    public string name;
    Saver Saver;

    private void Awake()
    {
        Saver = GameObject.FindGameObjectWithTag("Game").GetComponent<Saver>();
        button = GetComponent<Button>();
        CheckBought();
    }

    void CheckBought()
    {
        BoughtWordgroupsInfo data = Saver.LoadWordgroups();
        if (data.BoughtWordgroups.Contains(name))
        {
            button.interactable = false;
            GetComponent<Animator>().SetTrigger("Bought");
        }
        
    }

    public void BoughtWordgroup(string name)
    {
        Saver.AddWordgroup(name);
        CheckBought();
    }
}
