namespace Brabevex.Primitive.Parser
{
    /// <summary>
    /// Node of the tree that a parser builds: a token with its result type and two children.
    /// </summary>
    public class BrabevexParserTree
    {
        /// <summary>
        /// Result type of a node.
        /// </summary>
        public enum RES_TYPE
        {
        }

        private string brabevexVl;
        private RES_TYPE brabevexResType;
        private BrabevexParserTree brabevexLeft;
        private BrabevexParserTree brabevexRight;

        public string Vl
        {
            get { return brabevexVl; }
            set { brabevexVl = value; }
        }

        public RES_TYPE ResType
        {
            get { return brabevexResType; }
            set { brabevexResType = value; }
        }

        public BrabevexParserTree Left
        {
            get { return brabevexLeft; }
            set { brabevexLeft = value; }
        }

        public BrabevexParserTree Right
        {
            get { return brabevexRight; }
            set { brabevexRight = value; }
        }
    }
}
