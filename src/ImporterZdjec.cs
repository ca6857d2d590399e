/*
 * Registers a plugin with the host through IZestawienieWlasne, reporting a name, a description and
 * a program flag, and when run opens frmMain modally on the host's ADODB connection.
 */
using ZestManLib;

namespace ImporterZdjec
{
	public class ImporterZdjec : IZestawienieWlasne
	{
		private const int Subiekt = 1;
		private const int Rachmistrz_KPIR = 2;
		private const int Rachmistrz_Ryczalt = 4;
		private const int mikroGratyfikant = 8;

		public string Nazwa
		{
			get { return "Importer zdjęć";	}
		}

		public string Opis
		{
			get { return "Program do importu zdjęć towarów";	}
		}

		public int Programy
		{
			get { return Subiekt; }
		}

		public void Wykonaj(IZestawienieComDane pZestawienieComDane)
        {
			// The using block disposes the form once the modal dialog closes.
			using (frmMain mc = new frmMain((ADODB.Connection)pZestawienieComDane.Connection)) {
				mc.ShowDialog();
			}
		}
	}
}
