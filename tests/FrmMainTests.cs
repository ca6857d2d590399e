/*
 * Checks the main window's photo import and export end to end: each test seeds products and photos
 * through Baza, lays out folders of files under its own temp folder, calls a button handler
 * through Okna, and then reads back the photo table, the written files and the lines of the single
 * summary window. xUnit builds a new instance for each test, so the constructor and Dispose give
 * every test an empty folder and emptied tables.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImporterZdjec;
using Xunit;

namespace Tests
{
	public class FrmMainTests : IDisposable
	{
		private readonly string _katalog = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public FrmMainTests()
		{
			Directory.CreateDirectory(_katalog);
			Baza.Wyczysc();
		}

		public void Dispose()
		{
			Directory.Delete(_katalog, true);
		}

		/// <summary>
		/// A real 4×4 picture encoded in the given format, in contrast to the three-byte arrays
		/// that the tests use as a file or a blob that is no image.
		/// </summary>
		private static byte[] Obraz(ImageFormat format)
		{
			using (var bitmapa = new Bitmap(4, 4))
			using (var ms = new MemoryStream()) {
				bitmapa.Save(ms, format);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The subfolder name is what the import matches against a product symbol, as the NIEMA and
		/// TALERZ messages show.
		/// </summary>
		private string Plik(string katalog, string nazwa, byte[] dane)
		{
			Directory.CreateDirectory(Path.Combine(_katalog, katalog));
			string sciezka = Path.Combine(_katalog, katalog, nazwa);
			File.WriteAllBytes(sciezka, dane);
			return sciezka;
		}

		[Fact]
		public void Import_ZapisujeZdjeciaTowarowZKatalogow()
		{
			Baza.Towar(1, "KUBEK", 1);
			Baza.Towar(2, "KUBEK2", 1);
			Baza.Towar(3, "TALERZ", 0);
			Baza.Towar(4, "MISKA", 1);
			// Each product starts with one main photo of a single byte, ids 101 to 104, so the
			// rows left afterwards show which products had their photos replaced.
			foreach (int id in new[] { 1, 2, 3, 4 }) Baza.Zdjecie(100 + id, id, new byte[] { 1 }, true);
			byte[] jpg = Obraz(ImageFormat.Jpeg), png = Obraz(ImageFormat.Png);
			Plik("KUBEK", "a.jpg", jpg);
			Plik("KUBEK", "b.png", png);
			string zly = Plik("KUBEK", "c.jpg", new byte[] { 1, 2, 3 });
			Plik("TALERZ", "a.png", png);
			Plik("NIEMA", "a.png", png);

			// Single: the import opens exactly one window, the summary, whose text is split into
			// lines.
			string[] linie = Okna.Kliknij(Okna.ZaLicencja(_katalog), "CmdImportClick").Single().Split('\n');

			Assert.Contains("Brak w bazie towarów o symbolu 'NIEMA'", linie);
			Assert.Contains("Brak w bazie towarów o symbolu 'TALERZ'", linie);
			Assert.Contains("Plik '" + zly + "' nie zawiera poprawnego zdjęcia.", linie);
			Assert.Equal("Zakończono import zdjęć z katalogu '" + _katalog + "'", linie.Last());
			// Only KUBEK's photos are replaced: KUBEK2 has no folder, TALERZ is outside the checked filter.
			var wiersze = Baza.Wiersze("SELECT zd_Id, zd_IdTowar, zd_Zdjecie, zd_Glowne, zd_CRC FROM tw_ZdjecieTw ORDER BY zd_Id");
			// Photo 101 of KUBEK is gone and its two new rows take ids 1 and 2, after Wyczysc
			// emptied the identifier counters in the constructor; 102 to 104 are untouched.
			Assert.Equal(new object[] { 1, 2, 102, 103, 104 }, wiersze.Select(w => w[0]));
			Assert.Equal(new object[] { 1, 1, 2, 3, 4 }, wiersze.Select(w => w[1]));
			// Exactly one of the two new photos is marked as the main one.
			Assert.Equal(1, wiersze.Take(2).Count(w => (bool)w[3]));
			// Both files are stored byte for byte; sorting by length means the test does not
			// depend on which of a.jpg and b.png is read first.
			Assert.Equal(new[] { jpg, png }.OrderBy(b => b.Length), wiersze.Take(2).Select(w => (byte[])w[2]).OrderBy(b => b.Length));
			// zd_CRC holds Crc32.ComputeChecksum of the stored bytes, the register without the
			// final inversion.
			Assert.All(wiersze.Take(2), w => Assert.Equal(new Crc32().ComputeChecksum((byte[])w[2]), w[4]));
		}

		[Fact]
		public void ImportIEksport_BezKataloguNicNieZmieniaja()
		{
			Baza.Towar(1, "KUBEK", 1);
			Baza.Zdjecie(101, 1, new byte[] { 1 }, true);
			// The folder named here does not exist, so both buttons have to stop at their path
			// check.
			frmMain okno = Okna.ZaLicencja(Path.Combine(_katalog, "brak"));

			Assert.Equal(new[] { "Nie podano poprawnej lokalizacji ze zdjęciami." }, Okna.Kliknij(okno, "CmdImportClick"));
			Assert.Equal(new[] { "Nie podano poprawnej lokalizacji do eksportu zdjęć." }, Okna.Kliknij(okno, "CmdEksportClick"));
			// The single seeded photo is still there, and export has not created the missing
			// folder.
			Assert.Single(Baza.Wiersze("SELECT 1 FROM tw_ZdjecieTw"));
			Assert.False(Directory.Exists(Path.Combine(_katalog, "brak")));
		}

		[Fact]
		public void Eksport_ZapisujeZdjeciaDoKatalogowTowarow()
		{
			// The '/' in symbol A/B must turn into '_' in the folder name; C has its shop flag at
			// 0, and D's only photo is no image.
			Baza.Towar(1, "A/B", 1);
			Baza.Towar(2, "C", 0);
			Baza.Towar(3, "D", 1);
			byte[] png = Obraz(ImageFormat.Png), jpg = Obraz(ImageFormat.Jpeg), gif = Obraz(ImageFormat.Gif);
			Baza.Zdjecie(1, 1, jpg, false);
			Baza.Zdjecie(2, 1, png, true);
			Baza.Zdjecie(3, 1, gif, false);
			Baza.Zdjecie(4, 2, png, true);
			Baza.Zdjecie(5, 3, new byte[] { 1, 2, 3 }, true);
			// A leftover folder: afterwards only A_B and D remain, so export removes what the
			// target folder held before.
			Plik("stary", "1.png", png);

			string[] linie = Okna.Kliknij(Okna.ZaLicencja(_katalog), "CmdEksportClick").Single().Split('\n');

			Assert.Equal(new[] { "A_B", "D" }, Directory.GetDirectories(_katalog).Select(Path.GetFileName).OrderBy(n => n));
			// The main photo is written as 1 with its format's extension; the other two get 2 and
			// 3 in an order the test leaves open.
			Assert.Equal(png, File.ReadAllBytes(Path.Combine(_katalog, "A_B", "1.png")));
			var pozostale = Directory.GetFiles(Path.Combine(_katalog, "A_B"), "?.*").Select(Path.GetFileName).Where(n => n != "1.png").OrderBy(n => n).ToArray();
			Assert.True(pozostale.SequenceEqual(new[] { "2.gif", "3.jpg" }) || pozostale.SequenceEqual(new[] { "2.jpg", "3.gif" }), string.Join(",", pozostale));
			Assert.Equal(gif, File.ReadAllBytes(Directory.GetFiles(Path.Combine(_katalog, "A_B"), "*.gif").Single()));
			// The blob that is no image is reported and not written.
			Assert.Empty(Directory.GetFiles(Path.Combine(_katalog, "D")));
			// Five summary lines; the test only requires the third to be non-empty, and the last
			// is the closing message.
			Assert.Equal(5, linie.Length);
			Assert.NotEmpty(linie[2]);
			Assert.Equal("Zakończono eksport zdjęć do katalogu '" + _katalog + "'.", linie.Last());
		}
	}
}
