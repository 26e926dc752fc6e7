/*
 * Holds a division's name, type, parent and order, and compares them field by field so that equal
 * instances match as dictionary or set keys.
 */
using System;

namespace evlalin
{
    public class StructuredDivisionName
    {
        public readonly string Name;
        public readonly string DivisionType;
        public readonly string Parent;
        public readonly int DivisionOrder;

        public StructuredDivisionName(string name, string divisionType, int divisionOrder, string parent)
        {
            Name = name;
            DivisionType = divisionType;
            DivisionOrder = divisionOrder;
            Parent = parent;
        }

        public override int GetHashCode()
        {
            // XORs the four hashes, with null strings counting as 0; swapping Name and Parent
            // gives the same hash.
            return (Name?.GetHashCode() ?? 0) ^
                (DivisionType?.GetHashCode() ?? 0) ^
                (Parent?.GetHashCode() ?? 0) ^
                DivisionOrder;
        }

        public bool Equals(StructuredDivisionName other)
        {
            if (other == null)
            {
                return false;
            }

            // String == compares by value, so two null strings are equal.
            return Name == other.Name && DivisionType == other.DivisionType && DivisionOrder == other.DivisionOrder && Parent == other.Parent;
        }

        public override bool Equals(object obj)
        {
            // Any other type becomes null through as, which returns false.
            return this.Equals(obj as StructuredDivisionName);
        }
    }
}
