/*
 * Builds a dictionary from an object's public properties whose declared type is exactly T, keyed
 * by each BurnPropertyAttribute's PropertyConstant. Properties without the attribute are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Garvovex.Burn.Common.Attributes;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Flow.Common
{
    public class MsiPropertyRetriever : IMsiPropertyRetriever
    {
        public Dictionary<string, T> GetPropertyDictionary<T>(object o)
        {
            var result = new Dictionary<string, T>();

            var properties = o.GetType().GetProperties().Where(prop => prop.PropertyType == typeof(T));

            foreach (var propertyInfo in properties)
            {
                var attributes = propertyInfo.GetCustomAttributes(typeof(BurnPropertyAttribute), true);
                foreach (var attribute in attributes)
                {
                    // A property carrying two such attributes appears under both keys.
                    // Dictionary.Add throws ArgumentException when two attributes share a
                    // constant.
                    result.Add(((BurnPropertyAttribute)attribute).PropertyConstant, (T)propertyInfo.GetValue(o, null));
                }
            }
            return result;
        }
    }
}
