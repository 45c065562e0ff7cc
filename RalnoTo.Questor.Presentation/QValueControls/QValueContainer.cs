using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Presentation.QValueControls
{
    /// <summary>
    /// Holds the QValue controls of a dialog or input sheet and keeps them in step with their
    /// component: when the user changes a value, the component recalculates what follows from it
    /// and every control shows its value again.
    /// </summary>
    public class QValueContainer : Panel
    {
        /// <summary>
        /// Raised after a value was changed by the user and the component recalculated.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// The component recalculated after a change: an IRecalculable recalculates from the
        /// changed value, a technical engine recalculates in full.
        /// </summary>
        public object ComponentForSynchronisation { get; set; }

        /// <summary>
        /// Called by a control of this container once the user's value is in its QValue.
        /// </summary>
        internal void OnValueChanged(QValue value)
        {
            Synchronise(value);
            RefreshValues();
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        private void Synchronise(QValue value)
        {
            if (ComponentForSynchronisation is IRecalculable)
            {
                ((IRecalculable)ComponentForSynchronisation).Recalculate(value);
            }
            else if (ComponentForSynchronisation is IQTechnicalEngine)
            {
                ((IQTechnicalEngine)ComponentForSynchronisation).Calculate();
            }
        }

        /// <summary>
        /// Adds a row for each value from top down, a check box for a yes/no value and a text box
        /// for the others, and returns where the next row goes.
        /// </summary>
        public int AddRows(IEnumerable<QValue> values, int top)
        {
            foreach (QValue value in values)
            {
                string caption = string.IsNullOrEmpty(value.DisplayName) ? value.Name : value.DisplayName;
                Control row;
                if (value.Type == QValueType.Boolean)
                {
                    row = new QValueCheckBox { Caption = caption, QValue = value };
                }
                else
                {
                    row = new QValueTextBox { Caption = caption, Margin1 = 180, Margin2 = 280, QValue = value };
                }
                row.Location = new Point(4, top);
                row.Size = new Size(340, 24);
                Controls.Add(row);
                top += 26;
            }
            return top;
        }

        /// <summary>
        /// Shows the current value in every control of the container.
        /// </summary>
        public void RefreshValues()
        {
            foreach (Control control in BoundControls(this))
            {
                if (control is QValueTextBox)
                {
                    ((QValueTextBox)control).RefreshValue();
                }
                else
                {
                    ((QValueCheckBox)control).RefreshValue();
                }
            }
        }

        /// <summary>
        /// Takes what the user typed into each text box that was not yet taken.
        /// </summary>
        /// <returns>false when a box refuses what it holds.</returns>
        public bool CommitValues()
        {
            foreach (Control control in BoundControls(this))
            {
                if (control is QValueTextBox && !((QValueTextBox)control).Commit())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Takes note of what each control's value holds now.
        /// </summary>
        public SavedValues SaveValues()
        {
            SavedValues saved = new SavedValues();
            foreach (Control control in BoundControls(this))
            {
                QValue value = control is QValueTextBox ? ((QValueTextBox)control).QValue : ((QValueCheckBox)control).QValue;
                saved.Add(value);
            }
            return saved;
        }

        /// <summary>
        /// Puts back what the values held when they were saved, and recalculates from them.
        /// </summary>
        public void RestoreValues(SavedValues saved)
        {
            foreach (QValue value in saved.Restore())
            {
                Synchronise(value);
            }
            RefreshValues();
        }

        private static IEnumerable<Control> BoundControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if ((control is QValueTextBox && ((QValueTextBox)control).QValue != null)
                    || (control is QValueCheckBox && ((QValueCheckBox)control).QValue != null))
                {
                    yield return control;
                }
                else
                {
                    foreach (Control child in BoundControls(control))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>
        /// What a set of values held at one time.
        /// </summary>
        public class SavedValues
        {
            private readonly List<QValue> _values = new List<QValue>();
            private readonly List<bool> _isNull = new List<bool>();
            private readonly List<bool> _isLocked = new List<bool>();
            private readonly List<double> _numbers = new List<double>();
            private readonly List<string> _texts = new List<string>();

            internal void Add(QValue value)
            {
                _values.Add(value);
                _isNull.Add(value.IsNull);
                _isLocked.Add(value.IsLocked);
                _numbers.Add(value.ToDouble());
                _texts.Add(value.Type == QValueType.Text ? value.ToString() : null);
            }

            internal IEnumerable<QValue> Restore()
            {
                for (int i = 0; i < _values.Count; i++)
                {
                    QValue value = _values[i];
                    value.ResetToNull();
                    if (!_isNull[i])
                    {
                        if (value.Type == QValueType.Text)
                        {
                            value.Parse(_texts[i]);
                        }
                        else
                        {
                            value.Parse(_numbers[i]);
                        }
                    }
                    value.IsLocked = _isLocked[i];
                }
                return _values;
            }
        }
    }
}
