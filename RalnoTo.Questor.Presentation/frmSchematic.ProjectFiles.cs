using System;
using System.Text;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraBars;
using FarPoint.Win.Spread;
using log4net;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Licensing;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.ProjectCosts;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Presentation.CustomControl;

namespace RalnoTo.Questor.Presentation
{
	/// frmSchematic - the main form  for the application.
	internal partial class frmSchematic : RalnoTo.Questor.CoreUI.QuestorForm
	{
		/// returns true iff the project is loaded and successfully opened.
		private bool OpenProject(string ProjectFilename)
		{
			string ProjectVersion = "";
			bool loaded_project = false;

			Cursor.Current = Cursors.WaitCursor;
			// Ampersands are doubled so the status text shows them literally and not as mnemonic
			// markers.
			qsbrMain.Text = "Opening project " + ProjectFilename.Replace("&", "&&") + "...";

			try
			{
				// Ignore return cost files used.
				ProjectCostsDefaultsManager.Instance.Initialize();


				// Don't reconnect all elements to their components here because we need the project loaded first.
				SchematicPersisterElementList Elements;
				SchematicPersisterLinkList Links;
				SchematicPersisterInfoBoxList InfoBoxes;

				// Load the project
				System.ApplicationException exceptionFromProdProfile = null;
				QFieldDevProject proj = _domainManager.OpenProject(ProjectFilename, ref ProjectVersion, out Elements, out Links, out InfoBoxes, out exceptionFromProdProfile, true);


				qsbrMain.Text = "Opening project " + ProjectFilename.Replace("&", "&&") + "...";

				// See if it was created in an earlier version of Questor
				string currentVersion = ApplicationInfo.VersionText;
				VersionComparison vercmp = proj.CompareVersions(currentVersion);
				if (vercmp == VersionComparison.FileIsNewer)
				{
					string projectVersion = proj.FieldDevProfile.Properties["QuestorVersionNumber"].ToString();
					MessageBox.Show(this, "This project was created in an earlier version of QUE$TOR (" + projectVersion + "). " +
						"When this project is saved it will be upgraded to the current version (" + currentVersion + "). " +
						"It will then no longer open in earlier versions.", System.Windows.Forms.Application.ProductName,
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				//check field lifetime is same as producing lifetime/prodfile lifetime
				if (!proj.FieldDevProfile.CheckForConsitentLifeTimes())
				{
					MessageBox.Show(this, "The field lifetime will be set to match the locked production profile lifetime.", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					proj.FieldDevProfile.RecalculateProductionProfile();
				}

				// try setting the currently open project here
				_qproject = proj;

				// Reset the Edit menu Undo and redo menus to default state
				ResetEditMenuChecks();

				// clear the shape
				schMain.Clear();

				// reconfigure for a new project
				SetupProject();
				// The saved viewport is applied before the elements are attached.
				SetVisibleAreaTopLeft(ProjectVersion);

				// attach the schematic elements to their components
				if (Elements != null)
				{
					ApplySchematicElementList(Elements);
				}

				// attach the schematic links to their components
				if (Links != null)
				{
					ApplySchematicLinkList(Links);
				}

				// attach the schematic info boxes to their components
				if (InfoBoxes != null)
				{
					ApplySchematicInfoBoxList(InfoBoxes);
				}

				// now that all elements have a component attached, link them up.
				RefreshAllLinks();
				schMain.Refresh();

				SetupComponentToolbar(true);

				panRibbon.Visible = true;

				RefreshAllMessages();

				// Note: must throw this up so that the project is still loaded okay.
				if (exceptionFromProdProfile != null)
					MessageBox.Show(this, "This project contains a production profile that has an error. You should view production profile immediately." + System.Environment.NewLine + exceptionFromProdProfile.Message,
						"Production profile", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				
				// This is reached only when nothing above threw, so only successfully opened files
				// enter the recent list and set the data folder.
				_oRecentProjectsManager.Add(ProjectFilename);
				UserData.SetProjectDataFolder(Path.GetDirectoryName(ProjectFilename));
				SetMenusOnActiveProject(true);
				
				loaded_project = true;
			}
			catch(UnsupportedProjectFileFormatException fmtex)
			{
				MessageBox.Show(this, RalnoTo.Questor.CoreUI.FaultHandling.frmUnhandledException.ExceptionMessageAllLevels(fmtex) + System.Environment.NewLine + fmtex.ProjectFile, 
						System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

				// Every failure path ends in CloseProject, so a _qproject assigned partway through
				// loading is cleared again and the method returns false.
				CloseProject();
			}
			catch(InvalidProjectFileFormatException fmtex)
			{
				MessageBox.Show(this, RalnoTo.Questor.CoreUI.FaultHandling.frmUnhandledException.ExceptionMessageAllLevels(fmtex) + System.Environment.NewLine + fmtex.ProjectFile, 
						System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);

				CloseProject();
			}
			catch(UnsupportedDatabaseFormatException fmtex)
			{
				MessageBox.Show(this, "This project contains a database which is newer than this version of QUE$TOR." + System.Environment.NewLine + System.Environment.NewLine + fmtex.ToString(), 
						System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				CloseProject();
			}
			catch(DomainException exc)
			{
				MessageBox.Show(this, RalnoTo.Questor.CoreUI.FaultHandling.frmUnhandledException.ExceptionMessageAllLevels(exc), System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				CloseProject();
			}
			catch (Exception exc)
			{
				MessageBox.Show(this, RalnoTo.Questor.CoreUI.FaultHandling.frmUnhandledException.ExceptionMessageAllLevels(exc), System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				CloseProject();
			}

			// This runs on both success and failure, because every exception is handled above.
			qsbrMain.Text = "Ready";
			Cursor.Current = Cursors.Default;
			return loaded_project;
		}

		/// closes the open project if there is one; good for cleanup after an exceptional condition.
		private void CloseProject()
		{
			// The project is cleared before the menus and toolbars are refreshed, so they see no
			// active project.
			_qproject = null;
			RalnoTo.Questor.Domain.DomainManager.Instance().ResetDatabases();

			// Ignore return cost files used.
			ProjectCostsDefaultsManager.Instance.Initialize();

			JetDBReader.Technical = null;
			JetDBReader.Cost = null;
			JetDBReader.TechnicalOnshore = null;
			JetDBReader.CostOnshore = null;

			ResetEditMenuChecks();
            
			SetMenusOnActiveProject(false);
			UpdateToolbarsVisible();
			RefreshAllMessages();
			
			schMain.Clear();
			treelstCostSummary.ClearNodes();
			SetTitleBarCaption();

			// Failures in stopping the licence engine are swallowed so the rest of the cleanup is
			// never skipped.
			try
			{
				LicenceEngine.StopEngine();
			}
			catch (Exception)
			{
				// Ignore the stop licence engine call exception on close project
			}
		}
		#region File Menu

		private void mnuFileSave_Click(System.Object sender,System.EventArgs e)
		{
			if (_qproject != null)
			{
				Cursor.Current = Cursors.WaitCursor;
				Refresh();
				SaveProject();
				Cursor.Current = Cursors.Default;
			}
		}

		private void mnuFileSaveAs_Click(System.Object sender,System.EventArgs e)
		{
			if (_qproject != null)
			{
				string Filename;

				string Projectname = ProjectName;
				if ((_qproject.FilePath != null) && (_qproject.FilePath != string.Empty))
				{
					Filename = Path.Combine(_qproject.FilePath, Projectname);
				}
				else
				{
					// A project with no folder yet defaults to the user's project folder.
					Filename = Path.Combine(UserData.GetProjectFolder(), Projectname);
				}

				using (SaveFileDialog SaveDialog = new SaveFileDialog())
				{
					SaveDialog.RestoreDirectory = true;
					SaveDialog.OverwritePrompt = true;

					SaveDialog.InitialDirectory = UserData.GetProjectFolder();
					SaveDialog.FileName = Filename;
					SaveDialog.Filter = _cPROJECT_FILE_FILTER;
					SaveDialog.DefaultExt = _cPROJECT_DEFAULT_EXTENSION;
					SaveDialog.FilterIndex = 0;
					if (PromptForSaveFilename(SaveDialog,ref Filename,this) == DialogResult.OK)
					{
						// Filename itself is not passed on. SaveProject rebuilds the path from
						// FilePath and ProjectName, so both the directory and the name attribute
						// are set from the chosen file first.
						_qproject.FilePath = Path.GetDirectoryName(Filename);

						// update the project name attribute too.
						QValue qvalue = _qproject.FieldDevProfile.Properties["ProjectName"];
						string textvalue = Path.GetFileNameWithoutExtension(Filename);
						qvalue.Parse(textvalue);

						Cursor.Current = Cursors.WaitCursor;
						SaveProject();
						Cursor.Current = Cursors.Default;
					}
				}
			}
		}

		/// change the named project to the given filename.  note that this invalidates all but the first setting in the QProject.
		private void SetProjectNameFromFileName(string Filename)
		{
			_domainManager.SetProjectNameFromFileName(_qproject, Filename);
		}

		/// returns true iff the project filename given by the user is accepted.
		public DialogResult SaveProject()
		{
			DialogResult result = DialogResult.Cancel;

			if (_qproject != null)
			{
				// Get the defaults into a variable, as we may have to ask repeatedly for a filename.
				string Projectname = ProjectName;
				string Filename = Path.Combine(UserData.GetProjectFolder(), Projectname);
				bool haveprojectfile = false;

				// This loops only while the user answers Yes to a retry after a failed save.
				// Declining, or cancelling the dialog, leaves the result at Cancel.
				while (!haveprojectfile)
				{
					haveprojectfile = true;

					// The path is rebuilt on each pass from the project's folder when one is set.
					// Otherwise the user's project folder is used.
					if ((_qproject.FilePath != null) && (_qproject.FilePath != string.Empty))
					{
						Filename = Path.Combine(_qproject.FilePath, Projectname);
					}

					if ((_qproject.FilePath == null) || (_qproject.FilePath == string.Empty))
					{
						// then this project has just been created,
						// and needs a save-as to set the file
						using (SaveFileDialog SaveAsDialog = new SaveFileDialog())
						{
							SaveAsDialog.RestoreDirectory = true;
							SaveAsDialog.OverwritePrompt = true;

							SaveAsDialog.InitialDirectory = UserData.GetProjectFolder();
							SaveAsDialog.FileName = Filename;
							SaveAsDialog.Filter = _cPROJECT_FILE_FILTER;
							SaveAsDialog.DefaultExt = _cPROJECT_DEFAULT_EXTENSION;
							SaveAsDialog.FilterIndex  = 0;

							// Cancelling the dialog leaves the method with Cancel and nothing
							// saved.
							if (PromptForSaveFilename(SaveAsDialog, ref Filename, this) != DialogResult.OK)
								return result;
						}
					}

					// Save viewport position
					Point ivp = schMain.GetVisibleAreaTopLeft;
					// Double braces are literal braces, and the invariant culture keeps the minus
					// sign and digits fixed across locales, so a top-left of (120, -40) is stored
					// as "{X=120,Y=-40}".
					string ViewPort = String.Format("{{X={0},Y={1}}}", ivp.X.ToString(System.Globalization.CultureInfo.InvariantCulture), ivp.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
				
					try
					{
						// A name with no extension, or with a different one, gets ".qpr" appended.
						// For example, "Field A" becomes "Field A.qpr".
						if (!(Path.GetExtension(Filename)).EndsWith(_cPROJECT_DEFAULT_EXTENSION))
						{
							Filename = Filename + ".qpr";
						}

						qsbrMain.Text = "Saving project to '" + Filename.Replace("&", "&&") + "'";

						// add the new file to the recent files list
						_oRecentProjectsManager.Add(Filename);

						// pass in copies of the lists of persisted elements and their components to the domain manager,
						// for it to save to file storage
						List<System.Exception> listofexceptions;

						_domainManager.SaveProject(_qproject,
													CreateSchematicElementList(),
													CreateSchematicLinkList(),
													CreateSchematicInfoBoxList(),
													Filename, ViewPort, out listofexceptions);

						// Issues reported by the save do not fail it. They are listed, and the
						// result is still OK.
						if (listofexceptions != null && listofexceptions.Count > 0)
						{
							StringBuilder build = new StringBuilder();
							build.Append("The project has been saved but with the following issues:").Append(Environment.NewLine);
							foreach (System.Exception ex in listofexceptions)
							{
								build.Append(Environment.NewLine).Append(" - ").Append(ex.Message);
							}

							MessageBox.Show(this, build.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}

						qsbrMain.Text = "Ready";
						SetTitleBarCaption();
						treelstCostSummary.BeginUpdate();
						_CostSummaryRootNode.SetValue(0, ProjectName);
						UpdateCostTreeProjectCosts();
						treelstCostSummary.EndUpdate();

						result = DialogResult.OK;
					}
					catch (DomainSaveProjectPermissionsException permex)
					{
						if (MessageBox.Show("There are insufficient permissions to save to this file. Check this file is not read only or "
							+ "try saving this project to a different location, or increase your permissions "
							+ "to the project file and folder to save this file."
							+ Environment.NewLine + permex.InnerException.Message.ToString()
							+ Environment.NewLine + "Do you want to try to save the project to another location?"
							, "Error Saving project", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
						{
							// Clearing FilePath makes the next pass of the loop show the Save As
							// dialog. Filename then holds only the bare project name, which
							// becomes the dialog's suggested name.
							_qproject.FilePath = null;
							Filename = Projectname;
							haveprojectfile = false;
						}
					}
					catch (DomainSaveProjectPathTooLongException)
					{
						if (MessageBox.Show("The filename of the project is too long to save. Shorten the name of the project, "
							+ "or save to a parent directory with a shorter name."
							+ Environment.NewLine + "Do you want to try to save the project to another location?"
							, "Error Saving project", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
						{
							_qproject.FilePath = null;
							Filename = Projectname;
							haveprojectfile = false;
						}
					}
					catch (DomainSaveProjectIOException ioex)
					{
						if (MessageBox.Show("QUE$TOR cannot save the project because of the error \""
							+ ioex.Message + "\""
							+ Environment.NewLine + "Do you want to try to save the project to another location?"
							, "Error Saving project", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
						{
							_qproject.FilePath = null;
							Filename = Projectname;
							haveprojectfile = false;
						}
					}
					catch (DomainException)
					{
						throw;
					}
				}
			}

			return result;
		}

		/// shows the saveas dialog box and fills in the given FName with the user's selected filename.  does not change the project in any way.
		public DialogResult PromptForSaveFilename(SaveFileDialog SaveDialog, ref string Filename, Form Parent)
		{
			DialogResult result = DialogResult.Cancel;
			if ((_qproject != null) && (SaveDialog.ShowDialog(Parent) == DialogResult.OK))
			{
				try
				{
					// Filename is set before the folder is stored. On PathTooLongException it may
					// already be changed while the result is Cancel, so callers use it only on OK.
					Filename = SaveDialog.FileName;
					UserData.SetProjectDataFolder(Path.GetDirectoryName(SaveDialog.FileName));
					result = DialogResult.OK;
				}
				catch (PathTooLongException)
				{
					MessageBox.Show("The filename of the project is too long to save. Shorten the name of the project, or save to a parent directory with a shorter name.", "Save project", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			return result;
		}

		private void mnuFileExit_Click(System.Object sender,System.EventArgs e)
		{
			Close();
		}
		#endregion
		#region Help Menu
		private void mnuHelpAbout_Click(System.Object sender,System.EventArgs e)
		{
			using (RalnoTo.Questor.CoreUI.frmAbout aboutbox = new RalnoTo.Questor.CoreUI.frmAbout())
				aboutbox.ShowDialog(this);
		}

		#endregion

		
		private void mnuReportsSchematicToClipboard_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			schMain.CopyToClipboard();
			Cursor.Current = Cursors.Default;
		}

		#region Cost summary Context Menu
		private void treelstCostSummary_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ContextMenu contextMenu = new ContextMenu();

			if (e.Button == MouseButtons.Right) 
			{
				Point pscreen = new Point(e.X, e.Y);
				TreeListHitInfo hitInfo = treelstCostSummary.CalcHitInfo(pscreen);
				if (hitInfo.Node != null)
				{
					treelstCostSummary.FocusedNode = hitInfo.Node;//set the right clicked node as focused

					// Check if this is the cost of one of the project components
					if (hitInfo.Node.ParentNode == treelstCostSummary.Nodes.FirstNode)
					{
						QFieldDevComponent component = hitInfo.Node.Tag as QFieldDevComponent;
						if (component != null && schMain.Visible == true)
						{
							// can only edit if the component has a cost link.
							if (component is IQCostEngine)
							{
								MenuItem menuItem = new MenuItem("Edit / view cost estimate", new EventHandler(TListContextMenu_Edit_Click));
								contextMenu.MenuItems.Add(menuItem);
							}

							if (component is IQDecommCostEngine || component is IQDecommDefaultCostEngine)
							{
								MenuItem menuItem = new MenuItem("Edit / view decommissioning", new EventHandler(TListContextMenu_EditDecomm_Click));
								contextMenu.MenuItems.Add(menuItem);
							}

							// A separator goes before the project-wide entries added below.
							contextMenu.MenuItems.Add("-");
						}
					}
				}

				// context menu independent of which node was right clicked on
				if (_qproject != null)
				{
					MenuItem expandAll = new MenuItem("Expand all", new EventHandler(treelstCostSummaryContextMenu_ExpandAll_Click));
					contextMenu.MenuItems.Add(expandAll);

					MenuItem collapseAll = new MenuItem("Collapse all", new EventHandler(treelstCostSummaryContextMenu_CollapseAll_Click));
					contextMenu.MenuItems.Add(collapseAll);
				}
			}

			// The menu is built on every mouse down and shown only if it has items, so a left
			// click or a click with no project shows nothing.
			if (contextMenu.MenuItems.Count > 0)
				contextMenu.Show(treelstCostSummary, new Point(e.X, e.Y));
		}

		private void treelstCostSummaryContextMenu_ExpandAll_Click(object sender, System.EventArgs e)
		{
			treelstCostSummary.ExpandAll();
		}

		private void treelstCostSummaryContextMenu_CollapseAll_Click(object sender, System.EventArgs e)
		{
			treelstCostSummary.BeginUpdate();
			treelstCostSummary.CollapseAll();
			// Expand short cut 'hack' to make this menu item more useful
			treelstCostSummary.Nodes.FirstNode.Expanded = true;
			treelstCostSummary.EndUpdate();
		}
		#endregion

		public void OpenRecentProject(string psFileSpec)
		{
			string message = string.Empty;
			// If current project is open, ask to save
			if (_qproject != null)
			{
				switch (MessageBox.Show(this, "Do you want to save the current project?",
										System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
				{
					// Answering No falls through and opens the new project without saving.
					case DialogResult.Yes:
						Cursor.Current = Cursors.WaitCursor;
						SaveProject();
						Cursor.Current = Cursors.Default;
						break;
					case DialogResult.Cancel:
						return;
				}
			}

			// prompt user to remove non-existent file from recent projects list
			if (!File.Exists(psFileSpec))
			{
				string filename = Path.GetFileNameWithoutExtension(psFileSpec);
				StringBuilder sb = new StringBuilder("\"{0}\"\n");
				sb.Append("\"{1}\"\n");
				sb.Append("no longer exists.\n\n");
				sb.Append("Do you want to remove it from the recent projects list?");
				// For example, "C:\P\Field A.qpr" gives the lines "Field A" and "C:\P\Field
				// A.qpr".
				message = string.Format(sb.ToString(), filename, psFileSpec);
				DialogResult result = MessageBox.Show(this, message, Application.ProductName,
					MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

				if (result != DialogResult.Yes)
				{
					return;
				}

				_oRecentProjectsManager.Remove(psFileSpec);
				return;
			}

			try
			{
				OpenProject(psFileSpec);
			}
			catch (Exception exc)
			{
				message = string.Format("Unable to open {0} : {1}",
					psFileSpec, exc.Message);
				MessageBox.Show(message);
			}
		}

		#region Main form Load and Close methods
		private void frmSchematic_Load(object sender, System.EventArgs e)
		{
			log.Debug("Main form load start");
			schMain.NodeDoubleClick += new NodeDoubleClickEventHandler(schMain_NodeDoubleClick);
			SetDefaultHelpProvider();
			StartQuestor();
			UpdateQATNames();
			log.Debug("Main form load end");
		}

		private void QuickToolbarItemLinks_CollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			// Each link added later is normalized, as well as those present at load.
			if (e.Action == CollectionChangeAction.Add)
			{
				if (e.Element is BarItemLink item)
				{
					NormalizeCaption(item);
				}
			}
		}

		private void UpdateQATNames()
		{
			foreach (BarItemLink item in frmSchematicRibbonControl.Toolbar.ItemLinks)
			{
				NormalizeCaption(item);
			}
		}

		private static void NormalizeCaption(BarItemLink item)
		{
			if (item == null)
			{
				return;
			}

			string originalCaption = item.Caption;
			// Line breaks are replaced with spaces, so "Save\nAs" becomes "Save As" on the quick
			// access toolbar.
			if (!string.IsNullOrEmpty(originalCaption) && originalCaption.Contains("\n"))
			{
				item.Caption = originalCaption.Replace("\n", " ");
			}
		}

		private void frmSchematic_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (_qproject != null)
			{
				// Check for costsheet edits pending.
				if (_qfdcClone != null)
				{
					switch (MessageBox.Show(this, "Do you want to accept changes to the current component?", System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
					{
						case DialogResult.Yes:
							// Accept returning false leaves the sheet open and cancels the
							// shutdown.
							if (!qCostSheet1.Accept())
							{
								e.Cancel = true;
								return;
							}
							break;
						case DialogResult.Cancel:
							e.Cancel = true;
							return;
						case DialogResult.No:
							qCostSheet1.Cancel();
							break;
					}
				}

				// Now check project has been saved and abort shut down if desired.
				switch(MessageBox.Show(this, "Do you want to save the current project?", System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
				{
					case DialogResult.Yes:
						Cursor.Current = Cursors.WaitCursor; 
						// Any save result other than OK, including a cancelled dialog or a
						// declined retry, keeps the form open.
						if (SaveProject() != DialogResult.OK)
							e.Cancel = true;
						Cursor.Current = Cursors.Default;
						break;
					case DialogResult.Cancel:
						e.Cancel = true;
						break;
				}
			}
		}

		private void frmSchematic_Closed(object sender, System.EventArgs e)
		{
			// Close all child/owned forms.
			foreach (Form ownedForm in this.OwnedForms)
				ownedForm.Close();

			// save the user preferences
			QSettings settings = new QSettings(QSettingType.AppData, UserData.QuestorSettingsFilename);
			settings.SetFormLocationAndSizeSettings(this, c_FORM_SETTINGS_ID);

			DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbar toolbar = frmSchematicRibbonControl.Toolbar;
			using (var qatStream = new MemoryStream())
			{
				toolbar.SaveLayoutToStream(qatStream);
				settings.SetFormQatSetting(c_FORM_SETTINGS_ID, qatStream);
				int qatPosition = (int)frmSchematicRibbonControl.ToolbarLocation;
				settings.SetFormQatPositionSetting(c_FORM_SETTINGS_ID, qatPosition);
				settings.SetFormRibbonMinimizedSetting(c_FORM_SETTINGS_ID, frmSchematicRibbonControl.Minimized);
				// Only the Classic command layout is stored as true.
				settings.SetFormRibbonLayoutSetting(c_FORM_SETTINGS_ID, frmSchematicRibbonControl.CommandLayout == DevExpress.XtraBars.Ribbon.CommandLayout.Classic);
				settings.WriteSettings();

				try
				{
					LicenceEngine.StopEngine();
				}
				catch (Exception)
				{
					// Ignore the stop licence engine call exception on form close
				}
			}
		}
		#endregion

		#region Cost Sheet closed methods
		private void CostSheet_Closed(QFieldDevComponent component, bool cancel)
		{
			CostSheetClosed(component, cancel, _costSheetType);
		}

		private void CostDecommSheet_Closed(QFieldDevComponent component, bool cancel)
		{
			CostSheetClosed(component, cancel, _costSheetType);
		}

		private void CostSheetClosed(QFieldDevComponent component, bool cancel, CostSheetType costSheetType)
		{
			// enable the main menus
			SetAllMenu(true);

			if (cancel)
			{
				log.Info(string.Format("Cancelling {0} sheet for {1} [{2}]", costSheetType.ToString(), component.Alias, component.ComponentType.ToString()));

				// Set the original value back
				QFieldDevComponent parent = this._domainManager.UndoChanges(component, this._qproject);

				// restore tag relationships
				this.SetComponentTag(component, parent);

				// Now recalculate to put the edits back, but don't do anything with the results.
				parent.CalculateMeOnly();

				// Perform final reconfigurations like marking transfers.
				parent.ApplyChanges();
			}
			else
			{
				log.Info(string.Format("Accepting {0} sheet for {1} [{2}]", costSheetType.ToString(), component.Alias, component.ComponentType.ToString()));

				// Accepting edits is much easier.
				_domainManager.ResetLastClone();

				// Clear the undo queue
				ResetUndo();

				// Update component icon in overviews and on schematic to denote that the cost sheet was completed
				RefreshNodeImage(component);

				// Only non-ghosted components are relabelled here, and their Tag is cast directly
				// to a tree node.
				if (!component.GhostedCapex)
				{
					treelstCostSummary.BeginUpdate();
					((TreeListNode)component.Tag).SetValue(0, component.Alias);
					treelstCostSummary.EndUpdate();
				}
			}

			// Turn off the edit panel before deleting it as it causes detach eventing issues on web components.
			panInputs.Visible = false;

			// Destroy any sub-component dynamic edit controls here.
			for (int i = 0; i < panInputs.Controls.Count; i++)
			{
				System.Windows.Forms.Control control = panInputs.Controls[i];
				if (control is ISubCostSheetNotifications)
				{
					qCostSheet1.ClosedSub -= qCostSheet1_ClosedSub;
				}

				// Shut down my old edit control
				if (control is QValueInputSheetBase)
				{
					// Only input sheet controls are removed and disposed. Other controls stay on
					// the panel.
					panInputs.Controls.RemoveAt(i);
					control.Dispose();
					i--;
				}
			}

			qCostSheet1.PreApply -= CostSheet_PreApply;
			// Clearing the clone tells the closing check that no cost sheet edits are pending.
			this._qfdcClone = null;
			this._costSheetType = CostSheetType.None;
			qCostSheet1.Visible = false;
			panRibbon.Visible = true;
			schMain.Visible = true;

			// This uses the costSheetType parameter, not the field, because _costSheetType has
			// already been reset to None above. The handler removed must match the one attached
			// for this sheet type.
			switch (costSheetType)
			{
				case CostSheetType.ComponentCost:
					qCostSheet1.Closed -= CostSheet_Closed;
					break;
				case CostSheetType.DecommissioningCost:
					qCostSheet1.Closed -= CostDecommSheet_Closed;
					break;
			}

			// Reset cost and overview treelist stuff
			treelstCostSummary.BeginUpdate();
			// Reset cost tree expansion state to original value
			TreeListNode tn = GetTreenodeFromComponent(component);
			if (tn != null)
			{
				tn.Expanded = _BeforeComponentEditExpanded;
			}

			// Reset selected node
			if (_BeforeComponentEditSelectedNode != null)
			{
				treelstCostSummary.FocusedNode = _BeforeComponentEditSelectedNode;
			}

			// Reset tree scrollbar position to record before edit
			treelstCostSummary.TopVisibleNodeIndex = _BeforeComponentEditTopIndex;

			treelstCostSummary.EndUpdate();

			// Update overview table and total banner.
			RefreshOverview();
			SetDefaultHelpProvider();
			RefreshAllLinks();
			RefreshAllMessages();
		}
		#endregion
	}
}
