/*
 * Stand-in for TextMeshPro (TMPro). Only the members the game's scripts call; it draws nothing.
 */
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    public enum TextAlignmentOptions
    {
        Center
    }

    public class TextMeshPro : MonoBehaviour
    {
        public string text;
        public float fontSize;
        public TextAlignmentOptions alignment;
        public Color color = Color.white;
    }
}
