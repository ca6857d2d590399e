// Stand-in for System.Data.OleDb and the ERP's OLE DB provider, which Mono lacks: only the members
// that the plug-in calls, handing on to PostgreSQL through Npgsql.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Npgsql;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		VarBinary = 204
	}

	public class OleDbConnection : IDisposable
	{
		internal readonly NpgsqlConnection Npgsql;

		/// <summary>
		/// Takes the ADO keys that name the server, database, user, password and timeout; the
		/// others have no PostgreSQL meaning.
		/// </summary>
		public OleDbConnection(string connectionString)
		{
			var ado = new DbConnectionStringBuilder { ConnectionString = connectionString };
			var pg = new NpgsqlConnectionStringBuilder();
			object value;
			if (ado.TryGetValue("Data Source", out value)) pg.Host = value.ToString();
			if (ado.TryGetValue("Initial Catalog", out value)) pg.Database = value.ToString();
			if (ado.TryGetValue("User ID", out value)) pg.Username = value.ToString();
			if (ado.TryGetValue("Password", out value)) pg.Password = value.ToString();
			if (ado.TryGetValue("Connection Timeout", out value)) pg.Timeout = int.Parse(value.ToString());
			Npgsql = new NpgsqlConnection(pg.ConnectionString);
		}

		public ConnectionState State => Npgsql.State;

		public void Open() => Npgsql.Open();

		public void Close() => Npgsql.Close();

		public void Dispose() => Npgsql.Dispose();

		public OleDbCommand CreateCommand() => new OleDbCommand(null, this);
	}

	public class OleDbParameter
	{
		public OleDbParameter(string name, object value)
		{
			ParameterName = name;
			Value = value;
		}

		/// <summary>
		/// The type is ignored in this stub, unlike System.Data.OleDb, where it sets the
		/// parameter's OleDbType.
		/// </summary>
		public OleDbParameter(string name, OleDbType type)
		{
			ParameterName = name;
		}

		public string ParameterName { get; set; }
		public object Value { get; set; }
		public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
	}

	public class OleDbParameterCollection : List<OleDbParameter>
	{
		/// <summary>
		/// A name that is not in the collection gives null in this stub, unlike System.Data.OleDb,
		/// which throws IndexOutOfRangeException.
		/// </summary>
		public OleDbParameter this[string name] => Find(p => p.ParameterName == name);
	}

	public class OleDbCommand : IDisposable
	{
		private readonly OleDbConnection _connection;

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			CommandText = commandText;
			_connection = connection;
		}

		public string CommandText { get; set; }
		public CommandType CommandType { get; set; } = CommandType.Text;
		public int CommandTimeout { get; set; } = 30;
		public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

		/// <summary>
		/// Turns the '?' placeholders into $1...$n, or a stored procedure into a call of the
		/// function with the input parameters, which Npgsql takes in order.
		/// </summary>
		private NpgsqlCommand Translate()
		{
			var wejscie = Parameters.Where(p => p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput).ToList();
			int n = 0;
			string sql = CommandType == CommandType.StoredProcedure
				? "SELECT * FROM " + CommandText + "(" + string.Join(", ", wejscie.Select(p => "$" + (++n))) + ")"
				: Regex.Replace(CommandText, @"\?", m => "$" + (++n));
			var cmd = new NpgsqlCommand(sql, _connection.Npgsql) { CommandTimeout = CommandTimeout };
			foreach (OleDbParameter p in wejscie)
				cmd.Parameters.Add(new NpgsqlParameter { Value = p.Value ?? DBNull.Value });
			return cmd;
		}

		public object ExecuteScalar()
		{
			using (NpgsqlCommand cmd = Translate())
				return cmd.ExecuteScalar();
		}

		/// <summary>
		/// A stored procedure's output parameters are filled from the row it returns, by name.
		/// </summary>
		public int ExecuteNonQuery()
		{
			using (NpgsqlCommand cmd = Translate()) {
				if (CommandType != CommandType.StoredProcedure)
					return cmd.ExecuteNonQuery();
				using (NpgsqlDataReader reader = cmd.ExecuteReader()) {
					if (reader.Read())
						foreach (OleDbParameter p in Parameters.Where(x => x.Direction != ParameterDirection.Input))
							p.Value = reader[p.ParameterName.TrimStart('@')];
					return -1;
				}
			}
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(Translate().ExecuteReader());
		}

		/// <summary>
		/// Empty in this stub, unlike System.Data.OleDb, where Dispose releases the command; the
		/// NpgsqlCommand from Translate is disposed by the Execute methods instead, apart from the
		/// one that ExecuteReader hands on.
		/// </summary>
		public void Dispose()
		{
		}
	}

	/// <summary>
	/// Hands every call on to the Npgsql reader.
	/// </summary>
	public class OleDbDataReader : DbDataReader
	{
		private readonly NpgsqlDataReader _reader;

		internal OleDbDataReader(NpgsqlDataReader reader)
		{
			_reader = reader;
		}

		public override object this[int ordinal] => _reader[ordinal];
		public override object this[string name] => _reader[name];
		public override int Depth => _reader.Depth;
		public override int FieldCount => _reader.FieldCount;
		public override bool HasRows => _reader.HasRows;
		public override bool IsClosed => _reader.IsClosed;
		public override int RecordsAffected => _reader.RecordsAffected;
		public override void Close() => _reader.Close();
		public override bool GetBoolean(int ordinal) => _reader.GetBoolean(ordinal);
		public override byte GetByte(int ordinal) => _reader.GetByte(ordinal);
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
		public override char GetChar(int ordinal) => _reader.GetChar(ordinal);
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
		public override string GetDataTypeName(int ordinal) => _reader.GetDataTypeName(ordinal);
		public override DateTime GetDateTime(int ordinal) => _reader.GetDateTime(ordinal);
		public override decimal GetDecimal(int ordinal) => _reader.GetDecimal(ordinal);
		public override double GetDouble(int ordinal) => _reader.GetDouble(ordinal);
		public override Collections.IEnumerator GetEnumerator() => _reader.GetEnumerator();
		public override Type GetFieldType(int ordinal) => _reader.GetFieldType(ordinal);
		public override float GetFloat(int ordinal) => _reader.GetFloat(ordinal);
		public override Guid GetGuid(int ordinal) => _reader.GetGuid(ordinal);
		public override short GetInt16(int ordinal) => _reader.GetInt16(ordinal);
		public override int GetInt32(int ordinal) => _reader.GetInt32(ordinal);
		public override long GetInt64(int ordinal) => _reader.GetInt64(ordinal);
		public override string GetName(int ordinal) => _reader.GetName(ordinal);
		public override int GetOrdinal(string name) => _reader.GetOrdinal(name);
		public override string GetString(int ordinal) => _reader.GetString(ordinal);
		public override object GetValue(int ordinal) => _reader.GetValue(ordinal);
		public override int GetValues(object[] values) => _reader.GetValues(values);
		public override bool IsDBNull(int ordinal) => _reader.IsDBNull(ordinal);
		public override bool NextResult() => _reader.NextResult();
		public override bool Read() => _reader.Read();
	}
}
