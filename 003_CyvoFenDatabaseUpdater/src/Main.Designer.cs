using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace CyvoFen.DatabaseUpdater
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
	public partial class Main : Form
	{
		private IContainer components;

		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CyvoFen.DatabaseUpdater.Main));
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.txtPortalPath = new System.Windows.Forms.TextBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.prgSQL = new System.Windows.Forms.ProgressBar();
			this.lblCodePart = new System.Windows.Forms.Label();
			this.btnSaveLog = new System.Windows.Forms.Button();
			this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			this.txtStatus.BackColor = System.Drawing.SystemColors.ControlLight;
			this.txtStatus.Location = new System.Drawing.Point(13, 13);
			this.txtStatus.Multiline = true;
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtStatus.Size = new System.Drawing.Size(580, 212);
			this.txtStatus.TabIndex = 0;
			this.txtPortalPath.Enabled = false;
			this.txtPortalPath.Location = new System.Drawing.Point(13, 313);
			this.txtPortalPath.Name = "txtPortalPath";
			this.txtPortalPath.Size = new System.Drawing.Size(550, 20);
			this.txtPortalPath.TabIndex = 1;
			this.Label1.AutoSize = true;
			this.Label1.Location = new System.Drawing.Point(10, 293);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(157, 13);
			this.Label1.TabIndex = 2;
			this.Label1.Text = "Path to application\'s web.config";
			this.btnBrowse.Location = new System.Drawing.Point(569, 313);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(24, 23);
			this.btnBrowse.TabIndex = 0;
			this.btnBrowse.Text = "...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnUpdate.Location = new System.Drawing.Point(437, 342);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnUpdate.TabIndex = 2;
			this.btnUpdate.Text = "&Update";
			this.btnUpdate.UseVisualStyleBackColor = true;
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExit.Location = new System.Drawing.Point(518, 342);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(75, 23);
			this.btnExit.TabIndex = 3;
			this.btnExit.Text = "&Exit";
			this.btnExit.UseVisualStyleBackColor = true;
			this.prgSQL.Location = new System.Drawing.Point(12, 254);
			this.prgSQL.Name = "prgSQL";
			this.prgSQL.Size = new System.Drawing.Size(580, 23);
			this.prgSQL.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.prgSQL.TabIndex = 4;
			this.lblCodePart.AutoSize = true;
			this.lblCodePart.Location = new System.Drawing.Point(12, 238);
			this.lblCodePart.Name = "lblCodePart";
			this.lblCodePart.Size = new System.Drawing.Size(0, 13);
			this.lblCodePart.TabIndex = 5;
			this.btnSaveLog.Location = new System.Drawing.Point(12, 339);
			this.btnSaveLog.Name = "btnSaveLog";
			this.btnSaveLog.Size = new System.Drawing.Size(75, 23);
			this.btnSaveLog.TabIndex = 6;
			this.btnSaveLog.Text = "&Save Log";
			this.btnSaveLog.UseVisualStyleBackColor = true;
			this.btnSaveLog.Visible = false;
			this.dlgOpenFile.FileName = "web.config";
			this.dlgOpenFile.Filter = "web.config Files|web.config";
			this.AcceptButton = this.btnUpdate;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnExit;
			this.ClientSize = new System.Drawing.Size(605, 376);
			this.Controls.Add(this.btnSaveLog);
			this.Controls.Add(this.prgSQL);
			this.Controls.Add(this.lblCodePart);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnUpdate);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.txtPortalPath);
			this.Controls.Add(this.txtStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Main";
			this.Text = "CyvoFen Database Service Pack Updater";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public Main()
		{
			Load += new System.EventHandler(Main_Load);
			bwSQLUpdate = new System.ComponentModel.BackgroundWorker();
			m_WebConfigPath = string.Empty;
			m_ThisAssemblyName = string.Empty;
			m_IsUnattended = false;
			m_PostScript = string.Empty;
			PortalConnectionString = string.Empty;
			DatabaseConnectionString = string.Empty;
			Portal = PortalType.Invalid;
			m_UpdateStatusText = null;
			m_UpdateUI = null;
			m_UpdateProgressBarValues = null;
			m_UpdateProgressBarStep = null;
			m_CurrentCount = 0;
			InitializeComponent();
		}

		TextBox _txtStatus;
		internal virtual TextBox txtStatus
		{
			get
			{
				return _txtStatus;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtStatus = value;
			}
		}

		TextBox _txtPortalPath;
		internal virtual TextBox txtPortalPath
		{
			get
			{
				return _txtPortalPath;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtPortalPath = value;
			}
		}

		Label _Label1;
		internal virtual Label Label1
		{
			get
			{
				return _Label1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label1 = value;
			}
		}

		Button _btnBrowse;
		internal virtual Button btnBrowse
		{
			get
			{
				return _btnBrowse;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_btnBrowse != null)
				{
					_btnBrowse.Click -= btnBrowse_Click;
				}
				_btnBrowse = value;
				if (_btnBrowse != null)
				{
					_btnBrowse.Click += btnBrowse_Click;
				}
			}
		}

		Button _btnUpdate;
		internal virtual Button btnUpdate
		{
			get
			{
				return _btnUpdate;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_btnUpdate != null)
				{
					_btnUpdate.Click -= btnUpdate_Click;
				}
				_btnUpdate = value;
				if (_btnUpdate != null)
				{
					_btnUpdate.Click += btnUpdate_Click;
				}
			}
		}

		Button _btnExit;
		internal virtual Button btnExit
		{
			get
			{
				return _btnExit;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_btnExit != null)
				{
					_btnExit.Click -= btnExit_Click;
				}
				_btnExit = value;
				if (_btnExit != null)
				{
					_btnExit.Click += btnExit_Click;
				}
			}
		}

		ProgressBar _prgSQL;
		internal virtual ProgressBar prgSQL
		{
			get
			{
				return _prgSQL;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_prgSQL = value;
			}
		}

		Label _lblCodePart;
		internal virtual Label lblCodePart
		{
			get
			{
				return _lblCodePart;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblCodePart = value;
			}
		}

		Button _btnSaveLog;
		internal virtual Button btnSaveLog
		{
			get
			{
				return _btnSaveLog;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_btnSaveLog != null)
				{
					_btnSaveLog.Click -= btnSaveLog_Click;
				}
				_btnSaveLog = value;
				if (_btnSaveLog != null)
				{
					_btnSaveLog.Click += btnSaveLog_Click;
				}
			}
		}

		OpenFileDialog _dlgOpenFile;
		internal virtual OpenFileDialog dlgOpenFile
		{
			get
			{
				return _dlgOpenFile;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dlgOpenFile = value;
			}
		}
	}
}
