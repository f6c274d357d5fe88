using System.Collections.Generic;

namespace Brabevex.Primitive.Parser
{
    /// <summary>
    /// Reads a complement: empty, or a type letter (F for fixed length), the max length, then
    /// optionally the precision, then optionally allowSpace and allowAccentuation (true/false),
    /// all separated by ",", e.g. "V,20", "V,20,4" or "V,50,0,false,true".
    /// </summary>
    public class BrabevexComplParser : BrabevexParser
    {
        /// <summary>
        /// Fills compl from the complement text; false when the text is not of that form.
        /// </summary>
        public bool MountCompl(string complText, out BrabevexCompl compl)
        {
            string type = "";
            string maxLength = "";
            string precision = "0";
            string allowSpace = "TRUE";
            string allowAccentuation = "TRUE";
            int max = 0;
            int prec = 0;

            compl = new BrabevexCompl();
            compl.Length = new List<string>();
            compl.LengthType = BrabevexCompl.LENGTH_TYPE.VARIABLE;
            compl.AllowSpace = true;
            compl.AllowAccentuation = true;

            if (complText.Length == 0)
            {
                return true;
            }

            Initialize(complText);

            bool ret = Word(out type) && (type.Length == 1) && Char(",") && Natural(out maxLength);
            if (ret && (brabevexPos < brabevexFLength))
            {
                ret = Char(",") && Natural(out precision);
            }
            if (ret && (brabevexPos < brabevexFLength))
            {
                ret = Char(",") && Boolean(out allowSpace) && Char(",") && Boolean(out allowAccentuation);
            }
            ret = ret && (brabevexPos >= brabevexFLength) && int.TryParse(maxLength, out max) && int.TryParse(precision, out prec);

            if (ret)
            {
                compl.MaxLength = max;
                compl.Precision = prec;
                if (max > 0)
                {
                    compl.Length.Add(max.ToString());
                }
                if (type.ToUpper() == "F")
                {
                    compl.LengthType = BrabevexCompl.LENGTH_TYPE.FIXED;
                }
                compl.AllowSpace = (allowSpace == "TRUE");
                compl.AllowAccentuation = (allowAccentuation == "TRUE");
            }

            return ret;
        }
    }
}
