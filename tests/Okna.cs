using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ImporterZdjec;
using Npgsql;

namespace Tests
{
	/// <summary>
	/// The local test database, read and seeded through Npgsql (the plug-in's OLE DB names are
	/// ambiguous here).
	/// </summary>
	internal static class Baza
	{
		public const string Ado = "Provider=SQLOLEDB.1;Data Source=localhost;Initial Catalog=importer;User ID=importer;Password=importer";

		public static List<object[]> Wiersze(string sql, params object[] wartosci)
		{
			var wiersze = new List<object[]>();
			using (var polaczenie = new NpgsqlConnection("Host=localhost;Database=importer;Username=importer;Password=importer")) {
				polaczenie.Open();
				using (var cmd = new NpgsqlCommand(sql, polaczenie)) {
					foreach (object wartosc in wartosci) cmd.Parameters.Add(new NpgsqlParameter { Value = wartosc });
					using (var reader = cmd.ExecuteReader()) {
						while (reader.Read()) {
							var wiersz = new object[reader.FieldCount];
							reader.GetValues(wiersz);
							wiersze.Add(wiersz);
						}
					}
				}
			}
			return wiersze;
		}

		/// <summary>
		/// Empties the products, their photos and the identifier counters.
		/// </summary>
		public static void Wyczysc()
		{
			Wiersze("DELETE FROM tw_ZdjecieTw; DELETE FROM tw__Towar; DELETE FROM identyfikator");
		}

		public static void Towar(int id, string symbol, int sklepInternetowy)
		{
			Wiersze("INSERT INTO tw__Towar (tw_Id, tw_Symbol, tw_SklepInternet) VALUES ($1, $2, $3)", id, symbol, sklepInternetowy);
		}

		public static void Zdjecie(int id, int idTowar, byte[] obraz, bool glowne)
		{
			Wiersze("INSERT INTO tw_ZdjecieTw VALUES ($1, $2, $3, $4, 0)", id, idTowar, obraz, glowne);
		}
	}

	internal static class Okna
	{
		/// <summary>
		/// Runs akcja while a timer hands each window that it opens to obsluz, or else closes it
		/// with OK; returns the text of each message box and summary, in order.
		/// </summary>
		public static List<string> Obsluz(Action akcja, Action<Form> obsluz = null)
		{
			var teksty = new List<string>();
			var widziane = new HashSet<Form>();
			using (var timer = new Timer { Interval = 50 }) {
				timer.Tick += (s, e) => {
					foreach (Form okno in Application.OpenForms.Cast<Form>().ToList()) {
						if (okno is frmMain || !widziane.Add(okno)) continue;
						FieldInfo tekst = okno.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						if (tekst != null) teksty.Add((string)tekst.GetValue(okno));
						if (okno is frmPodsumowanie) teksty.Add(((RichTextBox)Pole(okno, "txtBox")).Text);
						okno.BeginInvoke(new Action(() => {
							if (obsluz != null) obsluz(okno);
							else okno.DialogResult = DialogResult.OK;
						}));
					}
				};
				timer.Start();
				akcja();
			}
			return teksty;
		}

		public static object Pole(object obiekt, string nazwa)
		{
			return obiekt.GetType().GetField(nazwa, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obiekt);
		}

		/// <summary>
		/// frmMain as it stands behind the licence check: its handle made and its connection
		/// opened, as Load would, with the folder typed in.
		/// </summary>
		public static frmMain ZaLicencja(string katalog)
		{
			var okno = new frmMain(new ADODB.Connection { ConnectionString = Baza.Ado });
			IntPtr uchwyt = okno.Handle;
			object polaczenie = Pole(okno, "_connection");
			polaczenie.GetType().GetMethod("Open").Invoke(polaczenie, null);
			((TextBox)Pole(okno, "txtKatalog")).Text = katalog;
			return okno;
		}

		/// <summary>
		/// Calls a click handler of frmMain and returns the texts of the windows that it opens.
		/// </summary>
		public static List<string> Kliknij(frmMain okno, string metoda, Action<Form> obsluz = null)
		{
			MethodInfo handler = typeof(frmMain).GetMethod(metoda, BindingFlags.NonPublic | BindingFlags.Instance);
			return Obsluz(() => handler.Invoke(okno, new object[] { null, EventArgs.Empty }), obsluz);
		}
	}
}
