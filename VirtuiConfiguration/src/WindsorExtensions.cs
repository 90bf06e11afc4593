using System;
using System.Collections;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace EVTADOR.VIRTUi
{
	/// <summary>
	/// The Windsor 2.x calls the programs make (AddComponent, AddComponentWithLifestyle, Resolve with an
	/// IDictionary of arguments), handed on to Windsor 6's Register and Resolve(Arguments).
	/// </summary>
	public static class WindsorExtensions
	{
		public static IWindsorContainer AddComponent<TService, TImplementation>(this IWindsorContainer container)
			where TService : class
			where TImplementation : TService
		{
			return container.Register(Component.For<TService>().ImplementedBy<TImplementation>());
		}

		public static IWindsorContainer AddComponentWithLifestyle<TService, TImplementation>(this IWindsorContainer container, LifestyleType lifestyle)
			where TService : class
			where TImplementation : TService
		{
			return container.Register(Component.For<TService>().ImplementedBy<TImplementation>().LifeStyle.Is(lifestyle));
		}

		public static T Resolve<T>(this IKernel kernel, IDictionary arguments)
		{
			return kernel.Resolve<T>(ToArguments(arguments));
		}

		public static object Resolve(this IKernel kernel, string key, Type service, IDictionary arguments)
		{
			return kernel.Resolve(key, service, ToArguments(arguments));
		}

		public static T Resolve<T>(this IWindsorContainer container, IDictionary arguments)
		{
			return container.Resolve<T>(ToArguments(arguments));
		}

		public static object Resolve(this IWindsorContainer container, string key, Type service, IDictionary arguments)
		{
			return container.Resolve(key, service, ToArguments(arguments));
		}

		/// <summary>
		/// String keys become named arguments, Type keys typed ones, as in Windsor 2.x.
		/// </summary>
		private static Arguments ToArguments(IDictionary arguments)
		{
			Arguments result = new Arguments();
			foreach (DictionaryEntry entry in arguments)
			{
				result.Add(entry.Key, entry.Value);
			}
			return result;
		}
	}
}
