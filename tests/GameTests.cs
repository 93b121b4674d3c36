/*
 * Checks the game end to end by running the built program as a child process, typing each test's
 * commands into it and matching the text it prints. Settings come first in every test, and master
 * buttons fix each throw so that moves are predictable; only the roll test throws at random.
 * Indexes count back from the end: s[^1] follows the last command, s[^2] the one before.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The scripts keep their state in static fields, so each test starts the program anew with its
/// typed commands. Run returns what it printed at the start ([0]) and after each command.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The distinct counts 1 to 4 let an assertion tell which text each setting filled.
    /// </summary>
    static string Setup(int teams = 2) => $"team {teams}\nspot 27\npenalty 1\noverlap 2\ncatch 3\nlose 4\n";

    static string[] Run(string commands, string size = null)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Start.dll"));
        if (size != null)
            info.ArgumentList.Add(size);
        using Process process = Process.Start(info);
        process.StandardInput.Write(commands);
        // Closing input ends the program's read loop after the last command, so ReadToEnd returns.
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        // Script exceptions are printed rather than thrown, so this check is the only way a test
        // sees one.
        Assert.DoesNotContain("Exception", output);
        return output.Split("\n> ");
    }

    [Fact]
    public void Setup_hides_unused_teams_places_the_penalty_square_and_shows_drink_counts()
    {
        // Setup is six commands, so s[^3], s[^2] and s[^1] follow overlap 2, catch 3 and lose 4 in
        // turn.
        string[] s = Run(Setup());
        Assert.Contains("Beer_team, beer_left:", s[^1]);
        Assert.Contains("Whiskey_team hidden, whiskey_left hidden:", s[^1]);
        Assert.Contains("Cocktail_team hidden, cocktail_left hidden:", s[^1]);
        Assert.Contains("penalty_block@28", s[^1]);
        Assert.Contains("overlap_drink: 2", s[^3]);
        Assert.Contains("catch_drink: 3", s[^2]);
        Assert.Contains("lose_drink: 4", s[^1]);
    }

    [Fact]
    public void Camera_viewport_keeps_9_to_16()
    {
        // At 1080x2160 the screen's width-to-height of 0.5 is narrower than 9:16's 0.5625, so the
        // height shrinks to 0.5/0.5625 = 0.889, leaving 0.056 above and below. At 1536x2048 the
        // screen is wider at 0.75, so the width becomes 0.5625/0.75 = 0.75, leaving 0.125 on each
        // side.
        Assert.Contains("camera rect: (x:0, y:0.056, width:1, height:0.889)", Run("", "1080x2160")[0]);
        Assert.Contains("camera rect: (x:0.125, y:0, width:0.75, height:1)", Run("", "1536x2048")[0]);
    }

    [Fact]
    public void Roll_shows_the_result_of_the_four_sticks_and_opens_the_who_dialog()
    {
        string roll = Run(Setup() + "roll\n")[^1];
        string[] names = { "빽도", "", "도", "개", "걸", "윷", "모" };
        // Results run from -1 to 5, so names is read at result+1: -1 gives 빽도 and 3 gives 걸.
        int result = int.Parse(Regex.Match(roll, "윳결과 : (-?\\d)").Groups[1].Value);
        Assert.Contains("yutResult: " + names[result + 1] + "\n", roll);
        Assert.Contains("[Who_Dialog]", roll);
    }

    [Fact]
    public void Master_button_then_new_piece_walks_the_throw_and_hands_the_turn_on()
    {
        // s[^2] follows master 3, with only new offered and no roll on the screen.
        string[] s = Run(Setup() + "master 3\nnew\n");
        Assert.Contains("yutResult: 걸", s[^2]);
        Assert.Contains("[Who_Dialog] new\n", s[^2]);
        Assert.Contains("Soju_team, soju_left: soju1@3x1\n", s[^1]);
        Assert.Contains("whosTurn: 문배주 팀 차례!", s[^1]);
        Assert.DoesNotContain("[screen] roll", s[^2]);
        Assert.Contains("[screen] roll", s[^1]);
    }

    [Fact]
    public void Exist_moves_the_clicked_piece_of_the_team_in_turn_only()
    {
        // Soju's first piece reaches 2 and beer's reaches 1. After soju's exist, the tap on beer1
        // changes nothing and the tap on soju1 carries it from 2 to 5.
        string[] s = Run(Setup() + "master 2\nnew\nmaster 1\nnew\nmaster 3\nexist\npiece beer 1\npiece soju 1\n");
        Assert.Contains("[Who_Dialog] exist, new", s[^4]);
        Assert.Contains("soju_left: soju1@2x1\nBeer_team, beer_left: beer1@1x1", s[^2]);
        Assert.Contains("soju_left: soju1@5x1\nBeer_team, beer_left: beer1@1x1", s[^1]);
    }

    [Fact]
    public void Corner_takes_the_diagonal_on_path_1_and_the_ring_on_path_2_and_mo_keeps_the_turn()
    {
        // Soju's 모 keeps the turn, so s[^11] has no turn text. From corner 5, path 1 ends at 22 on
        // the diagonal and path 2 ends at 8 on the ring.
        string[] s = Run(Setup() + "master 5\nnew\nmaster 3\nexist\npiece soju 1\npath 1\n"
            + "master 5\nnew\nmaster 3\nexist\npiece beer 1\npath 2\n");
        Assert.DoesNotContain("whosTurn", s[^11]);
        Assert.Contains("[Move_Dialog] path 1, path 2", s[^8]);
        Assert.Contains("soju1@22x1", s[^7]);
        Assert.Contains("beer1@8x1", s[^1]);
    }

    [Fact]
    public void The_diagonal_from_5_leads_to_15_and_the_ring_leads_home()
    {
        // Soju goes from 0 to 5, then 20 to 24 on path 1, then 15 to 19, and one step from 19
        // brings it home, leaving two pieces off the board.
        string[] s = Run(Setup() + "master 5\nnew\nmaster 5\nexist\npiece soju 1\npath 1\nmaster 5\nexist\npiece soju 1\n"
            + "master 1\nexist\npiece soju 1\n");
        Assert.Contains("soju1@24x1", s[^7]);
        Assert.Contains("soju1@19x1", s[^4]);
        Assert.Contains("soju_left: 2", s[^1]);
        Assert.Contains("Soju_team, soju_left:\n", s[^1]);
    }

    [Fact]
    public void Backdo_disables_new_walks_one_back_and_with_no_choice_the_turn_passes()
    {
        // The first 빽도 comes with no piece on the board, so no dialog opens and the turn passes;
        // later beer1 backs from 2 to 1.
        string[] s = Run(Setup() + "master 0\nmaster 2\nnew\nmaster 3\nnew\nmaster 0\nexist\npiece beer 1\n");
        Assert.DoesNotContain("[Who_Dialog]", s[^8]);
        Assert.Contains("whosTurn: 문배주 팀 차례!", s[^8]);
        Assert.Contains("yutResult: 빽도", s[^3]);
        Assert.Contains("[Who_Dialog] exist\n", s[^3]);
        Assert.Contains("beer1@1x1", s[^1]);
        Assert.Contains("whosTurn: 안동소주 팀 차례!", s[^1]);
    }

    [Fact]
    public void Landing_on_an_enemy_catches_it_and_gives_one_more_throw()
    {
        // Beer's 2 lands on soju1 at 2 and sends it off the board; after ok catch, beer throws
        // again and its new piece reaches 1.
        string[] s = Run(Setup() + "master 2\nnew\nmaster 2\nnew\nok catch\nmaster 1\nnew\n");
        Assert.Contains("Catch_dialog_who: 문배주", s[^4]);
        Assert.Contains("[Catch_Dialog] ok catch", s[^4]);
        Assert.Contains("Soju_team, soju_left:\nBeer_team, beer_left: beer1@2x1", s[^4]);
        Assert.Contains("plusChance: 남은기회 : 1번", s[^4]);
        Assert.DoesNotContain("[Catch_Dialog]", s[^3]);
        Assert.Contains("[screen] roll", s[^3]);
        Assert.Contains("beer_left: beer1@2x1 beer2@1x1", s[^1]);
    }

    [Fact]
    public void Landing_on_a_teammate_keeps_apart_or_merges_into_a_stack()
    {
        // Three 모 throws put all of soju's pieces on 5: separate leaves two single pieces, then
        // merge leaves one stack of three.
        string[] s = Run(Setup() + "master 5\nnew\nmaster 5\nnew\nseparate\nmaster 5\nnew\nmerge\n");
        Assert.Contains("[Overlap_Dialog] merge, separate", s[^5]);
        Assert.Contains("soju_left: soju1@5x1 soju2@5x1\n", s[^4]);
        Assert.Contains("soju_left: soju3@5x3\n", s[^1]);
    }

    [Fact]
    public void Penalty_square_opens_the_penalty_dialog_until_ok()
    {
        // spot 3 overrides Setup's spot 27, so the 걸 lands on the penalty square and the turn
        // waits for ok penalty.
        string[] s = Run(Setup() + "spot 3\nmaster 3\nnew\nok penalty\n");
        Assert.Contains("[Penalty_Dialog] ok penalty", s[^2]);
        Assert.DoesNotContain("whosTurn", s[^2]);
        Assert.DoesNotContain("[Penalty_Dialog]", s[^1]);
        Assert.Contains("whosTurn: 문배주 팀 차례!", s[^1]);
    }

    [Fact]
    public void A_stack_coming_home_wins_the_game_and_ok_ends_it()
    {
        // Twenty commands: s[^8] follows the first path 1, with the three-piece stack at 22, and
        // the last two chunks follow ok finish and the final roll.
        string[] s = Run(Setup() + "master 5\nnew\nmaster 5\nnew\nmerge\nmaster 5\nnew\nmerge\nmaster 3\nexist\npiece soju 1\npath 1\n"
            + "master 1\nnew\nmaster 3\nexist\npiece soju 1\npath 1\nok finish\nroll\n");
        Assert.Contains("soju1@22x3", s[^8]);
        Assert.Contains("soju_left: 0", s[^2]);
        Assert.Contains("whoWins: 안동소주 팀 승리!", s[^2]);
        Assert.Contains("[Finish_Dialog] ok finish", s[^2]);
        Assert.Contains("Soju_team hidden, soju_left:", s[^1]);
        Assert.EndsWith("Application.Quit\n", s[^1]);
    }

    [Fact]
    public void Play_waits_until_the_catch_count_is_set()
    {
        // Without a catch count, the piece still walks to 3, but the turn stays until catch 3
        // arrives.
        string[] s = Run("team 2\nspot 27\npenalty 1\noverlap 2\nlose 4\nmaster 3\nnew\ncatch 3\n");
        Assert.Contains("soju1@3x1", s[^2]);
        Assert.DoesNotContain("whosTurn", s[^2]);
        Assert.Contains("whosTurn: 문배주 팀 차례!", s[^1]);
    }

    [Fact]
    public void Turns_pass_through_three_teams()
    {
        // s[^5], s[^3] and s[^1] follow the three new commands, so each turn text names the team
        // after the one that just moved.
        string[] s = Run(Setup(3) + "master 1\nnew\nmaster 2\nnew\nmaster 3\nnew\n");
        Assert.Contains("whosTurn: 문배주 팀 차례!", s[^5]);
        Assert.Contains("whosTurn: 진도홍주 팀 차례!", s[^3]);
        Assert.Contains("whosTurn: 안동소주 팀 차례!", s[^1]);
    }
}
