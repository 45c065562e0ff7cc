/*
 * Lets a class carry one Hash flag, which starts as true and is inherited by subclasses but may
 * appear only once per class. Equality ignores the flag: any two instances compare equal and all
 * hash to 1, so instances with different Hash values count as the same.
 */
using System;

namespace RalnoTo.Common.Persistence.Attribute
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class EncryptedAttribute : System.Attribute
    {
        #region Variables

        private bool hash;

        #endregion//Variables

        #region Properties

        public bool Hash
        {
            get { return (hash); }
            set { hash = value; }
        }

        #endregion//Properties

        #region Constructors

        public EncryptedAttribute()
        {
            // Hash stays true unless the attribute usage sets it to false.
            hash = true;
        }

        #endregion

        #region Methods

        public override bool Equals(object obj)
        {
            bool equals = false;
            if(obj != null && obj is EncryptedAttribute)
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
            return (new System.Text.StringBuilder().Append('[').Append(this.GetType().FullName).Append(']').ToString());
        }

        #endregion//Methods
    }
}
