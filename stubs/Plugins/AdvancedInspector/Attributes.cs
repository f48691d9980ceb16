// Stand-in for the Advanced Inspector editor attributes: plain markers with no behaviour.
using System;

namespace AdvancedInspector
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class AdvancedInspectorAttribute : Attribute
    {
        public bool InspectDefaultItems, ShowScript = true;
        public AdvancedInspectorAttribute() { }
        public AdvancedInspectorAttribute(bool inspectDefaultItems, bool showScript) { InspectDefaultItems = inspectDefaultItems; ShowScript = showScript; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class InspectAttribute : Attribute
    {
        public string MethodName;
        public bool Inverted;
        public InspectAttribute() { }
        public InspectAttribute(string methodName, bool inverted = false) { MethodName = methodName; Inverted = inverted; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ReadOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class RangeValueAttribute : Attribute
    {
        public float Min, Max;
        public RangeValueAttribute(float min, float max) { Min = min; Max = max; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DisplayAsParentAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class TabAttribute : Attribute
    {
        public Enum Tab;
        public TabAttribute(object tab) { Tab = (Enum)tab; }
    }
}
