using System;
using System.ComponentModel;
using System.Reflection;

namespace com.spring.paohuzi
{
    /// <summary>
    /// The Description text of an enum member; members without one, and undefined values, give
    /// ToString() (the name or the number).
    /// </summary>
    public static class EnumExtension
    {
        public static string GetEnumDescription(this Enum e)
        {
            FieldInfo field = e.GetType().GetField(e.ToString());
            DescriptionAttribute attr = field == null ? null : field.GetCustomAttribute<DescriptionAttribute>();
            return attr == null ? e.ToString() : attr.Description;
        }
    }
}
