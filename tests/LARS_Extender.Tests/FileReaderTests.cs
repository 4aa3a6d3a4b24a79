/*
 * Checks FileReader's three jobs: the CRC-32 checksum of a file, the key=value settings of
 * install.config with its language captions, and the parsing of the sample result file into a
 * LARS_Report and its tests.
 */
using System.IO;
using LARS_Extender;
using Xunit;

namespace LARS_Extender.Tests
{
	public class FileReaderTests : LarsTest
	{
		[Fact]
		public void ChecksumIsTheFilesCrc32OrEmptyWhenMissing()
		{
			File.WriteAllText("crc.txt", "123456789");
			// The CRC-32 of the nine characters 123456789 is the standard check value CBF43926,
			// expected as eight uppercase hex digits; a missing file must give an empty string,
			// not an exception.
			Assert.Equal("CBF43926", new FileReader().calculateChecksum("crc.txt"));
			Assert.Equal("", new FileReader().calculateChecksum("no-such-file.txt"));
		}

		[Fact]
		public void SettingsAndTranslationsFallBackAsTheFormsExpect()
		{
			File.WriteAllLines("install.config", new[] { "Name=A=B", "Language=EN" });
			FileReader fr = new FileReader();
			// Only the first equals sign splits a line, so Name=A=B is expected to read as A=B,
			// and an absent key such as ID as an empty string.
			Assert.Equal("A=B", fr.getInfo("Name"));
			Assert.Equal("", fr.getInfo("ID"));
			Assert.Equal("Found", fr.getTranslation("PrintDisplayEdit", "Found", "EN"));
			Assert.Equal("VAXX", fr.getTranslation("Configurations", "VAXX", "EN"));
			Assert.Equal("", fr.getTranslation("Use_Font", "Font", "XX"));
		}

		[Fact]
		public void ResultFileHeaderAndTestsAreParsed()
		{
			LARS_Report lr = new FileReader().readFile(new StreamReader("Sample.txt"), new LARS_Report());

			Assert.Equal("Test Technician", lr.ServiceTechnician);
			Assert.Equal("USP", lr.TestType);
			Assert.Equal("41", lr.USPType);
			Assert.Equal("0.1 mg", lr.Readability);
			Assert.Equal("1 mg", lr.Readability2);
			Assert.Equal("1128490", lr.SerialBalanceNumber);
			Assert.Equal("g", lr.PaUnit);
			Assert.Equal("Stable", lr.PaEnvironment);
			Assert.Equal("VAM", lr.PaWeighingMode);
			Assert.Equal("VAUN", lr.PaVibration);
			// The parser keeps a doubled quote as it reads it; only the database layer turns it
			// back into a single one.
			Assert.Equal("O''Neil method", lr.MethodName);

			LARS_Report.Test passed = lr.TestArray[0];
			Assert.Equal(new[] { "0001", "PA", "01", "g", "Stable", "100.0001", "0.0001", "PASS" },
				new[] { passed.TareNum, passed.PassFail, passed.TestNum, passed.Unit, passed.Environment, passed.MW01, passed.DF01, passed.Status });
			Assert.Equal("Unknown", lr.TestArray[1].Vibration);
			LARS_Report.Test failed = lr.TestArray[2];
			Assert.Equal(new[] { "0003", "FA", "12", "0.0003", "50.0000", "Drift''ed", "N/A" },
				new[] { failed.TareNum, failed.PassFail, failed.FailedNum, failed.TareWeight, failed.RefWeight, failed.Observations, failed.Unit });
			Assert.Null(lr.TestArray[3]);
		}
	}
}
