/*
 * Plays the game through Host commands and checks what it prints, what the screen shows and the
 * state of the grid and the offered pieces. The static constructor runs the single program start
 * with no saved file and keeps that first screen. Each test then calls load, which gives
 * PlayerPrefs a fresh file, seeds Random, resets saveManager's statics, sends Console into a new
 * writer and restarts the game. The helpers turn a piece's children into board cells, drag a piece
 * by its lowest, leftmost corner, and write blocks straight into the grid. PlayerPrefs.path,
 * saveManager, Console and the stub services are all static and shared, so parallel runs are
 * turned off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TQLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game, played through the example host as a player does: one program start, then
/// each test loads the Game scene as restart does.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Two saved games, so the load that follows counts as the third; the start test expects
    /// gamesPlayed to be 3 afterwards.
    /// </summary>
    const string returning = "gamesPlayed=2\nhighscore=50\nisFirstGame=1\nuserRated=0\n";
    // This seed deals the square, then the line and the corner.
    const int squareLineCorner = 6;
    /// <summary>
    /// Taken before any test's load, so it shows the screen a player sees on the first start with
    /// no saved values.
    /// </summary>
    static readonly string startScreen;
    /// <summary>
    /// Holds only what was printed since the last load. The stubs print sounds, events, opened URLs
    /// and ads as text, so asserts search this writer.
    /// </summary>
    StringWriter output;

    static GameTests()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        // GetTempFileName creates an empty file; deleting it makes the stub PlayerPrefs find no
        // file, so every key is missing, as for a brand-new player.
        File.Delete(PlayerPrefs.path);
        // Output from the program start is thrown away; tests read only their own writer.
        Console.SetOut(new StringWriter());
        Host.start(1080, 1920);
        startScreen = Host.screen();
    }

    // Loads the Game scene for a player with these saved values (none: a new player).
    void load(string prefs, int seed = 1)
    {
        // A new file for each load keeps one test's saved values out of the next.
        PlayerPrefs.path = Path.GetTempFileName();
        File.WriteAllText(PlayerPrefs.path, prefs);
        // Seeds the stub generator so the three dealt pieces are the same on every run;
        // squareLineCorner depends on this.
        UnityEngine.Random.InitState(seed);
        // The saved values as a new program start has them before reading the file.
        saveManager.isFirstGame = true;
        saveManager.gamesPlayed = saveManager.highscore = 0;
        saveManager.userRated = saveManager.rateUsShown = false;
        output = new StringWriter();
        Console.SetOut(output);
        Host.command("click restartgame");
    }

    static Grid grid { get { return Spawner.Instance.GetComponent<Grid>(); } }

    /// <summary>
    /// A live list: a placed piece leaves it, so after a drop the next piece moves to index 0,
    /// which the tests rely on.
    /// </summary>
    static List<Transform> offer { get { return Spawner.Instance.ObjList; } }

    static List<Vector2> cells(Transform piece)
    {
        // Enumerating a Transform yields its children, so each block of the piece gives one
        // rounded world position.
        return piece.Cast<Transform>().Select(c => grid.roundVec2(c.position)).ToList();
    }

    // The piece's cells from its lowest, leftmost corner.
    static List<Vector2> shape(Transform piece)
    {
        List<Vector2> c = cells(piece);
        // Shifts the cells so the smallest x and the smallest y become 0, e.g. (5,5),(6,5),(5,6)
        // gives (0,0),(1,0),(0,1). The result follows the piece's current rotation.
        return c.Select(v => new Vector2(v.x - c.Min(d => d.x), v.y - c.Min(d => d.y))).ToList();
    }

    // Drags the n-th piece so that its lowest, leftmost corner lands on column x and row y.
    static void drop(int n, int x, int y)
    {
        Transform piece = offer[n];
        List<Vector2> c = cells(piece);
        // Moves the piece by the gap between its lowest, leftmost cell and the target. Example:
        // piece at (2,-3) with lowest cells x=1 and y=-4, target (5,5): it is dragged to (6,6), a
        // shift of (4,9) that puts x=1 on 5 and y=-4 on 5.
        Host.command("drag " + n + " " + Mathf.RoundToInt(x - c.Min(v => v.x) + piece.position.x) + " " + Mathf.RoundToInt(y - c.Min(v => v.y) + piece.position.y));
    }

    static void fill(IEnumerable<Vector2> at)
    {
        foreach (Vector2 v in at)
        {
            GameObject block = new GameObject("block");
            block.transform.position = v;
            block.AddComponent<SpriteRenderer>().sprite = Host.block;
            // Blocks are written straight into grid.grid, not placed through a drag; they use
            // Host.block as their sprite.
            grid.grid[(int)v.x, (int)v.y] = block.transform;
        }
    }

    static IEnumerable<Vector2> board()
    {
        // All 144 cells of the 12 by 12 board, row by row: i=13 gives (1,1).
        return Enumerable.Range(0, 144).Select(i => new Vector2(i % 12, i / 12));
    }

    [Fact]
    public void startShowsWelcomeToNewPlayerAndDealsToReturningOne()
    {
        Assert.Contains("welcome: Welcome!", startScreen);
        load(returning);
        Assert.Equal(3, offer.Count);
        // Every offered piece waits three units below the board's bottom row; the 3 is a tolerance
        // of three decimal places.
        Assert.All(offer, p => Assert.Equal(-3, p.position.y, 3));
        Assert.Equal(3, PlayerPrefs.GetInt("gamesPlayed"));
    }

    [Fact]
    public void dealGivesThreeDifferentShapes()
    {
        for (int seed = 1; seed <= 10; seed++)
        {
            load(returning, seed);
            // Each piece is keyed by cell count and bounding-box area; a three-cell corner, for
            // example, gives 3/4. Three distinct keys are expected for seeds 1 to 10.
            List<string> shapes = offer.Select(p => shape(p).Count + "/" + (shape(p).Max(v => v.x) + 1) * (shape(p).Max(v => v.y) + 1)).ToList();
            Assert.Equal(3, shapes.Distinct().Count());
        }
    }

    [Fact]
    public void dragPlacesOnEmptyCellsAndSendsBackFromTakenOrOffBoard()
    {
        load(returning);
        Transform first = offer[0];
        // The cells the first piece will cover when its corner lands on (5,5), taken before the
        // drop removes it from the offer.
        List<Vector2> placed = shape(first).Select(v => new Vector2(v.x + 5, v.y + 5)).ToList();
        drop(0, 5, 5);
        Assert.DoesNotContain(first, offer);
        Assert.All(placed, c => Assert.Equal(first, grid.grid[(int)c.x, (int)c.y].parent));
        Assert.Contains("sound placed", output.ToString());

        Transform second = offer[0];
        Vector3 home = second.position;
        // Both drops are expected to fail: one aims at the spot the first piece took, the other
        // starts a column off the left edge. The piece must return to its home position and the
        // board must keep only the first piece's blocks.
        drop(0, 5, 5);
        drop(0, -1, 5);
        Assert.Contains(second, offer);
        Assert.Equal(home.x, second.position.x, 3);
        Assert.Equal(home.y, second.position.y, 3);
        Assert.Equal(placed.Count, board().Count(v => grid.grid[(int)v.x, (int)v.y] != null));
    }

    [Fact]
    public void tapTurnsARotatablePieceButNotTheSquare()
    {
        load(returning, squareLineCorner);
        float square = offer[0].rotation.eulerAngles.z, line = offer[1].rotation.eulerAngles.z;
        Host.command("tap 0");
        Host.command("tap 1");
        Assert.Equal(square, offer[0].rotation.eulerAngles.z);
        // The line turns a quarter turn; the modulo matches eulerAngles, which keeps z in 0 to
        // 360.
        Assert.Equal((line + 90) % 360, offer[1].rotation.eulerAngles.z);
        Assert.Equal(3, offer.Count);
    }

    [Fact]
    public void clearScoresTenForARowAndTwentyForARowAndColumnTogether()
    {
        load(returning);
        List<Vector2> piece = shape(offer[0]);
        // Fills row 5 except the columns where the piece's bottom row will sit once its corner is
        // at column 4, so the drop completes exactly that row: 10 points.
        fill(Enumerable.Range(0, 12).Select(x => new Vector2(x, 5)).Where(v => !piece.Contains(new Vector2(v.x - 4, 0))));
        drop(0, 4, 5);
        Assert.Equal(10, saveManager.score);
        Assert.All(Enumerable.Range(0, 12), x => Assert.Null(grid.grid[x, 5]));

        piece = shape(offer[0]);
        // Fills column 0 and row 0 except the piece's cells at the corner, so one drop completes
        // both lines together: 20 more, 30 in all.
        fill(board().Where(v => (v.x == 0 || v.y == 0) && !piece.Contains(v)));
        drop(0, 0, 0);
        Assert.Equal(30, saveManager.score);
        Assert.DoesNotContain(board(), v => (v.x == 0 || v.y == 0) && grid.grid[(int)v.x, (int)v.y] != null);
        // Splitting on the text gives one more part than there are matches, so 2 means one laser
        // sound for each clearing drop.
        Assert.Equal(2, output.ToString().Split("sound laser").Length - 1);
    }

    [Fact]
    public void placingTheLastPieceDealsANewSet()
    {
        load(returning);
        List<Transform> first = offer.ToList();
        // Each drop takes the new first piece; the three targets lie far apart on the diagonal.
        drop(0, 1, 1);
        drop(0, 5, 5);
        drop(0, 9, 9);
        Assert.Equal(3, offer.Count);
        Assert.Empty(offer.Intersect(first));
    }

    [Fact]
    public void gameOverOnlyWhenNoPieceFitsInAnyTurn()
    {
        load(returning, squareLineCorner);
        saveManager.score = 70;
        saveManager.leaderboardID = "gameOverTest";
        // The hole is the three-cell piece whose width is 2, moved to start at (1,1).
        List<Vector2> hole = shape(offer.First(p => shape(p).Count == 3 && shape(p).Max(v => v.x) == 1)).Select(v => new Vector2(v.x + 1, v.y + 1)).ToList();
        // Empty cells with both x and y even, from row 4 up; every neighbour gets filled, so each
        // one stays a single free cell.
        List<Vector2> singles = board().Where(v => v.y >= 4 && v.x % 2 == 0 && v.y % 2 == 0).ToList();
        // Only the hole and the single cells stay free, so the corner still fits and no game over
        // or ad may follow.
        fill(board().Where(v => !hole.Contains(v) && !singles.Contains(v)));
        Host.command("click isMovePossible");
        Assert.Equal(3, offer.Count);
        Assert.DoesNotContain("interstitial ad", output.ToString());

        // With the hole closed, only single free cells remain, and the game-over results are
        // checked after a wait.
        fill(hole);
        Host.command("click isMovePossible");
        Host.command("wait 1");
        Assert.All(offer.SelectMany(p => p.Cast<Transform>()), c => Assert.Equal(Color.gray, c.GetComponent<SpriteRenderer>().color));
        Assert.All(singles, v => Assert.Equal(Color.gray, grid.grid[(int)v.x, (int)v.y].GetComponent<SpriteRenderer>().color));
        Assert.Contains("scored: You scored 70 ", Host.screen());
        // The saved highscore was 50, so the score of 70 replaces it.
        Assert.Equal(70, PlayerPrefs.GetInt("highscore"));
        Assert.Contains("interstitial ad", output.ToString());
        // The stub Social keeps each board's best score across tests, so this test uses its own
        // board name.
        Social.ShowLeaderboardUI();
        Assert.Contains("leaderboard " + saveManager.leaderboardID + " best 70", output.ToString());
    }

    [Fact]
    public void restartResetsScoreAndDealsANewSet()
    {
        load(returning);
        List<Transform> first = offer.ToList();
        saveManager.score = 40;
        // Restarts without load, so the score set just before must be reset to 0 by the restart
        // alone.
        Host.command("click restartgame");
        Assert.Equal(0, saveManager.score);
        Assert.Equal(3, offer.Count);
        Assert.Empty(offer.Intersect(first));
    }

    [Fact]
    public void tutorialClearsRowAndColumnAndSavesTheFirstGame()
    {
        load("");
        Assert.Contains("welcome: Welcome!", Host.screen());
        Host.command("click showTutorial");
        // The wait lets the tutorial run; its clears leave 20 points and an empty board.
        Host.command("wait 20");
        Assert.Equal(20, saveManager.score);
        Assert.All(board(), v => Assert.Null(grid.grid[(int)v.x, (int)v.y]));
        Assert.Equal(3, offer.Count);
        Assert.Equal(1, PlayerPrefs.GetInt("isFirstGame"));
    }

    [Fact]
    public void rateUsComesAtTheFifthGameAndRecordsTheAnswer()
    {
        // Four saved games make this load the fifth game.
        load("gamesPlayed=4\nhighscore=50\nisFirstGame=1\nuserRated=0\n");
        Assert.Contains("rateUsQuestion", Host.screen());
        Host.command("click rateUs");
        Assert.DoesNotContain("rateUsQuestion", Host.screen());
        Assert.Equal(1, PlayerPrefs.GetInt("userRated"));
        Assert.Contains("event LoveApp Loved=True", output.ToString());
        Assert.Contains("open " + saveManager.rateURL, output.ToString());
        Host.command("click userDontWantToRate");
        Assert.Contains("event LoveApp Loved=False", output.ToString());
    }

    [Fact]
    public void colourThemeTakesTheChosenColour()
    {
        load(returning);
        Color chosen = changeColor.hexToColor(saveManager.colorCodes[saveManager.selectedColor]);
        Assert.All(UnityEngine.Object.FindObjectsOfType<changeColor>(), c => Assert.Equal(chosen, c.GetComponent<Image>().color));
        // Accepts a leading # or 0x or neither; each pair of hex digits is one channel, so 2D
        // gives 45. Six digits give full alpha, and an eighth pair sets alpha: 80 gives 128.
        Assert.Equal((Color)new Color32(45, 116, 105, 255), changeColor.hexToColor("#2D7469"));
        Assert.Equal((Color)new Color32(45, 116, 105, 255), changeColor.hexToColor("0x2D7469"));
        Assert.Equal((Color)new Color32(45, 116, 105, 128), changeColor.hexToColor("2D746980"));
    }

    [Fact]
    public void backShowsTheQuitHintThenQuitsOnASecondPress()
    {
        load(returning);
        Host.command("back");
        Assert.Contains("quit: ", Host.screen());
        Host.command("wait 1");
        // The hint goes away after a second, so the two presses that follow must both count.
        Assert.DoesNotContain("quit: ", Host.screen());
        Host.command("back");
        Host.command("back");
        Assert.True(Application.hasQuit);
        // hasQuit is static in the stub, so it is cleared for the tests that follow.
        Application.hasQuit = false;
    }

    [Fact]
    public void viewportKeepsNineBySixteen()
    {
        // A 1080 by 2400 screen is taller than 9:16: the viewport height is 1080*16/9/2400 = 0.8,
        // centred at y = 0.1.
        Screen.height = 2400;
        load(returning);
        Assert.Equal(0.1, Camera.main.rect.y, 3);
        Assert.Equal(0.8, Camera.main.rect.height, 3);
        Screen.width = 1536;
        Screen.height = 2048;
        load(returning);
        Screen.width = 1080;
        // The screen size is restored before the asserts, so the other tests get 1080 by 1920 even
        // if these fail. 1536 by 2048 is wider than 9:16: the width is 2048*9/16/1536 = 0.75,
        // centred at x = 0.125.
        Screen.height = 1920;
        Assert.Equal(0.125, Camera.main.rect.x, 3);
        Assert.Equal(0.75, Camera.main.rect.width, 3);
    }

    [Fact]
    public void adsShowTheHouseAdAndAnInterstitial()
    {
        load(returning);
        Assert.Contains("openStroreLink: More games", Host.screen());
        Host.command("click openStroreLink");
        Assert.Contains("open market://search?q=pub:Example", output.ToString());
        // The house-ad event is static: after the restart in load only the live controller listens.
        Delegate listeners = (Delegate)typeof(TQ_CrossAdManager).GetField("OnAdReceived", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        // Assert.Single fails if a controller from an earlier load still listens.
        Assert.Same(uiController.instance, Assert.Single(listeners.GetInvocationList()).Target);
        // An ad shown while the four-minute timer is pending moves it: one more ad in the next four minutes.
        TQ_Ads.instance.showFullScreenAd();
        Assert.Contains("interstitial ad", output.ToString());
        // 245 seconds is past the four minutes of the moved timer, so exactly one more
        // interstitial is printed.
        Host.command("wait 245");
        Assert.Equal(2, output.ToString().Split("interstitial ad").Length - 1);
    }

    [Fact]
    public void shareLikeAndLeaderboardButtons()
    {
        load("gamesPlayed=2\nhighscore=900\nisFirstGame=1\nuserRated=0\n");
        saveManager.leaderboardID = "buttonsTest";
        Host.command("click share");
        Assert.Contains("share I scored 900 ", output.ToString());
        // With the file deleted, reading 900 afterwards means the like click saved the highscore
        // again.
        File.Delete(PlayerPrefs.path);
        Host.command("click likeUsOnFacebook");
        Assert.Equal(900, PlayerPrefs.GetInt("highscore"));
        Assert.Contains("open fb://page/", output.ToString());
        Host.command("click showLeaderboard");
        Assert.Contains("leaderboard " + saveManager.leaderboardID + " best 900", output.ToString());
    }

    [Fact]
    public void borderHoldsZeroToEleven()
    {
        load(returning);
        Assert.True(grid.insideBorder(new Vector2(0, 0)) && grid.insideBorder(new Vector2(11, 11)));
        // One step outside on each side is refused, so valid indexes run from 0 to 11 on both
        // axes.
        Assert.False(grid.insideBorder(new Vector2(-1, 5)) || grid.insideBorder(new Vector2(12, 5)) || grid.insideBorder(new Vector2(5, -1)) || grid.insideBorder(new Vector2(5, 12)));
    }

    [Fact]
    public void fitCheckRefusesATakenCellOrOneOffTheBoard()
    {
        load(returning);
        Transform piece = offer[0];
        fill(new[] { new Vector2(3, 3) });
        piece.position = new Vector2(3, 3);
        Assert.False(Spawner.Instance.updateGrid(piece));
        piece.position = new Vector2(0, -1);
        Assert.False(Spawner.Instance.updateGrid(piece));
        // The refused checks must leave the board as it was: only the one block filled above.
        Assert.Equal(1, board().Count(v => grid.grid[(int)v.x, (int)v.y] != null));
        piece.position = new Vector2(6, 6);
        Assert.True(Spawner.Instance.updateGrid(piece));
    }
}
