/*
 * A modal Windows Forms dialog for editing error-logging settings. The constructor builds the
 * controls, links each leaf of the left-hand tree to one of five stacked panels, and then copies
 * the injected settings object into the controls. Choosing a tree node brings its panel to the
 * front. Save first validates the notification time span, then writes every control back to the
 * same settings object and calls its Save method. The database panel rebuilds a SQL Server
 * connection string from its fields, and that string must keep the token layout that
 * ParseAndLoadDatabaseConnectionString expects when it reads it back. The panel can also test the
 * connection or export an embedded SQL creation script to disk.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using System.Reflection;

using EVTADOR.Windows.Forms;
using EVTADOR.Windows.Forms.Validation;
using EVTADOR.VIRTUi.Settings;


namespace EVTADOR.VIRTUi.UI.Configuration
{
	///<summary>
	///Description for ErrorNotificationConfigurationForm.
	///</summary> 
	public class ErrorNotificationConfigurationForm : System.Windows.Forms.Form, IErrorNotificationConfigurationForm, IDialog
	{
		#region Constants
		/// <summary>
		/// Manifest resource name inside the assembly that holds EVTADOR.Support.AppUtility, not
		/// this form's assembly. If it does not match exactly, GetManifestResourceStream returns
		/// null and the script export fails.
		/// </summary>
		private const string LOGGING_DATABASE_SQL_RESOURCE_PATH = "EVTADOR.Logging.database_logging.sql";
		#endregion

		#region Constructors
		///<summary>
		///Constructor for ErrorNotificationConfigurationForm
		///</summary>
		public ErrorNotificationConfigurationForm( IiQubeErrorLoggingSettings loggingSettings )
		{
            // Every method except IsValid wraps its body in try/finally with Entering/Exiting info
            // logs, so the exit line is written even when the body throws.
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering ErrorNotificationConfigurationForm");
            try
            {
			    
                // Must run first, because every control and tree node used below is created here.
                InitializeComponent();

			    FormPosManager.GetInstance().RegisterForm(this);

			    m_loggingSettings = loggingSettings;

    #region Agent Panels
			    this.separatorLine1.UseThemes = true;
			    this.treeView.ExpandAll();

			    // The tree children are reached by index, so this mapping depends on the node
			    // order built in InitializeComponent: Logging holds Agents and Timeout, and Agent
			    // Settings holds File Log, Email and Database.
			    this.treeView.Nodes[0].Nodes[0].Tag = this.agentsPanel;
			    this.treeView.Nodes[0].Nodes[1].Tag = this.timeoutPanel;
			    this.treeView.Nodes[1].Nodes[0].Tag = this.fileLogPanel;
			    this.treeView.Nodes[1].Nodes[1].Tag = this.emailPanel;
			    this.treeView.Nodes[1].Nodes[2].Tag = this.databasePanel;
			    // The designer places the panels at scattered positions. Giving them all the
			    // Agents panel's bounds stacks them in one spot, so z-order alone decides which
			    // one is visible.
			    this.fileLogPanel.Location = this.agentsPanel.Location;
			    this.fileLogPanel.Size = this.agentsPanel.Size;
			    this.emailPanel.Location = this.agentsPanel.Location;
			    this.emailPanel.Size = this.agentsPanel.Size;
			    this.databasePanel.Location = this.agentsPanel.Location;
			    this.databasePanel.Size = this.agentsPanel.Size;
			    this.timeoutPanel.Location = this.agentsPanel.Location;
			    this.timeoutPanel.Size = this.agentsPanel.Size;
			    // Selecting the Agents node and bringing its panel forward makes the initial view
			    // agree with the tree.
			    this.treeView.SelectedNode = this.treeView.Nodes[0].Nodes[0];
			    this.agentsPanel.BringToFront();
    #endregion

			    // Runs after the panels are wired, so any CheckedChanged handlers fired while
			    // loading find every control in place.
			    this.LoadData();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting ErrorNotificationConfigurationForm");
            }

		}
		#endregion

		#region Private Methods
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering cancelButton_Click");
            try
            {
			    // Closes without calling Save, so the settings object keeps whatever values it had
			    // when the form opened.
			    this.Close();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting cancelButton_Click");
            }
		}

		/// <summary>
		/// Builds the string from the current field text as typed. With server "(local)" and
		/// Windows authentication it gives "Persist Security Info=False;Data Source=(local);Initial
		/// Catalog=EvtadorErrorLogging;Integrated Security=SSPI", which splits on ';' into 4
		/// tokens. The SQL-login form gives 5 tokens: "...;User ID=u;Password=p".
		/// </summary>
		private string GetConnectionString()
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering GetConnectionString");
            try
            {
			    StringBuilder connectionString = new StringBuilder();
			    connectionString.Append( "Persist Security Info=False;" );
			    connectionString.Append( "Data Source=" + this.databaseServer.Text + ";");
			    connectionString.Append( "Initial Catalog=EvtadorErrorLogging;");
			    if (this.windowsAuthenticationOption.Checked)
			    {
				    connectionString.Append( "Integrated Security=SSPI" );
			    }
			    else
			    {
				    connectionString.Append( "User ID=");
				    connectionString.Append( this.sqlAccountName.Text);
				    connectionString.Append(";Password=");
				    connectionString.Append(this.sqlPassword.Text);
			    }
			    return connectionString.ToString();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting GetConnectionString");
            }
		}

		/// <summary>
		/// Pushes each stored setting into its control. Nothing is written back until Save.
		/// </summary>
		private void LoadData()
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering LoadData");
            try
            {
			    this.fileLogCheck.Checked = this.m_loggingSettings.FileLogging;
			    this.emailCheck.Checked = this.m_loggingSettings.EmailLogging;
			    this.databaseCheck.Checked = this.m_loggingSettings.DatabaseLogging;
			    this.eventLogCheck.Checked = this.m_loggingSettings.EventLogLogging;
			    // Uses the current culture, which is also the culture IsValid and Save use to
			    // parse the value back.
			    this.notificationTimeSpan.Text = m_loggingSettings.NotificationTimeSpan.ToString(CultureInfo.CurrentCulture);
			    this.emailServer.Text = this.m_loggingSettings.EmailServer;
			    this.fromAddress.Text = this.m_loggingSettings.EmailFrom;
			    this.toAddress.Text = this.m_loggingSettings.EmailTo;
			    this.defaultSubject.Text = this.m_loggingSettings.Subject;
			    this.fileLogPath.Text = this.m_loggingSettings.FileLog;
			    this.ParseAndLoadDatabaseConnectionString( m_loggingSettings.DatabaseConnectionString );
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting LoadData");
            }
		}

		/// <summary>
		/// Opens the save dialog seeded with the current path and changes the text box only on OK.
		/// The settings object is not touched until Save.
		/// </summary>
		private void logFileSaveAs_Click(object sender, System.EventArgs e)
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering logFileSaveAs_Click");
            try
            {
			    this.saveFileDialog.FileName = this.fileLogPath.Text;
			    this.saveFileDialog.DefaultExt = ".txt";
			    this.saveFileDialog.Filter = EVTADOR.VIRTUi.Properties.Resources.TextFilesTxtTxt;
			    this.saveFileDialog.FilterIndex = 1;
			    this.saveFileDialog.Title = EVTADOR.VIRTUi.Properties.Resources.FileLogPath;

			    if (this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
			    {
				    this.fileLogPath.Text = this.saveFileDialog.FileName;
			    }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting logFileSaveAs_Click");
            }
		}

		/// <summary>
		/// Reads back the format produced by GetConnectionString, going by token count alone. With
		/// 4 tokens, Data Source is token 1. With 5 tokens, User ID is token 3 and Password is
		/// token 4. Each value is the part after the first '=', trimmed. Any other count leaves the
		/// radio buttons and text boxes as the designer set them: Windows authentication and
		/// "(local)".
		/// </summary>
		private void ParseAndLoadDatabaseConnectionString( string connectionString )
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering ParseAndLoadDatabaseConnectionString");
            try
            {
                string[] tokens = connectionString.Split(';');

                if (tokens.Length == 4) // windows authentication
                {
                    // This radio's CheckedChanged handler disables and clears the account fields.
                    // The handler does not test Checked, so it runs on any change of state.
                    this.windowsAuthenticationOption.Checked = true;

                    string[] datasource = tokens[1].Split('=');
                    this.databaseServer.Text = datasource[1].Trim();
                }
                else if (tokens.Length == 5) // sql authentication
                {
                    // The account and password text is assigned after the radio change, so no
                    // CheckedChanged handler run here can clear it afterwards.
                    this.sqlServerAuthentication.Checked = true;

                    string[] datasource = tokens[1].Split('=');
                    this.databaseServer.Text = datasource[1].Trim();

                    datasource = tokens[3].Split('=');
                    this.sqlAccountName.Text = datasource[1].Trim();

                    datasource = tokens[4].Split('=');
                    this.sqlPassword.Text = datasource[1].Trim();
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting ParseAndLoadDatabaseConnectionString");
            }
		}

		/// <summary>
		/// Writes every control back to the shared settings object and then persists it with a
		/// single Save call.
		/// </summary>
		private void Save()
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering Save");
            try
            {
			    this.m_loggingSettings.FileLogging = this.fileLogCheck.Checked;
			    this.m_loggingSettings.EmailLogging = this.emailCheck.Checked;
			    this.m_loggingSettings.DatabaseLogging = this.databaseCheck.Checked;
			    this.m_loggingSettings.EventLogLogging = this.eventLogCheck.Checked;
			    this.m_loggingSettings.EmailServer = this.emailServer.Text;
			    this.m_loggingSettings.EmailFrom = this.fromAddress.Text;
			    this.m_loggingSettings.EmailTo = this.toAddress.Text;
			    this.m_loggingSettings.Subject = this.defaultSubject.Text;
			    this.m_loggingSettings.FileLog = this.fileLogPath.Text;
			    // The connection string is rebuilt from the fields rather than kept from load, so
			    // edits made on the database panel are what get stored.
			    this.m_loggingSettings.DatabaseConnectionString = this.GetConnectionString();
			    int span;
			    // If parsing fails, NotificationTimeSpan keeps its previous value. When reached
			    // through saveButton_Click, IsValid has already parsed this text successfully.
			    if (Int32.TryParse( this.notificationTimeSpan.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out span ))
			    {
				    this.m_loggingSettings.NotificationTimeSpan = span;
			    }
			    this.m_loggingSettings.Save();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting Save");
            }
		}

		private void saveButton_Click(object sender, System.EventArgs e)
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering saveButton_Click");
            try
            {
			    // Nothing is saved and the form stays open when validation fails. The error icon
			    // on the time-span box shows why.
			    if (this.IsValid())
			    {
				    this.Save();
				    this.Close();
			    }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting saveButton_Click");
            }
		}

		/// <summary>
		/// Checks only the notification time span. Text that does not parse, such as "abc", gives
		/// "Invalid value". A negative number or anything above 600 is rejected, so "601" fails and
		/// "600" passes.
		/// </summary>
		private bool IsValid()
		{
			int timespan;
			if (Int32.TryParse(this.notificationTimeSpan.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out timespan))
			{
				if (timespan < 0)
				{
					this.errorProvider.SetError(this.notificationTimeSpan, "Enter a value between 1 and 600.");
					return false;
				}
				if (timespan > 600)
				{
					this.errorProvider.SetError(this.notificationTimeSpan, "Enter a value between 1 and 600.");
					return false;
				}                
			}
			else
			{
				this.errorProvider.SetError(this.notificationTimeSpan, "Invalid value");
				return false;
			}
			return true;

		}

		/// <summary>
		/// Offers a file named Evtador_Database_Logging.sql in the user's personal folder. Any
		/// exception from writing is caught here and shown in a message box instead of reaching the
		/// caller.
		/// </summary>
		private void saveDatabaseCreationScript_Click(object sender, System.EventArgs e)
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering saveDatabaseCreationScript_Click");
            try
            {
			    this.saveFileDialog.Title = EVTADOR.VIRTUi.Properties.Resources.SaveDatabaseCreationScript;
			    this.saveFileDialog.Filter = EVTADOR.VIRTUi.Properties.Resources.SQLScriptsSqlSql;
			    this.saveFileDialog.FilterIndex = 1;
			    this.saveFileDialog.FileName = "Evtador_Database_Logging.sql";
			    this.saveFileDialog.InitialDirectory = Environment.GetFolderPath( Environment.SpecialFolder.Personal );

			    if (this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
			    {
				    try
				    {
					    ErrorNotificationConfigurationForm.WriteSqlScript( this.saveFileDialog.FileName );
					    MessageBox.Show(this, EVTADOR.VIRTUi.Properties.Resources.ScriptSavedSuccessfullySeeHelpForInformationAboutHowToUseOsqlExeToExecuteTheScript);
				    }
				    catch (Exception ex)
				    {
					    MessageBox.Show(this, String.Format(EVTADOR.VIRTUi.Properties.Resources.ThereWasAnErrorCreatingTheFile0, ex.Message ));
				    }
			    }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting saveDatabaseCreationScript_Click");
            }
		}

		/// <summary>
		/// Enables the SQL login fields. Their text is left as it is.
		/// </summary>
		private void sqlServerAuthentication_CheckedChanged(object sender, System.EventArgs e)
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering sqlServerAuthentication_CheckedChanged");
            try
            {
			    // The designer starts these fields disabled to match the default Windows
			    // authentication option.
			    this.sqlAccountName.Enabled = true;
			    this.sqlPassword.Enabled = true;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting sqlServerAuthentication_CheckedChanged");
            }
		}

		/// <summary>
		/// Opens a real connection with the current field values. The result is shown in a message
		/// box, and no setting is changed either way.
		/// </summary>
		private void testConnection_Click(object sender, System.EventArgs e)
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering testConnection_Click");
            try
            {
			    using (SqlConnection sqlConnection = new SqlConnection())
			    {
				    try
				    {
					    sqlConnection.ConnectionString = this.GetConnectionString();
					    sqlConnection.Open();
					    MessageBox.Show(EVTADOR.VIRTUi.Properties.Resources.TheConnectionToTheDatabaseWasSuccessful, EVTADOR.VIRTUi.Properties.Resources.ConnectionSuccessful );
				    }
				    catch (Exception ex)
				    {
					    MessageBox.Show(String.Format(EVTADOR.VIRTUi.Properties.Resources.TheConnectionToTheDatabaseFailedCheckYourSettingsAndTryAgain, ex.Message), EVTADOR.VIRTUi.Properties.Resources.ConnectionFailed );
				    }
				    finally
				    {
					    // The close is wrapped so that an error while closing cannot hide the
					    // message already shown. The using block disposes the connection
					    // afterwards.
					    try
					    {
						    sqlConnection.Close();
					    }
					    catch{}
				    }
			    }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting testConnection_Click");
            }
		}

		/// <summary>
		/// Only leaf nodes carry a panel in Tag. Selecting the Logging or Agent Settings parent
		/// yields null, so the current panel stays in front.
		/// </summary>
		private void treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering treeView_AfterSelect");
            try
            {
			    CaptionedPanel panel = e.Node.Tag as CaptionedPanel;
			    if( panel != null )
			    {
				    panel.BringToFront();
			    }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting treeView_AfterSelect");
            }
		}

		private void windowsAuthenticationOption_CheckedChanged(object sender, System.EventArgs e)
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering windowsAuthenticationOption_CheckedChanged");
            try
            {
			    // Switching to Windows authentication clears the SQL credentials, so
			    // GetConnectionString and a later switch back start from empty fields.
			    this.sqlAccountName.Enabled = false;
			    this.sqlPassword.Enabled = false;
			    this.sqlAccountName.Text = "";
			    this.sqlPassword.Text = "";
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting windowsAuthenticationOption_CheckedChanged");
            }
		}

		/// <summary>
		/// Static because it uses no form state. The script comes from a manifest resource in the
		/// assembly of EVTADOR.Support.AppUtility and is copied byte for byte. FileMode.Create
		/// overwrites an existing file. Exceptions propagate to saveDatabaseCreationScript_Click.
		/// </summary>
		private static void WriteSqlScript( string filename )
		{
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering WriteSqlScript");
            try
            {
			    // Creates the target folder when the chosen path names one that does not exist. A
			    // bare file name has an empty directory part and is skipped.
			    string path = Path.GetDirectoryName(filename);
			    if (path != null && path.Length > 0 && !Directory.Exists( path ))
			    {
				    Directory.CreateDirectory( path );
			    }

			    FileStream fileStream = null;
			    BinaryWriter writer = null;

			    try
			    {
				    string resourcePath = LOGGING_DATABASE_SQL_RESOURCE_PATH;
				    System.IO.Stream stream = Assembly.GetAssembly(typeof(EVTADOR.Support.AppUtility)).GetManifestResourceStream( resourcePath );
				    // The buffer is sized from the resource stream's Length, and the whole
				    // resource is read with a single Read call.
				    byte [] data = new byte[stream.Length];
				    stream.Read(data, 0, (int)stream.Length );
				    stream.Close();
				    fileStream = new FileStream( filename, FileMode.Create );
				    writer = new BinaryWriter( fileStream );
				    writer.Write( data );
			    }
			    finally
			    {
				    // The writer is closed before the file stream it wraps, and each is closed
				    // only if it was created before a failure.
				    if( writer != null )
				    {
					    writer.Close();
				    }
				    if( fileStream != null )
				    {
					    fileStream.Close();
				    }
			    }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting WriteSqlScript");
            }
		}
		#endregion


		#region Windows Form Designer generated code
        /// <summary>
        /// Static and named after the declaring type by reflection, so the static WriteSqlScript
        /// can log through it as well.
        /// </summary>
        private readonly static log4net.ILog m_logger = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);


		/// <summary>
		/// Supplied by the caller and never replaced. LoadData reads from it and Save writes to it
		/// and persists it.
		/// </summary>
		private readonly IiQubeErrorLoggingSettings m_loggingSettings;

		private RegularExpressionValidator regexFromAddress;
		private RegularExpressionValidator regexToAddress;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.ImageList imageList;
		private EVTADOR.Windows.Forms.SeparatorLine separatorLine1;
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox emailServer;
		private System.Windows.Forms.TextBox fromAddress;
		private System.Windows.Forms.TextBox toAddress;
		private System.Windows.Forms.TextBox defaultSubject;
		private System.Windows.Forms.ErrorProvider errorProvider;

		private System.Windows.Forms.Label themedLabel1;
		private System.Windows.Forms.Label themedLabel2;
		private System.Windows.Forms.Label themedLabel3;
		private System.Windows.Forms.Label themedLabel4;
		private System.Windows.Forms.Label themedLabel5;
		private System.Windows.Forms.Button logFileSaveAs;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.TextBox fileLogPath;
		private System.Windows.Forms.Label themedLabel6;
		private System.Windows.Forms.RadioButton windowsAuthenticationOption;
		private System.Windows.Forms.RadioButton sqlServerAuthentication;
		private System.Windows.Forms.Label themedLabel7;
		private System.Windows.Forms.Label themedLabel8;
		private System.Windows.Forms.TextBox databaseServer;
		private System.Windows.Forms.TextBox sqlAccountName;
		private System.Windows.Forms.TextBox sqlPassword;
		private System.Windows.Forms.Button testConnection;
		private System.Windows.Forms.Button saveDatabaseCreationScript;
		private System.Windows.Forms.CheckBox eventLogCheck;
		private System.Windows.Forms.CheckBox databaseCheck;
		private System.Windows.Forms.CheckBox emailCheck;
		private System.Windows.Forms.CheckBox fileLogCheck;
		private System.Windows.Forms.Label label1;
		private CaptionedPanel agentsPanel;
		private CaptionedPanel fileLogPanel;
		private CaptionedPanel emailPanel;
		private CaptionedPanel databasePanel;
		private CaptionedPanel timeoutPanel;
		private System.Windows.Forms.TextBox notificationTimeSpan;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label6;

		/// <summary>
		/// Builds the tree with two top-level nodes, each holding the leaf nodes the constructor
		/// indexes. It also attaches regex validators to the From and To address boxes, where the
		/// To pattern accepts several addresses separated by ';' or ','.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Agents", 1, 1);
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Timeout");
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Logging", new System.Windows.Forms.TreeNode[] {
			treeNode1,
			treeNode2});
			System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("File Log", 4, 4);
			System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Email", 2, 2);
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Database", 3, 3);
			System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Agent Settings", new System.Windows.Forms.TreeNode[] {
			treeNode4,
			treeNode5,
			treeNode6});
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorNotificationConfigurationForm));
			this.cancelButton = new System.Windows.Forms.Button();
			this.saveButton = new System.Windows.Forms.Button();
			this.treeView = new System.Windows.Forms.TreeView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.separatorLine1 = new EVTADOR.Windows.Forms.SeparatorLine();
			this.logFileSaveAs = new System.Windows.Forms.Button();
			this.fileLogPath = new System.Windows.Forms.TextBox();
			this.themedLabel5 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.defaultSubject = new System.Windows.Forms.TextBox();
			this.toAddress = new System.Windows.Forms.TextBox();
			this.fromAddress = new System.Windows.Forms.TextBox();
			this.emailServer = new System.Windows.Forms.TextBox();
			this.themedLabel4 = new System.Windows.Forms.Label();
			this.themedLabel3 = new System.Windows.Forms.Label();
			this.themedLabel2 = new System.Windows.Forms.Label();
			this.themedLabel1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.saveDatabaseCreationScript = new System.Windows.Forms.Button();
			this.testConnection = new System.Windows.Forms.Button();
			this.sqlPassword = new System.Windows.Forms.TextBox();
			this.sqlAccountName = new System.Windows.Forms.TextBox();
			this.themedLabel8 = new System.Windows.Forms.Label();
			this.themedLabel7 = new System.Windows.Forms.Label();
			this.sqlServerAuthentication = new System.Windows.Forms.RadioButton();
			this.windowsAuthenticationOption = new System.Windows.Forms.RadioButton();
			this.databaseServer = new System.Windows.Forms.TextBox();
			this.themedLabel6 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.regexFromAddress = new EVTADOR.Windows.Forms.Validation.RegularExpressionValidator();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.regexToAddress = new EVTADOR.Windows.Forms.Validation.RegularExpressionValidator();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.agentsPanel = new EVTADOR.Windows.Forms.CaptionedPanel();
			this.databaseCheck = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.emailCheck = new System.Windows.Forms.CheckBox();
			this.fileLogCheck = new System.Windows.Forms.CheckBox();
			this.eventLogCheck = new System.Windows.Forms.CheckBox();
			this.fileLogPanel = new EVTADOR.Windows.Forms.CaptionedPanel();
			this.emailPanel = new EVTADOR.Windows.Forms.CaptionedPanel();
			this.databasePanel = new EVTADOR.Windows.Forms.CaptionedPanel();
			this.timeoutPanel = new EVTADOR.Windows.Forms.CaptionedPanel();
			this.label3 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.notificationTimeSpan = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.regexFromAddress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.regexToAddress)).BeginInit();
			this.agentsPanel.SuspendLayout();
			this.fileLogPanel.SuspendLayout();
			this.emailPanel.SuspendLayout();
			this.databasePanel.SuspendLayout();
			this.timeoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(424, 328);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(72, 24);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// saveButton
			// 
			this.saveButton.Location = new System.Drawing.Point(344, 328);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(72, 24);
			this.saveButton.TabIndex = 3;
			this.saveButton.Text = "Save";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// treeView
			// 
			this.treeView.HideSelection = false;
			this.treeView.ImageIndex = 0;
			this.treeView.ImageList = this.imageList;
			this.treeView.Location = new System.Drawing.Point(8, 8);
			this.treeView.Name = "treeView";
			treeNode1.ImageIndex = 1;
			treeNode1.Name = "";
			treeNode1.SelectedImageIndex = 1;
			treeNode1.Text = "Agents";
			treeNode2.ImageIndex = 5;
			treeNode2.Name = "Node0";
			treeNode2.Text = "Timeout";
			treeNode3.Name = "";
			treeNode3.Text = "Logging";
			treeNode4.ImageIndex = 4;
			treeNode4.Name = "";
			treeNode4.SelectedImageIndex = 4;
			treeNode4.Text = "File Log";
			treeNode5.ImageIndex = 2;
			treeNode5.Name = "";
			treeNode5.SelectedImageIndex = 2;
			treeNode5.Text = "Email";
			treeNode6.ImageIndex = 3;
			treeNode6.Name = "";
			treeNode6.SelectedImageIndex = 3;
			treeNode6.Text = "Database";
			treeNode7.Name = "";
			treeNode7.Text = "Agent Settings";
			this.treeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
			treeNode3,
			treeNode7});
			this.treeView.Scrollable = false;
			this.treeView.SelectedImageIndex = 0;
			this.treeView.ShowLines = false;
			this.treeView.Size = new System.Drawing.Size(128, 304);
			this.treeView.TabIndex = 5;
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Magenta;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "timer_16.png");
			// 
			// separatorLine1
			// 
			this.separatorLine1.BackColor = System.Drawing.Color.Transparent;
			this.separatorLine1.Location = new System.Drawing.Point(8, 320);
			this.separatorLine1.Name = "separatorLine1";
			this.separatorLine1.Size = new System.Drawing.Size(488, 8);
			this.separatorLine1.TabIndex = 6;
			this.separatorLine1.UseThemes = true;
			// 
			// logFileSaveAs
			// 
			this.logFileSaveAs.Location = new System.Drawing.Point(232, 96);
			this.logFileSaveAs.Name = "logFileSaveAs";
			this.logFileSaveAs.Size = new System.Drawing.Size(24, 24);
			this.logFileSaveAs.TabIndex = 7;
			this.logFileSaveAs.Text = "...";
			this.logFileSaveAs.Click += new System.EventHandler(this.logFileSaveAs_Click);
			// 
			// fileLogPath
			// 
			this.fileLogPath.Location = new System.Drawing.Point(32, 96);
			this.fileLogPath.Name = "fileLogPath";
			this.fileLogPath.Size = new System.Drawing.Size(200, 21);
			this.fileLogPath.TabIndex = 6;
			// 
			// themedLabel5
			// 
			this.themedLabel5.Location = new System.Drawing.Point(24, 80);
			this.themedLabel5.Name = "themedLabel5";
			this.themedLabel5.Size = new System.Drawing.Size(200, 16);
			this.themedLabel5.TabIndex = 5;
			this.themedLabel5.Text = "Log File Path";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(8, 40);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(296, 32);
			this.label5.TabIndex = 4;
			this.label5.Text = "Enter the File Log Agent settings.";
			// 
			// defaultSubject
			// 
			this.defaultSubject.Location = new System.Drawing.Point(32, 240);
			this.defaultSubject.Name = "defaultSubject";
			this.defaultSubject.Size = new System.Drawing.Size(200, 21);
			this.defaultSubject.TabIndex = 9;
			// 
			// toAddress
			// 
			this.toAddress.Location = new System.Drawing.Point(32, 192);
			this.toAddress.Name = "toAddress";
			this.toAddress.Size = new System.Drawing.Size(200, 21);
			this.toAddress.TabIndex = 7;
			// 
			// fromAddress
			// 
			this.fromAddress.Location = new System.Drawing.Point(32, 144);
			this.fromAddress.Name = "fromAddress";
			this.fromAddress.Size = new System.Drawing.Size(200, 21);
			this.fromAddress.TabIndex = 5;
			// 
			// emailServer
			// 
			this.emailServer.Location = new System.Drawing.Point(32, 96);
			this.emailServer.Name = "emailServer";
			this.emailServer.Size = new System.Drawing.Size(200, 21);
			this.emailServer.TabIndex = 3;
			// 
			// themedLabel4
			// 
			this.themedLabel4.Location = new System.Drawing.Point(32, 224);
			this.themedLabel4.Name = "themedLabel4";
			this.themedLabel4.Size = new System.Drawing.Size(200, 16);
			this.themedLabel4.TabIndex = 8;
			this.themedLabel4.Text = "Default Message Subject";
			// 
			// themedLabel3
			// 
			this.themedLabel3.Location = new System.Drawing.Point(32, 176);
			this.themedLabel3.Name = "themedLabel3";
			this.themedLabel3.Size = new System.Drawing.Size(272, 16);
			this.themedLabel3.TabIndex = 6;
			this.themedLabel3.Text = "Recipient Addresses (seperate with a semi-colon)";
			// 
			// themedLabel2
			// 
			this.themedLabel2.Location = new System.Drawing.Point(32, 128);
			this.themedLabel2.Name = "themedLabel2";
			this.themedLabel2.Size = new System.Drawing.Size(200, 16);
			this.themedLabel2.TabIndex = 4;
			this.themedLabel2.Text = "From Address";
			// 
			// themedLabel1
			// 
			this.themedLabel1.Location = new System.Drawing.Point(32, 80);
			this.themedLabel1.Name = "themedLabel1";
			this.themedLabel1.Size = new System.Drawing.Size(200, 16);
			this.themedLabel1.TabIndex = 2;
			this.themedLabel1.Text = "Email Server Name or Address";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(16, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(296, 32);
			this.label2.TabIndex = 1;
			this.label2.Text = "Enter the Email Agent settings.";
			// 
			// saveDatabaseCreationScript
			// 
			this.saveDatabaseCreationScript.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.saveDatabaseCreationScript.Location = new System.Drawing.Point(208, 248);
			this.saveDatabaseCreationScript.Name = "saveDatabaseCreationScript";
			this.saveDatabaseCreationScript.Size = new System.Drawing.Size(128, 40);
			this.saveDatabaseCreationScript.TabIndex = 16;
			this.saveDatabaseCreationScript.Text = "Save Database Creation Script";
			this.saveDatabaseCreationScript.Click += new System.EventHandler(this.saveDatabaseCreationScript_Click);
			// 
			// testConnection
			// 
			this.testConnection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.testConnection.Location = new System.Drawing.Point(16, 248);
			this.testConnection.Name = "testConnection";
			this.testConnection.Size = new System.Drawing.Size(128, 40);
			this.testConnection.TabIndex = 15;
			this.testConnection.Text = "Test Connection";
			this.testConnection.Click += new System.EventHandler(this.testConnection_Click);
			// 
			// sqlPassword
			// 
			this.sqlPassword.Enabled = false;
			this.sqlPassword.Location = new System.Drawing.Point(208, 200);
			this.sqlPassword.Name = "sqlPassword";
			this.sqlPassword.PasswordChar = '*';
			this.sqlPassword.Size = new System.Drawing.Size(120, 21);
			this.sqlPassword.TabIndex = 14;
			// 
			// sqlAccountName
			// 
			this.sqlAccountName.Enabled = false;
			this.sqlAccountName.Location = new System.Drawing.Point(64, 200);
			this.sqlAccountName.Name = "sqlAccountName";
			this.sqlAccountName.Size = new System.Drawing.Size(120, 21);
			this.sqlAccountName.TabIndex = 13;
			// 
			// themedLabel8
			// 
			this.themedLabel8.Location = new System.Drawing.Point(208, 176);
			this.themedLabel8.Name = "themedLabel8";
			this.themedLabel8.Size = new System.Drawing.Size(120, 16);
			this.themedLabel8.TabIndex = 12;
			this.themedLabel8.Text = "Password";
			// 
			// themedLabel7
			// 
			this.themedLabel7.Location = new System.Drawing.Point(64, 176);
			this.themedLabel7.Name = "themedLabel7";
			this.themedLabel7.Size = new System.Drawing.Size(120, 16);
			this.themedLabel7.TabIndex = 11;
			this.themedLabel7.Text = "Account Name";
			// 
			// sqlServerAuthentication
			// 
			this.sqlServerAuthentication.Location = new System.Drawing.Point(32, 152);
			this.sqlServerAuthentication.Name = "sqlServerAuthentication";
			this.sqlServerAuthentication.Size = new System.Drawing.Size(144, 16);
			this.sqlServerAuthentication.TabIndex = 10;
			this.sqlServerAuthentication.Text = "SQL Server Authentication";
			this.sqlServerAuthentication.CheckedChanged += new System.EventHandler(this.sqlServerAuthentication_CheckedChanged);
			// 
			// windowsAuthenticationOption
			// 
			this.windowsAuthenticationOption.Checked = true;
			this.windowsAuthenticationOption.Location = new System.Drawing.Point(32, 128);
			this.windowsAuthenticationOption.Name = "windowsAuthenticationOption";
			this.windowsAuthenticationOption.Size = new System.Drawing.Size(144, 16);
			this.windowsAuthenticationOption.TabIndex = 9;
			this.windowsAuthenticationOption.TabStop = true;
			this.windowsAuthenticationOption.Text = "Windows Authentication";
			this.windowsAuthenticationOption.CheckedChanged += new System.EventHandler(this.windowsAuthenticationOption_CheckedChanged);
			// 
			// databaseServer
			// 
			this.databaseServer.Location = new System.Drawing.Point(32, 96);
			this.databaseServer.Name = "databaseServer";
			this.databaseServer.Size = new System.Drawing.Size(184, 21);
			this.databaseServer.TabIndex = 8;
			this.databaseServer.Text = "(local)";
			// 
			// themedLabel6
			// 
			this.themedLabel6.Location = new System.Drawing.Point(32, 80);
			this.themedLabel6.Name = "themedLabel6";
			this.themedLabel6.Size = new System.Drawing.Size(184, 16);
			this.themedLabel6.TabIndex = 7;
			this.themedLabel6.Text = "Database Server Name";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(16, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(296, 32);
			this.label4.TabIndex = 3;
			this.label4.Text = "Enter the Database Agent settings.";
			// 
			// regexFromAddress
			// 
			this.regexFromAddress.ControlToValidate = this.fromAddress;
			this.regexFromAddress.ErrorMessage = "The address is improperly formatted.";
			this.regexFromAddress.ErrorProvider = this.errorProvider;
			this.regexFromAddress.Icon = ((System.Drawing.Icon)(resources.GetObject("regexFromAddress.Icon")));
			this.regexFromAddress.ValidationExpression = @"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*@(([0-9a-zA-Z])+([-\w]*[0-9a-zA-Z])*\.)+[a-zA-Z]{2,9})$";
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// regexToAddress
			// 
			this.regexToAddress.ControlToValidate = this.toAddress;
			this.regexToAddress.ErrorMessage = "The address is improperly formatted.";
			this.regexToAddress.ErrorProvider = this.errorProvider;
			this.regexToAddress.Icon = ((System.Drawing.Icon)(resources.GetObject("regexToAddress.Icon")));
			this.regexToAddress.ValidationExpression = @"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*@(([0-9a-zA-Z])+([-\w]*[0-9a-zA-Z])*\.)+[a-zA-Z]{2,9})+([;,]([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*@(([0-9a-zA-Z])+([-\w]*[0-9a-zA-Z])*\.)+[a-zA-Z]{2,9}))*$";
			// 
			// agentsPanel
			// 
			this.agentsPanel.CaptionFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.agentsPanel.CaptionForeColor = System.Drawing.Color.White;
			this.agentsPanel.CaptionText = "Agents";
			this.agentsPanel.Controls.Add(this.databaseCheck);
			this.agentsPanel.Controls.Add(this.label1);
			this.agentsPanel.Controls.Add(this.emailCheck);
			this.agentsPanel.Controls.Add(this.fileLogCheck);
			this.agentsPanel.Controls.Add(this.eventLogCheck);
			this.agentsPanel.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.agentsPanel.EnableGradient = true;
			this.agentsPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.agentsPanel.LeftColor = System.Drawing.SystemColors.Window;
			this.agentsPanel.Location = new System.Drawing.Point(144, 8);
			this.agentsPanel.Name = "agentsPanel";
			this.agentsPanel.Padding = new System.Windows.Forms.Padding(1);
			this.agentsPanel.RightColor = System.Drawing.SystemColors.Control;
			this.agentsPanel.Size = new System.Drawing.Size(352, 304);
			this.agentsPanel.TabIndex = 12;
			// 
			// databaseCheck
			// 
			this.databaseCheck.Location = new System.Drawing.Point(32, 152);
			this.databaseCheck.Name = "databaseCheck";
			this.databaseCheck.Size = new System.Drawing.Size(248, 16);
			this.databaseCheck.TabIndex = 8;
			this.databaseCheck.Text = "Database (Sql Server 2000 or MSDE 2000)";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(296, 32);
			this.label1.TabIndex = 5;
			this.label1.Text = "Place a checkmark in the box to enable an iQUBE2 logging agent.";
			// 
			// emailCheck
			// 
			this.emailCheck.Location = new System.Drawing.Point(32, 120);
			this.emailCheck.Name = "emailCheck";
			this.emailCheck.Size = new System.Drawing.Size(216, 16);
			this.emailCheck.TabIndex = 7;
			this.emailCheck.Text = "Email (SMTP)";
			// 
			// fileLogCheck
			// 
			this.fileLogCheck.Location = new System.Drawing.Point(32, 88);
			this.fileLogCheck.Name = "fileLogCheck";
			this.fileLogCheck.Size = new System.Drawing.Size(216, 16);
			this.fileLogCheck.TabIndex = 6;
			this.fileLogCheck.Text = "File Log";
			// 
			// eventLogCheck
			// 
			this.eventLogCheck.Location = new System.Drawing.Point(32, 184);
			this.eventLogCheck.Name = "eventLogCheck";
			this.eventLogCheck.Size = new System.Drawing.Size(216, 16);
			this.eventLogCheck.TabIndex = 9;
			this.eventLogCheck.Text = "Event Log (Windows 2000 or XP Only)";
			// 
			// fileLogPanel
			// 
			this.fileLogPanel.CaptionFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fileLogPanel.CaptionForeColor = System.Drawing.Color.White;
			this.fileLogPanel.CaptionText = "File Log";
			this.fileLogPanel.Controls.Add(this.logFileSaveAs);
			this.fileLogPanel.Controls.Add(this.fileLogPath);
			this.fileLogPanel.Controls.Add(this.themedLabel5);
			this.fileLogPanel.Controls.Add(this.label5);
			this.fileLogPanel.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.fileLogPanel.EnableGradient = true;
			this.fileLogPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fileLogPanel.LeftColor = System.Drawing.SystemColors.Window;
			this.fileLogPanel.Location = new System.Drawing.Point(536, 8);
			this.fileLogPanel.Name = "fileLogPanel";
			this.fileLogPanel.Padding = new System.Windows.Forms.Padding(1);
			this.fileLogPanel.RightColor = System.Drawing.SystemColors.Control;
			this.fileLogPanel.Size = new System.Drawing.Size(328, 152);
			this.fileLogPanel.TabIndex = 13;
			// 
			// emailPanel
			// 
			this.emailPanel.CaptionFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.emailPanel.CaptionForeColor = System.Drawing.Color.White;
			this.emailPanel.CaptionText = "Email";
			this.emailPanel.Controls.Add(this.themedLabel4);
			this.emailPanel.Controls.Add(this.themedLabel3);
			this.emailPanel.Controls.Add(this.themedLabel2);
			this.emailPanel.Controls.Add(this.themedLabel1);
			this.emailPanel.Controls.Add(this.label2);
			this.emailPanel.Controls.Add(this.defaultSubject);
			this.emailPanel.Controls.Add(this.toAddress);
			this.emailPanel.Controls.Add(this.fromAddress);
			this.emailPanel.Controls.Add(this.emailServer);
			this.emailPanel.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.emailPanel.EnableGradient = true;
			this.emailPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.emailPanel.LeftColor = System.Drawing.SystemColors.Window;
			this.emailPanel.Location = new System.Drawing.Point(48, 368);
			this.emailPanel.Name = "emailPanel";
			this.emailPanel.Padding = new System.Windows.Forms.Padding(1);
			this.emailPanel.RightColor = System.Drawing.SystemColors.Control;
			this.emailPanel.Size = new System.Drawing.Size(352, 304);
			this.emailPanel.TabIndex = 14;
			// 
			// databasePanel
			// 
			this.databasePanel.CaptionFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.databasePanel.CaptionForeColor = System.Drawing.Color.White;
			this.databasePanel.CaptionText = "Database";
			this.databasePanel.Controls.Add(this.saveDatabaseCreationScript);
			this.databasePanel.Controls.Add(this.sqlAccountName);
			this.databasePanel.Controls.Add(this.themedLabel8);
			this.databasePanel.Controls.Add(this.themedLabel7);
			this.databasePanel.Controls.Add(this.sqlServerAuthentication);
			this.databasePanel.Controls.Add(this.sqlPassword);
			this.databasePanel.Controls.Add(this.windowsAuthenticationOption);
			this.databasePanel.Controls.Add(this.databaseServer);
			this.databasePanel.Controls.Add(this.themedLabel6);
			this.databasePanel.Controls.Add(this.label4);
			this.databasePanel.Controls.Add(this.testConnection);
			this.databasePanel.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.databasePanel.EnableGradient = true;
			this.databasePanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.databasePanel.LeftColor = System.Drawing.SystemColors.Window;
			this.databasePanel.Location = new System.Drawing.Point(520, 176);
			this.databasePanel.Name = "databasePanel";
			this.databasePanel.Padding = new System.Windows.Forms.Padding(1);
			this.databasePanel.RightColor = System.Drawing.SystemColors.Control;
			this.databasePanel.Size = new System.Drawing.Size(352, 304);
			this.databasePanel.TabIndex = 15;
			// 
			// timeoutPanel
			// 
			this.timeoutPanel.CaptionFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.timeoutPanel.CaptionForeColor = System.Drawing.Color.White;
			this.timeoutPanel.CaptionText = "Timeout";
			this.timeoutPanel.Controls.Add(this.label3);
			this.timeoutPanel.Controls.Add(this.label6);
			this.timeoutPanel.Controls.Add(this.notificationTimeSpan);
			this.timeoutPanel.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.timeoutPanel.EnableGradient = true;
			this.timeoutPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.timeoutPanel.LeftColor = System.Drawing.SystemColors.Window;
			this.timeoutPanel.Location = new System.Drawing.Point(440, 403);
			this.timeoutPanel.Name = "timeoutPanel";
			this.timeoutPanel.Padding = new System.Windows.Forms.Padding(1);
			this.timeoutPanel.RightColor = System.Drawing.SystemColors.Control;
			this.timeoutPanel.Size = new System.Drawing.Size(328, 152);
			this.timeoutPanel.TabIndex = 14;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(200, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Notification Time Span (1-600)";
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(8, 40);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(296, 32);
			this.label6.TabIndex = 4;
			this.label6.Text = "Enter the minimum time span in seconds between error notification.";
			// 
			// notificationTimeSpan
			// 
			this.notificationTimeSpan.Location = new System.Drawing.Point(27, 99);
			this.notificationTimeSpan.Name = "notificationTimeSpan";
			this.notificationTimeSpan.Size = new System.Drawing.Size(200, 21);
			this.notificationTimeSpan.TabIndex = 6;
			// 
			// ErrorNotificationConfigurationForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(503, 357);
			this.Controls.Add(this.timeoutPanel);
			this.Controls.Add(this.emailPanel);
			this.Controls.Add(this.databasePanel);
			this.Controls.Add(this.fileLogPanel);
			this.Controls.Add(this.agentsPanel);
			this.Controls.Add(this.separatorLine1);
			this.Controls.Add(this.treeView);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.saveButton);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ErrorNotificationConfigurationForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Error Notification Configuration";
			((System.ComponentModel.ISupportInitialize)(this.regexFromAddress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.regexToAddress)).EndInit();
			this.agentsPanel.ResumeLayout(false);
			this.fileLogPanel.ResumeLayout(false);
			this.fileLogPanel.PerformLayout();
			this.emailPanel.ResumeLayout(false);
			this.emailPanel.PerformLayout();
			this.databasePanel.ResumeLayout(false);
			this.databasePanel.PerformLayout();
			this.timeoutPanel.ResumeLayout(false);
			this.timeoutPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Disposable

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components such as the image list and error provider are released only on an
			// explicit dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region IDialog Members

		/// <summary>
		/// The IDialog members are explicit implementations that forward to the matching Form
		/// members, so callers holding only the interface can drive the dialog.
		/// </summary>
		System.Windows.Forms.DialogResult IDialog.ShowDialog(IWin32Window parent)
		{
			return ShowDialog(parent);
		}

		void IDialog.Close()
		{
			Close();
		}

		void IDialog.Hide()
		{
			Hide();
		}

		void IDialog.Show()
		{
			Show();
		}

		bool IDialog.Visible
		{
			get
			{
				return Visible;
			}
			set
			{
				Visible = value;
			}
		}

		#endregion
	}
}
