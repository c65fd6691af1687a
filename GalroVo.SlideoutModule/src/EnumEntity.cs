/*
 * Defines a plain text-and-integer pair, and an attribute that carries one text string set through
 * its constructor or property.
 */
namespace GalroVo.SlideoutModule
{
    using System;

    public class EnumEntity
    {
        #region private field
        private string _Text;
        private int _Value;
        #endregion

        #region property
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        public int Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        #endregion
    }

    /// <summary>
    /// No AttributeUsage is declared, so it can be placed on any code element, and its text stays
    /// settable after construction.
    /// </summary>
    public class TextAttribute : Attribute
    {
        public TextAttribute(string text)
        {
            _Text = text;
        }
        private string _Text;
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

    }
}
