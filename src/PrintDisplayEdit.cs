using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LARS_Extender
{
	public class PrintDisplayEdit : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtCertificateNo;
		private System.Windows.Forms.Label lblCertificateNo;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnDisplay;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnEdit;
		
		//FileReader
		private FileReader fr = new FileReader();
		//LARS_Report object
		private LARS_Report lr;

		/// <summary>
		/// Runs the install form first when the first line of install.config does not start with
		/// "Name=", then either opens the certificate search form (no arguments) or opens Form1 on
		/// the file named by the first argument. An exactly two-argument call is the only one that
		/// reaches Form1 in "file" mode, with the second argument passed as the checksum.
		/// </summary>
		[STAThread]
		private static void Main(string[]  args)
		{
			FileReader frreg = new FileReader();
			try
			{
				// A missing install.config makes this throw. The catch below then shows the
				// reinstall message and ends the program before any form opens.
				System.IO.StreamReader file = new System.IO.StreamReader("install.config");
				string line = file.ReadLine();
				file.Close();

				// ReadLine returns null for an empty file, so an empty config also starts the
				// installer.
				if(line == null || !line.StartsWith("Name="))
					Application.Run(new install());
			}
			catch
			{
				MessageBox.Show("A missing file has caused a critical error. Please Reinstall this application", "Error");
				return;
			}
						
			if(args.Length == 0)
			{
				Application.Run(new PrintDisplayEdit());
			}
			else
			{
				if(System.IO.File.Exists(args[0].ToString()))
				{
					string Checksum = "";
					// One argument, or three or more, falls to the checksum error and opens no
					// form.
					if(args.Length == 2)
					{
						Checksum = args[1].ToString();
						Application.Run(new Form1(args[0].ToString(),Checksum,"file"));
					}
					else { MessageBox.Show(frreg.getTranslation("Error_Messages", "Checksum_Error", frreg.getInfo("Language")), frreg.getTranslation("Error_Messages", "Error", frreg.getInfo("Language"))); Application.Exit(); }
				}
				else
				{
					MessageBox.Show(args[0].ToString() + " " + frreg.getTranslation("PrintDisplayEdit", "Not_Found", frreg.getInfo("Language")), frreg.getTranslation("Error_Messages", "Error", frreg.getInfo("Language")));
				}
			}
		}

		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PrintDisplayEdit()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();			
			// This must follow InitializeComponent, because openXML writes to controls that
			// InitializeComponent creates.
			openXML();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtCertificateNo = new System.Windows.Forms.TextBox();
			this.lblCertificateNo = new System.Windows.Forms.Label();
			this.btnSearch = new System.Windows.Forms.Button();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnDisplay = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtCertificateNo
			// 
			this.txtCertificateNo.Location = new System.Drawing.Point(296, 80);
			this.txtCertificateNo.MaxLength = 30;
			this.txtCertificateNo.Name = "txtCertificateNo";
			this.txtCertificateNo.Size = new System.Drawing.Size(200, 20);
			this.txtCertificateNo.TabIndex = 0;
			this.txtCertificateNo.Text = "txtCertificateNo";
			// 
			// lblCertificateNo
			// 
			this.lblCertificateNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblCertificateNo.Location = new System.Drawing.Point(144, 80);
			this.lblCertificateNo.Name = "lblCertificateNo";
			this.lblCertificateNo.Size = new System.Drawing.Size(144, 23);
			this.lblCertificateNo.TabIndex = 1;
			this.lblCertificateNo.Text = "lblCertificateNo.";
			this.lblCertificateNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnSearch
			// 
			this.btnSearch.Location = new System.Drawing.Point(504, 80);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(72, 23);
			this.btnSearch.TabIndex = 2;
			this.btnSearch.Text = "btnSearch";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// lblMessage
			// 
			this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMessage.ForeColor = System.Drawing.Color.Red;
			this.lblMessage.Location = new System.Drawing.Point(140, 176);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(436, 56);
			this.lblMessage.TabIndex = 3;
			this.lblMessage.Text = "lblMessage";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnDisplay
			// 
			this.btnDisplay.Location = new System.Drawing.Point(208, 264);
			this.btnDisplay.Name = "btnDisplay";
			this.btnDisplay.Size = new System.Drawing.Size(112, 23);
			this.btnDisplay.TabIndex = 5;
			this.btnDisplay.Text = "btnDisplay/Print";
			this.btnDisplay.Click += new System.EventHandler(this.btnDisplay_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(440, 264);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.TabIndex = 6;
			this.btnEdit.Text = "btnEdit";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(600, 440);
			this.btnExit.Name = "btnExit";
			this.btnExit.TabIndex = 7;
			this.btnExit.Text = "btnExit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// PrintDisplayEdit
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(696, 480);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnDisplay);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.lblCertificateNo);
			this.Controls.Add(this.txtCertificateNo);
			this.Name = "PrintDisplayEdit";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LARS Powered By ObdaNex";
			this.Load += new System.EventHandler(this.PrintDisplayEdit_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Load fires after the constructor and clears the designer placeholder text. Display and
		/// Edit stay disabled until a search succeeds, so their handlers can rely on lr being set.
		/// </summary>
		private void PrintDisplayEdit_Load(object sender, System.EventArgs e)
		{
			btnDisplay.Enabled = false;
			btnEdit.Enabled = false;
			txtCertificateNo.Text = "";
			lblMessage.Text = "";
		}

		private void openXML()
		{
			string Language = fr.getInfo("Language");
			string Font = fr.getTranslation("Use_Font", "Font", Language);
		
			// An empty font value is taken to mean the language file is missing. In that case the
			// labels and buttons keep their designer placeholder text.
			if(Font != "")
			{
			    Font myFont = new Font(Font, 8.5f);
				this.Font = myFont;			
				lblCertificateNo.Text = fr.getTranslation("PrintDisplayEdit", "Certificate_No", Language);							
				// The leading "&" makes the first translated letter the button's Alt access key.
				btnSearch.Text = "&" + fr.getTranslation("PrintDisplayEdit", "Search", Language);
				btnDisplay.Text = "&" + fr.getTranslation("PrintDisplayEdit", "Display_Print", Language);
				btnEdit.Text = "&" + fr.getTranslation("PrintDisplayEdit", "Edit", Language);
				btnExit.Text = "&" + fr.getTranslation("PrintDisplayEdit", "Exit", Language);
			}
			else
			{
				MessageBox.Show(fr.getInfo("Language") + ".xml is missing.  Please reinstall the application.");
			}
		}



		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			bool find = false;
			lr = new LARS_Report();
			// Empty input, or input containing an apostrophe, skips the lookup. The find flag then
			// forces the not-found branch, even though lr still holds the fresh, non-null report.
			if(txtCertificateNo.Text.IndexOf("'") != -1 || txtCertificateNo.Text == "")
				find = true;
			else
				lr = lr.getReport(txtCertificateNo.Text);

			// getReport returning null means the certificate was not found.
			if(lr != null && find != true)
			{
				lblMessage.Text = txtCertificateNo.Text + "\n" + fr.getTranslation("PrintDisplayEdit", "Found", fr.getInfo("Language"));
				btnEdit.Enabled = true;
				btnDisplay.Enabled = true;
			}
			else
			{
				lblMessage.Text = txtCertificateNo.Text + "\n" + fr.getTranslation("PrintDisplayEdit", "Not_Found", fr.getInfo("Language"));
				btnEdit.Enabled = false;
				btnDisplay.Enabled = false;
			}
		}

		private void btnDisplay_Click(object sender, System.EventArgs e)
		{
			// lr is the report from the last successful search. A failed search disables this
			// button, so it cannot run on a failed lookup.
			PrintPreview pp = new PrintPreview(lr.CertificateNo, false);
			pp.Show();
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			// The empty checksum and "CertNo" mode open Form1 by certificate number, unlike the
			// "file" mode used in Main.
			Form1 f1 = new Form1(lr.CertificateNo, "", "CertNo");
			f1.Show();

		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// When this form was started by Application.Run in Main, closing it ends that message
			// loop.
			Close();
		}
	}
}
