/*
 * A stateless marker for a field or property, placed once per member and inherited. Every
 * instance, including a subclass instance, compares equal to every other and hashes to 1.
 */
using System;

namespace RalnoTo.Common.Persistence.Attribute.Xml
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class XmlTextAttribute : System.Attribute
    {
        #region Methods

        public override bool Equals(object obj)
        {
            bool equals = false;

            if (obj != null && obj is XmlTextAttribute)
            {
                equals = true;
            }

            return (equals);
        }

        public override int GetHashCode()
        {
            return (1);
        }

        public override string ToString()
        {
            // The text form is just the bracketed full type name.
            return (new System.Text.StringBuilder().Append('[').Append(this.GetType().FullName).Append(']').ToString());
        }

        #endregion//Methods
    }
}
