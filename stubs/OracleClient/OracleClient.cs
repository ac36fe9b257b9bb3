// Stand-in for the System.Data.OracleClient types that this program calls, with the namespace
// kept. Oracle's client and the site's Oracle database can't be had here, so every call is
// handed on to SQLite through Mono.Data.Sqlite: the data source is the SQLite database file,
// and named ":param" parameters are SQLite's own syntax. User and password are not checked.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
	public sealed class OracleConnection : IDisposable
	{
		private SqliteConnection m_connection;

		public OracleConnection() { ConnectionString = ""; }

		public OracleConnection(string connectionString) { ConnectionString = connectionString; }

		public string ConnectionString { get; set; }

		public ConnectionState State
		{
			get { return m_connection == null ? ConnectionState.Closed : m_connection.State; }
		}

		internal SqliteConnection Sqlite { get { return m_connection; } }

		public void Open()
		{
			string strDataSource = new OracleConnectionStringBuilder(ConnectionString).DataSource;
			if (!IO.File.Exists(strDataSource))
				throw new OracleException("ORA-12154: TNS:could not resolve the connect identifier specified: " + strDataSource);
			m_connection = new SqliteConnection("Data Source=" + strDataSource);
			m_connection.Open();
		}

		public void Close()
		{
			if (m_connection != null)
				m_connection.Close();
			m_connection = null;
		}

		public void Dispose() { Close(); }
	}

	public sealed class OracleConnectionStringBuilder : DbConnectionStringBuilder
	{
		public OracleConnectionStringBuilder() { }

		public OracleConnectionStringBuilder(string connectionString) { ConnectionString = connectionString; }

		public string UserID { get { return get("user id"); } set { this["user id"] = value; } }

		public string Password { get { return get("password"); } set { this["password"] = value; } }

		public string DataSource { get { return get("data source"); } set { this["data source"] = value; } }

		private string get(string strKey)
		{
			object value;
			return TryGetValue(strKey, out value) ? (string)value : "";
		}
	}

	public sealed class OracleCommand : IDisposable
	{
		private readonly OracleParameterCollection m_parameters = new OracleParameterCollection();

		public OracleCommand() { }

		public OracleCommand(string commandText, OracleConnection connection)
		{
			CommandText = commandText;
			Connection = connection;
		}

		public string CommandText { get; set; }

		public OracleConnection Connection { get; set; }

		public OracleParameterCollection Parameters { get { return m_parameters; } }

		private SqliteCommand makeCommand()
		{
			if (Connection == null || Connection.State != ConnectionState.Open)
				throw new InvalidOperationException("The connection is not open.");
			SqliteCommand cmd = new SqliteCommand(CommandText, Connection.Sqlite);
			foreach (OracleParameter param in m_parameters.Items)
				cmd.Parameters.Add(new SqliteParameter(":" + param.ParameterName.TrimStart(':'), param.Value ?? DBNull.Value));
			return cmd;
		}

		public OracleDataReader ExecuteReader()
		{
			// Errors carry SQLite's own message, whereas Oracle's client gives ORA- coded messages
			// and sets OracleException.Code, which this stub lacks.
			try { return new OracleDataReader(makeCommand().ExecuteReader()); }
			catch (SqliteException ex) { throw new OracleException(ex.Message); }
		}

		public int ExecuteNonQuery()
		{
			try
			{
				using (SqliteCommand cmd = makeCommand())
					return cmd.ExecuteNonQuery();
			}
			catch (SqliteException ex) { throw new OracleException(ex.Message); }
		}

		public object ExecuteScalar()
		{
			try
			{
				using (SqliteCommand cmd = makeCommand())
					return cmd.ExecuteScalar();
			}
			catch (SqliteException ex) { throw new OracleException(ex.Message); }
		}

		/// <summary>
		/// Dispose does nothing here.
		/// </summary>
		public void Dispose() { }
	}

	public sealed class OracleParameter
	{
		public OracleParameter(string parameterName, object value)
		{
			ParameterName = parameterName;
			Value = value;
		}

		public string ParameterName { get; set; }

		public object Value { get; set; }
	}

	public sealed class OracleParameterCollection
	{
		internal readonly Collections.Generic.List<OracleParameter> Items = new Collections.Generic.List<OracleParameter>();

		public OracleParameter AddWithValue(string parameterName, object value)
		{
			OracleParameter param = new OracleParameter(parameterName, value);
			Items.Add(param);
			return param;
		}
	}

	public sealed class OracleDataReader : IDisposable
	{
		private readonly SqliteDataReader m_reader;
		private bool m_bOnRow;

		internal OracleDataReader(SqliteDataReader reader) { m_reader = reader; }

		public bool Read() { return m_bOnRow = m_reader.Read(); }

		public int FieldCount { get { return m_reader.FieldCount; } }

		public string GetName(int i) { return m_reader.GetName(i); }

		public bool IsDBNull(int i) { return m_reader.IsDBNull(i); }

		public object GetValue(int i) { return m_reader.GetValue(i); }

		public OracleString GetOracleString(int i)
		{
			if (!m_bOnRow)
				throw new InvalidOperationException("No data exists for the row/column.");
			return m_reader.IsDBNull(i) ? OracleString.Null : new OracleString(Convert.ToString(m_reader.GetValue(i)));
		}

		public void Close() { m_reader.Close(); }

		public void Dispose() { Close(); }
	}

	public struct OracleString
	{
		public static readonly OracleString Null = new OracleString();

		private readonly string m_value;

		public OracleString(string value) { m_value = value; }

		public bool IsNull { get { return m_value == null; } }

		public string Value
		{
			get
			{
				if (IsNull) throw new InvalidOperationException("The value is Null.");
				return m_value;
			}
		}

		public override string ToString() { return IsNull ? "Null" : m_value; }
	}

	public sealed class OracleException : Exception
	{
		public OracleException(string message) : base(message) { }
	}
}
