/*
 * Fills a type's fields with delegates by reflection. BindDelegateFields resolves a type from a
 * token. For each public field it resolves a method from the field's own metadata token plus an
 * offset, builds a delegate of the resolved type and stores it with a null target. The static
 * constructor calls ModuleInitializer.Initialize first, then caches the assembly's manifest module
 * that all of this resolution uses. The small wrappers keep each reflection call in its own
 * non-inlined method.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace RuntimeSupport
{
	internal class DelegateFieldBinder
	{
		internal static Module manifestModule;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BindDelegateFields(int typeToken)
		{
			// Example: a typeToken of 5 resolves the token 33554437 in the manifest module.
			Type type = manifestModule.ResolveType(33554432 + typeToken);
			FieldInfo[] fields = type.GetFields();
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo fieldInfo = fields[i];
				// The method is found from the field's own token plus a fixed offset, so each
				// field pairs with exactly one method.
				MethodInfo method = (MethodInfo)manifestModule.ResolveMethod(fieldInfo.MetadataToken + 100663296);
				SetFieldValue(fieldInfo, null, CreateDelegate(type, method));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DelegateFieldBinder()
		{
			EnsureInitialized();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static DelegateFieldBinder()
		{
			EnsureInitialized();
			// Set after EnsureInitialized; every resolve call in BindDelegateFields depends on
			// this cached module.
			manifestModule = (Module)GetManifestModule(GetTypeFromHandle(typeof(DelegateFieldBinder).TypeHandle).Assembly);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateDelegate(Type delegateType, object method)
		{
			return Delegate.CreateDelegate(delegateType, (MethodInfo)method);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFieldValue(object field, object target, object value)
		{
			((FieldInfo)field).SetValue(target, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysTrue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysFalse()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnsureInitialized()
		{
			RuntimeInitialization.ModuleInitializer.Initialize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetManifestModule(object assembly)
		{
			return ((Assembly)assembly).ManifestModule;
		}

		internal delegate void ObjectAction(object o);
	}
}

namespace RuntimeInitialization
{
	internal class ModuleInitializer
	{
		private static bool initialized;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ModuleInitializer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ModuleInitializer()
		{
		}
	}
}
