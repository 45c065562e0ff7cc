using System;
using System.ComponentModel;
using System.Windows.Forms;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Presentation.QValueControls
{
    /// <summary>
    /// Shows a yes/no QValue as a check box and puts the user's choice back into the value.
    /// </summary>
    public class QValueCheckBox : CheckBox
    {
        #region variables
        private QValue _qValue;
        private bool _refreshing;
        #endregion

        #region properties
        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public QValue QValue
        {
            get { return _qValue; }
            set
            {
                _qValue = value;
                RefreshValue();
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Shows what the value holds now; a null value shows unticked.
        /// </summary>
        public void RefreshValue()
        {
            _refreshing = true;
            Checked = _qValue != null && !_qValue.IsNull && _qValue.ToBoolean();
            _refreshing = false;
        }

        /// <summary>
        /// Takes the user's tick into the value. A value the user sets is locked, so that
        /// recalculation keeps it.
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (_refreshing || _qValue == null)
            {
                return;
            }

            _qValue.IsLocked = false;
            _qValue.Parse(Checked);
            _qValue.IsLocked = true;

            Control parent = Parent;
            while (parent != null && !(parent is QValueContainer))
            {
                parent = parent.Parent;
            }
            if (parent != null)
            {
                ((QValueContainer)parent).OnValueChanged(_qValue);
            }
        }
        #endregion
    }
}
