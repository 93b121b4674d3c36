/*
 * Holds one team's turn state, which GameControl.Update, MoveTeam and the dialog buttons read and
 * change. This covers the steps taken, the open-dialog flags, the lists of pieces sharing a
 * square, and how many pieces are left or not yet started. It also decides which buttons in the
 * piece-choice dialog can be pressed, and ends the move by itself when neither can.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TeamControl : MonoBehaviour
{
    public bool TeamMoveAllowed;
    public GameObject[] players;
    public GameControl manager;

    public int howManyMove;

    public bool isReallyMove;
    public bool isWhoDialog;

    public GameObject nowMovePlayer;
    public bool isExistButton;
    public bool isCatchDialog;
    public bool isOverlapDialog;
    public bool isPenaltyDialog;

    public List<GameObject> same_Distance_Enemy = new List<GameObject>();
    public List<GameObject> same_Distance_Team = new List<GameObject>();

    public Text left_player_text;

    /// <summary>
    /// Both counts start at 3; while they are equal, every remaining piece is still off the board.
    /// </summary>
    public int leftPlayer = 3;
    public int noStartPlayer = 3;
    public int leftTurn;
    public Sprite[] playerSprites;

    public bool isDialogCheckAll;

    private void Awake()
    {
        // All three pieces start hidden on waypoints[0], so players needs at least three entries.
        for (int i = 0; i < 3; i++)
        {
            players[i].transform.position = players[i].GetComponent<FollowThePath>().waypoints[0].position;
            players[i].SetActive(false);
        }

        nowMovePlayer = null;
    }

    void Start()
    {
        howManyMove = 0;
        isReallyMove = false;

        roll_btn = GameObject.Find("roll").GetComponent<Button>();
    }

    public Button exist_btn;
    public Button new_btn;

    public Button roll_btn;

    public void button_exist_interactable()
    {
        exist_btn = GameObject.Find("who_button_1").GetComponent<Button>();

        // An existing piece cannot be moved while no piece has been started.
        if (noStartPlayer == leftPlayer)
        {
            exist_btn.interactable = false;
        }
    }

    public void button_new_interactable()
    {

        new_btn = GameObject.Find("who_button_2").GetComponent<Button>();

        // A back-do (-1) cannot bring a new piece on, and no new piece can come on once all of
        // them have started.
        if (GameControl.yutSideThrown == -1)
        {
            new_btn.interactable = false;
        }

        else if (noStartPlayer == 0)
        {
            new_btn.interactable = false;
        }
    }

    public void button_not_interactable()
    {
        exist_btn = GameObject.Find("who_button_1").GetComponent<Button>();
        new_btn = GameObject.Find("who_button_2").GetComponent<Button>();

        // With neither choice available, the move ends at once. howManyMove = 6 is above any
        // abs(yutSideThrown) from 1 to 5, and with isReallyMove and isDialogCheckAll set,
        // GameControl.Update passes the turn on the next frame.
        if (!new_btn.interactable && !exist_btn.interactable)
        {
            howManyMove = 6;
            isReallyMove = true;
            isDialogCheckAll = true;

            isWhoDialog = false;
            GameControl.Who_dialog.SetActive(false);

            roll_btn.interactable = true;
        }
    }

    /// <summary>
    /// Runs first in MoveTeam, so the checks above always start with both buttons enabled.
    /// </summary>
    public void button_interactable_reset()
    {
        exist_btn = GameObject.Find("who_button_1").GetComponent<Button>();
        new_btn = GameObject.Find("who_button_2").GetComponent<Button>();
        exist_btn.interactable = true;
        new_btn.interactable = true;
    }
}
