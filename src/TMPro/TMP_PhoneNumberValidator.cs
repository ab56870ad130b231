/*
 * Formats digits typed into a TextMeshPro input field as a phone number like (555) 123-4567.
 * Non-digits are rejected. For a digit, only the current text length decides what happens: the
 * digit is appended at the end with any parenthesis, space or dash due at that length, and the
 * caret moves to the new end. The caret position and the existing characters are never inspected.
 */
using UnityEngine;
using System;

namespace TMPro
{
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            // Any non-digit returns (char)0 and leaves text and pos unchanged.
            if (ch < '0' || ch > '9')
                return (char)0;

            int length = text.Length;

            // Every pass sets pos but only the pass where index equals length appends, so the last
            // pass decides pos. Once text reaches 14 characters no case matches, nothing is
            // appended and pos stays 14.
            for (int index = 0; index < length + 1; ++index)
            {
                switch (index)
                {
                    // For empty text, the first digit also opens the parenthesis: 5 gives (5 with
                    // the caret at 2.
                    case 0:
                        if (index == length)
                            text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (index == length)
                            text += ch.ToString();
                        pos = 2;
                        break;
                    case 2:
                        if (index == length)
                            text += ch.ToString();
                        pos = 3;
                        break;
                    case 3:
                        if (index == length)
                            text += ch.ToString() + ") ";
                        pos = 6;
                        break;
                    // Cases 4, 5 and 9 add separators missing at those lengths, for example
                    // (555 plus 1 becomes (555) 1 with the caret at 7.
                    case 4:
                        if (index == length)
                            text += ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (index == length)
                            text += " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (index == length)
                            text += ch.ToString();
                        pos = 7;
                        break;
                    case 7:
                        if (index == length)
                            text += ch.ToString();
                        pos = 8;
                        break;
                    // After the third local digit the dash follows: (555) 12 plus 3 gives (555)
                    // 123- with the caret at 10.
                    case 8:
                        if (index == length)
                            text += ch.ToString() + "-";
                        pos = 10;
                        break;
                    case 9:
                        if (index == length)
                            text += "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (index == length)
                            text += ch.ToString();
                        pos = 11;
                        break;
                    case 11:
                        if (index == length)
                            text += ch.ToString();
                        pos = 12;
                        break;
                    case 12:
                        if (index == length)
                            text += ch.ToString();
                        pos = 13;
                        break;
                    // This digit completes (555) 123-4567, the longest text this method builds.
                    case 13:
                        if (index == length)
                            text += ch.ToString();
                        pos = 14;
                        break;
                }
            }

            return ch;
        }
    }
}
