/*
 * Accepts only the ASCII digits 0 to 9 and advances the caret by one; any other character yields
 * the null character, which rejects it.
 */
using UnityEngine;


/// <summary>
/// Input Validator used to verify valid numeric input.
/// </summary>
namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }
}
