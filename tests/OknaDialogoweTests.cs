/*
 * Drives the main window's two dialogs through the Okna helpers, with a handler per window instead
 * of the default OK. The folder button copies the chosen path into txtKatalog on OK and clears it
 * on Cancel. The summary window saves its lines as RTF to the preset file and then closes with OK.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImporterZdjec;
using Xunit;

namespace Tests
{
	public class OknaDialogoweTests
	{
		[Fact]
		public void WyborKatalogu_OkWpisujeSciezkeAnulujCzysci()
		{
			// Path.GetTempPath ends with a separator, which is cut before the path is set and
			// compared.
			string katalog = Path.GetTempPath().TrimEnd('/');
			frmMain okno = Okna.ZaLicencja("");
			var dialog = (FolderBrowserDialog)Okna.Pole(okno, "myFolderBrowserDialog");
			var txtKatalog = (TextBox)Okna.Pole(okno, "txtKatalog");

			dialog.SelectedPath = katalog;
			Okna.Kliknij(okno, "CmdFolderClick", d => ((Button)d.AcceptButton).PerformClick());
			Assert.Equal(katalog, txtKatalog.Text);

			// Cancel leaves the field empty rather than keeping the path chosen before.
			Okna.Kliknij(okno, "CmdFolderClick", d => ((Button)d.CancelButton).PerformClick());
			Assert.Equal("", txtKatalog.Text);
		}

		[Fact]
		public void Podsumowanie_ZapisujeRtfIZamykaSieOk()
		{
			string plik = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rtf");
			using (var podsumowanie = new frmPodsumowanie(new[] { "Import zdjec", "", "Zakonczono import" })) {
				((SaveFileDialog)Okna.Pole(podsumowanie, "mySaveFileDialog")).FileName = plik;
				DialogResult wynik = DialogResult.None;
				// Save is pressed before OK, so the file is written before the summary closes; the
				// windows that saving opens reach this same handler through the timer.
				Okna.Obsluz(() => wynik = podsumowanie.ShowDialog(), okno => {
					if (okno is frmPodsumowanie) {
						((Button)Okna.Pole(okno, "cmdSave")).PerformClick();
						((Button)Okna.Pole(okno, "cmdOk")).PerformClick();
					} else if (okno.AcceptButton != null) {
						((Button)okno.AcceptButton).PerformClick();
					} else {
						// The save dialog asks whether to create the new file.
						okno.DialogResult = DialogResult.Yes;
					}
				});
				Assert.Equal(DialogResult.OK, wynik);
				Assert.False(podsumowanie.Visible);
			}
			// The file is read and then deleted, so a failing assertion below leaves no file
			// behind.
			string rtf = File.ReadAllText(plik);
			File.Delete(plik);
			Assert.StartsWith("{\\rtf", rtf);
			Assert.Contains("Import zdjec", rtf);
			Assert.Contains("Zakonczono import", rtf);
		}
	}
}
