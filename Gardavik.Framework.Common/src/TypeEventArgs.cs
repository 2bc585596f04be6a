/*
 * Event data that carries one Type, given when the event is raised.
 */
using System;

namespace Gardavik.Framework.Common
{
	public class TypeEventArgs : EventArgs
	{
		public TypeEventArgs(Type eventType)
		{
			EventType = eventType;
		}

		public Type EventType { get; }
	}
}
