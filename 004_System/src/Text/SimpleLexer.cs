using System.Linq;


namespace System.Text
{
    /// <summary>
    /// Forward cursor over an immutable string. Position always stays in [0, String.Length], and
    /// every Accept call moves it only when the match succeeds.
    /// </summary>
    public class SimpleLexer
    {
        // Precondition: string cannot be null. Must check before calling this constructor.
        public SimpleLexer(string str) {
            String = str ?? throw new ArgumentNullException(nameof(str));
            Position = 0;
        }

        public string String { get; private set; }
        public int Position { get; private set; }

        public bool AtEnd => (Position >= String.Length);
        public bool AtStart => (Position <= 0);


        // Postcondition: Position does not exceed length of this.String. (Never throws if previously the lexer wasn't AtEnd.)
        public void MoveForward(int amount = 1) {
            if(amount <= 0) {
                throw new ArgumentException($"The given amount must be positive", nameof(amount));
            }
            // Clamped at the end, so an overshoot stops at String.Length and never throws.
            Position = Math.Min(Position + amount, String.Length);
        }

        // Postcondition: Position does not preceed zero. (Never throws if previously the lexer wasn't AtStart.)
        public void MoveBackward(int amount = 1) {
            if(amount <= 0) {
                throw new ArgumentException($"The given amount must be positive", nameof(amount));
            }
            Position = Math.Max(Position - amount, 0);
        }


        /// <summary>
        /// '\0' is a sentinel for "no character". It cannot be told apart from a real NUL in the
        /// input, so use AtEnd to test for the end.
        /// </summary>
        public char Current => AtEnd ? '\0' : String[Position];
        public char Previous => AtStart ? '\0' : String[Position - 1];

        public string LexedText => String.Substring(0, Position);
        public string UnlexedText => String.Substring(Position);


        // Postcondition: The input character is at the current position, and the Position has been moved forward by one.
        public bool Accept(char character) {
            if(!AtEnd && Current == character) {
                MoveForward(1);
                return true;
            }
            return false;
        }

        public bool AcceptAny(params char[] characters) {
            if(AtEnd) {
                return false;
            }
            // Candidates are tried in the given order; the first match consumes exactly one
            // character.
            foreach(var character in characters) {
                if(Accept(character)) {
                    return true;
                }
            }
            return false;
        }


        public bool AcceptRange(char low, char high) {
            if(!AtEnd && low <= Current && Current <= high) {
                MoveForward(1);
                return true;
            }
            return false;
        }


        // Postcondition: The input string is at the current position, and the Position has been moved forward by the length of the input string.
        public bool Accept(string str, StringComparison stringComparison = StringComparison.Ordinal) {
            if(str == null) {
                throw new ArgumentNullException("str");
            }
            switch(str.Length) {
                // The empty string always matches and consumes nothing, even at the end.
                case 0: {
                    return true;
                }
                default: {
                    if(AtEnd) {
                        return false;
                    }
                    // Bounds check so that Substring never throws near the end.
                    if(Position + str.Length > String.Length) {
                        return false;
                    }
                    if(str.Equals(String.Substring(Position, str.Length), stringComparison)) {
                        MoveForward(str.Length);
                        return true;
                    }
                    return false;
                }
            }
        }


        public bool Accept(Func<char, bool> predicate) {
            if(predicate == null) {
                throw new ArgumentNullException(nameof(predicate));
            }

            if(!AtEnd && predicate(Current)) {
                MoveForward(1);
                return true;
            }

            return false;
        }
    }
}
