/*
 * Provides structural equality for immutable value types: two instances are equal when their
 * property values match, and the hash is built from those same values through reflection.
 * Subclasses pass themselves as T, so Equals(object) can cast to the concrete type and both
 * operators end up in the typed Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Draroza.SharedKernel
{
    public abstract class ValueObject<T> : IEquatable<T> where T : ValueObject<T>
    {
        protected ValueObject()
        {
        }

        /// <summary>
        /// Two nulls are equal and a single null is unequal; ReferenceEquals is used for these
        /// checks so they do not call back into this operator.
        /// </summary>
        public static bool operator ==(ValueObject<T> x, ValueObject<T> y)
        {
            if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
            {
                return true;
            }
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
            {
                return false;
            }
            return x.Equals(y);
        }

        public static bool operator !=(ValueObject<T> x, ValueObject<T> y)
        {
            if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
            {
                return false;
            }
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
            {
                return true;
            }
            return !(x == y);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // An object that is not a T becomes null through as, and the typed Equals then returns
            // false.
            var other = obj as T;

            return Equals(other);
        }

        public virtual bool Equals(T other)
        {
            // Casting to the base type makes this null test use the operator above rather than one
            // declared on T.
            if ((ValueObject<T>)other == null)
            {
                return false;
            }

            var t = other.GetType();
            // Public instance properties of both objects are read and compared pairwise by array
            // position, with two nulls counting as equal.
            var otherProperties = t.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var thisProperties = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

            for (int i = 0; i < otherProperties.Length; i++)
            {
                var otherValue = otherProperties[i].GetValue(other, null);
                var thisValue = thisProperties[i].GetValue(this, null);
                if (otherValue == null)
                {
                    if (thisValue != null)
                    {
                        return false;
                    }
                }
                else if (!otherValue.Equals(thisValue))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Non-null property values are folded with seed 17 and multiplier 59; for example
            // values hashing to 3 and 5 give (17*59+3)*59+5 = 59359.
            return GetProperties()
                .Select(field => field.GetValue(this, null))
                .Where(value => value != null)
                .Aggregate(17, (current, value) => current*59 + value.GetHashCode());
        }

        private IEnumerable<PropertyInfo> GetProperties()
        {
            var type = GetType();

            var properties = new List<PropertyInfo>();
            // Walks up the hierarchy until object, collecting public and non-public instance
            // properties declared at every level.
            while (type != null && type != typeof (object))
            {
                properties.AddRange(type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic));
                type = type.BaseType;
            }
            return properties;
        }
    }
}
