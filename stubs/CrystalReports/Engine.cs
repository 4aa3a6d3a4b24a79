// Plain stand-in for CrystalDecisions.CrystalReports.Engine and CrystalDecisions.ReportSource of
// the Crystal Reports engine, which no registry serves. It renders nothing: a report file here is
// the plain text form of src/LarsReport.rpt (a first line that says what it is, then one
// "Section|Parameter|Table<TAB>name" line each), and the report's text is built from what the
// caller handed it: the file, each parameter's current values, each table's logon user or the
// values of the DataSet table of its name.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument : Component
	{
		private string fileName;
		private readonly ReportDefinition reportDefinition = new ReportDefinition();
		private readonly DataDefinition dataDefinition = new DataDefinition();
		private readonly Database database = new Database();

		/// <summary>Reads the report file; a missing file throws FileNotFoundException.</summary>
		public virtual void Load(string filename)
		{
			string[] lines = File.ReadAllLines(filename);
			fileName = filename;
			for (int i = 1; i < lines.Length; i++)
			{
				string[] kindAndName = lines[i].Split('\t');
				if (kindAndName[0] == "Section")
					reportDefinition.Sections.Add(new Section(kindAndName[1]));
				else if (kindAndName[0] == "Parameter")
					dataDefinition.ParameterFields.Add(new ParameterFieldDefinition(kindAndName[1]));
				else if (kindAndName[0] == "Table")
					database.Tables.Add(new Table(kindAndName[1]));
			}
		}

		protected bool IsLoaded
		{
			get { return fileName != null; }
		}

		/// <summary>Called before the report's parts are used; a typed report loads its file here.</summary>
		protected virtual void EnsureLoaded()
		{
		}

		public ReportDefinition ReportDefinition
		{
			get { EnsureLoaded(); return reportDefinition; }
		}

		public DataDefinition DataDefinition
		{
			get { EnsureLoaded(); return dataDefinition; }
		}

		public Database Database
		{
			get { EnsureLoaded(); return database; }
		}

		/// <summary>The report's text, one line each for the file, its parameters and its tables.</summary>
		public string[] Describe()
		{
			EnsureLoaded();
			List<string> lines = new List<string>();
			lines.Add("Report " + fileName);
			foreach (ParameterFieldDefinition def in dataDefinition.ParameterFields)
				lines.Add("Parameter " + def.Name + ": " + string.Join(", ", def.CurrentValues.ConvertAll(v => Convert.ToString(v.Value)).ToArray()));
			foreach (Table table in database.Tables)
				lines.Add("Table " + table.Name + ": " + table.Describe());
			return lines.ToArray();
		}

		/// <summary>Writes the report's text as a one-page PDF.</summary>
		public void ExportToDisk(ExportFormatType formatType, string fileName)
		{
			StringBuilder content = new StringBuilder("BT /F1 9 Tf 11 TL 36 770 Td\n");
			foreach (string line in Describe())
				content.Append("(" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '\n");
			content.Append("ET");
			string[] objects = {
				"<< /Type /Catalog /Pages 2 0 R >>",
				"<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
				"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
				"<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
				"<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream" };
			StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
			StringBuilder xref = new StringBuilder("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
			for (int i = 0; i < objects.Length; i++)
			{
				xref.Append(pdf.Length.ToString("D10") + " 00000 n \n");
				pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
			}
			int xrefOffset = pdf.Length;
			pdf.Append(xref + "trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xrefOffset + "\n%%EOF\n");
			File.WriteAllText(fileName, pdf.ToString(), Encoding.GetEncoding(28591));
		}
	}

	/// <summary>A typed report: it loads the report file named by ResourceName from the working folder when first used.</summary>
	public class ReportClass : ReportDocument
	{
		public virtual string ResourceName { get; set; }

		protected override void EnsureLoaded()
		{
			if (!IsLoaded)
				Load(ResourceName);
		}
	}

	public class ReportDefinition
	{
		public readonly Sections Sections = new Sections();
	}

	public class Sections : List<Section>
	{
	}

	public class Section
	{
		public readonly string Name;

		public Section(string name)
		{
			Name = name;
		}
	}

	public class DataDefinition
	{
		public readonly ParameterFieldDefinitions ParameterFields = new ParameterFieldDefinitions();
	}

	public class ParameterFieldDefinitions : List<ParameterFieldDefinition>
	{
	}

	public class ParameterFieldDefinition : IParameterField
	{
		public readonly string Name;
		private ParameterValues currentValues = new ParameterValues();

		public ParameterFieldDefinition(string name)
		{
			Name = name;
		}

		/// <summary>A copy of the applied values; a change counts once it is applied.</summary>
		public ParameterValues CurrentValues
		{
			get
			{
				ParameterValues values = new ParameterValues();
				values.AddRange(currentValues);
				return values;
			}
		}

		public void ApplyCurrentValues(ParameterValues values)
		{
			currentValues = values;
		}
	}

	public class Database
	{
		public readonly Tables Tables = new Tables();
	}

	public class Tables : List<Table>
	{
	}

	public class Table
	{
		public readonly string Name;
		private TableLogOnInfo appliedLogOnInfo;
		private DataSet dataSource;

		public Table(string name)
		{
			Name = name;
		}

		public TableLogOnInfo LogOnInfo
		{
			get
			{
				TableLogOnInfo info = new TableLogOnInfo();
				info.TableName = Name;
				return info;
			}
		}

		public void SetDataSource(DataSet dataSet)
		{
			dataSource = dataSet;
		}

		public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
		{
			appliedLogOnInfo = logOnInfo;
		}

		/// <summary>True once logon information or a data source has been applied.</summary>
		public bool TestConnectivity()
		{
			return appliedLogOnInfo != null || dataSource != null;
		}

		internal string Describe()
		{
			if (dataSource != null && dataSource.Tables.Contains(Name))
			{
				DataTable table = dataSource.Tables[Name];
				List<string> values = new List<string>();
				foreach (DataRow row in table.Rows)
					foreach (DataColumn column in table.Columns)
						values.Add(column.ColumnName + "=" + row[column]);
				return string.Join("; ", values.ToArray());
			}
			return appliedLogOnInfo == null ? "no logon" : "user " + appliedLogOnInfo.ConnectionInfo.UserID;
		}
	}
}

namespace CrystalDecisions.ReportSource
{
	public interface ICachedReport
	{
		bool IsCacheable { get; set; }
		bool ShareDBLogonInfo { get; set; }
		TimeSpan CacheTimeOut { get; set; }
		CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport();
		string GetCustomizedCacheKey(RequestContext request);
	}

	public class CachedReportConstants
	{
		public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromMinutes(10);
	}
}
