/*
 * Runs the board-level flow of a yut game for up to four teams. It reads the game settings from
 * strings and hides the unused teams. Each frame, once every setting is in, it watches the teams'
 * TeamControl state to end a finished move, then either keeps the turn for an extra throw or hands
 * it on, and it shows the winner. Much of its state is static so that TeamControl, the dialog
 * buttons, rollButton and UckMove can read and write it without a reference. UckMove fills
 * yutSideThrown, MoveTeam opens the piece-choice dialog, and the end of a move comes back here as
 * flags on TeamControl.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameControl : MonoBehaviour
{
    /// <summary>
    /// Board positions; set_penaltySpot moves the penalty block onto the one at the chosen index.
    /// </summary>
    public Transform[] waypoints;
    public Text whoWinsText; //승자 출력
    public Text whosTurnText; //누구의 팀인지 출력
    public GameObject Move_dialog;
    public GameObject Penalty_dialog;
    public GameObject Overlap_dialog;
    public GameObject Catch_diaglog;
    public GameObject Finish_dialog;
    public GameObject Penalty_block;

    /// <summary>
    /// Static so that MoveTeam and TeamControl.button_not_interactable can open and close it
    /// without an instance; it is found by name in Awake.
    /// </summary>
    public static GameObject Who_dialog;

    public static GameObject soju_team;
    public static GameObject beer_team;
    public static GameObject whiskey_team;
    public static GameObject cocktail_team;

    public Text button_1_text;
    public Text button_2_text;

    /// <summary>
    /// After the fourth stick lands, UckMove stores the result here: -1 for back-do, otherwise 1 to
    /// 5. abs() of this value is how many steps a move needs.
    /// </summary>
    public static int yutSideThrown = -2; //처음에는 게임 말을 고를 수 없음
    /// <summary>
    /// Number of sticks landed in the current throw; UckMove resets it to 0 after the fourth.
    /// </summary>
    public static int yut_count = 0;
    /// <summary>
    /// Running sum of (randResult - 1) over the landed sticks, which UckMove turns into the final
    /// result and then resets.
    /// </summary>
    public static int temp_result = 0;

    /// <summary>
    /// Set by the finish dialog's button; Update then hides the teams and quits.
    /// </summary>
    public static bool gameOver = false;

    /// <summary>
    /// Indexed 0 soju, 1 beer, 2 whiskey, 3 cocktail, in the same order as teamNameList;
    /// set_teamNum switches off the entries at teamNumber and above.
    /// </summary>
    public static GameObject[] teamList;
    public static GameObject[] teamBoxList;

    public string[] teamNameList;

    /// <summary>
    /// These start at -1, and Update does nothing until teamNumber, penaltyNum, overlapNum,
    /// catchNum and loseNum have all been set; penaltySpot is not part of that check.
    /// </summary>
    public static int teamNumber = -1;
    public static int penaltySpot = -1;
    public static int penaltyNum = -1;
    public static int overlapNum = -1;
    public static int catchNum = -1;
    public static int loseNum = -1;

    public Text overlap_drink;
    public Text catch_drink;
    public Text lose_drink;

    public Button roll_btn;

    public Text Catch_dialog_who; //추가적인 이동을 수행했을 때 어느 유닛인지 출력

    private TextChange plusChanceText;

    /// <summary>
    /// Shared loop counter for set_teamNum, the per-team loops in Update and the game-over loop;
    /// none of these loops nest, so sharing it does not clash.
    /// </summary>
    private int i;

    private void Awake()
    {
        Debug.Log("Awake 시작했음 아 제발!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

        // GameObject.Find only returns active objects, so the dialog has to be looked up here,
        // before it is deactivated below.
        Who_dialog = GameObject.Find("Who_Dialog");

        Move_dialog.SetActive(false);
        Penalty_dialog.SetActive(false);
        Overlap_dialog.SetActive(false);
        Who_dialog.SetActive(false);
        Catch_diaglog.SetActive(false);
        Finish_dialog.SetActive(false);
    }

    /// <summary>
    /// Parses the team count and hides every team and left-count box past it; for example "2" loops
    /// i = 0..1 and hides indices 2 and 3. int.Parse throws FormatException on non-numeric text,
    /// and the method uses teamList, so Start must already have filled it.
    /// </summary>
    private void set_teamNum(string num)
    {
        teamNumber = int.Parse(num);

        for (i = 0; i < 4 - teamNumber; i++)
        {
            //필요없는 버튼 active false 필요
            teamList[teamNumber + i].SetActive(false);
            teamBoxList[teamNumber + i].SetActive(false);
        }

        Debug.Log("team 수: " + teamNumber.ToString());
    }

    private void set_penaltySpot(string num)
    {
        penaltySpot = int.Parse(num);
        Debug.Log("벌칙칸: " + penaltySpot.ToString());

        // Spots 27 and 28 are shifted one index on, so input 27 puts the block on waypoints[28]
        // and 28 puts it on waypoints[29]; any other value is used as given.
        if (penaltySpot == 27 || penaltySpot == 28)
        {
            penaltySpot++;
        }

        // Looked up by name on each call, which replaces any inspector value of Penalty_block.
        Penalty_block = GameObject.Find("penalty_block");

        Penalty_block.transform.position = waypoints[penaltySpot].transform.position;
    }

    /// <summary>
    /// Each setter parses its string the same way; the three drink setters below also show the
    /// number in their dialog text.
    /// </summary>
    private void set_penaltyNum(string num)
    {
        penaltyNum = int.Parse(num);
        Debug.Log("벌칙칸에 걸렸을 때: " + penaltyNum.ToString());
    }

    private void set_overlapNum(string num)
    {
        overlapNum = int.Parse(num);
        Debug.Log("업을 때: " + overlapNum.ToString());
        overlap_drink.text = overlapNum.ToString();
    }

    private void set_catchNum(string num)
    {
        catchNum = int.Parse(num);
        Debug.Log("잡을 때: " + catchNum.ToString());
        catch_drink.text = catchNum.ToString();
    }

    private void set_loseNum(string num)
    {
        loseNum = int.Parse(num);
        Debug.Log("졌을 때: " + loseNum.ToString());
        lose_drink.text = loseNum.ToString();
    }

    /// <summary>
    /// Builds the team arrays by name. Find skips inactive objects, so the teams and boxes must
    /// still be active at this point.
    /// </summary>
    void Start()
    {
        Debug.Log("Start 시작했음 아 제발!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

        //게임 0에서 4까지의 팀

        teamList = new GameObject[4];
        teamBoxList = new GameObject[4];

        soju_team = GameObject.Find("Soju_team");
        beer_team = GameObject.Find("Beer_team");
        whiskey_team = GameObject.Find("Whiskey_team");
        cocktail_team = GameObject.Find("Cocktail_team");

        teamList[0] = soju_team;
        teamList[1] = beer_team;
        teamList[2] = whiskey_team;
        teamList[3] = cocktail_team;

        teamBoxList[0] = GameObject.Find("soju_left");
        teamBoxList[1] = GameObject.Find("beer_left");
        teamBoxList[2] = GameObject.Find("whiskey_left");
        teamBoxList[3] = GameObject.Find("cocktail_left");

        roll_btn = GameObject.Find("roll").GetComponent<Button>();

        whoWinsText.text = "";
        plusChanceText = GameObject.Find("plusChance").GetComponent<TextChange>();
        // Display names in teamList order; soju, at index 0, always takes the first turn.
        teamNameList = new string[] { "안동소주", "문배주", "진도홍주", "이강주" };
        whosTurnText.text = (teamNameList[0] + " 팀 차례!");
    }

    void Update()
    {
        // After this gate, the else-if chain below handles at most one finished move per frame.
        if (teamNumber != -1 && penaltyNum != -1 && catchNum != -1 && overlapNum != -1 && loseNum != -1)
        {
            plusChanceText.ChanceTextSet();

            // A move is over once the team has stepped at least abs(yutSideThrown) times, no
            // catch, overlap or penalty dialog is still open, and both isReallyMove and
            // isDialogCheckAll are set. For example, a value of 3 needs 3 steps and -1 needs 1.
            // The next three branches repeat this for teams 1 to 3, and teams 2 and 3 are checked
            // only when teamNumber includes them.
            if (teamList[0].GetComponent<TeamControl>().howManyMove >= abs(GameControl.yutSideThrown) && teamList[0].GetComponent<TeamControl>().isReallyMove && !teamList[0].GetComponent<TeamControl>().isCatchDialog && !teamList[0].GetComponent<TeamControl>().isOverlapDialog && !teamList[0].GetComponent<TeamControl>().isPenaltyDialog && teamList[0].GetComponent<TeamControl>().isDialogCheckAll)
            {

                //한번 더 던지기
                roll_btn.GetComponent<rollButton>().IfOneMoreMove();

                // With throws left, the same team keeps the turn; otherwise the turn text moves to
                // the next team and the count is set back to 1 for that team.
                if (rollButton.oneMoreChance > 0)
                {
                    whosTurnText.text = (teamNameList[0] + " 팀 차례!");
                }
                else
                {
                    // 1 % teamNumber gives the next index; with two teams this is 1 (beer).
                    whosTurnText.text = (teamNameList[(1 % teamNumber)] + " 팀 차례!");

                    rollButton.oneMoreChance = 1;
                    teamList[0].GetComponent<TeamControl>().TeamMoveAllowed = false;
                }

                // Resets the step count and makes each piece's current index its new start, so the
                // next move is measured from where the pieces stand now.
                teamList[0].GetComponent<TeamControl>().howManyMove = 0;

                for (i = 0; i < 3; i++)
                {
                    GameObject player = teamList[0].GetComponent<TeamControl>().players[i];
                    player.GetComponent<FollowThePath>().startPointIndex = player.GetComponent<FollowThePath>().wayPointIndex;
                }

                // Stops the piece that was moving; nowMovePlayer is null until a piece has been
                // chosen, since TeamControl.Awake clears it.
                if (teamList[0].GetComponent<TeamControl>().nowMovePlayer != null)
                    teamList[0].GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().moveAllowed = false;

                // Clearing this flag is what stops the branch from firing again on the next frame.
                teamList[0].GetComponent<TeamControl>().isDialogCheckAll = false;

                Debug.Log("GC soju isDialogCheckAll : " + teamList[0].GetComponent<TeamControl>().isDialogCheckAll.ToString());
            }

            else if (teamList[1].GetComponent<TeamControl>().howManyMove >= abs(GameControl.yutSideThrown) && teamList[1].GetComponent<TeamControl>().isReallyMove && !teamList[1].GetComponent<TeamControl>().isCatchDialog && !teamList[1].GetComponent<TeamControl>().isOverlapDialog && !teamList[1].GetComponent<TeamControl>().isPenaltyDialog && teamList[1].GetComponent<TeamControl>().isDialogCheckAll)
            {

                //한번 더 던지기
                roll_btn.GetComponent<rollButton>().IfOneMoreMove();

                if (rollButton.oneMoreChance > 0)
                {
                    whosTurnText.text = (teamNameList[1] + " 팀 차례!");
                    Debug.Log(teamNameList[1]);
                }

                else
                {
                    // With two teams, 2 % 2 = 0 hands the turn back to soju; with three or four
                    // teams it goes to whiskey.
                    whosTurnText.text = (teamNameList[(2 % teamNumber)] + " 팀 차례!");
                    Debug.Log(teamNameList[(2 % teamNumber)]);

                    rollButton.oneMoreChance = 1;
                    teamList[1].GetComponent<TeamControl>().TeamMoveAllowed = false;
                }

                teamList[1].GetComponent<TeamControl>().howManyMove = 0;

                for (i = 0; i < 3; i++)
                {
                    GameObject player = teamList[1].GetComponent<TeamControl>().players[i];
                    player.GetComponent<FollowThePath>().startPointIndex = player.GetComponent<FollowThePath>().wayPointIndex;
                }

                if (teamList[1].GetComponent<TeamControl>().nowMovePlayer != null)
                    teamList[1].GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().moveAllowed = false;

                teamList[1].GetComponent<TeamControl>().isDialogCheckAll = false;

                Debug.Log("GC beer isDialogCheckAll : " + teamList[1].GetComponent<TeamControl>().isDialogCheckAll.ToString());
            }

            else if (teamNumber >= 3 && teamList[2].GetComponent<TeamControl>().howManyMove >= abs(GameControl.yutSideThrown) && teamList[2].GetComponent<TeamControl>().isReallyMove && !teamList[2].GetComponent<TeamControl>().isCatchDialog && !teamList[2].GetComponent<TeamControl>().isOverlapDialog && !teamList[2].GetComponent<TeamControl>().isPenaltyDialog && teamList[2].GetComponent<TeamControl>().isDialogCheckAll)
            {

                //한번 더 던지기
                roll_btn.GetComponent<rollButton>().IfOneMoreMove();

                if (rollButton.oneMoreChance > 0)
                {
                    whosTurnText.text = (teamNameList[2] + " 팀 차례!");
                }
                else
                {
                    // 3 % 3 = 0 returns the turn to soju when there are three teams, and 3 % 4 = 3
                    // passes it to cocktail.
                    whosTurnText.text = (teamNameList[(3 % teamNumber)] + " 팀 차례!");

                    rollButton.oneMoreChance = 1;
                    teamList[2].GetComponent<TeamControl>().TeamMoveAllowed = false;
                }
                teamList[2].GetComponent<TeamControl>().howManyMove = 0;

                for (i = 0; i < 3; i++)
                {
                    GameObject player = teamList[2].GetComponent<TeamControl>().players[i];
                    player.GetComponent<FollowThePath>().startPointIndex = player.GetComponent<FollowThePath>().wayPointIndex;
                }

                if (teamList[2].GetComponent<TeamControl>().nowMovePlayer != null)
                    teamList[2].GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().moveAllowed = false;

                teamList[2].GetComponent<TeamControl>().isDialogCheckAll = false;

                Debug.Log("GC whiskey isDialogCheckAll : " + teamList[2].GetComponent<TeamControl>().isDialogCheckAll.ToString());
            }

            else if (teamNumber >= 4 && teamList[3].GetComponent<TeamControl>().howManyMove >= abs(GameControl.yutSideThrown) && teamList[3].GetComponent<TeamControl>().isReallyMove && !teamList[3].GetComponent<TeamControl>().isCatchDialog && !teamList[3].GetComponent<TeamControl>().isOverlapDialog && !teamList[3].GetComponent<TeamControl>().isPenaltyDialog && teamList[3].GetComponent<TeamControl>().isDialogCheckAll)
            {

                //한번 더 던지기
                roll_btn.GetComponent<rollButton>().IfOneMoreMove();

                if (rollButton.oneMoreChance > 0)
                {
                    whosTurnText.text = (teamNameList[3] + " 팀 차례!");
                }
                else
                {
                    // 0 % teamNumber is always 0, so the last team hands the turn back to soju.
                    whosTurnText.text = (teamNameList[(0 % teamNumber)] + " 팀 차례!");

                    rollButton.oneMoreChance = 1;
                    teamList[3].GetComponent<TeamControl>().TeamMoveAllowed = false;
                }
                teamList[3].GetComponent<TeamControl>().howManyMove = 0;

                for (i = 0; i < 3; i++)
                {
                    GameObject player = teamList[3].GetComponent<TeamControl>().players[i];
                    player.GetComponent<FollowThePath>().startPointIndex = player.GetComponent<FollowThePath>().wayPointIndex;
                }

                if (teamList[3].GetComponent<TeamControl>().nowMovePlayer != null)
                    teamList[3].GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().moveAllowed = false;

                teamList[3].GetComponent<TeamControl>().isDialogCheckAll = false;

                Debug.Log("GC cocktail isDialogCheckAll : " + teamList[3].GetComponent<TeamControl>().isDialogCheckAll.ToString());
            }

            // The win checks run every frame with no else, so if several teams reach zero pieces
            // left, the text from the last matching check is shown; teams 2 and 3 count only when
            // they are in play.
            if (teamList[0].GetComponent<TeamControl>().leftPlayer == 0)
            {
                whoWinsText.text = "안동소주 팀 승리!";
                Finish_dialog.SetActive(true);
            }

            if (teamList[1].GetComponent<TeamControl>().leftPlayer == 0)
            {
                whoWinsText.text = "문배주 팀 승리!";
                Finish_dialog.SetActive(true);
            }

            if (teamNumber >= 3 && teamList[2].GetComponent<TeamControl>().leftPlayer == 0)
            {
                whoWinsText.text = "진도홍주 팀 승리!";
                Finish_dialog.SetActive(true);
            }

            if (teamNumber >= 4 && teamList[3].GetComponent<TeamControl>().leftPlayer == 0)
            {
                whoWinsText.text = "이강주 팀 승리!";
                Finish_dialog.SetActive(true);
            }

            // Hides every team in play, then asks the application to quit.
            if (GameControl.gameOver)
            {
                for (i = 0; i < teamNumber; i++)
                {
                    teamList[i].SetActive(false);
                }

                Application.Quit();
            }
        }
    }

    /// <summary>
    /// TeamToMove is 1-based (1 = soju). The button calls must stay in this order: first reset both
    /// choice buttons to interactable, then disable whichever the rules forbid. Only then does
    /// button_not_interactable see both buttons off and end the move without waiting for a choice.
    /// </summary>
    public static void MoveTeam(int TeamToMove)
    {
        teamList[(TeamToMove - 1)].GetComponent<TeamControl>().TeamMoveAllowed = true;

        Who_dialog.SetActive(true);

        teamList[(TeamToMove - 1)].GetComponent<TeamControl>().isWhoDialog = true;
        teamList[(TeamToMove - 1)].GetComponent<TeamControl>().button_interactable_reset();
        teamList[(TeamToMove - 1)].GetComponent<TeamControl>().button_exist_interactable();
        teamList[(TeamToMove - 1)].GetComponent<TeamControl>().button_new_interactable();
        teamList[(TeamToMove - 1)].GetComponent<TeamControl>().button_not_interactable();
    }

    /// <summary>
    /// Absolute value used for the step threshold; for example abs(-1) = 1, so a back-do needs one
    /// step.
    /// </summary>
    public int abs(int n)
    {
        if (n < 0)
            return (-1) * n;
        return n;
    }
}
