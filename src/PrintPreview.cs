/*
 * Builds a certificate report for one certificate number, shows it in a maximized report viewer
 * and can also save it as a PDF. The parameterized constructor fetches the report record through
 * LARS_Report and loads the report template from the current directory. It then gives every report
 * parameter the record's ID. Tables whose names start with "RPT" get database credentials, and the
 * other tables read a language-specific XML dataset. If asked to, it exports the result to a
 * folder under the user's personal documents folder. The loaded report document is registered in
 * components, so disposing the form releases it.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using ISFSCommon;

namespace LARS_Extender
{
	/// <summary>
	/// Summary description for PrintPreview.
	/// </summary>
	public class PrintPreview : System.Windows.Forms.Form
	{
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        
        public PrintPreview()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// InitializeComponent must run first because it creates crystalReportViewer1, which the
        /// later steps configure. Save set to true also writes the report to disk as a PDF.
        /// </summary>
        public PrintPreview(String CertificateNo, bool Save)
        {
            String currDir = System.IO.Directory.GetCurrentDirectory();
            String fileName = currDir + "\\LarsReport.rpt";

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            ILogger myLog = LogManager.GetLogger(this.GetType());
            myLog.Debug("Creating the LARS report");
            LARS_Report myReport = new LARS_Report();
            myLog.Debug("Retrieving the report (" + CertificateNo + ")");
            // getReport returns the instance that is used from here on; the object created just
            // above only serves to make this call.
            myReport = myReport.getReport(CertificateNo);
            myLog.Debug("Updating the report header image");
            myReport.updatePicture(currDir);

            myLog.Debug("Initializing the Crystal Engine");
            CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            // The report document is disposed with the form, whether or not it loads.
            components = new System.ComponentModel.Container();
            // The document is registered before Load is attempted, so it is still released on
            // Dispose if the load fails and the constructor returns early.
            components.Add(cryRpt);

            try
            {
                myLog.Debug("Attempting to load the report (" + fileName + ")");
                cryRpt.Load(fileName);
            } catch (Exception e) {
                myLog.Error("Error loading the report: " + e.StackTrace);
                MessageBox.Show("Error laoding report.  The report apppears to be missing.  Please Reinstall.",
                    "Error Loading Report");
                // The form is still constructed and can still be shown, but its viewer has no
                // report source.
                return;
            }

            //Initialize Form
            myLog.Debug("Adding the report to the report viewer");
            crystalReportViewer1.ReportSource = cryRpt;

            myLog.Debug("Setting the logon info");
            // The viewer's logon list is replaced with a single entry naming one table.
            crystalReportViewer1.LogOnInfo = new TableLogOnInfos();
            TableLogOnInfo logonInfo = new TableLogOnInfo();
            logonInfo.TableName = "RPT_Failed_Count;1";
            logonInfo.ConnectionInfo.UserID = "LPBMUser";
            logonInfo.ConnectionInfo.Password = "<database-password>";
            crystalReportViewer1.LogOnInfo.Add(logonInfo);

            //this is the way to set the CR parameters.
            ParameterFieldDefinitions defs = cryRpt.DataDefinition.ParameterFields;
            myLog.Debug("Setting the parameters for any of the database queries in the report");
            // Each parameter gets the same value, the record's ReportID, added to its current
            // values and then applied.
            foreach(ParameterFieldDefinition def in defs)
            {
                ParameterValues vals = def.CurrentValues;
                ParameterDiscreteValue val = new ParameterDiscreteValue();
                val.Value = myReport.ReportID;
                vals.Add(val);
                def.ApplyCurrentValues(vals);
            }
            
            //set the db datasource and set the logons for the tables.
            myLog.Debug("Setting up the data references");
            DataSet myRptData = new DataSet();
            // The dataset file is chosen by the record's language; for example, Language "en"
            // reads currDir\en.xml.
            String xmlFileLoc = currDir + "\\" + myReport.Language + ".xml";
            myRptData.ReadXml(xmlFileLoc);

            for (int i=0; i < cryRpt.Database.Tables.Count; i++)
            {
                String tableName = cryRpt.Database.Tables[i].Name;
                logonInfo = cryRpt.Database.Tables[i].LogOnInfo;

                // Tables not named with the "RPT" prefix are fed from the XML dataset with blank
                // credentials. "RPT" tables keep a database connection and get the fixed user ID
                // and password.
                if (tableName.Substring(0,3) != "RPT")
                {
                    myLog.Debug("Adding an XML file reference (" + xmlFileLoc + ")");
                    logonInfo.ConnectionInfo.UserID = "";
                    logonInfo.ConnectionInfo.Password = "";
                    cryRpt.Database.Tables[i].SetDataSource(myRptData);
                }
                else
                {
                    myLog.Debug("Adding an table reference (" + tableName + ")");
                    logonInfo.ConnectionInfo.UserID = "LPBMUser";
                    logonInfo.ConnectionInfo.Password = "<database-password>";
                }
                myLog.Debug("Applying the logon info to the report");
                // The logon info is applied in both branches, after the credentials above have
                // been set on it.
                cryRpt.Database.Tables[i].ApplyLogOnInfo(logonInfo);

                // A failed connectivity test is only logged as a warning, and setup carries on
                // with the next table.
                if (!cryRpt.Database.Tables[i].TestConnectivity())
                {
                    myLog.Warn("Tested connectivity: FAILED for " + tableName);
                }
            }

            myLog.Debug("Adding the report to the report viewer (again, just to make sure ...)");
            // The source is assigned again after the parameters and table data have been set.
            crystalReportViewer1.ReportSource = cryRpt;

            //Automagically save the report if we're suppose to ...
            String fileNameWithPath = 
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" +
                "LARS_certificates\\";

            // The file name joins the certificate and serial balance numbers; for example, "C100"
            // and "S7" give LARS_certificates\C100_S7.pdf.
            if (Save)
            {
                myLog.Debug("Attempting to save the report to " + fileNameWithPath);

                // The folder is created if needed before exporting into it.
                if (!System.IO.Directory.Exists(fileNameWithPath))
                    System.IO.Directory.CreateDirectory(fileNameWithPath);

                fileNameWithPath = 
                    fileNameWithPath + CertificateNo + "_" + myReport.SerialBalanceNumber + ".pdf";

                try 
                {
                    cryRpt.ExportToDisk(ExportFormatType.PortableDocFormat,
                        fileNameWithPath);
                }
                catch (Exception e)
                {
                    myLog.Debug("Failed saving the report as " + fileNameWithPath +
                        ": " + e.StackTrace);
                    // An export failure is reported to the user, but the preview form is still
                    // built.
                    MessageBox.Show(e.Message.ToString());
                }
            }
        }
        
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components, including the report document, are disposed only when disposing
			// is true.
			if( disposing )
			{
				if (components != null) 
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
            this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.SuspendLayout();
            // 
            // crystalReportViewer1
            // 
            this.crystalReportViewer1.ActiveViewIndex = -1;
            this.crystalReportViewer1.DisplayGroupTree = false;
            this.crystalReportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.crystalReportViewer1.Location = new System.Drawing.Point(0, 0);
            this.crystalReportViewer1.Name = "crystalReportViewer1";
            this.crystalReportViewer1.ReportSource = null;
            this.crystalReportViewer1.ShowGotoPageButton = false;
            this.crystalReportViewer1.ShowGroupTreeButton = false;
            this.crystalReportViewer1.ShowRefreshButton = false;
            this.crystalReportViewer1.Size = new System.Drawing.Size(680, 558);
            this.crystalReportViewer1.TabIndex = 0;
            // 
            // PrintPreview
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(680, 558);
            this.Controls.Add(this.crystalReportViewer1);
            this.Name = "PrintPreview";
            this.ShowInTaskbar = false;
            this.Text = "LARS Powered By ObdaNex";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }
		#endregion
	}
}
