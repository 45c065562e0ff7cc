/*
 * Marks a class, once and without passing to subclasses, with an Ignore flag. The flag defaults to
 * false because no constructor sets it. Equality compares only the flag, and the hash is 1 for
 * true and 0 for false, so equal instances always hash alike.
 */
using System;

namespace RalnoTo.Common.Persistence.Attribute.Xml
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class XmlDefaultAttribute : System.Attribute
    {
        #region Variables

        private bool ignore;

        #endregion//Variables

        #region Properties

        public bool Ignore
        {
            get { return (ignore); }
            set { ignore = value; }
        }

        #endregion//Properties

        #region Methods

        public override bool Equals(object obj)
        {
            bool equals =  false;

            if(obj != null && obj is XmlDefaultAttribute)
            {
                XmlDefaultAttribute attribute = (XmlDefaultAttribute) obj;
                if(attribute.ignore == ignore)
                {
                    equals =  true;
                }
            }

            return (equals);
        }

        public override int GetHashCode()
        {
            if(ignore)
                return (1);
            else
                return (0);
        }

        public override string ToString()
        {
            // With Ignore left false this produces
            // "[RalnoTo.Common.Persistence.Attribute.Xml.XmlDefaultAttribute=[Ignore=False]]",
            // since the bool is written as False or True.
            return (new System.Text.StringBuilder().Append('[').Append(this.GetType().FullName).Append('=').Append("[Ignore=").Append(this.Ignore).Append(']').Append(']').ToString());
        }

        #endregion//Methods
    }
}
