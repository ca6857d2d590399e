/*
 * Unit tests of the plug-in's helpers: the Crc32 register, the string extensions and the
 * ControlTools key-press, leave and enter handlers, each called directly with a new TextBox as the
 * sender. The assembly attribute below turns off parallel runs for every test class, since they
 * share the database, Application.OpenForms and the thread culture that is set here.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ImporterZdjec;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class NarzedziaTests
	{
		[Fact]
		public void Crc32_ZwracaRejestrBezKoncowejNegacji()
		{
			var crc = new Crc32();
			byte[] dane = System.Text.Encoding.ASCII.GetBytes("123456789");
			// CRC-32 of "123456789" is 0xCBF43926; the register before the final inversion is its complement.
			Assert.Equal(unchecked((int)~0xCBF43926u), crc.ComputeChecksum(dane));
			// The byte form equals BitConverter.GetBytes of the int, so it is in the machine's
			// byte order.
			Assert.Equal(BitConverter.GetBytes(crc.ComputeChecksum(dane)), crc.ComputeChecksumBytes(dane));
		}

		[Fact]
		public void StringExtensions_NipSkrotTekst()
		{
			// RawNIP drops hyphens and spaces and throws on null, while MD5 gives a lowercase hex
			// digest and turns null into "".
			Assert.Equal("1234567890", "123-456 78 90".RawNIP());
			Assert.Throws<NullReferenceException>(() => ((string)null).RawNIP());
			Assert.Equal("900150983cd24fb0d6963f7d28e17f72", "abc".MD5());
			Assert.Equal("", ((string)null).MD5());

			// Works on Polish letters; null throws ArgumentNullException and the empty string
			// throws ArgumentException.
			Assert.Equal("Ąbc", "ąbc".FirstCharToUpper());
			Assert.Throws<ArgumentNullException>(() => ((string)null).FirstCharToUpper());
			Assert.Throws<ArgumentException>(() => "".FirstCharToUpper());

			// Cuts to at most the given length, returns shorter text unchanged, turns null into ""
			// and rejects a negative length.
			Assert.Equal("abc", "abcdef".CutToLength(3));
			Assert.Equal("ab", "ab".CutToLength(3));
			Assert.Equal("", ((string)null).CutToLength(3));
			Assert.Throws<ArgumentOutOfRangeException>(() => "abc".CutToLength(-1));
		}

		private static bool Zablokowany(KeyPressEventHandler obsluga, string tekst, char znak)
		{
			return Nacisnij(obsluga, tekst, znak).Handled;
		}

		/// <summary>
		/// The TextBox holding tekst is the sender, so the handler can judge the key against the
		/// text already typed.
		/// </summary>
		private static KeyPressEventArgs Nacisnij(KeyPressEventHandler obsluga, string tekst, char znak)
		{
			var e = new KeyPressEventArgs(znak);
			obsluga(new TextBox { Text = tekst }, e);
			return e;
		}

		[Fact]
		public void ControlTools_FiltryKlawiszy()
		{
			Assert.All(";%'[", z => Assert.True(Zablokowany(ControlTools.TextBox_KeyPress, "", z)));
			Assert.False(Zablokowany(ControlTools.TextBox_KeyPress, "", 'a'));

			// Only digits and backspace pass; the minus sign is blocked as well.
			Assert.All("09\b", z => Assert.False(Zablokowany(ControlTools.Long_KeyPress, "", z)));
			Assert.All("a-/:", z => Assert.True(Zablokowany(ControlTools.Long_KeyPress, "", z)));

			Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
			// In pl-PL a typed '.' is rewritten in KeyChar to ',', and a second separator is
			// blocked in either form, as is a separator after non-numeric text.
			Assert.Equal(',', Nacisnij(ControlTools.Double_KeyPress, "12", '.').KeyChar);
			Assert.False(Zablokowany(ControlTools.Double_KeyPress, "12", ','));
			Assert.True(Zablokowany(ControlTools.Double_KeyPress, "1,2", ','));
			Assert.True(Zablokowany(ControlTools.Double_KeyPress, "1,2", '.'));
			Assert.True(Zablokowany(ControlTools.Double_KeyPress, "1x", ','));
			Assert.True(Zablokowany(ControlTools.Double_KeyPress, "", 'x'));
			Assert.False(Zablokowany(ControlTools.Double_KeyPress, "1,2", '5'));
		}

		private static string Opusc(EventHandler obsluga, string tekst)
		{
			var pole = new TextBox { Text = tekst };
			obsluga(pole, EventArgs.Empty);
			return pole.Text;
		}

		[Fact]
		public void ControlTools_PorzadkowanieTekstu()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
			// Long_Leave trims the text and clears anything that is not an integer; Double_Leave
			// keeps two decimal places, so " 1,234 " becomes "1,23", and blank text becomes "".
			Assert.Equal("12", Opusc(ControlTools.Long_Leave, " 12 "));
			Assert.Equal("", Opusc(ControlTools.Long_Leave, "1x"));
			Assert.Equal("1,23", Opusc(ControlTools.Double_Leave, " 1,234 "));
			Assert.Equal("", Opusc(ControlTools.Double_Leave, "1x"));
			Assert.Equal("", Opusc(ControlTools.Double_Leave, " "));

			var pole = new TextBox { Text = "abc" };
			// Entering the field selects all of its text.
			ControlTools.TextBox_Enter(pole, EventArgs.Empty);
			Assert.Equal(3, pole.SelectionLength);

			// Removes every whitespace character, the inner ones and the no-break space included.
			Assert.Equal("abc", ControlTools.TrimAll(" a b\u00a0c "));
			Assert.Equal("tekst", new ComboItem("tekst", 1).ToString());
		}
	}
}
