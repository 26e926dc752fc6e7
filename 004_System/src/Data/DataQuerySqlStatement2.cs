/*
 * Turns a LINQ query, written as a chain of Queryable calls, into the parts of a SQL statement:
 * column list, filter, grouping, sort, limit, offset and a parameter array. Parse builds the
 * object, then Read walks the chain from the outermost call inward through each call's source
 * argument. During the walk it stores Take and Skip counts in Constants, puts sort keys straight
 * into OrderByClause, and files other lambdas by method name in Calls. ReadAllCalls then turns
 * those lambdas into clauses. One ExpressionReader serves every clause, so each {n} placeholder
 * indexes the same Parameters array.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;

namespace System.Data
{
    // Parses an expression tree with containing a nested series of calls
    // to Queryable methods like `Where`, `OrderBy`, and `Select` into
    // components of a standard SQL statement.
    //
    public class DataQuerySqlStatement2
    {
        ExpressionReader ExpressionReader;
        Expression Expression;

        /// <summary>
        /// Lambdas per method name, kept outermost call first; Read fills this and ReadAllCalls
        /// consumes it.
        /// </summary>
        Dictionary<string, List<LambdaExpression>> Calls;
        /// <summary>
        /// Take and Skip counts keyed by method name; a second call of either throws in Read.
        /// </summary>
        Dictionary<string, int> Constants;

        // Additional information derived from `Calls`, i.e. collection
        // operations that were called in the entirety of the LINQ
        // statement.
        //
        ExpressionNode WhereClause;
        List<ExpressionNode> GroupByClause;
        List<OrderingNode> OrderByClause;
        List<ExpressionNode> SelectClause;

        /// <summary>
        /// The constructor is private, so a statement is only built here and Read always runs once
        /// before any property is used.
        /// </summary>
        public static DataQuerySqlStatement2 Parse(Expression expression)
        {
            var statement = new DataQuerySqlStatement2(expression);
            statement.Read();
            return statement;
        }

        /// <summary>
        /// A constant node yields its value directly. Anything else, such as a captured variable or
        /// pageSize * 2, is compiled into a parameterless lambda and invoked now, so it may not
        /// refer to a lambda parameter.
        /// </summary>
        static object Evaluate(Expression expression)
        {
            if (expression.NodeType == ExpressionType.Constant)
            {
                return (expression as ConstantExpression).Value;
            }

            return Expression.Lambda(expression).Compile().DynamicInvoke();
        }

        /// <summary>
        /// The result must be exactly an int: a long or a null result throws ArgumentException even
        /// when the number would fit.
        /// </summary>
        static int EvaluateToInt(Expression expression)
        {
            var result = Evaluate(expression);

            if (result != null && result.GetType() == typeof(int))
            {
                return (int)result;
            }

            throw new ArgumentException(string.Format("expression `{0}' does not evaluate to an integer", expression));
        }

        /// <summary>
        /// Joins each item's text with commas and no spaces, so [A] and [B] give "[A],[B]"; a null
        /// or empty list gives an empty string.
        /// </summary>
        static string ColonSeparate<T>(List<T> list)
        {
            if (list == null || list.Count == 0)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();

            builder.Append(list[0].ToString());
            for (int i = 1; i < list.Count; i++ )
            {
                builder.AppendFormat(",{0}", list[i]);
            }

            return builder.ToString();
        }

        public string Columns
        {
            get 
            {
                // With no Select call the statement selects every column as "*".
                if (SelectClause.Count == 0)
                {
                    return "*";
                }

                return ColonSeparate<ExpressionNode>(SelectClause);
            }
        }

        public string Filter
        {
            // Empty when the query had no Where.
            get { return WhereClause?.ToString() ?? string.Empty; }
        }

        public string GroupBy
        {
            get { return ColonSeparate<ExpressionNode>(GroupByClause); }
        }

        public string Sort
        {
            get { return ColonSeparate<OrderingNode>(OrderByClause); }
        }

        public object[] Parameters
        {
            // Each {n} in the clause strings is an index into this array.
            get { return ExpressionReader.Parameters; }
        }

        public int Limit
        {
            // -1 means the query had no Take; Read has already reduced the count by any Skip
            // applied after the Take.
            get
            {
                int limit;
                if (Constants.TryGetValue("Take", out limit))
                {
                    return limit;
                }

                return -1;
            }
        }

        public int Offset
        {
            // 0 when the query had no Skip.
            get
            {
                int offset;
                if (Constants.TryGetValue("Skip", out offset))
                {
                    return offset;
                }

                return 0;
            }
        }

        private DataQuerySqlStatement2(Expression expression)
        {
            ExpressionReader = new ExpressionReader();
            Expression = expression;
            Calls = new Dictionary<string, List<LambdaExpression>>();
            Constants = new Dictionary<string, int>();
            GroupByClause = new List<ExpressionNode>();
            OrderByClause = new List<OrderingNode>();
            SelectClause = new List<ExpressionNode>();
        }

        private void Read()
        {
            // The walk starts at the outermost call: for q.Where(f).Take(5), Take is seen before
            // Where. It stops at the first source that is not a method call, normally the root
            // query.
            for (var methodCall = Expression as MethodCallExpression;
                    methodCall != null;
                    methodCall = methodCall.Arguments[0] as MethodCallExpression)
            {
                // Each handled call has its source plus exactly one argument, so a call that takes
                // only its source, such as Count(), throws here.
                if (methodCall.Arguments.Count != 2)
                {
                    throw new Exception(string.Format("invalid argument count for method {0}: {1}", methodCall.Method.Name, methodCall.Arguments.Count));
                }

                if (methodCall.Method.Name == "Take" || methodCall.Method.Name == "Skip")
                {
                    // Counts are evaluated during the walk, so captured variables are read at
                    // parse time.
                    var amount = EvaluateToInt(methodCall.Arguments[1]);

                    if (Constants.ContainsKey(methodCall.Method.Name))
                    {
                        throw new Exception(string.Format("multiple instances of {0} method in query not permitted", methodCall.Method.Name));
                    }

                    // A Where after Take or Skip filters within the page, which one statement
                    // cannot express.
                    if (Calls.ContainsKey("Where"))
                    {
                        throw new Exception(string.Format("Where after {0} method in query not permitted", methodCall.Method.Name));
                    }

                    // A Skip after Take skips within the taken rows, so fewer are left.
                    if (methodCall.Method.Name == "Take" && Constants.ContainsKey("Skip"))
                    {
                        // For q.Take(10).Skip(3), Skip is seen first, so Take becomes 10 - 3 = 7
                        // with Offset 3; Take(2).Skip(5) is clamped to 0.
                        amount = Math.Max(amount - Constants["Skip"], 0);
                    }

                    Constants[methodCall.Method.Name] = amount;
                    continue;
                }

                // Queryable wraps each lambda in a Quote node, so the lambda is that node's
                // operand; an argument of any other shape leaves lambda null and throws below.
                var lambda = (methodCall.Arguments[1] as UnaryExpression)?.Operand as LambdaExpression;

                if (lambda == null)
                {
                    throw new Exception(string.Format("non-lambda expression provided to method {0}", methodCall.Method.Name));
                }

                // Sort calls are read as they are walked, so the sort keeps the order of the calls.
                if (methodCall.Method.Name.StartsWith("OrderBy") || methodCall.Method.Name.StartsWith("ThenBy"))
                {
                    // Ascending unless the name ends in Descending. For
                    // OrderBy(a).ThenByDescending(b) this adds "b DESC" first and then "a ASC",
                    // and the reverse at the end restores call order. Sort keys are read during
                    // the walk, so their parameters are numbered before those of other clauses.
                    OrderByClause.Add(new OrderingNode(!methodCall.Method.Name.EndsWith("Descending"), ExpressionReader.ReadLambdaExpression(lambda)));
                    continue;
                }

                List<LambdaExpression> lambdas;
                if (!Calls.TryGetValue(methodCall.Method.Name, out lambdas))
                {
                    // The first call of a name creates its list; later calls of the same name
                    // append in walk order.
                    Calls[methodCall.Method.Name] = lambdas = new List<LambdaExpression>();
                }

                lambdas.Add(lambda);
            }

            ReadAllCalls();

            // Method parameters are read in the reverse order from how they
            // would normally be parsed
            OrderByClause.Reverse();
            // Select and GroupBy lambdas were also collected outermost first, so reversing lists
            // them innermost first: q.Select(f).Select(g) yields f then g.
            GroupByClause.Reverse();
            SelectClause.Reverse();
        }

        private void ReadAllCalls()
        {
            // Parameters get their numbers in the order these clauses are read. Any method name
            // other than Where, GroupBy or Select throws.
            foreach (var methodName in Calls.Keys)
            {
                switch (methodName)
                {
                    case "Where" : ReadWhere(Calls[methodName]); break;
                    case "GroupBy" : ReadGroupBy(Calls[methodName]); break;
                     case "Select" : ReadSelect(Calls[methodName]); break;
                    default: throw new Exception(string.Format("call to method `{0}' not supported", methodName));
                }
            }
        }

        private void ReadWhere(List<LambdaExpression> lambdaExpressions)
        {
            // Several Where calls throw instead of being joined with AND.
            if (lambdaExpressions.Count != 1)
            {
                throw new Exception("query may not have multiple where clauses");
            }

            WhereClause = ExpressionReader.ReadLambdaExpression(lambdaExpressions[0]);
        }

        private void ReadGroupBy(List<LambdaExpression> lambdaExpressions)
        {
            // Each GroupBy call adds one key expression; Read reverses the list afterwards.
            foreach (var lambdaExpression in lambdaExpressions)
            {
                GroupByClause.Add(ExpressionReader.ReadLambdaExpression(lambdaExpression));
            }
        }

        private void ReadSelect(List<LambdaExpression> lambdaExpressions)
        {
            // Each Select call adds one column expression; Read reverses the list afterwards.
            foreach (var lambdaExpression in lambdaExpressions)
            {
                SelectClause.Add(ExpressionReader.ReadLambdaExpression(lambdaExpression));
            }
        }
    }
}
