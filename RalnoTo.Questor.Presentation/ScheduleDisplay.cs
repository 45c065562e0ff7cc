/*
 * Shows the schedule's activities in a grid where only the duration column accepts input.
 * _activities keeps the activities in grid row order, so a row index finds its activity. After
 * each edit the schedule is recalculated, and ShowDates rewrites every row's dates and link
 * columns, and the first oil label, from the model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Scheduling;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The project schedule: each scheduled component's activities with their start, duration and
    /// end in days from the start of the project, and what each follows. A duration the user
    /// changes dates the schedule again. The caller keeps a clone of the schedule to undo the
    /// changes on Cancel.
    /// </summary>
    public class ScheduleDisplay : frmQuestorDialog
    {
        /// <summary>
        /// Index of the only editable column; InitializeComponent and ShowDates both rely on it,
        /// while the other column indexes are written as literals.
        /// </summary>
        private const int _cDURATION_COLUMN = 3;
        private readonly Schedule _schedule;
        private readonly List<ScheduleActivity> _activities = new List<ScheduleActivity>();
        private DataGridView grdActivities;
        private Label lblFirstOil;

        public ScheduleDisplay(Schedule schedule)
        {
            _schedule = schedule;
            InitializeComponent();
            foreach (ScheduleActivity activity in _schedule.Activities.SelectMany(a => a.Values))
            {
                _activities.Add(activity);
                // Only the component and activity are set here; ShowDates fills the remaining
                // columns.
                grdActivities.Rows.Add(activity.Component.ComponentName(), activity.ThisActivity);
            }
            ShowDates();
        }

        /// <summary>
        /// Takes a duration of zero days or more and dates the schedule again; anything else is left
        /// as it was.
        /// </summary>
        private void grdActivities_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            double days;
            // Parsed in the current culture with thousands separators allowed, so under English
            // settings "1,250.5" becomes 1250.5.
            if (double.TryParse(Convert.ToString(grdActivities[e.ColumnIndex, e.RowIndex].Value, CultureInfo.CurrentCulture),
                NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out days) && days >= 0d)
            {
                _activities[e.RowIndex].Duration = days;
                _schedule.Calculate();
            }
            // Runs even on rejected input, so an unparsable or negative entry is overwritten by
            // the activity's current duration.
            ShowDates();
        }

        private void ShowDates()
        {
            for (int row = 0; row < _activities.Count; row++)
            {
                ScheduleActivity activity = _activities[row];
                ScheduleActivityLink link = activity.LinkedToActivity;
                grdActivities[2, row].Value = activity.StartDay.ToString("#,##0", CultureInfo.CurrentCulture);
                grdActivities[_cDURATION_COLUMN, row].Value = activity.Duration.ToString("#,##0.#", CultureInfo.CurrentCulture);
                // End is start plus duration shown without decimals: start 120 with duration 30.4
                // shows an end of 150.
                grdActivities[4, row].Value = (activity.StartDay + activity.Duration).ToString("#,##0", CultureInfo.CurrentCulture);
                grdActivities[5, row].Value = link == null ? string.Empty : link.LinkedActivityCode.ToString();
                grdActivities[6, row].Value = link == null ? string.Empty : link.LinkType == ScheduleActivityLinkType.FinishToStart ? "Finish to start" : "Start to start";
                grdActivities[7, row].Value = link == null ? string.Empty : link.Lag.ToString("#,##0.#", CultureInfo.CurrentCulture);
            }
            // FirstOilDay is read in days.
            lblFirstOil.Text = "First oil on day " + _schedule.Properties["FirstOilDay"].ToDouble(QUnitID.Day).ToString("#,##0", CultureInfo.CurrentCulture);
        }

        private void InitializeComponent()
        {
            grdActivities = new DataGridView();
            lblFirstOil = new Label();
            SuspendLayout();

            grdActivities.Name = "grdActivities";
            grdActivities.Dock = DockStyle.Fill;
            grdActivities.AllowUserToAddRows = false;
            grdActivities.AllowUserToDeleteRows = false;
            grdActivities.RowHeadersVisible = false;
            foreach (string caption in new[] { "Component", "Activity", "Start (day)", "Duration (days)", "End (day)", "Follows", "Link", "Lag (days)" })
            {
                grdActivities.Columns.Add("col" + caption.Split(' ')[0], caption);
                grdActivities.Columns[grdActivities.Columns.Count - 1].ReadOnly = grdActivities.Columns.Count - 1 != _cDURATION_COLUMN;
            }
            grdActivities.CellEndEdit += new DataGridViewCellEventHandler(grdActivities_CellEndEdit);

            lblFirstOil.Name = "lblFirstOil";
            lblFirstOil.Dock = DockStyle.Top;
            lblFirstOil.Height = 24;
            lblFirstOil.TextAlign = ContentAlignment.MiddleLeft;

            Text = "Scheduling";
            FormBorderStyle = FormBorderStyle.Sizable;
            ClientSize = new Size(820, 300);
            Controls.Add(grdActivities);
            Controls.Add(lblFirstOil);
            grdActivities.BringToFront();
            Name = "ScheduleDisplay";
            ResumeLayout(false);
        }
    }
}
