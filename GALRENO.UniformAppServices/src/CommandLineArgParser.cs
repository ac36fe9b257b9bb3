using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace GALRENO.UniformAppServices
{
	public class CommandLineArgParser
	{
		public CommandLineArgParser(String[] Args)
		{
			Parameters = new StringDictionary();
			// Splits on a leading "-", "--" or "/" and on the first "=" or ":" after the name, with
			// at most three parts: "-name=value" gives "", "name", "value"; "-flag" gives "", "flag";
			// a bare word, even "C:\x", gives one part. "/path=C:\x" keeps "C:\x" whole.
			Regex Spliter = new Regex(@"^-{1,2}|^/|(?<=^(?:-{1,2}|/)[^=:]*)[=:]",
				RegexOptions.IgnoreCase|RegexOptions.Compiled);

			// Strips one optional quote from each end, so "'abc'" becomes abc.
			Regex Remover = new Regex(@"^['""]?(.*?)['""]?$",
				RegexOptions.IgnoreCase|RegexOptions.Compiled);

			string[] Parts;
			
			string Param = null;
			foreach(string Txt in Args)
			{
				Parts = Spliter.Split(Txt,3);
				switch(Parts.Length)
				{
					// Found a value (for the last parameter 
					// found (space separator))
					case 1:
						if(Param != null)
						{
							// Only the first value for a repeated key is kept; later ones are
							// dropped.
							if(!Parameters.ContainsKey(Param)) 
							{
								Parts[0] = 
									Remover.Replace(Parts[0], "$1");
								Parameters.Add(Param, Parts[0]);
							}
							Param = null;
						}
						// else Error: no parameter waiting for a value (skipped)
						break;

					// Found just a parameter
					case 2: 
						// The last parameter is still waiting. 
						// With no value, set it to true.
						if(Param != null)
						{
							if(!Parameters.ContainsKey(Param)) 
								Parameters.Add(Param, "true");
						}
						Param = Parts[1];
						break;
					

					// Found a parameter with value
					case 3:
						// The last parameter is still waiting. 
						// With no value, set it to true.
						if(Param != null)
						{
							if(!Parameters.ContainsKey(Param))
								Parameters.Add(Param, "true");
						}

						Param = Parts[1];
							
						// Remove possible enclosing characters (",')
						if(!Parameters.ContainsKey(Param))
						{
							Parts[2] = Remover.Replace(Parts[2], "$1");
							Parameters.Add(Param, Parts[2]);
						}
						
						Param = null;
						break;
				}
			}
			// In case a parameter is still waiting
			if(Param != null)
			{
				// A flag at the end of the list with no value following it is stored as "true".
				if(!Parameters.ContainsKey(Param)) Parameters.Add(Param, "true");
			}
		}

		// Retrieve a parameter value if it exists 
		public string this[string Param]
			{
				get
				{
					// StringDictionary keys are case-insensitive, and a missing key returns null.
					return(Parameters[Param]);
				}
			}

		private StringDictionary Parameters;
	}
}
