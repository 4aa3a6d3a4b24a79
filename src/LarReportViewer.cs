/*
 * Wraps the report definition LarsReport.rpt in a typed class that exposes its sections and
 * parameter fields by fixed index. CachedLarsReport is a component that builds a new LarsReport on
 * demand and reports fixed caching settings. Each accessor's index must match the order of the
 * definition inside the .rpt resource. Otherwise the property returns the wrong section or
 * parameter, or the index is out of range.
 */
using ISFSCommon;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
namespace LARS_Extender {
	/// <summary>
	/// Typed wrapper over the LarsReport.rpt definition, built on ReportClass.
	/// </summary>
	public class LarsReport : ReportClass {
		public LarsReport() {
		}
	
		/// <summary>
		/// The resource name is fixed, and assigned values are ignored, so this class can only ever
		/// refer to LarsReport.rpt.
		/// </summary>
		public override string ResourceName {
			get {
				return "LarsReport.rpt";
			}
			set {
				// do nothing
			}
		}
		
		/// <summary>
		/// The Browsable and hidden-serialization attributes keep these accessors out of the
		/// designer property grid and out of generated designer code.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section1 {
			get {
				return this.ReportDefinition.Sections[0];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section2 {
			get {
				return this.ReportDefinition.Sections[1];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section3 {
			get {
				return this.ReportDefinition.Sections[2];
			}
		}
		
		/// <summary>
		/// Property names do not follow index order. Section20 is the fourth section (index 3), so
		/// look up by index, not by number in the name.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section20 {
			get {
				return this.ReportDefinition.Sections[3];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section17 {
			get {
				return this.ReportDefinition.Sections[4];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section22 {
			get {
				return this.ReportDefinition.Sections[5];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section21 {
			get {
				return this.ReportDefinition.Sections[6];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section19 {
			get {
				return this.ReportDefinition.Sections[7];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section23 {
			get {
				return this.ReportDefinition.Sections[8];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section8 {
			get {
				return this.ReportDefinition.Sections[9];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section6 {
			get {
				return this.ReportDefinition.Sections[10];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section12 {
			get {
				return this.ReportDefinition.Sections[11];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section7 {
			get {
				return this.ReportDefinition.Sections[12];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section15 {
			get {
				return this.ReportDefinition.Sections[13];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section16 {
			get {
				return this.ReportDefinition.Sections[14];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section14 {
			get {
				return this.ReportDefinition.Sections[15];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section25 {
			get {
				return this.ReportDefinition.Sections[16];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section24 {
			get {
				return this.ReportDefinition.Sections[17];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section13 {
			get {
				return this.ReportDefinition.Sections[18];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section26 {
			get {
				return this.ReportDefinition.Sections[19];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section27 {
			get {
				return this.ReportDefinition.Sections[20];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section9 {
			get {
				return this.ReportDefinition.Sections[21];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section10 {
			get {
				return this.ReportDefinition.Sections[22];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section11 {
			get {
				return this.ReportDefinition.Sections[23];
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section4 {
			get {
				return this.ReportDefinition.Sections[24];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section5 {
			get {
				return this.ReportDefinition.Sections[25];
			}
		}

		/// <summary>
		/// The five parameters occupy indexes 0 to 4 in the report's parameter list. A report ID is
		/// presumably supplied to each before the report is run.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IParameterField Parameter_ReportId {
			get {
				return this.DataDefinition.ParameterFields[0];
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IParameterField Parameter_Failed_Results_ReportId {
			get {
				return this.DataDefinition.ParameterFields[1];
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IParameterField Parameter_Failed_Summary_ReportId {
			get {
				return this.DataDefinition.ParameterFields[2];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IParameterField Parameter_Passed_Results_ReportId {
			get {
				return this.DataDefinition.ParameterFields[3];
			}
		}
		
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IParameterField Parameter_Passed_Summary_ReportId {
			get {
				return this.DataDefinition.ParameterFields[4];
			}
		}

	}
	
    /// <summary>
    /// Designer component that acts as a cached report source and creates LarsReport instances.
    /// </summary>
    [ToolboxBitmap(typeof(ExportOptions),"report.bmp")]
	public class CachedLarsReport : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport
	{
		public CachedLarsReport()
		{
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsCacheable
		{
			get
			{
				// Caching is always on. The setter ignores any assigned value.
				return true;
			}
			set
			{
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ShareDBLogonInfo
		{
			get
			{
				// Database logon information is never shared between report instances, and
				// assignment has no effect.
				return false;
			}
			set
			{
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual TimeSpan CacheTimeOut
		{
			get
			{
				// The timeout is always the library's default constant, and the setter discards
				// values.
				return CrystalDecisions.ReportSource.CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
			}
		}

		public virtual ReportDocument CreateReport()
		{
			LarsReport report = new LarsReport();
			// The new report takes this component's Site, so it shares the same design or hosting
			// container.
			report.Site = this.Site;
			return report;
		}
		
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// Returns null, so no customized cache key is supplied for any request.
			String key = null;
			return key;
		}
	}
	
}
