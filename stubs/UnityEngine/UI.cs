// Stand-in for the Unity engine (not the engine): the UI components that the game's scripts use,
// holding their state only; the host draws nothing, it prints what they hold.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }

        public string text = "";
        public ContentType contentType = ContentType.Standard;
        public bool isFocused { get; private set; }

        public void Select() => isFocused = true;
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public List<OptionData> options = new List<OptionData>();
        public int value;
        public bool isFocused { get; private set; }

        public void ClearOptions()
        {
            options.Clear();
            value = 0;
        }

        public void AddOptions(List<string> pilihan)
        {
            foreach (string p in pilihan)
            {
                options.Add(new OptionData(p));
            }
        }

        public void Select() => isFocused = true;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;

        /// <summary>A fixed width per character stands in for the laid-out width.</summary>
        public float preferredWidth => text.Length * 10f;
    }
}
