/*
 * Tags a field or property with an optional element name; it may be placed once per member and is
 * inherited. Equality, hashing and the text form depend only on that name, so two markers with the
 * same name are interchangeable as dictionary keys.
 */
using System;

namespace RalnoTo.Common.Persistence.Attribute.Xml
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class XmlElementAttribute : System.Attribute
    {
        #region Variables

        private string elementName;

        #endregion//Variables

        #region Properties

        public string ElementName
        {
            get { return (elementName); }
            set { elementName = value; }
        }

        #endregion//Properties

        #region Constructors

        public XmlElementAttribute()
        {
            elementName = null;
        }

        /// <summary>
        /// The name is stored as given, including null or empty, with no check.
        /// </summary>
        public XmlElementAttribute(string elementName) : base()
        {
            this.elementName = elementName;
        }

        #endregion//Constructors

        #region Methods

        public override bool Equals(object obj)
        {
            bool equals =  false;

            // The type check also admits subclass instances, so a derived marker with the same
            // name compares equal.
            if(obj != null && obj is XmlElementAttribute)
            {
                XmlElementAttribute attribute = (XmlElementAttribute) obj;
                // An unnamed marker equals only another unnamed marker; the comparison is
                // culture-sensitive.
                if(string.Compare(attribute.elementName, elementName) == 0)
                {
                    equals =  true;
                }
            }

            return (equals);
        }

        public override int GetHashCode()
        {
            // An unnamed marker hashes to zero.
            return (this.elementName == null ? 0 : this.elementName.GetHashCode());
        }

        public override string ToString()
        {
            // For the name "item" this yields
            // "[RalnoTo.Common.Persistence.Attribute.Xml.XmlElementAttribute=[ElementName=item]]";
            // a null name leaves "[ElementName=]".
            return (new System.Text.StringBuilder().Append('[').Append(this.GetType().FullName).Append('=').Append("[ElementName=").Append(this.ElementName).Append(']').Append(']').ToString());
        }

        #endregion//Methods
    } 
}
