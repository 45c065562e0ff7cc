using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.CoreUI
{
	/// <summary>
	/// The status bar along the bottom of the main window: the status text, the number of errors
	/// and warnings the components raised, and a link (for example to e-mail support) where an
	/// address is given.
	/// </summary>
	public class QMessageStatusBar : UserControl
	{
		#region variables
		private readonly Label _lblStatus;
		private readonly LinkLabel _lnkAddress;
		private readonly Label _lblMessages;
		private readonly ToolTip _toolTip;
		private string _hyperlinkAddress;
		private string _emailTooltip;
		#endregion

		public QMessageStatusBar()
		{
			_lblStatus = new Label();
			_lnkAddress = new LinkLabel();
			_lblMessages = new Label();
			_toolTip = new ToolTip();
			SuspendLayout();

			_lblStatus.Dock = DockStyle.Fill;
			_lblStatus.AutoEllipsis = true;
			_lblStatus.TextAlign = ContentAlignment.MiddleLeft;
			_lblStatus.UseMnemonic = true;

			_lnkAddress.Dock = DockStyle.Right;
			_lnkAddress.AutoSize = true;
			_lnkAddress.TextAlign = ContentAlignment.MiddleRight;
			_lnkAddress.Visible = false;
			_lnkAddress.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkAddress_LinkClicked);

			_lblMessages.Dock = DockStyle.Right;
			_lblMessages.AutoSize = true;
			_lblMessages.TextAlign = ContentAlignment.MiddleRight;
			_lblMessages.Visible = false;

			Controls.Add(_lblStatus);
			Controls.Add(_lblMessages);
			Controls.Add(_lnkAddress);
			ResumeLayout(false);
		}

		#region properties
		/// <summary>
		/// The status text; "&amp;&amp;" shows one ampersand.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return _lblStatus.Text; }
			set
			{
				_lblStatus.Text = value;
				_lblStatus.Refresh();
			}
		}

		/// <summary>
		/// The narrowest the status text is shown.
		/// </summary>
		public int StatusTextWidth
		{
			get { return _lblStatus.MinimumSize.Width; }
			set { _lblStatus.MinimumSize = new Size(value, 0); }
		}

		/// <summary>
		/// The address the link opens; no address, no link.
		/// </summary>
		public string HyperlinkAddress
		{
			get { return _hyperlinkAddress; }
			set
			{
				_hyperlinkAddress = value;
				_lnkAddress.Text = value ?? string.Empty;
				_lnkAddress.Visible = !string.IsNullOrEmpty(value);
			}
		}

		/// <summary>
		/// The tooltip of the link.
		/// </summary>
		public string EmailTooltip
		{
			get { return _emailTooltip; }
			set
			{
				_emailTooltip = value;
				_toolTip.SetToolTip(_lnkAddress, value);
			}
		}
		#endregion

		#region messages
		/// <summary>
		/// Shows the errors and warnings the project's components raised when they last
		/// calculated; none without a project.
		/// </summary>
		public void RefreshMessages(QFieldDevProject project)
		{
			ShowMessages(project == null ? new QFieldDevComponent[0] : project.Components);
		}

		/// <summary>
		/// Shows the errors and warnings the component raised when it last calculated.
		/// </summary>
		public void RefreshMessages(QFieldDevComponent component)
		{
			ShowMessages(new[] { component });
		}

		/// <summary>
		/// Shows the errors and warnings the components of the networks raised when they last
		/// calculated.
		/// </summary>
		public void RefreshMessages(FieldDevelopmentNetwork[] networks)
		{
			ShowMessages(networks.SelectMany(network => network.ComponentsSorted).Distinct());
		}

		/// <summary>
		/// The count of errors and of warnings, with each message in the tooltip.
		/// </summary>
		private void ShowMessages(IEnumerable<QFieldDevComponent> components)
		{
			List<string> lines = new List<string>();
			int errors = 0;
			int warnings = 0;
			foreach (QFieldDevComponent component in components)
			{
				foreach (QMessageEventArgs message in component.Messages)
				{
					if (message.MessageType == QMessageType.Error)
					{
						errors++;
					}
					else
					{
						warnings++;
					}
					lines.Add(component.Alias + ": " + message.Message);
				}
			}
			_lblMessages.Text = errors + (errors == 1 ? " error, " : " errors, ") + warnings + (warnings == 1 ? " warning" : " warnings");
			_lblMessages.ForeColor = errors > 0 ? Color.Red : SystemColors.ControlText;
			_lblMessages.Visible = lines.Count > 0;
			_toolTip.SetToolTip(_lblMessages, string.Join(Environment.NewLine, lines));
		}
		#endregion

		private void lnkAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(_hyperlinkAddress);
		}
	}
}
