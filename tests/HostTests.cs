/*
 * Runs the plug-in as the host would, through IZestawienieWlasne: Wykonaj checks the name,
 * description and program mask, hands in an ADODB.Connection with the given string, collects the
 * text of the single window through Okna.Obsluz and asserts that no form stays visible. The two
 * tests trigger the early stops: a NIP without a licence and a wrong password.
 */
using System.Linq;
using System.Windows.Forms;
using ZestManLib;
using Xunit;

namespace Tests
{
	public class HostTests
	{
		private class ComDane : IZestawienieComDane
		{
			public object Connection { get; set; }
		}

		private static string Wykonaj(string polaczenie)
		{
			IZestawienieWlasne zestawienie = new ImporterZdjec.ImporterZdjec();
			Assert.Equal("Importer zdjęć", zestawienie.Nazwa);
			Assert.Equal("Program do importu zdjęć towarów", zestawienie.Opis);
			Assert.Equal(1, zestawienie.Programy);
			var dane = new ComDane { Connection = new ADODB.Connection { ConnectionString = polaczenie } };
			string tekst = Okna.Obsluz(() => zestawienie.Wykonaj(dane)).Single();
			Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), okno => okno.Visible);
			return tekst;
		}

		[Fact]
		public void Wykonaj_BezLicencjiOstrzegaIZamykaOkno()
		{
			Baza.Wiersze("UPDATE adr__Ewid SET adr_NIP = $1 WHERE adr_TypAdresu = 8 AND adr_IdObiektu = 1", "987-654-32-10");
			Assert.Equal("Brak licencji dla podmiotu o numerze NIP 987-654-32-10.", Wykonaj(Baza.Ado));
		}

		[Fact]
		public void Wykonaj_BladBazyZglaszaIZamykaOkno()
		{
			Assert.StartsWith("Wystąpił błąd.", Wykonaj(Baza.Ado.Replace("Password=importer", "Password=zle")));
		}
	}
}
