using System;
using System.Collections;
using System.Data.OracleClient;
using GALRENO.Persistence.ORMetadata;
using GALRENO.Persistence.QueryObjects;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.DbConnection;

namespace GALRENO.Persistence
{
	/// <summary>
	/// An open connection to the database of one database alias. Rows are read into objects of
	/// mapped classes (see <see cref="ClassMapRepository"/>): each column's value, as text, is set
	/// on the mapped field through ReflectionUtils with a TypeBinder, so it becomes the field's type.
	/// </summary>
	public class PersistenceSession : IDisposable
	{
		private OracleConnection m_connection;

		public PersistenceSession(string strDatabaseID)
		{
			UniformDatabaseAlias alias = DatabaseAliasHelper.GetAlias(strDatabaseID);
			if (alias == null)
				throw new UniformException("There is no database alias with the ID \"" + strDatabaseID + "\".");

			OracleConnectionStringBuilder builder = new OracleConnectionStringBuilder();
			builder.UserID = alias.UserID;
			builder.Password = alias.Password;
			builder.DataSource = alias.DataSource;
			m_connection = new OracleConnection(builder.ConnectionString);
			m_connection.Open();
		}

		/// <summary>
		/// A command on this session's connection, for statements that take parameters.
		/// </summary>
		public OracleCommand CreateCommand(string strSql)
		{
			return new OracleCommand(strSql, m_connection);
		}

		public object RetrieveObject(string strSql, Type classType)
		{
			return RetrieveObject(new SelectStatement(strSql), classType);
		}

		/// <summary>
		/// The object of the first row, or null when there is none.
		/// </summary>
		public object RetrieveObject(SelectStatement select, Type classType)
		{
			ArrayList list = RetrieveObjectList(select, classType);
			return list.Count == 0 ? null : list[0];
		}

		public ArrayList RetrieveObjectList(string strSql, Type classType)
		{
			return RetrieveObjectList(new SelectStatement(strSql), classType);
		}

		public ArrayList RetrieveObjectList(SelectStatement select, Type classType)
		{
			ClassMap classMap = ClassMapRepository.GetClassMap(classType);
			OracleCommand cmd = CreateCommand(select.ToSql());
			foreach (DictionaryEntry param in select.Parameters)
				cmd.Parameters.AddWithValue((string)param.Key, param.Value);

			ArrayList list = new ArrayList();
			TypeBinder binder = new TypeBinder();
			using (OracleDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					object obj = Activator.CreateInstance(classType);
					for (int i = 0; i < reader.FieldCount; i++)
					{
						FieldMap field = classMap.GetFieldByColumn(reader.GetName(i));
						if (field != null && !reader.IsDBNull(i))
							ReflectionUtils.SetFieldValue(obj, field.Name, Convert.ToString(reader.GetValue(i)), binder);
					}
					list.Add(obj);
				}
			}
			return list;
		}

		public void Dispose()
		{
			if (m_connection != null)
				m_connection.Close();
			m_connection = null;
		}
	}
}
