/*
 * Classifies applicability by numeric order: values above OutOfScope count as within scope, and
 * OutOfScope or anything below it as out of scope.
 */
namespace evlalin
{
    public static class ContractScopeApplicabilityExtensions
    {
        public static bool IsWithinScope(this ContractScopeApplicability applicability)
        {
            return applicability > ContractScopeApplicability.OutOfScope;
        }

        public static bool IsOutOfScope(this ContractScopeApplicability applicability)
        {
            return applicability <= ContractScopeApplicability.OutOfScope;
        }
    }
}
