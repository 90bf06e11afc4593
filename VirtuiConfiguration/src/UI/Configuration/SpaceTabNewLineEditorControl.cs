using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using EVTADOR.VIRTUi.UI;

namespace EVTADOR.VIRTUi.UI.Configuration
{
	/// <summary>
	/// Panel with three identical rows (space, tab, new line), each with a text box, a spinner and
	/// an Insert button. Each count is kept between 1 and 99, and Insert hands the parent a token
	/// such as "&lt;SP&gt;", "&lt;TAB4&gt;" or "&lt;NL12&gt;".
	/// </summary>
	public class SpaceTabNewLineEditorControl : System.Windows.Forms.UserControl
	{
		#region Designer

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button uxSpaceInsert;
		private System.Windows.Forms.GroupBox uxSpaceGroup;
		private System.Windows.Forms.VScrollBar uxSpaceScroll;
		private System.Windows.Forms.TextBox uxSpaces;
		private System.Windows.Forms.GroupBox uxTabGroup;
		private System.Windows.Forms.TextBox uxTabs;
		private System.Windows.Forms.Button uxTabInsert;
		private System.Windows.Forms.GroupBox uxNewLineGroup;
		private System.Windows.Forms.TextBox uxNewLines;
		private System.Windows.Forms.Button uxNewLineInsert;
		private System.Windows.Forms.VScrollBar uxTabScroll;
		private System.Windows.Forms.VScrollBar uxNewLineScroll;
		#endregion

		#region Events

		/// <summary>
		/// InsertToken
		/// </summary>
		/// <remarks>
		/// Notifies the parent that a token should be inserted
		/// </remarks>
		/// <returns>
		/// N/A
		/// </returns>
		public event EventHandler<InsertTokenEventArgs> InsertToken;

		#endregion

		/// <summary>
		/// These hold the last count accepted from each text box, and invalid entries are replaced
		/// with them. They start at 99, and the designer's initial "1" does not update them because
		/// Text is set before the TextChanged handlers are attached.
		/// </summary>
		int testNewLines = 99;
		int testSpaces = 99;
		int testTabs = 99;

