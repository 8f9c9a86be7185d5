/*
 * Plays the game as a user would. Play boots the game or starts a new one; Player presses objects
 * by name or path, moves the pointer, types keys, twists, resizes the screen and waits. Checks
 * read the game through Play.Game and Play.Hand, or find lines of the scene log with Play.Line.
 * Waits give timed moves, dealing and restarts time to finish before a check, and every restart
 * here waits 1.6 seconds.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>What the game does, each played through the real scenes.</summary>
public class GameTests {
    [Fact]
    public void StartButtonOpensTheGame() {
        Play.Boot();
        Assert.NotNull(Play.Line("Start Button"));
        Player.Press("Start Button");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.NotNull(Play.Line("Draw Button"));
    }

    [Fact]
    public void ANewGameDealsTheHandThenLaysTheStartDominoAtTheCentre() {
        Domino start = Play.NewGame();
        Assert.Equal(DominoGame.GameState.PLAY, Play.Game.State);
        // 6 in hand, 21 in the deck and the start domino make 28, one domino for each unordered
        // pair of numbers from 0 to 6, doubles included.
        Assert.Equal(6, Play.Hand.handSize);
        Assert.Equal(21, Play.Game.deckSize);
        Assert.Equal("Weather", start.wordgroup.name);
        Play.At(new Vector2(0, 0.3f), start.pos);
        Assert.Equal(Domino.PointingDir.Up, start.pointingDir);
        Assert.Contains("text \"21\"", Play.Line("Deck Count"));
        Assert.NotNull(Play.Line("Help Box"));
    }

    [Fact]
    public void ADominoSnapsWhereItMatchesAnEndAndElseSlidesBack() {
        Domino start = Play.NewGame();
        // Takes a hand domino holding the start's top number. turns is 0 when that number is
        // already its bottom and 2 when it is its top, so that the number ends up at the bottom,
        // against the start's top on (0, 1).
        Domino domino = Play.Hand.handDominoes.First(d => d.topNumber == start.topNumber || d.bottomNumber == start.topNumber);
        int turns = domino.bottomNumber == start.topNumber ? 0 : 2;
        Vector2 slot = domino.pos;
        // Dropped at x = 4, far from either end, the domino is refused and slides back to its slot
        // in the hand.
        Play.Drag(domino, new Vector2(4, 2.3f), turns);
        Assert.Contains(domino, Play.Hand.handDominoes);
        Play.At(slot, domino.pos);
        // Near the top end the domino is taken and snaps to (0, 2.3), with its lower cell on (0,
        // 2).
        Play.Drag(domino, new Vector2(0.2f, 2.4f), turns);
        Assert.DoesNotContain(domino, Play.Hand.handDominoes);
        Play.At(new Vector2(0, 2.3f), domino.pos);
        Assert.Equal(start.topNumber, Play.Game.GetNumberAt(Coords.Get(0, 2)));
    }

    [Fact]
    public void RAndATwistTurnTheDraggedDomino() {
        Play.NewGame();
        Domino domino = Play.Hand.handDominoes[0];
        Vector3 at = Play.ScreenOf(domino.pos);
        Player.Down(at.x, at.y);
        // Each R press is a quarter turn clockwise, from Up to Right to Down to Left and back to
        // Up; the wait lets each turn finish before the check.
        foreach (Domino.PointingDir dir in new[] { Domino.PointingDir.Right, Domino.PointingDir.Down, Domino.PointingDir.Left, Domino.PointingDir.Up }) {
            Player.Key(KeyCode.R);
            Player.Wait(0.3f);
            Assert.Equal(dir, domino.pointingDir);
        }
        // Starting from Up, a twist of -90 degrees turns the domino the same way as R.
        Player.Twist(-90);
        Assert.Equal(Domino.PointingDir.Right, domino.pointingDir);
    }

    [Fact]
    public void DrawTakesFromTheDeckUntilItIsEmptyThenIsDisabled() {
        Play.NewGame();
        Player.Press("Draw");
        // One draw moves a domino from the deck into the hand: the deck goes from 21 to 20 and the
        // hand from 6 to 7.
        Assert.Equal(7, Play.Hand.handSize);
        Assert.Contains("text \"20\"", Play.Line("Deck Count"));
        // Press returns false once the button can no longer be pressed, so this loop stops when
        // the deck is empty; the 20 further draws leave 27 in hand.
        while (Player.Press("Draw")) {
        }
        Assert.Equal(0, Play.Game.deckSize);
        Assert.Equal(27, Play.Hand.handSize);
        Assert.Contains("button Disabled, can't press", Play.Line("Draw Button"));
    }

    [Fact]
    public void ALossOpensTheLoseBoxWhichClosesOrRestarts() {
        Domino start = Play.NewGame();
        while (Play.Game.deckSize > 0) {
            Play.Hand.Draw();
        }
        // A domino that shares no number with the start's two ends cannot be played, so once it is
        // alone in the hand with the deck empty, the game is lost.
        Domino stuck = Play.Hand.handDominoes.First(d => !new[] { d.topNumber, d.bottomNumber }.Intersect(new[] { start.topNumber, start.bottomNumber }).Any());
        foreach (Domino domino in Play.Hand.handDominoes.Where(d => d != stuck).ToList()) {
            Play.Hand.RemoveDomino(domino);
            Object.Destroy(domino.gameObject);
        }
        Play.Game.CheckEndOfGame();
        Assert.NotNull(Play.Line("Lose Box"));
        Player.Press("Lose Box/Close Button");
        Assert.Null(Play.Line("Lose Box"));
        // Closing the box does not end the loss: checking again opens the box once more, so the
        // restart can be pressed.
        Play.Game.CheckEndOfGame();
        Player.Press("Lose Box/Restart Button");
        Player.Wait(1.6f);
        Assert.Null(Play.Line("Lose Box"));
        // The restart deals afresh, putting 21 back in the deck.
        Assert.Equal(21, Play.Game.deckSize);
        Assert.Equal(DominoGame.GameState.PLAY, Play.Game.State);
    }

    [Fact]
    public void TheHandRowScrollsWithADraggedDominoWhenWiderThanTheScreen() {
        Play.NewGame();
        // Twelve draws make 18 dominoes in hand, a row wider than the screen.
        for (int i = 0; i < 12; i++) {
            Player.Press("Draw");
        }
        Player.Wait(1);
        Transform row = Play.Hand.parentTransform;
        Assert.Equal(0, row.localPosition.x);
        Domino domino = Play.Hand.handDominoes[9];
        Vector3 at = Play.ScreenOf(domino.pos);
        Player.Down(at.x, at.y);
        // Dragging the tenth domino 300 pixels right carries the row with it until the row stops
        // at its limit; the same drag left stops at the opposite limit.
        Player.Move(at.x + 300, at.y);
        Player.Wait(0.1f);
        // The limit is half the row's width, less half the camera's width (orthographic size times
        // aspect), plus 1.
        float bound = 0.5f * Play.Hand.handWidth - Camera.main.orthographicSize * Camera.main.aspect + 1;
        Assert.Equal(bound, row.localPosition.x, 2);
        Player.Move(at.x - 300, at.y);
        Player.Wait(0.1f);
        Assert.Equal(-bound, row.localPosition.x, 2);
    }

    [Fact]
    public void DraggingTheBoardPansTheCamera() {
        Play.NewGame();
        // A drag of 120 pixels right and 60 up moves the camera 2 units left and 1 down: the view
        // moves against the drag, at 60 pixels per unit.
        Player.Down(200, 400);
        Player.Move(320, 460);
        Player.Up();
        Play.At(new Vector2(-2, -1), Camera.main.transform.position);
    }

    [Fact]
    public void TheViewFitsTheScreenAndIsLaidOutAgainWhenItTurns() {
        Play.NewGame();
        // The starting screen gives a size of 6. A portrait 720 × 1280 screen sets it to 10, so
        // the view is 20 units high and 64 pixels make a unit.
        Assert.Equal(6, Camera.main.orthographicSize);
        Player.Screen(720, 1280);
        Assert.Equal(10, Camera.main.orthographicSize);
        RectTransform strip = Play.Hand.UI_Hand as RectTransform;
        // The hand strip spans the whole screen width: 720 / 64 = 11.25 units.
        Play.At(new Vector2(11.25f, 2.8f), strip.sizeDelta);
        Assert.All(Play.Hand.handDominoes, d => Assert.Equal(-8.6f, d.transform.localPosition.y, 2));
        Assert.Contains("at (620, 89.6)", Play.Line("Draw Button"));
    }

    [Fact]
    public void TheMenuRollsOutAndBackIn() {
        Play.NewGame();
        MenuButton menu = Object.FindObjectOfType<MenuButton>();
        Player.Press("Menu Button");
        Player.Wait(0.5f);
        // Rolled out, the eight buttons stand 60 apart, from y = -40 down to -460; rolled in, they
        // all go back to 0.
        Assert.Equal(new[] { -40, -100, -160, -220, -280, -340, -400, -460 }, menu.menuButtons.Select(b => Mathf.RoundToInt(b.anchoredPosition.y)));
        Player.Press("Menu Button");
        Player.Wait(0.5f);
        Assert.All(menu.menuButtons, b => Assert.Equal(0, b.anchoredPosition.y));
    }

    [Fact]
    public void ChoosingAWordgroupStartsAGameWithItAfterYes() {
        Play.NewGame();
        Player.Press("Menu Button");
        Player.Wait(0.5f);
        Player.Press("Health");
        Assert.Contains("Start a new game with Health?", Play.Line("Description"));
        Player.Press("Yes");
        Player.Wait(1.6f);
        Assert.Equal("Health", Play.Game.CurrentWordgroup.name);
        Assert.All(Play.Hand.handDominoes, d => Assert.Equal("Health", d.wordgroup.name));
    }

    [Fact]
    public void NewGameStartsAgainAfterYesAndNoClosesTheDialogue() {
        Domino start = Play.NewGame();
        Player.Press("New Game");
        Player.Press("No");
        Assert.Null(Play.Line("Dialogue"));
        // The check uses == rather than Assert.Null, because the engine's Object == treats a
        // destroyed object as null. After No the start domino still exists; after Yes it has gone
        // with the old game.
        Assert.True(start != null);
        Player.Press("New Game");
        Player.Press("Yes");
        Player.Wait(0.1f);
        Assert.True(start == null);
        Assert.Equal(7, Play.Hand.handSize);
    }

    [Fact]
    public void ExitQuitsAfterYesOnly() {
        Play.NewGame();
        Player.Press("Exit");
        Player.Press("No");
        Assert.False(Player.quit);
        // A dialogue whose action is null does nothing on Yes, so only the Exit dialogue's Yes
        // quits.
        Dialogue.Show("No action", null);
        Player.Press("Yes");
        Assert.False(Player.quit);
        Player.Press("Exit");
        Player.Press("Yes");
        Assert.True(Player.quit);
    }

    [Fact]
    public void TheHelpBoxClosesAndOpens() {
        Play.NewGame();
        Player.Press("Help Box/Close Button");
        Assert.Null(Play.Line("Help Box"));
        Player.Press("Help");
        Assert.NotNull(Play.Line("Help Box"));
    }

    [Fact]
    public void TheBuyBoxOpensAndCloses() {
        Play.NewGame();
        Assert.Null(Play.Line("Buy Box"));
        Player.Press("Buy");
        Assert.NotNull(Play.Line("Buy Box"));
        Player.Press("Buy Box/Close Button");
        Assert.Null(Play.Line("Buy Box"));
    }

    [Fact]
    public void TheFirstRunSavesTheBaseGroupsAndLaterRunsReadTheSave() {
        Play.NewGame();
        string save = Path.Combine(Play.SaveFolder, "save.xml");
        string written = File.ReadAllText(save);
        // The first run writes the four base groups into the save, and no mixed group.
        Assert.All(new[] { Globals.WEATHER_PATH, Globals.HEALTH_PATH, Globals.SCHOOL_PATH, Globals.SPORTS_PATH }, g => Assert.Contains(g, written));
        Assert.DoesNotContain("Mix", written);
        // Removing Weather's entry and restarting on the same save shows that the menu lists only
        // the groups found in the save: Health moves up to the first slot, at (100, 680).
        File.WriteAllText(save, written.Replace("<string>" + Globals.WEATHER_PATH + "</string>", ""));
        Play.NewGame(Play.SaveFolder);
        Assert.NotNull(Play.Line("Text: at (100, 680) screen (100, 680) text \"Health\""));
        Assert.Null(Play.Line("Text: at (100, 680) screen (100, 680) text \"Weather\""));
    }

    [Fact]
    public void EachHalfShowsTheWordOrPictureOfItsNumberOrNothing() {
        Play.NewGame();
        // Takes domino 0-3 of the current group, which is Weather at a new game. Number 0 shows
        // nothing, while 3 shows either its word or its picture, both named Snow.
        Domino domino = Domino.GetDomino(Play.Game.CurrentWordgroup, 0, 3);
        Player.Wait(0.1f);
        Assert.False(domino.transform.Find("Top Image").gameObject.activeSelf);
        Assert.False(domino.transform.Find("Top Text").gameObject.activeSelf);
        GameObject text = domino.transform.Find("Bottom Text").gameObject;
        GameObject image = domino.transform.Find("Bottom Image").gameObject;
        Assert.NotEqual(text.activeSelf, image.activeSelf);
        Assert.Equal("Snow", text.activeSelf ? text.GetComponent<TextMesh>().text : image.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void DrawRectDrawsTheFourSidesOfARectangle() {
        // DrawRect takes x, y, width and height: 1 + 3 = 4 and 2 + 4 = 6 give the corners (1, 2)
        // and (4, 6). The sides are drawn in red, in the order bottom, top, left and right.
        string log = Play.Log(() => DebugDrawer.DrawRect(1, 2, 3, 4));
        string red = " RGBA(1.000, 0.000, 0.000, 1.000)";
        // The log is split into lines and each line is trimmed, so that a \r\n line ending still
        // compares equal.
        Assert.Equal(new[] {
            "DrawLine (1, 2, 0) (4, 2, 0)" + red, "DrawLine (1, 6, 0) (4, 6, 0)" + red,
            "DrawLine (1, 2, 0) (1, 6, 0)" + red, "DrawLine (4, 2, 0) (4, 6, 0)" + red
        }, log.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd()));
    }
}
