/*
 * Answers the route dialog shown when a piece stops on a corner square. Button 1 jumps the piece
 * onto another path, and button 2 goes on to the next index. The piece is the Player-tagged object
 * whose FollowThePath.isDialog is set (the last one if several are flagged), and clearing that
 * flag at the end closes the choice.
 */
using UnityEngine;

public class PathFindButton : MonoBehaviour
{
    public GameObject playerOn5;
    public GameObject waypoint5;

    private GameObject[] players;

    public void button_1_clicked()
    {
        // The search runs on each click; the first loop below only logs, and the second picks the
        // flagged piece.
        players = GameObject.FindGameObjectsWithTag("Player");

        for (int i = 0; i < players.Length; i++)
        {
            Debug.Log("players : " + players[i]);
            Debug.Log("players isDialog : " + players[i].GetComponent<FollowThePath>().isDialog);
        }
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i].GetComponent<FollowThePath>().isDialog)
            {
                playerOn5 = players[i];
            }
        }

        playerOn5.GetComponent<FollowThePath>().manager.Move_dialog.SetActive(false);

        //wayPointIndex in {5, 10, 22, 27}
        if (playerOn5.GetComponent<FollowThePath>().wayPointIndex == 5 || playerOn5.GetComponent<FollowThePath>().wayPointIndex == 10)
        {
            playerOn5.GetComponent<FollowThePath>().wayPointIndex += 15;
            playerOn5.GetComponent<FollowThePath>().startPointIndex += 15;
        }
        else if (playerOn5.GetComponent<FollowThePath>().wayPointIndex == 22)
        {
            playerOn5.GetComponent<FollowThePath>().wayPointIndex += 6;
            playerOn5.GetComponent<FollowThePath>().startPointIndex += 6;
        }
        else if (playerOn5.GetComponent<FollowThePath>().wayPointIndex == 27)
        {
            playerOn5.GetComponent<FollowThePath>().wayPointIndex -= 4;
            playerOn5.GetComponent<FollowThePath>().startPointIndex -= 4;
        }

        // Moves the piece only one frame's step (moveSpeed * Time.deltaTime) toward the new
        // waypoint, not the whole way.
        playerOn5.GetComponent<FollowThePath>().transform.position = Vector2.MoveTowards(playerOn5.GetComponent<FollowThePath>().transform.position, playerOn5.GetComponent<FollowThePath>().waypoints[playerOn5.GetComponent<FollowThePath>().wayPointIndex].transform.position, playerOn5.GetComponent<FollowThePath>().moveSpeed * Time.deltaTime);
        playerOn5.GetComponent<FollowThePath>().isDialog = false;

        // Cleared so that the next click searches again.
        playerOn5 = null;
    }

    public void button_2_clicked()
    {
        players = GameObject.FindGameObjectsWithTag("Player");

        for (int i = 0; i < players.Length; i++)
        {
            if (players[i].GetComponent<FollowThePath>().isDialog)
            {
                playerOn5 = players[i];
            }
        }

        playerOn5.GetComponent<FollowThePath>().manager.Move_dialog.SetActive(false);

        // Both indices rise by one, which keeps the counted steps the same, as in
        // button_1_clicked.
        playerOn5.GetComponent<FollowThePath>().wayPointIndex += 1;
        playerOn5.GetComponent<FollowThePath>().startPointIndex += 1;
        playerOn5.GetComponent<FollowThePath>().transform.position = Vector2.MoveTowards(playerOn5.GetComponent<FollowThePath>().transform.position, playerOn5.GetComponent<FollowThePath>().waypoints[playerOn5.GetComponent<FollowThePath>().wayPointIndex].transform.position, playerOn5.GetComponent<FollowThePath>().moveSpeed * Time.deltaTime);
        playerOn5.GetComponent<FollowThePath>().isDialog = false;

        playerOn5 = null;
    }
}
