/*
 * Animates one thrown yut stick and adds its result to the throw when it lands. While Move is set,
 * the stick moves along z by moveSpeed, drifts sideways, changes size and spins. The four sticks
 * share GameControl.yut_count and temp_result, and the stick that lands fourth turns the sum into
 * yutSideThrown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UckMove : MonoBehaviour
{
    public bool Move;
    public bool Land;
    public float moveSpeed;
    public float yDirection;
    public float randRotate;
    public float moveRotate;

    public int randResult;
    public int turnState;

    Animator anim;
    private Vector3 moveVelocity = Vector3.back;
    private Vector3 moveRandom = new Vector3(0, 0, 1);

    public float xDirection = 1;

    public TextChange yutResultText;

    private UckMove backdo;
    private void Start()
    {
        yutResultText = GameObject.Find("yutResult").GetComponent<TextChange>();
        backdo = GameObject.Find("uck1").GetComponent<UckMove>();

        anim = GetComponent<Animator>();
    }

    void Update()
    {
        // Landing test: moveVelocity is Vector3.back, so while moveSpeed is positive, z falls
        // below the reset value of -3. The else branch keeps lowering moveSpeed by 0.1 until it
        // turns negative and z climbs back above -3.
        if (transform.position.z > -3 && !Land)
        {
            moveSpeed = 0;
            moveRotate = 0;
            Move = false;
            anim.SetInteger("RandResult", randResult);
            anim.SetInteger("RL_turn", 0);

            // A stick with randResult 1 adds 0 and one with randResult 2 adds 1.
            GameControl.temp_result += (randResult - 1); /* 임시저장 총결과 */
            GameControl.yut_count += 1; /* 시도한 윷 횟수 */

            if (GameControl.yut_count == 4)
            {
                // A sum of 1 becomes -1 (back-do) when the stick named uck1 has randResult 2, a
                // sum of 0 becomes 5, and 4 or 5 grant an extra throw. For example, uck1 = 2 with
                // the other three at 1 gives a sum of 1, so the result is -1; the same sum coming
                // from another stick stays 1.
                if (backdo.randResult == 2 && GameControl.temp_result == 1)
                {
                    GameControl.temp_result = -1;
                }

                else if (GameControl.temp_result == 0)
                {
                    GameControl.temp_result = 5;
                }

                if (GameControl.temp_result == 4 || GameControl.temp_result == 5)
                {
                    rollButton.oneMoreChance += 1;
                }

                GameControl.yutSideThrown = GameControl.temp_result;
                Debug.Log("윳결과 : " + GameControl.yutSideThrown.ToString());

                // Cleared so that the next throw starts counting from zero.
                GameControl.yut_count = 0;
                GameControl.temp_result = 0;
            }
            yutResultText.End += 1;
            // Land stops this block from running again for this stick.
            Land = true;
            yutResultText.ResultTextSet();
        }
        else
            moveSpeed -= 0.1f;

        if (Move)
        {
            anim.SetInteger("RL_turn", turnState);
            moveRandom = new Vector3(xDirection, yDirection, 0);
            gameObject.transform.position += moveVelocity * moveSpeed * Time.deltaTime;
            // The scale follows moveSpeed, so the stick grows while moveSpeed is positive and
            // shrinks once it is negative.
            transform.localScale += new Vector3(0.2f, 0.2f, 0.2f) * moveSpeed * Time.deltaTime;
            gameObject.transform.position += moveRandom * 1f * Time.deltaTime;
            // The spin speed builds by randRotate every frame.
            moveRotate = moveRotate + randRotate;
            transform.Rotate(0.0f, 0.0f, moveRotate * Time.deltaTime);
        }
    }

    /// <summary>
    /// Puts the stick back at z = -3, which is not above -3, so it does not count as landed
    /// straight away; it also clears the result text and counters.
    /// </summary>
    public void PositionReset()
    {
        anim.SetInteger("RandResult", 0);
        gameObject.transform.position = new Vector3(0, 0, -3);

        gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        yutResultText.TextReset();
    }
}
