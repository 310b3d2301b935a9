using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace de.bravavex.vellania.dd.SharedComponents.FeatureManagement
{
    /// <summary>
    /// Base of the classes that name features as public string constants (SharedFeature,
    /// DorfFunkFeatures). GetAllFeatureNames collects those constants from every such class in
    /// the loaded assemblies, so the developer menu lists each feature once.
    /// </summary>
    public abstract class FeatureBase
    {
        public static List<string> GetAllFeatureNames()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(LoadableTypes)
                .Where(t => t.IsClass && typeof(FeatureBase).IsAssignableFrom(t))
                .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
                .Where(f => f.IsLiteral && f.FieldType == typeof(string))
                .Select(f => (string)f.GetRawConstantValue())
                .Distinct()
                .ToList();
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
