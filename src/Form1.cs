/*
 * Collects customer, balance, service provider, procedure and reference weight details for a
 * calibration certificate, then saves them through a LARS_Report and opens a print preview. The
 * three-argument constructor builds the screen in one of two modes. With a .cal file path,
 * Form1_Load checks the file's checksum and has FileReader parse it into the shared report. With
 * an existing certificate number, the stored report is loaded for update. openXML must run after
 * InitializeComponent because it rewrites the control captions from FileReader translations in the
 * configured language. On save, the fields are validated, copied into the report, locked, and
 * either updated or added under a newly generated certificate number.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace LARS_Extender
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.Label lblDeptRoom;
		private System.Windows.Forms.Label lblManufacturer;
		private System.Windows.Forms.Label lblWeightSetNo1;
		private System.Windows.Forms.Label lblDateOfIssue1;
		private System.Windows.Forms.Label lblCertificateNo1;
		private System.Windows.Forms.Button btnReport;
		private System.Windows.Forms.TextBox txtCompany;
		private System.Windows.Forms.TextBox txtManufacturer;
		private System.Windows.Forms.TextBox txtDept;
		private System.Windows.Forms.TextBox txtWeightSetNo1;
		private System.Windows.Forms.TextBox txtCertificateNo1;
		private System.Windows.Forms.TextBox txtDateOfIssue1;
		private System.Windows.Forms.TextBox txtWorkInstruction;
		private System.Windows.Forms.GroupBox grpCustomer;
		private System.Windows.Forms.GroupBox grpBalance;
		private System.Windows.Forms.GroupBox grpWeightSet1;
		private System.Windows.Forms.GroupBox grpProcedure;
		private System.Windows.Forms.GroupBox grpWeightSet2;
		private System.Windows.Forms.Label lblCertificateNo2;
		private System.Windows.Forms.TextBox txtCertificateNo2;
		private System.Windows.Forms.TextBox txtWeightSetNo2;
		private System.Windows.Forms.TextBox txtDateOfIssue2;
		private System.Windows.Forms.Label lblDateOfIssue2;
		private System.Windows.Forms.Label lblWeightSetNo2;
		private System.Windows.Forms.RadioButton rdoAsLeft;
		private System.Windows.Forms.RadioButton rdoAsFound;
		private System.Windows.Forms.Label lblWorkInstruction;
		private System.Windows.Forms.Label lblAddress3;
		private System.Windows.Forms.Label lblAddress1;
		private System.Windows.Forms.Label lblAddress2;
		private System.Windows.Forms.TextBox txtAddress1;
		private System.Windows.Forms.TextBox txtAddress2;
		private System.Windows.Forms.TextBox txtAddress3;
		private System.Windows.Forms.GroupBox grpServiceProvider;
		private System.Windows.Forms.TextBox txtProvider1;
		private System.Windows.Forms.TextBox txtProvider2;
		private System.Windows.Forms.TextBox txtProvider3;
		private System.Windows.Forms.CheckBox chkUseLast;
		private System.Windows.Forms.Label lblProvider1;
		private System.Windows.Forms.Label lblProvider2;
		private System.Windows.Forms.Label lblProvider3;
		private System.Windows.Forms.TextBox txtFineRange;
		private System.Windows.Forms.TextBox txtMaxCapacity;
		private System.Windows.Forms.TextBox txtReadability1;
		private System.Windows.Forms.TextBox txtReadability2;
		private System.Windows.Forms.Label lblFineRange;
		private System.Windows.Forms.Label lblMaxCapacity;
		private System.Windows.Forms.Label lblReadability1;
		private System.Windows.Forms.Label lblReadability2;
		private string _filename;//Holds pathname for the .cal test file
		private System.Windows.Forms.Label lblClass1;
		private System.Windows.Forms.Label lblClass2;
		private System.Windows.Forms.TextBox txtAddress4;
		private System.Windows.Forms.TextBox txtClass1;
		private System.Windows.Forms.TextBox txtClass2;
		private System.Windows.Forms.Label lblCalibrationDue1;
		private System.Windows.Forms.TextBox txtCalibrationDue1;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblCalibrationDue2;
		private System.Windows.Forms.TextBox txtCalibrationDue2;
		private System.Windows.Forms.Label lblAddress4;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Translation language key passed to every getTranslation call; openXML fills it from the
		/// "Language" setting, so it is empty until then.
		/// </summary>
		private string language = "";
		/// <summary>
		/// Report shared by the constructor, Form1_Load, setOldInfo and btnReport_Click; in update
		/// mode it is replaced by the stored report.
		/// </summary>
		private LARS_Report lr = new LARS_Report();
		/// <summary>
		/// True only when constructed with the "CertNo" flag; it makes Load skip file reading and
		/// clearing, and makes Save call update instead of add.
		/// </summary>
		private bool updateFlag = false;
		/// <summary>
		/// Expected checksum supplied by the caller, compared in Form1_Load with one freshly
		/// computed over _filename.
		/// </summary>
		private string checksum = "";
		private FileReader fr  = new FileReader();
		
		/// <summary>
		/// Does not run InitializeComponent, so no controls exist and the Load handler is not
		/// attached; the three-argument constructor is the one that builds the screen.
		/// </summary>
		public Form1()
		{
			
		}

		/// <summary>
		/// A flag of "file" means info is the .cal file path, and "CertNo" means info is a
		/// certificate number to edit; any other flag only shows a translated error message.
		/// </summary>
		public Form1(string info, string sum, string flag)
		{
			checksum = sum;
			// Must come before openXML, which assigns captions to the controls created here.
			InitializeComponent();
			openXML();
			string fileLocation = Directory.GetCurrentDirectory();
			if(flag == "file")
				_filename = info;
			else
				if(flag == "CertNo"){
				// Holding the stored report in lr, together with updateFlag, makes a later save
				// overwrite this record instead of adding a new one.
				lr = lr.getReport(info);		
				updateFlag = true;
				// Fetches the same certificate again and copies its values into the text boxes.
				setOldInfo(info);
			}else
				MessageBox.Show("" + fr.getTranslation("Error_Messages","Error",language),fr.getTranslation("Error_Messages","Error",language));
		}

		// FORM LOAD
		private void Form1_Load(object sender, System.EventArgs e)
		{
			
			// Replaces the designer's "v0.0"; btnReport_Click saves this text as LPBMVersion.
			lblVersion.Text = "ver. 1.1";
			this.Focus();
			
			if (updateFlag == false)
			{
				
				try 
				{
					// A mismatch between the caller's checksum and the computed one asks the
					// application to exit, and the file is not read.
					if(checksum!= fr.calculateChecksum(_filename)){
						MessageBox.Show("File has been modified!",fr.getTranslation("Error_Messages","Error",language));
						Application.Exit();
					}
					else{
						// Reads with the system's default ANSI code page; readFile fills lr from
						// the file's contents.
						StreamReader objReader = new StreamReader(_filename,System.Text.Encoding.Default);
						fr.readFile(objReader,lr);
					}
				}
				catch (System.IO.FileNotFoundException)
				{
					// Only a missing file is handled here; the message appends the path that was
					// tried.
					MessageBox.Show(fr.getTranslation("Error_Messages","File_Missing",language) + " " + _filename,fr.getTranslation("Error_Messages","Error",language));
					Application.Exit();
				}
				// The file data lives in lr, not in the text boxes, so this clears the designer
				// placeholder texts such as "txtCompany".
				clearForm();
			}
			// The second weight set group is shown only when the report's WeightSets is exactly
			// "2"; FieldValidation checks set-2 fields only while this group is visible.
			grpWeightSet2.Visible = lr.WeightSets.Equals("2");
			// For a new certificate, setting Checked raises CheckedChanged, which loads the last
			// saved record; one loaded for update keeps its own fields.
			if (updateFlag == false)
				chkUseLast.Checked = true;
			
		}

		// DISPOSE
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
			this.btnClose = new System.Windows.Forms.Button();
			this.lblCompany = new System.Windows.Forms.Label();
			this.lblDeptRoom = new System.Windows.Forms.Label();
			this.lblManufacturer = new System.Windows.Forms.Label();
			this.lblAddress3 = new System.Windows.Forms.Label();
			this.lblAddress1 = new System.Windows.Forms.Label();
			this.lblAddress2 = new System.Windows.Forms.Label();
			this.lblWeightSetNo1 = new System.Windows.Forms.Label();
			this.lblClass1 = new System.Windows.Forms.Label();
			this.lblCalibrationDue1 = new System.Windows.Forms.Label();
			this.lblDateOfIssue1 = new System.Windows.Forms.Label();
			this.lblCertificateNo1 = new System.Windows.Forms.Label();
			this.lblWorkInstruction = new System.Windows.Forms.Label();
			this.txtAddress1 = new System.Windows.Forms.TextBox();
			this.txtCompany = new System.Windows.Forms.TextBox();
			this.txtAddress2 = new System.Windows.Forms.TextBox();
			this.txtAddress3 = new System.Windows.Forms.TextBox();
			this.txtManufacturer = new System.Windows.Forms.TextBox();
			this.txtDept = new System.Windows.Forms.TextBox();
			this.txtWeightSetNo1 = new System.Windows.Forms.TextBox();
			this.txtClass1 = new System.Windows.Forms.TextBox();
			this.txtCertificateNo1 = new System.Windows.Forms.TextBox();
			this.txtDateOfIssue1 = new System.Windows.Forms.TextBox();
			this.txtCalibrationDue1 = new System.Windows.Forms.TextBox();
			this.txtWorkInstruction = new System.Windows.Forms.TextBox();
			this.btnReport = new System.Windows.Forms.Button();
			this.grpCustomer = new System.Windows.Forms.GroupBox();
			this.lblAddress4 = new System.Windows.Forms.Label();
			this.txtAddress4 = new System.Windows.Forms.TextBox();
			this.grpBalance = new System.Windows.Forms.GroupBox();
			this.lblReadability2 = new System.Windows.Forms.Label();
			this.lblReadability1 = new System.Windows.Forms.Label();
			this.lblMaxCapacity = new System.Windows.Forms.Label();
			this.lblFineRange = new System.Windows.Forms.Label();
			this.txtReadability2 = new System.Windows.Forms.TextBox();
			this.txtReadability1 = new System.Windows.Forms.TextBox();
			this.txtMaxCapacity = new System.Windows.Forms.TextBox();
			this.txtFineRange = new System.Windows.Forms.TextBox();
			this.grpWeightSet1 = new System.Windows.Forms.GroupBox();
			this.grpProcedure = new System.Windows.Forms.GroupBox();
			this.rdoAsFound = new System.Windows.Forms.RadioButton();
			this.rdoAsLeft = new System.Windows.Forms.RadioButton();
			this.grpWeightSet2 = new System.Windows.Forms.GroupBox();
			this.lblCertificateNo2 = new System.Windows.Forms.Label();
			this.txtCertificateNo2 = new System.Windows.Forms.TextBox();
			this.lblClass2 = new System.Windows.Forms.Label();
			this.txtWeightSetNo2 = new System.Windows.Forms.TextBox();
			this.txtDateOfIssue2 = new System.Windows.Forms.TextBox();
			this.txtCalibrationDue2 = new System.Windows.Forms.TextBox();
			this.lblCalibrationDue2 = new System.Windows.Forms.Label();
			this.txtClass2 = new System.Windows.Forms.TextBox();
			this.lblDateOfIssue2 = new System.Windows.Forms.Label();
			this.lblWeightSetNo2 = new System.Windows.Forms.Label();
			this.grpServiceProvider = new System.Windows.Forms.GroupBox();
			this.lblProvider1 = new System.Windows.Forms.Label();
			this.lblProvider2 = new System.Windows.Forms.Label();
			this.txtProvider1 = new System.Windows.Forms.TextBox();
			this.txtProvider2 = new System.Windows.Forms.TextBox();
			this.lblProvider3 = new System.Windows.Forms.Label();
			this.txtProvider3 = new System.Windows.Forms.TextBox();
			this.chkUseLast = new System.Windows.Forms.CheckBox();
			this.lblVersion = new System.Windows.Forms.Label();
			this.grpCustomer.SuspendLayout();
			this.grpBalance.SuspendLayout();
			this.grpWeightSet1.SuspendLayout();
			this.grpProcedure.SuspendLayout();
			this.grpWeightSet2.SuspendLayout();
			this.grpServiceProvider.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(472, 400);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 45;
			this.btnClose.Text = "btnClose";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// lblCompany
			// 
			this.lblCompany.Location = new System.Drawing.Point(8, 24);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(144, 16);
			this.lblCompany.TabIndex = 4;
			this.lblCompany.Text = "Company";
			// 
			// lblDeptRoom
			// 
			this.lblDeptRoom.Location = new System.Drawing.Point(8, 48);
			this.lblDeptRoom.Name = "lblDeptRoom";
			this.lblDeptRoom.Size = new System.Drawing.Size(144, 16);
			this.lblDeptRoom.TabIndex = 5;
			this.lblDeptRoom.Text = "Dept./Room";
			// 
			// lblManufacturer
			// 
			this.lblManufacturer.Location = new System.Drawing.Point(8, 24);
			this.lblManufacturer.Name = "lblManufacturer";
			this.lblManufacturer.Size = new System.Drawing.Size(144, 16);
			this.lblManufacturer.TabIndex = 6;
			this.lblManufacturer.Text = "Manufacturer";
			// 
			// lblAddress3
			// 
			this.lblAddress3.Location = new System.Drawing.Point(8, 96);
			this.lblAddress3.Name = "lblAddress3";
			this.lblAddress3.Size = new System.Drawing.Size(144, 16);
			this.lblAddress3.TabIndex = 8;
			this.lblAddress3.Text = "Address3";
			// 
			// lblAddress1
			// 
			this.lblAddress1.Location = new System.Drawing.Point(8, 48);
			this.lblAddress1.Name = "lblAddress1";
			this.lblAddress1.Size = new System.Drawing.Size(144, 16);
			this.lblAddress1.TabIndex = 9;
			this.lblAddress1.Text = "Address1";
			// 
			// lblAddress2
			// 
			this.lblAddress2.Location = new System.Drawing.Point(8, 72);
			this.lblAddress2.Name = "lblAddress2";
			this.lblAddress2.Size = new System.Drawing.Size(144, 16);
			this.lblAddress2.TabIndex = 10;
			this.lblAddress2.Text = "Address2";
			// 
			// lblWeightSetNo1
			// 
			this.lblWeightSetNo1.Location = new System.Drawing.Point(8, 24);
			this.lblWeightSetNo1.Name = "lblWeightSetNo1";
			this.lblWeightSetNo1.Size = new System.Drawing.Size(144, 16);
			this.lblWeightSetNo1.TabIndex = 12;
			this.lblWeightSetNo1.Text = "Weight Set No.";
			// 
			// lblClass1
			// 
			this.lblClass1.Location = new System.Drawing.Point(8, 72);
			this.lblClass1.Name = "lblClass1";
			this.lblClass1.Size = new System.Drawing.Size(144, 16);
			this.lblClass1.TabIndex = 14;
			this.lblClass1.Text = "Class";
			// 
			// lblCalibrationDue1
			// 
			this.lblCalibrationDue1.Location = new System.Drawing.Point(8, 120);
			this.lblCalibrationDue1.Name = "lblCalibrationDue1";
			this.lblCalibrationDue1.Size = new System.Drawing.Size(144, 16);
			this.lblCalibrationDue1.TabIndex = 15;
			this.lblCalibrationDue1.Text = "Calibration Due";
			// 
			// lblDateOfIssue1
			// 
			this.lblDateOfIssue1.Location = new System.Drawing.Point(8, 96);
			this.lblDateOfIssue1.Name = "lblDateOfIssue1";
			this.lblDateOfIssue1.Size = new System.Drawing.Size(144, 16);
			this.lblDateOfIssue1.TabIndex = 16;
			this.lblDateOfIssue1.Text = "Date Of Issue";
			// 
			// lblCertificateNo1
			// 
			this.lblCertificateNo1.Location = new System.Drawing.Point(8, 48);
			this.lblCertificateNo1.Name = "lblCertificateNo1";
			this.lblCertificateNo1.Size = new System.Drawing.Size(144, 16);
			this.lblCertificateNo1.TabIndex = 17;
			this.lblCertificateNo1.Text = "Certificate No.";
			// 
			// lblWorkInstruction
			// 
			this.lblWorkInstruction.Location = new System.Drawing.Point(8, 24);
			this.lblWorkInstruction.Name = "lblWorkInstruction";
			this.lblWorkInstruction.Size = new System.Drawing.Size(144, 16);
			this.lblWorkInstruction.TabIndex = 20;
			this.lblWorkInstruction.Text = "Work Instruction";
			// 
			// txtAddress1
			// 
			this.txtAddress1.Location = new System.Drawing.Point(160, 44);
			this.txtAddress1.MaxLength = 50;
			this.txtAddress1.Name = "txtAddress1";
			this.txtAddress1.Size = new System.Drawing.Size(168, 20);
			this.txtAddress1.TabIndex = 2;
			this.txtAddress1.Text = "txtAddress1";
			// 
			// txtCompany
			// 
			this.txtCompany.Location = new System.Drawing.Point(160, 20);
			this.txtCompany.MaxLength = 50;
			this.txtCompany.Name = "txtCompany";
			this.txtCompany.Size = new System.Drawing.Size(168, 20);
			this.txtCompany.TabIndex = 1;
			this.txtCompany.Text = "txtCompany";
			// 
			// txtAddress2
			// 
			this.txtAddress2.Location = new System.Drawing.Point(160, 68);
			this.txtAddress2.MaxLength = 50;
			this.txtAddress2.Name = "txtAddress2";
			this.txtAddress2.Size = new System.Drawing.Size(168, 20);
			this.txtAddress2.TabIndex = 3;
			this.txtAddress2.Text = "txtAddress2";
			// 
			// txtAddress3
			// 
			this.txtAddress3.Location = new System.Drawing.Point(160, 92);
			this.txtAddress3.MaxLength = 50;
			this.txtAddress3.Name = "txtAddress3";
			this.txtAddress3.Size = new System.Drawing.Size(168, 20);
			this.txtAddress3.TabIndex = 4;
			this.txtAddress3.Text = "txtAddress3";
			// 
			// txtManufacturer
			// 
			this.txtManufacturer.Location = new System.Drawing.Point(160, 20);
			this.txtManufacturer.MaxLength = 50;
			this.txtManufacturer.Name = "txtManufacturer";
			this.txtManufacturer.Size = new System.Drawing.Size(168, 20);
			this.txtManufacturer.TabIndex = 1;
			this.txtManufacturer.Text = "txtManufacturer";
			// 
			// txtDept
			// 
			this.txtDept.Location = new System.Drawing.Point(160, 44);
			this.txtDept.MaxLength = 50;
			this.txtDept.Name = "txtDept";
			this.txtDept.Size = new System.Drawing.Size(168, 20);
			this.txtDept.TabIndex = 2;
			this.txtDept.Text = "txtDept";
			// 
			// txtWeightSetNo1
			// 
			this.txtWeightSetNo1.Location = new System.Drawing.Point(160, 20);
			this.txtWeightSetNo1.MaxLength = 50;
			this.txtWeightSetNo1.Name = "txtWeightSetNo1";
			this.txtWeightSetNo1.Size = new System.Drawing.Size(168, 20);
			this.txtWeightSetNo1.TabIndex = 1;
			this.txtWeightSetNo1.Text = "txtWeightSetNo1";
			// 
			// txtClass1
			// 
			this.txtClass1.Location = new System.Drawing.Point(160, 68);
			this.txtClass1.MaxLength = 50;
			this.txtClass1.Name = "txtClass1";
			this.txtClass1.Size = new System.Drawing.Size(168, 20);
			this.txtClass1.TabIndex = 3;
			this.txtClass1.Text = "txtClass1";
			// 
			// txtCertificateNo1
			// 
			this.txtCertificateNo1.Location = new System.Drawing.Point(160, 44);
			this.txtCertificateNo1.MaxLength = 50;
			this.txtCertificateNo1.Name = "txtCertificateNo1";
			this.txtCertificateNo1.Size = new System.Drawing.Size(168, 20);
			this.txtCertificateNo1.TabIndex = 2;
			this.txtCertificateNo1.Text = "txtCertificateNo1";
			// 
			// txtDateOfIssue1
			// 
			this.txtDateOfIssue1.Location = new System.Drawing.Point(160, 92);
			this.txtDateOfIssue1.MaxLength = 50;
			this.txtDateOfIssue1.Name = "txtDateOfIssue1";
			this.txtDateOfIssue1.Size = new System.Drawing.Size(168, 20);
			this.txtDateOfIssue1.TabIndex = 4;
			this.txtDateOfIssue1.Text = "txtDateOfIssue1";
			// 
			// txtCalibrationDue1
			// 
			this.txtCalibrationDue1.Location = new System.Drawing.Point(160, 116);
			this.txtCalibrationDue1.MaxLength = 50;
			this.txtCalibrationDue1.Name = "txtCalibrationDue1";
			this.txtCalibrationDue1.Size = new System.Drawing.Size(168, 20);
			this.txtCalibrationDue1.TabIndex = 5;
			this.txtCalibrationDue1.Text = "txtCalibrationDue1";
			// 
			// txtWorkInstruction
			// 
			this.txtWorkInstruction.Location = new System.Drawing.Point(160, 20);
			this.txtWorkInstruction.MaxLength = 50;
			this.txtWorkInstruction.Name = "txtWorkInstruction";
			this.txtWorkInstruction.Size = new System.Drawing.Size(168, 20);
			this.txtWorkInstruction.TabIndex = 1;
			this.txtWorkInstruction.Text = "txtWorkInstruction";
			// 
			// btnReport
			// 
			this.btnReport.Location = new System.Drawing.Point(576, 400);
			this.btnReport.Name = "btnReport";
			this.btnReport.Size = new System.Drawing.Size(104, 23);
			this.btnReport.TabIndex = 40;
			this.btnReport.Text = "btnReport";
			this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
			// 
			// grpCustomer
			// 
			this.grpCustomer.Controls.Add(this.lblAddress4);
			this.grpCustomer.Controls.Add(this.txtAddress4);
			this.grpCustomer.Controls.Add(this.lblAddress3);
			this.grpCustomer.Controls.Add(this.lblCompany);
			this.grpCustomer.Controls.Add(this.lblAddress1);
			this.grpCustomer.Controls.Add(this.txtCompany);
			this.grpCustomer.Controls.Add(this.txtAddress1);
			this.grpCustomer.Controls.Add(this.txtAddress3);
			this.grpCustomer.Controls.Add(this.lblAddress2);
			this.grpCustomer.Controls.Add(this.txtAddress2);
			this.grpCustomer.Location = new System.Drawing.Point(8, 8);
			this.grpCustomer.Name = "grpCustomer";
			this.grpCustomer.Size = new System.Drawing.Size(336, 144);
			this.grpCustomer.TabIndex = 0;
			this.grpCustomer.TabStop = false;
			this.grpCustomer.Text = "Customer";
			// 
			// lblAddress4
			// 
			this.lblAddress4.Location = new System.Drawing.Point(8, 120);
			this.lblAddress4.Name = "lblAddress4";
			this.lblAddress4.Size = new System.Drawing.Size(144, 16);
			this.lblAddress4.TabIndex = 11;
			this.lblAddress4.Text = "Address4";
			// 
			// txtAddress4
			// 
			this.txtAddress4.Location = new System.Drawing.Point(160, 116);
			this.txtAddress4.Name = "txtAddress4";
			this.txtAddress4.Size = new System.Drawing.Size(168, 20);
			this.txtAddress4.TabIndex = 5;
			this.txtAddress4.Text = "txtAddress4";
			// 
			// grpBalance
			// 
			this.grpBalance.Controls.Add(this.lblReadability2);
			this.grpBalance.Controls.Add(this.lblReadability1);
			this.grpBalance.Controls.Add(this.lblMaxCapacity);
			this.grpBalance.Controls.Add(this.lblFineRange);
			this.grpBalance.Controls.Add(this.txtReadability2);
			this.grpBalance.Controls.Add(this.txtReadability1);
			this.grpBalance.Controls.Add(this.txtMaxCapacity);
			this.grpBalance.Controls.Add(this.txtFineRange);
			this.grpBalance.Controls.Add(this.lblDeptRoom);
			this.grpBalance.Controls.Add(this.txtManufacturer);
			this.grpBalance.Controls.Add(this.txtDept);
			this.grpBalance.Controls.Add(this.lblManufacturer);
			this.grpBalance.Location = new System.Drawing.Point(8, 224);
			this.grpBalance.Name = "grpBalance";
			this.grpBalance.Size = new System.Drawing.Size(336, 168);
			this.grpBalance.TabIndex = 15;
			this.grpBalance.TabStop = false;
			this.grpBalance.Text = "Balance";
			// 
			// lblReadability2
			// 
			this.lblReadability2.Location = new System.Drawing.Point(8, 144);
			this.lblReadability2.Name = "lblReadability2";
			this.lblReadability2.Size = new System.Drawing.Size(144, 16);
			this.lblReadability2.TabIndex = 14;
			this.lblReadability2.Text = "Readability";
			// 
			// lblReadability1
			// 
			this.lblReadability1.Location = new System.Drawing.Point(8, 96);
			this.lblReadability1.Name = "lblReadability1";
			this.lblReadability1.Size = new System.Drawing.Size(144, 16);
			this.lblReadability1.TabIndex = 13;
			this.lblReadability1.Text = "Readability";
			// 
			// lblMaxCapacity
			// 
			this.lblMaxCapacity.Location = new System.Drawing.Point(8, 72);
			this.lblMaxCapacity.Name = "lblMaxCapacity";
			this.lblMaxCapacity.Size = new System.Drawing.Size(144, 16);
			this.lblMaxCapacity.TabIndex = 12;
			this.lblMaxCapacity.Text = "Max Capacity";
			// 
			// lblFineRange
			// 
			this.lblFineRange.Location = new System.Drawing.Point(8, 120);
			this.lblFineRange.Name = "lblFineRange";
			this.lblFineRange.Size = new System.Drawing.Size(144, 16);
			this.lblFineRange.TabIndex = 11;
			this.lblFineRange.Text = "Fine Range";
			// 
			// txtReadability2
			// 
			this.txtReadability2.Location = new System.Drawing.Point(160, 140);
			this.txtReadability2.MaxLength = 50;
			this.txtReadability2.Name = "txtReadability2";
			this.txtReadability2.Size = new System.Drawing.Size(168, 20);
			this.txtReadability2.TabIndex = 6;
			this.txtReadability2.Text = "txtReadability2";
			// 
			// txtReadability1
			// 
			this.txtReadability1.Location = new System.Drawing.Point(160, 92);
			this.txtReadability1.MaxLength = 50;
			this.txtReadability1.Name = "txtReadability1";
			this.txtReadability1.Size = new System.Drawing.Size(168, 20);
			this.txtReadability1.TabIndex = 4;
			this.txtReadability1.Text = "txtReadability1";
			// 
			// txtMaxCapacity
			// 
			this.txtMaxCapacity.Location = new System.Drawing.Point(160, 68);
			this.txtMaxCapacity.MaxLength = 50;
			this.txtMaxCapacity.Name = "txtMaxCapacity";
			this.txtMaxCapacity.Size = new System.Drawing.Size(168, 20);
			this.txtMaxCapacity.TabIndex = 3;
			this.txtMaxCapacity.Text = "txtMaxCapacity";
			// 
			// txtFineRange
			// 
			this.txtFineRange.Location = new System.Drawing.Point(160, 116);
			this.txtFineRange.MaxLength = 50;
			this.txtFineRange.Name = "txtFineRange";
			this.txtFineRange.Size = new System.Drawing.Size(168, 20);
			this.txtFineRange.TabIndex = 5;
			this.txtFineRange.Text = "txtFineRange";
			// 
			// grpWeightSet1
			// 
			this.grpWeightSet1.Controls.Add(this.lblCertificateNo1);
			this.grpWeightSet1.Controls.Add(this.txtCertificateNo1);
			this.grpWeightSet1.Controls.Add(this.lblClass1);
			this.grpWeightSet1.Controls.Add(this.txtWeightSetNo1);
			this.grpWeightSet1.Controls.Add(this.txtDateOfIssue1);
			this.grpWeightSet1.Controls.Add(this.txtCalibrationDue1);
			this.grpWeightSet1.Controls.Add(this.lblCalibrationDue1);
			this.grpWeightSet1.Controls.Add(this.txtClass1);
			this.grpWeightSet1.Controls.Add(this.lblDateOfIssue1);
			this.grpWeightSet1.Controls.Add(this.lblWeightSetNo1);
			this.grpWeightSet1.Location = new System.Drawing.Point(352, 104);
			this.grpWeightSet1.Name = "grpWeightSet1";
			this.grpWeightSet1.Size = new System.Drawing.Size(336, 144);
			this.grpWeightSet1.TabIndex = 30;
			this.grpWeightSet1.TabStop = false;
			this.grpWeightSet1.Text = "Reference Weights, Weight Set 1";
			// 
			// grpProcedure
			// 
			this.grpProcedure.Controls.Add(this.txtWorkInstruction);
			this.grpProcedure.Controls.Add(this.lblWorkInstruction);
			this.grpProcedure.Controls.Add(this.rdoAsFound);
			this.grpProcedure.Controls.Add(this.rdoAsLeft);
			this.grpProcedure.Location = new System.Drawing.Point(8, 152);
			this.grpProcedure.Name = "grpProcedure";
			this.grpProcedure.Size = new System.Drawing.Size(336, 72);
			this.grpProcedure.TabIndex = 5;
			this.grpProcedure.TabStop = false;
			this.grpProcedure.Text = "Procedure Statement";
			// 
			// rdoAsFound
			// 
			this.rdoAsFound.Checked = true;
			this.rdoAsFound.Location = new System.Drawing.Point(8, 48);
			this.rdoAsFound.Name = "rdoAsFound";
			this.rdoAsFound.Size = new System.Drawing.Size(144, 16);
			this.rdoAsFound.TabIndex = 2;
			this.rdoAsFound.TabStop = true;
			this.rdoAsFound.Text = "As Found";
			// 
			// rdoAsLeft
			// 
			this.rdoAsLeft.Location = new System.Drawing.Point(168, 48);
			this.rdoAsLeft.Name = "rdoAsLeft";
			this.rdoAsLeft.Size = new System.Drawing.Size(152, 16);
			this.rdoAsLeft.TabIndex = 2;
			this.rdoAsLeft.Text = "As Left";
			// 
			// grpWeightSet2
			// 
			this.grpWeightSet2.Controls.Add(this.lblCertificateNo2);
			this.grpWeightSet2.Controls.Add(this.txtCertificateNo2);
			this.grpWeightSet2.Controls.Add(this.lblClass2);
			this.grpWeightSet2.Controls.Add(this.txtWeightSetNo2);
			this.grpWeightSet2.Controls.Add(this.txtDateOfIssue2);
			this.grpWeightSet2.Controls.Add(this.txtCalibrationDue2);
			this.grpWeightSet2.Controls.Add(this.lblCalibrationDue2);
			this.grpWeightSet2.Controls.Add(this.txtClass2);
			this.grpWeightSet2.Controls.Add(this.lblDateOfIssue2);
			this.grpWeightSet2.Controls.Add(this.lblWeightSetNo2);
			this.grpWeightSet2.Location = new System.Drawing.Point(352, 248);
			this.grpWeightSet2.Name = "grpWeightSet2";
			this.grpWeightSet2.Size = new System.Drawing.Size(336, 144);
			this.grpWeightSet2.TabIndex = 35;
			this.grpWeightSet2.TabStop = false;
			this.grpWeightSet2.Text = "Reference Weights, Weight Set 2";
			// 
			// lblCertificateNo2
			// 
			this.lblCertificateNo2.Location = new System.Drawing.Point(8, 48);
			this.lblCertificateNo2.Name = "lblCertificateNo2";
			this.lblCertificateNo2.Size = new System.Drawing.Size(144, 16);
			this.lblCertificateNo2.TabIndex = 17;
			this.lblCertificateNo2.Text = "Certificate No.";
			// 
			// txtCertificateNo2
			// 
			this.txtCertificateNo2.Location = new System.Drawing.Point(160, 44);
			this.txtCertificateNo2.MaxLength = 50;
			this.txtCertificateNo2.Name = "txtCertificateNo2";
			this.txtCertificateNo2.Size = new System.Drawing.Size(168, 20);
			this.txtCertificateNo2.TabIndex = 2;
			this.txtCertificateNo2.Text = "txtCertificateNo2";
			// 
			// lblClass2
			// 
			this.lblClass2.Location = new System.Drawing.Point(8, 72);
			this.lblClass2.Name = "lblClass2";
			this.lblClass2.Size = new System.Drawing.Size(144, 16);
			this.lblClass2.TabIndex = 14;
			this.lblClass2.Text = "Class";
			// 
			// txtWeightSetNo2
			// 
			this.txtWeightSetNo2.Location = new System.Drawing.Point(160, 20);
			this.txtWeightSetNo2.MaxLength = 50;
			this.txtWeightSetNo2.Name = "txtWeightSetNo2";
			this.txtWeightSetNo2.Size = new System.Drawing.Size(168, 20);
			this.txtWeightSetNo2.TabIndex = 1;
			this.txtWeightSetNo2.Text = "txtWeightSetNo2";
			// 
			// txtDateOfIssue2
			// 
			this.txtDateOfIssue2.Location = new System.Drawing.Point(160, 92);
			this.txtDateOfIssue2.MaxLength = 50;
			this.txtDateOfIssue2.Name = "txtDateOfIssue2";
			this.txtDateOfIssue2.Size = new System.Drawing.Size(168, 20);
			this.txtDateOfIssue2.TabIndex = 4;
			this.txtDateOfIssue2.Text = "txtDateOfIssue2";
			// 
			// txtCalibrationDue2
			// 
			this.txtCalibrationDue2.Location = new System.Drawing.Point(160, 116);
			this.txtCalibrationDue2.MaxLength = 50;
			this.txtCalibrationDue2.Name = "txtCalibrationDue2";
			this.txtCalibrationDue2.Size = new System.Drawing.Size(168, 20);
			this.txtCalibrationDue2.TabIndex = 5;
			this.txtCalibrationDue2.Text = "txtCalibrationDue2";
			// 
			// lblCalibrationDue2
			// 
			this.lblCalibrationDue2.Location = new System.Drawing.Point(8, 120);
			this.lblCalibrationDue2.Name = "lblCalibrationDue2";
			this.lblCalibrationDue2.Size = new System.Drawing.Size(144, 16);
			this.lblCalibrationDue2.TabIndex = 15;
			this.lblCalibrationDue2.Text = "Calibration Due";
			// 
			// txtClass2
			// 
			this.txtClass2.Location = new System.Drawing.Point(160, 68);
			this.txtClass2.MaxLength = 50;
			this.txtClass2.Name = "txtClass2";
			this.txtClass2.Size = new System.Drawing.Size(168, 20);
			this.txtClass2.TabIndex = 3;
			this.txtClass2.Text = "txtClass2";
			// 
			// lblDateOfIssue2
			// 
			this.lblDateOfIssue2.Location = new System.Drawing.Point(8, 96);
			this.lblDateOfIssue2.Name = "lblDateOfIssue2";
			this.lblDateOfIssue2.Size = new System.Drawing.Size(144, 16);
			this.lblDateOfIssue2.TabIndex = 16;
			this.lblDateOfIssue2.Text = "Date Of Issue";
			// 
			// lblWeightSetNo2
			// 
			this.lblWeightSetNo2.Location = new System.Drawing.Point(8, 24);
			this.lblWeightSetNo2.Name = "lblWeightSetNo2";
			this.lblWeightSetNo2.Size = new System.Drawing.Size(144, 16);
			this.lblWeightSetNo2.TabIndex = 12;
			this.lblWeightSetNo2.Text = "Weight Set No.";
			// 
			// grpServiceProvider
			// 
			this.grpServiceProvider.Controls.Add(this.lblProvider1);
			this.grpServiceProvider.Controls.Add(this.lblProvider2);
			this.grpServiceProvider.Controls.Add(this.txtProvider1);
			this.grpServiceProvider.Controls.Add(this.txtProvider2);
			this.grpServiceProvider.Controls.Add(this.lblProvider3);
			this.grpServiceProvider.Controls.Add(this.txtProvider3);
			this.grpServiceProvider.Location = new System.Drawing.Point(352, 8);
			this.grpServiceProvider.Name = "grpServiceProvider";
			this.grpServiceProvider.Size = new System.Drawing.Size(336, 96);
			this.grpServiceProvider.TabIndex = 20;
			this.grpServiceProvider.TabStop = false;
			this.grpServiceProvider.Text = "Service Provider";
			// 
			// lblProvider1
			// 
			this.lblProvider1.Location = new System.Drawing.Point(8, 24);
			this.lblProvider1.Name = "lblProvider1";
			this.lblProvider1.Size = new System.Drawing.Size(144, 16);
			this.lblProvider1.TabIndex = 4;
			this.lblProvider1.Text = "Company";
			// 
			// lblProvider2
			// 
			this.lblProvider2.Location = new System.Drawing.Point(8, 48);
			this.lblProvider2.Name = "lblProvider2";
			this.lblProvider2.Size = new System.Drawing.Size(144, 16);
			this.lblProvider2.TabIndex = 9;
			this.lblProvider2.Text = "Address1";
			// 
			// txtProvider1
			// 
			this.txtProvider1.Location = new System.Drawing.Point(160, 20);
			this.txtProvider1.MaxLength = 50;
			this.txtProvider1.Name = "txtProvider1";
			this.txtProvider1.Size = new System.Drawing.Size(168, 20);
			this.txtProvider1.TabIndex = 1;
			this.txtProvider1.Text = "txtProvider1";
			// 
			// txtProvider2
			// 
			this.txtProvider2.Location = new System.Drawing.Point(160, 44);
			this.txtProvider2.MaxLength = 50;
			this.txtProvider2.Name = "txtProvider2";
			this.txtProvider2.Size = new System.Drawing.Size(168, 20);
			this.txtProvider2.TabIndex = 2;
			this.txtProvider2.Text = "txtProvider2";
			// 
			// lblProvider3
			// 
			this.lblProvider3.Location = new System.Drawing.Point(8, 72);
			this.lblProvider3.Name = "lblProvider3";
			this.lblProvider3.Size = new System.Drawing.Size(144, 16);
			this.lblProvider3.TabIndex = 10;
			this.lblProvider3.Text = "Address2";
			// 
			// txtProvider3
			// 
			this.txtProvider3.Location = new System.Drawing.Point(160, 68);
			this.txtProvider3.MaxLength = 50;
			this.txtProvider3.Name = "txtProvider3";
			this.txtProvider3.Size = new System.Drawing.Size(168, 20);
			this.txtProvider3.TabIndex = 3;
			this.txtProvider3.Text = "txtProvider3";
			// 
			// chkUseLast
			// 
			this.chkUseLast.Location = new System.Drawing.Point(16, 400);
			this.chkUseLast.Name = "chkUseLast";
			this.chkUseLast.Size = new System.Drawing.Size(328, 16);
			this.chkUseLast.TabIndex = 55;
			this.chkUseLast.Text = "chkUseLast";
			this.chkUseLast.CheckedChanged += new System.EventHandler(this.chkUseLast_CheckedChanged);
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(360, 400);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(64, 16);
			this.lblVersion.TabIndex = 56;
			this.lblVersion.Text = "v0.0";
			// 
			// Form1
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(696, 430);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.chkUseLast);
			this.Controls.Add(this.grpProcedure);
			this.Controls.Add(this.grpWeightSet1);
			this.Controls.Add(this.grpBalance);
			this.Controls.Add(this.grpCustomer);
			this.Controls.Add(this.btnReport);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.grpWeightSet2);
			this.Controls.Add(this.grpServiceProvider);
			
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "Form1";
			this.Text = "LARS Powered By MiraCal";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.grpCustomer.ResumeLayout(false);
			this.grpBalance.ResumeLayout(false);
			this.grpWeightSet1.ResumeLayout(false);
			this.grpProcedure.ResumeLayout(false);
			this.grpWeightSet2.ResumeLayout(false);
			this.grpServiceProvider.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//INPUT: None
		//OUTPUT: None
		//PURPOSE: opens and reads the configuration file
		private void openXML()
		{
				// Read first because every translation lookup below depends on it.
				language = fr.getInfo("Language");

				// The font family comes from the translation file and the size is fixed at 8.5
				// points, replacing the designer's Arial 8.25.
				Font f = new Font(fr.getTranslation("Use_Font", "Font", language), 8.5F);
				this.Font = f;
				this.grpCustomer.Text = fr.getTranslation("Customer_Heading", "Customer", language);
				this.lblCompany.Text = fr.getTranslation("Customer_Heading", "Company", language);
				this.lblAddress1.Text = fr.getTranslation("Customer_Heading", "Address1", language);
				this.lblAddress2.Text = fr.getTranslation("Customer_Heading", "Address2", language);
				this.lblAddress3.Text = fr.getTranslation("Customer_Heading", "Address3", language);
				this.lblAddress4.Text = fr.getTranslation("Customer_Heading", "Address4", language);
				this.grpServiceProvider.Text = fr.getTranslation("Customer_Heading", "Service_Provider", language);
				this.lblProvider1.Text = fr.getTranslation("Customer_Heading", "Provider_Company", language);
				this.lblProvider2.Text = fr.getTranslation("Customer_Heading", "Provider_Address1", language);
				this.lblProvider3.Text = fr.getTranslation("Customer_Heading", "Provider_Address2", language);
				this.grpBalance.Text = fr.getTranslation("Balance_Heading", "Balance", language);
				this.lblManufacturer.Text = fr.getTranslation("Balance_Heading", "Manufacturer", language);
				this.lblDeptRoom.Text = fr.getTranslation("Balance_Heading", "Dept_Room", language);
				this.lblFineRange.Text = fr.getTranslation("Balance_Heading", "Fine_Range", language);
				this.lblMaxCapacity.Text = fr.getTranslation("Balance_Heading", "Max_Capacity", language);
				this.lblReadability1.Text = fr.getTranslation("Balance_Heading", "Readability", language);
				this.lblReadability2.Text = fr.getTranslation("Balance_Heading", "Readability", language);
				// The caption is built from two translated pieces, giving for example "Reference
				// Weights, Weight Set 1" when the translations are the English words.
				this.grpWeightSet1.Text = fr.getTranslation("Reference_Heading", "Reference_Weights", language) + ", ";
				this.grpWeightSet1.Text += fr.getTranslation("Reference_Heading", "Weight_Set", language) + " 1";
				this.lblWeightSetNo1.Text = fr.getTranslation("Reference_Heading", "Weight_Set_No", language);
				this.lblClass1.Text = fr.getTranslation("Reference_Heading", "Class", language);
				this.lblCertificateNo1.Text = fr.getTranslation("Reference_Heading", "Certificate_No", language);
				this.lblDateOfIssue1.Text = fr.getTranslation("Reference_Heading", "Date_Of_Issue", language);
				this.lblCalibrationDue1.Text = fr.getTranslation("Reference_Heading", "Calibration_Due", language);
				this.grpWeightSet2.Text = fr.getTranslation("Reference_Heading", "Reference_Weights", language) + ", ";
				this.grpWeightSet2.Text += fr.getTranslation("Reference_Heading", "Weight_Set", language) + " 2";
				this.lblWeightSetNo2.Text = fr.getTranslation("Reference_Heading", "Weight_Set_No", language);
				this.lblClass2.Text = fr.getTranslation("Reference_Heading", "Class", language);
				this.lblCertificateNo2.Text = fr.getTranslation("Reference_Heading", "Certificate_No", language);
				this.lblDateOfIssue2.Text = fr.getTranslation("Reference_Heading", "Date_Of_Issue", language);
				this.lblCalibrationDue2.Text = fr.getTranslation("Reference_Heading", "Calibration_Due", language);
				this.grpProcedure.Text = fr.getTranslation("Procedure", "Procedure_Statement", language);
				this.lblWorkInstruction.Text = fr.getTranslation("Procedure", "Work_Instruction", language);
				this.rdoAsFound.Text = fr.getTranslation("Procedure", "As_Found", language);
				this.rdoAsLeft.Text = fr.getTranslation("Procedure", "As_Left", language);
				// The leading "&" makes the first character of the translated caption the button's
				// Alt access key.
				this.btnClose.Text = "&" + fr.getTranslation("User_Input", "Close", language);
				this.btnReport.Text = "&" + fr.getTranslation("User_Input", "Save", language);
				this.chkUseLast.Text = "&" + fr.getTranslation("User_Input", "Load_Previous", language);
			
					
		}

		//INPUT: None
		//OUTPUT: None
		//PURPOSE: Event handler for close button
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Ends the whole application, not just this form.
			Application.Exit();
		}

		//INPUT: None
		//OUTPUT: None
		//PURPOSE: Event handler for report button
		private void btnReport_Click(object sender, System.EventArgs e)
		{
			// Nothing is copied or saved if any required field is empty.
			if(FieldValidation() == false)
				return;
			// Each single quote is doubled before storing, so a value like O'Neil becomes O''Neil
			// in the report.
			lr.Company = txtCompany.Text.Replace("'","''");
			lr.Address1 = txtAddress1.Text.Replace("'","''");
			lr.Address2 = txtAddress2.Text.Replace("'","''");
			lr.Address3 = txtAddress3.Text.Replace("'", "''");
			lr.Address4 = txtAddress4.Text.Replace("'", "''");
			lr.Manufacturer = txtManufacturer.Text.Replace("'","''");
			lr.DeptRoom = txtDept.Text.Replace("'","''");
			lr.WorkInstruction = txtWorkInstruction.Text.Replace("'", "''");
			// Only As Found is stored; As Left is implied by false.
			lr.AsFound = rdoAsFound.Checked;
			lr.FineRange = txtFineRange.Text.Replace("'","''");
			lr.MaxCapacity = txtMaxCapacity.Text.Replace("'","''");
			lr.Readability = txtReadability1.Text.Replace("'", "''");
			lr.Readability2 = txtReadability2.Text.Replace("'","''");
			lr.Provider1 = txtProvider1.Text.Replace("'","''");
			lr.Provider2 = txtProvider2.Text.Replace("'","''");
			lr.Provider3 = txtProvider3.Text.Replace("'","''");
			lr.WeightSetNo1 = txtWeightSetNo1.Text.Replace("'","''");
			lr.Class1 = txtClass1.Text.Replace("'","''");
			lr.CertificateNo1 = txtCertificateNo1.Text.Replace("'","''");
			lr.DateOfIssue1 = txtDateOfIssue1.Text.Replace("'","''");
			lr.CalibrationDue1 = txtCalibrationDue1.Text.Replace("'", "''");
			lr.WeightSetNo2 = txtWeightSetNo2.Text.Replace("'","''");
			lr.Class2 = txtClass2.Text.Replace("'","''");
			lr.CertificateNo2 = txtCertificateNo2.Text.Replace("'","''");
			lr.DateOfIssue2 = txtDateOfIssue2.Text.Replace("'","''");
			lr.CalibrationDue2 = txtCalibrationDue2.Text.Replace("'", "''");
			lr.LPBMVersion = this.lblVersion.Text;

			// After a save attempt, every input, the Save button and the Use Last checkbox are
			// disabled, so this form cannot edit or save the record again; Close stays enabled.
			txtCompany.Enabled = false;
			txtAddress1.Enabled = false;
			txtAddress2.Enabled = false;
			txtAddress3.Enabled = false;
			txtAddress4.Enabled = false;
			txtWorkInstruction.Enabled = false;
			txtManufacturer.Enabled = false;
			txtDept.Enabled = false;
			txtFineRange.Enabled = false;
			txtMaxCapacity.Enabled = false;
			txtReadability1.Enabled = false;
			txtReadability2.Enabled = false;
			txtProvider1.Enabled = false;
			txtProvider2.Enabled = false;
			txtProvider3.Enabled = false;
			txtWeightSetNo1.Enabled = false;
			txtClass1.Enabled = false;
			txtCertificateNo1.Enabled = false;
			txtDateOfIssue1.Enabled = false;
			txtCalibrationDue1.Enabled = false;
			txtWeightSetNo2.Enabled = false;
			txtClass2.Enabled = false;
			txtCertificateNo2.Enabled = false;
			txtDateOfIssue2.Enabled = false;
			txtCalibrationDue2.Enabled = false;
			rdoAsFound.Enabled = false;
			rdoAsLeft.Enabled = false;
			btnReport.Enabled = false;
			chkUseLast.Enabled = false;

			bool err = false;

			// A false return from update or add is treated as success, and only then is the
			// preview opened.
			if(updateFlag)
				err = lr.update();
			else
			{
				// A new certificate needs its number before add is called.
				lr.CertificateNo = certificateNo();
				err = lr.add();
			}
			if(err == false)
			{
				// Opens the preview for the certificate just saved, under the number held in lr.
				PrintPreview pp = new PrintPreview(lr.CertificateNo,true);
				pp.Show();
			}
		}

		/// <summary>
		/// Checking the box loads the record with the highest certificate number into the fields;
		/// an empty number means no saved record, so the form is left as it is. Unchecking clears
		/// all fields.
		/// </summary>
		private void chkUseLast_CheckedChanged(object sender, System.EventArgs e)
		{
			LARS_Report temp = new LARS_Report();
			if(chkUseLast.Checked)
			{
				string CertNo = temp.getMaxCertificateNo();
				if(CertNo != "")
					setOldInfo(CertNo);
				else
					return;
			}else{
				clearForm();
			}
		}

		/// <summary>
		/// Copies a stored report's values into the controls; if getReport returns null, nothing
		/// changes.
		/// </summary>
		private void setOldInfo(string CertNo)
		{
			LARS_Report tempReport = new LARS_Report();
			tempReport = tempReport.getReport(CertNo);
			if(tempReport != null)
			{
				txtCompany.Text = tempReport.Company;
				txtAddress1.Text = tempReport.Address1;
				txtAddress2.Text = tempReport.Address2;
				txtAddress3.Text = tempReport.Address3;
				txtAddress4.Text = tempReport.Address4;
				txtWorkInstruction.Text = tempReport.WorkInstruction;
				txtManufacturer.Text = tempReport.Manufacturer;
				txtDept.Text = tempReport.DeptRoom;
				txtFineRange.Text = tempReport.FineRange;
				txtMaxCapacity.Text = tempReport.MaxCapacity;
				txtReadability1.Text = tempReport.Readability;
				txtReadability2.Text = tempReport.Readability2;
				txtProvider1.Text = tempReport.Provider1;
				txtProvider2.Text = tempReport.Provider2;
				txtProvider3.Text = tempReport.Provider3;
				txtWeightSetNo1.Text = tempReport.WeightSetNo1;
				txtClass1.Text = tempReport.Class1;
				txtCertificateNo1.Text = tempReport.CertificateNo1;
				txtDateOfIssue1.Text = tempReport.DateOfIssue1;
				txtCalibrationDue1.Text = tempReport.CalibrationDue1;
				txtWeightSetNo2.Text = tempReport.WeightSetNo2;
				txtClass2.Text = tempReport.Class2;
				txtCertificateNo2.Text = tempReport.CertificateNo2;
				txtDateOfIssue2.Text = tempReport.DateOfIssue2;
				txtCalibrationDue2.Text = tempReport.CalibrationDue2;
				// Both radio buttons are set explicitly from the stored flag, keeping the pair
				// consistent.
				rdoAsFound.Checked = Convert.ToBoolean(tempReport.AsFound);
				rdoAsLeft.Checked = !Convert.ToBoolean(tempReport.AsFound);
				txtMaxCapacity.Text = tempReport.MaxCapacity;
				txtReadability1.Text = tempReport.Readability;
				// Readability2 and Fine Range are then taken from the form's own report lr rather
				// than the stored one, unless lr holds "N/A"; for a new certificate lr holds the
				// values read from the .cal file.
				if(lr.Readability2!="N/A")
					txtReadability2.Text = lr.Readability2;
				if(lr.FineRange!="N/A")
					txtFineRange.Text = lr.FineRange;
			}
		}

		/// <summary>
		/// Empties every text box and resets the procedure to As Found; lr and the weight set 2
		/// visibility are not touched.
		/// </summary>
		private void clearForm()
		{
			txtCompany.Text = "";
			txtAddress1.Text = "";
			txtAddress2.Text = "";
			txtAddress3.Text = "";
			txtAddress4.Text = "";
			txtWorkInstruction.Text = "";
			txtManufacturer.Text = "";
			txtDept.Text = "";
			txtFineRange.Text = "";
			txtMaxCapacity.Text = "";
			txtReadability1.Text = "";
			txtReadability2.Text = "";
			txtProvider1.Text = "";
			txtProvider2.Text = "";
			txtProvider3.Text = "";
			txtWeightSetNo1.Text = "";
			txtClass1.Text = "";
			txtCertificateNo1.Text = "";
			txtDateOfIssue1.Text = "";
			txtCalibrationDue1.Text = "";
			txtWeightSetNo2.Text = "";
			txtClass2.Text = "";
			txtCertificateNo2.Text = "";
			txtDateOfIssue2.Text = "";
			txtCalibrationDue2.Text = "";
			rdoAsFound.Checked = true;
			rdoAsLeft.Checked = false;
		}

		/// <summary>
		/// Checks fields in screen order and stops at the first one that is empty after trimming.
		/// The message names that field by its group caption and label, and the method returns
		/// false.
		/// </summary>
		private bool FieldValidation()
		{
			string s = "";
			// Address lines are required only while their label caption is non-empty, so a blank
			// translated label makes that line optional.
			if(txtCompany.Text.Trim().Length == 0)
				s = grpCustomer.Text + " " + lblCompany.Text;
			else if(lblAddress1.Text != "" && txtAddress1.Text.Trim().Length == 0)
				s = grpCustomer.Text + " " + lblAddress1.Text;
			else if(lblAddress2.Text != "" && txtAddress2.Text.Trim().Length == 0)
				s = grpCustomer.Text + " " + lblAddress2.Text;
			else if(lblAddress3.Text != "" && txtAddress3.Text.Trim().Length == 0)
				s = grpCustomer.Text + " " + lblAddress3.Text;
			else if (lblAddress4.Text != "" && txtAddress4.Text.Trim().Length == 0)
				s = grpCustomer.Text + " " + lblAddress4.Text;
			else if(txtWorkInstruction.Text.Trim().Length == 0)
				s = lblWorkInstruction.Text;
			else if(txtManufacturer.Text.Trim().Length == 0)
				s = lblManufacturer.Text;
			else if(txtDept.Text.Trim().Length == 0)
				s = lblDeptRoom.Text;
			else if(txtFineRange.Text.Trim().Length == 0)
				s = lblFineRange.Text;
			else if(txtMaxCapacity.Text.Trim().Length == 0)
				s = lblMaxCapacity.Text;
			else if(txtReadability1.Text.Trim().Length == 0)
				s = lblReadability1.Text;
			else if(txtReadability2.Text.Trim().Length == 0)
				s = lblReadability2.Text;
			else if(txtProvider1.Text.Trim().Length == 0)
				s = grpServiceProvider.Text + " " + lblProvider1.Text;
			else if(txtProvider2.Text.Trim().Length == 0)
				s = grpServiceProvider.Text + " " + lblProvider2.Text;
			else if(txtProvider3.Text.Trim().Length == 0)
				s = grpServiceProvider.Text + " " + lblProvider3.Text;
			else if(txtWeightSetNo1.Text.Trim().Length == 0)
				s = lblWeightSetNo1.Text;
			else if(txtClass1.Text.Trim().Length == 0)
				s = lblClass1.Text;
			else if(txtCertificateNo1.Text.Trim().Length == 0)
				s = lblCertificateNo1.Text;
			else if(txtDateOfIssue1.Text.Trim().Length == 0)
				s = lblDateOfIssue1.Text;
			else if (txtCalibrationDue1.Text.Trim().Length == 0)
				s = lblCalibrationDue1.Text;
			else if(grpWeightSet2.Visible)
				if(txtWeightSetNo2.Text.Trim().Length == 0)
					s = lblWeightSetNo2.Text;
				else if(txtClass2.Text.Trim().Length == 0)
					s = lblClass2.Text;
				else if(txtCertificateNo2.Text.Trim().Length == 0)
					s = lblCertificateNo2.Text;
				else if(txtDateOfIssue2.Text.Trim().Length == 0)
					s = lblDateOfIssue2.Text;
				else if (txtCalibrationDue2.Text.Trim().Length == 0)
					s = lblCalibrationDue2.Text;
			
			// The message joins the translated "Cannot_Leave" text, the field name and the
			// translated "Empty" text with spaces.
			if(s != "")
			{
				string[] mBoxMessage = {fr.getTranslation("Error_Messages", "Cannot_Leave", language), " ",
						s, " ", fr.getTranslation("Error_Messages", "Empty", language)};
				MessageBox.Show(string.Concat(mBoxMessage), fr.getTranslation("Error_Messages", "Missing_Information",language));
				return false;
			}
			else return true;
			
		}

		/// <summary>
		/// Builds a number of the form ID-Country+counter-timestamp. The counter is the previous
		/// highest number's counter plus one, wrapping from 9999 back to 1.
		/// </summary>
		private string certificateNo()
		{
			string s = "";
			int currCert = 1;
			char[] sep = new char[1];
			sep[0] = '-';
			string[] certNo;

			LARS_Report tempReport = new LARS_Report();
			string lastCertNo = tempReport.getMaxCertificateNo();
			if(lastCertNo != "")
			{
				// Splits into at most three parts, so any further hyphens stay inside the third
				// part; with fewer than three parts the counter stays at 1.
				certNo = lastCertNo.Split(sep,3);
				if(certNo.Length == 3)
				{
					
					if(certNo[1] != "" && certNo[1] != "N/A")
					{
						// Takes characters 2 to 5 of the middle part as the counter: "XX0042"
						// gives 42, the next counter is 43, and it is padded to "0043". The middle
						// part needs at least six characters.
						currCert = Convert.ToInt32(certNo[1].Substring(2,4));
						if(currCert == 9999)
							currCert = 1;
						else
							currCert++;
					}
				}
			}else
				currCert = 1;
			

			// Timestamp of 14 digits: month, day, four-digit year, 24-hour hours, minutes and
			// seconds.
			string s1 = System.DateTime.Now.ToString("MMddyyyyHHmmss",System.Globalization.CultureInfo.CurrentCulture);
			string s2 = currCert.ToString().PadLeft(4,'0');
			// The Country setting sits directly before the counter in the middle part, and the
			// next call reads the counter from offset 2, which matches only if the Country value
			// is two characters long.
			s = fr.getInfo("ID") + "-" + fr.getInfo("Country") + s2 + "-" + s1;
			return s;
			
		}
		
	}
}
