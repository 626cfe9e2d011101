/*
 * Adds a ToDescription extension to any enum value, reading the [Description] on the field of that
 * name through reflection.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace ZYHISModel.COMM
{
    /// <summary>
    /// 枚举值的说明（[Description]），没有说明时为枚举名
    /// </summary>
    public static class EnumDescription
    {
        public static string ToDescription(this Enum value)
        {
            // A combined flags value or an undefined number, such as "A, B" or "5", has no such
            // field, so that text is returned.
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}
