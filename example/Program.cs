using System;
using ZestManLib;

namespace Host
{
	/// <summary>
	/// Hands the host's open connection to the plug-in.
	/// </summary>
	public class ZestawienieComDane : IZestawienieComDane
	{
		public object Connection { get; set; }
	}

	public static class Program
	{
		private const int ProgramHosta = 1;

		/// <summary>
		/// Does the host's part: reads the plug-in's name, description and programs, and calls it
		/// on the connection given as the first argument or on the local database.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			var connection = new ADODB.Connection();
			connection.ConnectionString = (args.Length > 0) ? args[0] : "Provider=SQLOLEDB.1;Data Source=localhost;Initial Catalog=importer;User ID=importer;Password=importer;Persist Security Info=True";

			IZestawienieWlasne zestawienie = new ImporterZdjec.ImporterZdjec();
			Console.WriteLine(zestawienie.Nazwa);
			Console.WriteLine(zestawienie.Opis);
			if ((zestawienie.Programy & ProgramHosta) != 0)
				zestawienie.Wykonaj(new ZestawienieComDane { Connection = connection });
		}
	}
}
