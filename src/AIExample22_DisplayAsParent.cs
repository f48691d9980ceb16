using AdvancedInspector;
using UnityEngine;

//This example demonstrates how to not to display a subobject, but to use the property/fields of a subobject as component properties.
[AdvancedInspector.AdvancedInspector(true, false)]
public class AIExample22_DisplayAsParent : MonoBehaviour
{
    /// <summary>
    /// Created inline so an instance exists for its members to be shown in this component's panel.
    /// </summary>
    [AdvancedInspector.Inspect]
    [AdvancedInspector.DisplayAsParent]     //Instead of showing the subobject and its properties as a subpanel, the subobject is displayed as it was the parent
    public SubObject myObject = new SubObject();

    [AdvancedInspector.Inspect]
    [AdvancedInspector.DisplayAsParent]     //Same as above except + support for tabs
    public SubObjectWithTabs myObjectWithTabs = new SubObjectWithTabs();
    
    [AdvancedInspector.AdvancedInspector(true, false)]
    public class SubObject
    {
        [AdvancedInspector.Inspect]
        public int testInputField;
    }

    [AdvancedInspector.AdvancedInspector(true, false)]
    public class SubObjectWithTabs
    {
        /// <summary>
        /// Each value names a tab; no member below is tagged Third.
        /// </summary>
        public enum TabEnum { First, Second, Third }

        /// <summary>
        /// Reads and writes myFirstField, so edits here and to that field change the same value.
        /// </summary>
        [AdvancedInspector.Inspect]
        [AdvancedInspector.Tab(TabEnum.First)]
        public float MyFirstProperty { get { return myFirstField; } set { myFirstField = value; } }
       
        [AdvancedInspector.Inspect]
        [AdvancedInspector.Tab(TabEnum.Second)]
        public float MySecondProperty { get { return mySecondField; } set { mySecondField = value; } }

        [AdvancedInspector.Tab(TabEnum.First)]
        public float myFirstField;
        
        [AdvancedInspector.Tab(TabEnum.Second)]
        public float mySecondField;

        public float myThirdField;
    }
}
