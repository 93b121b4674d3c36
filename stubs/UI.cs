// A stand-in for Unity's UI: a Text prints its new value when it changes, as the screen would show
// it, and a Button is only its interactable state; the start delivers the clicks.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value = "";

        public string text
        {
            get => value;
            set
            {
                if (value != this.value)
                    Console.WriteLine(gameObject.name + ": " + value);
                this.value = value;
            }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
