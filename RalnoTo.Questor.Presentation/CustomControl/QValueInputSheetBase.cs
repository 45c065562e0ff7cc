using System;
using System.Windows.Forms;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Presentation.QValueControls;

namespace RalnoTo.Questor.Presentation.CustomControl
{
    /// <summary>
    /// Base of the input sheets shown beside a component's cost sheet: the component's values in
    /// QValue controls held by qvalcntMain, kept in step with the component.
    /// </summary>
    public class QValueInputSheetBase : UserControl
    {
        #region variables
        private readonly QFieldDevComponent _thisComponent;
        protected QValueContainer qvalcntMain;
        #endregion

        /// <summary>
        /// Raised when a value of the sheet was changed.
        /// </summary>
        public event EventHandler ValueModified;

        public QValueInputSheetBase(QFieldDevComponent component)
        {
            _thisComponent = component;
            qvalcntMain = new QValueContainer();
            qvalcntMain.Name = "qvalcntMain";
            qvalcntMain.Dock = DockStyle.Fill;
            qvalcntMain.ComponentForSynchronisation = component;
            qvalcntMain.ValueChanged += new EventHandler(qvalcntMain_ValueChanged);
            Controls.Add(qvalcntMain);
        }

        /// <summary>
        /// The component the sheet edits.
        /// </summary>
        protected QFieldDevComponent ThisComponent
        {
            get { return _thisComponent; }
        }

        /// <summary>
        /// Recalculates the component after its values were changed from outside the sheet, shows
        /// the new values and reports the change.
        /// </summary>
        protected void Apply()
        {
            if (_thisComponent is IQTechnicalEngine)
            {
                ((IQTechnicalEngine)_thisComponent).Calculate();
            }
            qvalcntMain.RefreshValues();
            OnValueModified();
        }

        protected virtual void OnValueModified()
        {
            if (ValueModified != null)
            {
                ValueModified(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the dialog of a sub-component of the component, made by createForm for the
        /// sub-component that getSubComponent returns now, and applies the changes on OK.
        /// </summary>
        protected void ShowSubComponentForm(Func<QFieldDevSubComponent> getSubComponent,
            Func<QFieldDevSubComponent, Form> createForm)
        {
            using (Form form = createForm(getSubComponent()))
            {
                if (form.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    Apply();
                }
            }
        }

        private void qvalcntMain_ValueChanged(object sender, EventArgs e)
        {
            OnValueModified();
        }
    }
}
