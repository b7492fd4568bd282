// Stand-in for the TextMeshPro package (TMPro): a text component holds its string and colour;
// nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
