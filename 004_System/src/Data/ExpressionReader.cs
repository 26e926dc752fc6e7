/*
 * Translates the body of a query lambda into an ExpressionNode tree and collects every value it
 * meets into a parameter list. ReadExpression dispatches on the node kind to the other Read
 * methods, which call back into it for their operands. Columns, meaning members reached from the
 * lambda's parameter, print as [Name]. Constants and captured values are appended to _Parameters
 * and print as {n}, where n is their index. A reader used for several lambdas therefore numbers
 * all their parameters in one sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace System.Data
{
    // Parses an expression tree of a select clause.
    // Provides parameters extracted from expression.
    //
    public class ExpressionReader
    {
        private List<object> _Parameters;
        public object[] Parameters
        {
            // A copy is returned, so callers cannot add to the reader's list.
            get { return _Parameters.ToArray(); }
        }

        public ExpressionReader()
        {
            _Parameters = new List<object>();
        }

        private int AddParameter(object parameter)
        {
            // Returns the index the value is stored at; equal values are not merged, so two
            // constants 5 become {0} and {1}.
            int index = _Parameters.Count;
            _Parameters.Add(parameter);
            return index;
        }

        public ExpressionNode ReadExpression(Expression expression)
        {
            // Equal and NotEqual are dispatched before the generic binary branch because
            // ReadBinaryExpression has no case for them. Other node kinds, such as the bare lambda
            // parameter in x => x, throw ArgumentException.
            switch (expression.NodeType)
            {
                case ExpressionType.Call: return ReadMethodCallExpression(expression as MethodCallExpression);
                case ExpressionType.MemberAccess: return ReadMemberExpression(expression as MemberExpression);
                case ExpressionType.Lambda: return ReadLambdaExpression(expression as LambdaExpression);
                case ExpressionType.Constant: return ReadConstantExpression(expression as ConstantExpression);
                case ExpressionType.Equal: return ReadEqualsBinaryExpression(expression as BinaryExpression);
                case ExpressionType.NotEqual: return ReadNotEqualsBinaryExpression(expression as BinaryExpression);

                default:
                    if (expression is BinaryExpression) 
                    {
                        return ReadBinaryExpression(expression as BinaryExpression);
                    }

                    if (expression is UnaryExpression)
                    {
                        return ReadUnaryExpression(expression as UnaryExpression);
                    }
                    
                    throw new ArgumentException("expression type not supported: " + expression.Type.Name);
            } 
        }

        /// <summary>
        /// The method name is kept, and the instance target of an instance method call becomes its
        /// first argument, so r.Name.Trim() renders as Trim([Name]).
        /// </summary>
        public ExpressionNode ReadMethodCallExpression(MethodCallExpression methodCallExpression)
        {
            // The instance target, when present, is read first so it lands at position 0. For
            // r.Name.StartsWith("a") this gives StartsWith([Name],{0}), with "a" as parameter 0.
            var arguments = new List<ExpressionNode>();
            if (methodCallExpression.Object != null)
            {
                arguments.Add(ReadExpression(methodCallExpression.Object));
            }

            foreach (var argument in methodCallExpression.Arguments)
            {
                arguments.Add(ReadExpression(argument));
            }

            return ExpressionNode.CreateMethod(methodCallExpression.Method.Name, arguments);
        }

        public ExpressionNode ReadMemberExpression(MemberExpression memberExpression)
        {
            // A member of the query's parameter is a column, and only its name is kept, so a.B.C
            // renders as [C]; a captured local or a static member is a value and becomes a
            // parameter.
            Expression root = memberExpression;
            // For x.Address.City the walk ends at the parameter x and the result is [City]. For a
            // captured local the chain ends at the closure constant, and for a static member the
            // Expression is null.
            while (root is MemberExpression)
                root = (root as MemberExpression).Expression;
            if (root == null || root.NodeType == ExpressionType.Constant)
                return ExpressionNode.CreateValue("{" + AddParameter(Expression.Lambda(memberExpression).Compile().DynamicInvoke()) + "}");
            return ExpressionNode.CreateValue(string.Format("[{0}]", memberExpression.Member.Name));
        }

        public ExpressionNode ReadLambdaExpression(LambdaExpression lambdaExpression)
        {
            // The lambda's parameters are dropped; only the nodes of its body produce output.
            var body = (Expression)lambdaExpression.GetType().GetProperty("Body").GetValue(lambdaExpression);
            return ReadExpression(body);
        }
        
        public ExpressionNode ReadConstantExpression(ConstantExpression constantExpression)
        {
            // Every constant, null included, becomes a new parameter rather than inline SQL text.
            int parameterIndex = AddParameter(constantExpression.Value);
            return ExpressionNode.CreateValue("{" + parameterIndex + "}");
        }

        public ExpressionNode ReadBinaryExpression(BinaryExpression binaryExpression)
        {
            string op;
            // Checked and unchecked arithmetic map to the same symbol. Any other binary kind, such
            // as Coalesce or a bitwise And, throws.
            switch (binaryExpression.NodeType)
            {
                case ExpressionType.OrElse : op = "OR"; break;
                case ExpressionType.AndAlso : op = "AND"; break;
                case ExpressionType.GreaterThan : op = ">"; break;
                case ExpressionType.LessThan : op = "<"; break;
                case ExpressionType.GreaterThanOrEqual : op = ">="; break;
                case ExpressionType.LessThanOrEqual : op = "<="; break;
                case ExpressionType.Add:
                case ExpressionType.AddChecked : op = "+"; break;

                case ExpressionType.Subtract:
                case ExpressionType.SubtractChecked : op = "-"; break;

                case ExpressionType.Multiply:
                case ExpressionType.MultiplyChecked : op = "*"; break;

                case ExpressionType.Divide : op = "/"; break;
                case ExpressionType.Modulo : op = "%"; break;
                default : throw new Exception("binary expression NodeType not supported: " + binaryExpression.NodeType);
            }

            return ExpressionNode.CreateBinary(op, ReadExpression(binaryExpression.Left), ReadExpression(binaryExpression.Right));
        }

        public ExpressionNode ReadUnaryExpression(UnaryExpression unaryExpression)
        {
            // Negate gives a prefix minus and Not gives NOT; both print inside parentheses, for
            // example "(NOT [Active])".
            switch (unaryExpression.NodeType)
            {
                case ExpressionType.Negate:
                case ExpressionType.NegateChecked : return ExpressionNode.CreateUnary("-", ReadExpression(unaryExpression.Operand));
                case ExpressionType.Not : return ExpressionNode.CreateUnary("NOT", ReadExpression(unaryExpression.Operand));
                // A type conversion, such as an int column compared with a long value, leaves the SQL as it is.
                case ExpressionType.Convert : return ReadExpression(unaryExpression.Operand);
                default : throw new Exception("unary expression NodeType not supported: " + unaryExpression.NodeType);
            }
        }

        public ExpressionNode ReadEqualsBinaryExpression(BinaryExpression binaryExpression)
        {
            // A null constant on either side turns the comparison into IS NULL on the other side,
            // so x.A == null gives "([A] IS NULL)" and adds no parameter. Only a constant null
            // takes this path; a captured variable holding null is a member access and yields "=
            // {n}".
            if (binaryExpression.Left.NodeType == ExpressionType.Constant && (binaryExpression.Left as ConstantExpression).Value == null)
            {
                return ExpressionNode.CreatePostFixUnary("IS NULL", ReadExpression(binaryExpression.Right));
            }

            if (binaryExpression.Right.NodeType == ExpressionType.Constant && (binaryExpression.Right as ConstantExpression).Value == null)
            {
                return ExpressionNode.CreatePostFixUnary("IS NULL", ReadExpression(binaryExpression.Left));
            }

            return ExpressionNode.CreateBinary("=", ReadExpression(binaryExpression.Left), ReadExpression(binaryExpression.Right));
        }

        public ExpressionNode ReadNotEqualsBinaryExpression(BinaryExpression binaryExpression)
        {
           // Same null handling as equality, producing IS NOT NULL; otherwise the SQL operator <>
           // is used.
           if (binaryExpression.Left.NodeType == ExpressionType.Constant && (binaryExpression.Left as ConstantExpression).Value == null)
            {
                return ExpressionNode.CreatePostFixUnary("IS NOT NULL", ReadExpression(binaryExpression.Right));
            }

            if (binaryExpression.Right.NodeType == ExpressionType.Constant && (binaryExpression.Right as ConstantExpression).Value == null)
            {
                return ExpressionNode.CreatePostFixUnary("IS NOT NULL", ReadExpression(binaryExpression.Left));
            }

            return ExpressionNode.CreateBinary("<>", ReadExpression(binaryExpression.Left), ReadExpression(binaryExpression.Right));
        }
    }
}
