/*
 * Handles the two choices of the dialog raised for the team whose TeamControl has isWhoDialog set.
 * Each click finds that team among the Team-tagged objects gathered in Start, acts on it, clears
 * its flag and hides GameControl.Who_dialog.
 */
using UnityEngine;

public class WhoButton : MonoBehaviour {

    void Start() {
        teams = GameObject.FindGameObjectsWithTag("Team");
    }
    public void button_exist_clicked()
    {
        // If several teams carry the flag, the last one in the array is used; if none does,
        // NowTeam keeps whatever it held before.
        for (int i = 0; i < teams.Length; i++)
        {
            if (teams[i].GetComponent<TeamControl>().isWhoDialog == true)
            {
                NowTeam = teams[i];
            }
        }
        NowTeam.GetComponent<TeamControl>().isExistButton = true;
        NowTeam.GetComponent<TeamControl>().isWhoDialog = false;
        GameControl.Who_dialog.SetActive(false);
    }
    public void button_new_clicked()
    {
        for (int i = 0; i < teams.Length; i++)
        {
            if (teams[i].GetComponent<TeamControl>().isWhoDialog == true)
            {
                NowTeam = teams[i];
            }
        }

        for (int i = 0; i < NowTeam.GetComponent<TeamControl>().players.Length; i++)
        {
            GameObject player = NowTeam.GetComponent<TeamControl>().players[i];
            // Takes the first player that has neither won nor been activated; break limits this to
            // one, and if none qualifies only the dialog closes.
            if (!player.GetComponent<FollowThePath>().isWin && player.GetComponent<FollowThePath>().isActive == false)
            {
                // Activation comes first because Unity cannot start a coroutine on an inactive
                // GameObject.
                player.SetActive(true);
                player.GetComponent<FollowThePath>().isActive = true;
                NowTeam.GetComponent<TeamControl>().nowMovePlayer = player;
                player.GetComponent<FollowThePath>().moveAllowed = true;
                player.transform.position = player.GetComponent<FollowThePath>().waypoints[0].position;
                NowTeam.GetComponent<TeamControl>().noStartPlayer--;
                player.GetComponent<FollowThePath>().StartCoroutine(player.GetComponent<FollowThePath>().Move());
                break;
            }
        }
        NowTeam.GetComponent<TeamControl>().isWhoDialog = false;
        GameControl.Who_dialog.SetActive(false);
    }
    GameObject[] teams;
    public GameObject NowTeam;
    public GameControl manager;
    public static GameObject target;
}
