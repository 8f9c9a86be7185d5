/*
 * Writes the DominoGame's deck size into this object's Text every frame, taking the game from the
 * object tagged "Game".
 */
using UnityEngine;
using UnityEngine.UI;

public class DeckTextUI : MonoBehaviour
{
    Text Text;
    DominoGame game;

    void Awake()
    {
        game = GameObject.FindGameObjectWithTag("Game").GetComponent<DominoGame>();
        Text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        Text.text = game.deckSize.ToString();
    }
}