		/// <summary>
		/// SpaceTabNewLineEditorControl
		/// </summary>
		/// <remarks>
		/// Initializes a new instance of the SpaceTabNewLineEditorControl class.
		/// </remarks>
		/// <returns>N/A</returns>
		public SpaceTabNewLineEditorControl()
		{
			InitializeComponent();
			// The group boxes use a transparent BackColor, and the control can only be given one
			// once this style is set; otherwise the assignment throws.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		/// <summary>
		/// OnInsertToken
		/// </summary>
		/// <remarks>
		/// Raises the InsertToken event.  Lets any subscribers know that 
		/// a token should be inserted.
		/// </remarks>
		/// <param name="e">InsertTokenEventArgs</param>
		/// <returns>N/A</returns>
		protected virtual void OnInsertToken(InsertTokenEventArgs e)
		{
			// The event is null when nothing has subscribed.
			if (InsertToken != null)
				InsertToken(this, e);
		}

		/// <summary>
		/// uxNewLineInsert_Click
		/// </summary>
		/// <remarks>
		/// When button clicked, requests insertion of a NewLine token 
		/// </remarks>
		/// <param name="e">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Parameter</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term><see cref="System.Object"/> sender</term>
		///			<description>N/A</description>
		///		</item>
		///		<item>
		///			<term><see cref="System.EventArgs"/> e</term>
		///			<description>N/A</description>
		///		</item>
		///	</list>
		///</param>
		/// <returns>
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>N/A</term>
		///			<description></description>
		///		</item>
		///	</list>
		///</returns>
		private void uxNewLineInsert_Click(object sender, System.EventArgs e)
		{
			// Tokens are "<", a keyword, the count and ">", with the count left out when it is
			// "1". For example, a count of 1 gives "<NL>" and a count of 3 gives "<NL3>".
			StringBuilder sb = new StringBuilder(100);
			sb.Append("<");
			sb.Append("NL");
			// This compares the raw box text rather than the stored number.
			if (uxNewLines.Text != "1")
				sb.Append(uxNewLines.Text);
			sb.Append(">");
			OnInsertToken(new InsertTokenEventArgs(sb.ToString()));
		}

		/// <summary>
		/// uxNewLines_TextChanged
		/// </summary>
		/// <remarks>
		/// Validates input value.
		/// </remarks>
		/// <param name="sender">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>Object</term>
		///			<description>Initiator</description>
		///		</item>
		///	</list></param>
		/// <param name="e">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>EventArgs</term>
		///			<description>Supports event raising invocation</description>
		///		</item>
		///	</list></param>
		/// <returns>
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>N/A</term>
		///			<description></description>
		///		</item>
		///	</list>
		///</returns>
		private void uxNewLines_TextChanged(object sender, System.EventArgs e)
		{
			// Empty text makes Parse throw a FormatException, and a number too large for an int
			// throws an OverflowException. Both fall through to the catch below, which restores
			// the last good value.
			try
			{
				int newValue = Int32.Parse(uxNewLines.Text, CultureInfo.CurrentCulture);
				if (newValue > 99 || newValue < 1)
				{
					// Assigning Text raises this handler again. The restored value is always
					// within range, so the nested call accepts it and the recursion stops after
					// one level.
					uxNewLines.Text = testNewLines.ToString();
					// Selecting the restored text lets the next keystroke replace it.
					uxNewLines.SelectAll();
				}
				else
					testNewLines = newValue;
			}
			catch
			{
				uxNewLines.Text = testNewLines.ToString();
				uxNewLines.SelectAll();
			}
			// The spinner runs inverted so that its up arrow, which lowers a scroll bar's Value,
			// raises the count. The position is 100 minus the count, so a count of 5 sits at 95
			// and a count of 1 sits at 99. The stored count is always 1 to 99, so this stays
			// inside the bar's 1 to 99 range and cannot throw. Setting Value from code does not
			// raise Scroll, so this does not loop back through the scroll handler.
			uxNewLineScroll.Value = 100 - testNewLines;
		}

		/// <summary>
		/// uxNewLineScroll_Scroll
		/// </summary>
		/// <remarks>
		/// Updates the text with the value in the scroll.
		/// </remarks>
		/// <param name="sender">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>Object</term>
		///			<description>Initiator</description>
		///		</item>
		///	</list></param>
		/// <param name="e">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>EventArgs</term>
		///			<description>Supports event raising invocation</description>
		///		</item>
		///	</list></param>
		/// <returns>
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>N/A</term>
		///			<description></description>
		///		</item>
		///	</list>
		///</returns>
		private void uxNewLineScroll_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// This is the inverse of the mapping in the TextChanged handler. The new text goes
			// through that handler, which validates it and sets the bar again.
			uxNewLines.Text = (100 - uxNewLineScroll.Value).ToString();
		}

		/// <summary>
		/// uxSpaceInsert_Click
		/// </summary>
		/// <remarks>
		/// When the button is clicked, requests insertion of a space token.
		/// </remarks>
		///	<param name="sender">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>Object</term>
		///			<description>Initiator</description>
		///		</item>
		///	</list>
		///</param>
		///	<param name="e">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>EventArgs</term>
		///			<description>Supports event raising invocation</description>
		///		</item>
		///	</list>
		///</param>
		/// <returns>
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>N/A</term>
		///			<description></description>
		///		</item>
		///	</list>
		///</returns>
		private void uxSpaceInsert_Click(object sender, System.EventArgs e)
		{
			// The token is built the same way as the new-line token, using the keyword "SP". For
			// example, a count of 7 gives "<SP7>".
			StringBuilder sb = new StringBuilder(100);
			sb.Append("<");
			sb.Append("SP");
			if (uxSpaces.Text != "1")
				sb.Append(uxSpaces.Text);
			sb.Append(">");
			OnInsertToken(new InsertTokenEventArgs(sb.ToString()));
		}

		/// <summary>
		/// uxSpaces_TextChanged
		/// </summary>
		/// <remarks>
		/// Validates input value.
		/// </remarks>
		/// <param name="sender">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>Object</term>
		///			<description>Initiator</description>
		///		</item>
		///	</list></param>
		/// <param name="e">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>EventArgs</term>
		///			<description>Supports event raising invocation</description>
		///		</item>
		///	</list></param>
		/// <returns>
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>N/A</term>
		///			<description></description>
		///		</item>
		///	</list>
		///</returns>
		private void uxSpaces_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				int newValue = Int32.Parse(uxSpaces.Text, CultureInfo.CurrentCulture);
				// The accepted range is 1 to 99, which matches what the spinner can produce.
				if (newValue > 99 || newValue < 1)
				{
					uxSpaces.Text = testSpaces.ToString();
					uxSpaces.SelectAll();
				}
				else
					testSpaces = newValue;
			}
			catch
			{
				uxSpaces.Text = testSpaces.ToString();
				uxSpaces.SelectAll();
			}

