using System;
using System.Windows.Forms;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Presentation.QValueControls;

namespace RalnoTo.Questor.CoreUI
{
	/// <summary>
	/// Base of the dialogs that edit a sub-component of a component. The values are edited in
	/// place through the QValue controls in qvalcntMain; Cancel puts back what the controls' values
	/// held when the dialog opened.
	/// </summary>
	public class frmQValueSubComponentBase : frmQuestorDialog
	{
		#region variables
		protected internal QValueContainer qvalcntMain;
		private QValueContainer.SavedValues _savedValues;
		#endregion

		public frmQValueSubComponentBase(QFieldDevSubComponent subComponent, QFieldDevComponent parentComponent)
		{
			qvalcntMain = new QValueContainer();
			qvalcntMain.Name = "qvalcntMain";
			qvalcntMain.Dock = DockStyle.Fill;
			qvalcntMain.TabIndex = 0;
			qvalcntMain.ComponentForSynchronisation = subComponent;
			Controls.Add(qvalcntMain);
			// Docked last, so that it fills what the button panel leaves.
			qvalcntMain.BringToFront();
		}

		#region properties
		/// <summary>
		/// The component recalculated when a value in the dialog changes.
		/// </summary>
		public object ComponentForSynchronisation
		{
			get { return qvalcntMain.ComponentForSynchronisation; }
			set { qvalcntMain.ComponentForSynchronisation = value; }
		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_savedValues = qvalcntMain.SaveValues();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				// The box being edited takes its value first; a value it refuses keeps the dialog open.
				e.Cancel = !qvalcntMain.CommitValues();
			}
			else
			{
				e.Cancel = false;
				if (_savedValues != null)
				{
					qvalcntMain.RestoreValues(_savedValues);
				}
			}
			base.OnFormClosing(e);
		}
	}
}
