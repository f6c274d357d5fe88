/*
 * A base for backtracking, character-level parsers over a single text. Each token method opens a
 * block, which saves the position and skips spaces, then reads characters. It closes the block by
 * rewinding to the saved position on failure, so a failed attempt uses no input. Subclasses
 * combine these methods and must call Initialize first. brabevexPPos keeps the farthest point
 * read, for GetParsedString.
 */
using System;
using Brabevex.Collections;

namespace Brabevex.Primitive.Parser
{
    public class BrabevexParser
    {
        #region	Protected Members

        protected string brabevexFrase = "";

        protected int brabevexFLength = 0;

        /// <summary>
        /// The index of the next character to read. With the starting value of -1, Char would index
        /// before the text, so Initialize has to run before any read.
        /// </summary>
        protected int brabevexPos = -1;

        /// <summary>
        /// The farthest index reached. It only grows, even when a block rewinds.
        /// </summary>
        protected int brabevexPPos = -1;
        #endregion

        #region Constructors

        public BrabevexParser() { }
        #endregion

        #region Public Interface

        public virtual void Dispose()
        {
        }
        #endregion

        #region	Protected Methods

        /// <summary>
        /// Initialize the parser state.
        /// </summary>
        protected void Initialize(string frase)
        {
            brabevexFrase = frase;
            brabevexFLength = frase.Length;
            brabevexPos = 0;
            brabevexPPos = 0;
        }

        /// <summary>
        /// The position is saved before the spaces are skipped, so a failure also gives back those
        /// spaces.
        /// </summary>
        protected void OpenBlock(out int pos)
        {
            pos = brabevexPos;
            RemoveBlanks();
        }

        /// <summary>
        /// On success the position stays after the token. On failure it goes back to pos.
        /// </summary>
        protected void CloseBlock(bool sucess, int pos)
        {
            if (!sucess)
            {
                brabevexPos = pos;
            }
        }

        /// <summary>
        /// Steps back one character. brabevexPPos is left as it is.
        /// </summary>
        protected void BackChar()
        {
            // Decrement the counter
            brabevexPos--;
        }

        /// <summary>
        /// Reads one or more digits after any spaces. For "  42a", num is "42" and the position is
        /// left on 'a'. With no digit it fails, and the position goes back.
        /// </summary>
        protected bool Natural(out string num)
        {
            int aux;
            string ch;

            bool finded = false;
            bool ret = true;

            num = "";

            OpenBlock(out aux);

            // Try to read the first character
            while (!finded)
            {
                if (Char(out ch))
                {
                    if (!char.IsDigit(ch, 0))
                    {
                        finded = true;

                        // Decrement the counter as not read the character
                        brabevexPos--;
                    }
                    else
                    {
                        num += ch;
                    }
                }
                else
                {
                    finded = true;
                }
            }

            if (num.Length <= 0)
            {
                ret = false;
            }

            CloseBlock(ret, aux);

            return ret;
        }

        /// <summary>
        /// Takes digits, '.' and '-' in any order, without checking their arrangement. "1.2-3" is
        /// returned whole.
        /// </summary>
        protected bool Number(out string num)
        {
            int aux;
            string ch;

            bool finded = false;
            bool ret = true;

            num = "";

            OpenBlock(out aux);

            // Try to read the first character
            while (!finded)
            {
                if (Char(out ch))
                {
                    if ((char.IsDigit(ch, 0) == false) && (ch != ".") && (ch != "-"))
                    {
                        finded = true;

                        // Decrement the counter as not read the character
                        brabevexPos--;
                    }
                    else
                    {
                        num += ch;
                    }
                }
                else
                {
                    finded = true;
                }
            }

            if (num.Length <= 0)
            {
                ret = false;
            }

            CloseBlock(ret, aux);

            return ret;
        }

        /// <summary>
        /// Fails unless the next word is TRUE or FALSE in any case. The out value is uppercased
        /// either way, so "yes" gives "YES" with false.
        /// </summary>
        protected bool Boolean(out string boolean)
        {
            int aux;

            bool ret = false;

            boolean = "";

            OpenBlock(out aux);

            if (Word(out boolean))
            {
                boolean = boolean.ToUpper();

                if ((boolean == "TRUE") || (boolean == "FALSE"))
                {
                    ret = true;
                }
            }

            CloseBlock(ret, aux);

            return ret;
        }

        /// <summary>
        /// A word must start with a letter and go on with letters, digits or '_'. "ab_1+" gives
        /// "ab_1", while "_a" or "1a" fails.
        /// </summary>
        protected bool Word(out string word)
        {
            int aux;
            string ch;

            bool finded = false;
            bool ret = true;

            word = "";

            OpenBlock(out aux);

            // Try to read the first character
            if (Char(out ch))
            {
                if (char.IsLetter(ch, 0))
                {
                    word = ch;

                    while (!finded)
                    {
                        if (Char(out ch))
                        {
                            if ((!char.IsLetterOrDigit(ch, 0)) && (ch != "_"))
                            {
                                finded = true;

                                // Decrement the counter as not read the character
                                brabevexPos--;
                            }
                            else
                            {
                                word += ch;
                            }
                        }
                        else
                        {
                            finded = true;
                        }
                    }
                }
            }

            if (word.Length <= 0)
            {
                ret = false;
            }

            CloseBlock(ret, aux);

            return ret;
        }

