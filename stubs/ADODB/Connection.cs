// Stand-in for the ADO interop assembly: only the member that the plug-in reads.
namespace ADODB
{
	public class Connection
	{
		public string ConnectionString { get; set; }
	}
}
