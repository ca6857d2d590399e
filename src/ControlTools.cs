/*
 * Static WinForms helpers: TextBox event handlers that block keystrokes or tidy text, a separator
 * stripper, a loader that copies an OleDb query result into a standalone DataView, and ComboItem
 * for list controls. The TextBox handlers cast the sender to TextBox. The KeyPress handlers reject
 * characters as they are typed, while the Leave handlers re-check whatever reached the box.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ImporterZdjec
{
    public class ControlTools
	{

        #region Procedury dla kontrolki TextBox
        
		/// <summary>
		/// Selecting all text on focus makes typing replace the value.
		/// </summary>
		public static void TextBox_Enter(object sender, System.EventArgs e)
		{
			((TextBox)sender).Select(0,((TextBox)sender).Text.Length);
		}
		
		public static void TextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool handled = false;
			
			switch(e.KeyChar)
				{
					case ';' :
					case '%' :
					case '\'' :
					case '[' :
						// Jeśli znak "Średnik", "Procent", "Apostrof" lub "Nawias" nic nie robimy
						handled = true;
						break;
			}
			
			e.Handled = handled;
		}
					
		public static void Long_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool handled = false;
			
			if ((e.KeyChar < '0') && (e.KeyChar != '\b') || (e.KeyChar > '9'))
				{
					// Jeżeli dozwolono tylko liczby to nie wprowadzamy znaków innych niż '0'...'9', 'BackSpace'
					handled = true;
			}

			e.Handled = handled;
		}

		/// <summary>
		/// Trims the text and clears it when it is not a valid int: ' 42 ' becomes '42', while
		/// '12abc' or a value beyond int range becomes empty.
		/// </summary>
		public static void Long_Leave(object sender, System.EventArgs e)
		{
			string wartosc = ((TextBox)sender).Text;
			
			int wartoscint = 0;
			wartosc = wartosc.Trim();
			if (wartosc.Length > 0)
			{
				if (int.TryParse(wartosc, out wartoscint) == false)
					wartosc = "";
			}
			
			((TextBox)sender).Text = wartosc;
		}
		
		/// <summary>
		/// Parses and rounds to two decimals in the current culture; with a comma separator
		/// '3,14159' becomes '3,14'.
		/// </summary>
		public static void Double_Leave(object sender, System.EventArgs e)
		{
			string wartosc = ((TextBox)sender).Text;
			
			double wartoscdouble = 0;
			wartosc = wartosc.Trim();
			if (wartosc.Length > 0) {
				if (double.TryParse(wartosc, out wartoscdouble) == false)
					wartosc = "";
				else
				// Zaokrąglanie do dwóch kropek
				wartosc = Math.Round(wartoscdouble, 2).ToString();
			}
			
			((TextBox)sender).Text = wartosc;
		}
		
		/// <summary>
		/// One comma is allowed, and only if any existing text parses as a double; a '.' becomes
		/// ',' under the same rule, so '12' plus '.' gives '12,'. Once a comma exists, both
		/// separators are dropped.
		/// </summary>
		public static void Double_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool handled = false;
			
			string wartosc = ((TextBox)sender).Text.Trim();
			double wartoscdouble = 0;					
			
			if (e.KeyChar == ',')  
			{
				if (wartosc.IndexOf(',') < 0) 
				{
					// Jeżeli w polu coś jest, to musi dać się przekonwertować na typ 'double'
					if ((wartosc.Length > 0) && (double.TryParse(wartosc, out wartoscdouble) == false))
					{
						handled = true;
					}
				}
				else
				{
					handled = true;
				}
			}
			else
				if (e.KeyChar == '.')  
				{
					// Format z kropką można wprowadzić tylko jeżeli nie mamy przecinka
					if (wartosc.IndexOf(',') < 0)  
					{
						// Jeżeli w polu coś jest, to musi dać się przekonwertować na typ 'double'
						if ((wartosc.Length > 0) && (double.TryParse(wartosc, out wartoscdouble) == false))
						{
							handled = true;
						}
						else
						{
							e.KeyChar = ',';
						}
					}
					else
					{
						handled = true;
					}
				}
				else
					if ((e.KeyChar < '0') && (e.KeyChar != '\b') || (e.KeyChar > '9'))
						{
							// Jeżeli dozwolono tylko liczby to nie wprowadzamy znaków innych niż '0'...'9', 'BackSpace'
							handled = true;
						}
			
			e.Handled = handled;
		}
        #endregion
        
        #region Procedury ogólne

		/// <summary>
		/// Drops every character that char.IsSeparator reports, including the non-breaking space,
		/// so '12 345' becomes '12345'; tabs and line feeds are control characters and stay.
		/// </summary>
		public static string TrimAll(string tekst)
        {
			string wynik = "";
			for (int i = 0; i < tekst.Length; i++) {
				if (!char.IsSeparator(tekst, i))
					wynik = wynik + tekst[i].ToString();
			}
					
			return wynik;
        }
    	
        #endregion
        
        #region Zarządzanie połączeniami i wynikami
        
		/// <summary>
		/// Needs an already open connection. Column names and types come from the reader, and an
		/// empty result yields the columns without rows. The returned view is detached from the
		/// connection, so callers may filter it later.
		/// </summary>
		public static DataView GetDataView(OleDbConnection connection, string sql)
		{
			DataView myDataView = new DataView(new DataTable());
			
			using (OleDbCommand myCommand = new OleDbCommand(sql, connection)) {
				myCommand.CommandTimeout = 240;
				
				using (OleDbDataReader myReader = myCommand.ExecuteReader()) {
							
					object[] values = new object[myReader.FieldCount];
				
					for (int i = 0; i < myReader.FieldCount; i++) {
						myDataView.Table.Columns.Add(new DataColumn(myReader.GetName(i), myReader.GetFieldType(i)));
					}
				
					// Suspends notifications, index upkeep and constraints while rows are added,
					// until EndLoadData.
					myDataView.Table.BeginLoadData();
				
					while(myReader.Read()) {
						myReader.GetValues(values);
						myDataView.Table.Rows.Add(values);
					}
				
					myReader.Close();
				}
				
				myDataView.Table.EndLoadData();
			}
			
			return myDataView;
        }
     	#endregion
	}
        
	#region ComboItem
	
	/// <summary>
	/// ToString returns Text, which list controls display; Value and Value2 hold untyped data that
	/// is read back from the selected item.
	/// </summary>
	public class ComboItem {
		private string _Text = string.Empty;
		private object _Value = null;
		private object _Value2 = null;
		
		public ComboItem() {}
		
		public ComboItem(string text) {
			this._Text = text;
		}			
		
		public ComboItem(string text, object val) {
			this._Text = text;
			this._Value = val;
		}

		public ComboItem(string text, object val, object val2) {
			this._Text = text;
			this._Value = val;
			this._Value2 = val2;
		}

		public string Text {
			get { return this._Text;  }
			set { this._Text = value; }
		}

		public object Value {
			get { return this._Value;  }
			set { this._Value = value; }
		}
		
		public object Value2 {
			get { return this._Value2;  }
			set { this._Value2 = value; }
		}
		
		public override string ToString() {
			return this._Text;
		}
	}

	#endregion
}