        /// <summary>
        /// Reads the text between two copies of a one-character limiter. The limiters are not kept,
        /// and there is no escape. "'abc'" gives "abc" and "''" gives "" with true. An unclosed
        /// "'abc" fails, because the last character read is not the limiter.
        /// </summary>
        protected bool StringWithLimiter(out string str, string limiter)
        {
            int aux;
            string ch = "";

            bool finded = false;
            bool ret = true;

            str = "";

            OpenBlock(out aux);

            // First, Character that indicates start of a string.

            ret = Char(limiter);

            if (ret)
            {
                // If it's the last, a String without
                // character is returned.
                if (Char(out ch))
                {
                    // If its a second, a String without
                    // character is returned.
                    if (ch != limiter)
                    {
                        // Put the first caracter in the string
                        str += ch;

                        // Try to read the others characters
                        while (!finded)
                        {
                            if (Char(out ch))
                            {
                                if (ch == limiter)
                                {
                                    finded = true;
                                }
                                else
                                {
                                    str += ch;
                                }
                            }
                            else
                            {
                                finded = true;
                            }
                        }
                    }
                }
            }

            // This is reached with ch equal to the limiter only when a closing limiter was found.
            // Text that ends early leaves ch as the last character or null.
            if (ret)
            {
                // Test if found the finalizer character
                if (ch != limiter)
                {
                    ret = false;
                }
            }

            CloseBlock(ret, aux);

            return ret;
        }
        /// <summary>
        /// Remove the blanks that's not inside of a string.
        /// </summary>
        protected void RemoveBlanks()
        {
            // Only the space character counts as blank. Tabs and line breaks stop the skipping.
            string ch;
            bool flag = true;
            string blank = " ";

            // While there is blanks
            while (flag)
            {
                // Suppose character is not blank
                flag = false;

                // Get the character
                if (Char(out ch))
                {
                    // If it is a blank
                    if (ch == blank)
                    {
                        // it has
                        flag = true;
                    }
                    else
                    {
                        // The non-blank character is put back. At the end of the text nothing was
                        // read, so nothing is put back.
                        brabevexPos--;
                    }
                }
            }
        }

        /// <summary>
        /// Return a character in the string
        /// </summary>
        protected bool Char(out string ch)
        {
            // At the end of the text, ch is null and the position does not move.
            if (brabevexPos < brabevexFLength)
            {
                ch = Convert.ToString(brabevexFrase[brabevexPos]);
                brabevexPos++;
                // The high-water mark moves with every successful read, including reads later
                // undone.
                if (brabevexPos > brabevexPPos)
                {
                    brabevexPPos = brabevexPos;
                }

                return true;
            }
            else
            {
                ch = null;
                return false;
            }
        }

        /// <summary>
        /// Test if a character is the same of character of parameter.
        /// </summary>
        protected bool Char(string cCh)
        {
            string ch;

            // A character is used up even when it does not match. Callers rely on CloseBlock to
            // rewind it.
            bool ret = Char(out ch);

            if (ret)
            {
                // Compare
                if (ch != cCh)
                {
                    ret = false;
                }
            }

            return ret;
        }

        protected bool FixedTokenTree(out BrabevexParserTree root, string token, BrabevexParserTree.RES_TYPE resType)
        {
            int aux;

            bool ret = false;

            root = null;

            OpenBlock(out aux);

            ret = true;

            int i = 0;
            // Matches the token one character at a time and stops at the first mismatch. An empty
            // token matches at once and gives a leaf with an empty value.
            while ((i < token.Length) && ret)
            {
                ret = Char(token.Substring(i, 1));
                i++;
            }

            if (ret)
            {
                // A match gives a single leaf node that holds the token text and its result type.
                root = new BrabevexParserTree();
                root.Vl = token;
                root.ResType = resType;
                root.Left = null;
                root.Right = null;
            }

            CloseBlock(ret, aux);

            return ret;
        }

        public string GetParsedString()
        {
            // Returns the text up to the farthest character ever read, even if it was given back
            // later. After Initialize("12x") and Natural, the result is "12x", because 'x' was
            // read before being put back. It is empty when nothing has been read.
            if ((brabevexPPos > 0) && (brabevexPPos <= brabevexFLength))
            {
                return brabevexFrase.Substring(0, brabevexPPos);
            }
            return "";
        }

        #endregion
    } // BrabevexParser
} // Brabevex.Primitive.Parser
