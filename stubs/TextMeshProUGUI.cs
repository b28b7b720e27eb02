// Stand-in for TextMeshPro's text component: only the text, and, in place of drawing, a change of it
// printed as one line with the object's name.
using System;

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        private string shown;

        public string text
        {
            get => shown;
            set
            {
                if (shown != value)
                {
                    shown = value;
                    Console.WriteLine(name + ": " + value?.TrimEnd('\n').Replace("\n", " | "));
                }
            }
        }
    }
}
