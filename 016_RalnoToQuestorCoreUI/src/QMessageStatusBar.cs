using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace RalnoTo.Questor.CoreUI
{
	/// <summary>
	/// The status bar along the bottom of the main window: the status text, and a link (for
	/// example to e-mail support) where an address is given.
	/// </summary>
	public class QMessageStatusBar : UserControl
	{
		#region variables
		private readonly Label _lblStatus;
		private readonly LinkLabel _lnkAddress;
		private readonly ToolTip _toolTip;
		private string _hyperlinkAddress;
		private string _emailTooltip;
		#endregion

		public QMessageStatusBar()
		{
			_lblStatus = new Label();
			_lnkAddress = new LinkLabel();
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

			Controls.Add(_lblStatus);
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

		private void lnkAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(_hyperlinkAddress);
		}
	}
}
