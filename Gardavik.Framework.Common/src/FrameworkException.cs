/*
 * Defines a serializable exception type with the usual four constructors, including the protected
 * one used when deserializing.
 */
using System;
using System.Runtime.Serialization;
using Gardavik.Framework.Common.Properties;

namespace Gardavik.Framework.Common
{
	[Serializable]
	public class FrameworkException : Exception
	{
		/// <summary>
		/// With no message given, the text is the framework message followed directly by the advice
		/// text, with no separator between them.
		/// </summary>
		public FrameworkException() : base(Resources.FrameworkExceptionMessage + Resources.AdditionalExceptionAdvice)
		{
		}
		public FrameworkException(string message) : base(message)
		{
		}
		public FrameworkException(string message, Exception inner) : base(message, inner)
		{
		}
		protected FrameworkException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
