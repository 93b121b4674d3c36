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

    void Update()
    {
    }
}
