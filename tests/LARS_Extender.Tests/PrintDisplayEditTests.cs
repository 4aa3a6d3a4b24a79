/*
 * Exercises the search window: its captions, looking up a certificate number, showing the found
 * report in the preview, and editing it through the certificate form. xUnit builds a new instance
 * for each test, so every test gets a freshly shown window, which LarsTest.Dispose closes.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using LARS_Extender;
using Xunit;

namespace LARS_Extender.Tests
{
	public class PrintDisplayEditTests : LarsTest
	{
		private readonly PrintDisplayEdit window;

		public PrintDisplayEditTests()
		{
			window = new PrintDisplayEdit();
			window.Show();
		}

		/// <summary>
		/// Returns the message label, which holds the typed number, a newline, then Found or Not
		/// Found.
		/// </summary>
		private string Search(string certificateNo)
		{
			Get<TextBox>(window, "txtCertificateNo").Text = certificateNo;
			Get<Button>(window, "btnSearch").PerformClick();
			return Get<Label>(window, "lblMessage").Text;
		}

		[Fact]
		public void MainWindowTakesItsCaptionsFromTheLanguageFile()
		{
			Assert.Equal("Certificate No.", Get<Label>(window, "lblCertificateNo").Text);
			Assert.Equal("&Search", Get<Button>(window, "btnSearch").Text);
			Assert.Equal("&Display/Print", Get<Button>(window, "btnDisplay").Text);
			Assert.False(Get<Button>(window, "btnEdit").Enabled);
		}

		[Fact]
		public void SearchFindsOnlyAStoredNumber()
		{
			string stored = Store("Search Co", 12).CertificateNo;

			Assert.Equal(stored + "\nFound", Search(stored));
			Assert.True(Get<Button>(window, "btnEdit").Enabled);
			// Edit is enabled only while the last search found a number; a miss disables it again,
			// and a number with a quote appended is echoed as typed yet not found.
			Assert.Equal("12345678-US9998-0\nNot Found", Search("12345678-US9998-0"));
			Assert.False(Get<Button>(window, "btnEdit").Enabled);
			Assert.Equal("\nNot Found", Search(""));
			Assert.Equal(stored + "'\nNot Found", Search(stored + "'"));
		}

		[Fact]
		public void DisplayShowsTheReportForTheFoundCertificate()
		{
			LARS_Report report = Store("Display Co", 13);
			int reportID = new LARS_Report().getReport(report.CertificateNo).ReportID;
			Search(report.CertificateNo);

			Get<Button>(window, "btnDisplay").PerformClick();

			PrintPreview preview = OpenForms<PrintPreview>().Single();
			CrystalReportViewer viewer = Get<CrystalReportViewer>(preview, "crystalReportViewer1");
			string[] lines = viewer.Lines;
			// The viewer shows ReportDocument.Describe lines: each parameter carries the report's
			// ID, one table names the logon user applied to it, and Customer_Heading lists the
			// column=value pairs of its DataSet table.
			Assert.Contains("Parameter ReportId: " + reportID, lines);
			Assert.Contains("Parameter Passed_Summary_ReportId: " + reportID, lines);
			Assert.Contains("Table RPT_Failed_Count;1: user LPBMUser", lines);
			Assert.Contains(lines, line => line.StartsWith("Table Customer_Heading: Customer=Customer; Company=Company;"));

			bool released = false;
			((Component)viewer.ReportSource).Disposed += delegate { released = true; };
			preview.Close();
			Assert.True(released);
		}

		[Fact]
		public void EditShowsTheSearchedCertificateAndSavesOverIt()
		{
			string older = Store("Older Co", 20).CertificateNo;
			// A newer report is stored so that editing must follow the searched certificate, not
			// the last one saved.
			Store("Newer Co", 21);
			Search(older);

			Get<Button>(window, "btnEdit").PerformClick();

			Form1 form = OpenForms<Form1>().Single();
			Assert.Equal("Older Co", Get<TextBox>(form, "txtCompany").Text);
			Get<TextBox>(form, "txtDept").Text = "Lab 2";
			Get<Button>(form, "btnReport").PerformClick();
			LARS_Report stored = new LARS_Report().getReport(older);
			Assert.Equal("Older Co", stored.Company);
			Assert.Equal("Lab 2", stored.DeptRoom);
			Assert.True(System.IO.File.Exists(PdfOf(older, "SN20")));
		}
	}
}
