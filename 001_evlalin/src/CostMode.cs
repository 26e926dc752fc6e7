namespace evlalin;

public enum CostMode
{
    Normal,
    VariableCost,
    Promotion,
    PE   // For Platform eCommerce     
}
