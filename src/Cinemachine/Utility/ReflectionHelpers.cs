using System;
using System.Reflection;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Text;

namespace Cinemachine.Utility
{
    /// <summary>Utility to make using System.Reflection easier.</summary>
    [DocumentationSorting(0f, DocumentationSortingAttribute.Level.Undoc)]
    public static class ReflectionHelpers
    {
        /// <summary>Copy the public and non-public fields from one object to another</summary>
        /// <param name="src">Source object</param>
        /// <param name="dst">Object to copy into</param>
        /// <param name="bindingAttr">See FieldInfo.SetValue documentation: do not confuse with Binding Constraints</param>
        public static void CopyFields(object src, object dst, BindingFlags bindingAttr
            = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
        {
            // A null src or dst makes the call do nothing, with no exception.
            if (src != null && dst != null)
            {
                // Fields come from src's runtime type, so dst must be that type or derive from it,
                // or SetValue throws.
                var fields = src.GetType().GetFields(bindingAttr);
                // Static fields are skipped even if bindingAttr asks for them, so only
                // per-instance state is copied.
                for (int i = 0; i < fields.Length; ++i)
                    if (!fields[i].IsStatic)
                        fields[i].SetValue(dst, fields[i].GetValue(src));
            }
        }

        /// <summary>
        /// Get an internal Unity field by name, cast to the specified type.
        /// Returns the default value if the field is not present.
        /// </summary>
        /// <typeparam name="T">The default value is returned if the field is not of this type</typeparam>
        /// <param name="type">Type of the object</param>
        /// <param name="obj">Object to examine.  If null, only static members will be included</param>
        /// <param name="memberName">The case-sensitive field name</param>
        public static T AccessInternalField<T>(this Type type, object obj, string memberName)
        {
            if (string.IsNullOrEmpty(memberName) || type == null)
                return default;

            // Only non-public fields are searched, so a public field with this name still yields
            // default.
            BindingFlags bindFlags = BindingFlags.NonPublic;
            if (obj != null)
                 bindFlags |= BindingFlags.Instance;
            else
                 bindFlags |= BindingFlags.Static;

            var fieldInfo = type.GetField(memberName, bindFlags);
            // The type must match exactly: a field of a derived or assignable type also yields
            // default.
            if (fieldInfo != null && fieldInfo.FieldType == typeof(T))
                return (T)fieldInfo.GetValue(obj);
            return default;
        }

        /// <summary>
        /// Get the parent object of a field from its path.
        /// </summary>
        /// <param name="path">The path of the object, in the context of obj.  It contains
        /// names separated by dots, the last one is the field name, the previous ones are the names of the parent fields</param>
        /// <param name="obj">The object from which the search starts</param>
        /// <returns>The object holding the field described by the path</returns>
        public static object GetParentObject(string path, object obj) 
        {
            // Every name but the last must be an instance field of the object reached so far, or
            // fi is null.
            var names = path.Split(new[] {'.'});
            if (names.Length == 1)
                return obj;
            var fi = obj.GetType().GetField(names[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            obj = fi.GetValue(obj);
            // For "a.b.c" this recurses with the value of a and "b.c", then with that value and
            // "c", which returns the object holding c.
            return GetParentObject(string.Join(".", names, 1, names.Length - 1), obj);
        }

        /// <summary>Get the full path of a field.</summary>
        /// <typeparam name="TType">A class.  The field must be a member of this class or a subclass,
        /// and their public nested classes.  It can be a protected or public class member,
        /// but not a private member, nor a field of a nested class declaring private members.</typeparam>
        /// <typeparam name="TValue">The field type</typeparam>
        /// <param name="expr">The expression returning the field</param>
        /// <returns>The full path of the field</returns>
        public static string GetFieldPath<TType, TValue>(Expression<Func<TType, TValue>> expr)
        {
            MemberExpression me;
            // Only a direct member access is accepted, so a body wrapped in a conversion (such as
            // boxing to object) throws.
            if (expr.Body.NodeType == ExpressionType.MemberAccess)
                me = expr.Body as MemberExpression;
            else
                throw new InvalidOperationException();

            var stack = new List<string>();
            while (me != null)
            {
                stack.Add(me.Member.Name);
                // The walk stops at the lambda parameter, which is not a MemberExpression, so its
                // name is never part of the path.
                me = me.Expression as MemberExpression;
            }
            var sb = new StringBuilder();
            // Names were gathered innermost first, so x => x.a.b gives [b, a] and is written as
            // "a.b".
            for (int i = stack.Count - 1; i >= 0; --i)
            {
                sb.Append(stack[i]);
                if (i > 0)
                    sb.Append('.');
            }
            return sb.ToString();
        }
    }
}
