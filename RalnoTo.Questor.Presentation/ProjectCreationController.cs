/*
 * Runs the new-project wizard: first a properties dialog, then, unless the user skips detailed
 * configuration, a loop through the field level, production profile and concept selector dialogs,
 * where OK moves forward and Cancel moves back. The current step is held in a DialogSequence
 * value. The loop ends when ShowFieldLevelDialog returns None, which happens at Start or End
 * because neither shows a dialog. Only a loop that ends at End builds a project, from either the
 * chosen concept or the default one; every other exit returns null. The dialogs edit the shared
 * _profile, and clone and undo calls surround each dialog.
 */
using System.Windows.Forms;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Concept;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Controller responsible for creating the Questor project, specifying the user inputs.
    /// </summary>
	public class ProjectCreationController
    {
        /// <summary>
        /// Steps in wizard order; GetNextDialog and GetPreviousDialog follow this order, and Start
        /// and End are sentinels with no dialog of their own.
        /// </summary>
        private enum DialogSequence
        {
            Start,
            FieldLevel,
            ProductionProfile,
            ConceptSelector,
            End
        }

        private DomainManager _domainManager;
        private ProductionProfile _profile;
        /// <summary>
        /// Owner window for every modal dialog the controller shows.
        /// </summary>
        private Form               _parent;
        //  True if the project properties dialog is shown for an offshore project,
        //  false if it is shown for an onshore project
        private bool _offshoreCase = true;

        /// <summary>
        /// _offshoreCase only reaches frmProjectProperties; the later field level and concept
        /// dialogs pick onshore or offshore from the profile's OffOn property instead.
        /// </summary>
        public ProjectCreationController( DomainManager domainManager, Form parent, bool offshoreCase )
        {
            _domainManager = domainManager;
            _parent = parent;
            _offshoreCase = offshoreCase;
        }

        public ProjectCreationController( DomainManager domainManager, Form parent )
        {
            _domainManager = domainManager;
            _parent = parent;
            _offshoreCase = true;
        }

        #region Dialogue display methods

        /// <summary>
        /// Executes the project creation dialog behaviour. Returns a new Project if the create button is selected.
        /// </summary>
        /// <returns>The new project.</returns>
        public QFieldDevProject Execute()
        {
            Cursor.Current = Cursors.WaitCursor;

            frmProjectProperties projPropertiesModalDialog = new frmProjectProperties( _domainManager, _offshoreCase );
            Cursor.Current = Cursors.Default;

            // Cancelling the properties dialog returns null before any project is built.
            if ( projPropertiesModalDialog.ShowDialog( _parent ) == DialogResult.OK )
            {
                // When detailed configuration is skipped, behaviourMask stays End, so the loop is
                // bypassed and the default concept is used.
                bool skipDetailedConfigure = projPropertiesModalDialog.SkipDetailedConfiguration;

                _profile = projPropertiesModalDialog.Profile;
                ConceptDetails selectedConcept;
                // Read before the dialog loop and used only to pick the default concept.
                bool mainProduct = _profile.Properties["MainProduct"].ToBoolean();
                DialogSequence behaviourMask = DialogSequence.End;
                // create an instance of the project creation tool
                QFieldDevProject ProjectDuringCreation = new QFieldDevProject();
                // The dialogs edit this temporary project; only its Notes carry over to the
                // project that is returned.
                ProjectDuringCreation.FieldDevProfile = _profile;

                if ( !skipDetailedConfigure )
                {
                    behaviourMask = DialogSequence.FieldLevel;


                    bool quit = false;

                    while ( !quit )
                    {
                        try
                        {
                            // Exceptions from this recalculation are ignored, so the next dialog
                            // still opens; the recalculation after the loop has no such guard.
                            _profile.Recalculate();
                        }
                        catch ( System.Exception )
                        {
                        }

                        // Trace: OK on the field level, profile and concept selector dialogs moves
                        // the mask to End, the next pass shows nothing and returns None, and the
                        // loop quits at End. Cancel on field level moves the mask to Start, the
                        // next pass returns None, and Execute returns null. Any result other than
                        // OK, Cancel or None leaves the mask unchanged, so the same dialog is
                        // shown again.
                        switch ( this.ShowFieldLevelDialog( behaviourMask, ProjectDuringCreation ) )
                        {
                            case DialogResult.OK:

                                behaviourMask = GetNextDialog( behaviourMask );
                                break;

                            case DialogResult.Cancel:

                                behaviourMask = GetPreviousDialog( behaviourMask );
                                break;

                            case DialogResult.None:

                                quit = true;
                                break;
                        }
                    }
                }


                Cursor.Current = Cursors.WaitCursor;

                // Any exit that does not end at End, such as backing out to Start, falls through
                // to the null return.
                if ( behaviourMask == DialogSequence.End )
                {
                    _profile.Recalculate();

                    if ( skipDetailedConfigure )
                    {
                        selectedConcept = ConceptDetails.GetDefaultConcept( _profile, mainProduct );
                    }
                    else
                    {
                        // End is reached only through OK on the concept selector, and that pass
                        // sets _selectedConcept.
                        selectedConcept = _selectedConcept;
                    }

                    QFieldDevProject newProject = _domainManager.CreateProjectFromConcept( selectedConcept, _profile );
                    // Marks the profile as having produced a concept once the project exists.
                    _profile.Properties.Items( "ConceptCreated" ).Parse( true );
                    newProject.Notes = ProjectDuringCreation.Notes;
                    return newProject;
                }

                return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Set by the concept selector step and read by Execute after the loop ends at End.
        /// </summary>
        private ConceptDetails _selectedConcept;

        /// <summary>
        /// Shows the field level, production profile or concept selector dialog.
        /// </summary>
        /// <returns>The dialogResult for the dialog shown.</returns>
        private DialogResult ShowFieldLevelDialog( DialogSequence currentDialog, QFieldDevProject ProjectDuringCreation )
        {
            DialogResult result = DialogResult.None;
            Form modalDialog = null;

            // A profile clone is taken only for steps that show a dialog; Start and End skip it,
            // show nothing and return None.
            switch ( currentDialog )
            {
                case DialogSequence.Start:
                    break;

                case DialogSequence.End:
                    break;

                default:
                    _domainManager.CloneProfile( _profile );
                    break;
            }

            switch ( currentDialog )
            {
                case DialogSequence.FieldLevel:
                    // OffOn true selects the offshore form, false the onshore one.
                    if ( _profile.Properties["OffOn"].ToBoolean() )
                    {
                        modalDialog = new frmProjectDefaults( ProjectDuringCreation );
                    }
                    else//onshore dialog
                    {
                        modalDialog = new frmProjectDefaultsOnshore( ProjectDuringCreation );
                    }
                    result = modalDialog.ShowDialog( _parent );
                    break;
                case DialogSequence.ProductionProfile:
                    modalDialog = new frmProfile( _domainManager, ProjectDuringCreation );
                    result = modalDialog.ShowDialog( _parent );
                    break;
                case DialogSequence.ConceptSelector:
                    if ( _profile.Properties["OffOn"].ToBoolean() )
                    {
                        modalDialog = new frmConceptOffshore( ProjectDuringCreation );
                    }
                    else
                    {
                        modalDialog = new frmConceptOnshore( _domainManager, ProjectDuringCreation );
                    }

                    result = modalDialog.ShowDialog( _parent );
                    // Both concept forms are read through frmConcept; the concept is stored
                    // whatever the result, because Execute only uses it after an OK.
                    _selectedConcept = ( modalDialog as frmConcept ).Concept;
                    break;
            }

            // OK calls ResetLastClone, Cancel passes the profile to UndoProfileClone, and any
            // other result touches neither.
            if ( result == DialogResult.OK )
            {
                _domainManager.ResetLastClone();
            }
            else if ( result == DialogResult.Cancel )
            {
                _domainManager.UndoProfileClone( _profile );
            }

            return result;
        }

        #endregion

        #region Behaviour mask methods

        /// <summary>
        /// Moves one step forward; End maps to itself.
        /// </summary>
        private DialogSequence GetNextDialog( DialogSequence currentDialog )
        {
            DialogSequence nextBehaviour = DialogSequence.Start;

            switch ( currentDialog )
            {
                case DialogSequence.Start:
                    nextBehaviour = DialogSequence.FieldLevel;
                    break;

                case DialogSequence.FieldLevel:
                    nextBehaviour = DialogSequence.ProductionProfile;
                    break;

                case DialogSequence.ProductionProfile:
                    nextBehaviour = DialogSequence.ConceptSelector;
                    break;

                case DialogSequence.ConceptSelector:
                    nextBehaviour = DialogSequence.End;
                    break;

                case DialogSequence.End:
                    nextBehaviour = DialogSequence.End;
                    break;
            }

            return nextBehaviour;
        }

        /// <summary>
        /// Moves one step back; FieldLevel and Start both map to Start, which stops the loop with a
        /// null result.
        /// </summary>
        private DialogSequence GetPreviousDialog( DialogSequence currentDialog )
        {
            DialogSequence nextBehaviour = DialogSequence.Start;

            switch ( currentDialog )
            {
                case DialogSequence.Start:
                    nextBehaviour = DialogSequence.Start;
                    break;

                case DialogSequence.FieldLevel:
                    nextBehaviour = DialogSequence.Start;
                    break;

                case DialogSequence.ProductionProfile:
                    nextBehaviour = DialogSequence.FieldLevel;
                    break;

                case DialogSequence.ConceptSelector:
                    nextBehaviour = DialogSequence.ProductionProfile;
                    break;

                case DialogSequence.End:
                    nextBehaviour = DialogSequence.ConceptSelector;
                    break;
            }

            return nextBehaviour;
        }

        #endregion
    }
}
