using System;
using System.Collections;
using System.Xml.Serialization;
using GALRENO.Persistence;
using GALRENO.Persistence.QueryObjects;

namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// A named list of lookup codes (CNCODELIST) with its codes (CNCODE).
	/// </summary>
	public class CnCodeList
	{
		public string ListName;
		public string ListText;
		/// <summary>The list's <see cref="CnCode"/> objects.</summary>
		public ArrayList CodeValues = new ArrayList();
	}

	public class CnCode
	{
		public string CodeValue;
		public string CodeText;
		public string ExtraText;
	}

	/// <summary>
	/// A code value together with its text.
	/// </summary>
	[XmlType(Namespace = "http://www.galreno.example/schema/uniform/72b/common/uniformtypes")]
	public class CnCodeNameValuePair
	{
		public string CodeValue;
		public string CodeText;
	}

	public class CnCodeManager
	{
		private CnCodeManager() { }

		/// <summary>
		/// The list with its codes in the given order, or null when there is no list of that name.
		/// </summary>
		public static CnCodeList GetCnCodeListFromDb(PersistenceSession session, string strListName, OrderBys orderBys)
		{
			SelectStatement listSelect = SelectStatementBuilder.BuildStatementWithWhereSql(typeof(CnCodeList), "LISTNAME = :listname");
			listSelect.Parameters["listname"] = strListName;
			CnCodeList list = (CnCodeList)session.RetrieveObject(listSelect, typeof(CnCodeList));
			if (list == null)
				return null;

			SelectStatement codeSelect = SelectStatementBuilder.BuildStatementWithWhereSql(typeof(CnCode), "LISTNAME = :listname");
			codeSelect.Parameters["listname"] = strListName;
			if (orderBys != null)
				codeSelect.OrderBys = orderBys;
			list.CodeValues = session.RetrieveObjectList(codeSelect, typeof(CnCode));
			return list;
		}
	}
}
