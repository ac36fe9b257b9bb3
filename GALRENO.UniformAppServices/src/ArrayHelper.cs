/*
 * Appends each element of an object array, in order, to an ArrayList, optionally clearing the list
 * first so it mirrors the array.
 */
using System.Collections;

namespace GALRENO.UniformAppServices
{
	// ARRAY HELPER CLASS
	// ------------------------
	public class ArrayHelper
	{
		private ArrayHelper()
		{
		}

		public static void CopyArrayToArrayList(object[] arr, ArrayList list, bool bClearArrayListFirst)
		{
			if(bClearArrayListFirst)
			{
				list.Clear();
			}

			for(int i=0; i<arr.Length; i++)
			{
				list.Add(arr[i]);
			}
		}
	}
}