			// This uses the same inverted mapping as the new-line spinner, so a count of 20 sits
			// at position 80.
			uxSpaceScroll.Value = 100 - testSpaces;
		}

		/// <summary>
		/// uxSpaceScroll_Scroll
		/// </summary>
		/// <remarks>
		/// Updates the text with the scroll value.
		/// </remarks>
		/// <param name="sender">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>Object</term>
		///			<description>Initiator</description>
		///		</item>
		///	</list></param>
		/// <param name="e">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>EventArgs</term>
		///			<description>Supports event raising invocation</description>
		///		</item>
		///	</list></param>
		/// <returns>
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>N/A</term>
		///			<description></description>
		///		</item>
		///	</list>
		///</returns>
		private void uxSpaceScroll_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			uxSpaces.Text = (100 - uxSpaceScroll.Value).ToString();
		}

		/// <summary>
		/// uxTabInsert_Click
		/// </summary>
		/// <remarks>
		/// When the button is clicked, requests insertion of a tab token.
		/// </remarks>
		/// <param name="sender">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>Object</term>
		///			<description>Initiator</description>
		///		</item>
		///	</list></param>
		/// <param name="e">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>EventArgs</term>
		///			<description>Supports event raising invocation</description>
		///		</item>
		///	</list></param>
		/// <returns>
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>N/A</term>
		///			<description></description>
		///		</item>
		///	</list>
		///</returns>
		private void uxTabInsert_Click(object sender, System.EventArgs e)
		{
			// The token is built the same way as the new-line token, using the keyword "TAB".
			StringBuilder sb = new StringBuilder(100);
			sb.Append("<");
			sb.Append("TAB");
			if (uxTabs.Text != "1")
				sb.Append(uxTabs.Text);
			sb.Append(">");
			OnInsertToken(new InsertTokenEventArgs(sb.ToString()));
		}

		/// <summary>
		/// uxTabs_TextChanged
		/// </summary>
		/// <remarks>
		/// Validates the input value.
		/// </remarks>
		/// <param name="sender">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>Object</term>
		///			<description>Initiator</description>
		///		</item>
		///	</list></param>
		/// <param name="e">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>EventArgs</term>
		///			<description>Supports event raising invocation</description>
		///		</item>
		///	</list></param>
		/// <returns>
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>N/A</term>
		///			<description></description>
		///		</item>
		///	</list>
		///</returns>
		private void uxTabs_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				int newValue = Int32.Parse(uxTabs.Text, CultureInfo.CurrentCulture);
				// The accepted range is 1 to 99. Values outside it, including 0 and negative
				// numbers, are replaced with the last accepted count.
				if (newValue > 99 || newValue < 1)
				{
					uxTabs.Text = testTabs.ToString();
					uxTabs.SelectAll();
				}
				else
					testTabs = newValue;
			}
			catch
			{
				uxTabs.Text = testTabs.ToString();
				uxTabs.SelectAll();
			}

			// This uses the same inverted mapping as the other spinners, and it always falls
			// within the bar's 1 to 99 range.
			uxTabScroll.Value = 100 - testTabs;
		}

		/// <summary>
		/// uxTabScroll_Scroll
		/// </summary>
		/// <remarks>
		/// Updates the text with the value of the scroll.
		/// </remarks>
		/// <param name="sender">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>Object</term>
		///			<description>Initiator</description>
		///		</item>
		///	</list></param>
		/// <param name="e">
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>EventArgs</term>
		///			<description>Supports event raising invocation</description>
		///		</item>
		///	</list></param>
		/// <returns>
		///	<list type="bullet">
		///		<listheader>
		///			<term>Type</term>
		///			<description>Description</description>
		///		</listheader>
		///		<item>
		///			<term>N/A</term>
		///			<description></description>
		///		</item>
		///	</list>
		///</returns>
		private void uxTabScroll_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			uxTabs.Text = (100 - uxTabScroll.Value).ToString();
		}

		#region Windows Forms Designer Code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.uxSpaceInsert = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.uxSpaceGroup = new System.Windows.Forms.GroupBox();
			this.uxSpaceScroll = new System.Windows.Forms.VScrollBar();
			this.uxSpaces = new System.Windows.Forms.TextBox();
			this.uxTabGroup = new System.Windows.Forms.GroupBox();
			this.uxTabScroll = new System.Windows.Forms.VScrollBar();
			this.uxTabs = new System.Windows.Forms.TextBox();
			this.uxTabInsert = new System.Windows.Forms.Button();
			this.uxNewLineGroup = new System.Windows.Forms.GroupBox();
			this.uxNewLineScroll = new System.Windows.Forms.VScrollBar();
			this.uxNewLines = new System.Windows.Forms.TextBox();
			this.uxNewLineInsert = new System.Windows.Forms.Button();
			this.uxSpaceGroup.SuspendLayout();
			this.uxTabGroup.SuspendLayout();
			this.uxNewLineGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// uxSpaceInsert
			// 
			this.uxSpaceInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uxSpaceInsert.Location = new System.Drawing.Point(312, 24);
			this.uxSpaceInsert.Name = "uxSpaceInsert";
			this.uxSpaceInsert.Size = new System.Drawing.Size(90, 30);
			this.uxSpaceInsert.TabIndex = 6;
			this.uxSpaceInsert.Text = "Insert";
			this.uxSpaceInsert.Click += new System.EventHandler(this.uxSpaceInsert_Click);
			// 
			// uxSpaceGroup
			// 
			this.uxSpaceGroup.BackColor = System.Drawing.Color.Transparent;
			this.uxSpaceGroup.Controls.Add(this.uxSpaceScroll);
			this.uxSpaceGroup.Controls.Add(this.uxSpaces);
			this.uxSpaceGroup.Controls.Add(this.uxSpaceInsert);
			this.uxSpaceGroup.Location = new System.Drawing.Point(8, 16);
			this.uxSpaceGroup.Name = "uxSpaceGroup";
			this.uxSpaceGroup.Size = new System.Drawing.Size(416, 72);
			this.uxSpaceGroup.TabIndex = 14;
			this.uxSpaceGroup.TabStop = false;
			this.uxSpaceGroup.Text = "Space";
			// 
			// uxSpaceScroll
			// 
			this.uxSpaceScroll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.uxSpaceScroll.LargeChange = 1;
			this.uxSpaceScroll.Location = new System.Drawing.Point(112, 32);
			this.uxSpaceScroll.Maximum = 99;
			this.uxSpaceScroll.Minimum = 1;
			this.uxSpaceScroll.Name = "uxSpaceScroll";
			this.uxSpaceScroll.Size = new System.Drawing.Size(16, 20);
			this.uxSpaceScroll.TabIndex = 1;
			this.uxSpaceScroll.Value = 99;
			this.uxSpaceScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.uxSpaceScroll_Scroll);
			// 
			// uxSpaces
			// 
			this.uxSpaces.Location = new System.Drawing.Point(8, 32);
			this.uxSpaces.Name = "uxSpaces";
			this.uxSpaces.Size = new System.Drawing.Size(96, 21);
			this.uxSpaces.TabIndex = 0;
			this.uxSpaces.Text = "1";
			this.uxSpaces.TextChanged += new System.EventHandler(this.uxSpaces_TextChanged);
			// 
			// uxTabGroup
			// 
			this.uxTabGroup.BackColor = System.Drawing.Color.Transparent;
			this.uxTabGroup.Controls.Add(this.uxTabScroll);
			this.uxTabGroup.Controls.Add(this.uxTabs);
			this.uxTabGroup.Controls.Add(this.uxTabInsert);
			this.uxTabGroup.Location = new System.Drawing.Point(8, 96);
			this.uxTabGroup.Name = "uxTabGroup";
			this.uxTabGroup.Size = new System.Drawing.Size(416, 72);
			this.uxTabGroup.TabIndex = 15;
			this.uxTabGroup.TabStop = false;
			this.uxTabGroup.Text = "Tab";
			// 
			// uxTabScroll
			// 
			this.uxTabScroll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.uxTabScroll.LargeChange = 1;
			this.uxTabScroll.Location = new System.Drawing.Point(112, 32);
			this.uxTabScroll.Maximum = 99;
			this.uxTabScroll.Minimum = 1;
			this.uxTabScroll.Name = "uxTabScroll";
			this.uxTabScroll.Size = new System.Drawing.Size(16, 20);
			this.uxTabScroll.TabIndex = 1;
			this.uxTabScroll.Value = 99;
			this.uxTabScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.uxTabScroll_Scroll);
			// 
			// uxTabs
			// 
			this.uxTabs.Location = new System.Drawing.Point(8, 32);
			this.uxTabs.Name = "uxTabs";
			this.uxTabs.Size = new System.Drawing.Size(96, 21);
			this.uxTabs.TabIndex = 0;
			this.uxTabs.Text = "1";
			this.uxTabs.TextChanged += new System.EventHandler(this.uxTabs_TextChanged);
			// 
			// uxTabInsert
			// 
			this.uxTabInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uxTabInsert.Location = new System.Drawing.Point(312, 24);
			this.uxTabInsert.Name = "uxTabInsert";
			this.uxTabInsert.Size = new System.Drawing.Size(90, 30);
			this.uxTabInsert.TabIndex = 6;
			this.uxTabInsert.Text = "Insert";
			this.uxTabInsert.Click += new System.EventHandler(this.uxTabInsert_Click);
			// 
			// uxNewLineGroup
			// 
			this.uxNewLineGroup.BackColor = System.Drawing.Color.Transparent;
			this.uxNewLineGroup.Controls.Add(this.uxNewLineScroll);
			this.uxNewLineGroup.Controls.Add(this.uxNewLines);
			this.uxNewLineGroup.Controls.Add(this.uxNewLineInsert);
			this.uxNewLineGroup.Location = new System.Drawing.Point(8, 176);
			this.uxNewLineGroup.Name = "uxNewLineGroup";
			this.uxNewLineGroup.Size = new System.Drawing.Size(416, 72);
			this.uxNewLineGroup.TabIndex = 16;
			this.uxNewLineGroup.TabStop = false;
			this.uxNewLineGroup.Text = "New Line";
			// 
			// uxNewLineScroll
			// 
			this.uxNewLineScroll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.uxNewLineScroll.LargeChange = 1;
			this.uxNewLineScroll.Location = new System.Drawing.Point(112, 32);
			this.uxNewLineScroll.Maximum = 99;
			this.uxNewLineScroll.Minimum = 1;
			this.uxNewLineScroll.Name = "uxNewLineScroll";
			this.uxNewLineScroll.Size = new System.Drawing.Size(16, 20);
			this.uxNewLineScroll.TabIndex = 1;
			this.uxNewLineScroll.Value = 99;
			this.uxNewLineScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.uxNewLineScroll_Scroll);
			// 
			// uxNewLines
			// 
			this.uxNewLines.Location = new System.Drawing.Point(8, 32);
			this.uxNewLines.Name = "uxNewLines";
			this.uxNewLines.Size = new System.Drawing.Size(96, 21);
			this.uxNewLines.TabIndex = 0;
			this.uxNewLines.Text = "1";
			this.uxNewLines.TextChanged += new System.EventHandler(this.uxNewLines_TextChanged);
			// 
			// uxNewLineInsert
			// 
			this.uxNewLineInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uxNewLineInsert.Location = new System.Drawing.Point(312, 24);
			this.uxNewLineInsert.Name = "uxNewLineInsert";
			this.uxNewLineInsert.Size = new System.Drawing.Size(90, 30);
			this.uxNewLineInsert.TabIndex = 6;
			this.uxNewLineInsert.Text = "Insert";
			this.uxNewLineInsert.Click += new System.EventHandler(this.uxNewLineInsert_Click);
			// 
			// SpaceTabNewLineEditorControl
			// 
			this.Controls.Add(this.uxNewLineGroup);
			this.Controls.Add(this.uxTabGroup);
			this.Controls.Add(this.uxSpaceGroup);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "SpaceTabNewLineEditorControl";
			this.Size = new System.Drawing.Size(440, 264);
			this.uxSpaceGroup.ResumeLayout(false);
			this.uxTabGroup.ResumeLayout(false);
			this.uxNewLineGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Dispose
		/// </summary>
		/// <remarks>
		/// Clean up any resources being used.
		/// </remarks>
		/// <param name="disposing">true to release managed resources</param>
		/// <returns>N/A</returns>
		protected override void Dispose(bool disposing)
		{
			// The components container owns the tooltip, so disposing it releases that tooltip.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
