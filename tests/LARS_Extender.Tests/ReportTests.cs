/*
 * Checks that the typed report from the cache loads its sections and parameters from the report
 * file, each named as its property says.
 */
using CrystalDecisions.CrystalReports.Engine;
using LARS_Extender;
using Xunit;

namespace LARS_Extender.Tests
{
	public class ReportTests : LarsTest
	{
		[Fact]
		public void TypedReportTakesSectionsAndParametersByPosition()
		{
			LarsReport report = Assert.IsType<LarsReport>(new CachedLarsReport().CreateReport());

			Assert.Equal("Section20", report.Section20.Name);
			Assert.Equal("Section5", report.Section5.Name);
			Assert.Equal("ReportId", ((ParameterFieldDefinition)report.Parameter_ReportId).Name);
			Assert.Equal("Passed_Summary_ReportId", ((ParameterFieldDefinition)report.Parameter_Passed_Summary_ReportId).Name);
		}
	}
}
