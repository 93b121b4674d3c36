using UnityEngine;
using UnityEngine.UI;

public class OkButton : MonoBehaviour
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

    /// <summary>
    /// The last team with an open penalty dialog is the one whose dialog is closed; if no team has
    /// one open, NowTeam keeps its previous value.
    /// </summary>
    public void penalty_button_clicked()
    {
        for (int i = 0; i < teams.Length; i++)
        {
            if (teams[i].GetComponent<TeamControl>().isPenaltyDialog)
            {
                NowTeam = teams[i];
            }
        }

        NowTeam.GetComponent<TeamControl>().isPenaltyDialog = false;
        manager.Penalty_dialog.SetActive(false);

        roll_btn.interactable = true;
    }

    /// <summary>
    /// Closes the catch dialog in the same way; the extra throw was already given by the catch.
    /// </summary>
    public void catch_button_clicked()
    {
        for (int i = 0; i < teams.Length; i++)
        {
            if (teams[i].GetComponent<TeamControl>().isCatchDialog)
            {
                NowTeam = teams[i];
            }
        }

        NowTeam.GetComponent<TeamControl>().isCatchDialog = false;
        manager.Catch_diaglog.SetActive(false);

        NowTeam.GetComponent<TeamControl>().same_Distance_Enemy.Clear();

        roll_btn.interactable = true;
    }

    /// <summary>
    /// GameControl.Update hides the teams and quits once gameOver is set.
    /// </summary>
    public void finish_button_clicked()
    {
        GameControl.gameOver = true;
    }

    void Update()
    {
    }
}
