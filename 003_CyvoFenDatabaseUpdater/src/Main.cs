/*
 * Drives a Windows Forms tool that applies embedded SQL scripts to application databases. The
 * target comes either from a web.config file (picked in the form or passed on the command line) or
 * from a SQL instance name plus an update type, and either source fills Portal and the two
 * connection strings. DoUpdate then starts a BackgroundWorker whose DoWork checks the server
 * version, builds script resource names from the portal type and runs each script through
 * ExecuteSQL inside one transaction. The worker reaches the form only through delegate fields
 * invoked on the UI thread, and it checks for cancellation between script batches.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.VisualBasic;

namespace CyvoFen.DatabaseUpdater
{
	public partial class Main
	{
		#region THREADS

		// SQL Update
		BackgroundWorker _bwSQLUpdate;
		/// <summary>
		/// The setter unhooks both handlers from the old worker before hooking them to the new one,
		/// so replacing the worker never leaves a handler attached twice; the constructor assigns
		/// it before InitializeComponent.
		/// </summary>
		private BackgroundWorker bwSQLUpdate
		{
			get { return _bwSQLUpdate; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_bwSQLUpdate != null)
				{
					_bwSQLUpdate.RunWorkerCompleted -= bwSQLUpdate_RunWorkerCompleted;
					_bwSQLUpdate.DoWork -= bwSQLUpdate_DoWork;
				}
				_bwSQLUpdate = value;
				if (_bwSQLUpdate != null)
				{
					_bwSQLUpdate.RunWorkerCompleted += bwSQLUpdate_RunWorkerCompleted;
					_bwSQLUpdate.DoWork += bwSQLUpdate_DoWork;
				}
			}
		}
		#endregion
		#region VARIABLES
		// enum of types of Cyvofen Applications(databases)
		private enum PortalType
		{
			/// <summary>
			/// Invalid is listed first, so it is the default value, and DoWork skips all scripts
			/// while Portal holds it.
			/// </summary>
			Invalid,
			Enterprise,
			/// <summary>
			/// Only DoWork sets this value, when an Enterprise server reports a SQL 2000 version;
			/// it then selects the script resources whose names end in EnterpriseSQL2000.sql.
			/// </summary>
			EnterpriseSQL2000,
			Recipe,
			Live_Scoreboard
		}
		private string m_WebConfigPath;
		/// <summary>
		/// Holds the assembly name with a trailing dot, used as the prefix of every embedded
		/// resource name; Main_Load sets it, so any script lookup depends on Load having run.
		/// </summary>
		private string m_ThisAssemblyName;
		private bool m_IsUnattended;
		/// <summary>
		/// Extra SQL read from the postscript argument; when it is not empty, ExecuteSQL appends it
		/// to every script it runs, so it reaches both the portal and the main database.
		/// </summary>
		private string m_PostScript;
		private string PortalConnectionString;
		private string DatabaseConnectionString;
		private PortalType Portal;
		#endregion
		#region DELEGATES
		/// <summary>
		/// These four delegate fields stay null until SetupBackgroundWorker binds them, and each
		/// handler below passes one of them to Invoke.
		/// </summary>
		private UpdateStatusText m_UpdateStatusText;
		private delegate void UpdateStatusText(string Text);
		private UpdateUI m_UpdateUI;
		private delegate void UpdateUI(bool IsEnabled, string ProgressMessage);
		private UpdateProgressBarValues m_UpdateProgressBarValues;
		private delegate void UpdateProgressBarValues(int maxValue, int currentValue);
		private UpdateProgressBarStep m_UpdateProgressBarStep;
		private delegate void UpdateProgressBarStep();
		/// <summary>
		/// Shared step counter: ExecuteSQL resets it on the worker thread and DoProgressBarStep
		/// advances it on the UI thread.
		/// </summary>
		private int m_CurrentCount;
		#endregion

		#region EVENT HANDLERS
		// Set's the thread event handlers
		private void SetupBackgroundWorker()
		{
			// Binding the delegates here is what the worker's Invoke calls rely on; Main_Load and
			// DoUpdate both call this before any update starts.
			bwSQLUpdate.WorkerSupportsCancellation = true;
			m_UpdateStatusText = SetMessageStatus;
			m_UpdateUI = SetUIStatus;
			m_UpdateProgressBarValues = UpdateProgressBar;
			m_UpdateProgressBarStep = DoProgressBarStep;
		}
		// status messages to text box
		private void UpdateStatusTextHandler(string message)
		{
			if (!Disposing) {
				// Invoke blocks the worker until the UI thread has run the delegate, so status
				// lines appear in the order they are written.
				Invoke(m_UpdateStatusText, message);
			}
		}
		// UI event handler
		private void UpdateUIHandler(bool IsEnabled, string ProgressMessage)
		{
			if (!Disposing && !bwSQLUpdate.CancellationPending) {
				// Once a cancel is requested, UI state changes from the worker are dropped,
				// leaving the Cancel state in place until the run completes.
				Invoke(m_UpdateUI, IsEnabled, ProgressMessage);
			}
		}
		// update progress bar min and max
		private void UpdateProgressBarValuesHandler(int maxValue, int currentValue)
		{
			if (!Disposing && !bwSQLUpdate.CancellationPending) {
				Invoke(m_UpdateProgressBarValues, maxValue, currentValue);
				// Also shows the wait cursor while progress is being reported.
				if (Cursor.Current != Cursors.WaitCursor) {
					Cursor.Current = Cursors.WaitCursor;
				}
			}
		}
		private void SetMessageStatus(string Text)
		{
			// Each message goes on a new line, and the caret is moved to the end so the box
			// scrolls to the latest entry.
			txtStatus.Text += Environment.NewLine + Text;
			txtStatus.SelectionStart = txtStatus.TextLength;
			txtStatus.ScrollToCaret();
		}
		private void SetUIStatus(bool isEnabled, string ProgressLabelText)
		{
			// If operation is complete, allow user to continue
			if (isEnabled) {
				Cursor.Current = Cursors.Default;
				btnUpdate.Enabled = true;
				btnExit.Text = "&Exit";
				btnSaveLog.Visible = true;
				btnSaveLog.Enabled = true;
				btnBrowse.Enabled = true;
			}
			else {
				Cursor.Current = Cursors.WaitCursor;
				btnUpdate.Enabled = false;
				btnExit.Text = "&Cancel";
				btnSaveLog.Enabled = false;
				btnBrowse.Enabled = false;
			}
			lblCodePart.Text = ProgressLabelText;
		}
		private void UpdateProgressBar(int maxValue, int currentValue)
		{
			prgSQL.Minimum = 0;
			prgSQL.Maximum = maxValue;
			// The bar value is clamped to the new maximum, so currentValue 120 against maxValue
			// 100 shows 100.
			if (currentValue <= maxValue) {
				prgSQL.Value = currentValue;
			}
			else {
				prgSQL.Value = maxValue;
			}
		}
		private void DoProgressBarStep()
		{
			// The count is shown before it is incremented: after a reset to 0, the first step
			// shows 0, the second 1, and so on, clamped to the maximum.
			if (m_CurrentCount <= prgSQL.Maximum) {
				prgSQL.Value = m_CurrentCount;
			}
			else {
				prgSQL.Value = prgSQL.Maximum;
			}
			m_CurrentCount += 1;
		}
		private void bwSQLUpdate_DoWork(object sender, DoWorkEventArgs e)
		{
			// determine what type of database this is
			UpdateUIHandler(false, "Loading database connection strings...");
			UpdateProgressBarValuesHandler(100, 0);

			// With no connection string from either source, the run is marked Invalid, and only
			// the status message is written.
			if (PortalConnectionString == string.Empty & DatabaseConnectionString == string.Empty) {
				Portal = PortalType.Invalid;
				UpdateStatusTextHandler(Environment.NewLine + "INVALID OR UNRECOGNIZED PORTAL. Unable to complete update.");
			}

			if (Portal != PortalType.Invalid) {
				UpdateUIHandler(false, "Updating " + Portal + " Databases");
				// Live_Scoreboard never has a portal connection string, so for that type only the
				// database script runs.
				if (!bwSQLUpdate.CancellationPending && PortalConnectionString.Trim() != string.Empty) {
					// The Enterprise portal script is swapped for its SQL 2000 variant when the
					// server version check returns 2000.
					if (Portal == PortalType.Enterprise && CheckSQLVersion(PortalConnectionString) == 2000) {
						UpdateStatusTextHandler(Environment.NewLine + "SQL 2000 mode" + Environment.NewLine);
						Portal = PortalType.EnterpriseSQL2000;
					}
					// Example resource name: with assembly name Updater and Portal Recipe, this
					// runs Updater.Portal.Recipe.sql.
					UpdateStatusTextHandler(Environment.NewLine + "STARTING " + Portal.ToString().ToUpper() + " PORTAL UPDATE" + Environment.NewLine + MaskPassword(PortalConnectionString));
					ExecuteSQL(PortalConnectionString, m_ThisAssemblyName + "Portal." + Portal + ".sql");
				}
				if (!bwSQLUpdate.CancellationPending && DatabaseConnectionString.Trim() != string.Empty) {
					// The version is checked again for the database connection, since it may point
					// at a different server; the result can switch Portal back to Enterprise.
					if (Portal == PortalType.Enterprise || Portal == PortalType.EnterpriseSQL2000) {
						if (CheckSQLVersion(DatabaseConnectionString) == 2000) {
							UpdateStatusTextHandler(Environment.NewLine + "SQL 2000 mode" + Environment.NewLine);
							Portal = PortalType.EnterpriseSQL2000;
						}
						else {
							Portal = PortalType.Enterprise;
						}
					}
					UpdateStatusTextHandler(Environment.NewLine + "STARTING CYVOFEN " + Portal.ToString().ToUpper() + " UPDATE" + Environment.NewLine + MaskPassword(DatabaseConnectionString));
					// Example: Portal Enterprise runs the resource named with the
					// CyvoFen.Enterprise.sql suffix.
					ExecuteSQL(DatabaseConnectionString, m_ThisAssemblyName + "CyvoFen." + Portal + ".sql");
				}
				UpdateProgressBarValuesHandler(100, 100);
			}
			// Setting Cancel makes RunWorkerCompleted see e.Cancelled; exceptions thrown in
			// DoWork, such as a failed connection open, arrive there as e.Error.
			e.Cancel = bwSQLUpdate.CancellationPending;
		}
		private void bwSQLUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			UpdateUIHandler(true, "");
			string UpdateStatus = "UPDATE COMPLETE";
			if (e.Cancelled)
				UpdateStatus = "UPDATE CANCELLED";
			// Error is checked after Cancelled, so a failure message takes priority over the
			// cancelled one.
			if (e.Error != null)
				UpdateStatus = "UPDATE FAILED: " + e.Error.Message;
			UpdateStatusTextHandler(Environment.NewLine + Environment.NewLine + "==================================="
				+ Environment.NewLine + UpdateStatus + Environment.NewLine
				+ "===================================");
			// In unattended mode the form closes once the result is logged, which ends the
			// application.
			if (m_IsUnattended) {
				Close();
			}
		}
		// Load Events
		private void Main_Load(object sender, System.EventArgs e)
		{
			// The first element is the program path, so the arguments are processed only when more
			// than one element is present.
			string[] args = System.Environment.GetCommandLineArgs();
			SetupBackgroundWorker();
			m_ThisAssemblyName = Assembly.GetExecutingAssembly().GetName().Name + ".";
			// The status box starts with the embedded UpdaterDescription.txt text.
			txtStatus.Text = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(m_ThisAssemblyName + "UpdaterDescription.txt")).ReadToEnd();
			// process any command line args
			if (args.Length > 1) {
				RunWithCommandArgs(args);
			}
		}
		#endregion
		#region METHODS
		// process an unattended upgrade using the command line args
		private void RunWithCommandArgs(string[] args)
		{
			string CommandArgsString = null;
			bool IsHelpArg = false;

			// argument variables
			string _WebConfigFile = String.Empty;

			// All arguments are joined and then split on '/', so each switch and its value come
			// out as one piece. Example: "app.exe /updatetype portal /sqlinstance SRV" gives
			// "app.exe ", "updatetype portal " and "sqlinstance SRV", and the first piece matches
			// no case.
			CommandArgsString = string.Join(" ", args);

			string[] CommandArgs = CommandArgsString.Split('/');

			string SQLInstanceName = String.Empty;
			PortalType UpdateType = PortalType.Invalid;
			string[] ArgWords = null;
			string _PostScriptPath = null;
			foreach (string arg in CommandArgs) {
				ArgWords = arg.Split(' ');
				switch (ArgWords[0].ToLower()) {
					case "unattended":
						m_IsUnattended = true;
						break;
					case "webconfig":
						if (ArgWords.Length >= 2) {
							// The value may contain spaces: every word after the switch is joined
							// again, quotes are removed and the ends are trimmed.
							_WebConfigFile = string.Join(" ", ArgWords, 1, ArgWords.Length - 1).Replace("\"", "").Trim();
							if (ValidateWebConfigFile(_WebConfigFile)) {
								txtPortalPath.Text = _WebConfigFile;
							}
							else {
								// An invalid web.config turns unattended mode off, so the form
								// stays open and the user can browse for a file.
								m_IsUnattended = false;
								_WebConfigFile = String.Empty;
							}
						}
						break;
					case "sqlinstance":
						if (ArgWords.Length >= 2) {
							SQLInstanceName = string.Join(" ", ArgWords, 1, ArgWords.Length - 1).Replace("\"", "").Trim();
						}
						break;
					case "updatetype":
						// Only portal, live and recipe are recognised; any other value leaves the
						// update type Invalid.
						string updatetype = ArgWords.Length >= 2 ? ArgWords[1].ToLower() : string.Empty;
						if (updatetype == "portal") {
							UpdateType = PortalType.Enterprise;
						}
						else if (updatetype == "live") {
							UpdateType = PortalType.Live_Scoreboard;
						}
						else if (updatetype == "recipe") {
							UpdateType = PortalType.Recipe;
						}
						break;
					case "postscript":
						// Without a path, postscript.sql is looked for relative to the working
						// directory; a missing file is silently ignored.
						_PostScriptPath = "postscript.sql";
						if (ArgWords.Length >= 2) {
							_PostScriptPath = string.Join(" ", ArgWords, 1, ArgWords.Length - 1).Replace("\"", "").Trim();
						}
						if (_PostScriptPath != string.Empty && File.Exists(_PostScriptPath)) {
							m_PostScript = File.ReadAllText(_PostScriptPath).Trim();
						}
						break;
					case "help":
					case "?":
						// Help replaces the description with Help.txt, hides the update controls
						// and blocks an unattended run.
						IsHelpArg = true;
						Label1.Text = "CyvoFen Database Updater Help";
						txtStatus.Text = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(m_ThisAssemblyName + "Help.txt")).ReadToEnd();
						txtStatus.SelectionStart = txtStatus.TextLength;
						btnUpdate.Visible = false;
						btnBrowse.Visible = false;
						txtPortalPath.Visible = false;
						btnExit.Focus();
						break;
				}
			}
			// web config overrides sql instance and update type
			if (_WebConfigFile != string.Empty) {
				SQLInstanceName = string.Empty;
				UpdateType = PortalType.Invalid;
			}
			else {
				Portal = UpdateType;
				// Both values are needed to build trusted-connection strings; otherwise the
				// strings stay empty and DoUpdate reports that the type cannot be determined.
				if (Portal != PortalType.Invalid && SQLInstanceName != string.Empty) {
					PortalConnectionString = SetPortalConnectionString(SQLInstanceName, UpdateType);
					DatabaseConnectionString = SetDataBaseConnectionString(SQLInstanceName, UpdateType);
				}
			}

			if (m_IsUnattended & !IsHelpArg) {
				// Removing the control box and disabling Exit keeps an unattended run from being
				// closed partway; DoUpdate enables Exit again only if it cannot start.
				ControlBox = false;
				btnExit.Enabled = false;
				DoUpdate(_WebConfigFile);
			}
		}
		// Browse web.config
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			if (dlgOpenFile.ShowDialog() == DialogResult.OK) {
				// The name is checked again after the dialog returns, comparing
				// case-insensitively, because the dialog can return a file that does not match its
				// filter.
				if (Path.GetFileName(dlgOpenFile.FileName).ToLower() == "web.config") {
					txtPortalPath.Text = dlgOpenFile.FileName;
				}
				else {
					MessageBox.Show("You must select a web.config file", "CyvoFen Database Updater", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		// perform the update
		private void btnUpdate_Click(object sender, EventArgs e)
		{
			string WebConfigFile = txtPortalPath.Text;
			// Browse stays disabled from here until SetUIStatus re-enables it at completion, or
			// DoUpdate re-enables it when it cannot start.
			btnBrowse.Enabled = false;
			DoUpdate(WebConfigFile);
		}
		// exit app
		private void btnExit_Click(object sender, EventArgs e)
		{
			if (bwSQLUpdate.IsBusy) {
				if (MessageBox.Show("Are you sure you want to cancel process?", "Exit CyvoFen Database Updater", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					UpdateStatusTextHandler(Environment.NewLine + "::: CANCELLING...");
					bwSQLUpdate.CancelAsync();
				}
			}
			else {
				if (MessageBox.Show("Are you sure you want to exit?", "Exit CyvoFen Database Updater", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					Close();
				}
			}
		}

		// save logs
		private void btnSaveLog_Click(object sender, System.EventArgs e)
		{
			using (SaveFileDialog dlgSave = new SaveFileDialog()) {
				dlgSave.Filter = "Log Files (*.log)|*.log";
				if (dlgSave.ShowDialog() == DialogResult.OK) {
					// The trimmed status text is written to the chosen file, replacing any
					// existing content.
					File.WriteAllText(dlgSave.FileName, txtStatus.Text.Trim());
				}
			}
		}
		private bool ValidateWebConfigFile(string filename)
		{
			bool result = false;
			// Both conditions are required: the file name must be web.config in any letter case,
			// and the file must exist.
			if (Path.GetFileName(filename).ToLower() == "web.config" & File.Exists(filename)) {
				result = true;
			}
			return result;
		}
		private void DoUpdate(string WebConfigPath)
		{
			bool startUpdate = false;
			string failReason = string.Empty;

			// An empty path means the connection strings must already have come from the
			// command-line instance and type.
			if (WebConfigPath == string.Empty) {
				// If WebConfigPath is not defined, check to see if the other 
				// Connection String info has been defined
				if ((DatabaseConnectionString != string.Empty) & (Portal != PortalType.Invalid)) {
					startUpdate = true;
				}
				else {
					failReason = "Unable to determine database type. Please check your command line parameters.";
				}
			}
			else {
				if (ValidateWebConfigFile(WebConfigPath)) {
					Cursor.Current = Cursors.WaitCursor;
					m_WebConfigPath = WebConfigPath;
					XmlDocument webconfig = new XmlDocument();
					// The portal type is detected first, and both connection strings are then read
					// from the same document according to that type.
					webconfig.Load(WebConfigPath);
					Portal = GetPortalType(webconfig);
					PortalConnectionString = SetPortalConnectionString(webconfig, Portal);
					DatabaseConnectionString = SetDataBaseConnectionString(webconfig, Portal);
					startUpdate = true;
				}
				else {
					failReason = "CyvoFen Portal web.config file not found. Please select the virtual directory that contains the CyvoFen Enterprise Portal.";
				}
			}
			if (startUpdate) {
				SetupBackgroundWorker();
				m_WebConfigPath = WebConfigPath;
				// RunWorkerAsync hands work to bwSQLUpdate_DoWork on a pool thread, and this
				// method returns at once.
				bwSQLUpdate.RunWorkerAsync();
			}
			else {
				MessageBox.Show("Unable to execute. " + failReason, "CyvoFen Database Updater", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Exit and Browse are re-enabled here because unattended mode or the Update button
				// may have disabled them.
				btnExit.Enabled = true;
				btnBrowse.Enabled = true;
				return;
			}
		}
		// check SQL Server version
		private int CheckSQLVersion(string connectionString)
		{
			string SqlVersion = string.Empty;
			using (SqlConnection cn = new SqlConnection(connectionString)) {
				cn.Open();
				using (SqlCommand cmd = cn.CreateCommand()) {
					cmd.Connection = cn;
					cmd.CommandText = "SELECT serverproperty('productversion')";
					cmd.CommandType = CommandType.Text;
					try {
						SqlVersion = cmd.ExecuteScalar().ToString();
					}
					catch (Exception ex) {
						// A failed query is only logged, which leaves the version string empty; it
						// then counts as 2005.
						UpdateStatusTextHandler("ERROR: " + ex.ToString());
					}
				}
				cn.Close();
				cn.Dispose();
			}
			// The major version number begins the product version string, so "8.00.2039" returns
			// 2000 and "9.00.1399" returns 2005.
			if (SqlVersion.StartsWith("8")) {
				return 2000;
			}
			else {
				return 2005;
			}
		}
		private void ExecuteSQL(string connectionString, string scriptNameFromRescources)
		{
			using (SqlConnection conn = new SqlConnection(connectionString)) {
				//Read Script file And put into ScriptCollection
				string sqlScriptAll = null;
				// Multiline makes ^ match at every line start, so the script is split at each line
				// beginning with GO, in any case. Example: "A\nGO\nB" splits into "A\n" and "\nB".
				Regex regex = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
				string[] sqlScripts;
				sqlScriptAll = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(scriptNameFromRescources)).ReadToEnd();
				if (m_PostScript != string.Empty) {
					// The post script is wrapped in GO lines on both sides so that it always runs
					// as its own batch.
					sqlScriptAll += string.Format("{0}{1}{0}", Environment.NewLine + "GO" + Environment.NewLine, m_PostScript);
				}
				sqlScripts = regex.Split(sqlScriptAll);
				// The progress maximum becomes the number of batches; DoProgressBarStep later
				// moves the bar one batch at a time.
				UpdateProgressBarValuesHandler(sqlScripts.Length, 0);
				m_CurrentCount = 0;
				//Execute Individual Sql Commands
				conn.Open();
				// PRINT output and other informational messages from the server are forwarded to
				// the status log through SQLMessageHandler.
				conn.InfoMessage += SQLMessageHandler;
				using (SqlCommand cmd = conn.CreateCommand()) {

					cmd.Connection = conn;
					try {
						// Every batch shares one transaction, so a cancel rolls back all of them;
						// a batch that raises a SqlException is logged and skipped, and the
						// transaction still commits at the end.
						using (SqlTransaction tran = conn.BeginTransaction()) {
							bool doCommit = true;
							foreach (string sqlscript in sqlScripts) {
								if (!bwSQLUpdate.CancellationPending) {
									cmd.CommandText = sqlscript;
									cmd.CommandTimeout = 600;
									cmd.CommandType = CommandType.Text;
									cmd.Transaction = tran;
									try {
										cmd.ExecuteNonQuery();
									}
									catch (SqlException ex) {
										UpdateStatusTextHandler("ERROR:" + ex.Message);
									}
									Invoke(m_UpdateProgressBarStep);
								}
								else {
									tran.Rollback();
									var cancelledMessage = "---";
									// For the cancel message, the batch about to run is searched
									// for its first line starting with PRINT. Example: "PRINT
									// 'Step 3'" is reported as "STOPPED AT:  'Step 3'".
									string[] ScriptLines = sqlscript.Split('\r');
									foreach (var line in ScriptLines) {
										if (line.Trim().StartsWith("PRINT")) {
											cancelledMessage = line.Trim().Replace("PRINT", "STOPPED AT: ");
											break;
										}
									}
									UpdateStatusTextHandler(string.Format("Process Cancelled.{0}{1}", Environment.NewLine, cancelledMessage));
									UpdateStatusTextHandler("Rolling Back Changes...");
									doCommit = false;
									break;
								}
							}
							if (doCommit) {
								UpdateStatusTextHandler("Committing Changes...");
								tran.Commit();
							}
						}
					}
					catch (Exception ex) {
						// Errors from the transaction itself are logged here and not rethrown, so
						// the worker still reports UPDATE COMPLETE unless cancelled.
						UpdateStatusTextHandler("TRANSACTION ERROR: " + ex.Message);
					}
				}
				conn.Close();
				conn.Dispose();
			}
		}

		private void SQLMessageHandler(object sender, SqlInfoMessageEventArgs e)
		{
			UpdateStatusTextHandler(e.Message);
		}
		// hide the password of a connection string shown in the status log
		private string MaskPassword(string connectionString)
		{
			try {
				// If the string cannot be parsed, an empty string is returned, so nothing from it
				// reaches the log.
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
				if (!string.IsNullOrEmpty(builder.Password)) {
					builder.Password = "*****";
				}
				return builder.ConnectionString;
			}
			catch (ArgumentException) {
				return string.Empty;
			}
		}
		private string SetPortalConnectionString(string InstanceName, PortalType portal)
		{
			// Example: instance SRV\SQLEXPRESS with Enterprise gives "Data
			// Source=SRV\SQLEXPRESS;Initial Catalog=NSPortal;Trusted_Connection=true;";
			// Live_Scoreboard and Invalid give an empty string.
			string dataSourceBase = "Data Source={0};Initial Catalog={1};Trusted_Connection=true;";
			string retval = string.Empty;
			switch (portal) {
				case PortalType.Enterprise:
					retval = string.Format(dataSourceBase, InstanceName, "NSPortal");
					break;
				case PortalType.Recipe:
					retval = string.Format(dataSourceBase, InstanceName, "Recipe.Portal");
					break;
				default:
					retval = string.Empty;
					break;
			}
			return retval;
		}
		private string SetPortalConnectionString(XmlDocument xDoc, PortalType portal)
		{
			string retval = string.Empty;
			switch (portal) {
				case PortalType.Enterprise:
					// Enterprise reads appSettings keys while Recipe reads named connectionStrings
					// entries; the entry must be present, since its attribute is read without a
					// null check.
					retval = xDoc.SelectSingleNode("configuration/appSettings/add[@key='ConnectionString']").Attributes["value"].Value;
					break;
				case PortalType.Recipe:
					retval = xDoc.SelectSingleNode("configuration/connectionStrings/add[@name='Portal']").Attributes["connectionString"].Value;
					break;
				default:
					retval = string.Empty;
					break;
			}
			return retval;
		}
		private string SetDataBaseConnectionString(string InstanceName, PortalType portal)
		{
			// Uses the same format as the portal string, with the catalogs CyvoFen, Recipe.System
			// and CyvoFenLive.
			string dataSourceBase = "Data Source={0};Initial Catalog={1};Trusted_Connection=true;";
			string retval = string.Empty;
			switch (portal) {
				case PortalType.Enterprise:
					retval = string.Format(dataSourceBase, InstanceName, "CyvoFen");
					break;
				case PortalType.Recipe:
					retval = string.Format(dataSourceBase, InstanceName, "Recipe.System");
					break;
				case PortalType.Live_Scoreboard:
					retval = string.Format(dataSourceBase, InstanceName, "CyvoFenLive");
					break;
				default:
					retval = string.Empty;
					break;
			}
			return retval;
		}

		private string SetDataBaseConnectionString(XmlDocument xDoc, PortalType portal)
		{
			string retval = string.Empty;
			switch (portal) {
				case PortalType.Enterprise:
					retval = xDoc.SelectSingleNode("configuration/appSettings/add[@key='CyvoFenConnectionString']").Attributes["value"].Value;
					break;
				case PortalType.Recipe:
					retval = xDoc.SelectSingleNode("configuration/connectionStrings/add[@name='Recipe']").Attributes["connectionString"].Value;
					break;
				case PortalType.Live_Scoreboard:
					// check for a REALLY old version of the Scoreboard
					try {
						retval = xDoc.SelectSingleNode("configuration/connectionStrings/add[@name='Scoreboard']").Attributes["connectionString"].Value;
					}
					catch (Exception) {
						try {
							retval = xDoc.SelectSingleNode("configuration/connectionStrings/add[@name='scoreboard']").Attributes["connectionString"].Value;
						}
						catch (Exception) {
							UpdateStatusTextHandler(Environment.NewLine + "INVALID OR UNRECOGNIZED PORTAL. Unable to complete update.");
						}
					}
					break;
			}
			return retval;
		}
		private PortalType GetPortalType(XmlDocument webconfig)
		{
			// The checks run in order Enterprise, Recipe, Scoreboard, so a file with several
			// matching entries takes the first type matched; a file matching none gives Invalid.
			PortalType result = PortalType.Invalid;
			if (webconfig.SelectSingleNode("configuration/appSettings/add[@key='CyvoFenConnectionString']") != null) {
				result = PortalType.Enterprise;
			}
			else if (webconfig.SelectSingleNode("configuration/connectionStrings/add[@name='Recipe']") != null) {
				result = PortalType.Recipe;
			}
			else if (webconfig.SelectSingleNode("configuration/connectionStrings/add[@name='scoreboard']") != null || webconfig.SelectSingleNode("configuration/connectionStrings/add[@name='Scoreboard']") != null) {
				result = PortalType.Live_Scoreboard;
			}
			return result;
		}
		#endregion
	}
}
