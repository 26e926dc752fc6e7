/*
 * Walks a LINQ expression tree once, in the constructor, and spreads what it finds over SQL
 * fragments: a WHERE filter with {n} placeholders and their values, a GROUP BY list, an ORDER BY
 * list and the Skip/Take counts. A stack of enclosing method names decides where each visited node
 * lands. Nested calls are visited before the outer call's own lambda, so the clauses of a chain
 * come out in source order. Comparisons go through process_filter, whose right-hand values are
 * evaluated on the client by the get_value overloads.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using System.Linq;
using System;

namespace System.Data
{
    public class DataQuerySqlStatement
    {
        public int Offset { get; set; }

        /// <summary>
        /// A value of -1 means no Take was seen, and Options then leaves out FETCH NEXT.
        /// </summary>
        public int Limit { get; set; } = -1;

        /// <summary>
        /// Holds values in placeholder order, so the value for {n} sits at index n; Options appends
        /// the paging values after the filter ones.
        /// </summary>
        public List<object> Parameters { get; set; } = new List<object>();

        public StringBuilder Sort { get; set; } = new StringBuilder();

        public StringBuilder Filter { get; set; } = new StringBuilder();

        public StringBuilder GroupBy { get; set; } = new StringBuilder();

        /// <summary>
        /// Holds the names of the method calls enclosing the node being visited; CurrentMethod
        /// reads the top of this stack, or an empty string at the root.
        /// </summary>
        private List<string> Methods { get; set; } = new List<string>();

        public DataQuerySqlStatement(Expression expression)
        {
            if (expression != null)
            {
                process(expression);
            }
        }

        private string CurrentMethod
        {
            get
            {
                if (Methods.Count == 0)
                {
                    return "";
                }
                return Methods[Methods.Count - 1];
            }
        }

        private void process(Expression expression)
        {
            // A call such as Where(source, quote) pushes its name while its arguments are visited
            // and pops it afterwards. In q.Where(a).OrderBy(b), the first argument of OrderBy is
            // the Where call, so the filter is built before the sort.
            if (expression is MethodCallExpression)
            {
                MethodCallExpression m = expression as MethodCallExpression;
                Methods.Add(m.Method.Name);
                foreach (Expression exp in m.Arguments)
                {
                    process(exp);
                }
                Methods.RemoveAt(Methods.Count - 1);
            }
            else if (expression.NodeType == ExpressionType.New)
            {
                foreach (Expression exp in (expression as NewExpression).Arguments)
                {
                    process(exp);
                }
            }
            else if (expression is BinaryExpression)
            {
                process_filter(expression as BinaryExpression);
            }
            else if (expression is UnaryExpression)
            {
                UnaryExpression unary = expression as UnaryExpression;
                if (unary.NodeType == ExpressionType.Not && CurrentMethod == "Where")
                    Filter.Append("NOT ");
                process(unary.Operand);
            }
            else if (expression.NodeType == ExpressionType.Lambda)
            {
                // The lambda's parameters are not visited; only its body is.
                Expression exp = expression.GetType().GetProperty("Body").GetValue(expression) as Expression;
                // A further Where's predicate is joined to the ones before it with AND.
                if (CurrentMethod == "Where" && Filter.Length > 0)
                    Filter.Append(" AND ");
                process(exp);
            }
            else if (expression is MemberExpression)
            {
                MemberExpression member = expression as MemberExpression;
                // Only the member's own name is used, so x.Customer.Name yields [Name]. Under
                // methods other than Where, GroupBy and the four sort methods, nothing is written.
                set_member_name(member.Member.Name);
            }
            else if (expression is ConstantExpression)
            {
                ConstantExpression con = expression as ConstantExpression;
                // A constant counts only as the int count of Take or Skip; other constants,
                // including the root query object, write nothing. For Take(10).Take(5) the inner
                // call is visited first, so Limit ends as 5.
                if (CurrentMethod == "Take")
                {
                    if (con.Type == typeof(int))
                    {
                        Limit = (int)con.Value;
                    }
                }
                else if (CurrentMethod == "Skip")
                {
                    if (con.Type == typeof(int))
                    {
                        Offset = (int)con.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Every sort method appends to one comma-separated Sort in visiting order, so OrderBy(x
        /// =&gt; x.A).ThenByDescending(x =&gt; x.B) gives [A], [B] DESC.
        /// </summary>
        private void set_member_name(string name)
        {
            if (CurrentMethod == "Where")
            {
                Filter.Append("[" + name + "]");
            }
            else if (CurrentMethod == "GroupBy")
            {
                if (GroupBy.Length > 0)
                    GroupBy.Append(", ");
                GroupBy.Append("[" + name + "]");
            }
            else if (CurrentMethod == "OrderBy")
            {
                if (Sort.Length > 0)
                    Sort.Append(", ");
                Sort.Append("[" + name + "]");
            }
            else if (CurrentMethod == "ThenBy")
            {
                if (Sort.Length > 0)
                    Sort.Append(", ");
                Sort.Append("[" + name + "]");
            }
            else if (CurrentMethod == "OrderByDescending")
            {
                if (Sort.Length > 0)
                    Sort.Append(", ");
                Sort.Append("[" + name + "]");
                Sort.Append(" DESC");
            }
            else if (CurrentMethod == "ThenByDescending")
            {
                if (Sort.Length > 0)
                    Sort.Append(", ");
                Sort.Append("[" + name + "]");
                Sort.Append(" DESC");
            }
        }

        private void process_filter(BinaryExpression expression)
        {
            StringBuilder b = Filter;
            // AND and OR groups are always put in parentheses, so joining filters with AND keeps
            // their meaning: x => x.A == 1 || x.B == 2 gives ([A]={0} OR [B]={1}).
            if (expression.NodeType == ExpressionType.OrElse)
            {
                b.Append("(");
                process(expression.Left);
                b.Append(" OR ");
                process(expression.Right);
                b.Append(")");
            }
            else if (expression.NodeType == ExpressionType.AndAlso)
            {
                b.Append("(");
                process(expression.Left);
                b.Append(" AND ");
                process(expression.Right);
                b.Append(")");
            }
            else
            {
                // Only the left operand is visited as a column; the right one is evaluated to a
                // value. For x => x.Age >= 18 this writes [Age]>={0} and adds 18 as parameter 0.
                process(expression.Left);
                // A null or empty-string right value becomes IS NULL for == and IS NOT NULL for
                // every other operator, with no placeholder and no parameter.
                if (IsNull(expression))
                {
                    if (expression.NodeType == ExpressionType.Equal)
                    {
                        b.Append(" IS NULL");
                    }
                    else
                    {
                        b.Append(" IS NOT NULL");
                    }
                }
                else
                {
                    switch (expression.NodeType)
                    {
                        case ExpressionType.Equal:
                            b.Append("=");
                            break;

                        case ExpressionType.GreaterThan:
                            b.Append(">");
                            break;

                        case ExpressionType.GreaterThanOrEqual:
                            b.Append(">=");
                            break;

                        case ExpressionType.LessThan:
                            b.Append("<");
                            break;

                        case ExpressionType.LessThanOrEqual:
                            b.Append("<=");
                            break;

                        case ExpressionType.NotEqual:
                            b.Append("<>");
                            break;

                        case ExpressionType.Add:
                        case ExpressionType.AddChecked:
                            b.Append("+");
                            break;

                        case ExpressionType.Subtract:
                        case ExpressionType.SubtractChecked:
                            b.Append("-");
                            break;

                        default:
                            b.Append("=");
                            break;
                    }
                    // The placeholder index is the parameter count before the add, so each index
                    // matches its value's list position.
                    b.Append("{");
                    b.Append(Parameters.Count);
                    b.Append("}");
                    Parameters.Add(get_value(expression));
                }
            }
        }

        private bool IsNull(BinaryExpression expression)
        {
            object val = get_value(expression);
            if (val == null)
                return true;
            else if ((val.GetType() == typeof(string)) && ((string)val == ""))
                return true;
            return false;
        }

        /// <summary>
        /// The right operand is compiled and run without a row, so it must not use the lambda's
        /// parameter; captured variables and expressions over them do work.
        /// </summary>
        private object get_value(BinaryExpression expression)
        {
            if (expression.Right is MemberExpression)
            {
                return get_value(expression.Right as MemberExpression);
            }
            else if (!(expression.Right is ConstantExpression))
            {
                return get_value(expression.Right);
            }
            ConstantExpression c = expression.Right as ConstantExpression;
            // Bool constants become 1 or 0, so x.Active == true is sent as [Active]={0} with the
            // value 1.
            if (c.Type == typeof(bool))
            {
                return ((bool)c.Value) ? 1 : 0;
            }
            else
            {
                return c.Value;
            }
        }

        private object get_value(MemberExpression member)
        {
            // Converting to object boxes a value-type member so it fits Func<object>. A captured
            // local, as in x => x.Name == name, is read this way.
            return Expression.Lambda<Func<object>>(Expression.Convert(member, typeof(object))).Compile()();
        }

        private static object get_value(Expression element)
        {
            return Expression.Lambda(Expression.Convert(element, element.Type)).Compile().DynamicInvoke();
        }
    }
}
