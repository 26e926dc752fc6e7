using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Collections;

namespace evlalin
{
    /// <summary>
    ///  This class determines equality between objects by comparing the values of their public properties.
    /// </summary>
    public class DynamicPropertyEqualityComparer : IEqualityComparer, IEqualityComparer<object>
    {
        /// <summary>
        /// Objects of different runtime types can still be equal when they expose the same public
        /// property names and their values compare equal.
        /// </summary>
        public bool Equals(object x, object y)
        {
            // both null, they are equal.
            if (x == null && y == null) { return true; }
            // one is null, they are not equal.
            else if (x == null || y == null) { return false; }

            // get all the properties of x and y in the same order.
            var xProperties = x.GetType().GetProperties().OrderBy(property => property.Name).ToArray();
            // Sorting by name on both sides lines the two arrays up, so index i refers to the same
            // property name when the sets match.
            var yProperties = y.GetType().GetProperties().OrderBy(property => property.Name).ToArray();

            // different number of properties, they are not equal.
            if (xProperties.Length != yProperties.Length) { return false; }

            // iterate over properties to compare them one by one.
            for (int i = 0; i < xProperties.Length; i++)
            {
                // different property name, they are not equal.
                if (xProperties[i].Name.Equals(yProperties[i].Name) == false) { return false; }

                // get the respective property values.
                var xPropertyValue = xProperties[i].GetValue(x);
                // Values are compared with their own Equals, one level deep; nested reference
                // types without value equality compare by reference.
                var yPropertyValue = yProperties[i].GetValue(y);

                // different property values, they are not equal.
                if (ValuesAreEqual(xPropertyValue, yPropertyValue) == false) { return false; }
            } // property loop for end.

            // all the properties and values are the same, they are equal.
            return true;
        }

        /// <summary>
        /// XOR of property hashes keeps equal objects on equal hashes, since Equals needs the same
        /// names and equal values; swapping values between two properties gives the same hash.
        /// </summary>
        public int GetHashCode(object obj)
        {
            // if object is null, hash code is 0.
            if (obj == null) { return 0; }

            // get all the properties of the object in a fixed order.
            var properties = obj.GetType().GetProperties().OrderBy(property => property.Name).ToArray();

            // create an array of hash codes for all the properties and take XOR of them as the total hash code.
            return properties.Select(property => property.GetValue(obj)?.GetHashCode() ?? 0).Aggregate(0, (seed, hashCode) => hashCode ^ seed);
        }

        /// <summary>
        /// Null-safe wrapper so a null property value on either side does not throw.
        /// </summary>
        private bool ValuesAreEqual(object x, object y)
        {
            // both null, they are equal.
            if (x == null && y == null) { return true; }
            // one is null, they are not equal.
            else if (x == null || y == null) { return false; }

            // compare the values.
            return x.Equals(y);
        }
    }
}
