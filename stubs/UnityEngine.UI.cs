// Stand-in for Unity's UI (UnityEngine.UI): a text and a slider, kept as data; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        private float current;
        public float minValue, maxValue = 1;

        /// <summary>Kept within minValue and maxValue, as Unity's slider keeps it.</summary>
        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, minValue, maxValue); }
        }
    }
}
