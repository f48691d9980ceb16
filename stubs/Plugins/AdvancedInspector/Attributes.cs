// Stand-in for the Advanced Inspector editor attributes: plain markers with no behaviour.
using System;

namespace AdvancedInspector
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class AdvancedInspectorAttribute : Attribute
    {
        public AdvancedInspectorAttribute() { }
        public AdvancedInspectorAttribute(bool inspectDefaultItems, bool showScript) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class InspectAttribute : Attribute
    {
        public InspectAttribute() { }
        public InspectAttribute(string methodName, bool inverted = false) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ReadOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class RangeValueAttribute : Attribute
    {
        public RangeValueAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DisplayAsParentAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class TabAttribute : Attribute
    {
        public TabAttribute(object tab) { }
    }
}
