// Stand-in for ParadoxNotion's editor attributes (ParadoxNotion.Design): markers for the graph
// editor; nothing reads them here.
using System;

namespace ParadoxNotion.Design
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CategoryAttribute : Attribute
    {
        public readonly string category;
        public CategoryAttribute(string category) { this.category = category; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class IconAttribute : Attribute
    {
        public readonly string iconName;
        public IconAttribute(string iconName, bool flag = false) { this.iconName = iconName; }
    }

    /// <summary>The field must be set.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RequiredFieldAttribute : Attribute { }

    /// <summary>The parameter must bind to a blackboard variable.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BlackboardOnlyAttribute : Attribute { }
}
