/*
 * Builds a deck with randomly picked symbol numbers. Slot 0 stays 0, slots 1..n_words get distinct
 * numbers in 1..symbols.Count, and each Set pair is mapped through those slots.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "MixWordgroup", menuName = "ScriptableObjects/MixWordgroup", order = 1)]
public class MixWordgroup : Wordgroup
{
    public int n_words;
    public override List<Domino> InitDeck()
    {
        List<int> picked_numbers = new List<int>();
        picked_numbers.Add(0);
        while (picked_numbers.Count < n_words + 1)
        {
            int picked_number = Random.Range(1, symbols.Count + 1);
            if (!picked_numbers.Contains(picked_number))
            {
                picked_numbers.Add(picked_number);
            }
        }

        List<Domino> deck = new List<Domino>();
        for (int i = 0; i < Set.size; i++)
        {
            // With picked_numbers [0, 5, 2, 7], a Set entry with top 1 and bottom 3 becomes domino
            // 5/7.
            Domino domino = Domino.GetDomino(this, picked_numbers[Set.tops[i]], picked_numbers[Set.bots[i]]);
            deck.Add(domino);
            domino.gameObject.SetActive(false);
        }
        return deck;
    }
}
