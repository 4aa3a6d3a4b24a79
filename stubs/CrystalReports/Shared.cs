// Plain stand-in for CrystalDecisions.Shared of the Crystal Reports engine, which no registry
// serves: only the types that LARS_Extender uses.
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
	public class TableLogOnInfos : List<TableLogOnInfo>
	{
	}

	public class TableLogOnInfo
	{
		public string TableName = "";
		public ConnectionInfo ConnectionInfo = new ConnectionInfo();
	}

	public class ConnectionInfo
	{
		public string UserID = "";
		public string Password = "";
	}

	public class ParameterValues : List<ParameterDiscreteValue>
	{
	}

	public class ParameterDiscreteValue
	{
		public object Value;
	}

	public enum ExportFormatType
	{
		PortableDocFormat
	}

	public class ExportOptions
	{
	}

	public interface IParameterField
	{
	}

	public class RequestContext
	{
	}
}
