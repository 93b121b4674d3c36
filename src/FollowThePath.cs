using System.Collections;
using UnityEngine;

/// <summary>
/// One piece (or a stack of them): walks the thrown number of waypoints and settles what happens on
/// the square where it stops. Waypoint 0 is the start and the goal; 22 and 27 are the same spot.
/// </summary>
public class FollowThePath : MonoBehaviour
{
    public Transform[] waypoints;
    public GameControl manager;

    public float moveSpeed = 1f;

    public int wayPointIndex = 0;
    public int startPointIndex = 0;
    public int howManyValue = 1;

    public bool moveAllowed = false;
    public bool isActive = false;
    public bool isWin = false;
    public bool isDialog = false;

    private int lastPointIndex = 0;

    /// <summary>
    /// Each step is counted in the team's howManyMove, so GameControl ends the turn once the move
    /// and its dialogs are done.
    /// </summary>
    public IEnumerator Move()
    {
        TeamControl team = MyTeam();

        while (team.howManyMove < manager.abs(GameControl.yutSideThrown))
        {
            int from = wayPointIndex;

            if (GameControl.yutSideThrown == -1)
            {
                // 빽도: one square back the way the piece came.
                wayPointIndex = from == 20 ? 5 : from == 25 ? 10 : from == 15 && lastPointIndex == 24 ? 24 : from - 1;
            }
            else if (team.howManyMove == 0 && (from == 5 || from == 10 || from == 22 || from == 27))
            {
                // PathFindButton sets the first step onto the chosen path.
                isDialog = true;
                manager.Move_dialog.SetActive(true);
                while (isDialog)
                    yield return null;
            }
            else
            {
                wayPointIndex = from == 19 || from == 29 ? 0 : from == 24 ? 15 : from + 1;
            }
            lastPointIndex = from;

            while (transform.position != waypoints[wayPointIndex].position)
            {
                transform.position = Vector2.MoveTowards(transform.position, waypoints[wayPointIndex].position, moveSpeed * Time.deltaTime);
                yield return null;
            }

            team.howManyMove++;
            team.isReallyMove = true;

            if (wayPointIndex == 0)
            {
                // Home: the rest of the throw is spent, and the stack leaves the board.
                isWin = true;
                team.leftPlayer -= howManyValue;
                team.left_player_text.text = team.leftPlayer.ToString();
                team.howManyMove = manager.abs(GameControl.yutSideThrown);
                team.isDialogCheckAll = true;
                team.roll_btn.interactable = true;
                gameObject.SetActive(false);
                yield break;
            }
        }

        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

        for (int i = 0; i < players.Length; i++)
        {
            FollowThePath other = players[i].GetComponent<FollowThePath>();
            if (players[i] != gameObject && waypoints[other.wayPointIndex].position == waypoints[wayPointIndex].position)
            {
                if (System.Array.IndexOf(team.players, players[i]) >= 0)
                    team.same_Distance_Team.Add(players[i]);
                else
                    team.same_Distance_Enemy.Add(players[i]);
            }
        }

        // Caught pieces go back off the board, and their team gets back every piece the stack
        // carried.
        for (int i = 0; i < team.same_Distance_Enemy.Count; i++)
        {
            FollowThePath enemy = team.same_Distance_Enemy[i].GetComponent<FollowThePath>();
            TeamControl enemyTeam = enemy.MyTeam();
            enemyTeam.noStartPlayer += enemy.howManyValue;
            enemy.howManyValue = 1;
            enemy.GetComponent<SpriteRenderer>().sprite = enemyTeam.playerSprites[0];
            enemy.isActive = false;
            enemy.wayPointIndex = 0;
            enemy.startPointIndex = 0;
            enemy.transform.position = waypoints[0].position;
            enemy.gameObject.SetActive(false);
        }

        if (team.same_Distance_Enemy.Count > 0)
        {
            team.isCatchDialog = true;
            manager.Catch_dialog_who.text = manager.teamNameList[System.Array.IndexOf(GameControl.teamList, team.gameObject)];
            manager.Catch_diaglog.SetActive(true);
            rollButton.oneMoreChance++;
        }

        if (team.same_Distance_Team.Count > 0)
        {
            team.isOverlapDialog = true;
            manager.Overlap_dialog.SetActive(true);
        }

        if (waypoints[wayPointIndex].position == waypoints[GameControl.penaltySpot].position)
        {
            team.isPenaltyDialog = true;
            manager.Penalty_dialog.SetActive(true);
        }

        team.isDialogCheckAll = true;

        // The dialogs' buttons make the roll button clickable again when they close.
        if (!team.isCatchDialog && !team.isOverlapDialog && !team.isPenaltyDialog)
            team.roll_btn.interactable = true;
    }

    /// <summary>
    /// After the who dialog's exist, a click on one of that team's pieces on the board moves it.
    /// </summary>
    private void OnMouseDown()
    {
        TeamControl team = MyTeam();

        if (team.isExistButton)
        {
            team.isExistButton = false;
            team.nowMovePlayer = gameObject;
            moveAllowed = true;
            StartCoroutine(Move());
        }
    }

    private TeamControl MyTeam()
    {
        for (int i = 0; i < GameControl.teamList.Length; i++)
        {
            if (System.Array.IndexOf(GameControl.teamList[i].GetComponent<TeamControl>().players, gameObject) >= 0)
                return GameControl.teamList[i].GetComponent<TeamControl>();
        }
        return null;
    }
}
