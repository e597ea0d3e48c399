/*
 * Runs the built example as a separate dotnet process and checks its text. Each test hands Play a
 * script of command lines, which is written to the game's input in one block. The test then
 * inspects the screen text with the log text appended after it. Looks cuts that text into one
 * piece per look, and Bar and Count pull numbers and tallies out of a piece. Tests that depend on
 * a save first delete the save file or build one with MakeSave.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// Each test plays the example as a player does: it types lines and reads what the screen and the
// player's log show. The save lies beside this folder's copy of the program, not the player's.
public class PlayTests
{
    /// <summary>
    /// This matches the path the PlayerPrefs stub uses in the game, because Example.dll is started
    /// from this same base folder.
    /// </summary>
    static readonly string save = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

    static string Play(params string[] lines)
    {
        // Standard output carries the screen and standard error carries the log, since Debug.Log
        // writes there.
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        using (Process game = Process.Start(start))
        {
            // The log is drained in the background while the screen is read, so neither pipe can
            // fill up and stall the game.
            Task<string> log = game.StandardError.ReadToEndAsync();
            // The whole script goes in at once, and closing input marks its end. ReadToEnd below
            // returns only once the game closes its output.
            game.StandardInput.WriteLine(string.Join("\n", lines));
            game.StandardInput.Close();
            string screen = game.StandardOutput.ReadToEnd();
            game.WaitForExit();
            // The log comes after the screen rather than interleaved by time, so a log line's
            // place says nothing about when it was written.
            return screen + log.Result;
        }
    }

    // What each look showed, from the first on; the log follows the last.
    static string[] Looks(params string[] lines)
    {
        // The zero-width split keeps each heading, "health " in play or "menu;" in the menu, at
        // the start of its piece. Element 0 holds what came before the first look, so looks[1] is
        // the first look.
        return Regex.Split(Play(lines), "(?m)^(?=health |menu;)");
    }

    static float Bar(string look, string name)
    {
        // Takes the number between the name and the slash: "food 89.8/100" gives 89.8. An absent
        // name leaves the group empty, and float.Parse then throws.
        return float.Parse(Regex.Match(look, name + @" ([\d.]+)/").Groups[1].Value, CultureInfo.InvariantCulture);
    }

    static int Count(string text, string part)
    {
        // Escape makes dots and brackets in part count literally.
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    // A save holding the kit's items and a wall turned once on the raft.
    static void MakeSave()
    {
        File.Delete(save);
        // Waits past the kit's six seconds and takes reward 3. Moves slot 0's wall_wood to quick
        // slot 0, picks it, aims, turns once, builds and saves.
        Play("play", "wait 6.5", "reward 3", "i", "drag 0 q0", "i", "click 0", "aim 2 0.5 2", "rotate", "build", "save");
    }

    [Fact]
    public void NewGameStartsFullWithTheStartingItemsAndRestoresNoSave()
    {
        // A save exists here, so this checks that play ignores it: only the five starting slots
        // show and nothing is placed.
        MakeSave();
        string look = Play("play", "look");
        Assert.Contains("health 100/100, food 99.8/100, water 99.8/100; time x1", look);
        Assert.Contains("slots: 0 wall_wood, 1 Bed, 2 Plank, 3 window_stone, 4 window_iron\n", look);
        Assert.DoesNotContain("placed", look);
    }

    [Fact]
    public void SaveOutlivesTheProgramAndContinueRestoresItsItemsAndPieces()
    {
        MakeSave();
        string look = Play("continue", "look");
        // Slots 5 to 9 are MakeSave's reward-3 items, kept after the starting five.
        Assert.Contains("slots: 0 wall_wood, 1 Bed, 2 Plank, 3 window_stone, 4 window_iron, 5 Campfire, 6 Water, 7 Fish, 8 Fish, 9 Fish\n", look);
        Assert.Contains("placed wall_wood at (2, 1, 2) turned (270, 90, 0)\n", look);
    }

    [Fact]
    public void ContinueWithoutASaveStaysInTheMenu()
    {
        File.Delete(save);
        Assert.StartsWith("menu;", Looks("continue", "look")[1]);
    }

    [Fact]
    public void MenuModelTurnsBackAboutY()
    {
        // Checks an exact angle after ten seconds in the menu, read back through the stub's
        // eulerAngles.
        Assert.Contains("the model has turned to 344.85", Play("wait 10", "look"));
    }

    [Fact]
    public void AdsInitShowsTheVideoOnlyAtTheFirstStart()
    {
        string log = Play("wait 1", "play", "pause", "menu", "wait 1");
        // Each logged ShowRandomAds must match one video show, plus exactly one more for the first
        // start; returning to the menu adds none.
        Assert.Equal(1 + Count(log, "ShowRandomAds"), Count(log, "Advertisement.Show video"));
    }

    [Fact]
    public void FoodAndWaterFallEverySecond()
    {
        Assert.Contains("health 100/100, food 89.8/100, water 89.8/100", Play("play", "wait 10", "look"));
    }

    [Fact]
    public void HealthFallsWithOneBarEmptyTwiceAsFastWithBothAndDeathComesAtZero()
    {
        // The bars fall one a second (89.8 after 10 s), so both are empty from about 100 s. After
        // reward 2 only one bar is expected to stay empty, so 10 s at one health a second leaves
        // about 90.
        string[] one = Looks("play", "wait 100.5", "reward 2", "wait 10", "look");
        Assert.InRange(Bar(one[1], "health"), 88, 90.5f);
        // Both bars are empty for about 40 s at two health a second, which leaves about 20. The
        // next 12 s would take about 24, so death comes first.
        string[] both = Looks("play", "wait 140", "look", "wait 12", "look", "wait 5");
        Assert.InRange(Bar(both[1], "health"), 18, 22);
        Assert.Contains("health 0/100, food 0/100, water 0/100; time x0\non screen: death", both[2]);
        // The last piece holds the whole log, so this bounds ShowRandomAds over the entire run,
        // not only after death.
        Assert.InRange(Count(both[2], "ShowRandomAds"), 0, 1);
    }

    [Fact]
    public void DeathStopsTimeAndItsButtonsRestartOrLeave()
    {
        // The move into the water is expected to end in death within 5 s. Restart must put the
        // player back at (0, 1.5, 0) with time running again.
        string[] looks = Looks("play", "move 0 -1 6", "wait 5", "look", "restart", "look", "move 0 -1 6", "wait 5", "menu", "look");
        Assert.Contains("time x0\non screen: death\n", looks[1]);
        Assert.Contains("time x1\non screen: bars, quick bar, buttons\n", looks[2]);
        Assert.Contains("player at (0, 1.5, 0)", looks[2]);
        Assert.Contains("time x1", looks[3]);
        Assert.StartsWith("menu;", looks[3]);
    }

    [Fact]
    public void PauseStopsTimeUntilResumed()
    {
        string[] looks = Looks("play", "pause", "look", "resume", "look");
        Assert.Contains("time x0\non screen: pause\n", looks[1]);
        Assert.Contains("time x1\non screen: bars, quick bar, buttons\n", looks[2]);
    }

    [Fact]
    public void KitShowsAfterSixSecondsAndEachRewardGrantsItsOwnOrNothing()
    {
        // At 5 s, under six seconds, no kit shows yet. After 110 s the bars still read 98 to 100,
        // so the rewards must refill them. Reward 7 grants nothing but still shows a video, five
        // in all.
        string[] looks = Looks("play", "wait 5", "look", "wait 105", "reward 0", "reward 1", "reward 2", "reward 3", "reward 7", "look");
        Assert.Contains("on screen: bars, quick bar, buttons\n", looks[1]);
        Assert.Contains("on screen: bars, quick bar, buttons, kit\n", looks[2]);
        foreach (string bar in new[] { "health", "food", "water" })
            Assert.InRange(Bar(looks[2], bar), 98, 100);
        Assert.Contains("4 window_iron, 5 Campfire, 6 Water, 7 Fish, 8 Fish, 9 Fish\n", looks[2]);
        Assert.Equal(5, Count(looks[2], "Advertisement.Show rewardedVideo"));
    }

    [Fact]
    public void KeyIOpensAndClosesTheInventoryAndItemsFillTheFirstEmptySlot()
    {
        // Wall_wood moves to slot 29 and Bed is dropped, so reward 3's items fill the first empty
        // slots: 0, 1, then 5 to 7.
        string[] looks = Looks("play", "i", "drag 0 29", "drag 1 drop", "wait 6", "reward 3", "look", "i", "look");
        Assert.Contains("buttons, inventory, kit\nslots: 0 Campfire, 1 Water, 2 Plank, 3 window_stone, 4 window_iron, 5 Fish, 6 Fish, 7 Fish, 29 wall_wood\n", looks[1]);
        Assert.Contains("buttons, kit\n", looks[2]);
    }

    [Fact]
    public void DragMovesSwapsOrDropsOnlyWhileTheInventoryIsOpen()
    {
        // The first drag comes with the inventory closed and changes nothing. Once it is open, 0
        // moves to empty slot 5, 1 and 2 swap, 3 is dropped and 4 goes to quick slot 0. After it
        // closes again, q0 to 6 is ignored.
        string[] looks = Looks("play", "drag 0 5", "look", "i", "drag 0 5", "drag 1 2", "drag 3 drop", "drag 4 q0", "look", "i", "drag q0 6", "look");
        Assert.Contains("slots: 0 wall_wood, 1 Bed, 2 Plank, 3 window_stone, 4 window_iron\n", looks[1]);
        Assert.Contains("slots: 1 Plank, 2 Bed, 5 wall_wood\nquick bar: 0 window_iron\n", looks[2]);
        Assert.Contains("slots: 1 Plank, 2 Bed, 5 wall_wood\nquick bar: 0 window_iron\n", looks[3]);
    }

    [Fact]
    public void CraftingTakesOneOfEachIngredientOnlyWhenAllAreGreen()
    {
        // The drag and a make on the red recipe change nothing. Recipe 0 is all green, so make
        // removes slots 0, 2, 3 and 4, adds floor_wood and turns that recipe red. The second craft
        // closes the panel.
        string[] looks = Looks("play", "craft", "drag 1 6", "recipe 1", "make", "look", "recipe 0", "look", "make", "look", "craft", "look");
        Assert.Contains("slots: 0 wall_wood, 1 Bed, 2 Plank, 3 window_stone, 4 window_iron\n", looks[1]);
        Assert.Contains("recipe block_iron from iron red, Stone red, Charcoal red, Plank green\n", looks[1]);
        Assert.Contains("recipe floor_wood from Plank green, wall_wood green, window_stone green, window_iron green\n", looks[2]);
        Assert.Contains("slots: 1 Bed, 5 floor_wood\n", looks[3]);
        Assert.Contains("recipe floor_wood from Plank red, wall_wood red, window_stone red, window_iron red\n", looks[3]);
        Assert.Contains("on screen: bars, quick bar, buttons\n", looks[4]);
    }

    [Fact]
    public void QuickBarFishAndWaterFeedPiecesStartBuildingAndOthersDoNothing()
    {
        // After 30 s food and water are near 70. Clicking the quick Fish and Water raises them to
        // 89..95 and uses both up, Plank stays put, and wall_wood starts building with cancel and
        // rotate buttons.
        string[] looks = Looks("play", "wait 30", "reward 3", "i", "drag 7 q0", "drag 6 q1", "drag 2 q2", "drag 0 q3", "i",
            "click 0", "click 1", "click 2", "look", "click 3", "look");
        Assert.InRange(Bar(looks[1], "food"), 89, 95);
        Assert.InRange(Bar(looks[1], "water"), 89, 95);
        Assert.Contains("on screen: bars, quick bar, buttons, kit\n", looks[1]);
        Assert.Contains("quick bar: 2 Plank, 3 wall_wood\n", looks[1]);
        Assert.Contains("on screen: bars, quick bar, buttons, cancel, rotate, kit\n", looks[2]);
        Assert.Contains("building wall_wood", looks[2]);
    }

    [Fact]
    public void BuildingPlacesThePreviewOnTheGridButNotOverTerrain()
    {
        // Aiming at (2.4, 0.5, 1.7) snaps to (2, 1, 2), and one rotate adds 90 about Y. After
        // cancel, a new preview starts unturned. At (7, 1.5, 0) it shows red and build places
        // nothing. At (2, 0.5, 2) it places the piece and empties the quick slot.
        string[] looks = Looks("play", "i", "drag 0 q0", "i", "click 0", "aim 2.4 0.5 1.7", "rotate", "switch 9", "look", "cancel", "look",
            "click 0", "aim 7 1.5 0", "build", "look", "aim 2 0.5 2", "build", "look");
        Assert.Contains("building Bed at (2, 1, 2) turned (270, 90, 0), clear\n", looks[1]);
        Assert.Contains("on screen: bars, quick bar, buttons\n", looks[2]);
        Assert.DoesNotContain("building", looks[2]);
        Assert.Contains("building wall_wood at (7, 1, 0) turned (270, 0, 0), red\n", looks[3]);
        Assert.DoesNotContain("placed", looks[3]);
        Assert.Contains("quick bar: \nplaced wall_wood at (2, 1, 2) turned (270, 0, 0)\n", looks[4]);
    }

    [Fact]
    public void SharkChasesThePlayerInTheWaterAndPatrolsWhenHeLeaves()
    {
        // At y -1 the player is in the water and the shark chases. Moving back to 1.5 returns it
        // to patrolling.
        string[] looks = Looks("play", "look", "move 0 -1 0", "look", "move 0 1.5 0", "look");
        Assert.Contains("patrolling\nplayer at (0, 1.5, 0);", looks[1]);
        Assert.Contains("chasing\nplayer at (0, -1, 0), in the water;", looks[2]);
        Assert.Contains("patrolling\nplayer at (0, 1.5, 0);", looks[3]);
    }

    [Fact]
    public void SixBoxesDriftIntoTheDrainAndComeBackEveryMinute()
    {
        // Six boxes at the start, none after 12 s and six again by 62 s.
        string[] looks = Looks("play", "look", "wait 12", "look", "wait 50", "look");
        Assert.Contains("floating boxes 6", looks[1]);
        Assert.Contains("floating boxes 0", looks[2]);
        Assert.Contains("floating boxes 6", looks[3]);
    }

    [Fact]
    public void CampfireLightFlickersWithinItsBounds()
    {
        // Builds reward 3's campfire from slot 5, then reads its light five times 0.1 s apart.
        string output = Play("play", "wait 6.5", "reward 3", "i", "drag 5 q0", "i", "click 0", "aim 3 0.5 -2", "build",
            "look", "wait 0.1", "look", "wait 0.1", "look", "wait 0.1", "look", "wait 0.1", "look");
        float[] light = Regex.Matches(output, @"light ([\d.]+)").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
        Assert.Equal(5, light.Length);
        Assert.All(light, l => Assert.InRange(l, 0.25f, 0.5f));
        Assert.True(light.Distinct().Count() > 1);
    }

    [Fact]
    public void BuyLogsAndGrantsNothing()
    {
        // The empty quick bar after window_iron shows that no item was granted.
        string output = Play("play", "buy", "look");
        Assert.Contains("window_iron\nquick bar: \n", output);
        Assert.Contains("\nBuy\n", output);
    }
}
