/*
 * Stand-in for the Atlas IoC container: singletons registered by type, Resolve by type, and
 * IOC.InjectDependeciesInto filling an object's [Dependency] fields by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Atlas
{
	[AttributeUsage(AttributeTargets.Field)]
	public class DependencyAttribute : Attribute { }

	public class AtlasIoCContainer
	{
		readonly Dictionary<Type, object> _singletons = new Dictionary<Type, object>();

		public void RegisterSingleton(Type type, object instance) { _singletons[type] = instance; }

		public object Resolve(Type type)
		{
			object instance;
			return _singletons.TryGetValue(type, out instance) ? instance : null;
		}

		public void InjectDependeciesInto(object target)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (field.GetCustomAttribute<DependencyAttribute>() != null)
						field.SetValue(target, Resolve(field.FieldType));
		}
	}

	public static class AtlasExtensions
	{
		static AtlasIoCContainer _container, _injector, _locator;

		public static void SetIocContainer(AtlasIoCContainer container) { _container = container; }
		public static void SetDependencyInjector(AtlasIoCContainer injector) { _injector = injector; }
		public static void SetServiceLocator(AtlasIoCContainer locator) { _locator = locator; }
		internal static AtlasIoCContainer Injector { get { return _injector; } }

		public static void RegisterSingleton<T>(T instance) { _container.RegisterSingleton(typeof(T), instance); }
		public static T Resolve<T>() { return (T)_locator.Resolve(typeof(T)); }
	}

	public static class IOC
	{
		public static void InjectDependeciesInto(object target) { AtlasExtensions.Injector.InjectDependeciesInto(target); }
	}
}
