/*
 * Pairs a Type with an alias string on a field or property, and unlike the other member markers
 * here, several may be stacked on one member. Both values may be left null by the parameterless
 * constructor. Two instances are equal only when both values are set and match, or when all four
 * values are null.
 */
using System;

namespace RalnoTo.Common.Persistence.Attribute.Xml
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public class XmlTypeAliasAttribute : System.Attribute
    {
        #region Variables

        private System.Type type;
        private string alias;

        #endregion//Variables

        #region Properties

        public System.Type Type
        {
            get { return (type); }
            set { type = value; }
        }
    
        public string Alias
        {
            get { return (alias); }
            set { alias = value; }
        } 
    
        #endregion//Properties

        #region Constructors

        public XmlTypeAliasAttribute()
        {
            type = null;
            alias = null;
        }

        public XmlTypeAliasAttribute(System.Type type, string alias) : base()
        {
            this.type = type;
            this.alias = alias;
        }

        #endregion//Constructors

        #region Methods

        public override bool Equals(object obj)
        {
            // It starts as true so that, when neither side has a type or alias, the else branch
            // below leaves it true.
            bool equals = true;

            if(obj != null && obj is XmlTypeAliasAttribute)
            {
                XmlTypeAliasAttribute attribute = (XmlTypeAliasAttribute) obj;
                // For example, two markers both built as (typeof(int), "n") pass here and compare
                // equal.
                if(type != null && type.Equals(attribute.type) && 
                    alias != null && alias.Equals(attribute.alias))
                {
                    equals = true;
                }
                else
                {
                    // This branch runs when the full match fails. Any non-null type or alias on
                    // either side then makes the result false, so only a pair with everything null
                    // stays equal.
                    if((type != null) || (attribute.type != null))
                        equals = false;

                    if((alias != null) || (attribute.alias != null))
                        equals = false;
                }
            }
            else
            {
                equals = false;
            }

            return (equals);
        }

        public override int GetHashCode()
        {
            // For example, all-null parts give 17, and each non-null part adds its own hash times
            // 37. Both equal cases, matching full pairs and all-null pairs, therefore hash alike.
            int hashCode = 17;

            if(type != null)
                hashCode += type.GetHashCode() * 37;

            if(alias != null)
                hashCode += alias.GetHashCode() * 37;

            return (hashCode);
        }

        public override string ToString()
        {
            // A null Type or Alias appends nothing, giving "[Type=]" or "[Alias=]".
            return (new System.Text.StringBuilder().Append('[').Append(this.GetType().FullName).Append('=').Append("[Type=").Append(this.Type).Append(']').Append("[Alias=").Append(this.Alias).Append(']').Append(']').ToString());
        }

        #endregion//Methods
    }
}
