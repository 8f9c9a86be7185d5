/*
 * Tests buying a word group through the Buy box. A press on a group that StoreButton has not
 * marked as paid is only logged as not paid, and it leaves save.xml and the button unchanged. Once
 * the group is marked paid, the same press writes the group's path into the save, locks its button
 * and adds the group to the menu. The group can then start a game like the base groups.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BuyTests {
    [Fact]
    public void AMixedGroupIsBoughtOnlyOncePaidThenSavedLockedAndPlayable() {
        Play.NewGame();
        string save = Path.Combine(Play.SaveFolder, "save.xml");
        Player.Press("Buy");
        Assert.Contains("not paid", Play.Log(() => Player.Press("Buy Mix 28")));
        Assert.DoesNotContain(Globals.MIX28_PATH, File.ReadAllText(save));
        Assert.Contains("button Pressed, can press", Play.Line("Buy Mix 28"));

        StoreButton.MarkPaid(Globals.MIX28_PATH);
        Player.Press("Buy Mix 28");
        Player.Wait(0.1f);
        Assert.Contains(Globals.MIX28_PATH, File.ReadAllText(save));
        Assert.Contains("button Bought, can't press", Play.Line("Buy Mix 28"));
        Assert.Contains("Mix 28", Object.FindObjectOfType<MenuButton>().menuButtons.Select(b => b.GetComponentInChildren<UnityEngine.UI.Text>().text));

        Player.Press("Buy Box/Close Button");
        Player.Press("Mix 28");
        Player.Press("Yes");
        Player.Wait(1.6f);
        Assert.IsType<MixWordgroup>(Play.Game.CurrentWordgroup);
        Assert.All(Play.Hand.handDominoes, d => Assert.Equal("Mix 28", d.wordgroup.name));
    }

    [Fact]
    public void ABuyKeepsTheMenusOwnButtonsWhenASavedGroupHasNoData() {
        Play.NewGame();
        string save = Path.Combine(Play.SaveFolder, "save.xml");
        // Adds a bought group that has no data file to the save, then starts again from the same
        // save folder so that the menu is built from that save.
        File.WriteAllText(save, File.ReadAllText(save).Replace("</BoughtWordgroups>", "<string>Normal/Gone</string></BoughtWordgroups>"));
        Play.NewGame(Play.SaveFolder);
        StoreButton.MarkPaid(Globals.MIX55_PATH);
        Player.Press("Buy");
        Player.Press("Buy Mix 55");
        Player.Wait(0.1f);
        // The group with no data is left out, and the menu's own buttons still follow the base
        // groups and the newly bought one.
        Assert.Equal(new[] { "Weather", "Health", "School", "Sports", "Mix 55", "New Game", "Help", "Buy", "Exit" },
            Object.FindObjectOfType<MenuButton>().menuButtons.Select(b => b.GetComponentInChildren<UnityEngine.UI.Text>().text));
    }
}
