using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LARS_Extender;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LARS_Extender.Tests
{
	/// <summary>
	/// Runs each test in the output folder, the program's working folder, with the install.config
	/// that the setup form writes; closes every form a test left open.
	/// </summary>
	public abstract class LarsTest : IDisposable
	{
		protected LarsTest()
		{
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			File.WriteAllLines("install.config", new[] { "Name=Test Technician", "ID=12345678", "Country=US", "Language=EN" });
		}

		public void Dispose()
		{
			foreach (Form form in new List<Form>(OpenForms<Form>()))
				form.Dispose();
		}

		protected static IEnumerable<T> OpenForms<T>() where T : Form
		{
			foreach (Form form in Application.OpenForms)
				if (form is T)
					yield return (T)form;
		}

		protected static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		protected static object Call(object target, string method)
		{
			return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, null);
		}

		/// <summary>Stores a report under the running number given, so that it is the last one saved.</summary>
		protected static LARS_Report Store(string company, int number)
		{
			LARS_Report report = new LARS_Report();
			report.Company = company;
			report.SerialBalanceNumber = "SN" + number;
			report.CertificateNo = "12345678-US" + number.ToString("D4") + "-" + DateTime.Now.Ticks;
			Assert.False(report.add());
			return report;
		}

		/// <summary>The certificate form for the sample result file, opened with its checksum.</summary>
		protected static Form1 OpenResultFile()
		{
			string path = Path.GetFullPath("Sample.txt");
			Form1 form = new Form1(path, new FileReader().calculateChecksum(path), "file");
			form.Show();
			return form;
		}

		protected static string PdfOf(string certificateNo, string serial)
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "LARS_certificates", certificateNo + "_" + serial + ".pdf");
		}
	}
}
