/*
 * Formats phone input as it is typed, inserting a bracket pair, a space and a hyphen around the
 * digits and moving the caret past whatever was added.
 */
using UnityEngine;

/// <summary>
/// Input Validator used to specifically validate phone number input entered by user.
/// </summary>
namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            // Non-digits are rejected by returning the null character, which leaves the text and
            // the caret unchanged.
            if (ch < '0' || ch > '9') return (char)0;

            int length = text.Length;

            // The loop visits every index up to the current length, but only the case equal to the
            // length appends. Earlier cases just overwrite pos, so the last case visited decides
            // where the caret ends up.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        // For empty text the first digit opens the bracket, so '5' becomes '(5'
                        // with the caret at 2.
                        if (i == length) text = "(" + ch.ToString();
                        pos = 2;
                        break;
                    case 1:
                        if (i == length) text += ch.ToString();
                        pos = 2;
                        break;
                    case 2:
                        if (i == length) text += ch.ToString();
                        pos = 3;
                        break;
                    case 3:
                        // At length 3, as in '(55', the third digit and the closing ') ' are
                        // appended, giving '(555) ' with the caret at 6.
                        if (i == length) text += ch.ToString() + ") ";
                        pos = 6;
                        break;
                    case 4:
                        if (i == length) text += ") " + ch.ToString();
                        pos = 7;
                        break;
                    case 5:
                        if (i == length) text += " " + ch.ToString();
                        pos = 7;
                        break;
                    case 6:
                        if (i == length) text += ch.ToString();
                        pos = 7;
                        break;
                    case 7:
                        if (i == length) text += ch.ToString();
                        pos = 8;
                        break;
                    case 8:
                        // At length 8, as in '(555) 12', the digit and a hyphen are appended,
                        // giving '(555) 123-' with the caret at 10.
                        if (i == length) text += ch.ToString() + "-";
                        pos = 10;
                        break;
                    case 9:
                        if (i == length) text += "-" + ch.ToString();
                        pos = 11;
                        break;
                    case 10:
                        if (i == length) text += ch.ToString();
                        pos = 11;
                        break;
                    case 11:
                        if (i == length) text += ch.ToString();
                        pos = 12;
                        break;
                    case 12:
                        if (i == length) text += ch.ToString();
                        pos = 13;
                        break;
                    case 13:
                        if (i == length) text += ch.ToString();
                        pos = 14;
                        break;
                }
            }

            return ch;
        }
    }
}
