/*
 * Checks the board's placement rules through the game's own calls rather than by pointer input.
 * xUnit builds a fresh BoardTests for every test, so each test starts from a new game and its own
 * start domino. T and B hold that domino's two numbers, and X holds a third number that matches
 * neither. In these tests the first number given to Play.Loose is the top, and the pointing
 * direction names the side the top lies on: Up puts it on the upper cell, Down on the lower cell
 * and Right on the right-hand cell.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The board's rules, on the start domino (top T on cell (0, 1), bottom B on cell (0, 0)) and loose
/// dominoes laid beside it.
/// </summary>
public class BoardTests {
    private Domino start;
    private int T, B, X;

    public BoardTests() {
        start = Play.NewGame();
        T = start.topNumber;
        B = start.bottomNumber;
        // First picks the lowest of 1 to 6 that is neither face, so T = 2 and B = 5 give X = 1;
        // with only two values excluded, such a number always exists.
        X = Enumerable.Range(1, 6).First(n => n != T && n != B);
    }

    [Fact]
    public void GetNumberAtReadsEachCellByItsDominosDirection() {
        Assert.Equal(B, Play.Game.GetNumberAt(Coords.Get(0, 0)));
        Assert.Equal(T, Play.Game.GetNumberAt(Coords.Get(0, 1)));
        Assert.Equal(-1, Play.Game.GetNumberAt(Coords.Get(0, 2)));
        // Pointing Down, T lands on the lower cell (0, 2), against the start's top T on (0, 1),
        // and X goes above it on (0, 3).
        Assert.True(Play.Game.TryAddToValid(Play.Loose(T, X, new Vector2(0, 2.3f), Domino.PointingDir.Down)));
        Assert.Equal(T, Play.Game.GetNumberAt(Coords.Get(0, 2)));
        Assert.Equal(X, Play.Game.GetNumberAt(Coords.Get(0, 3)));
        // At (1.5, 0.8) pointing Right, the bottom T takes (1, 1), beside the start's top, and the
        // top X takes (2, 1).
        Assert.True(Play.Game.TryAddToValid(Play.Loose(X, T, new Vector2(1.5f, 0.8f), Domino.PointingDir.Right)));
        Assert.Equal(T, Play.Game.GetNumberAt(Coords.Get(1, 1)));
        Assert.Equal(X, Play.Game.GetNumberAt(Coords.Get(2, 1)));
    }

    [Fact]
    public void FindCoordsGivesTheLowerOrLeftCellNearTheClosestDomino() {
        Assert.Equal(Coords.Get(0, 0), start.coords);
        // (0.1, -1.6) pointing Up covers (0, -2) and (0, -1), just below the start's bottom cell,
        // and the lower of the two is given; (-1.5, 0.8) pointing Left covers (-2, 1) and (-1, 1)
        // and gives the left one.
        Assert.Equal(Coords.Get(0, -2), Play.Loose(1, 2, new Vector2(0.1f, -1.6f), Domino.PointingDir.Up).coords);
        Assert.Equal(Coords.Get(-2, 1), Play.Loose(1, 2, new Vector2(-1.5f, 0.8f), Domino.PointingDir.Left).coords);
    }

    [Fact]
    public void FacesMustMatchEveryOccupiedNeighbour() {
        // Pointing Up from (0, 2), the bottom face sits on (0, 2) against the start's top T on (0,
        // 1): X over T matches there, while T over X puts X against T and fails.
        Assert.True(Play.Game.AreFacesMatching(Coords.Get(0, 2), Play.Loose(X, T, new Vector2(0, 2.3f), Domino.PointingDir.Up)));
        Assert.False(Play.Game.AreFacesMatching(Coords.Get(0, 2), Play.Loose(T, X, new Vector2(0, 2.3f), Domino.PointingDir.Up)));
        // Here the top T beside the start's top matches, but the bottom X sits beside the start's
        // bottom B, and one mismatched neighbour is enough to fail.
        Assert.False(Play.Game.AreFacesMatching(Coords.Get(1, 0), Play.Loose(T, X, new Vector2(1, 0.3f), Domino.PointingDir.Up)));
        // A cell with no occupied neighbour has nothing to mismatch.
        Assert.True(Play.Game.AreFacesMatching(Coords.Get(5, 5), Play.Loose(X, X, new Vector2(5, 5.3f), Domino.PointingDir.Up)));
    }

    [Fact]
    public void ADropIsTakenOnlyOnFreeCellsWithMatchingFacesAgainstAnEnd() {
        // Top B goes on (0, -1) against the start's bottom B, and bottom X goes on (0, -2); after
        // the half-second wait the board has lined the domino up on x = 0, y = -1.7.
        Domino below = Play.Loose(B, X, new Vector2(0.2f, -1.6f), Domino.PointingDir.Up);
        Assert.True(Play.Game.TryAddToValid(below));
        Player.Wait(0.5f);
        Play.At(new Vector2(0, -1.7f), below.pos);
        // The ends are now T at the top and X at the bottom; an X face against T fails on faces.
        Assert.False(Play.Game.TryAddToValid(Play.Loose(X, X, new Vector2(0, 2.3f), Domino.PointingDir.Up)));
        // Cells already held by the start domino are refused.
        Assert.False(Play.Game.TryAddToValid(Play.Loose(B, T, new Vector2(0, 0.3f), Domino.PointingDir.Up)));
        // The faces here match both neighbours side by side, yet the drop is refused, because
        // these cells lie beside the line and not at one of its ends.
        Assert.False(Play.Game.TryAddToValid(Play.Loose(T, B, new Vector2(1, 0.3f), Domino.PointingDir.Up)));
        // y runs from -2 to 2: the four cells of the two laid dominoes are filled and (0, 2) stays
        // empty, so none of the refused drops wrote a cell.
        Assert.Equal(4, Enumerable.Range(-2, 5).Count(y => Play.Game.GetNumberAt(Coords.Get(0, y)) != -1));
    }

    [Fact]
    public void TheGameIsWonWithDeckAndHandEmptyAndLostWhenNothingFits() {
        // With a full hand that can still be played, the check leaves the game going.
        Play.Game.CheckEndOfGame();
        Assert.Equal(DominoGame.GameState.PLAY, Play.Game.State);
        while (Play.Game.deckSize > 0) {
            Play.Hand.Draw();
        }
        // Drawing the deck dry does not by itself end the game.
        Assert.Equal(DominoGame.GameState.PLAY, Play.Game.State);
        // Keeps only the double X; Single below shows the full set holds exactly one. Neither of
        // its faces equals a board end, T or B, so the next check finds nothing to play.
        foreach (Domino domino in Play.Hand.handDominoes.Where(d => d.topNumber != X || d.bottomNumber != X).ToList()) {
            Play.Hand.RemoveDomino(domino);
        }
        Play.Game.CheckEndOfGame();
        Assert.Equal(DominoGame.GameState.LOSE, Play.Game.State);
        // With the deck and the hand both empty, the same check gives a win, and the Win Box
        // appears a moment later.
        Play.Hand.RemoveDomino(Play.Hand.handDominoes.Single());
        Play.Game.CheckEndOfGame();
        Assert.Equal(DominoGame.GameState.WIN, Play.Game.State);
        Player.Wait(0.1f);
        Assert.NotNull(Play.Line("Win Box"));
    }
}
