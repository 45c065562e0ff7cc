using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Presentation.QValueControls
{
    /// <summary>
    /// Shows a QValue as text in its unit, with a caption on the left and the unit on the right,
    /// and puts what the user types back into the value. Margin1 is where the box starts and
    /// Margin2 where it ends. A number that is not a number, or that the value's validator
    /// refuses, is not taken: the box keeps the focus and shows why. A Panel, not a UserControl:
    /// under Mono, a refused box inside a container control of its own throws from the focus
    /// path once it is corrected and left.
    /// </summary>
    public class QValueTextBox : Panel
    {
        #region variables
        private readonly Label _lblCaption;
        private readonly TextBox _txtValue;
        private readonly Label _lblUnit;
        private readonly ErrorProvider _erpRefused;
        private int _margin1 = 100;
        private int _margin2 = 180;
        private QValue _qValue;
        #endregion

        public QValueTextBox()
        {
            _lblCaption = new Label();
            _txtValue = new TextBox();
            _lblUnit = new Label();
            _erpRefused = new ErrorProvider();
            SuspendLayout();

            _lblCaption.TextAlign = ContentAlignment.MiddleLeft;
            _lblUnit.TextAlign = ContentAlignment.MiddleLeft;
            _txtValue.TextAlign = HorizontalAlignment.Right;
            _txtValue.Validating += new CancelEventHandler(txtValue_Validating);
            _erpRefused.BlinkStyle = ErrorBlinkStyle.NeverBlink;

            Controls.Add(_lblCaption);
            Controls.Add(_txtValue);
            Controls.Add(_lblUnit);
            Size = new Size(220, 24);
            ResumeLayout(false);
        }

        #region properties
        public string Caption
        {
            get { return _lblCaption.Text; }
            set { _lblCaption.Text = value; }
        }

        /// <summary>
        /// Where the text box starts, from the left of the control.
        /// </summary>
        public int Margin1
        {
            get { return _margin1; }
            set
            {
                _margin1 = value;
                LayoutParts();
            }
        }

        /// <summary>
        /// Where the text box ends; the unit is shown after it.
        /// </summary>
        public int Margin2
        {
            get { return _margin2; }
            set
            {
                _margin2 = value;
                LayoutParts();
            }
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
        /// Shows what the value holds now.
        /// </summary>
        public void RefreshValue()
        {
            _erpRefused.SetError(_txtValue, string.Empty);
            LayoutParts();
            if (_qValue == null)
            {
                _txtValue.Text = string.Empty;
                _lblUnit.Text = string.Empty;
                return;
            }
            QUnit unit = Unit;
            _lblUnit.Text = unit == null ? string.Empty : unit.Abbr;
            _txtValue.Text = DisplayedText();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutParts();
        }

        /// <summary>
        /// While a refusal stands, the text box gives up its right end to the refusal's icon, so
        /// that the icon shows inside the control whatever stands beside it.
        /// </summary>
        private void LayoutParts()
        {
            int icon = _erpRefused.GetError(_txtValue).Length == 0 ? 0 : _erpRefused.Icon.Width + 2;
            _lblCaption.SetBounds(0, 0, Math.Max(_margin1, 0), Height);
            _txtValue.SetBounds(_margin1, Math.Max((Height - _txtValue.Height) / 2, 0), Math.Max(_margin2 - _margin1 - icon, 0), _txtValue.Height);
            _lblUnit.SetBounds(_margin2 + 2, 0, Math.Max(Width - _margin2 - 2, 0), Height);
        }

        private void txtValue_Validating(object sender, CancelEventArgs e)
        {
            // A box taken away with its sheet (Cancel) holds nothing back: Mono still validates
            // the last box that had the focus.
            e.Cancel = !IsDisposed && !Commit();
        }

        /// <summary>
        /// Takes the typed text into the value. A value the user enters is locked, so that
        /// recalculation keeps it.
        /// </summary>
        /// <returns>false when the text is refused; the box then shows why.</returns>
        internal bool Commit()
        {
            if (_qValue == null || _txtValue.Text == DisplayedText())
            {
                return true;
            }

            string refusal = null;
            double number = 0;
            if (_qValue.Type != QValueType.Text)
            {
                if (!double.TryParse(_txtValue.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number))
                {
                    refusal = "Enter a number.";
                }
                else if (_qValue.Type == QValueType.Integer && number != Math.Round(number))
                {
                    refusal = "Enter a whole number.";
                }
                else if (_qValue.Validator != null)
                {
                    QUnitID unit = Unit == null ? QUnitID.eDisplay : Unit.ID;
                    refusal = _qValue.Validator.Validate(CoreUnitDatabase.Convert(_qValue.Category, unit, _qValue.Validator.Unit, number));
                }
            }

            if (refusal != null)
            {
                _erpRefused.SetError(_txtValue, refusal);
                LayoutParts();
                return false;
            }

            _qValue.IsLocked = false;
            if (_qValue.Type == QValueType.Text)
            {
                _qValue.Parse(_txtValue.Text);
            }
            else
            {
                _qValue.Parse(number, Unit == null ? QUnitID.eDisplay : Unit.ID);
            }
            _qValue.IsLocked = true;

            QValueContainer container = ParentContainer;
            if (container != null)
            {
                container.OnValueChanged(_qValue);
            }
            else
            {
                RefreshValue();
            }
            return true;
        }

        private string DisplayedText()
        {
            if (_qValue.IsNull || _qValue.Type == QValueType.Text)
            {
                return _qValue.ToString();
            }
            return _qValue.ToDouble().ToString(NumberFormat, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The unit the value is shown in: the default unit of its category, or none.
        /// </summary>
        private QUnit Unit
        {
            get
            {
                QUnitCategory category = CoreUnitDatabase.GetQUnitCategory(_qValue.Category);
                return category == null ? null : category.DefaultQUnit;
            }
        }

        private string NumberFormat
        {
            get
            {
                switch (_qValue.Type)
                {
                    case QValueType.Integer:
                        return "#,##0";
                    case QValueType.OneDecimal:
                        return "#,##0.0";
                    default:
                        return "#,##0.####";
                }
            }
        }

        private QValueContainer ParentContainer
        {
            get
            {
                Control parent = Parent;
                while (parent != null && !(parent is QValueContainer))
                {
                    parent = parent.Parent;
                }
                return (QValueContainer)parent;
            }
        }
        #endregion
    }
}
