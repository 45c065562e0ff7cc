/*
 * Gives a class an optional root element name; it may be placed once per class and is not
 * inherited, so each subclass needs its own. Equality, hashing and the text form depend only on
 * that name.
 */
using System;

namespace RalnoTo.Common.Persistence.Attribute.Xml
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class XmlRootAttribute : System.Attribute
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

        public XmlRootAttribute()
        {
            elementName = null;
        }

        /// <summary>
        /// The name is stored as given, including null or empty, with no check.
        /// </summary>
        public XmlRootAttribute(string elementName) : base()
        {
            this.elementName = elementName;
        }

        #endregion//Constructors

        #region Methods

        public override bool Equals(object obj)
        {
            bool equals =  false;

            // The type check also admits subclass instances, so a derived root marker with the
            // same name compares equal.
            if(obj != null && obj is XmlRootAttribute)
            {
                XmlRootAttribute attribute = (XmlRootAttribute) obj;
                // A null ElementName equals only another null; the comparison is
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
            // A null ElementName, as the parameterless constructor leaves it, hashes to zero.
            return (this.elementName == null ? 0 : this.elementName.GetHashCode());
        }

        public override string ToString()
        {
            // For the name "config" this yields
            // "[RalnoTo.Common.Persistence.Attribute.Xml.XmlRootAttribute=[ElementName=config]]";
            // a null name leaves "[ElementName=]".
            return (new System.Text.StringBuilder().Append('[').Append(this.GetType().FullName).Append('=').Append("[ElementName=").Append(this.ElementName).Append(']').Append(']').ToString());
        }

        #endregion//Methods
    }
}
