/*
 * Tags a field or property with an optional attribute name; it may be placed once per member and
 * is inherited. Equality, hashing and the text form all depend only on that name.
 */
using System;

namespace RalnoTo.Common.Persistence.Attribute.Xml
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class XmlAttributeAttribute : System.Attribute
    {
        #region Variables

        private string attributeName;
        
        #endregion//Variables

        #region Properties

        public string AttributeName
        {
            get { return (attributeName); }
            set { attributeName = value; }
        }

        #endregion//Properties

        #region Constructors

        public XmlAttributeAttribute()
        {
            attributeName = null;
        }

        public XmlAttributeAttribute(string attributeName) : base()
        {
            this.attributeName = attributeName;
        }

        #endregion//Constructors

        #region Methods

        public override bool Equals(object obj)
        {
            bool equals =  false;

            // The type check also admits subclass instances, so a derived attribute with the same
            // name compares equal. string.Compare treats two null names as equal and null against
            // a set name as unequal.
            if(obj != null && obj is XmlAttributeAttribute)
            {
                XmlAttributeAttribute attribute = (XmlAttributeAttribute) obj;
                // The comparison is culture-sensitive rather than ordinal.
                if(string.Compare(attribute.attributeName, attributeName) == 0)
                {
                    equals =  true;
                }
            }

            return (equals);
        }

        public override int GetHashCode()
        {
            // A null name, as the parameterless constructor leaves it, hashes to zero.
            return (this.attributeName == null ? 0 : this.attributeName.GetHashCode());
        }

        public override string ToString()
        {
            // For the name "version" this yields
            // "[RalnoTo.Common.Persistence.Attribute.Xml.XmlAttributeAttribute=[AttributeName=version]]";
            // a null name appends nothing, leaving "[AttributeName=]".
            return (new System.Text.StringBuilder().Append('[').Append(this.GetType().FullName).Append('=').Append("[AttributeName=").Append(this.AttributeName).Append(']').Append(']').ToString());
        }

        #endregion//Methods
    }
}
