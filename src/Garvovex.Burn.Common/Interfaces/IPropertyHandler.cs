/*
 * Reads and sets named properties by value type. SetProperties passes each entry of a map to the
 * given add function, such as AddBoolProperty.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IPropertyHandler
    {
        string GetStringProperty(string name);
        void AddStringProperty(string name, string value);
        void AddSecureStringProperty(string name, SecureString value);
        void AddBoolProperty(string name, bool value);
        void SetProperties<T>(IDictionary<string, T> properties, Action<string, T> addProperty);
    }
}
