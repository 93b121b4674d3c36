/*
 * Shows the yut result and the remaining throw count. UckMove raises End each time a stick lands,
 * and the result name is written only when End reaches 4. TextReset clears the text and counters
 * for the next throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextChange : MonoBehaviour
{
    public Text ScriptTxt;
    public Text ChanceTxt;
    public int BackdoResult;
    public int End;

    void Start()
    {
        ScriptTxt.text = "";
    }

    void Update()
    {
    }

    public void TextReset()
    {
        ScriptTxt.text = "";
        BackdoResult = 0;
        End = 0;
    }

    public void ResultTextSet()
    {
        // Every stick calls this, but only the fourth finds End at 4, and by then UckMove has
        // already stored yutSideThrown.
        if (End == 4)
        {
            if (GameControl.yutSideThrown == -1)
                ScriptTxt.text = "빽도";
            else if (GameControl.yutSideThrown == 1)
                ScriptTxt.text = "도";
            else if (GameControl.yutSideThrown == 2)
                ScriptTxt.text = "개";
            else if (GameControl.yutSideThrown == 3)
                ScriptTxt.text = "걸";
            else if (GameControl.yutSideThrown == 4)
                ScriptTxt.text = "윷";
            else if (GameControl.yutSideThrown == 5)
                ScriptTxt.text = "모";
        }
    }

    public void ChanceTextSet()
    {
        ChanceTxt.text = "남은기회 : " + rollButton.oneMoreChance.ToString() + "번";
    }
}
