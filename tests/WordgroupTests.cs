/*
 * Checks that wordgroup assets loaded from Resources build domino decks. Each domino matches its
 * set's pair and starts inactive, and a mixed group deals its set onto distinct picked word
 * numbers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WordgroupTests {
    [Fact]
    public void InitDeckMakesAnInactiveDominoForEachPairOfTheSet() {
        Play.NewGame();
        Wordgroup weather = Resources.Load<Wordgroup>("ScriptableObjects/Wordgroup Data/" + Globals.WEATHER_PATH);
        List<Domino> deck = weather.InitDeck();
        // 28 is the count of unordered pairs, doubles included, over seven numbers: 7 × 8 / 2.
        Assert.Equal(28, deck.Count);
        Assert.All(deck, d => Assert.False(d.gameObject.activeSelf));
        for (int i = 0; i < deck.Count; i++) {
            Assert.Equal((weather.Set.tops[i], weather.Set.bots[i]), (deck[i].topNumber, deck[i].bottomNumber));
        }
    }

    [Fact]
    public void AMixedGroupDealsItsSetOnDistinctPickedWordsKeepingTheBlank() {
        Play.NewGame();
        MixWordgroup mix = Resources.Load<MixWordgroup>("ScriptableObjects/Wordgroup Data/" + Globals.MIX55_PATH);
        List<Domino> deck = mix.InitDeck();
        // 55 is the count of unordered pairs over ten numbers, 10 × 11 / 2, and ten of them are
        // doubles.
        Assert.Equal(55, deck.Count);
        List<int> numbers = deck.SelectMany(d => new[] { d.topNumber, d.bottomNumber }).Distinct().ToList();
        // The distinct numbers are the picked words plus 0, the blank.
        Assert.Equal(mix.n_words + 1, numbers.Count);
        Assert.Contains(0, numbers);
        Assert.All(numbers, n => Assert.InRange(n, 0, mix.symbols.Count));
        Assert.Equal(10, deck.Count(d => d.topNumber == d.bottomNumber));
    }
}
