namespace GalroVo.SlideoutModule
{
    using System;
    using System.Collections.Generic;

    public class TokenCollection
    {
        /// <summary>
        /// Keys are always lower-cased tokens, so lookups and adds ignore case.
        /// </summary>
        private Dictionary<string, TokenItem> _TokenItem = new Dictionary<string, TokenItem>();

        public TokenItem this[string Token]
        {
            // Gives null for an unknown token; a null token throws before the lookup.
            get { TokenItem item; return _TokenItem.TryGetValue(Token.ToLower(), out item) ? item : null; }
            set { _TokenItem[Token.ToLower()] = value; }
        }

        public int Count
        {
            get
            {
                return _TokenItem.Count;
            }
        }

        public int Add(TokenItem __TokenItem)
        {
            // Throws ArgumentException on a token already present in any casing. The indexer
            // setter overwrites instead. Returns the new count, e.g. 3 after the third add.
            _TokenItem.Add(__TokenItem.Token.ToLower(), __TokenItem);
            return _TokenItem.Count;
        }

        public List<TokenItem> ToList()
        {
            List<TokenItem> tokenItemCollection = new List<TokenItem>();
            foreach (String Token in _TokenItem.Keys)
            {
                tokenItemCollection.Add(_TokenItem[Token]);
            }
            return tokenItemCollection;
        }
    }

    public class TokenItem
    {
        public TokenItem(string __Token, string __Title, string __Src)
        {
            _Token = __Token.ToLower();
            _Title = __Title;
            _Src = __Src;
        }

        public string Token
        {
            get { return _Token; }
            // Changing Token after Add does not re-key the collection, and this setter does not
            // lower-case.
            set { _Token = value; }
        }

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public string Src
        {
            get { return _Src; }
            set { _Src = value; }
        }

        private string _Token = String.Empty;
        private string _Title = String.Empty;
        private string _Src = String.Empty;
    }
}
