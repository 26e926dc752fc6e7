/*
 * Holds one node of a SQL expression tree and prints it as text. A node is a plain value, a prefix
 * or postfix operator over one operand, an infix operator over two, or a named call over any
 * number of arguments. The factory methods fix the kind. ToString renders children recursively and
 * wraps every operator form in parentheses, so the printed text never depends on SQL's own
 * precedence rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace System.Data
{
    public class ExpressionNode
    {
        private const int TYPE_VALUE = 1;
        private const int TYPE_UNARY = 2;
        private const int TYPE_UNARY_POST_FIX = 3;
        private const int TYPE_BINARY = 4;
        private const int TYPE_METHOD = 5;

        /// <summary>
        /// One of the TYPE_ constants; this alone selects the rendering in ToString.
        /// </summary>
        private readonly int Type;
        private readonly string Operation;
        private readonly ExpressionNode[] Arguments;
        private readonly bool PostFix;

        public static ExpressionNode CreateValue(string value)
        {
            return new ExpressionNode(TYPE_VALUE, value, false);
        }

        public static ExpressionNode CreateUnary(string operation, ExpressionNode operand)
        {
            return new ExpressionNode(TYPE_UNARY, operation, false, operand);
        }

        public static ExpressionNode CreatePostFixUnary(string operation, ExpressionNode operand)
        {
            return new ExpressionNode(TYPE_UNARY_POST_FIX, operation, true, operand);
        }

        public static ExpressionNode CreateBinary(string operation, ExpressionNode left, ExpressionNode right)
        {
            return new ExpressionNode(TYPE_BINARY, operation, true, left, right);
        }

        public static ExpressionNode CreateMethod(string methodName, List<ExpressionNode> args)
        {
            return new ExpressionNode(TYPE_METHOD, methodName, false, args.ToArray());
        }

        /// <summary>
        /// The arguments array is copied, so later changes to the caller's array do not reach the
        /// node.
        /// </summary>
        private ExpressionNode(int type, string operation, bool postFix, params ExpressionNode[] arguments)
        {
            Type = type;
            Operation = operation;
            Arguments = arguments.Clone() as ExpressionNode[];
            PostFix = postFix;
        }

        // Convert this `ExpressionNode` to a string
        //
        public override string ToString()
        {
            // For example, a binary > over [Age] and {0} prints "([Age] > {0})", and NOT over [A]
            // prints "(NOT [A])".
            switch (Type)
            {
                case TYPE_VALUE : 
                    return Operation;

                case TYPE_UNARY : 
                    return string.Format("({0} {1})", Operation, Arguments[0]);

                case TYPE_UNARY_POST_FIX : 
                    return string.Format("({0} {1})", Arguments[0], Operation);

                case TYPE_BINARY : 
                    return string.Format("({0} {1} {2})", Arguments[0], Operation, Arguments[1]);

                case TYPE_METHOD : 
                    return ToMethodString();
            }

            throw new Exception();
        }

        /// <summary>
        /// Arguments are joined by commas with no spaces and no extra parentheses: Trim over [Name]
        /// prints "Trim([Name])", and a call with no arguments prints "Now()".
        /// </summary>
        public string ToMethodString()
        {
            var builder = new StringBuilder();
            builder.AppendFormat("{0}(", Operation);

            if (Arguments.Length > 0)
            {
                builder.Append(Arguments[0].ToString());
            }

            for (int i = 1; i < Arguments.Length; i++)
            {
                builder.AppendFormat(",{0}", Arguments[i]);
            }

            builder.Append(")");

            return builder.ToString();
        }
    }
}
