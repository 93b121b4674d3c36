/*
 * Handles the two answers of the overlap dialog for the team whose isOverlapDialog is set.
 * Stacking folds the teammates on the same square into the moving piece, while separating leaves
 * them apart. Both answers close the dialog, empty same_Distance_Team and re-enable the roll
 * button. If several teams have the flag set, the last one in the tag search order is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlapButton : MonoBehaviour
{
    public GameControl manager;
    public GameObject NowTeam;

    private GameObject[] teams;

    public Button roll_btn;

    void Start()
    {
        teams = GameObject.FindGameObjectsWithTag("Team");
        roll_btn = GameObject.Find("roll").GetComponent<Button>();
    }

    public void button_overlap_clicked()
    {
        for (int i = 0; i < teams.Length; i++)
        {
            if (teams[i].GetComponent<TeamControl>().isOverlapDialog)
            {
                NowTeam = teams[i];
            }
        }

        NowTeam.GetComponent<TeamControl>().isOverlapDialog = false;
        manager.Overlap_dialog.SetActive(false);

        // Each teammate is folded into nowMovePlayer: its howManyValue is added, and the sprite
        // becomes playerSprites[total - 1], so two pieces use index 1. The teammate is then sent
        // back to index 0 and hidden, which means playerSprites needs an entry for every possible
        // total.
        for (int i = 0; i < NowTeam.GetComponent<TeamControl>().same_Distance_Team.Count; i++)
        {
            NowTeam.GetComponent<TeamControl>().same_Distance_Team[i].GetComponent<FollowThePath>().isActive = false;
            NowTeam.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().howManyValue += NowTeam.GetComponent<TeamControl>().same_Distance_Team[i].GetComponent<FollowThePath>().howManyValue;
            NowTeam.GetComponent<TeamControl>().nowMovePlayer.GetComponent<SpriteRenderer>().sprite = NowTeam.GetComponent<TeamControl>().playerSprites[NowTeam.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().howManyValue - 1];
            NowTeam.GetComponent<TeamControl>().same_Distance_Team[i].GetComponent<FollowThePath>().startPointIndex = 0;
            NowTeam.GetComponent<TeamControl>().same_Distance_Team[i].GetComponent<FollowThePath>().wayPointIndex = 0;
            NowTeam.GetComponent<TeamControl>().same_Distance_Team[i].SetActive(false);
        }

        // Emptied after the merge so that the next overlap check starts from an empty list.
        NowTeam.GetComponent<TeamControl>().same_Distance_Team.Clear();

        roll_btn.interactable = true;
    }

    /// <summary>
    /// Separating only closes the dialog and forgets the list; the pieces stay where they are.
    /// </summary>
    public void button_seperate_clicked()
    {
        for (int i = 0; i < teams.Length; i++)
        {
            if (teams[i].GetComponent<TeamControl>().isOverlapDialog)
            {
                NowTeam = teams[i];
            }
        }

        NowTeam.GetComponent<TeamControl>().isOverlapDialog = false;
        manager.Overlap_dialog.SetActive(false);

        NowTeam.GetComponent<TeamControl>().same_Distance_Team.Clear();

        Debug.Log("release!");

        roll_btn.interactable = true;
    }
}
