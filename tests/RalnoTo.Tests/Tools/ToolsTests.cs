/*
 * These tests cover three application services. The Tools menu offers a tool only when its
 * executable sits beside the application. The licence engine refuses every feature and raises its
 * three request events in order. An exception thrown on the Windows Forms message loop reaches the
 * UnrecoverableError handler. Every static event subscription is removed in a finally block, so
 * later tests never see these handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.CoreUI.FaultHandling;
using RalnoTo.Questor.Licensing;
using Xunit;

namespace RalnoTo.Tests.Tools
{
	public class ToolsTests
	{
		[Fact]
		public void AToolIsOfferedOnlyWhenItsProgramIsBesideTheApplication()
		{
			// The Tools menu shows an item when File.Exists(FullyQualifiedToolFileName(exe)).
			string unitEditor = AppLauncher.FullyQualifiedToolFileName("UnitEditor.exe");
			// The tool path is the application's base directory joined with the executable name.
			Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UnitEditor.exe"), unitEditor);
			// The test needs no such file to exist beforehand; it writes an empty one and always
			// deletes it again.
			Assert.False(File.Exists(unitEditor));

			File.WriteAllText(unitEditor, string.Empty);
			try
			{
				Assert.True(File.Exists(AppLauncher.FullyQualifiedToolFileName("UnitEditor.exe")));
			}
			finally
			{
				File.Delete(unitEditor);
			}
		}

		[Fact]
		public void TheLicenceEngineRefusesEveryLicence()
		{
			// The handlers record the events in the order they fire, together with the feature
			// type they carry.
			var raised = new List<string>();
			EventHandler<QLicenceEventArgs> start = (s, e) => raised.Add("start " + e.LicenceType);
			EventHandler<QLicenceEventArgs> inProgress = (s, e) => raised.Add("checking " + e.LicenceType);
			EventHandler<QLicenceEventArgs> end = (s, e) => raised.Add("end " + e.LicenceType);
			LicenceEngine.LicenceRequestStart += start;
			LicenceEngine.LicenceRequestInProgress += inProgress;
			LicenceEngine.LicenceRequestEnd += end;
			try
			{
				foreach (Feature feature in UtilOblatraCommon.GetAllPossibleFeatures())
				{
					raised.Clear();
					Assert.False(LicenceEngine.Engine.RequestLicence(feature.Type));
					// Each refused request raises exactly start, then checking, then end for its
					// feature.
					Assert.Equal(new[] { "start " + feature.Type, "checking " + feature.Type, "end " + feature.Type }, raised);
					Assert.False(LicenceEngine.Engine.LicenceAlreadyHeld(feature.Type));
					Assert.Equal(string.Empty, LicenceEngine.Engine.GetExpiryInfo(feature.Type));

					// A stopped engine that starts again refuses as well.
					LicenceEngine.StopEngine();
					// The engine is read again after the stop, and that engine refuses the request
					// too.
					Assert.False(LicenceEngine.Engine.RequestLicence(feature.Type));
				}
			}
			finally
			{
				LicenceEngine.LicenceRequestStart -= start;
				LicenceEngine.LicenceRequestInProgress -= inProgress;
				LicenceEngine.LicenceRequestEnd -= end;
				// The engine is left stopped so that no other test inherits its state.
				LicenceEngine.StopEngine();
			}
		}

		[Fact]
		public void AnUnhandledExceptionReachesUnrecoverableError()
		{
			int errors = 0;
			bool saved = false;
			// As the main window does: offer the open project as a diagnostic file.
			EventHandler<UnrecoverableErrorEventArgs> onError = (s, e) =>
			{
				errors++;
				var file = new DiagnosticFileDetails { EmailText = "Include current project for analysis", SaveText = "Save project for analysis" };
				file.CreateSavedFile += (fs, fe) => saved = true;
				e.DiagnosticFile = file;
			};
			// Stands for the user: saves the project from the error window, then closes it.
			EventHandler user = (s, e) =>
			{
				// Idle fires whenever the loop runs out of messages, so this stays idle until the
				// error window is showing.
				frmUnhandledException window = Application.OpenForms.OfType<frmUnhandledException>().FirstOrDefault();
				if (window != null && window.Visible)
				{
					((Button)window.Controls.Find("cmdSave", true)[0]).PerformClick();
					window.Close();
				}
			};
			// Exceptions on the UI thread are sent to the error window's handler, which raises
			// UnrecoverableError.
			Application.ThreadException += frmUnhandledException.Application_ThreadException;
			frmUnhandledException.UnrecoverableError += onError;
			Application.Idle += user;
			try
			{
				using (var main = new Form())
				{
					// A handler on the window's message loop throws, as the Debug Crash items do.
					bool thrown = false;
					main.Paint += (s, e) =>
					{
						// The exception is thrown only on the first paint; later paints pass, so
						// exactly one error is raised.
						if (!thrown)
						{
							thrown = true;
							throw new ApplicationException("Test exception", new ApplicationException("Test inner exception"));
						}
					};
					// This runs a real message loop on main, and the Paint handler throws from
					// inside it.
					Application.Run(main);
				}
			}
			finally
			{
				Application.Idle -= user;
				frmUnhandledException.UnrecoverableError -= onError;
				Application.ThreadException -= frmUnhandledException.Application_ThreadException;
			}
			Assert.Equal(1, errors);
			// The flag is set only by the Save click made from Idle, so it shows that the
			// diagnostic file offered by onError reached the error window.
			Assert.True(saved);
		}
	}
}
