/*
 * Builds a query URL on an object from a definition: the base URL, then a name=value pair for each
 * named parameter, with the values read by reflection from the same object.
 */
using System.Reflection;

namespace GALRENO.UniformAppServices
{
	public class ExternalWebAddressHelper
	{
        public static void SetWebAddress(IHasExternalWebAddress hasExtWebAddress, ExternalWebAddressDefinition def)
		{
			if(def != null && hasExtWebAddress != null && !StringUtils.StringIsNullOrEmpty(def.BaseUrl))
			{
				bool isFirst = true;
				// Each call rebuilds the address from scratch: with base B and parameters id
				// (value 42) and q (value "a b"), the result is B?id=42&q=a%20b.
				hasExtWebAddress.ExternalWebAddress =  def.BaseUrl + "?";
				foreach(QueryParameter qParam in def.QueryParameters)
				{
					if(! StringUtils.StringIsNullOrEmpty(qParam.ParameterName))
					{
						if(! isFirst)
						{
							hasExtWebAddress.ExternalWebAddress += "&"; 
						}
						hasExtWebAddress.ExternalWebAddress += qParam.ParameterName + "=";
						hasExtWebAddress.ExternalWebAddress += System.Uri.EscapeDataString(ReflectionUtils.GetNamedMemberValue(hasExtWebAddress, qParam.MemberName, qParam.MemberType).ToString()); 
						isFirst = false;
					}
				}
			}
		}
	}
	//
	//Support structures/classes for the ExternalWebAddressHelper
	//
	public class ExternalWebAddressDefinition
	{
		public string BaseUrl;
		public QueryParameter[] QueryParameters;	
	}

	public class QueryParameter 
	{
		public string ParameterName;
		public string MemberName;
		public MemberTypes MemberType;
	}
}
