/*
 * Runs a first-start setup form. On load it reads the local machine registry to see whether SQL
 * Server is present. If it is absent, it launches the bundled MSDE setup and hides the form, and
 * proc_Exited later restarts the machine or exits. If it is present, it sets the LoginMode
 * registry value, reads country and language from the current culture, and loads translated
 * captions through openXML. It then runs install.bat, checks dbinstall.log, runs a test query, and
 * creates a database login and user with osql. The user then enters a name and an eight-digit ID,
 * and btnSave_Click writes them to install.config. Closing without saving ends the application.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;

namespace LARS_Extender
{
	public class install : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblID;
		private System.Windows.Forms.Label lblCountry;
		private System.Windows.Forms.Label lbCountry;
		private System.Windows.Forms.Label lblLanguage;
		private System.Windows.Forms.Label lbLanguage;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtID;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.ErrorProvider errName;
		private System.Windows.Forms.ErrorProvider errID;
		private System.Windows.Forms.Label lblErrName;
		private System.Windows.Forms.Label lblErrID;
		/// <summary>
		/// Set only after install.config is written; install_Closing reads it to decide whether to
		/// exit the application.
		/// </summary>
		private bool Saved;
		private string countryCode;
		/// <summary>
		/// Filled from the current culture in install_Load; openXML may replace it with "FL" or
		/// "EN".
		/// </summary>
		private string languageCode;
		private FileReader fr = new FileReader();
		/// <summary>
		/// Set while MSDE setup runs so that install_Paint keeps the form hidden.
		/// </summary>
		private bool _MSDEInstalling = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The designer placeholder texts are cleared in install_Load, and openXML then sets the
		/// label captions.
		/// </summary>
		public install()
		{
			//
			// Required for  Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for  Windows Form Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtID = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.lblID = new System.Windows.Forms.Label();
			this.lblCountry = new System.Windows.Forms.Label();
			this.lbCountry = new System.Windows.Forms.Label();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.lbLanguage = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.errName = new System.Windows.Forms.ErrorProvider();
			this.errID = new System.Windows.Forms.ErrorProvider();
			this.lblErrName = new System.Windows.Forms.Label();
			this.lblErrID = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(336, 152);
			this.txtName.MaxLength = 50;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(168, 20);
			this.txtName.TabIndex = 0;
			this.txtName.Text = "txtName";
			// 
			// txtID
			// 
			this.txtID.Location = new System.Drawing.Point(336, 176);
			this.txtID.MaxLength = 8;
			this.txtID.Name = "txtID";
			this.txtID.Size = new System.Drawing.Size(64, 20);
			this.txtID.TabIndex = 1;
			this.txtID.Text = "txtID";
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblName.Location = new System.Drawing.Point(160, 152);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(168, 24);
			this.lblName.TabIndex = 2;
			this.lblName.Text = "lblName";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblID
			// 
			this.lblID.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblID.Location = new System.Drawing.Point(160, 176);
			this.lblID.Name = "lblID";
			this.lblID.Size = new System.Drawing.Size(168, 24);
			this.lblID.TabIndex = 3;
			this.lblID.Text = "lblID";
			this.lblID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblCountry
			// 
			this.lblCountry.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCountry.Location = new System.Drawing.Point(160, 272);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(168, 24);
			this.lblCountry.TabIndex = 4;
			this.lblCountry.Text = "lblCountry";
			this.lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbCountry
			// 
			this.lbCountry.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbCountry.Location = new System.Drawing.Point(336, 272);
			this.lbCountry.Name = "lbCountry";
			this.lbCountry.Size = new System.Drawing.Size(200, 24);
			this.lbCountry.TabIndex = 5;
			this.lbCountry.Text = "lbCountry";
			this.lbCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLanguage
			// 
			this.lblLanguage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLanguage.Location = new System.Drawing.Point(160, 296);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(168, 24);
			this.lblLanguage.TabIndex = 6;
			this.lblLanguage.Text = "lblLanguage";
			this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbLanguage
			// 
			this.lbLanguage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbLanguage.Location = new System.Drawing.Point(336, 296);
			this.lbLanguage.Name = "lbLanguage";
			this.lbLanguage.Size = new System.Drawing.Size(200, 24);
			this.lbLanguage.TabIndex = 7;
			this.lbLanguage.Text = "lbLanguage";
			this.lbLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnSave
			// 
			this.btnSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnSave.Location = new System.Drawing.Point(296, 352);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 9;
			this.btnSave.Text = "btnSave";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(600, 432);
			this.btnExit.Name = "btnExit";
			this.btnExit.TabIndex = 10;
			this.btnExit.Text = "btnExit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// errName
			// 
			this.errName.ContainerControl = this;
			// 
			// errID
			// 
			this.errID.ContainerControl = this;
			// 
			// lblErrName
			// 
			this.lblErrName.ForeColor = System.Drawing.Color.Red;
			this.lblErrName.Location = new System.Drawing.Point(520, 152);
			this.lblErrName.Name = "lblErrName";
			this.lblErrName.Size = new System.Drawing.Size(168, 23);
			this.lblErrName.TabIndex = 11;
			this.lblErrName.Text = "lblErrorID";
			this.lblErrName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblErrID
			// 
			this.lblErrID.ForeColor = System.Drawing.Color.Red;
			this.lblErrID.Location = new System.Drawing.Point(416, 176);
			this.lblErrID.Name = "lblErrID";
			this.lblErrID.Size = new System.Drawing.Size(272, 23);
			this.lblErrID.TabIndex = 12;
			this.lblErrID.Text = "lblErrID";
			this.lblErrID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// install
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(696, 476);
			this.Controls.Add(this.lblErrID);
			this.Controls.Add(this.lblErrName);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.lbLanguage);
			this.Controls.Add(this.lblLanguage);
			this.Controls.Add(this.lbCountry);
			this.Controls.Add(this.lblCountry);
			this.Controls.Add(this.lblID);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtID);
			this.Controls.Add(this.txtName);
			this.Name = "install";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LARS Powered By MiraCal";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.install_Closing);
			this.Load += new System.EventHandler(this.install_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.install_Paint);
			this.ResumeLayout(false);

		}
	
		/// <summary>
		/// Only checks that the registry key exists; it does not check the values under it.
		/// </summary>
		bool SQLServerInstalled()
		{
			string sqlInstance = "SOFTWARE\\Microsoft\\MSSQLServer\\MSSQLServer";
			if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sqlInstance) == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs when the setup process exits. Installation counts as successful only if the
		/// registry key now exists.
		/// </summary>
		void proc_Exited(object sender, System.EventArgs e)
		{
			if(SQLServerInstalled())
			{
				MessageBox.Show("MSDE has been installed. Your computer will now be reset.");
				// Forces a restart after 10 seconds, then ends this process at once.
				Process.Start("shutdown", "-r -f -t 10");
				Environment.Exit(0);	
			}
			else
			{
				MessageBox.Show("MSDE has failed to install. Please restart MiraCal to try again. MiraCal will now exit.");
				Environment.Exit(0);	
			}
		}

		/// <summary>
		/// Returns false only when the key is missing. Otherwise it returns true, or it ends the
		/// process when it must restart the machine.
		/// </summary>
		bool SetupSQLMixedMode()
		{
			Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\MSSqlserver\\MSSqlServer");
			if(rKey == null)
			{
				MessageBox.Show("SQL Server does not exist, please install MSDE", "Invalid Registry Key");
				return false;
			}
			
			if(rKey.GetValue("LoginMode") != null)
			{
				// The cast requires LoginMode to be stored as a DWORD; any other registry type
				// throws here.
				int mode = (int)rKey.GetValue("LoginMode");

				// Values 2 and 0 are left as they are. Any other value, such as 1, is rewritten to
				// 2 and the machine restarts.
				if(mode != 2 && mode != 0)
				{	

					// The key is reopened writable because the first handle is read-only, and
					// SetValue on it would throw.
					rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\MSSqlserver\\MSSqlServer", true);
					rKey.SetValue("LoginMode", 2);
					MessageBox.Show("The computer must be restarted for settings to take place. Press OK to continue.", "Restarting Computer");
					Process.Start("shutdown", "-r -f -t 10");
					Environment.Exit(0);
				}
			}
			return true;
		}

		private void install_Load(object sender, System.EventArgs e)
		{
			// Check to see if SQL server is installed
			if(!SQLServerInstalled())
			{
				MessageBox.Show("MSDE is not installed on this computer. It will be installed now. After installation your computer will restart to complete the installation.", "MSDE Not Installed");
				_MSDEInstalling = true;
				Process proc = new Process();
				// This must be true, or the Exited event never fires and proc_Exited never runs.
				proc.EnableRaisingEvents = true;
				proc.StartInfo.FileName= Directory.GetCurrentDirectory() + "\\MSDE\\Setup.exe";
				proc.Exited+=new System.EventHandler(proc_Exited);
				proc.Start();
				this.Hide();
			}
			else
			{
				if(!SetupSQLMixedMode())
					Application.Exit();
				
			//Setup to clear out the text boxes
			txtName.Text = "";
			txtID.Text = "";
			lblErrName.Text = "";
			lblErrID.Text = "";

			// Automatically get the current language and country
			string isoCode = System.Globalization.CultureInfo.CurrentCulture.Name.ToString();
			char[] delimiter = {'-'};
			string[] parts = isoCode.Split(delimiter, 2);

			// Assumes the culture name contains a hyphen. For example, "en-US" gives countryCode
			// "US" and languageCode "EN".
			countryCode = parts[1];
			languageCode = parts[0].ToUpper();

			isoCode = System.Globalization.CultureInfo.CurrentCulture.NativeName.ToString();
			char[] delimiter2 = {'('};
			parts = isoCode.Split(delimiter2, 2);
			// For example, the native name "English (United States)" splits into "English " and
			// "United States)". Dropping the last character leaves "United States".
			parts[1] = parts[1].Substring(0, parts[1].Length-1);
			lbCountry.Text = parts[1];
			lbLanguage.Text = parts[0];
			
			// Attempt to read the translation file that is to go along with the current 
			// language.  If the language does not exist as a translation, openXML switches
			// to FL, and if that doesn't work, to English

			if( openXML() )
			{
				// Proceed with processing of opening the installation screen and inputting a technician
				// and the installation of the database to the server.

				MessageBox.Show(fr.getTranslation("Install", "Install_Database", languageCode));
				Process proc = new Process();
				proc.EnableRaisingEvents=false;
				proc.StartInfo.FileName=Directory.GetCurrentDirectory() + @"\install.bat";
				proc.Start();
				// Blocks the form until the batch file finishes, so that dbinstall.log is complete
				// before it is read.
				proc.WaitForExit();
				TextReader tr;
				string txt;

				if(File.Exists(Directory.GetCurrentDirectory() + @"\dbinstall.log"))
				{
					tr = new StreamReader("dbinstall.log");
					txt = tr.ReadToEnd();
					tr.Close();            		

					// Success is judged only by whether the log contains the phrase "successfully
					// processed".
					if( txt.IndexOf("successfully processed") == -1 )
					{
						tr.Close();
						MessageBox.Show( fr.getTranslation("Error_Messages", "Database_Error" , languageCode));
						Environment.Exit(0);
					}
				}
				else
				{
					MessageBox.Show("Database_Error", "Error");
					Environment.Exit(0);
				}
				
				MessageBox.Show(fr.getTranslation("Install", "Database_Installed", languageCode));

				DataTable dt;
				SqlConnection conn;
				SqlDataAdapter sqlDA;

				try	
				{
					dt = new DataTable();
					conn = new SqlConnection("Integrated Security=SSPI;server=(local);database=LarsIntegration");
					// Only confirms that the database and its Report table can be queried; the
					// filled table is never read.
					sqlDA = new SqlDataAdapter("SELECT TOP 1 ReportID FROM Report", conn);
					sqlDA.Fill(dt);
				}
				catch 
				{
					MessageBox.Show(fr.getTranslation("Error_Messages", "Database_Error", languageCode));
					Environment.Exit(0);
				}


			// Setup a SQl server user rights based upon the applications database user
			// and the LarsIntegration database
				
			string ossqlParam = "-E -Q \"EXEC sp_addlogin 'LPBMuser', '<password>','LarsIntegration'\"";
			// Waiting here makes the login exist before the next command adds a user for it. The
			// second osql run is not waited on.
			Process ossql = Process.Start("osql", ossqlParam);
			ossql.WaitForExit();

			ossqlParam = "-E -Q \"USE LarsIntegration EXEC sp_adduser 'LPBMuser','LPBMuser','db_owner'\"";
			Process.Start("osql", ossqlParam);
			}
			else
			{
				MessageBox.Show("File Error", "Error");
				Application.Exit();
			}
			} // End IsSQLServerInstalled
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if(checkFields())
			// Write to the file, if all fields are OK.
			{
				// Written to the current directory as key=value lines, replacing any existing
				// install.config.
				TextWriter tw = new StreamWriter("install.config");
				tw.WriteLine("Name=" + txtName.Text);
				tw.WriteLine("ID=" + txtID.Text);
				tw.WriteLine("Country=" + countryCode);
				tw.WriteLine("Language=" + languageCode);
				tw.Close();
				// Saved must be set before Close so that install_Closing does not exit the
				// application.
				Saved = true;
				Close();
			}
		}

		private bool openXML()
		{
			FileReader fr = new FileReader();
			string translation = "";
			// Tries the culture's language, then "FL", then "EN". It returns false if all three
			// give an empty translation. The translated value is used as a font family name.
			for(int i = 0; translation == "" && i < 3; i++)
			{
				translation = fr.getTranslation("Use_Font", "Font", languageCode);
				if(translation == "" && i == 0)
					languageCode = "FL";
				else if(translation == "" && i == 1)
					languageCode = "EN";
				else if(translation == "" && i ==2)
					return false;
			}
			Font cFont = new Font(translation, 8.5F);
			this.Font = cFont;

			lblName.Text = fr.getTranslation("Install", "Name", languageCode);
			lblID.Text = fr.getTranslation("Install", "Technician_ID", languageCode);
			lblCountry.Text = fr.getTranslation("Install", "Country", languageCode);
			lblLanguage.Text = fr.getTranslation("Install", "Language", languageCode);
			// The leading '&' makes the first letter of the caption the button's access key.
			btnExit.Text = '&' + fr.getTranslation("Install", "Exit", languageCode);
			btnSave.Text = '&' + fr.getTranslation("Install", "Save", languageCode);

			return true;
		}


		/// <summary>
		/// Covers the Exit button and any other way of closing the window, so only a successful
		/// save keeps the application running.
		/// </summary>
		private void install_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Exit the application completely if the names and number are not written to a file.
			if(!Saved)
				Application.Exit();
		}

		private bool checkFields()
		{
			txtName.Text.Replace("'", "''");
			// Fields are checked in order, and only the first failure is reported on each click.
			if(txtName.Text == "")
			{
				errName.SetError(txtName, fr.getTranslation("Install", "Name_Blank", languageCode));
				lblErrName.Text = errName.GetError(txtName);
				return false;
			}
			else if(txtID.Text == "")
			{
				errID.SetError(txtID, fr.getTranslation("Install", "ID_Blank", languageCode));
				lblErrID.Text = errID.GetError(txtID);
				return false;
			}
			else 
			{
				try
				{
					// Non-digit input throws FormatException and is reported as an ID error. For
					// example, "1234" parses but then fails the length check, while "12345678"
					// passes both checks.
					int test = Convert.ToInt32(txtID.Text);
				}
				catch (FormatException)
				{
					errID.SetError(txtID,fr.getTranslation("Install", "ID_Digits", languageCode));
					lblErrID.Text = errID.GetError(txtID);
					return false;
				}
				if(txtID.Text.Length != 8)
				{
					errID.SetError(txtID,fr.getTranslation("Install", "ID_Digits", languageCode));
					lblErrID.Text = errID.GetError(txtID);
					return false;
				}
			}
			return true;
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void install_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// It was flickering while the popups were appearing
			if (_MSDEInstalling)
			{
				// Hides the form again on every repaint while MSDE setup is still running.
				this.Hide();
			}
		}

	}
}
