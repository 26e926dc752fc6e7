/*
 * Pairs a printed sort key with its direction and prints the key text followed by ASC or DESC, for
 * example "[Name] DESC".
 */
namespace System.Data
{
    public class OrderingNode
    {
        public readonly bool Ascending;
        public readonly ExpressionNode Expression;

        public OrderingNode(bool ascending, ExpressionNode expression)
        {
            Ascending = ascending;
            Expression = expression;
        }

        public override string ToString()
        {
            return Expression.ToString() + " " + (Ascending ? "ASC" : "DESC");
        }
    }
}
