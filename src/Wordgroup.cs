using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A word group: its words, a symbol for each word and the domino set its deck is dealt from.
/// Domino numbers are 1-based into words and symbols, with 0 meaning blank.
/// </summary>
[CreateAssetMenu(fileName = "Wordgroup", menuName = "ScriptableObjects/Wordgroup", order = 1)]
public class Wordgroup : ScriptableObject {
    public List<string> words;
    public List<Symbol> symbols;
    public DominoSet Set;

    /// <summary>
    /// Makes one inactive domino for each pair of the set, top and bottom as the set gives them.
    /// </summary>
    public virtual List<Domino> InitDeck() {
        List<Domino> deck = new List<Domino>();
        for (int i = 0; i < Set.size; i++) {
            Domino domino = Domino.GetDomino(this, Set.tops[i], Set.bots[i]);
            deck.Add(domino);
            domino.gameObject.SetActive(false);
        }
        return deck;
    }
}
