/*
 * Builds a name-to-value dictionary of type T from the properties of an object.
 */
using System.Collections.Generic;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IMsiPropertyRetriever
    {
        Dictionary<string, T> GetPropertyDictionary<T>(object o);
    }
}
