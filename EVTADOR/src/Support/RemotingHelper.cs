using System;
using System.Runtime.Remoting;

namespace EVTADOR.Support
{
	/// <summary>
	/// Creates proxies for the remote types registered through RemotingConfiguration
	/// (e.g. the client section of the application's config file).
	/// </summary>
	public sealed class RemotingHelper
	{
		private RemotingHelper() {}

		/// <summary>
		/// A proxy to the well-known object registered for the type, or null when none is registered.
		/// </summary>
		public static object CreateProxy(Type type)
		{
			foreach (WellKnownClientTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownClientTypes())
			{
				if (entry.ObjectType == type)
					return Activator.GetObject(type, entry.ObjectUrl);
			}
			return null;
		}
	}
}
