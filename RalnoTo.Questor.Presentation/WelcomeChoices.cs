namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// What the user chose in the welcome dialog.
    /// </summary>
    public enum WelcomeChoices
    {
        NewOffshore,
        NewOnshore,
        /// <summary>
        /// Open a project from its file; offered only when the dialog is not for a new project.
        /// </summary>
        OpenProject
    }
}
