/*
 * Drives the certificate form end to end: saving the sample result file under the next running
 * number and exporting its PDF, loading or clearing the last report's customer details, and
 * wrapping the four-digit number.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using LARS_Extender;
using Xunit;

namespace LARS_Extender.Tests
{
	public class Form1Tests : LarsTest
	{
		private static string Save(Form1 form)
		{
			Get<Button>(form, "btnReport").PerformClick();
			return Get<LARS_Report>(form, "lr").CertificateNo;
		}

		[Fact]
		public void ResultFileIsSavedWithItsTestsUnderTheNextNumberAndExported()
		{
			Store("Last Co", 41);

			// With 41 stored last, each save takes the next number, 0042 and then 0043, after the
			// technician ID and country from install.config.
			string first = Save(OpenResultFile());
			string second = Save(OpenResultFile());

			Assert.Matches(@"^12345678-US0042-\d{14}$", first);
			Assert.Matches(@"^12345678-US0043-\d{14}$", second);
			LARS_Report stored = new LARS_Report().getReport(first);
			Assert.Equal("Last Co", stored.Company);
			Assert.Equal("1128490", stored.SerialBalanceNumber);
			Assert.Equal("01", stored.TestArray[0].TestNum);
			Assert.Equal("FA", stored.TestArray[2].PassFail);
			// Observations was parsed with a doubled quote; the data layer binds it with a single
			// one.
			Assert.Equal("Drift'ed", stored.TestArray[2].Observations);
			// The sample holds three tests, so the fourth slot stays null after the round trip.
			Assert.Null(stored.TestArray[3]);

			string pdf = File.ReadAllText(PdfOf(first, "1128490"), Encoding.GetEncoding(28591));
			foreach (string parameter in new[] { "ReportId", "Failed_Results_ReportId", "Failed_Summary_ReportId", "Passed_Results_ReportId", "Passed_Summary_ReportId" })
				Assert.Contains("(Parameter " + parameter + ": " + stored.ReportID + ")", pdf);
		}

		[Fact]
		public void LoadPreviousFillsTheFormAndUncheckingClearsIt()
		{
			Store("Previous Co", 7);
			Form1 form = OpenResultFile();
			TextBox company = Get<TextBox>(form, "txtCompany");
			Assert.Equal("Previous Co", company.Text);

			Get<CheckBox>(form, "chkUseLast").Checked = false;

			Assert.Equal("", company.Text);
		}

		[Fact]
		public void RunningNumberWrapsAfter9999()
		{
			Store("Wrap Co", 9999);
			Form1 form = new Form1(Path.GetFullPath("Sample.txt"), "", "file");

			// The number after 9999 wraps to 0001 instead of growing to five digits.
			Assert.Matches(@"^12345678-US0001-\d{14}$", (string)Call(form, "certificateNo"));
		}
	}
}
