using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using GALRENO.Persistence.ORMetadata;

namespace GALRENO.Persistence.QueryObjects
{
	public enum OrderByDirection
	{
		Ascending,
		Descending
	}

	/// <summary>
	/// The ORDER BY columns of a statement, in the order they were appended.
	/// </summary>
	public class OrderBys
	{
		private readonly ArrayList m_items = new ArrayList();

		public void AppendOrderBy(string strColumn, OrderByDirection direction)
		{
			m_items.Add(strColumn + (direction == OrderByDirection.Descending ? " DESC" : " ASC"));
		}

		public int Count { get { return m_items.Count; } }

		public override string ToString()
		{
			return String.Join(",", (string[])m_items.ToArray(typeof(string)));
		}
	}

	/// <summary>
	/// A SELECT: either written whole, or built for a mapped class by
	/// <see cref="SelectStatementBuilder"/>. Values for ":name" placeholders go in Parameters.
	/// </summary>
	public class SelectStatement
	{
		private readonly string m_strSql;
		private readonly string m_strColumns;
		private readonly string m_strTable;
		private readonly string m_strWhere;

		public bool UseSelectDistinct = false;
		public OrderBys OrderBys = new OrderBys();
		public readonly ListDictionary Parameters = new ListDictionary();

		public SelectStatement(string strSql)
		{
			m_strSql = strSql;
		}

		internal SelectStatement(string strColumns, string strTable, string strWhere)
		{
			m_strColumns = strColumns;
			m_strTable = strTable;
			m_strWhere = strWhere;
		}

		public string ToSql()
		{
			string strSql;
			if (m_strSql != null)
			{
				strSql = m_strSql;
				if (UseSelectDistinct && strSql.TrimStart().StartsWith("SELECT ", StringComparison.OrdinalIgnoreCase))
					strSql = "SELECT DISTINCT " + strSql.TrimStart().Substring(7);
			}
			else
			{
				strSql = "SELECT " + (UseSelectDistinct ? "DISTINCT " : "") + m_strColumns + " FROM " + m_strTable;
				if (m_strWhere != null && m_strWhere.Trim().Length > 0)
					strSql += " WHERE " + m_strWhere;
			}
			if (OrderBys.Count > 0)
				strSql += " ORDER BY " + OrderBys;
			return strSql;
		}
	}

	public class SelectStatementBuilder
	{
		private SelectStatementBuilder() { }

		/// <summary>
		/// SELECT of the mapped columns of a class from its table, with the given WHERE clause.
		/// </summary>
		public static SelectStatement BuildStatementWithWhereSql(Type classType, string strWhere)
		{
			ClassMap classMap = ClassMapRepository.GetClassMap(classType);
			StringBuilder columns = new StringBuilder();
			foreach (FieldMap field in classMap.Fields)
			{
				if (columns.Length > 0)
					columns.Append(",");
				columns.Append(field.Column);
			}
			return new SelectStatement(columns.ToString(), classMap.Table, strWhere);
		}
	}
}
