/*
 * Tests the setup form's field checks and the batch script that sets up the database.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using LARS_Extender;
using Xunit;

namespace LARS_Extender.Tests
{
	public class InstallTests : LarsTest
	{
		[Fact]
		public void SetupChecksNameThenEightDigitID()
		{
			install form = new install();
			// The assertions expect English error texts, so the private language code is set to EN
			// directly.
			typeof(install).GetField("languageCode", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, "EN");
			TextBox name = Get<TextBox>(form, "txtName");
			TextBox id = Get<TextBox>(form, "txtID");
			Label nameError = Get<Label>(form, "lblErrName");
			Label idError = Get<Label>(form, "lblErrID");

			name.Text = "";
			Assert.False((bool)Call(form, "checkFields"));
			Assert.Equal("The name cannot be blank.", nameError.Text);
			name.Text = "Test Technician";
			id.Text = "";
			Assert.False((bool)Call(form, "checkFields"));
			Assert.Equal("The ID cannot be blank.", idError.Text);
			// Letters and a seven-digit ID both fail the same eight-digit rule; clearing the label
			// first proves that each call writes the message anew.
			foreach (string wrong in new[] { "12AB5678", "1234567" })
			{
				idError.Text = "";
				id.Text = wrong;
				Assert.False((bool)Call(form, "checkFields"));
				Assert.Equal("The ID must be eight digits.", idError.Text);
			}
			id.Text = "12345678";
			Assert.True((bool)Call(form, "checkFields"));
		}

		[Fact]
		public void InstallScriptSetsUpTheDatabaseAndLogsSuccess()
		{
			// Deleting the log first keeps a success line from an earlier run from passing the
			// check.
			File.Delete("dbinstall.log");
			Process proc = new Process();
			proc.StartInfo.FileName = Directory.GetCurrentDirectory() + @"\install.bat";
			proc.Start();
			proc.WaitForExit();

			Assert.Contains("successfully processed", File.ReadAllText("dbinstall.log"));
		}
	}
}
