// The start: does the host's part for the scripts in src/ on the stand-in for the Unity engine. It
// builds the scene they expect, with each script's public fields set as the inspector would, runs it
// and reads typed UI events, one a line. Usage: Start [WIDTHxHEIGHT] (default 1080x1920).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Every clickable control: the typed command, the dialog that must be shown for it to work
    /// (null for controls on the screen itself), the Button whose interactable flag also gates it,
    /// and the component and method that get the click. Print groups these by dialog in the order
    /// they were added.
    /// </summary>
    static readonly List<(string command, GameObject dialog, Button button, Component target, string method)> buttons = new List<(string, GameObject, Button, Component, string)>();

    /// <summary>
    /// A two-word line whose first word is a key here sends the named GameControl method the second
    /// word as a string: "team 2" calls set_teamNum with "2".
    /// </summary>
    static readonly Dictionary<string, string> settings = new Dictionary<string, string>
    {
        ["team"] = "set_teamNum", ["spot"] = "set_penaltySpot", ["penalty"] = "set_penaltyNum",
        ["overlap"] = "set_overlapNum", ["catch"] = "set_catchNum", ["lose"] = "set_loseNum",
    };

    static T Make<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        return new GameObject(name) { tag = tag }.AddComponent<T>();
    }

    /// <summary>
    /// A button whose click calls method on target's object, as its OnClick event would.
    /// </summary>
    static GameObject Click(string name, string command, GameObject dialog, string method, Component target = null)
    {
        Button button = Make<Button>(name);
        // With no target, the message goes to the button's own object, and SendMessage reaches
        // every component there. A script the caller adds to the returned object after this call
        // therefore still gets the click.
        buttons.Add((command, dialog, button, target ?? button, method));
        return button.gameObject;
    }

    static Text TextChanger(string name)
    {
        Text text = Make<Text>(name);
        TextChange change = text.gameObject.AddComponent<TextChange>();
        // Both fields name this one Text, so whatever the attached TextChange writes through
        // either is printed under this object's name.
        change.ScriptTxt = change.ChanceTxt = text;
        return text;
    }

    static void Main(string[] args)
    {
        // "1536x2048" gives a width of 1536 and a height of 2048. An argument that is not two
        // integers joined by an x throws before any scene is built.
        string[] size = (args.Length > 0 ? args[0] : "1080x1920").Split('x');
        Screen.width = int.Parse(size[0]);
        Screen.height = int.Parse(size[1]);

        // The board: 0 (the goal) at the bottom right, 5, 10 and 15 the other corners going round,
        // and the diagonals 20-24 (5 to 15) and 25-29 (10 to 0) crossing at the centre, 22 and 27.
        Vector3[] corners = { new Vector3(5, -5, 0), new Vector3(5, 5, 0), new Vector3(-5, 5, 0), new Vector3(-5, -5, 0) };
        Transform[] waypoints = new Transform[30];
        for (int i = 0; i < 30; i++)
        {
            (Vector3 from, Vector3 to, float t) = i < 20 ? (corners[i / 5], corners[(i / 5 + 1) % 4], i % 5 / 5f)
                : i < 25 ? (corners[1], corners[3], (i - 19) / 6f) : (corners[2], corners[0], (i - 24) / 6f);
            waypoints[i] = new GameObject("waypoint" + i).transform;
            waypoints[i].position = from * (1 - t) + to * t;
        }

        GameControl manager = Make<GameControl>("GameControl");
        manager.waypoints = waypoints;
        manager.whosTurnText = Make<Text>("whosTurn");
        manager.Penalty_block = new GameObject("penalty_block");
        // (0,-8) matches no waypoint, so Print reports no penalty square until the block is moved
        // onto one.
        manager.Penalty_block.transform.position = new Vector3(0, -8, 0);

        Camera camera = Make<Camera>("Main Camera", "MainCamera");
        camera.gameObject.AddComponent<camera>();
        camera.gameObject.AddComponent<Resolution>();

        // The roll button's own click reaches its rollButton. master0 to master5 send
        // PushMasterButton_0 to _5 to that same component, so "master 3" calls PushMasterButton_3.
        rollButton roll = Click("roll", "roll", null, "PushButton").AddComponent<rollButton>();
        for (int n = 0; n <= 5; n++)
            Click("master" + n, "master " + n, null, "PushMasterButton_" + n, roll);
        for (int n = 1; n <= 4; n++)
        {
            UckMove uck = Make<UckMove>("uck" + n);
            uck.gameObject.AddComponent<Animator>();
            uck.transform.position = new Vector3(0, 0, -3);
            uck.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        }
        TextChanger("yutResult");
        TextChanger("plusChance");

        GameObject who = new GameObject("Who_Dialog");
        Click("who_button_1", "exist", who, "button_exist_clicked").AddComponent<WhoButton>();
        Click("who_button_2", "new", who, "button_new_clicked").AddComponent<WhoButton>();

        // FollowThePath shows this dialog on a first step from 5, 10, 22 or 27 and waits while its
        // isDialog stays true, so such a move goes on only through these path buttons.
        manager.Move_dialog = new GameObject("Move_Dialog");
        Click("path_button_1", "path 1", manager.Move_dialog, "button_1_clicked").AddComponent<PathFindButton>();
        Click("path_button_2", "path 2", manager.Move_dialog, "button_2_clicked").AddComponent<PathFindButton>();

        manager.Overlap_dialog = new GameObject("Overlap_Dialog");
        manager.overlap_drink = Make<Text>("overlap_drink");
        Click("overlap_button", "merge", manager.Overlap_dialog, "button_overlap_clicked").AddComponent<OverlapButton>().manager = manager;
        Click("seperate_button", "separate", manager.Overlap_dialog, "button_seperate_clicked").AddComponent<OverlapButton>().manager = manager;

        manager.Penalty_dialog = new GameObject("Penalty_Dialog");
        Click("penalty_ok", "ok penalty", manager.Penalty_dialog, "penalty_button_clicked").AddComponent<OkButton>().manager = manager;

        manager.Catch_diaglog = new GameObject("Catch_Dialog");
        manager.Catch_dialog_who = Make<Text>("Catch_dialog_who");
        manager.catch_drink = Make<Text>("catch_drink");
        Click("catch_ok", "ok catch", manager.Catch_diaglog, "catch_button_clicked").AddComponent<OkButton>().manager = manager;

        manager.Finish_dialog = new GameObject("Finish_Dialog");
        manager.whoWinsText = Make<Text>("whoWins");
        manager.lose_drink = Make<Text>("lose_drink");
        Click("finish_ok", "ok finish", manager.Finish_dialog, "finish_button_clicked").AddComponent<OkButton>().manager = manager;

        TeamControl[] teams = new TeamControl[4];
        string[] teamNames = { "soju", "beer", "whiskey", "cocktail" };
        for (int t = 0; t < 4; t++)
        {
            // "soju" becomes "Soju_team", tagged Team; its left count starts at 3, one for each
            // piece made below.
            teams[t] = Make<TeamControl>(char.ToUpper(teamNames[t][0]) + teamNames[t].Substring(1) + "_team", "Team");
            teams[t].left_player_text = Make<Text>(teamNames[t] + "_left");
            teams[t].left_player_text.text = "3";
            teams[t].playerSprites = new[] { new Sprite(), new Sprite(), new Sprite() };
            teams[t].players = new GameObject[3];
            for (int n = 0; n < 3; n++)
            {
                // Names soju1 to soju3 are what the piece command rebuilds from its last two
                // words. The Player tag is what FollowThePath searches to find pieces sharing a
                // square.
                FollowThePath piece = Make<FollowThePath>(teamNames[t] + (n + 1), "Player");
                piece.waypoints = waypoints;
                piece.manager = manager;
                // At 1/60 s a frame, speed 20 covers a third of a unit per frame: a ring step of 2
                // units takes 6 frames and a diagonal step of about 2.36 units takes 8, well
                // within the 300 frames run after each command.
                piece.moveSpeed = 20f;
                piece.gameObject.AddComponent<SpriteRenderer>().sprite = teams[t].playerSprites[0];
                teams[t].players[n] = piece.gameObject;
            }
        }

        // Load wakes every object active now, and the single frame runs each script's Start and
        // Update once before the camera rect is read.
        Engine.Load();
        Engine.Step();
        Console.WriteLine("camera rect: " + Camera.main.rect);

        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Collapsing runs of spaces lets "master   3" match "master 3". The echo begins with
            // "> ", which the tests split the output on.
            line = string.Join(" ", words);
            Console.WriteLine("> " + line);
            var button = buttons.Find(b => b.command == line);
            // Settings are checked first, then "piece soju 1", which finds the active object soju1
            // and sends it OnMouseDown as a tap would; a hidden or unknown piece gets nothing.
            // When no command matches, Find gives a default entry whose null button falls through
            // to "nothing to click".
            if (words.Length == 2 && settings.ContainsKey(words[0]))
                manager.SendMessage(settings[words[0]], words[1]);
            else if (words.Length == 3 && words[0] == "piece")
                GameObject.Find(words[1] + words[2])?.transform.SendMessage("OnMouseDown");
            else if (button.button != null && (button.dialog == null || button.dialog.activeSelf) && button.button.interactable)
                button.target.SendMessage(button.method);
            else
                Console.WriteLine("nothing to click: " + line);

            // Five seconds is 300 frames, run after every command whether or not anything moves,
            // and cut short once Application.Quit is called.
            Engine.Run(5f);
            Print(teams, waypoints, manager.Penalty_block);
        }
        if (Engine.quit)
            Console.WriteLine("Application.Quit");
    }

    /// <summary>
    /// The open dialogs with their clickable buttons, and each team's pieces on the board
    /// (name@waypoint x stack).
    /// </summary>
    static void Print(TeamControl[] teams, Transform[] waypoints, GameObject penaltyBlock)
    {
        // The screen line always prints, and a shown dialog's line prints even when none of its
        // buttons is interactable.
        foreach (GameObject dialog in buttons.Select(b => b.dialog).Distinct())
            if (dialog == null || dialog.activeSelf)
                Console.WriteLine("[" + (dialog == null ? "screen" : dialog.name) + "] " + string.Join(", ", buttons.Where(b => b.dialog == dialog && b.button.interactable).Select(b => b.command)));

        foreach (TeamControl team in teams)
        {
            GameObject box = team.left_player_text.gameObject;
            Console.WriteLine(team.gameObject.name + (team.gameObject.activeSelf ? "" : " hidden") + ", " + box.name + (box.activeSelf ? "" : " hidden") + ":"
                + string.Concat(team.players.Where(p => p.activeSelf).Select(p => $" {p.name}@{p.GetComponent<FollowThePath>().wayPointIndex}x{p.GetComponent<FollowThePath>().howManyValue}")));
        }

        // The first waypoint at exactly the block's position is named, so a block at the centre
        // reads as 22, never 27.
        int block = Array.FindIndex(waypoints, w => w.position == penaltyBlock.transform.position);
        if (block >= 0)
            Console.WriteLine("penalty_block@" + block);
    }
}
