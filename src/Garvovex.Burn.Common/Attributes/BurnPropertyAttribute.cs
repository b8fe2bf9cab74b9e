using System;

namespace Garvovex.Burn.Common.Attributes
{
    /// <summary>
    /// Marks a property that is exported to the MSI as the Burn property named PropertyConstant.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class BurnPropertyAttribute : Attribute
    {
        public string PropertyConstant { get; }

        public BurnPropertyAttribute(string propertyConstant)
        {
            PropertyConstant = propertyConstant;
        }
    }
}
