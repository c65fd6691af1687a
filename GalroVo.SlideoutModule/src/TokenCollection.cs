/*
 * Keeps token items keyed by their lower-cased token text, so lookups, replacements and additions
 * ignore case, and can copy the items out as a list.
 */
namespace GalroVo.SlideoutModule
{
    using System;
    using System.Collections.Generic;

    public class TokenCollection
    {
        private Dictionary<string, TokenItem> _TokenItems = new Dictionary<string, TokenItem>();

        public TokenItem this[string Token]
        {
            // Gives null for an unknown token; a null token throws before the lookup.
            get { TokenItem item; return _TokenItems.TryGetValue(Token.ToLower(), out item) ? item : null; }
            // Setting replaces any item under the same lower-cased key, unlike Add, which throws
            // on a duplicate.
            set { _TokenItems[Token.ToLower()] = value; }
        }

        public int Count
        {
            get
            {
                return _TokenItems.Count;
            }
        }

        public int Add(TokenItem tokenItem)
        {
            // Returns the count after adding, e.g. 3 for the third distinct token.
            _TokenItems.Add(tokenItem.Token.ToLower(), tokenItem);
            return _TokenItems.Count;
        }

        public List<TokenItem> ToList()
        {
            List<TokenItem> tokenItemCollection = new List<TokenItem>();
            // The list follows the dictionary's enumeration order, which the Dictionary type does
            // not guarantee.
            foreach (String Token in _TokenItems.Keys)
            {
                tokenItemCollection.Add(_TokenItems[Token]);
            }
            return tokenItemCollection;
        }
    }

    public class TokenItem
    {
        public TokenItem(string token, string title, string src)
        {
            // Only the constructor lower-cases; the Token setter stores a value as given, and Add
            // lower-cases again for the key.
            _Token = token.ToLower();
            _Title = title;
            _Src = src;
        }

        public string Token
        {
            get { return _Token; }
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
