/*
 * Exception that PropertyDatabaseLinkValidator throws when a UPRN or address fails the configured
 * link rules.
 */
using GALRENO.UniformAppServices;
using System;

using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Exception thrown from the database linkage routines.
	/// </summary>
	[Serializable()]
	public class PropertyDatabaseLinkException : UniformException
	{
		public PropertyDatabaseLinkException()
		{
		}

		public PropertyDatabaseLinkException( String message )
			: base( message )
		{
		}

		public PropertyDatabaseLinkException( String message, Exception inner )
			: base( message, inner )
		{
		}

		/// <summary>
		/// This serialization constructor goes with the Serializable attribute, so a serialized
		/// exception can be rebuilt by deserialization.
		/// </summary>
		public PropertyDatabaseLinkException( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}
	}
}
