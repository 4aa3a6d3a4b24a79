// Plain stand-in for CrystalDecisions.Windows.Forms of the Crystal Reports viewer, which no
// registry serves: it shows the report's text lines (see ReportDocument.Describe).
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Windows.Forms
{
	public class CrystalReportViewer : TextBox
	{
		private object reportSource;

		public CrystalReportViewer()
		{
			Multiline = true;
			ReadOnly = true;
			WordWrap = false;
			ScrollBars = ScrollBars.Both;
		}

		public int ActiveViewIndex { get; set; }
		public bool DisplayGroupTree { get; set; }
		public bool ShowGotoPageButton { get; set; }
		public bool ShowGroupTreeButton { get; set; }
		public bool ShowRefreshButton { get; set; }
		public TableLogOnInfos LogOnInfo { get; set; }

		/// <summary>Setting a report shows its lines as they stand at that moment.</summary>
		public object ReportSource
		{
			get { return reportSource; }
			set
			{
				reportSource = value;
				ReportDocument report = value as ReportDocument;
				Lines = report == null ? new string[0] : report.Describe();
			}
		}
	}
}
