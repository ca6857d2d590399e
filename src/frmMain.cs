/*
 * Main window that copies product photos between a folder tree and the database, where each
 * subfolder is named after a product symbol. The constructor turns the ADODB connection string
 * into an OleDbConnection; the Load handler opens it and leaves it open for every later command
 * until FormClosed disposes it. Import and export both build the same product query from the three
 * check boxes, run on the UI thread and pump messages with Application.DoEvents. The shared
 * _processing flag makes a second click return at once while a run is in progress. Each run ends
 * with a summary window listing the collected messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using ADODB;


namespace ImporterZdjec
{
	public partial class frmMain : Form
	{
		#region Deklaracje zmiennych
		private OleDbConnection _connection;
        /// <summary>
        /// Set for the whole of an import or export; because DoEvents lets button clicks through
        /// mid-run, both handlers check it first.
        /// </summary>
        private bool _processing = false;
        private Crc32 _crc;
	    #endregion
        
		#region Deklaracja delegatów
				
		/// <summary>
		/// Both delegates point at methods of this form and are called through Invoke from the
		/// button handlers, which already run on the UI thread, so each call executes synchronously
		/// before the handler continues.
		/// </summary>
		public frmMain.PanelVisible delegatePanelVisible;
		public frmMain.ProgressValue delegateProgressValue;

		public delegate void PanelVisible(bool visible);
		public delegate void ProgressValue(int value);

		#endregion
        
		#region Metody komunikujące się z wątkiem głównym
    
		public void PanelVisibleMethod(bool visible)
		{
			panelWait.Visible = visible;
		}

		public void ProgressValueMethod(int value)
		{
			myProgressBar.Value = value;
		}

		#endregion

        #region Konstruktor
        
        /// <summary>
        /// Appends a connection timeout and a Polish language setting to the ADODB string so the
        /// OleDb connection uses them; the connection is created here but opened only in the Load
        /// handler.
        /// </summary>
        public frmMain(ADODB.Connection con)
		{
			InitializeComponent();
			
			string connectionString = con.ConnectionString;
			if (!connectionString[connectionString.Length-1].Equals(";")) connectionString = connectionString + ";";
			// Rozszerzenia o ustawienie
			connectionString = connectionString + "Connection Timeout=100;";
			connectionString = connectionString + "Current Language=Polish;";

			// Utworzenie połączenia
			_connection = new OleDbConnection(connectionString);
			_crc = new Crc32();
			
			// Utworzenie delegatów
			this.delegatePanelVisible = new frmMain.PanelVisible(PanelVisibleMethod);
			this.delegateProgressValue = new frmMain.ProgressValue(ProgressValueMethod);
		}

		#endregion

		#region Zdarzenia

		/// <summary>
		/// Checks the licence before the form is used: the NIP read from the address record is
		/// normalised with StringExtensions.RawNIP, hashed with StringExtensions.MD5 and looked up
		/// in licencje. An unlisted hash closes the form only when today or the latest document or
		/// finance date is after dataGraniczna; before that point the form stays open. Any database
		/// error also closes the form. On success _connection stays open.
		/// </summary>
		private void FrmMainLoad(object sender, EventArgs e)
		{
			#region ZABEZPIECZENIE

			DateTime dataGraniczna = new DateTime(2021, 11, 1);
			string[] licencje = 
			{
				"e11170b8cbd2d74102651cb967fa28e5",
				"a54153fa98ab91711990d8cd043ba287",
				"e425fccfac20f13a90dd96bbba9c527a",
				"b58c6fd8647d121d62b47b043b7860ad",
				"8073430f55c378a112093c9261512107",
				"b692d2b33562a6587a054e35a94f665a",
				"274865245f941ff30d853153c1ad6efe",
				"0c74bc86a008ac770cbff1c27d1464fc",
				"b1aa78c10521c96092ebd3a8b35e69a3",
				"f03203178147e6490426429003d92ad6",
				"2bf88aefd76dcb20697ac9bedee12c3e",
				"cb6b702d8a028117bd57a5356423816e",
				"1c30b11bc71206d6dd464126ce18e34b"
			};
			
			string NIP = string.Empty;

			try
			{
				// Pobranie NIP-u
				_connection.Open();
				using (var cmd = _connection.CreateCommand()) { 
					cmd.CommandText = "SELECT adr_NIP FROM adr__Ewid WHERE (adr_TypAdresu = 8) AND (adr_IdObiektu = 1)";
					object obj = cmd.ExecuteScalar();
					if (obj != null && !Convert.IsDBNull(obj)) NIP = obj.ToString();
					string rawNip = StringExtensions.RawNIP(NIP);
					string hashedNIP = StringExtensions.MD5(rawNip);

					DateTime ostatniaData = DateTime.Today;
					cmd.CommandText = "SELECT MAX(DataWyst) FROM (";
					// Each inner MAX falls back to GETDATE() when its table has no rows, so empty
					// tables do not make the outer MAX NULL.
					cmd.CommandText += " SELECT ISNULL(MAX(dok_DataWyst), GETDATE()) AS DataWyst FROM dok__Dokument";
					cmd.CommandText += " UNION";
					cmd.CommandText += " SELECT ISNULL(MAX(nzf_Data), GETDATE()) AS DataWyst FROM nz__Finanse) AS D";
					obj = cmd.ExecuteScalar();
					if (obj != null && !Convert.IsDBNull(obj)) ostatniaData = (DateTime)obj;

					if (licencje.Where(x => x == hashedNIP).Any() == false) {
						
						if ((DateTime.Today > dataGraniczna) || (ostatniaData > dataGraniczna)) {
							MessageBox.Show(this, "Brak licencji dla podmiotu o numerze NIP " + NIP + ".", "Niepoprawny numer NIP", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							this.Close();
							return;
						}

					}
				}
			} catch (Exception err) {
				MessageBox.Show(this, "Wystąpił błąd." + Environment.NewLine + err.Message, "Błąd krytyczny", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Close();
			}
			
			#endregion
		}

		void FrmMainFormClosed(object sender, FormClosedEventArgs e)
		{
			// Zamknięcie połączenia
			if (_connection != null)
				{
					if (_connection.State == ConnectionState.Open)
					_connection.Close();
					_connection.Dispose();
			}
		}

		/// <summary>
		/// Imports in two passes over the subfolders of txtKatalog: the first pass deletes existing
		/// photos of each matching product, and the second inserts every valid image file from each
		/// folder. A failure for a single file is logged into blad and the loop moves on. Product
		/// lookups use the filtered query, so products outside the checked flags are reported as
		/// missing.
		/// </summary>
		void CmdImportClick(object sender, System.EventArgs e)
		{
			if (this._processing) return;
			
			// Czy prawidłowy katalog z plikami
			if (!Directory.Exists(txtKatalog.Text))
				{
					MessageBox.Show(this, "Nie podano poprawnej lokalizacji ze zdjęciami.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
			}
			this._processing = true;
			
			List<string> blad = new List<string>();
			blad.Add("Import zdjęć");
			blad.Add("Data i czas: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
            
			Cursor cursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			this.Invoke(this.delegatePanelVisible, new object[] { true });
            this.Invoke(this.delegateProgressValue, new object[] { 0 });
			this.Refresh();

			string[] katalogi = Directory.GetDirectories(txtKatalog.Text);
			// Progress step per folder: with the bar's Maximum of 100 and 8 folders, each step is
			// 12.5, and after 3 folders (int)37.5 shows 37. With zero folders the code divides by
			// 1 instead of 0.
			decimal licznikPasków = (decimal)myProgressBar.Maximum / ((katalogi.Length == 0)?(1):(katalogi.Length)), myProgress = decimal.Zero;
			
			// Tworzenie zapytania do bazy
			string sql = "SELECT tw_Id, tw_Symbol FROM tw__Towar";
			// '1=1' lets each checked box append its condition with AND; a product must have every
			// checked flag set, and with none checked every product matches.
			sql += " WHERE 1=1";
			if (checkSklepInternetowy.Checked) sql += " AND tw_SklepInternet = 1";
			if (checkSprzedazMobilna.Checked) sql += " AND tw_SprzedazMobilna = 1";
			if (checkSerwisAukcyjny.Checked) sql += " AND tw_SerwisAukcyjny = 1";
			
			// Usunięcie wszystkich wcześniejszych zdjęć dla towarów
			foreach (string katalog in katalogi)
			{
				Application.DoEvents();
				myProgress += licznikPasków;
				this.Invoke(this.delegateProgressValue, new object[] { (int)myProgress });
				Application.DoEvents();
				
				using (OleDbCommand cmd = _connection.CreateCommand()) {
					// Deletes the photos of the product whose symbol equals the folder name, only when
					// it passes the filters above, so that the import below replaces them.
					cmd.CommandText = "DELETE FROM tw_ZdjecieTw WHERE zd_IdTowar IN (SELECT tw_Id FROM (" + sql + ") AS T WHERE tw_Symbol = ?)";
					cmd.Parameters.Add(new OleDbParameter("@Symbol", Path.GetFileName(katalog)));
					cmd.ExecuteNonQuery();
				}
				
			}
			
			// Loaded once after the deletions and filtered per folder below, instead of running a
			// query per folder.
			DataView myDataView = ControlTools.GetDataView(this._connection, sql);
		
			this.Invoke(this.delegatePanelVisible, new object[] { true });
            this.Invoke(this.delegateProgressValue, new object[] { 0 });
			
			myProgress = decimal.Zero;
			foreach (string katalog in katalogi)
			{
				Application.DoEvents();
				myProgress += licznikPasków;
				this.Invoke(this.delegateProgressValue, new object[] { (int)myProgress });
				Application.DoEvents();
				
				// Quotes are doubled because the folder name is embedded in a DataView filter
				// expression. This match is exact, as is the one used for deletion.
				myDataView.RowFilter = "tw_Symbol = '" + Path.GetFileName(katalog).Replace("'", "''") + "'";

				if (myDataView.Count == 0) {
					blad.Add("");
					blad.Add("Brak w bazie towarów o symbolu '" + Path.GetFileName(katalog) + "'");
				} else {
					
					string[] zdjecia = Directory.GetFiles(katalog);
					// Only the first file that is stored becomes the main photo. glowne turns
					// false only after a successful insert, so a skipped or failed first file
					// passes the role to the next one.
					bool glowne = true;
					
					foreach (string zdjecie in zdjecia)
					{
					   try {
					   		
					   		// sprawdzenie poprawności pliku
					   		try {
					   			// Decoding the file proves it is an image; disposing it at once
					   			// releases the file before it is read again as raw bytes.
					   			using (Image myImage = Image.FromFile(zdjecie)) {
					   				var myFormat = myImage.RawFormat;
					   			}
					   		} catch {
					   			// błąd
					   			blad.Add("");
					   			blad.Add("Plik '" + zdjecie + "' nie zawiera poprawnego zdjęcia.");
					   			continue;
					   		}
					   		
					   		// wczytanie pliku
					   		byte[] obraz;
					   		using (FileStream fs = new FileStream(zdjecie, FileMode.Open, FileAccess.Read)) {
					   			obraz = new byte[fs.Length];
					   			// A read shorter than the file length is reported and the file is
					   			// skipped.
					   			if (fs.Read(obraz, 0, (int)fs.Length) != fs.Length) {
					   				blad.Add("");
						   			blad.Add(string.Format("Nie udało się odczytać pliku '{0}'.", zdjecie));
						   			continue;
					   			}
					   		}
					   		
					   		// pobranie następnego identyfikatora
					   		int nowyId = GetNextIdentityFromTable(this._connection, "tw_ZdjecieTw");
					   		
					   		// zapisanie zdjęcia
					   		using (var cmd = _connection.CreateCommand()) {
					   			// zd_Id comes from the stored-procedure counter fetched just
					   			// before, and zd_CRC stores the Crc32 of the exact bytes written.
					   			// When several rows match the symbol, only the first row of the
					   			// filtered view receives the photo.
					   			cmd.CommandText = "INSERT INTO tw_ZdjecieTw (zd_Id, zd_IdTowar, zd_Zdjecie, zd_Glowne, zd_CRC) VALUES(?, ?, ?, ?, ?)";
					   			cmd.Parameters.Clear();
					   			
					   			cmd.Parameters.Add(new OleDbParameter("@Id", nowyId));
					   			cmd.Parameters.Add(new OleDbParameter("@IdTowar", myDataView[0]["tw_Id"]));
					   			cmd.Parameters.Add(new OleDbParameter("@Obraz", OleDbType.VarBinary){ Value = obraz });
					   			cmd.Parameters.Add(new OleDbParameter("@Glowne", glowne));
					   			cmd.Parameters.Add(new OleDbParameter("@CRC", _crc.ComputeChecksum(obraz)));
					   			
					   			cmd.ExecuteNonQuery();
					   		}
					   		glowne = false;
					   		            
						} catch (Exception err) {
					   		blad.Add("");
					   		blad.Add("Problem z zapisem zdjęcia '" + zdjecie + "' do bazy Subiekta GT. " + err.Message);
							continue;
						}
					}
					
				}

			}
			
			this.Cursor = cursor;
			this.Invoke(this.delegatePanelVisible, new object[] { false });
			this._processing = false;
			this.Refresh();
			
			blad.Add("");
			blad.Add("Zakończono import zdjęć z katalogu '" + txtKatalog.Text + "'");
			
			using (frmPodsumowanie blad_formularz = new frmPodsumowanie(blad.ToArray())) {
				blad_formularz.ShowDialog(this);
			}

		}
		
		/// <summary>
		/// Cancelling clears the path, so a later import or export stops at the Directory.Exists
		/// check.
		/// </summary>
		void CmdFolderClick(object sender, System.EventArgs e)
		{
			DialogResult dialogResult = myFolderBrowserDialog.ShowDialog(this);
			if (dialogResult == System.Windows.Forms.DialogResult.OK)
			{
				txtKatalog.Text = myFolderBrowserDialog.SelectedPath;
			} else {
				txtKatalog.Text = string.Empty;
			}
		}
		
		/// <summary>
		/// Maps the decoded format to a file extension; any format not listed, including Wmf,
		/// yields 'wmf'.
		/// </summary>
		private string GetImageFormat(Image img)
		{
			if (img.RawFormat.Equals(ImageFormat.Jpeg)) return "jpg";
			if (img.RawFormat.Equals(ImageFormat.Bmp)) return "bmp";
			if (img.RawFormat.Equals(ImageFormat.Png)) return "png";
			if (img.RawFormat.Equals(ImageFormat.Emf)) return "emf";
			if (img.RawFormat.Equals(ImageFormat.Exif)) return "exif";
			if (img.RawFormat.Equals(ImageFormat.Gif)) return "gif";
			if (img.RawFormat.Equals(ImageFormat.Icon)) return "ico";
			if (img.RawFormat.Equals(ImageFormat.MemoryBmp)) return "bmp";
			if (img.RawFormat.Equals(ImageFormat.Tiff)) return "tiff";
			
			return "wmf";
		}

		/// <summary>
		/// Exports every product from the filtered query, sorted by symbol, into one folder per
		/// product under txtKatalog. Every existing subfolder of txtKatalog is deleted recursively
		/// first, so earlier exports vanish, while files lying directly in it are kept. A folder is
		/// created even for products without photos.
		/// </summary>
		void CmdEksportClick(object sender, EventArgs e)
		{
			if (this._processing) return;
			
			// Czy prawidłowy katalog z plikami
			if (!Directory.Exists(txtKatalog.Text))
				{
					MessageBox.Show(this, "Nie podano poprawnej lokalizacji do eksportu zdjęć.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
			}
			this._processing = true;
			
			// Usunięcie katalogów wewnątrz katalogu eksportu
			foreach (string directory in Directory.GetDirectories(txtKatalog.Text))
			{
				Directory.Delete(directory, true);
			}
			
			// buforowanie do raportu
			List<string> blad = new List<string>();
			blad.Add("Eksport zdjęć");
			blad.Add("Data i czas: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
			
			Cursor cursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			this.Invoke(this.delegatePanelVisible, new object[] { true });
            this.Invoke(this.delegateProgressValue, new object[] { 0 });
			this.Refresh();
			
			// Tworzenie zapytania do bazy
			string sql = "SELECT tw_Id, tw_Symbol FROM tw__Towar";
			sql += " WHERE 1=1";
			if (checkSklepInternetowy.Checked) sql += " AND tw_SklepInternet = 1";
			if (checkSprzedazMobilna.Checked) sql += " AND tw_SprzedazMobilna = 1";
			if (checkSerwisAukcyjny.Checked) sql += " AND tw_SerwisAukcyjny = 1";
			sql += " ORDER BY tw_Symbol ASC";

			DataView myDataView = ControlTools.GetDataView(this._connection, sql);
			
			// Step per product, computed as in import; the start value is the bar's current value,
			// which the Invoke above has just set to 0.
			decimal licznikPasków = (decimal)myProgressBar.Maximum / ((myDataView.Count == 0)?(1):(myDataView.Count)), myProgress = myProgressBar.Value;

			for (int i = 0; i < myDataView.Count; i++)
			{
				Application.DoEvents();
				myProgress += licznikPasków;
				this.Invoke(this.delegateProgressValue, new object[] { (int)myProgress });
				Application.DoEvents();
				
				// Characters not allowed in paths or file names are replaced by '_', so the symbol
				// 'A/B' becomes the folder 'A_B'.
				string katalog_towaru = myDataView[i]["tw_Symbol"].ToString();
				foreach (char c in Path.GetInvalidPathChars())
				{
				    katalog_towaru = katalog_towaru.Replace(c, '_');
				}
				foreach (char c in Path.GetInvalidFileNameChars())
				{
				    katalog_towaru = katalog_towaru.Replace(c, '_');
				}
				katalog_towaru = Path.Combine(txtKatalog.Text, katalog_towaru);
				if (!Directory.Exists(katalog_towaru))
				{
					Directory.CreateDirectory(katalog_towaru);
				}
				
				// Eksport zdjęć do odpowiedniego katalogu
				if (Directory.Exists(katalog_towaru))
				{
					using(var cmd = _connection.CreateCommand()) {
						// Sorting main photos first writes the main one as '1.ext'; the others are
						// numbered from 2, so a main JPEG plus a PNG and a JPEG give 1.jpg, 2.png
						// and 3.jpg.
						cmd.CommandText = "SELECT zd_Zdjecie, zd_Glowne FROM tw_ZdjecieTw WHERE zd_IdTowar = ? ORDER BY zd_Glowne DESC";
						cmd.Parameters.Add(new OleDbParameter("@IdTowar", myDataView[i]["tw_Id"]));
						
						using(System.Data.Common.DbDataReader reader = cmd.ExecuteReader()) {
						
							int nr_zdjecia = 2;
							while (reader.Read()) {
							
								// odczyt zdjęcia
								byte[] zdjecie = (byte[])reader.GetValue(0);

								// rozpoznanie formatu i plik docelowy
								string format_pliku = "jpg";
								// An undecodable blob is logged and not written, but if it is not
								// a main photo, the number it would have used is still consumed.
								try {
									using (MemoryStream ms = new MemoryStream(zdjecie)) {
										using (Image img = Image.FromStream(ms)) {
											format_pliku = GetImageFormat(img);
										}
									}
								} catch (Exception err) {
									blad.Add(err.Message);
									format_pliku = string.Empty;
								}
								
								if (!string.IsNullOrEmpty(format_pliku)) {
									// lokalizacja eksportu
									string sciezkaDoPliku = Path.Combine(katalog_towaru, string.Format("{0}.{1}", (reader.GetBoolean(1) ? "1" : nr_zdjecia.ToString()), format_pliku));
									
									// FileMode.Create overwrites a file of the same name.
									using(FileStream fs = new FileStream(sciezkaDoPliku, FileMode.Create)) {
										fs.Write(zdjecie, 0, zdjecie.Length);
									}
								}
								
								if (!reader.GetBoolean(1)) {
									nr_zdjecia += 1;	
								}

							}
							
							reader.Close();
						}
					}
				}
			}
        
			this.Cursor = cursor;
			this.Invoke(this.delegatePanelVisible, new object[] { false });
			this._processing = false;
			
			blad.Add("");
			blad.Add("Zakończono eksport zdjęć do katalogu '" + txtKatalog.Text + "'.");
			
			using (frmPodsumowanie blad_formularz = new frmPodsumowanie(blad.ToArray())) {
				blad_formularz.ShowDialog(this);
			}	
		}
		
		private int GetNextIdentityFromTable(OleDbConnection connection, string tabela)
		{
			int wynik = 0;
			using(OleDbCommand myCommand = connection.CreateCommand()) {
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spIdentyfikator";
				myCommand.Parameters.Clear();
				myCommand.Parameters.Add(new OleDbParameter("@nazwa", tabela));
				myCommand.Parameters.Add(new OleDbParameter("@liczba", 1));
				myCommand.Parameters.Add(new OleDbParameter("@wynik", SqlDbType.Int));
				myCommand.Parameters["@wynik"].Direction = ParameterDirection.Output;
				myCommand.ExecuteNonQuery();
				int.TryParse(myCommand.Parameters["@wynik"].Value.ToString(), out wynik);
				if (wynik <= 0) wynik = 1;
			}
			return wynik;
		}
		#endregion		  
	}
}
