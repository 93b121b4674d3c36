/*
 * Runs the throw of the four sticks named uck1 to uck4 and hands the result to the team whose turn
 * it is. A normal throw resets and shows the sticks, starts their random flight after one second
 * and calls UserMove after four. The master buttons skip the flight, write
 * GameControl.yutSideThrown directly and call UserMove after one second. The static
 * coroutineAllowed blocks further presses until IfOneMoreMove reopens it, and oneMoreChance counts
 * the throws left before whosTurn passes on.
 */
using UnityEngine;
using UnityEngine.UI;

public class rollButton : MonoBehaviour {
    UckMove[] uckMove = new UckMove[4];
    TextChange yutResultText;
    public static int whosTurn = 1;
    public static bool coroutineAllowed = true;
    /// <summary>
    /// Throws the current team still has; every press spends one, and the last two master buttons
    /// give it back.
    /// </summary>
    public static int oneMoreChance = 1;
    public static bool isStart = true;

    public Button btn;
    GameObject[] uck = new GameObject[4];

    private void Start()
    {
        // GameObject.Find only returns active objects, so the sticks must be active at Start;
        // caching them here lets YutPostionReset reactivate them after UserMove hides them.
        btn = GameObject.Find("roll").GetComponent<Button>();

        uck[0] = GameObject.Find("uck1");
        uck[1] = GameObject.Find("uck2");
        uck[2] = GameObject.Find("uck3");
        uck[3] = GameObject.Find("uck4");

        uckMove[0] = GameObject.Find("uck1").GetComponent<UckMove>();
        uckMove[1] = GameObject.Find("uck2").GetComponent<UckMove>();
        uckMove[2] = GameObject.Find("uck3").GetComponent<UckMove>();
        uckMove[3] = GameObject.Find("uck4").GetComponent<UckMove>();

        yutResultText = GameObject.Find("yutResult").GetComponent<TextChange>();
    }

    public void PushButton()
    {
        if (!GameControl.gameOver && coroutineAllowed == true)
        {
            // Disabling the button and clearing the shared guard first keeps a second press from
            // starting another throw while the delays run.
            btn.interactable = false;
            coroutineAllowed = false;
            oneMoreChance--;
            YutPostionReset();
            // Invoke looks methods up by name, so renaming YutMove or UserMove silently stops
            // these calls.
            Invoke("YutMove", 1.0f);
            Invoke("UserMove", 4.0f);
        }




    }

    public void PushMasterButton_0() //패
    {
        if (!GameControl.gameOver && coroutineAllowed == true)
        {
            btn.interactable = false;
            coroutineAllowed = false;
            oneMoreChance--;
            YutPostionReset();
            GameControl.yutSideThrown = -1;
            yutResultText.End += 4;
            yutResultText.ResultTextSet();
            Invoke("UserMove", 1.0f);
        }
    }
    public void PushMasterButton_1() //도
    {
        if (!GameControl.gameOver && coroutineAllowed == true)
        {
            Debug.Log("누구 차례 : " + whosTurn.ToString());
            btn.interactable = false;
            coroutineAllowed = false;
            oneMoreChance--;
            YutPostionReset();
            GameControl.yutSideThrown = 1;
            yutResultText.End += 4;
            yutResultText.ResultTextSet();
            Invoke("UserMove", 1.0f);
        }
    }
    public void PushMasterButton_2() //개
    {
        if (!GameControl.gameOver && coroutineAllowed == true)
        {
            Debug.Log("누구 차례 : " + whosTurn.ToString());
            btn.interactable = false;
            coroutineAllowed = false;
            oneMoreChance--;
            YutPostionReset();
            GameControl.yutSideThrown = 2;
            yutResultText.End += 4;
            yutResultText.ResultTextSet();
            Invoke("UserMove", 1.0f);
        }
    }
    public void PushMasterButton_3() //걸
    {
        if (!GameControl.gameOver && coroutineAllowed == true)
        {
            Debug.Log("누구 차례 : " + whosTurn.ToString());
            btn.interactable = false;
            coroutineAllowed = false;
            oneMoreChance--;
            YutPostionReset();
            GameControl.yutSideThrown = 3;
            yutResultText.End += 4;
            yutResultText.ResultTextSet();
            Invoke("UserMove", 1.0f);
        }
    }
    public void PushMasterButton_4() //윷
    {
        if (!GameControl.gameOver && coroutineAllowed == true)
        {
            btn.interactable = false;
            coroutineAllowed = false;
            oneMoreChance--;
            YutPostionReset();
            GameControl.yutSideThrown = 4;
            yutResultText.End += 4;
            yutResultText.ResultTextSet();
            // Refunding the chance spent above leaves oneMoreChance unchanged, so IfOneMoreMove
            // keeps the same team throwing.
            oneMoreChance++;
            Invoke("UserMove", 1.0f);
        }
    }

    public void PushMasterButton_5() //모
    {
        if (!GameControl.gameOver && coroutineAllowed == true)
        {
            btn.interactable = false;
            coroutineAllowed = false;
            oneMoreChance--;
            YutPostionReset();
            GameControl.yutSideThrown = 5;
            yutResultText.End += 4;
            yutResultText.ResultTextSet();
            oneMoreChance++;
            Invoke("UserMove", 1.0f);
        }
    }


    public void UserMove()
    {
        // Any whosTurn outside 1 to 4 moves no team, though the sticks below are still cleared.
        if (whosTurn == 1)
        {
            GameControl.MoveTeam(1);
        }

        else if (whosTurn == 2)
        {
            GameControl.MoveTeam(2);
        }
        
        else if (whosTurn == 3)
        {
            GameControl.MoveTeam(3);
        }
        
        else if (whosTurn == 4)
        {
            GameControl.MoveTeam(4);
        }
        for (int i = 0; i < 4; i ++)
        {
            // Each stick's result text is reset and the stick hidden once the move has been handed
            // off.
            uckMove[i].yutResultText.TextReset();
            uck[i].SetActive(false);
        }
    }

    public void IfOneMoreMove()
    {
        // If the count has dropped below zero, neither branch runs and coroutineAllowed stays
        // false.
        if (oneMoreChance > 0)
        {
            coroutineAllowed = true;
            Debug.Log("이제 차례 몇번 남음?" + oneMoreChance.ToString());

        }
        
        else if (oneMoreChance == 0)
        {
            Debug.Log("이제 차례 넘김");
            // Turns wrap after the last team: with teamNumber 4, turn 4 becomes 4 % 4 + 1 = 1 and
            // turn 2 becomes 3.
            whosTurn = ((whosTurn) % GameControl.teamNumber) + 1;
            coroutineAllowed = true;
            Debug.Log("누구 차례 : " + whosTurn.ToString());
        }
        
    }

    public void YutPostionReset()
    {
        for (int i = 0; i < 4; i++)
        {
            uck[i].SetActive(true);
            uckMove[i].PositionReset();
        }
    }

    public void YutMove()
    {
        for (int i = 0; i<4; i++)
        {
            uckMove[i].Move = true;
            uckMove[i].Land = false;
            // The float ranges include both ends; the integer Range calls below exclude the upper
            // bound, so randResult and turnState are each 1 or 2.
            uckMove[i].moveSpeed = Random.Range(2.0f, 3.0f);
            uckMove[i].xDirection = Random.Range(-1.0f, 1.0f);
            uckMove[i].yDirection = Random.Range(-1.0f, 1.0f);
            uckMove[i].randRotate = Random.Range(-2.0f, 2.0f);
            uckMove[i].randResult = Random.Range(1, 3);
            uckMove[i].turnState = Random.Range(1, 3);
        }
    }
}
