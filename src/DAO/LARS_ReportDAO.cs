using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using Npgsql;

namespace LARS_Extender.DAO
{
	/// <summary>
	/// Stores LARS_Report and its tests in the LarsIntegration database (LarsIntegration.sql),
	/// reached through the LarsIntegration connection string of App.config. The columns carry the
	/// names of the classes' public fields, so each statement is built from a class's fields.
	/// </summary>
	public class LARS_ReportDAO
	{
		private static NpgsqlConnection open()
		{
			NpgsqlConnection conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["LarsIntegration"].ConnectionString);
			conn.Open();
			return conn;
		}

		// The public fields of a class that are columns: all but the test array and the given ID,
		// which the database assigns on insert.
		private static FieldInfo[] columns(Type type, string skip)
		{
			return Array.FindAll(type.GetFields(), f => f.Name != skip && f.FieldType != typeof(LARS_Report.Test[]));
		}

		private static string[] names(FieldInfo[] fields, string format)
		{
			return Array.ConvertAll(fields, f => string.Format(format, f.Name));
		}

		// Binds every field of row as a parameter named like its column. Form1 and FileReader
		// double single quotes as SQL literals need, so they are made single again here.
		private static NpgsqlCommand command(NpgsqlConnection conn, string sql, object row, FieldInfo[] fields)
		{
			NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
			foreach (FieldInfo f in fields)
			{
				object value = f.GetValue(row);
				cmd.Parameters.AddWithValue(f.Name, value is string ? ((string)value).Replace("''", "'") : value);
			}
			return cmd;
		}

		private static NpgsqlCommand insert(NpgsqlConnection conn, string table, object row, string id)
		{
			FieldInfo[] fields = columns(row.GetType(), id);
			string sql = "INSERT INTO " + table + " (" + string.Join(", ", names(fields, "{0}")) +
				") VALUES (" + string.Join(", ", names(fields, "@{0}")) + ") RETURNING " + id;
			return command(conn, sql, row, fields);
		}

		// Reads the current row of reader into a new object of type T, column by column in field order.
		private static T read<T>(NpgsqlDataReader reader) where T : new()
		{
			T row = new T();
			FieldInfo[] fields = columns(typeof(T), null);
			for (int i = 0; i < fields.Length; i++)
				fields[i].SetValue(row, reader.GetValue(i));
			return row;
		}

		private static string select(Type type, string table, string where)
		{
			return "SELECT " + string.Join(", ", names(columns(type, null), "{0}")) + " FROM " + table + " WHERE " + where;
		}

		/// <summary>Stores the report and its tests in one transaction; true when it failed.</summary>
		public static bool AddLARS_Report(LARS_Report r)
		{
			try
			{
				using (NpgsqlConnection conn = open())
				using (NpgsqlTransaction tx = conn.BeginTransaction())
				{
					int reportID = (int)insert(conn, "Report", r, "ReportID").ExecuteScalar();
					foreach (LARS_Report.Test t in r.TestArray)
					{
						if (t == null)
							continue;
						t.ReportID = reportID;
						insert(conn, "Test", t, "TestID").ExecuteScalar();
					}
					tx.Commit();
					r.ReportID = reportID;
				}
				return false;
			}
			catch (Exception)
			{
				return true;
			}
		}

		/// <summary>Writes r's fields over the stored report with r's CertificateNo; true when it failed.</summary>
		public static bool UpdateLARS_Report(LARS_Report r)
		{
			try
			{
				using (NpgsqlConnection conn = open())
				{
					FieldInfo[] fields = columns(typeof(LARS_Report), "ReportID");
					string sql = "UPDATE Report SET " + string.Join(", ", names(fields, "{0} = @{0}")) + " WHERE CertificateNo = @CertificateNo";
					return command(conn, sql, r, fields).ExecuteNonQuery() == 0;
				}
			}
			catch (Exception)
			{
				return true;
			}
		}

		/// <summary>The stored report with its tests in the order saved; null when there is none.</summary>
		public static LARS_Report GetReport(string certificateNo)
		{
			using (NpgsqlConnection conn = open())
			{
				LARS_Report r;
				NpgsqlCommand cmd = new NpgsqlCommand(select(typeof(LARS_Report), "Report", "CertificateNo = @CertificateNo"), conn);
				cmd.Parameters.AddWithValue("CertificateNo", certificateNo);
				using (NpgsqlDataReader reader = cmd.ExecuteReader())
				{
					if (!reader.Read())
						return null;
					r = read<LARS_Report>(reader);
				}
				cmd = new NpgsqlCommand(select(typeof(LARS_Report.Test), "Test", "ReportID = @ReportID ORDER BY TestID"), conn);
				cmd.Parameters.AddWithValue("ReportID", r.ReportID);
				using (NpgsqlDataReader reader = cmd.ExecuteReader())
				{
					for (int i = 0; reader.Read(); i++)
						r.TestArray[i] = read<LARS_Report.Test>(reader);
				}
				return r;
			}
		}

		/// <summary>The certificate number of the last saved report; "" when none is stored.</summary>
		public static string getMaxCert()
		{
			using (NpgsqlConnection conn = open())
			{
				object certificateNo = new NpgsqlCommand("SELECT CertificateNo FROM Report ORDER BY ReportID DESC LIMIT 1", conn).ExecuteScalar();
				return certificateNo == null ? "" : (string)certificateNo;
			}
		}

		/// <summary>Stores the header image file of that folder in the table the report reads its header from.</summary>
		public static void updatePicture(string folder)
		{
			using (NpgsqlConnection conn = open())
			{
				NpgsqlCommand cmd = new NpgsqlCommand("UPDATE HeaderImage SET Picture = @Picture WHERE ImageID = 1", conn);
				cmd.Parameters.AddWithValue("Picture", File.ReadAllBytes(Path.Combine(folder, "LarsHeader.png")));
				cmd.ExecuteNonQuery();
			}
		}
	}
}
